namespace XPSUI 
{
    // ドライバ関数：NUI_PropDriver 引数
    public struct _SC_PROP_SETTINGS
    {
        // 設定不可 リスト配列最終項目にPVM_*_MAX
        public PV_COLMODE[] nColorMode;
        public PV_DOCTYPE[] nImageType;
        public PV_PRNMODE[] nPrnMode;
        public PV_OUTTRAY[] nOutput;
        public PV_PSRC[] nPSrc;
        public PV_PTYPE[] nPtype;

        // デフォルト値 PDFドライバではUI種別ごと等が設定されるが、今回は不要にしておく
        // it is used to save and restore UI settings
        public _SC_UI_MARGIN cDefault;
    }

}
