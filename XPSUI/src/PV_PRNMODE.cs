namespace XPSUI 
{
    public enum PV_PRNMODE : int
    {
            /// <summary>
            /// The standard mode is zero, so a zeroed record means standard print mode.
            /// </summary>
            prnmode_std   = 0,
            prnmode_high  = 1,
            prnmode_fine  = 2
    }

}
