/*
 * Punch on/off flag plus hole layout; the default is off with punch_none.
 */
using System;

namespace XPSUI 
{
    // 穴開けに関する設定
    public struct _SC_PUNCH
    {
        public Boolean bPunch;
        public PV_PUNCH_HOLE nPunchHole;
    }

}
