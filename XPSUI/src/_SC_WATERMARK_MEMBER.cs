using System;

namespace XPSUI 
{
    // 透かしの座標と大きさ
    public struct _SC_WATERMARK_MEMBER
    {
        public UInt32 colorRef;  // 色
        public Int32 dwPosX;
        public Int32 dwPosY;
        public Int16 nSize;	 // 文字の大きさ

        public Int16 nAngle;         // 角度
        public bool bFirstPageOnly;  // 先頭のみフラグ
        /// <summary>
        /// Strings longer than the native fixed sizes of 33 and 101 characters get cut when copied
        /// over.
        /// </summary>
        public String lfFaceName; // フォント
        public String szMainWM; // 表示名
        public Int32 lfWeight; // 文字の太さ
        public short lfItalic; // 斜め
    }

}
