/*
 * Selected watermark plus an array of members, which is null until assigned.
 */
namespace XPSUI 
{
    // 透かしに関する情報
    public struct _SC_WATERMARK
    {
            public PV_WM nWatermark;
            public _SC_WATERMARK_MEMBER[] WM;
    };

}
