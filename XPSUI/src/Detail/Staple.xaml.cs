/*
 * A detail panel of four radio buttons for picking the printer's staple option. The constructor
 * pulls the shared settings and utility objects from the main property object, labels the buttons
 * with localized strings, checks the button that matches the current staple value, and hides
 * buttons whose option the settings reject. Checking a button maps its name to a staple value,
 * stores changed settings, and asks the main object to refresh the preview and other views.
 */
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    public partial class Staple : UserControl
    {
        private CSettings       m_cSettings         = null;
        private MainProp        m_cMainProp         = null;
        private CUtility        m_cUtl              = null;
        /// <summary>
        /// Parallel to m_pvStaple: the button name at index i maps to the staple value at the same
        /// index, so both arrays need the same order and length.
        /// </summary>
        private string []       m_strStapleBtn      = null;
        private PV_STAPLE []    m_pvStaple          = null;
        public Staple(MainProp cMainProp)
        {
            this.InitializeComponent();
            this.m_cMainProp = cMainProp;
            this.m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            this.m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = this.m_cUtl.GetResource();
            this.InitControl();
        }
        #region Initialization

        /// <summary>
        /// Initialization
        /// </summary>
        private void InitControl()
        {
            this.InitCtlValue();
            this.InitCtlLang();
            this.UpdateContents();
        }

        private void InitCtlValue()
        {
            this.m_strStapleBtn = new string[] { "btnNone",    "btn1Staple",  "btn1StapleAngle",  "btn2Staples" };
            this.m_pvStaple     = new PV_STAPLE[] { PV_STAPLE.staple_none,   PV_STAPLE.staple_1,  PV_STAPLE.staple_1_angle,   PV_STAPLE.staple_2 };      
        }

        private void InitCtlLang()
        {
            this.btnNone.Content        = this.m_cUtl.GetString("BTN_STAPLE_NONE");
            this.btn1Staple.Content     = this.m_cUtl.GetString("BTN_STAPLE_1");
            this.btn2Staples.Content    = this.m_cUtl.GetString("BTN_STAPLE_2");
            this.btn1StapleAngle.Content = this.m_cUtl.GetString("BTN_STAPLE_1_ANGLE");
        }

        /// <summary>
        /// Reads fresh settings on every call, so calling it again resyncs the checked button and
        /// visibility with the stored state.
        /// </summary>
        public void UpdateContents()
        {
            _SC_PRN_DRIVER cPrnDrv = this.m_cSettings.GetPrinterSettings();
            this.UpdateControl(cPrnDrv);
            this.ShowControl(cPrnDrv);
        }
        #endregion
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            switch (cPrnDrv.nStaple)
            {
                case PV_STAPLE.staple_1:
                    this.btn1Staple.IsChecked = true;
                    break;

                case PV_STAPLE.staple_2:
                    this.btn2Staples.IsChecked = true;
                    break;

                case PV_STAPLE.staple_none:
                // Any unrecognized staple value also falls through to checking btnNone.
                default:
                    this.btnNone.IsChecked = true;
                    break;
                case PV_STAPLE.staple_1_angle:
                    this.btn1StapleAngle.IsChecked = true;
                    break;
            }
        }
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            this.ShowStapleControl(cPrnDrv);
        }
        private void Button_Checked(object sender, RoutedEventArgs e)        
        {
            // The cast expects this handler to be attached only to RadioButtons.
            RadioButton btn = (RadioButton)e.Source;
            _SC_PRN_DRIVER cPrnDrv_Cur = this.m_cSettings.GetPrinterSettings();
            PV_STAPLE nPrev = cPrnDrv_Cur.nStaple;

            // If no name matches, nStaple stays at its previous value and the check below returns
            // early.
            for (int i = 0; i < this.m_strStapleBtn.Length; i++)
            {
                if (btn.Name == this.m_strStapleBtn[i])
                {
                    cPrnDrv_Cur.nStaple = this.m_pvStaple[i];
                    break;
                }
            }
            // This also makes the programmatic check in UpdateControl return without writing
            // settings, because that value already matches the stored one.
            if (cPrnDrv_Cur.nStaple == nPrev)
                return;

            // Settings are stored before the refresh calls, so those calls read the new staple
            // value.
            this.m_cSettings.SetPrinterSettings(cPrnDrv_Cur);
            this.m_cMainProp.UpdateMimicImage();
            this.m_cMainProp.UpdateContents(this);
            this.m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.STAPLE, cPrnDrv_Cur);
        }

        private void ShowStapleControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // All buttons are made visible first, so one hidden earlier reappears once its option
            // becomes possible. btnNone is never hidden.
            this.btnNone.Visibility = Visibility.Visible;
            this.btn1Staple.Visibility = Visibility.Visible;
            this.btn2Staples.Visibility = Visibility.Visible;
            this.btn1StapleAngle.Visibility = Visibility.Visible;
            if (!this.m_cSettings.PossibleCheck(K_DETAIL_SETTING.STAPLE, (int)PV_STAPLE.staple_1, cPrnDrv))
            {
                // Hidden keeps the button's layout space, so the other buttons do not shift.
                this.btn1Staple.Visibility = Visibility.Hidden;                
            }
            if (!this.m_cSettings.PossibleCheck(K_DETAIL_SETTING.STAPLE, (int)PV_STAPLE.staple_1_angle, cPrnDrv))
            {
                this.btn1StapleAngle.Visibility = Visibility.Hidden;
            }
            if (!this.m_cSettings.PossibleCheck(K_DETAIL_SETTING.STAPLE, (int)PV_STAPLE.staple_2, cPrnDrv))
            {
                this.btn2Staples.Visibility = Visibility.Hidden;                
            }
        }
    }
}
