using System;

namespace XPSUI 
{
    // 用紙設定に関する構造体
    public struct _SC_PAPER
    {
        public PV_PAPER nPaperSize; // 用紙サイズ
        public PV_UNIT nCusUnit ; // カスタムサイズの単位
        /// <summary>
        /// Only read when the paper size is custom, and in the unit set by the custom unit field.
        /// </summary>
        public Int32 nCusWidth; // ユーザ指定用紙サイズ
        public Int32 nCusLength;// ユーザ指定用紙length
        public PV_PSRC nPaperSrc;// 給紙段
        public PV_PTYPE nPaperType; // 用紙種類
    }

}
