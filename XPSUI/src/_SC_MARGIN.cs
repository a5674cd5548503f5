using System;

namespace XPSUI 
{
    // マージンを設定 (予定：綴じ方向の右Nupは製本その他設定が必要）
    public struct _SC_MARGIN
    {
        /// <summary>
        /// How this number is read depends on the unit field.
        /// </summary>
        public Int32 nMargin;  // マージン設定
        public PV_UNIT nUnit;  // マージンの単位
    }

}
