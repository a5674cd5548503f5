using System;

namespace XPSUI 
{
    // 書類イメージの向き
    public struct _SC_IMG_ORIENT
    {
        /// <summary>
        /// Must hold portrait or landscape; zero is not a defined value.
        /// </summary>
        public PV_ORIENT nImgOrient; // 書類イメージ方向 値詳細は印刷の向き
        public Boolean bRot180;      // 180度回転させる 文字列は本体のみ対応 ドライバはチェックボックス
    }

}
