/*
 * Display units 0 to 3. _SC_MARGIN and _SC_PAPER store their units with this type.
 */
namespace XPSUI 
{
    // 表示単位
    public enum PV_UNIT : int
    {
        unit_mm = 0,
        unit_inch = 1,
        unit_percent = 2,
        unit_pixel = 3
    }

}
