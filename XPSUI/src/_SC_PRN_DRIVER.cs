/*
 * Full set of print settings, built from the smaller _SC_ structs and enum codes. XPS_SCDM carries
 * the same items as flat Int16, bool and fixed-length string fields for marshaling. Because this
 * is a struct, assignment copies the nested structs, but the array inside Watermark stays shared
 * between the copies.
 */
namespace XPSUI 
{
    // ドライバ関数：NUI_PrnDriver 引数
    public struct _SC_PRN_DRIVER
    {
        public _SC_N_UP Nup;
        public _SC_ZOOM Zoom;
        public _SC_IMG_ORIENT ImgOrient;
        public PV_DUPLEX nDocStyle; // 書類設定
        public _SC_COPIES Copies;
        public PV_COLMODE nColorMode;
        public _SC_PAPER Paper; // 用紙設定
        public PV_OUTTRAY nOutput;//排紙トレイ
        public PV_BINEDGE nBindingEdge; //とじる方向
        public _SC_MARGIN Margin; // マージン
        public PV_STAPLE nStaple; // ステープル
        public _SC_PUNCH Punch; // パンチ
        public PV_PRNMODE nPrnMode; // 印刷モード
        public PV_DOCTYPE nImageType; // 印刷タイプ
        public _SC_RETENTION Retention;
        public _SC_USERAUTH UserAuth;
        public _SC_WATERMARK Watermark;
    }
}
