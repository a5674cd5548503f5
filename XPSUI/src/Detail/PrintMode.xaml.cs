/*
 * Lets the user pick one of three print modes (standard, high, fine) with radio buttons.
 * InitCtlValue builds three parallel arrays of button names, mode values and button objects, whose
 * entries at the same index describe the same button; ShowControl and PrnModeButton_Checked both
 * rely on that alignment. UpdateContents checks the button matching the stored mode and shows only
 * the modes listed in the property settings, stacking them in consecutive grid rows. A click maps
 * the button name back to a mode, saves it and refreshes the print-mode button text on the
 * settings field.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    public partial class PrintMode : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;

        /// <summary>
        /// Button names matched against RadioButton.Name in PrnModeButton_Checked; entry i pairs
        /// with m_pvPrnMode[i] and m_PrnModeBtn[i].
        /// </summary>
        private string[] m_strPrnModeBtn;
        private PV_PRNMODE[] m_pvPrnMode;
        private RadioButton[] m_PrnModeBtn;

        public PrintMode(MainProp cMainProp)
        {
            // 画面初期化
            InitializeComponent();

            // Mainのプロパティ情報をセット
            m_cMainProp = cMainProp;

            // Settingクラスを登録
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            // Utilityクラスを登録
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            // リソースをセット
            this.Resources = m_cUtl.GetResource();

            // コントロールの初期化
            InitControl();
        }
        /***********************************************************************
         *  InitControl
         *  コントロール初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitControl()
        {
            // 値の初期化
            InitCtlValue();

            // 表示文字の初期化
            InitCtlLang();

            // Updateコントロールを読んで必要情報を表示する。
            UpdateContents();
        }
        /***********************************************************************
         *  InitCtlValue
         *  値の初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitCtlValue()
        {
            // Order matters: InitControl calls this before UpdateContents, because ShowControl
            // loops over m_PrnModeBtn and would fail on a null array. Adding a mode means adding
            // an entry at the same position in all three arrays.
            m_strPrnModeBtn = new string[] { "btnStd", "btnHigh", "btnFine" };
            m_pvPrnMode = new PV_PRNMODE[] { PV_PRNMODE.prnmode_std, 
                                             PV_PRNMODE.prnmode_high, 
                                             PV_PRNMODE.prnmode_fine };
            m_PrnModeBtn = new RadioButton[] { btnStd, btnHigh, btnFine };
        }
        /***********************************************************************
         *  InitCtlLang
         *  表示文字の初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitCtlLang()
        {
            btnStd.Content = m_cUtl.GetString("BTN_PRNMODE_STD");
            btnHigh.Content = m_cUtl.GetString("BTN_PRNMODE_HIGH");
            btnFine.Content = m_cUtl.GetString("BTN_PRNMODE_FINE");
        }
        /***********************************************************************
         *  UpdateContents
         *  表示の更新処理
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        public void UpdateContents()
        {
            // プリンタドライバの現在の状態取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // コントロールの更新
            UpdateControl(cPrnDrv);

            // コントロールの表示、非表示
            ShowControl(cPrnDrv);
        }
        /***********************************************************************
         *  UpdateControl
         *  コントロールの更新
         *  引数:
         *		cPrnDrv;  プリンタドライバの現在状態
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // プリンタドライバをみて、チェックを入れる。
            switch (cPrnDrv.nPrnMode)
            {
                case PV_PRNMODE.prnmode_std:
                    btnStd.IsChecked = true;
                    break;
                case PV_PRNMODE.prnmode_high:
                    btnHigh.IsChecked = true;
                    break;
                case PV_PRNMODE.prnmode_fine:
                    btnFine.IsChecked = true;
                    break;
                // Any mode value outside the three known ones is displayed as standard; only the
                // radio button changes here, and the stored mode is left as is.
                default:
                    btnStd.IsChecked = true;
                    break;
            }
        }
        /***********************************************************************
         *  ShowControl
         *  コントロールの表示、非表示
         *  引数:
         *		 cPrnDrv;  プリンタドライバの現在状態
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Modeボタンの表示、非表示と場所指定
            bool    bHide;
            // iCnt counts the supported modes placed so far and gives the next free grid row.
            int     iCnt = 0;
            for (int i = 0; i < m_PrnModeBtn.Length; i++)
            {
                bHide = true;
                // A mode is shown only if it appears in the property settings' nPrnMode list; the
                // list is fetched again on each test.
                for (int j = 0; j < m_cSettings.GetPropSettings().nPrnMode.Length; j++)
                {
                    if (m_pvPrnMode[i] == m_cSettings.GetPropSettings().nPrnMode[j])
                    {
                        bHide = false;
                        break;
                    }
                }
                if (bHide)
                {
                    // Hidden keeps the button's space in the layout, and its grid row is not
                    // changed.
                    m_PrnModeBtn[i].Visibility = Visibility.Hidden;
                }
                else
                {
                    // 左寄せ、詰めて表示。
                    m_PrnModeBtn[i].Visibility = Visibility.Visible;
                    // Example: with supported modes std and fine, btnStd goes to row 0, btnHigh is
                    // hidden and btnFine moves up to row 1.
                    Grid.SetRow(m_PrnModeBtn[i], iCnt);
                    iCnt++;
                }
            }
        }
        /***********************************************************************
         *  PrnModeButton_Checked
         *		プリントモードがチェックされたときに呼ばれる。
         *  引数:
         *		オリジナル属性
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void PrnModeButton_Checked(object sender, RoutedEventArgs e)
        {
            // The event source is cast to RadioButton, and the cast throws if the source is any
            // other type.
            RadioButton btnCheck = (RadioButton)e.Source;
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            PV_PRNMODE pvPrnModeTmp = cPrnDrv.nPrnMode;
            for (int i = 0; i < m_strPrnModeBtn.Length; i++)
            {
                if (btnCheck.Name == m_strPrnModeBtn[i])
                {
                    cPrnDrv.nPrnMode = m_pvPrnMode[i];
                    break;
                }
            }
            // If the name matched no entry, the mode stays at its previous value and this check
            // also returns, so nothing is saved.
            if (cPrnDrv.nPrnMode == pvPrnModeTmp)
            {
                // 変更が無い場合は、何もしない。
                return;
            }
            m_cSettings.SetPrinterSettings(cPrnDrv);
            // Unlike the collate and punch pages, no mimic image refresh is requested here.
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.PRINT_MODE, cPrnDrv);
        }

    }
}
