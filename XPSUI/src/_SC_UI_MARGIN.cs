namespace XPSUI 
{
    // プロパティパラメータ格納用 it is used to save and restore UI settings
    public struct _SC_UI_MARGIN
    {
        /// <summary>
        /// Each field matches one of the setting-list arrays in the property settings record.
        /// </summary>
        public PV_COLMODE nColorMode;
        public PV_DOCTYPE nImageType;
        public PV_PRNMODE nPrnMode;
        public PV_OUTTRAY nOutput;
        public PV_PSRC nPSrc;
        public PV_PTYPE nPtype;
   }

}
