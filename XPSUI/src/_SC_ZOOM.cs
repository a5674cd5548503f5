/*
 * Zoom settings: nFTP mode, target paper size and an Int32 scale.
 */
using System;

namespace XPSUI 
{
    // 縮小拡大に関する設定
    public struct _SC_ZOOM
    {
        public PV_FTP nFTP; // 用紙枠に合わせる
        public PV_PAPER nZoomPaper; // 給紙トレイに応じた用紙サイズに
        public Int32 nZoom; // 拡大
    }

}
