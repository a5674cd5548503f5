/*
 * Watermark color choices 0 to 7, with black as the zero default. wmcolor_custom stands apart from
 * the named colors.
 */
namespace XPSUI 
{
    // 透かし印刷色
    public enum PV_WMCOLOR : int
    {
            wmcolor_black   = 0,
            wmcolor_red     = 1,
            wmcolor_green   = 2,
            wmcolor_blue    = 3,
            wmcolor_cyan    = 4,
            wmcolor_magenta = 5,
            wmcolor_yellow  = 6,
            wmcolor_custom  = 7
    }

}
