#region Imports
using System.Windows;
using System.Windows.Controls;
#endregion
namespace XPSUI.Detail
{
    /// <summary>
    /// Detail setting punch hole class
    /// </summary>
    public partial class PunchHole : UserControl
    {
        #region Fields
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        private string[] m_strPunchHoleBtn;
        private PV_PUNCH_HOLE[] m_pvPunchHole;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor of punch hole
        /// </summary>
        /// <param name="cMainProp">main property class</param>
        public PunchHole(MainProp cMainProp)
        {
            InitializeComponent();
            // set main class
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);

            // Set before InitControl so the panel's resources are in place before the controls are
            // filled in and checked.
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }
        #endregion
        #region Controls
        /// <summary>
        /// Initialize controls of punch hole
        /// </summary>
        private void InitControl()
        {
            // Must run before UpdateContents. Checking a button there raises
            // PunchHoleButton_Checked, which reads these arrays.
            InitCtlValue();
            InitCtlLang();
            UpdateContents();
        }
        /// <summary>
        /// Initialize control values
        /// </summary>
        private void InitCtlValue()
        {
            // The two arrays are parallel and must keep the same order and length. Each name must
            // equal an x:Name in the XAML. For example, index 2 pairs "btn3Holes" with
            // punch_3holes.
            m_strPunchHoleBtn = new[]{
                "btnNone", "btn2Holes", "btn3Holes", "btn4Holes", "btn4HolesW"
            };
            m_pvPunchHole = new[]{
                PV_PUNCH_HOLE.punch_none, PV_PUNCH_HOLE.punch_2holes,
                PV_PUNCH_HOLE.punch_3holes, PV_PUNCH_HOLE.punch_4holes,
                PV_PUNCH_HOLE.punch_4holesW,
            };
        }
        /// <summary>
        /// Initialize control languages
        /// </summary>
        private void InitCtlLang()
        {
            // punch hole
            btnNone.Content = m_cUtl.GetString("BTN_PUNCH_NONE");
            btn2Holes.Content = m_cUtl.GetString("BTN_PUNCH_2HOLES");
            btn3Holes.Content = m_cUtl.GetString("BTN_PUNCH_3HOLES");
            btn4Holes.Content = m_cUtl.GetString("BTN_PUNCH_4HOLES");
            btn4HolesW.Content = m_cUtl.GetString("BTN_PUNCH_4HOLESW");
        }
        #endregion
        #region Updating
        /// <summary>
        /// Update punch hole controls
        /// </summary>
        public void UpdateContents()
        {
            // In UpdateControl, when bPunch is false, btnNone is checked whatever nPunchHole
            // holds. An unlisted hole value while punching falls back to btn2Holes.
            var cPrnDrv = m_cSettings.GetPrinterSettings();
            // update controls
            UpdateControl(cPrnDrv);
            // show controls
            ShowControl(cPrnDrv);
        }
        /// <summary>
        /// Update punch hole controls 
        /// </summary>
        /// <param name="cPrnDrv">printer driver setting value</param>
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // punch hole
            (cPrnDrv.Punch.bPunch ? cPrnDrv.Punch.nPunchHole switch
            {
                PV_PUNCH_HOLE.punch_3holes => btn3Holes,
                PV_PUNCH_HOLE.punch_4holes => btn4Holes,
                PV_PUNCH_HOLE.punch_4holesW => btn4HolesW,
                _ => btn2Holes,
            } : btnNone).IsChecked = true;
        }
        /// <summary>
        /// Show punch hole controls
        /// </summary>
        /// <param name="cPrnDrv">printer driver setting value</param>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
        }
        #endregion
        #region Events
        /// <summary>
        /// Event of punch hole radio button checked
        /// </summary>
        /// <param name="sender">sending radio button</param>
        /// <param name="e">routed event argument</param>
        private void PunchHoleButton_Checked(object sender, RoutedEventArgs e)
        {
            // get radio button
            var source = (RadioButton)e.Source;
            // get key
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            PV_PUNCH_HOLE prev = cPrnDrv.Punch.nPunchHole;
            bool bPrevPunch = cPrnDrv.Punch.bPunch;
            // check key
            for (int i = 0; i < m_strPunchHoleBtn.Length; ++i)
            {
                // Matches on the button name. A sender not in the list leaves the setting as it
                // was, so the check below returns.
                if (source.Name == m_strPunchHoleBtn[i])
                {
                    cPrnDrv.Punch.nPunchHole = m_pvPunchHole[i];
                    // Choosing "none" is the only way bPunch becomes false; any other choice turns
                    // punching on.
                    if (cPrnDrv.Punch.nPunchHole == PV_PUNCH_HOLE.punch_none)
                        cPrnDrv.Punch.bPunch = false;
                    else
                        cPrnDrv.Punch.bPunch = true;
                    // Names are unique, so the first match is the only one.
                    break;
                }
            }
            // Returns when the hole value and the punch flag are unchanged. Setting IsChecked from
            // stored settings in UpdateControl raises this handler, and this return keeps that from
            // saving again or refreshing the preview and summary.
            if (cPrnDrv.Punch.nPunchHole == prev && cPrnDrv.Punch.bPunch == bPrevPunch) return;
            //--------------------
            // Common process
            //--------------------
            m_cSettings.SetPrinterSettings(cPrnDrv);
            // The settings are saved first so the preview and the summary button read the new
            // value.
            m_cMainProp.UpdateMimicImage();
            //--------------------
            // Contents process
            //--------------------
            m_cMainProp.UpdateContents(this);
            // Gets the same modified settings object that was just saved, so the summary text
            // matches what is stored.
            m_cMainProp._SettingsField.UpdateButtonString(
                K_DETAIL_SETTING_SUB.PUNCH_HOLE, cPrnDrv);
        }
        #endregion
    }
}
