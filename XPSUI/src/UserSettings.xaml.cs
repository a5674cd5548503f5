/*
 * Lets the user choose between the current (untitled) print settings, the factory defaults and up
 * to 30 named presets, shows the chosen one's values in a two-column list, and saves, renames or
 * deletes presets. Presets live under a per-printer key in HKEY_CURRENT_USER: LoadSettings reads
 * the count and each numbered slot into m_cUserSettings, and SaveSettings deletes and rewrites the
 * whole tree after every change. Initialize must run before the control is used, since it takes a
 * snapshot of the current settings, fetches factory defaults, loads presets, builds their radio
 * buttons and checks the requested one. Each Checked event sets m_nButtonNumber, which decides
 * what the list shows and which of Save and Delete are visible. OK applies the chosen settings
 * through CSettings and MainProp.
 */
namespace XPSUI
{
    using Detail;
    using Microsoft.Win32;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Data;

    public partial class UserSettings : UserControl, IComponentConnector {
        /// <summary>
        /// The initializer is replaced by the printer name during construction (end of
        /// InitCtlValue), so every registry path built later uses that name.
        /// </summary>
        private string regkey_prn = "Nimbus XPS A";
        /// <summary>
        /// One preset entry: its radio button, display name and driver settings. Being a struct,
        /// whole-element assignments such as the shift in DeleteButton_Click copy all three fields,
        /// including the button reference.
        /// </summary>
        public struct _USER_SETTING {
            public RadioButton btn;
            public string strSettingName;
            public _SC_PRN_DRIVER cPrnDrv;
        }

        /// <summary>
        /// Registry value names shared by GetSetting and SaveSettings. Changing a string leaves
        /// values already stored under the old name unread, and GetSetting then falls back to its
        /// defaults.
        /// </summary>
        private const string key_Nup = "Nup";
        private const string key_Nup_Border = "Nup_Border";
        private const string key_Nup_Order = "Nup_Order";
        private const string key_Zoom = "Zoom";
        private const string key_Zoom_Parcent = "Zoom_Parcent";
        private const string key_Zoom_Paper = "Zoom_Paper";
        private const string key_Orientation = "Orientation";
        private const string key_Orientation_Rot180 = "Orientation_Rot180";
        private const string key_ColorMode = "ColorMode";
        private const string key_DocumentStyle = "DocumentStyle";
        private const string key_Copies = "Copies";
        private const string key_Copies_Collate = "Copies_Collate";
        private const string key_PaperSize = "PaperSize";
        private const string key_PaperSize_Unit = "PaperSize_Unit";
        private const string key_PaperSize_Width = "PaperSize_Width";
        private const string key_PaperSize_Length = "PaperSize_Length";
        private const string key_PaperSource = "PaperSource";
        private const string key_PaperType = "PaperType";
        private const string key_Output = "Output";
        private const string key_BindingEdge = "BindingEdge";
        private const string key_MarginShift = "MarginShift";
        private const string key_MarginShift_Unit = "MarginShift_Unit";
        private const string key_Staple = "Staple";
        private const string key_Punch = "Punch";
        private const string key_PunchHole = "PunchHole";
        private const string key_ImageType = "ImageType";
        private const string key_PrintMode = "PrintMode";
        private const string key_Retention = "Retention";
        private const string key_Retention_PIN = "Retention_PIN";
        private const string key_Retention_DocumentFiling = "Retention_DocumentFiling";
        private const string key_Watermark = "Watermark";
        /// <summary>
        /// The full key is regkey_software + regkey_prn + regkey_usersettings under
        /// HKEY_CURRENT_USER. It holds a "count" value and one numbered subkey per preset, 0 to
        /// count-1.
        /// </summary>
        private const string regkey_software = "Software\\Nimbus\\";
        private const string regkey_usersettings = "\\UserSettings";

        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Makes ListView_Loaded size the columns only once, even if Loaded fires again.
        /// </summary>
        private bool m_bFirstLoaded;
        /// <summary>
        /// Slot index of the first preset shown in the three-row button window; ShowButton and the
        /// arrow buttons keep it in step.
        /// </summary>
        private int m_nTopContents;
        /// <summary>
        /// Number of valid entries in m_cUserSettings, 0 to 30. Entries at or beyond this index may
        /// hold stale data and are never shown or saved.
        /// </summary>
        private int m_nTotalCount;
        /// <summary>
        /// Either a preset slot index, which is also the button's Tag, or one of the us_untitled
        /// and us_factory tag values.
        /// </summary>
        private int m_nButtonNumber;
        /// <summary>
        /// Set once the name box differs from the selected preset's name, and cleared only when
        /// another button is checked. It hides Delete and gates Save for presets.
        /// </summary>
        private bool m_bChangeSettingName;
        private string m_strUntitled;
        private string m_strFactory;
        /// <summary>
        /// Fixed at 30 slots, matching the cap in GetCount and the 30 checks in ShowButton.
        /// </summary>
        private _USER_SETTING[] m_cUserSettings;
        private _USER_SETTING m_cUntitled;
        private _USER_SETTING m_cFactory;
        private TextBoxEx m_edSettingName;

        /// <summary>
        /// InitializeComponent must come first so the named controls exist. Resources are replaced
        /// before InitControl, and MakeButton later looks up its button style in this dictionary.
        /// </summary>
        public UserSettings(MainProp cMainProp) {
            this.InitializeComponent();
            this.m_cMainProp = cMainProp;
            this.m_cSettings = (CSettings) cMainProp.GetClass(K_CLASS.CSettings);
            this.m_cUtl = (CUtility) cMainProp.GetClass(K_CLASS.CUtility);
            base.Resources = this.m_cUtl.GetResource();
            this.InitControl();
        }

        /// <summary>
        /// InitCtlLang must run first because InitCtlValue copies m_strUntitled and m_strFactory
        /// into the Untitled and Factory entries. With the order reversed those names would be
        /// null.
        /// </summary>
        private void InitControl() {
            this.InitCtlLang();
            this.InitCtlValue();
        }

        /// <summary>
        /// Binds the list columns to the "Setting" and "Value" properties of the rows that
        /// UserSettingsData supplies, builds the name editor and prepares the fixed Untitled and
        /// Factory entries.
        /// </summary>
        private void InitCtlValue() {
            GridView view = new GridView();
            GridViewColumn columnSetting = new GridViewColumn();
            columnSetting.DisplayMemberBinding = new Binding("Setting");
            view.Columns.Add(columnSetting);
            GridViewColumn columnValue = new GridViewColumn();
            columnValue.DisplayMemberBinding = new Binding("Value");
            view.Columns.Add(columnValue);
            this.ctlLV.View = view;
            // Each slot starts with a null button; only the first m_nTotalCount slots get one, in
            // MakeButton.
            this.m_cUserSettings = new _USER_SETTING[30];
            for (int i = 0; i < this.m_cUserSettings.Length; i++) {
                this.m_cUserSettings[i] = new _USER_SETTING();
            }
            // The name editor is limited to 20 characters. Its context menu is removed and Ctrl+V
            // is swallowed in edPreviewKeyDown, so text can't be pasted by those two routes.
            this.m_edSettingName = new TextBoxEx();
            this.m_edSettingName.Padding = new Thickness(2.0, 2.0, 2.0, 2.0);
            this.m_edSettingName.TextChanged += new TextChangedEventHandler(this.SettingName_TextChanged);
            this.m_edSettingName.MaxLength = 20;
            this.m_edSettingName.VerticalContentAlignment = VerticalAlignment.Center;
            this.m_edSettingName.PreviewKeyDown += new KeyEventHandler(this.edPreviewKeyDown);
            this.m_edSettingName.ContextMenu = null;
            this.gridEdSettingName.Children.Add(this.m_edSettingName);
            this.m_cUntitled.btn = this.btnUntitled;
            this.m_cUntitled.strSettingName = this.m_strUntitled;
            // defaultSettings is used here only to size the factory entry's watermark array.
            _SC_PRN_DRIVER defaultSettings = this.m_cSettings.GetDefaultSettings();
            this.m_cFactory.btn = this.btnFactory;
            this.m_cFactory.strSettingName = this.m_strFactory;
            this.m_cFactory.cPrnDrv = new _SC_PRN_DRIVER();
            this.m_cFactory.cPrnDrv.Watermark.WM = new _SC_WATERMARK_MEMBER[defaultSettings.Watermark.WM.Length];
            // Tags us_untitled (100) and us_factory (200) mark the Untitled and Factory buttons.
            // Preset buttons carry their slot index 0 to 29, so these values can never clash with a
            // slot.
            this.btnUntitled.Tag = (int)PV_USER_SETTING.us_untitled;
            this.btnFactory.Tag = (int)PV_USER_SETTING.us_factory;
            this.regkey_prn = this.m_cSettings.GetPrinterName();
        }

        /// <summary>
        /// Reads live key state through GetKeyStatus instead of e.Key. When V is down together with
        /// either Ctrl key, the event is marked handled so the TextBox never performs the paste.
        /// </summary>
        private void edPreviewKeyDown(object sender, KeyEventArgs e) {
            if (this.m_cUtl.GetKeyStatus(Key.V)) {
                if (this.m_cUtl.GetKeyStatus(Key.LeftCtrl) || this.m_cUtl.GetKeyStatus(Key.RightCtrl)) {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Loads localized labels. The Untitled and Factory buttons get wrapping 14-point
        /// TextBlocks so long labels break across lines instead of being clipped.
        /// </summary>
        private void InitCtlLang() {
            this.m_strUntitled = this.m_cUtl.GetString("BTN_USERSET_UNTITLED");
            this.m_strFactory = this.m_cUtl.GetString("BTN_USERSET_FACTORYDEF");
            TextBlock txtUntitled = new TextBlock();
            txtUntitled.Text = this.m_strUntitled;
            txtUntitled.TextWrapping = TextWrapping.Wrap;
            txtUntitled.FontSize = 14.0;
            this.btnUntitled.Content = txtUntitled;
            TextBlock txtFactory = new TextBlock();
            txtFactory.Text = this.m_strFactory;
            txtFactory.TextWrapping = TextWrapping.Wrap;
            txtFactory.FontSize = 14.0;
            this.btnFactory.Content = txtFactory;
            this.ctlStrSettingName.Text = this.m_cUtl.GetString("STR_USERSET_SETNAME");
            this.ctlStrCurrentSettings.Text = this.m_cUtl.GetString("STR_USERSET_CUR");
            this.btnSave.Content = this.m_cUtl.GetString("BTN_USERSET_SAVE");
            this.btnDel.Content = this.m_cUtl.GetString("BTN_USERSET_DEL");
            this.btnOK.Content = this.m_cUtl.GetString("BTN_OK");
            this.btnCancel.Content = this.m_cUtl.GetString("BTN_CANCEL");
        }

        /// <summary>
        /// Splits the list width minus 30 between the columns at 60/40. For example, an ActualWidth
        /// of 430 leaves 400, giving widths of 240 and 160.
        /// </summary>
        private void ListView_Loaded(object sender, RoutedEventArgs e) {
            if (!this.m_bFirstLoaded) {
                double actualWidth = this.ctlLV.ActualWidth;
                actualWidth -= 30.0;
                GridView view = (GridView) this.ctlLV.View;
                view.Columns[0].Width = (actualWidth * 6.0) / 10.0;
                view.Columns[1].Width = (actualWidth * 4.0) / 10.0;
                this.m_bFirstLoaded = true;
            }
        }

        /// <summary>
        /// nButtonNumber is us_untitled for the current settings, us_factory for factory defaults,
        /// or a preset slot index. Any other value indexes m_cUserSettings directly.
        /// </summary>
        public void Initialize(int nButtonNumber) {
            this.m_nButtonNumber = nButtonNumber;
            // The untitled entry holds a snapshot of the settings currently in effect. The list
            // shows these first, and Save on Untitled stores them.
            this.m_cUntitled.cPrnDrv = this.m_cSettings.GetPrinterSettings();
            // On a device without bMFPColor, the snapshot's color mode is forced to auto and its
            // image type to standard before it is shown or saved.
            if (!this.m_cSettings.GetDeviceInfo().bMFPColor) {
                this.m_cUntitled.cPrnDrv.nColorMode = PV_COLMODE.colmode_auto;
                this.m_cUntitled.cPrnDrv.nImageType = PV_DOCTYPE.doctype_std;
            }
            // Factory defaults are fetched, then the listed watermark member fields are copied
            // over from the current settings, so factory defaults keep the user's watermark
            // definitions. The factory nWatermark selection itself is left as fetched. The loop
            // indexes the untitled array with the factory array's length, so the untitled array
            // must be at least as long.
            this.m_cSettings.GetFactoryDefault(ref this.m_cFactory.cPrnDrv);
            for (int i = 0; i < this.m_cFactory.cPrnDrv.Watermark.WM.Length; i++) {
                this.m_cFactory.cPrnDrv.Watermark.WM[i].bFirstPageOnly = this.m_cUntitled.cPrnDrv.Watermark.WM[i].bFirstPageOnly;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].colorRef = this.m_cUntitled.cPrnDrv.Watermark.WM[i].colorRef;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].dwPosX = this.m_cUntitled.cPrnDrv.Watermark.WM[i].dwPosX;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].dwPosY = this.m_cUntitled.cPrnDrv.Watermark.WM[i].dwPosY;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].lfFaceName = this.m_cUntitled.cPrnDrv.Watermark.WM[i].lfFaceName;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].nAngle = this.m_cUntitled.cPrnDrv.Watermark.WM[i].nAngle;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].nSize = this.m_cUntitled.cPrnDrv.Watermark.WM[i].nSize;
                this.m_cFactory.cPrnDrv.Watermark.WM[i].szMainWM = this.m_cUntitled.cPrnDrv.Watermark.WM[i].szMainWM;
            }
            this.ctlLV.ItemsSource = new UserSettingsData(this.m_cUntitled.cPrnDrv, this.m_cMainProp);
            this.m_nTopContents = 0;
            // LoadSettings must run before MakeButton, because MakeButton builds one button per
            // loaded name using m_nTotalCount.
            this.LoadSettings();
            this.MakeButton();
            // Untitled stays visible only when the panel opens on it. For a factory or preset
            // start it is collapsed and reappears only after a delete.
            this.btnUntitled.Visibility = Visibility.Visible;
            if ((int)PV_USER_SETTING.us_untitled == nButtonNumber) {
                this.btnUntitled.IsChecked = true;
            } else if ((int)PV_USER_SETTING.us_factory == nButtonNumber) {
                this.btnFactory.IsChecked = true;
                this.btnUntitled.Visibility = Visibility.Collapsed;
            } else {
                // nButtonNumber must be below the loaded count here, since only those slots have a
                // button. Checking the new button raises Checked, and btn_Checked then fills the
                // name box and list for that slot.
                this.m_cUserSettings[this.m_nButtonNumber].btn.IsChecked = true;
                this.btnUntitled.Visibility = Visibility.Collapsed;
            }
            this.UpdateContents();
        }

        /// <summary>
        /// ChangeSaveUpdateContents must run before ShowButton, because ShowButton compares
        /// btnSave's label with the localized Save string to enforce the 30-preset limit.
        /// </summary>
        private void UpdateContents() {
            this.ChangeSaveUpdateContents();
            this.ShowButton();
        }

        /// <summary>
        /// Shows a three-row window of preset buttons starting at m_nTopContents and sets the
        /// arrow, name, Save and Delete visibility. For example, with 5 presets and a top of 2, Up
        /// shows, Down hides, and slots 2, 3 and 4 land in rows 0, 1 and 2.
        /// </summary>
        private void ShowButton() {
            this.btnUp.Visibility = Visibility.Visible;
            this.btnDown.Visibility = Visibility.Visible;
            if ((0 <= this.m_nTotalCount) && (this.m_nTotalCount <= 3)) {
                this.btnUp.Visibility = Visibility.Collapsed;
                this.btnDown.Visibility = Visibility.Collapsed;
                // With three or fewer presets both arrows hide. Up comes back if the window is
                // still scrolled, for example after deletes leave m_nTopContents above 0.
                if (this.m_nTopContents != 0) {
                    this.btnUp.Visibility = Visibility.Visible;
                }
            } else if (this.m_nTopContents == 0) {
                this.btnUp.Visibility = Visibility.Collapsed;
            } else if ((this.m_nTopContents + 3) >= this.m_nTotalCount) {
                this.btnDown.Visibility = Visibility.Collapsed;
            }
            for (int i = 0; i < this.m_nTotalCount; i++) {
                if ((this.m_nTopContents <= i) && (i <= (this.m_nTopContents + 2))) {
                    this.m_cUserSettings[i].btn.Visibility = Visibility.Visible;
                    Grid.SetRow(this.m_cUserSettings[i].btn, i - this.m_nTopContents);
                } else {
                    this.m_cUserSettings[i].btn.Visibility = Visibility.Collapsed;
                }
            }
            if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_factory) {
                this.gridSettingName.Visibility = Visibility.Collapsed;
            } else {
                this.gridSettingName.Visibility = Visibility.Visible;
            }
            this.btnSave.Visibility = Visibility.Visible;
            // For a selected preset, Save (labelled Update) appears only after a rename to a name
            // no other preset uses. GetIndex returning m_nTotalCount means the name is unused.
            if ((this.m_nButtonNumber != (int)PV_USER_SETTING.us_untitled) && (this.m_nButtonNumber != (int)PV_USER_SETTING.us_factory)) {
                if (!this.m_bChangeSettingName) {
                    this.btnSave.Visibility = Visibility.Collapsed;
                } else if (this.m_nTotalCount != this.GetIndex(this.m_edSettingName.Text)) {
                    this.btnSave.Visibility = Visibility.Collapsed;
                }
            }
            if (this.m_edSettingName.Text == "") {
                this.btnSave.Visibility = Visibility.Collapsed;
            }
            // With all 30 slots full, only the Save label is hidden, since it would append.
            // Update, which overwrites an existing slot, stays available.
            if ((this.m_nTotalCount >= 30) && (((string) this.btnSave.Content) == this.m_cUtl.GetString("BTN_USERSET_SAVE"))) {
                this.btnSave.Visibility = Visibility.Collapsed;
            }
            this.btnDel.Visibility = Visibility.Visible;
            // Delete applies only to an unrenamed preset with a non-empty name. DeleteButton_Click
            // finds the slot by that name.
            if ((this.m_nButtonNumber == (int)PV_USER_SETTING.us_untitled) || (this.m_nButtonNumber == (int)PV_USER_SETTING.us_factory)) {
                this.btnDel.Visibility = Visibility.Collapsed;
            } else if (this.m_bChangeSettingName) {
                this.btnDel.Visibility = Visibility.Collapsed;
            }
            if (this.m_edSettingName.Text == "") {
                this.btnDel.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// For Untitled nothing is written back, because those settings are already in effect. For
        /// Factory or a preset, that entry's settings are applied through CSettings and the
        /// MainProp views are refreshed before returning to the settings tab.
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e) {
            if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_untitled) {
                this.m_cMainProp.UserSettingsButtonContents((int)PV_USER_SETTING.us_untitled);
                this.m_cMainProp.ShowTabAndSettings(1);
            } else {
                if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_factory) {
                    this.m_cSettings.SetPrinterSettings(this.m_cFactory.cPrnDrv);
                    this.m_cMainProp._SettingsField.UpdateButtonString(this.m_cFactory.cPrnDrv);
                } else {
                    // Presets are saved without PIN or login and account data, so the current
                    // values are copied into the in-memory preset before it is applied. This
                    // changes m_cUserSettings only, not the registry.
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.Retention.bPIN = this.m_cUntitled.cPrnDrv.Retention.bPIN;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.Retention.strPIN = this.m_cUntitled.cPrnDrv.Retention.strPIN;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.bLoginName = this.m_cUntitled.cPrnDrv.UserAuth.bLoginName;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.strLoginName = this.m_cUntitled.cPrnDrv.UserAuth.strLoginName;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.bLoginPassword = this.m_cUntitled.cPrnDrv.UserAuth.bLoginPassword;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.strLoginPassword = this.m_cUntitled.cPrnDrv.UserAuth.strLoginPassword;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.bAccountNum = this.m_cUntitled.cPrnDrv.UserAuth.bAccountNum;
                    this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.UserAuth.strAccountNum = this.m_cUntitled.cPrnDrv.UserAuth.strAccountNum;
                    // On a device without bMFPColor, the applied preset is forced to mono with
                    // standard image type.
                    if (!this.m_cSettings.GetDeviceInfo().bMFPColor) {
                        this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.nColorMode = PV_COLMODE.colmode_mono;
                        this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv.nImageType = PV_DOCTYPE.doctype_std;
                    }
                    this.m_cSettings.SetPrinterSettings(this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv);
                    this.m_cMainProp._SettingsField.UpdateButtonString(this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv);
                }
                this.m_cMainProp.UpdateContents(this);
                this.m_cMainProp._SettingsField.HideButton();
                this.m_cMainProp.UpdateMimicImage();
                this.m_cMainProp.UserSettingsButtonContents(this.m_nButtonNumber);
                this.m_cMainProp.ShowTabAndSettings(1);
            }
        }

        /// <summary>
        /// Only leaves the panel. Presets already written by Save or Delete stay in the registry.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            this.m_cMainProp.ShowTabAndSettings(1);
        }

        /// <summary>
        /// Tag is the slot index for preset buttons, or the us_untitled and us_factory value for
        /// the fixed buttons. The rename flag and m_nButtonNumber are set before the name box
        /// changes, because that change raises SettingName_TextChanged, which compares against the
        /// newly selected slot and so leaves the flag false.
        /// </summary>
        private void btn_Checked(object sender, RoutedEventArgs e) {
            this.m_bChangeSettingName = false;
            RadioButton btnSource = (RadioButton) e.Source;
            this.m_nButtonNumber = (int) btnSource.Tag;
            _SC_PRN_DRIVER cPrnDrv;
            if ((int)PV_USER_SETTING.us_untitled == this.m_nButtonNumber) {
                this.m_edSettingName.Text = this.m_strUntitled;
                cPrnDrv = this.m_cUntitled.cPrnDrv;
            } else if ((int)PV_USER_SETTING.us_factory == this.m_nButtonNumber) {
                this.m_edSettingName.Text = this.m_strFactory;
                cPrnDrv = this.m_cFactory.cPrnDrv;
            } else {
                this.m_edSettingName.Text = this.m_cUserSettings[this.m_nButtonNumber].strSettingName;
                cPrnDrv = this.m_cUserSettings[this.m_nButtonNumber].cPrnDrv;
            }
            // A new UserSettingsData is built each time so the list shows the newly selected
            // settings.
            this.ctlLV.ItemsSource = new UserSettingsData(cPrnDrv, this.m_cMainProp);
            this.UpdateContents();
        }

        /// <summary>
        /// Rebuilds every preset button from scratch after slots shift or are added. Each shares
        /// Untitled's group name, so checking one unchecks the rest, and carries its slot index as
        /// Tag for btn_Checked. Grid rows are assigned later by ShowButton.
        /// </summary>
        private void MakeButton() {
            this.gridButtonField.Children.Clear();
            Thickness btnMargin = new Thickness(8.0, 8.0, 8.0, 8.0);
            Thickness txtMargin = new Thickness(8.0, 8.0, 8.0, 8.0);
            for (int i = 0; i < this.m_nTotalCount; i++) {
                TextBlock txtName = new TextBlock();
                txtName.Text = this.m_cUserSettings[i].strSettingName;
                txtName.TextTrimming = TextTrimming.CharacterEllipsis;
                txtName.Margin = txtMargin;
                this.m_cUserSettings[i].btn = new RadioButton();
                this.m_cUserSettings[i].btn.Content = txtName;
                this.m_cUserSettings[i].btn.GroupName = this.btnUntitled.GroupName;
                this.m_cUserSettings[i].btn.Style = (Style) base.Resources["RadioButtonNormalV2"];
                this.m_cUserSettings[i].btn.Margin = btnMargin;
                this.m_cUserSettings[i].btn.Tag = i;
                this.m_cUserSettings[i].btn.Checked += new RoutedEventHandler(this.btn_Checked);
                this.gridButtonField.Children.Add(this.m_cUserSettings[i].btn);
            }
        }

        /// <summary>
        /// Scrolls the window up one row, with a floor at 0. When the clamp fires nothing is
        /// redrawn, because the view has not moved.
        /// </summary>
        private void UpButton_Click(object sender, RoutedEventArgs e) {
            this.m_nTopContents--;
            if (this.m_nTopContents < 0) {
                this.m_nTopContents = 0;
            } else {
                this.ShowButton();
            }
        }

        /// <summary>
        /// Scrolls down one row, with a ceiling at m_nTotalCount - 3. For example, with 5 presets,
        /// a top of 2 clicked down becomes 3, is clamped back to 2, and nothing is redrawn.
        /// </summary>
        private void DownButton_Click(object sender, RoutedEventArgs e) {
            this.m_nTopContents++;
            if (this.m_nTopContents > (this.m_nTotalCount - 3)) {
                this.m_nTopContents = this.m_nTotalCount - 3;
            } else {
                this.ShowButton();
            }
        }

        /// <summary>
        /// For presets, any edit that makes the text differ from the stored name sets the rename
        /// flag. Typing the original name back does not clear it. Every change refreshes the Save
        /// label and the buttons.
        /// </summary>
        private void SettingName_TextChanged(object sender, TextChangedEventArgs e) {
            if ((this.m_nButtonNumber != (int)PV_USER_SETTING.us_untitled) && (this.m_nButtonNumber != (int)PV_USER_SETTING.us_factory)) {
                if (this.m_cUserSettings[this.m_nButtonNumber].strSettingName != this.m_edSettingName.Text) {
                    this.m_bChangeSettingName = true;
                }
            }
            this.UpdateContents();
        }

        /// <summary>
        /// From Untitled, a name matching an existing preset overwrites that slot with the current
        /// settings (Update); a new name appends at m_nTotalCount. From a preset, only the slot's
        /// name changes. Appending relies on ShowButton hiding Save once 30 presets exist.
        /// </summary>
        private void SaveButton_Click(object sender, RoutedEventArgs e) {
            int index;
            if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_untitled) {
                index = this.GetIndex(this.m_edSettingName.Text);
                if (index == this.m_nTotalCount) {
                    this.m_nTotalCount++;
                }
                // When the name matched, index is below the count and the count stays the same.
                this.m_cUserSettings[index].cPrnDrv = this.m_cUntitled.cPrnDrv;
            } else {
                if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_factory) {
                    return;
                }
                index = this.m_nButtonNumber;
            }
            this.m_cUserSettings[index].strSettingName = this.m_edSettingName.Text;
            this.SaveSettings();
            this.MakeButton();
            // Checking the rebuilt button raises btn_Checked, which moves the selection to this
            // slot and reloads the name box and list.
            this.m_cUserSettings[index].btn.IsChecked = true;
            // Scrolls just far enough to bring the slot into the three-row window. For example,
            // with a top of 0 and an index of 5, the top becomes 3 and slots 3 to 5 show.
            if (this.m_nTopContents > index) {
                this.m_nTopContents = index;
            } else if (index > (this.m_nTopContents + 2)) {
                this.m_nTopContents = index - 2;
            }
            this.ShowButton();
        }

        /// <summary>
        /// Sets the Save button label. On Untitled it reads Save for a new name and Update when the
        /// name matches a stored preset. On a preset it always reads Update. On Factory it is left
        /// as it was.
        /// </summary>
        private void ChangeSaveUpdateContents() {
            if (this.m_nButtonNumber == (int)PV_USER_SETTING.us_untitled) {
                int index = this.GetIndex(this.m_edSettingName.Text);
                if (index == this.m_nTotalCount) {
                    this.btnSave.Content = this.m_cUtl.GetString("BTN_USERSET_SAVE");
                } else {
                    this.btnSave.Content = this.m_cUtl.GetString("BTN_USERSET_UPDATE");
                }
            } else if (this.m_nButtonNumber != (int)PV_USER_SETTING.us_factory) {
                this.btnSave.Content = this.m_cUtl.GetString("BTN_USERSET_UPDATE");
            }
        }

        /// <summary>
        /// The slot is found by the name in the box, which equals the selected preset's name
        /// whenever Delete is visible. Later slots shift down one: with 4 presets, deleting slot 1
        /// moves slots 2 and 3 to 1 and 2, and slot 3 becomes a stale copy beyond the count.
        /// </summary>
        private void DeleteButton_Click(object sender, RoutedEventArgs e) {
            this.btnUntitled.Visibility = Visibility.Visible;
            int index = this.GetIndex(this.m_edSettingName.Text);
            for (int i = index; i < (this.m_nTotalCount - 1); i++) {
                this.m_cUserSettings[i] = this.m_cUserSettings[i + 1];
            }
            this.m_nTotalCount--;
            this.SaveSettings();
            this.MakeButton();
            this.ShowButton();
            // Selection falls back to Untitled, which was made visible above, so the name box and
            // list show the current settings again.
            this.btnUntitled.IsChecked = true;
        }

        /// <summary>
        /// Linear search that returns the first slot with an exactly matching name, or
        /// m_nTotalCount when none matches. For example, with names A and B, "C" gives 2. Callers
        /// test against m_nTotalCount for "not found".
        /// </summary>
        private int GetIndex(string strSettingName) {
            int nIndex;
            for (nIndex = 0; nIndex < this.m_nTotalCount; nIndex++) {
                if (this.m_cUserSettings[nIndex].strSettingName == strSettingName) {
                    break;
                }
            }
            return nIndex;
        }

        private void LoadSettings() {
            this.m_nTotalCount = this.GetCount();
            for (int i = 0; i < this.m_nTotalCount; i++) {
                this.GetSettingName(i, ref this.m_cUserSettings[i].strSettingName);
                this.GetSetting(i, ref this.m_cUserSettings[i].cPrnDrv);
                // Presets store only the watermark selection, not its members, so every loaded
                // preset points at the current settings' watermark array.
                this.m_cUserSettings[i].cPrnDrv.Watermark.WM = this.m_cUntitled.cPrnDrv.Watermark.WM;
            }
        }

        /// <summary>
        /// Returns 0 when the key is missing and caps larger stored counts at 30, the size of
        /// m_cUserSettings.
        /// </summary>
        public int GetCount() {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(regkey_software + this.regkey_prn + regkey_usersettings);
            if (key == null) {
                return 0;
            }
            int nCount = (int) key.GetValue("count", 0);
            key.Close();
            if (nCount > 30) {
                nCount = 30;
            }
            return nCount;
        }

        /// <summary>
        /// Reads one slot into cPrnDrv, falling back to a per-field default for any value that is
        /// missing. Enum fields come back as stored integers. The slot key must exist, so nNumber
        /// must be below the stored count.
        /// </summary>
        public bool GetSetting(int nNumber, ref _SC_PRN_DRIVER cPrnDrv) {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(regkey_software + this.regkey_prn + regkey_usersettings + "\\" + nNumber.ToString());
            cPrnDrv.Nup.nNup = (PV_NUP) key.GetValue(key_Nup, PV_NUP.nup_1);
            cPrnDrv.Nup.bBorder = System.Convert.ToBoolean((int) key.GetValue(key_Nup_Border, 0));
            cPrnDrv.Nup.nOrder = (PV_NUPORDER) key.GetValue(key_Nup_Order, PV_NUPORDER.nup_order_none);
            cPrnDrv.Zoom.nFTP = (PV_FTP) key.GetValue(key_Zoom, PV_FTP.ftp_not);
            cPrnDrv.Zoom.nZoom = (int) key.GetValue(key_Zoom_Parcent, 100);
            cPrnDrv.Zoom.nZoomPaper = (PV_PAPER) key.GetValue(key_Zoom_Paper, PV_PAPER.paper_letter);
            cPrnDrv.ImgOrient.nImgOrient = (PV_ORIENT) key.GetValue(key_Orientation, PV_ORIENT.ori_port);
            cPrnDrv.ImgOrient.bRot180 = System.Convert.ToBoolean((int) key.GetValue(key_Orientation_Rot180, 0));
            cPrnDrv.nDocStyle = (PV_DUPLEX) key.GetValue(key_DocumentStyle, PV_DUPLEX.duplex_1sided);
            cPrnDrv.Copies.nCopies = (int) key.GetValue(key_Copies, 1);
            cPrnDrv.Copies.bCollate = System.Convert.ToBoolean((int) key.GetValue(key_Copies_Collate, 0));
            cPrnDrv.nColorMode = (PV_COLMODE) key.GetValue(key_ColorMode, PV_COLMODE.colmode_auto);
            cPrnDrv.Paper.nPaperSize = (PV_PAPER) key.GetValue(key_PaperSize, PV_PAPER.paper_letter);
            cPrnDrv.Paper.nCusUnit = (PV_UNIT) key.GetValue(key_PaperSize_Unit, PV_UNIT.unit_inch);
            cPrnDrv.Paper.nCusWidth = (int) key.GetValue(key_PaperSize_Width, 0);
            cPrnDrv.Paper.nCusLength = (int) key.GetValue(key_PaperSize_Length, 0);
            cPrnDrv.Paper.nPaperSrc = (PV_PSRC) key.GetValue(key_PaperSource, PV_PSRC.psrc_auto);
            cPrnDrv.Paper.nPaperType = (PV_PTYPE) key.GetValue(key_PaperType, PV_PTYPE.ptype_auto);
            cPrnDrv.nOutput = (PV_OUTTRAY) key.GetValue(key_Output, PV_OUTTRAY.outtray_auto);
            cPrnDrv.nBindingEdge = (PV_BINEDGE) key.GetValue(key_BindingEdge, PV_BINEDGE.binedge_left);
            cPrnDrv.Margin.nMargin = (int) key.GetValue(key_MarginShift, 0);
            cPrnDrv.Margin.nUnit = (PV_UNIT) key.GetValue(key_MarginShift_Unit, PV_UNIT.unit_inch);
            cPrnDrv.nStaple = (PV_STAPLE) key.GetValue(key_Staple, PV_STAPLE.staple_none);
            cPrnDrv.Punch.bPunch = System.Convert.ToBoolean((int) key.GetValue(key_Punch, 0));
            cPrnDrv.Punch.nPunchHole = (PV_PUNCH_HOLE) key.GetValue(key_PunchHole, PV_PUNCH_HOLE.punch_none);
            // A stored punch flag with no hole count is read as two holes.
            if (cPrnDrv.Punch.bPunch && (cPrnDrv.Punch.nPunchHole == PV_PUNCH_HOLE.punch_none)) {
                cPrnDrv.Punch.nPunchHole = PV_PUNCH_HOLE.punch_2holes;
            }
            cPrnDrv.nImageType = (PV_DOCTYPE) key.GetValue(key_ImageType, PV_DOCTYPE.doctype_std);
            cPrnDrv.nPrnMode = (PV_PRNMODE) key.GetValue(key_PrintMode, PV_PRNMODE.prnmode_std);
            cPrnDrv.Retention.nRetention = (PV_RETENTION) key.GetValue(key_Retention, PV_RETENTION.retention_normal);
            cPrnDrv.Retention.nFolder = (PV_DOCFILE) key.GetValue(key_Retention_DocumentFiling, PV_DOCFILE.docfile_main);
            cPrnDrv.Watermark.nWatermark = (PV_WM) key.GetValue(key_Watermark, PV_WM.wm_none);
            key.Close();
            this.m_cSettings.UIMargin(PV_UI_MARGIN.ui_prop, ref cPrnDrv);
            return true;
        }

        /// <summary>
        /// us_untitled and us_factory are not registry slots; they map to an empty name and the
        /// localized factory label.
        /// </summary>
        public bool GetSettingName(int nNumber, ref string strSettingName) {
            // For real slots the name comes from the slot's "title" value, and that key must
            // exist.
            if (nNumber == (int)PV_USER_SETTING.us_untitled) {
                strSettingName = "";
            } else if (nNumber == (int)PV_USER_SETTING.us_factory) {
                strSettingName = this.m_cUtl.GetString("BTN_USERSET_FACTORYDEF");
            } else {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(regkey_software + this.regkey_prn + regkey_usersettings + "\\" + nNumber.ToString());
                strSettingName = (string) key.GetValue("title");
                key.Close();
            }
            return true;
        }

        /// <summary>
        /// Rewrites the whole preset tree, so slots left over after a delete disappear. The delete
        /// fails harmlessly when no tree exists yet. Booleans are stored as 0 or 1 and enums as
        /// integers. Watermark members, PIN and login data are not written, and "count" is written
        /// after all slots.
        /// </summary>
        private void SaveSettings() {
            try {
                Registry.CurrentUser.DeleteSubKeyTree(regkey_software + this.regkey_prn + regkey_usersettings);
            } catch (Exception) {
            }
            RegistryKey key = Registry.CurrentUser.CreateSubKey(regkey_software + this.regkey_prn + regkey_usersettings);
            if (key != null) {
                for (int i = 0; i < this.m_nTotalCount; i++) {
                    RegistryKey keySlot = Registry.CurrentUser.CreateSubKey(regkey_software + this.regkey_prn + regkey_usersettings + "\\" + i.ToString());
                    keySlot.SetValue("title", this.m_cUserSettings[i].strSettingName);
                    keySlot.SetValue(key_Nup, (int) this.m_cUserSettings[i].cPrnDrv.Nup.nNup);
                    keySlot.SetValue(key_Nup_Border, System.Convert.ToInt32(this.m_cUserSettings[i].cPrnDrv.Nup.bBorder));
                    keySlot.SetValue(key_Nup_Order, (int) this.m_cUserSettings[i].cPrnDrv.Nup.nOrder);
                    keySlot.SetValue(key_Zoom, (int) this.m_cUserSettings[i].cPrnDrv.Zoom.nFTP);
                    keySlot.SetValue(key_Zoom_Parcent, this.m_cUserSettings[i].cPrnDrv.Zoom.nZoom);
                    keySlot.SetValue(key_Zoom_Paper, (int) this.m_cUserSettings[i].cPrnDrv.Zoom.nZoomPaper);
                    keySlot.SetValue(key_Orientation, (int) this.m_cUserSettings[i].cPrnDrv.ImgOrient.nImgOrient);
                    keySlot.SetValue(key_Orientation_Rot180, System.Convert.ToInt32(this.m_cUserSettings[i].cPrnDrv.ImgOrient.bRot180));
                    keySlot.SetValue(key_DocumentStyle, (int) this.m_cUserSettings[i].cPrnDrv.nDocStyle);
                    keySlot.SetValue(key_Copies, this.m_cUserSettings[i].cPrnDrv.Copies.nCopies);
                    keySlot.SetValue(key_Copies_Collate, System.Convert.ToInt32(this.m_cUserSettings[i].cPrnDrv.Copies.bCollate));
                    keySlot.SetValue(key_ColorMode, (int) this.m_cUserSettings[i].cPrnDrv.nColorMode);
                    keySlot.SetValue(key_PaperSize, (int) this.m_cUserSettings[i].cPrnDrv.Paper.nPaperSize);
                    keySlot.SetValue(key_PaperSize_Unit, (int) this.m_cUserSettings[i].cPrnDrv.Paper.nCusUnit);
                    keySlot.SetValue(key_PaperSize_Width, this.m_cUserSettings[i].cPrnDrv.Paper.nCusWidth);
                    keySlot.SetValue(key_PaperSize_Length, this.m_cUserSettings[i].cPrnDrv.Paper.nCusLength);
                    keySlot.SetValue(key_PaperSource, (int) this.m_cUserSettings[i].cPrnDrv.Paper.nPaperSrc);
                    keySlot.SetValue(key_PaperType, (int) this.m_cUserSettings[i].cPrnDrv.Paper.nPaperType);
                    keySlot.SetValue(key_Output, (int) this.m_cUserSettings[i].cPrnDrv.nOutput);
                    keySlot.SetValue(key_BindingEdge, (int) this.m_cUserSettings[i].cPrnDrv.nBindingEdge);
                    keySlot.SetValue(key_MarginShift, this.m_cUserSettings[i].cPrnDrv.Margin.nMargin);
                    keySlot.SetValue(key_MarginShift_Unit, (int) this.m_cUserSettings[i].cPrnDrv.Margin.nUnit);
                    keySlot.SetValue(key_Staple, (int) this.m_cUserSettings[i].cPrnDrv.nStaple);
                    keySlot.SetValue(key_Punch, System.Convert.ToInt32(this.m_cUserSettings[i].cPrnDrv.Punch.bPunch));
                    keySlot.SetValue(key_PunchHole, (int) this.m_cUserSettings[i].cPrnDrv.Punch.nPunchHole);
                    keySlot.SetValue(key_ImageType, (int) this.m_cUserSettings[i].cPrnDrv.nImageType);
                    keySlot.SetValue(key_PrintMode, (int) this.m_cUserSettings[i].cPrnDrv.nPrnMode);
                    keySlot.SetValue(key_Retention, (int) this.m_cUserSettings[i].cPrnDrv.Retention.nRetention);
                    keySlot.SetValue(key_Retention_DocumentFiling, (int) this.m_cUserSettings[i].cPrnDrv.Retention.nFolder);
                    keySlot.SetValue(key_Watermark, (int) this.m_cUserSettings[i].cPrnDrv.Watermark.nWatermark);
                    keySlot.Close();
                }
                key.SetValue("count", this.m_nTotalCount);
                key.Close();
            }
        }

        /// <summary>
        /// Compares the fields that presets store and stops at the first mismatch. Dependent fields
        /// are compared only when their controlling setting makes them matter, and the test is
        /// keyed on the first argument.
        /// </summary>
        public bool CheckEqual(_SC_PRN_DRIVER cPrnDrv1, _SC_PRN_DRIVER cPrnDrv2) {
            if (cPrnDrv1.Nup.nNup != cPrnDrv2.Nup.nNup) {
                return false;
            }
            // Border and order count only when N-up is not 1.
            if (cPrnDrv1.Nup.nNup != PV_NUP.nup_1) {
                if ((cPrnDrv1.Nup.bBorder != cPrnDrv2.Nup.bBorder) || (cPrnDrv1.Nup.nOrder != cPrnDrv2.Nup.nOrder)) {
                    return false;
                }
            }
            if (cPrnDrv1.Zoom.nFTP != cPrnDrv2.Zoom.nFTP) {
                return false;
            }
            // Fit-to-paper compares only the target paper, XY zoom compares percent and paper, and
            // other zoom modes compare neither.
            if (cPrnDrv1.Zoom.nFTP == PV_FTP.ftp_ftp) {
                if (cPrnDrv1.Zoom.nZoomPaper != cPrnDrv2.Zoom.nZoomPaper) {
                    return false;
                }
            } else if (cPrnDrv1.Zoom.nFTP == PV_FTP.ftp_xyzoom) {
                if ((cPrnDrv1.Zoom.nZoom != cPrnDrv2.Zoom.nZoom) || (cPrnDrv1.Zoom.nZoomPaper != cPrnDrv2.Zoom.nZoomPaper)) {
                    return false;
                }
            }
            if ((cPrnDrv1.ImgOrient.nImgOrient != cPrnDrv2.ImgOrient.nImgOrient) || (cPrnDrv1.ImgOrient.bRot180 != cPrnDrv2.ImgOrient.bRot180)) {
                return false;
            }
            if (cPrnDrv1.nDocStyle != cPrnDrv2.nDocStyle) {
                return false;
            }
            if (cPrnDrv1.Copies.nCopies != cPrnDrv2.Copies.nCopies) {
                return false;
            }
            // Collation counts only for multiple copies. For example, two settings with 1 copy
            // that differ only in collate compare as equal.
            if ((cPrnDrv1.Copies.nCopies != 1) && (cPrnDrv1.Copies.bCollate != cPrnDrv2.Copies.bCollate)) {
                return false;
            }
            // Color mode, like image type further down, is compared only on color devices, since
            // the code forces those fields on devices without bMFPColor.
            if (this.m_cSettings.GetDeviceInfo().bMFPColor && (cPrnDrv1.nColorMode != cPrnDrv2.nColorMode)) {
                return false;
            }
            if (cPrnDrv1.Paper.nPaperSize != cPrnDrv2.Paper.nPaperSize) {
                return false;
            }
            // Custom unit, width and length are compared only when both settings use a custom
            // paper size.
            if (cPrnDrv1.Paper.nPaperSize == PV_PAPER.paper_custom) {
                if ((cPrnDrv1.Paper.nCusUnit != cPrnDrv2.Paper.nCusUnit) || (cPrnDrv1.Paper.nCusWidth != cPrnDrv2.Paper.nCusWidth) || (cPrnDrv1.Paper.nCusLength != cPrnDrv2.Paper.nCusLength)) {
                    return false;
                }
            }
            if (cPrnDrv1.Paper.nPaperSrc != cPrnDrv2.Paper.nPaperSrc) {
                return false;
            }
            if (cPrnDrv1.Paper.nPaperType != cPrnDrv2.Paper.nPaperType) {
                return false;
            }
            if (cPrnDrv1.nOutput != cPrnDrv2.nOutput) {
                return false;
            }
            if (cPrnDrv1.nBindingEdge != cPrnDrv2.nBindingEdge) {
                return false;
            }
            if ((cPrnDrv1.Margin.nMargin != cPrnDrv2.Margin.nMargin) || (cPrnDrv1.Margin.nUnit != cPrnDrv2.Margin.nUnit)) {
                return false;
            }
            if (cPrnDrv1.nStaple != cPrnDrv2.nStaple) {
                return false;
            }
            if (cPrnDrv1.Punch.bPunch != cPrnDrv2.Punch.bPunch) {
                return false;
            }
            if (cPrnDrv1.Punch.nPunchHole != cPrnDrv2.Punch.nPunchHole) {
                return false;
            }
            if (this.m_cSettings.GetDeviceInfo().bMFPColor && (cPrnDrv1.nImageType != cPrnDrv2.nImageType)) {
                return false;
            }
            if (cPrnDrv1.nPrnMode != cPrnDrv2.nPrnMode) {
                return false;
            }
            if (cPrnDrv1.Retention.nRetention != cPrnDrv2.Retention.nRetention) {
                return false;
            }
            // The filing folder is compared only when retention is not normal.
            if ((cPrnDrv1.Retention.nRetention != PV_RETENTION.retention_normal) && (cPrnDrv1.Retention.nFolder != cPrnDrv2.Retention.nFolder)) {
                return false;
            }
            if (cPrnDrv1.Watermark.nWatermark != cPrnDrv2.Watermark.nWatermark) {
                return false;
            }
            return true;
        }
    }
}
