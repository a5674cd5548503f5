/*
 * Three UI kind codes, 0 to 2: start, end and prop.
 */
namespace XPSUI 
{
    // UI種別
    public enum PV_UI_MARGIN : int
    {
            ui_start = 0,
            ui_end   = 1,
            ui_prop  = 2,
    }

}
