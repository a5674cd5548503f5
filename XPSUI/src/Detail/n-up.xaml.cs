/*
 * Provides the N-up settings panel for printer settings: the number of pages per sheet, a border
 * toggle and the page order, with each radio button's image picked by image orientation. Each
 * handler reads the current record from CSettings, changes one field, and saves and refreshes only
 * if the value differs from the stored one. After an N-up change it also makes the stored order
 * fit the new count, sets panel visibility, checks the matching order button and refreshes the
 * main window's preview. Parallel arrays built in InitCtlValue tie button names, enum values,
 * image controls and resource-key parts together by index.
 */
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows;

namespace XPSUI.Detail
{
    // N-upウィジェット クラス
    public partial class N_up : UserControl
    {
        // 枠線画像ファイル名
        private const string   m_strNupImgBorderOn  = "B";
        // 設定データクラスポインタ
        private CSettings  m_cSettings  = null;
        // メインプロパティ
        private MainProp   m_cMainProp  = null;
        // ユーティリティクラスポインタ
        private CUtility   m_cUtl       = null;
        // 縦横判別値
        private string[]   m_strPortrait;
        /// <summary>
        /// Mirror of m_strPortrait: each entry is the other letter, so the same index picks the
        /// image drawn for the other orientation.
        /// </summary>
        private string[] m_strLandscape;
        // N-upボタン名
        private string[] m_strNupBtn;
        // N-up値
        private PV_NUP[]   m_pvNup;
        // N-up画像コントロール名
        private string[]   m_strNupImg;
        /// <summary>
        /// Same order as m_strNupImg and m_pvNup; UpdateNupBtnImg pairs m_imgNupImg[i] with the key
        /// built from m_strNupImg[i].
        /// </summary>
        private Image[]  m_imgNupImg =  null;
        // 割付ボタン
        private string[] m_strOrderBtn;
        // 割付値
        private PV_NUPORDER[] m_pvOrder;
        // 割振2/4
        private string[] m_strOrder2;
        /// <summary>
        /// Key parts for the four 4-up-and-above order images, in the same order as m_imgOrder4Img.
        /// </summary>
        private string[] m_strOrder4;
        // 割り付け画像コントロール
        private Image[]  m_imgOrder2Img =  null;
        /// <summary>
        /// Index i here takes its key from m_strOrder4[i].
        /// </summary>
        private Image[]  m_imgOrder4Img =  null;

        // コンストラクタ
        public N_up(MainProp cMainProp)
        {
            // Must run first, because InitCtlValue copies the named Image controls into arrays.
            InitializeComponent();

            m_cMainProp = cMainProp;
            // The casts assume GetClass returns the matching type for each K_CLASS key.
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl      = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);

            // Resources must be set before InitControl, because UpdateContents looks up button
            // images through this.Resources.
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }

        // ===========================================
        // 初期化処理
        // ===========================================
        // 全体初期化
        private void InitControl()
        {
            // The arrays must exist before UpdateContents, which reads them through the check
            // handler and the image update.
            InitCtlValue();
            InitCtlLang();
            // Runs UpdateContents before hiding the buttons below, so the hides win:
            // ShowNupControl only touches the 2, 4 and 6 buttons, so 8, 9 and 16 stay hidden.
            UpdateContents();
            // 全機種共通非表示のボタン
            btnN_Up8.Visibility    = Visibility.Hidden;
            btnN_Up9.Visibility    = Visibility.Hidden;
            btnN_Up16.Visibility   = Visibility.Hidden;
        }

        // ===========================================
        // 値の初期化
        // ===========================================
        // コントロール値初期化
        private void InitCtlValue()
        {
            // 縦横判別値
            m_strPortrait = new string[]
            {
                "P", //nup_1
                "L", //nup_2
                "P", //nup_4
                "L", //nup_6
                "L", //nup_8
                "P", //nup_9
                "P"  //nup_16
            };
            // Indexed like m_pvNup. UpdateOrderBtnImg also reads entries 2 to 6 for the 4-up to
            // 16-up order images.
            m_strLandscape = new string[]
            {
                "L", //nup_1
                "P", //nup_2
                "L", //nup_4
                "P", //nup_6
                "P", //nup_8
                "L", //nup_9
                "L"  //nup_16
            };
            // N-upボタン名
            m_strNupBtn = new string[]
            {
                "btnN_Up1",
                "btnN_Up2",
                "btnN_Up4",
                "btnN_Up6",
                "btnN_Up8",
                "btnN_Up9",
                "btnN_Up16"
            };
            // N-up値
            m_pvNup = new PV_NUP[]
            {
                PV_NUP.nup_1,
                PV_NUP.nup_2,
                PV_NUP.nup_4,
                PV_NUP.nup_6,
                PV_NUP.nup_8,
                PV_NUP.nup_9,
                PV_NUP.nup_16
            };
            // N-up画像コントロール名
            m_strNupImg = new string[]
            {
                "N_Up1",
                "N_Up2",
                "N_Up4",
                "N_Up6",
                "N_Up8",
                "N_Up9",
                "N_Up16"
            };
            // Same index as m_strNupImg, so the two arrays must keep equal length and order.
            m_imgNupImg = new Image[]
            {
                imgN_Up1,
                imgN_Up2,
                imgN_Up4,
                imgN_Up6,
                imgN_Up8,
                imgN_Up9,
                imgN_Up16
            };
            // 割付ボタン
            m_strOrderBtn = new string[]
            {
                "btnOrder_2LTOR",
                "btnOrder_2RTOL",
                "btnOrder_4RANDD",
                "btnOrder_4DANDR",
                "btnOrder_4LANDD",
                "btnOrder_4DANDL"
            };
            // 割付値
            m_pvOrder = new PV_NUPORDER[]
            {
                PV_NUPORDER.nup_order_ltor,
                PV_NUPORDER.nup_order_rtol,
                PV_NUPORDER.nup_order_randd,
                PV_NUPORDER.nup_order_dandr,
                PV_NUPORDER.nup_order_landd,
                PV_NUPORDER.nup_order_dandl
            };
            // 割振2/4
            m_strOrder2 = new string[]
            {
                "Order2LTOR", "Order2RTOL"
            };
            // The four strings follow the order of btnOrder_4RANDD, 4DANDR, 4LANDD and 4DANDL in
            // m_strOrderBtn.
            m_strOrder4 = new string[]
            {
                "RANDD", "DANDR", "LANDD", "DANDL"
            };
            // Same order as m_strOrder2, which holds the full resource keys for these two images.
            m_imgOrder2Img = new Image[]
            {
                imgOrder_2LTOR, imgOrder_2RTOL
            };
            m_imgOrder4Img = new Image[]
            {
                imgOrder_4RANDD, imgOrder_4DANDR, imgOrder_4LANDD, imgOrder_4DANDL
            };
        }
        // コントロール種類で言語切替
        private void InitCtlLang()
        {
            // Only the 1, 2, 4 and 6 labels are localized. The 8, 9 and 16 buttons are always
            // hidden.
            txtN_Up1.Text               = m_cUtl.GetString("BTN_NUP_1UP");
            txtN_Up2.Text               = m_cUtl.GetString("BTN_NUP_2UP");
            txtN_Up4.Text               = m_cUtl.GetString("BTN_NUP_4UP");
            txtN_Up6.Text               = m_cUtl.GetString("BTN_NUP_6UP");
            chkBorder.Content           = m_cUtl.GetString("BTN_NUP_BORDER");
            txtOrder_2LTOR.Text         = m_cUtl.GetString("BTN_NUP_ORDER_LTOR");
            txtOrder_2RTOL.Text         = m_cUtl.GetString("BTN_NUP_ORDER_RTOL");
            txtOrder_4LANDD.Text        = m_cUtl.GetString("BTN_NUP_ORDER_LANDD");
            txtOrder_4DANDL.Text        = m_cUtl.GetString("BTN_NUP_ORDER_DANDL");
            txtOrder_4RANDD.Text        = m_cUtl.GetString("BTN_NUP_ORDER_RANDD");
            txtOrder_4DANDR.Text        = m_cUtl.GetString("BTN_NUP_ORDER_DANDR");
        }
        // 表示更新 外部から呼ぶ事あり
        public void UpdateContents()
        {
            // 動作機設定取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // Checks the radio buttons from the stored values.
            UpdateControl(cPrnDrv);
            // Checking the N-up button may have saved nup_1 in place of an unlisted value.
            cPrnDrv = m_cSettings.GetPrinterSettings();
            // Uses the re-read record, so visibility follows any value the check handler saved.
            ShowControl(cPrnDrv);
            // UpdateAllBtnImg reads the settings again itself, so it does not use cPrnDrv.
            UpdateAllBtnImg();
        }
        // ボタンの値設定
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Only one N-up radio button is checked per call.
            RadioButton radioNup;
            // N-up値
            switch (cPrnDrv.Nup.nNup)
            {
                case PV_NUP.nup_2:  radioNup = btnN_Up2;    break;
                case PV_NUP.nup_4:  radioNup = btnN_Up4;    break;
                case PV_NUP.nup_6:  radioNup = btnN_Up6;    break;
                case PV_NUP.nup_8:  radioNup = btnN_Up8;    break;
                case PV_NUP.nup_9:  radioNup = btnN_Up9;    break;
                case PV_NUP.nup_16: radioNup = btnN_Up16;   break;
                // nup_1 and unlisted values
                default:            radioNup = btnN_Up1;    break;
            }
            // This raises NupButton_Checked. The value equals the stored one, so nothing is saved,
            // unless an unlisted value was stored: then nup_1 is saved and read back here.
            radioNup.IsChecked = true;
            // Re-read so the border and order below use the N-up value as saved after the check
            // above.
            cPrnDrv = m_cSettings.GetPrinterSettings();
            // 枠線
            btnBorder.IsChecked = cPrnDrv.Nup.bBorder;
            // 割付
            switch (cPrnDrv.Nup.nNup)
            {
                // One page per sheet has no order buttons, so none is checked.
                case PV_NUP.nup_1:
                break;
                // nup_2の場合
                case PV_NUP.nup_2:
                    // 縦のみ表示
                    if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                    {
                        // Only reached in portrait. In landscape 2-up no order button is checked,
                        // matching ShowOrderControl, which hides both order grids there.
                        RadioButton radioOrder;
                        switch (cPrnDrv.Nup.nOrder)
                        {
                            case PV_NUPORDER.nup_order_rtol:
                                radioOrder = btnOrder_2RTOL;
                            break;
                            case PV_NUPORDER.nup_order_ltor:
                            // Any order other than rtol, for example ttob saved by
                            // ChangeOrderFromNUp, shows as left-to-right.
                            default:
                                radioOrder = btnOrder_2LTOR;
                            break;
                        }
                        radioOrder.IsChecked = true;
                    }
                break;
                // nup_4以降
                default:
                    // 4用表示
                    RadioButton radioOrder4;
                    // Covers 4-up and above and any unlisted N-up value. Orders outside the four
                    // 4-up values show as RANDD.
                    switch (cPrnDrv.Nup.nOrder)
                    {
                        case PV_NUPORDER.nup_order_dandr:
                            radioOrder4 = btnOrder_4DANDR;
                        break;
                        case PV_NUPORDER.nup_order_landd:
                            radioOrder4 = btnOrder_4LANDD;
                        break;
                        case PV_NUPORDER.nup_order_dandl:
                            radioOrder4 = btnOrder_4DANDL;
                        break;
                        case PV_NUPORDER.nup_order_randd:
                        default:
                            radioOrder4 = btnOrder_4RANDD;
                        break;
                    }
                    radioOrder4.IsChecked = true;
                break;
            }
       }
        // 項目表示・非表示
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // N-up
            ShowNupControl(cPrnDrv);
            // 枠線
            ShowBorderControl(cPrnDrv);
            // 割付
            ShowOrderControl(cPrnDrv);
        }
        // すべてのボタン画像を更新
        public void UpdateAllBtnImg()
        {
            // 動作機設定取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // N-up対象
            UpdateNupBtnImg(cPrnDrv);
            // 割振対象
            UpdateOrderBtnImg(cPrnDrv);
        }

        // ===========================================
        // Nup
        // ===========================================
        // Nupボタン押下
        private void NupButton_Checked(object sender, RoutedEventArgs e)
        {
            // チェックされた名前
            RadioButton radioBtn = (RadioButton)e.Source;
            
            // 動作機設定取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // 前回の値保存
            PV_NUP nNup = cPrnDrv.Nup.nNup;

            // Nupボタン対象のみ
            for (int i = 0; i < m_strNupBtn.Length; i++)
            {
                // 押下ボタンと文字比較
                if (radioBtn.Name == m_strNupBtn[i])
                {
                    // Stops at the first matching name. A sender not named in m_strNupBtn leaves
                    // nNup unchanged, so the check below skips saving.
                    cPrnDrv.Nup.nNup = m_pvNup[i];
                    break;
                }
            }

            // Equal values mean nothing is saved or refreshed. This is what makes the programmatic
            // check in UpdateControl harmless.
            if (cPrnDrv.Nup.nNup != nNup)
            {
                // 設定値のみ必要
                ChangeOrderFromNUp(ref cPrnDrv);
                m_cSettings.SetPrinterSettings(cPrnDrv);
                
                // Sets visibility before CheckOrderControl checks a button in the newly shown
                // order grid.
                ShowControl(cPrnDrv);
                CheckOrderControl(cPrnDrv);

                m_cMainProp.UpdateMimicImage();
                // Reads the record just saved, so the images use the new N-up count and order.
                UpdateAllBtnImg();
                m_cMainProp.UpdateContents(this);

                // ボタン下の文字列に反映
                m_cMainProp._SettingsField.UpdateButtonString(
                    K_DETAIL_SETTING.N_UP, cPrnDrv);
            }
        }
        // N-upボタン画像の更新
        private void UpdateNupBtnImg(_SC_PRN_DRIVER cPrnDrv)
        {
            // Default is landscape. Any orientation other than ori_port uses these letters.
            string[] strOrient = m_strLandscape;
            string   strBorder = "";

            if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
            {
                strOrient = m_strPortrait;
            }
            if (cPrnDrv.Nup.bBorder)
            {
                // With the border on, "B" is appended. For example, the 2-up image in portrait
                // with a border gets the key "N_Up2" + "L" + "B" = "N_Up2LB".
                strBorder = m_strNupImgBorderOn;
            }

            // コントロールから画像更新
            for (int i = 0; i < m_imgNupImg.Length; i++)
            {
                // The cast assumes each built key names a BitmapImage resource.
                m_imgNupImg[i].Source = (BitmapImage)this.Resources[
                    m_strNupImg[i] + strOrient[i] + strBorder];
            }
        }
        // N-up関連表示
        private void ShowNupControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Only the 2, 4 and 6 buttons change here. The 1-up button is never hidden by this
            // method.
            Visibility visible;     // NupボタンVisible

            // XY倍率指定・パンフレット印刷の場合
            if (cPrnDrv.Zoom.nFTP == PV_FTP.ftp_xyzoom ||
                (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
                 cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
                 cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
                 cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g))
            {
                // XY zoom or any of the four pamphlet styles hides the multi-page choices. The
                // stored N-up value is not changed here.
                visible = Visibility.Hidden;
            }
            else
            {
                visible = Visibility.Visible;
            }
            btnN_Up2.Visibility  = visible;
            btnN_Up4.Visibility  = visible;
            btnN_Up6.Visibility = visible;
        }
        // N-up操作から割り付け値を更新
        private void ChangeOrderFromNUp(ref _SC_PRN_DRIVER cPrnDrv)
        {
            switch (cPrnDrv.Nup.nNup)
            {
                case PV_NUP.nup_1:
                    // With one page per sheet, the order is always stored as none.
                    if (cPrnDrv.Nup.nOrder != PV_NUPORDER.nup_order_none)
                    {
                        cPrnDrv.Nup.nOrder = PV_NUPORDER.nup_order_none;
                    }
                break;
            // nup_2の場合の割り振り
                case PV_NUP.nup_2:
                    // 割付は2up,を許容
                    if (cPrnDrv.Nup.nOrder != PV_NUPORDER.nup_order_ltor &&
                        cPrnDrv.Nup.nOrder != PV_NUPORDER.nup_order_rtol &&
                        cPrnDrv.Nup.nOrder != PV_NUPORDER.nup_order_ttob) //※2upは割付で対応
                    {
                        // 縦向きの場合
                        if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                        {
                            // Portrait 2-up falls back to left-to-right. For example, switching
                            // from 4-up with randd gives ltor.
                            cPrnDrv.Nup.nOrder = PV_NUPORDER.nup_order_ltor;
                        }
                        else
                        {
                            // In landscape the fallback is ttob, which has no order button.
                            // UpdateControl and CheckOrderControl show it as LTOR only in
                            // portrait.
                            cPrnDrv.Nup.nOrder = PV_NUPORDER.nup_order_ttob;
                        }
                    }
                break;
            //nup_4以降となる場合
                default:
                    // nup_order_randd～nup_order_dandl以外
                    if( cPrnDrv.Nup.nOrder < PV_NUPORDER.nup_order_randd ||
                        cPrnDrv.Nup.nOrder > PV_NUPORDER.nup_order_dandl)
                    {
                        // For example, switching from 2-up with ltor to 4-up stores randd, unless
                        // ltor's number falls inside that range.
                        cPrnDrv.Nup.nOrder = PV_NUPORDER.nup_order_randd;
                    }
                break;
            }
        }

        // ===========================================
        // 枠線
        // ===========================================
        // 枠線ボタン押下
        private void Border_Checked(object sender, RoutedEventArgs e)
        {
            // Both handlers share Border, which saves only when the value actually changes.
            Border(true);
        }
        private void Border_Unchecked(object sender, RoutedEventArgs e)
        {
            Border(false);
        }
        private void Border(bool bCheck)
        {
            // 動作機設定取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // 前回の値保存
            bool bBorder = cPrnDrv.Nup.bBorder;

            // 値更新
            chkBorder.IsChecked =   bCheck;
            // chkBorder is kept in step with the new value, while btnBorder is the control shown
            // or hidden by ShowBorderControl.
            cPrnDrv.Nup.bBorder =   bCheck;

            // 前回値との比較
            if (cPrnDrv.Nup.bBorder != bBorder)
            {
                // Unlike an N-up change, no visibility update or settings-field string update
                // follows a border change.
                m_cSettings.SetPrinterSettings(cPrnDrv);

                m_cMainProp.UpdateMimicImage();
                UpdateAllBtnImg();
            }
        }
        // 枠線表示
        private void ShowBorderControl(_SC_PRN_DRIVER cPrnDrv)
        {
            PV_NUP nup = cPrnDrv.Nup.nNup;

            // The border is hidden only for 1-up. Every other value, including unlisted ones,
            // shows it.
            if (nup == PV_NUP.nup_1)
            {
                btnBorder.Visibility    = Visibility.Hidden;
            }
            else
            {
                btnBorder.Visibility = Visibility.Visible;
            }
        }

        // ===========================================
        // 割付
        // ===========================================
        // 割付ボタン押下
        private void OrderButton_Checked(object sender, RoutedEventArgs e)
        {
            // チェックされた名前
            RadioButton radioBtn = (RadioButton)e.Source;
            
            // 動作機設定取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // 前回の値保存
            PV_NUPORDER nupOrder = cPrnDrv.Nup.nOrder;

            // 割付ボタン対象のみ
            for (int i = 0; i < m_strOrderBtn.Length; i++)
            {
                // 押下ボタンと文字比較
                if (radioBtn.Name == m_strOrderBtn[i])
                {
                    // The index maps the button name to the matching PV_NUPORDER in m_pvOrder.
                    cPrnDrv.Nup.nOrder = m_pvOrder[i];
                    break;
                }
            }

            // Saves only a real change. An unlisted sender name or a re-check of the stored order
            // saves nothing.
            if (cPrnDrv.Nup.nOrder != nupOrder)
            {
                // 設定値のみ必要
                m_cSettings.SetPrinterSettings(cPrnDrv);

                m_cMainProp.UpdateMimicImage();
                UpdateAllBtnImg();
            }
        }
        // 割付表示・非表示
        private void ShowOrderControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // n_upNので替えてる
            switch (cPrnDrv.Nup.nNup)
            {
                // No order choices for one page per sheet.
                case PV_NUP.nup_1:
                    gridOrder2P.Visibility  = Visibility.Hidden;
                    gridOrder4.Visibility   = Visibility.Hidden;
                break;
                case PV_NUP.nup_2:
                    // 2-up shows the two-button grid only in portrait, and never the 4-up grid.
                    gridOrder4.Visibility   = Visibility.Hidden;
                    // 向きが縦向きの場合
                    if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                    {
                        gridOrder2P.Visibility  = Visibility.Visible;
                    }
                    else
                    {
                        gridOrder2P.Visibility  = Visibility.Hidden;
                    }
                break;
                // 4-up and above, and any unlisted N-up value, show the four-button grid.
                default:
                    gridOrder2P.Visibility   = Visibility.Hidden;
                    gridOrder4.Visibility   = Visibility.Visible;
                break;
            }
        }
        // N-upで割付を判断し、対象ボタンチェック
        private void CheckOrderControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Same mapping as the second switch in UpdateControl, but it uses the caller's record
            // without reading the settings again.
            switch (cPrnDrv.Nup.nNup)
            {
                case PV_NUP.nup_2:
                    // 向きが縦向きの場合
                    if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                    {
                        switch (cPrnDrv.Nup.nOrder)
                        {
                            case PV_NUPORDER.nup_order_rtol:
                                btnOrder_2RTOL.IsChecked = true;
                            break;
                            case PV_NUPORDER.nup_order_ltor:
                            // Covers ttob and other orders outside the two 2-up buttons.
                            default:  
                                btnOrder_2LTOR.IsChecked = true; 
                            break;
                        }
                    }
                break;
                case PV_NUP.nup_1:
                    // なんもしない
                break;
                default:
                    switch (cPrnDrv.Nup.nOrder)
                    {
                        case PV_NUPORDER.nup_order_dandr:
                            btnOrder_4DANDR.IsChecked = true;
                        break;
                        case PV_NUPORDER.nup_order_landd:
                            btnOrder_4LANDD.IsChecked = true;
                        break;
                        case PV_NUPORDER.nup_order_dandl:
                            btnOrder_4DANDL.IsChecked = true;
                        break;
                        case PV_NUPORDER.nup_order_randd:
                        // Any order outside the three cases above checks RANDD.
                        default:
                            btnOrder_4RANDD.IsChecked = true;
                        break;
                    }
                break;
            }
        }
        // 割付ボタン画像の更新
        private void UpdateOrderBtnImg(_SC_PRN_DRIVER cPrnDrv)
        {
            string[] strOrient = m_strLandscape;
            string   strNup    = "";
            // Index into m_strPortrait or m_strLandscape. It stays 0 for 1-up, 2-up and unlisted
            // values, which skips the loop below.
            int      nIndex    = 0;

            if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
            {
                strOrient = m_strPortrait;
            }

            // コントロールから画像更新
            switch (cPrnDrv.Nup.nNup)
            {
                case PV_NUP.nup_2:
                    // 2-up images use fixed keys with no orientation letter. In landscape the
                    // images are left unchanged because the grid is hidden.
                    if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                    {
                        for (int i = 0; i < m_imgOrder2Img.Length; i++)
                        {
                            m_imgOrder2Img[i].Source = (BitmapImage)this.Resources[
                                m_strOrder2[i]];
                        }
                    }
                break;
                 case PV_NUP.nup_4:
                    // The index matches the nup_4 position in the orientation arrays.
                    nIndex = 2;
                    strNup = "4";
                break;
                case PV_NUP.nup_6:
                    nIndex = 3;
                    strNup = "6";
                break;
                case PV_NUP.nup_8:
                    nIndex = 4;
                    strNup = "8";
                break;
                case PV_NUP.nup_9:
                    nIndex = 5;
                    strNup = "9";
                break;
                case PV_NUP.nup_16:
                    nIndex = 6;
                    strNup = "16";
                break;
                default:
                break;
            }

            // nupがnup_4以降
            if (nIndex > 0)
            {
                for (int i = 0; i < m_imgOrder4Img.Length; i++)
                {
                    // Example: 6-up in portrait gives nIndex 3 and m_strPortrait[3] "L", so the
                    // first image key is "Order" + "6" + "RANDD" + "L" = "Order6RANDDL".
                    m_imgOrder4Img[i].Source = (BitmapImage)this.Resources[
                        "Order" + strNup + m_strOrder4[i] + strOrient[nIndex]];
                }
            }
        }
    }
}
