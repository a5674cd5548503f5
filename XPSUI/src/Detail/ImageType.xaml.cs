/*
 * Radio-button panel for the printer driver's image type: standard, graphics or photo. On
 * construction and on UpdateContents it reads the printer settings from CSettings, checks the
 * matching button, and hides the graphics and photo buttons in monochrome color mode. A checked
 * button is mapped by name to a PV_DOCTYPE through two parallel arrays. Only when the value
 * differs is it stored, followed by MainProp.UpdateContents and an update of the settings field's
 * button text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Resources;

namespace XPSUI.Detail
{
    /// <summary>
    /// Interaction logic for ImageType.xaml
    /// </summary>
    public partial class ImageType : System.Windows.Controls.UserControl
    {
        // 変数
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        private string[] m_strImgTypeBtn;
        private PV_DOCTYPE[] m_pvImgType;

        public ImageType(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }

        private void InitControl()
        {
            InitCtlValue();
            InitCtlLang();
            UpdateContents();
        }

        private void InitCtlValue()
        {
            // Parallel arrays: the button named at index i selects the type at index i, so they
            // must keep the same length and order.
            this.m_strImgTypeBtn = new string[] { "btnStd", "btnGrp", "btnPhoto" };
            this.m_pvImgType = new PV_DOCTYPE[] { PV_DOCTYPE.doctype_std, PV_DOCTYPE.doctype_grp, PV_DOCTYPE.doctype_photo };
        }

        private void InitCtlLang()
        {
            btnStd.Content = m_cUtl.GetString("BTN_COL_OPT_0");
            btnGrp.Content = m_cUtl.GetString("BTN_COL_OPT_1");
            btnPhoto.Content = m_cUtl.GetString("BTN_COL_OPT_2");
        }

        public void UpdateContents()
        {
            _SC_PRN_DRIVER PrnDrv = m_cSettings.GetPrinterSettings();
            UpdateControl(PrnDrv);
            ShowControl(PrnDrv);
        }

        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            switch (cPrnDrv.nImageType)
            {
                // Any unrecognized image type falls back to the standard button.
                case PV_DOCTYPE.doctype_std:
                default:
                    btnStd.IsChecked = true;
                    break;
                case PV_DOCTYPE.doctype_grp:
                    btnGrp.IsChecked = true;
                    break;
                case PV_DOCTYPE.doctype_photo:
                    btnPhoto.IsChecked = true;
                    break;
            }
        }
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            ShowImageTypeControl(cPrnDrv);
        }

        private void ImgTypeButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton cbSource = (RadioButton)e.Source;
            _SC_PRN_DRIVER PrnDrv = m_cSettings.GetPrinterSettings();
            PV_DOCTYPE nBackupType = PrnDrv.nImageType;
            for (int i = 0; i < m_strImgTypeBtn.Length; i++)
            {
                if (cbSource.Name == m_strImgTypeBtn[i])
                {
                    PrnDrv.nImageType = m_pvImgType[i];
                    break;
                }
            }
            // Checking a button from UpdateControl also lands here with an unchanged type, so a
            // refresh does not save settings again.
            if (PrnDrv.nImageType == nBackupType)
            {
                return;
            }

            m_cSettings.SetPrinterSettings(PrnDrv);
            m_cMainProp.UpdateContents(this);
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.IMAGE_TYPE, PrnDrv);
        }

        private void ShowImageTypeControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // モノクロ時はグラフィックと写真を非表示にする
            Visibility visible = Visibility.Visible;
            // Hidden rather than Collapsed, so the standard button keeps its layout position.
            if (cPrnDrv.nColorMode == PV_COLMODE.colmode_mono)
            {
                visible = Visibility.Hidden;
            }
            btnPhoto.Visibility = visible;
            btnGrp.Visibility = visible;
        }
    }
}
