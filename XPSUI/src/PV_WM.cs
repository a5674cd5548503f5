/*
 * Watermark selections 0 to 8, with zero meaning none. _SC_WATERMARK pairs one of these with its
 * array of member settings.
 */
namespace XPSUI 
{
    // 透かし印刷文字列
    public enum PV_WM : int
    {
            wm_none      = 0,
            wm_top_secret= 1,
            wm_confidential= 2,
            wm_draft     = 3,
            wm_original  = 4,
            wm_copy      = 5,
            wm_user1     = 6,
            wm_user2     = 7,
            wm_user3     = 8 
    }

}
