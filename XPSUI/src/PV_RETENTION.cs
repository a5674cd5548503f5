/*
 * Job retention modes numbered 0 to 3, with normal as the zero default.
 */
namespace XPSUI 
{
    // プリントドキュメント情報
    public enum PV_RETENTION : int
    {
            retention_normal      = 0,
            retention_hold_after  = 1,
            retention_hold_before = 2,
            retention_sample      = 3
    }

}
