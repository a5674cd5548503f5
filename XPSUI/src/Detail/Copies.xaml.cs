/*
 * Shows and edits the copy count and the collate setting on a detail settings page. The
 * constructor takes the settings and utility objects from MainProp. InitControl then sets the
 * captions, builds a numeric EditBox10Key inside gridCopiesEdit and calls UpdateContents, which
 * loads the current printer settings into the controls and decides whether the collate button is
 * shown. Every change reads the printer settings fresh with GetPrinterSettings, edits one field
 * and writes them back with SetPrinterSettings. Copy-count edits also refresh the matching button
 * text on the settings field, and collate changes refresh the mimic image.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace XPSUI.Detail
{
    /// <summary>
    /// 部数設定ページ
    /// </summary>
    public partial class Copies : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Numeric edit box created in InitControl; its OnUpdateValue event feeds
        /// CopiesUpdateValue.
        /// </summary>
        EditBox10Key m_CopiesEditBox;

        public Copies(MainProp cMainProp)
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
            // The edit box is created before UpdateContents runs, because UpdateControl calls
            // Initialize on it and would fail on a null field.
            m_CopiesEditBox = new EditBox10Key(m_cMainProp);
            m_CopiesEditBox.OnUpdateValue += CopiesUpdateValue;
            gridCopiesEdit.Children.Add(m_CopiesEditBox);

            // コントロールの表示更新
            UpdateContents();
        }
        private void InitCtlValue()
        {
            // なし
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
            ctl_strCopies.Text = m_cUtl.GetString("GRP_COPIES");
            ctl_chkCollate.Content = m_cUtl.GetString("STR_COLLATE");
        }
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
            // SC_PRN_DRIVER内容にコントロールを合わせる。
            m_CopiesEditBox.Initialize(cPrnDrv.Copies.nCopies, 1.0, 999.0, 1.0);
            // With a single copy and collate off, the stored setting is switched to collate on and
            // saved, so a display refresh can itself change the settings. For example, copies 1
            // with bCollate false becomes bCollate true, while copies 3 with bCollate false is
            // shown unchanged.
            if ((cPrnDrv.Copies.nCopies == 1) && (!cPrnDrv.Copies.bCollate))
            {
                cPrnDrv.Copies.bCollate = true;
                ctl_btnCollate.IsChecked = true;
                m_cSettings.SetPrinterSettings(cPrnDrv);
            }
            else
            {
                ctl_btnCollate.IsChecked = cPrnDrv.Copies.bCollate;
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
            // Collate(部単位印刷)
            if (m_cSettings.PossibleCheck(K_DETAIL_SETTING_SUB.COLLATE, 0, cPrnDrv))
                ctl_btnCollate.Visibility = Visibility.Visible;
            else
                ctl_btnCollate.Visibility = Visibility.Hidden;
        }
        /***********************************************************************
         *  CopiesUpdateValue
         *  EditBoxの値を更新し、その結果を元にチェックボックスを実絶える。
         *  引数:
         *		なし
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void CopiesUpdateValue(string strCopies)
        {
            // Any exception in the block, from parsing or from the settings calls, is swallowed
            // and the method just returns. Convert.ToInt32 throws on text such as "abc" or on
            // values beyond the int range, while a null string converts to 0.
            try
            {
                int nCopies = System.Convert.ToInt32(strCopies);
                _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
                if (cPrnDrv.Copies.nCopies == nCopies) return;		// エディットボックスの中身が変わっていないのなら、何もしない。
                cPrnDrv.Copies.nCopies = nCopies;
                // Visibility of the collate button is re-checked against the new count before
                // saving; the single-copy collate rule from UpdateControl is not applied here.
                ShowControl(cPrnDrv);
                m_cSettings.SetPrinterSettings(cPrnDrv);
                m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.COPIES, cPrnDrv);
            }
            catch (System.Exception)
            {
                return;
            }
        }
        /***********************************************************************
         *  Collate_Checked/_Unchecked
            部単位印刷がチェックされたときに呼ばれる。
         *
         *  引数:
         *		オリジナル属性
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void Collate_Checked(object sender, RoutedEventArgs e)
        {
            Collate(true);
        }
        private void Collate_Unchecked(object sender, RoutedEventArgs e)
        {
            Collate(false);
        }
        /// <summary>
        /// Shared by the checked and unchecked handlers: it mirrors the state into ctl_chkCollate,
        /// stores bCollate and refreshes the mimic image, with no early return when the value is
        /// unchanged and no button-text update.
        /// </summary>
        private void Collate(bool bCheck)
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // チェックにあわせて同期
            ctl_chkCollate.IsChecked = bCheck;
            // プリンタドライバに渡す。
            cPrnDrv.Copies.bCollate = bCheck;
            m_cSettings.SetPrinterSettings(cPrnDrv);

            // Minimageに渡す。
            m_cMainProp.UpdateMimicImage();
        }
    }
}
