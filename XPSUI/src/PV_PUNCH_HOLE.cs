/*
 * Each hole setting equals its hole count, except punch_4holesW, which is 6.
 */
namespace XPSUI 
{
    // パンチ孔開け位置
    public enum PV_PUNCH_HOLE : int
    {
            punch_none   = 0,
            punch_2holes = 2,
            punch_3holes = 3,
            punch_4holes = 4,       // 米国サイズ
            punch_4holesW= 6,       // 欧州サイズ
    }

}
