/*
 * Two user-setting codes, 100 and 200, with no zero member.
 */
namespace XPSUI 
{
    public enum PV_USER_SETTING : int
    {
            us_untitled  = 100,
            us_factory = 200,
    }

}
