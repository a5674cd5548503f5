/*
 * Shows the image orientation as portrait and landscape radio buttons plus a 180-degree rotation
 * toggle, all backed by the ImgOrient part of the printer settings. The constructor gets CSettings
 * and CUtility from MainProp. InitControl then builds the name-to-value tables, sets captions,
 * refreshes from the settings and hides the rotation button. OrientButton_Checked saves a new
 * orientation and asks MainProp to redraw the preview, the button image, the other pages and the
 * summary text. The two rotation handlers only save the flag.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    /// <summary>
    /// olientation.xaml の相互作用ロジック
    /// </summary>
    public partial class Orientation : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;

        private string[] m_strOrientBtn;
        /// <summary>
        /// Parallel to m_strOrientBtn: index 0 pairs btnPortrait with ori_port and index 1 pairs
        /// btnLandscape with ori_land, so order and length must match.
        /// </summary>
        private PV_ORIENT[] m_pvOrient;

        //--------------------------------
        // 構築
        //--------------------------------
        public Orientation(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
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

            // Hidden after UpdateContents has run, so its IsChecked still follows bRot180 although
            // the user cannot see it.
            btnRotate180.Visibility = Visibility.Hidden;
        }

        //
        //  値テーブルの初期化
        //
        private void InitCtlValue()
        {
            m_strOrientBtn = new string[] {
     "btnPortrait",
  "btnLandscape"
   };

            m_pvOrient = new PV_ORIENT[] { 
     PV_ORIENT.ori_port, 
     PV_ORIENT.ori_land 
 };
        }

        //
        //  コントロールの言語設定
        //
        private void InitCtlLang()
        {
            txtPortrait.Text = m_cUtl.GetString("BTN_ORI_PORTRAIT");
            txtLandscape.Text = m_cUtl.GetString("BTN_ORI_LANDSCAPE");
        }

        //
        //  表示更新
        //
        public void UpdateContents()
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            UpdateControl(cPrnDrv);
            ShowControl(cPrnDrv);
        }

        /// <summary>
        /// コントロール状態を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            switch (cPrnDrv.ImgOrient.nImgOrient)
            {
                case PV_ORIENT.ori_port:
                // Any stored orientation other than landscape is shown as portrait without
                // changing the stored value.
                default:
                    btnPortrait.IsChecked = true;
                    break;

                case PV_ORIENT.ori_land:
                    btnLandscape.IsChecked = true;
                    break;
            }

            // The rotation flag is separate from the orientation switch and is applied whichever
            // orientation is shown.
            btnRotate180.IsChecked = cPrnDrv.ImgOrient.bRot180;
        }

        /// <summary>
        /// コントロールの表示状態、選択肢を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
        }


        /// <summary>
        ///  イベントハンドラ 用紙の向きを設定する
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void OrientButton_Checked(Object sender, RoutedEventArgs e)
        {
            RadioButton btn = (RadioButton)e.Source;
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            // Kept to detect a no-op, so re-checking the stored orientation does not save or
            // trigger the redraws below.
            PV_ORIENT befPrnDrv = cPrnDrv.ImgOrient.nImgOrient;

            // 変更後の値
            for (int i = 0; i < m_strOrientBtn.Length; i++)
            {
                // A button name missing from the table leaves the orientation as it was, and the
                // method returns at the comparison.
                if (btn.Name == m_strOrientBtn[i])
                {
                    cPrnDrv.ImgOrient.nImgOrient = m_pvOrient[i];
                    break;
                }
            }

            if (cPrnDrv.ImgOrient.nImgOrient == befPrnDrv)
            {
                // 変更なし
                return;
            }

            // DEVMODEに保存
            m_cSettings.SetPrinterSettings(cPrnDrv);
            // 色付き シミュレート表示 更新
            m_cMainProp.UpdateMimicImage();

            // Orientation also refreshes MainProp's button image, a step the colour-mode page does
            // not take.
            m_cMainProp.UpdateBtnImage();

            // コントロールの表示更新
            m_cMainProp.UpdateContents(this);
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.ORIENTATION, cPrnDrv);
        }

        /// <summary>
        /// 180度回転チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rotate180_Checked(Object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked both funnel into Rotate180 so the save logic lives in one
            // place.
            Rotate180(true);
        }

        /// <summary>
        /// 180度回転未チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Rotate180_Unchecked(Object sender, RoutedEventArgs e)
        {
            Rotate180(false);
        }


        /// <summary>
        ///  180度回転
        /// </summary>
        /// <param name="bCheck">チェック状態</param>
        private void Rotate180(Boolean bCheck)
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            Boolean befPrnDrv = cPrnDrv.ImgOrient.bRot180;

            // chkRotate180 is set to the requested state before the comparison, so it follows
            // bCheck even when nothing is saved.
            chkRotate180.IsChecked = bCheck;
            cPrnDrv.ImgOrient.bRot180 = bCheck;

            // Returns without saving when the flag already equals bCheck, so a repeated event with
            // the same state does not write the settings again.
            if (cPrnDrv.ImgOrient.bRot180 == befPrnDrv)
            {
                return;
            }

            // Unlike OrientButton_Checked, no preview or summary refresh follows this save.
            m_cSettings.SetPrinterSettings(cPrnDrv);
        }
    }
}
