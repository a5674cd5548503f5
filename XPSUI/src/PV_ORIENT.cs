/*
 * Two orientation codes, portrait 1 and landscape 2, with no zero member.
 */
namespace XPSUI 
{
    // 書類イメージ方向
    public enum PV_ORIENT : int
    {
            ori_port   = 1 ,
            ori_land   = 2
    }

}
