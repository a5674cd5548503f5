/*
 * Shows the print colour mode as three radio buttons (auto, colour, grey) and keeps them in step
 * with the printer settings held by CSettings. The constructor gets CSettings and CUtility from
 * MainProp. InitControl then fills the name-to-value tables, sets the captions and calls
 * UpdateContents. UpdateContents reads the settings, checks the matching button and shows or hides
 * the grey button. Button_Checked maps a checked button's name to a PV_COLMODE and writes the
 * settings back. It then asks MainProp to redraw the preview, the other pages and the summary
 * text.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    /// <summary>
    /// colormode.xaml の相互作用ロジック
    /// </summary>
    public partial class ColorMode : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;

        /// <summary>
        /// Parallel tables: the button named at index i selects m_pvColorMode[i], so both must keep
        /// the same length and order. For example, a check on btnGray matches index 2 and stores
        /// colmode_mono.
        /// </summary>
        private string[] m_strColorModeBtn;
        private PV_COLMODE[] m_pvColorMode;

        //--------------------------------
        // 構築
        //--------------------------------
        public ColorMode(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
            // Runs last because InitControl reads settings through m_cSettings and captions
            // through m_cUtl, both set above.
            InitControl();
        }

        //
        //  コントロールの初期化
        //
        private void InitControl()
        {
            InitCtlValue();
            InitCtlLang();

            //--- 表示
            UpdateContents();
        }

        //
        //  値テーブルの初期化
        //
        private void InitCtlValue()
        {
            m_strColorModeBtn = new string[] {
     "btnAuto",
     "btnColor",
     "btnGray"
   };

            m_pvColorMode = new PV_COLMODE[] { 
     PV_COLMODE.colmode_auto, 
     PV_COLMODE.colmode_color, 
     PV_COLMODE.colmode_mono
 };
        }

        //
        //  コントロールの言語設定
        //
        private void InitCtlLang()
        {
            btnAuto.Content = m_cUtl.GetString("BTN_COLMODE_AUTO");
            btnColor.Content = m_cUtl.GetString("BTN_COLMODE_COLOR");
            btnGray.Content = m_cUtl.GetString("BTN_COLMODE_GRAY");
        }

        //
        //  表示更新
        //
        public void UpdateContents()
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            // UpdateControl picks the checked button first; ShowControl then decides which buttons
            // are visible for the same settings.
            UpdateControl(cPrnDrv);
            ShowControl(cPrnDrv);
        }

        /// <summary>
        /// コントロール状態を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {   // コントロール状態を更新する
            switch (cPrnDrv.nColorMode)
            {
                case PV_COLMODE.colmode_auto:
                // Any stored value outside the three known modes is shown as Auto, but the stored
                // value itself is not changed here.
                default:
                    this.btnAuto.IsChecked = true;
                    break;

                case PV_COLMODE.colmode_color:
                    this.btnColor.IsChecked = true;
                    break;

                case PV_COLMODE.colmode_mono:
                    this.btnGray.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// コントロールの表示状態、選択肢を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            ShowColorControl(cPrnDrv);
        }


        /// <summary>
        ///  イベントハンドラ カラーモードボタンの種類を設定する
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void Button_Checked(Object sender, RoutedEventArgs e)
        {
            RadioButton btn = (RadioButton)e.Source;
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            // Kept to detect a no-op, so re-checking the mode already stored does not save or
            // trigger the redraws below.
            PV_COLMODE befPrnDrv = cPrnDrv.nColorMode;

            // 変更後の値
            for (int i = 0; i < m_strColorModeBtn.Length; i++)
            {
                // A RadioButton whose name is not in the table leaves nColorMode unchanged, so the
                // comparison below returns early.
                if (btn.Name == m_strColorModeBtn[i])
                {
                    cPrnDrv.nColorMode = m_pvColorMode[i];
                    break;
                }
            }

            if (cPrnDrv.nColorMode == befPrnDrv)
            {
                // 変更なし
                return;
            }

            // DEVMODEに保存
            m_cSettings.SetPrinterSettings(cPrnDrv);

            // 色付き シミュレート表示
            m_cMainProp.UpdateMimicImage();

            // コントロールの表示更新
            m_cMainProp.UpdateContents(this);
            // Gets the updated settings so the colour-mode summary text matches the value just
            // saved.
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.COLOR_MODE, cPrnDrv);
        }

        /// <summary>
        /// カラーモードコントロールの表示状態、選択肢を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void ShowColorControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // 画像の種類により 色付き／表面グレー モードボタンの表示を変える
            Visibility show = System.Windows.Visibility.Visible;
            // The grey button is shown only for the standard image type. Hiding it does not change a
            // stored mono setting.
            if (cPrnDrv.nImageType != PV_DOCTYPE.doctype_std)
            {   // '印刷禁止', '文書(書院)' は 画像の種類：白黒 と同じになるから
                // '色付き'ボタンは表示させない
                show = System.Windows.Visibility.Hidden;
            }

            // Hidden, unlike Collapsed, keeps the button's layout space, so the other two buttons
            // stay in place.
            this.btnGray.Visibility = show;
        }
    }
}
