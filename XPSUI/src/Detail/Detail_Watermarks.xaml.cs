/*
 * Edits the watermark part of the printer settings and draws a scaled page preview with the
 * watermark text on it. Each handler reads the settings from CSettings, changes one field of the
 * selected watermark entry, and writes them back only when the value differs. It then refreshes
 * just the affected part of the preview through a ChangeMimic_ method. UpdateContents pushes the
 * stored settings into the controls, which fires those same handlers, and their equality checks
 * keep the echoes from saving again. The preview stays empty until the first Loaded event sizes a
 * square campus; after that WatermarkImage rebuilds it in full.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Input;
using System.Drawing.Text;

namespace XPSUI.Detail
{
    /// <summary>
    /// Interaction logic for Watermarks.xaml
    /// </summary>
    public partial class Watermarks : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Localized colour names whose order is the combo box order; each selected index is cast
        /// straight to PV_WMCOLOR, so this order has to follow that enumeration.
        /// </summary>
        private string[] m_strFontColor;

        /// <summary>
        /// Format strings for the three user slots; {0} is filled with the slot's own text, or with
        /// m_strUntitled when that text is empty.
        /// </summary>
        private string[] m_strUser;
        private string m_strUntitled;
        /// <summary>
        /// PV_WM values of the user-editable slots, used as indexes into both the watermark array
        /// and the cbWM items; only these slots accept text from the text box.
        /// </summary>
        private PV_WM[] m_wmUser;

        /// <summary>
        /// Stays false until the first Loaded event; WatermarkImage does nothing before then,
        /// because the campus has no size yet.
        /// </summary>
        private bool m_bFirstLoaded = false;
        /// <summary>
        /// Side of the square preview area, fixed at first load to the shorter of the campus's
        /// actual width and height.
        /// </summary>
        private double m_fCampusSize;

        /// <summary>
        /// Colour family of the selected watermark as last set by code or by the user.
        /// cbFontColor_SelectionChanged compares against it to ignore selections that change
        /// nothing, and the shading code uses it to pick the tint channel.
        /// </summary>
        private PV_WMCOLOR m_wmColorIndex;
        /// <summary>
        /// Text box for the watermark text, built in code and placed in gridEdText, so its handlers
        /// are wired in InitCtlValue.
        /// </summary>
        private TextBoxEx m_edText;

        /// <summary>
        /// Pulls the settings and utility objects from MainProp, then fills every control from the
        /// stored settings; the preview itself is drawn later, on the first Loaded event.
        /// </summary>
        public Watermarks( MainProp cMainProp )
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = ( CSettings )m_cMainProp.GetClass( K_CLASS.CSettings );
            m_cUtl = ( CUtility )m_cMainProp.GetClass( K_CLASS.CUtility );

            // The shared resource dictionary from CUtility is assigned before any control is
            // filled.
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }

        /// <summary>
        /// Marks the key as handled when V is down together with either Ctrl key, so Ctrl+V does
        /// not paste into the watermark text; the context menu is removed in InitCtlValue as well.
        /// </summary>
        private void edPreviewKeyDown (object sender, KeyEventArgs e) 
	    {
	       if (m_cUtl.GetKeyStatus (Key.V)) {
	           if (m_cUtl.GetKeyStatus (Key.LeftCtrl) || m_cUtl.GetKeyStatus (Key.RightCtrl)) {
			       e.Handled = true;
	           }
	       }
	    }

        /// <summary>
        /// InitCtlLang has to run first: InitCtlValue reads m_strFontColor, which stays null until
        /// the language strings are loaded.
        /// </summary>
        private void InitControl()
        {
            InitCtlLang();
            InitCtlValue();

            UpdateContents();
        }

        private void InitCtlValue()
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();


            // Adds one empty item per watermark entry, so an item's index equals its PV_WM value;
            // UpdateControl fills in the text later.
            for (int i = 0; i < cPrnDrv.Watermark.WM.Length; i++) { 
                ComboBoxItem cboItem = new System.Windows.Controls.ComboBoxItem();
                cbWM.Items.Add( cboItem );
            }

            m_wmUser = new PV_WM[] { PV_WM.wm_user1,
                                     PV_WM.wm_user2,
                                     PV_WM.wm_user3 };

            for( int i = 0; i < m_strFontColor.Length; i++ ) {
                ComboBoxItem cboItem = new System.Windows.Controls.ComboBoxItem();
                cboItem.Content = m_strFontColor[i];
                cbFontColor.Items.Add( cboItem );
            }

            // MaxLength caps the watermark text at 100 characters, and the TextChanged hook saves
            // every edit as it happens.
            m_edText = new TextBoxEx();
            m_edText.Padding = new Thickness( 2, 2, 2, 2 );
            m_edText.TextChanged += new TextChangedEventHandler( Text_TextChanged );
            m_edText.MaxLength = 100;
            m_edText.VerticalContentAlignment = VerticalAlignment.Center;
		    m_edText.PreviewKeyDown += new KeyEventHandler( edPreviewKeyDown );
		    m_edText.ContextMenu = null;
            gridEdText.Children.Add( m_edText );

            using InstalledFontCollection installedFontCollection = new InstalledFontCollection();
            // Installed font names come from System.Drawing, and the collection is disposed when
            // this method returns. SelectFont later matches stored face names against these item
            // texts.
            System.Drawing.FontFamily[] w_Families = installedFontCollection.Families;
            foreach( System.Drawing.FontFamily w_aFontFamily in w_Families ) {
                ComboBoxItem cboItem = new System.Windows.Controls.ComboBoxItem();
                cboItem.Content = w_aFontFamily.Name;
                cbFont.Items.Add( cboItem );
            }

            // Centres the origin of the text element's render transform.
            ctrStrImage.RenderTransformOrigin = new Point( 0.5, 0.5 );
        }

        private void InitCtlLang()
        {
            btnDefault.Content = m_cUtl.GetString( "BTN_SHARED_DEFAULT" );
            m_strUser = new string[] { m_cUtl.GetString( "WM_STR_USER1" ),
                                       m_cUtl.GetString( "WM_STR_USER2" ),
                                       m_cUtl.GetString( "WM_STR_USER3" ) };
            m_strUntitled = m_cUtl.GetString( "BTN_USERSET_UNTITLED" );
            m_strFontColor = new string[] { m_cUtl.GetString( "STR_WMCOLOR_BLACK" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_RED" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_GREEN" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_BLUE" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_CYAN" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_MAGENTA" ),
                                            m_cUtl.GetString( "STR_WMCOLOR_YELLOW" ) };
            ctlStrX.Text = m_cUtl.GetString( "WM_X" );
            ctlStrY.Text = m_cUtl.GetString( "WM_Y" );
            ctlStrSize.Text = m_cUtl.GetString( "WM_SIZE" );
            ctlStrAngle.Text = m_cUtl.GetString( "WM_ANGLE" );
            // These range labels are fixed text and match the limits the preview-input handlers
            // enforce: X and Y from -50 to 50, size up to 300 with a floor of 6, angle from -90 to
            // 90.
            ctlStrXRange.Text = "[-50 .. 50]";
            ctlStrYRange.Text = "[-50 .. 50]";
            ctlStrSizeRange.Text = "[6 .. 300]";
            ctlStrAngleRange.Text = "[-90 .. 90]";
            ctlStrWM.Text = m_cUtl.GetString( "WM_WM" );
            ctlStrText.Text = m_cUtl.GetString( "WM_TEXT" );
            ctlStrFont.Text = m_cUtl.GetString( "WME_FONTNAME" );
            ctlStrFontColor.Text = m_cUtl.GetString( "WME_FONTCOLOR" );
            ctlStrShading.Text = m_cUtl.GetString( "WME_SHADING" );
            chkFirstOnly.Content = m_cUtl.GetString( "WM_BTN_1STPAGE" );
        }

        private void UserControl_Loaded( object sender, RoutedEventArgs e )
        {
            // Runs only once, because Loaded can fire again when the control is shown again.
            // Example: a campus of 400 by 300 gets its width set to 300, giving a 300 square.
            if( !m_bFirstLoaded ) {
                double w = gridImageCampus.ActualWidth;
                double h = gridImageCampus.ActualHeight;
                if( w > h ) {
                    gridImageCampus.Width = h;
                    m_fCampusSize = gridImageCampus.Width;
                }
                else {
                    gridImageCampus.Height = w;
                    m_fCampusSize = gridImageCampus.Height;
                }
                m_bFirstLoaded = true;

                // The constructor already filled the controls; only the preview, which was skipped
                // until now, is drawn here.
                _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
                WatermarkImage( cPrnDrv );
            }
        }

        /// <summary>
        /// Refreshes the controls and their visibility from the stored settings. It is called at
        /// construction, after the watermark selection changes and after Defaults.
        /// </summary>
        public void UpdateContents()
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            UpdateControl( cPrnDrv );
            ShowControl( cPrnDrv );
        }

        private void UpdateControl( _SC_PRN_DRIVER cPrnDrv )
        {
            // cbWM
            for( int i = 0; i < cPrnDrv.Watermark.WM.Length; i++ ) {
                // This first pass puts each entry's own text on its item; the second pass below
                // replaces the text on the user slots with their formatted label.
                ComboBoxItem cbItem = ( ComboBoxItem )cbWM.Items[i];
                cbItem.Content = cPrnDrv.Watermark.WM[i].szMainWM;
            }
            for( int i = 0; i < m_wmUser.Length; i++ ) {
                ComboBoxItem cbItem = ( ComboBoxItem )cbWM.Items[(int)m_wmUser[i]];
                if( cPrnDrv.Watermark.WM[(int)m_wmUser[i]].szMainWM == "" ) {
                    cbItem.Content = String.Format( m_strUser[i], m_strUntitled );
                }
                else {
                    cbItem.Content = String.Format( m_strUser[i], cPrnDrv.Watermark.WM[(int)m_wmUser[i]].szMainWM );
                }
            }
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            // Setting the index fires cbWM_SelectionChanged, which returns without saving because
            // the stored index is already the same.
            cbWM.SelectedIndex = nWatermark;

            // Text Box
            m_edText.Text = cPrnDrv.Watermark.WM[nWatermark].szMainWM;

            // fonts
            SelectFont( cPrnDrv );

            // Color
            m_wmColorIndex = (PV_WMCOLOR)GetColorIndex( cPrnDrv.Watermark.WM[nWatermark].colorRef );
            // m_wmColorIndex is set on the line above before this selection, so
            // cbFontColor_SelectionChanged sees an equal index and does not rewrite the colour;
            // SetShading below also reads that field.
            SelectFontColor( cPrnDrv );

            // shading
            SetShading( cPrnDrv );

            // first page only
            btnFirstOnly.IsChecked = cPrnDrv.Watermark.WM[nWatermark].bFirstPageOnly;
            // The toggle button and the check box both show the same first-page flag.
            chkFirstOnly.IsChecked = cPrnDrv.Watermark.WM[nWatermark].bFirstPageOnly;

            // X/Y
            edX.Text = cPrnDrv.Watermark.WM[nWatermark].dwPosX.ToString();
            edY.Text = cPrnDrv.Watermark.WM[nWatermark].dwPosY.ToString();

            // angle
            edAngle.Text = ( cPrnDrv.Watermark.WM[nWatermark].nAngle - 90 ).ToString();

            // size
            edSize.Text = cPrnDrv.Watermark.WM[nWatermark].nSize.ToString();

            // Watermark Campus
            WatermarkImage( cPrnDrv );
        }

        /// <summary>
        /// Shows every group, then hides some by watermark kind. No watermark hides all of them,
        /// the five preset watermarks hide only the text box, and user slots keep everything. The
        /// colour group is hidden on a device without colour, whatever the watermark.
        /// </summary>
        private void ShowControl( _SC_PRN_DRIVER cPrnDrv )
        {
            btnDefault.Visibility = Visibility.Visible;
            gridValue.Visibility = Visibility.Visible;
            gridText.Visibility = Visibility.Visible;
            gridFont.Visibility = Visibility.Visible;
            gridFontColor.Visibility = Visibility.Visible;
            gridShading.Visibility = Visibility.Visible;
            btnFirstOnly.Visibility = Visibility.Visible;

            switch( cPrnDrv.Watermark.nWatermark ) {
            case PV_WM.wm_none:
                btnDefault.Visibility = Visibility.Hidden;
                gridValue.Visibility = Visibility.Hidden;
                gridText.Visibility = Visibility.Hidden;
                gridFont.Visibility = Visibility.Hidden;
                gridFontColor.Visibility = Visibility.Hidden;
                gridShading.Visibility = Visibility.Hidden;
                btnFirstOnly.Visibility = Visibility.Hidden;
                break;
            case PV_WM.wm_top_secret:
            case PV_WM.wm_confidential:
            case PV_WM.wm_draft:
            case PV_WM.wm_original:
            case PV_WM.wm_copy:
                gridText.Visibility = Visibility.Hidden;
                break;
            case PV_WM.wm_user1:
                break;
            case PV_WM.wm_user2:
                break;
            case PV_WM.wm_user3:
                break;
            }

            if (!m_cSettings.GetDeviceInfo().bMFPColor) {
                gridFontColor.Visibility = Visibility.Hidden;
            }
        }

        private void cbWM_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            // An index of -1 means the selection was cleared, so there is nothing to store.
            if( cbWM.SelectedIndex == -1 ) {
                return;
            }

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            PV_WM nWatermarkOld = cPrnDrv.Watermark.nWatermark;
            cPrnDrv.Watermark.nWatermark = (PV_WM)cbWM.SelectedIndex;
            // This check turns the echo from UpdateControl's own SelectedIndex assignment into a
            // no-op.
            if( cPrnDrv.Watermark.nWatermark != nWatermarkOld ) {
                m_cSettings.SetPrinterSettings( cPrnDrv );

                UpdateContents();
                // Asks MainProp to redraw its mimic image as well.
                m_cMainProp.UpdateMimicImage();
            }
        }

        /// <summary>
        /// Fires both for typing and for UpdateControl's assignment. For preset watermarks the text
        /// is never stored, and an unchanged text saves nothing.
        /// </summary>
        private void Text_TextChanged( object sender, TextChangedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            if( cPrnDrv.Watermark.nWatermark != PV_WM.wm_user1 &&
                cPrnDrv.Watermark.nWatermark != PV_WM.wm_user2 &&
                cPrnDrv.Watermark.nWatermark != PV_WM.wm_user3 ) {
                    return;
            }

            int nWatermark = (int)cPrnDrv.Watermark.nWatermark;

            if( cPrnDrv.Watermark.WM[nWatermark].szMainWM != m_edText.Text ) {
                cPrnDrv.Watermark.WM[nWatermark].szMainWM = m_edText.Text;
                m_cSettings.SetPrinterSettings( cPrnDrv );

                // cboWM
                for( int i = 0; i < m_wmUser.Length; i++ ) {
                    // Finds which user slot this is, so that slot's format string is used to
                    // relabel its combo item.
                    if( nWatermark == (int)m_wmUser[i] ) {
                        ComboBoxItem cbItem = ( ComboBoxItem )cbWM.Items[nWatermark];
                        if( cPrnDrv.Watermark.WM[nWatermark].szMainWM == "" ) {
                            cbItem.Content = String.Format( m_strUser[i], m_strUntitled );
                        }
                        else {
                            cbItem.Content = String.Format( m_strUser[i], cPrnDrv.Watermark.WM[nWatermark].szMainWM );
                        }
                        break;
                    }
                }

                // preview
                ChangeMimic_Text( cPrnDrv );
            }

        }

        private void ChangeMimic_Text( _SC_PRN_DRIVER cPrnDrv )
        {
            // No watermark is chosen, so the preview is blanked.
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                ctrStrImage.Text = "";
                return;
            }

            int nWatermark = (int)cPrnDrv.Watermark.nWatermark;

            ctrStrImage.Text = cPrnDrv.Watermark.WM[nWatermark].szMainWM;

            // Only a weight of 400 counts as normal; any other value, lighter or heavier, shows
            // bold, so 300 and 700 both render bold.
            if( cPrnDrv.Watermark.WM[nWatermark].lfWeight == 400 ) {
                ctrStrImage.FontWeight = FontWeights.Normal;
            }
            else {
                ctrStrImage.FontWeight = FontWeights.Bold;
            }

            // Any nonzero italic flag shows italic.
            if( cPrnDrv.Watermark.WM[nWatermark].lfItalic == 0 ) {
                ctrStrImage.FontStyle = FontStyles.Normal;
            }
            else {
                ctrStrImage.FontStyle = FontStyles.Italic;
            }

        }

        /// <summary>
        /// Also fires when SelectFont sets the index. If the stored face is not installed,
        /// SelectFont falls back to item 0, and when that changes the selection this handler saves
        /// that font's name over the stored one.
        /// </summary>
        private void cbFont_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if( cbFont.SelectedIndex == -1 ) {
                return;
            }

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            String OldFont = cPrnDrv.Watermark.WM[nWatermark].lfFaceName;
            ComboBoxItem cboItem = ( ComboBoxItem )cbFont.Items[cbFont.SelectedIndex];
            cPrnDrv.Watermark.WM[nWatermark].lfFaceName = ( String )cboItem.Content;
            if( cPrnDrv.Watermark.WM[nWatermark].lfFaceName != OldFont ) {
                m_cSettings.SetPrinterSettings( cPrnDrv );
                ChangeMimic_Font( cPrnDrv );
            }
        }

        /// <summary>
        /// Linear search for an exact, case-sensitive name match among the installed font items;
        /// with no match, the first font is selected.
        /// </summary>
        private void SelectFont( _SC_PRN_DRIVER cPrnDrv )
        {
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            int nSelIndex = -1;
            for( int i = 0; i < cbFont.Items.Count; i++ ) {
                ComboBoxItem cboItem = ( ComboBoxItem )cbFont.Items[i];
                if( ( string )cboItem.Content == cPrnDrv.Watermark.WM[nWatermark].lfFaceName ) {
                    nSelIndex = i;
                    break;
                }
            }
            if( nSelIndex == -1 ) {
                nSelIndex = 0;
            }
            cbFont.SelectedIndex = nSelIndex;
        }

        private void ChangeMimic_Font( _SC_PRN_DRIVER cPrnDrv )
        {
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            // Builds a WPF font family from the stored face name.
            ctrStrImage.FontFamily = new System.Windows.Media.FontFamily( cPrnDrv.Watermark.WM[nWatermark].lfFaceName);
        }

        private void cbFontColor_SelectionChanged( object sender, SelectionChangedEventArgs e )
        {
            if( cbFontColor.SelectedIndex == -1 ) {
                return;
            }
            // An index equal to the current family means the selection came from SelectFontColor
            // or picked the same colour, so nothing is stored.
            if( ( int )m_wmColorIndex == cbFontColor.SelectedIndex ) {
                return;
            }

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            // ChangeColor keeps the current tint and moves it into the new family, so the shading
            // survives a colour change.
            cPrnDrv.Watermark.WM[nWatermark].colorRef = ChangeColor( cPrnDrv.Watermark.WM[nWatermark].colorRef, m_wmColorIndex, (PV_WMCOLOR)cbFontColor.SelectedIndex );
            // This field must be updated only after ChangeColor, which needs the old family to
            // find the tint channel.
            m_wmColorIndex = (PV_WMCOLOR)cbFontColor.SelectedIndex;
            m_cSettings.SetPrinterSettings( cPrnDrv );

            ChangeMimic_FontColor( cPrnDrv );
        }

        /// <summary>
        /// A colour that matches no family gives -1, which clears the selection.
        /// </summary>
        private void SelectFontColor( _SC_PRN_DRIVER cPrnDrv )
        {
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            cbFontColor.SelectedIndex = GetColorIndex( cPrnDrv.Watermark.WM[nWatermark].colorRef );
        }

        /// <summary>
        /// Classifies a colour by which channels are saturated at 255, and the first test wins.
        /// Grey, where all channels are equal, counts as black, so pure white (255,255,255) is
        /// black rather than yellow. Returns -1 when no pattern matches. Each index is a PV_WMCOLOR
        /// value and must line up with the order of the colour names.
        /// </summary>
        public int GetColorIndex( UInt32 colorRef )
        {
            // Example with (r,g,b): (255,100,100) fails the grey test and passes the red one,
            // (0,255,255) passes only the cyan test, and (255,255,0) falls through to yellow.
            int ColorIndex = -1;

            short r = m_cUtl.GetRValue( colorRef );
            short g = m_cUtl.GetGValue( colorRef );
            short b = m_cUtl.GetBValue( colorRef );
            if( r == b && b == g ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_black;
            }
            else if( r == 255 && g == b ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_red;
            }
            else if( g == 255 && r == b ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_green;
            }
            else if( b == 255 && r == g ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_blue;
            }
            else if( g == 255 && b == 255 ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_cyan;
            }
            else if( r == 255 && b == 255 ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_magenta;
            }
            else if( r == 255 && g == 255 ) {
                ColorIndex = (int)PV_WMCOLOR.wmcolor_yellow;
            }

            return ColorIndex;
        }

        /// <summary>
        /// Takes the one channel that carries the tint for the old family, which is a channel not
        /// pinned at 255, and rebuilds the colour in the new family with that tint. Example: red
        /// (255,100,100) changed to blue reads G = 100 and returns GetNewColorRef(blue, 100). An
        /// old family outside the seven, such as -1, returns 0.
        /// </summary>
        public uint ChangeColor( UInt32 colorRef, PV_WMCOLOR oldColor, PV_WMCOLOR newColor )
        {
            UInt32 color;
            UInt32 ret = 0;
            switch (oldColor) {
                case PV_WMCOLOR.wmcolor_black:
                case PV_WMCOLOR.wmcolor_green:
                case PV_WMCOLOR.wmcolor_blue:
                case PV_WMCOLOR.wmcolor_cyan:
                    // For black, green, blue and cyan, the family never pins R at 255, so R holds
                    // the tint.
                    color = (UInt32)m_cUtl.GetRValue( colorRef );
                    break;
                case PV_WMCOLOR.wmcolor_red:
                case PV_WMCOLOR.wmcolor_magenta:
                    color = (UInt32)m_cUtl.GetGValue( colorRef );
                    break;
                case PV_WMCOLOR.wmcolor_yellow:
                    color = (UInt32)m_cUtl.GetBValue( colorRef );
                    break;
                default:
                    return ( ret );
            }

            ret = GetNewColorRef (newColor, color);

            return ( ret );
        }

        /// <summary>
        /// On a colour device the preview uses the stored colour. Otherwise it shows a grey whose
        /// level is the tint channel, picked the same way as in ChangeColor, and white when the
        /// colour matches no family.
        /// </summary>
        private void ChangeMimic_FontColor( _SC_PRN_DRIVER cPrnDrv )
        {
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();
            byte r, g, b;
            UInt32 colorRef = cPrnDrv.Watermark.WM[nWatermark].colorRef;

            if( m_cSettings.GetDeviceInfo().bMFPColor ) {
                r = ( byte )m_cUtl.GetRValue( colorRef );
                g = ( byte )m_cUtl.GetGValue( colorRef );
                b = ( byte )m_cUtl.GetBValue( colorRef );
            }
            else {
                PV_WMCOLOR cIndex = (PV_WMCOLOR)GetColorIndex( colorRef );
                switch ( cIndex ) {
                    case PV_WMCOLOR.wmcolor_black:
                    case PV_WMCOLOR.wmcolor_green:
                    case PV_WMCOLOR.wmcolor_blue:
                    case PV_WMCOLOR.wmcolor_cyan:
                        r = (byte)m_cUtl.GetRValue(colorRef);
                        break;
                    case PV_WMCOLOR.wmcolor_red:
                    case PV_WMCOLOR.wmcolor_magenta:
                        r = (byte)m_cUtl.GetGValue(colorRef);
                        break;
                    case PV_WMCOLOR.wmcolor_yellow:
                        r = (byte)m_cUtl.GetBValue(colorRef);
                        break;
                    default:
                        r = 0xff;
                        break;
                }
                // Equal channels make the mono preview a grey.
                g = r;
                b = r;
            }

            brush.Color = System.Windows.Media.Color.FromArgb( 0xff, r, g, b );
            ctrStrImage.Foreground = brush;
        }

        /// <summary>
        /// The slider shows 255 minus the tint, so a tint of 0 shows 255 and a tint of 255 shows 0.
        /// Example: red (255,55,55) gives 200. This depends on m_wmColorIndex having been set
        /// first.
        /// </summary>
        private void SetShading( _SC_PRN_DRIVER cPrnDrv )
        {
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            UInt32 colorRef = cPrnDrv.Watermark.WM[nWatermark].colorRef;
            double color;
            switch( m_wmColorIndex ) {
                case PV_WMCOLOR.wmcolor_black:
                case PV_WMCOLOR.wmcolor_green:
                case PV_WMCOLOR.wmcolor_blue:
                case PV_WMCOLOR.wmcolor_cyan:
                    color = m_cUtl.GetRValue( colorRef );
                    break;
                case PV_WMCOLOR.wmcolor_red:
                case PV_WMCOLOR.wmcolor_magenta:
                    color = m_cUtl.GetGValue( colorRef );
                    break;
                case PV_WMCOLOR.wmcolor_yellow:
                    color = m_cUtl.GetBValue( colorRef );
                    break;
                // An unknown family falls back to the R channel.
                default:
                	color = m_cUtl.GetRValue( colorRef );
                	break;
            }
            color = 255 - color;

            sliderShading.Value = color;
            ctlStrShadingValue.Text = ( ( uint )color ).ToString();
        }

        /// <summary>
        /// Reverses SetShading: the slider value is truncated to a whole number, and 200 becomes a
        /// tint of 55 rebuilt in the current family. The label and preview update only when the
        /// packed colour actually changes.
        /// </summary>
        private void Shading_Scroll( object sender, ScrollEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            UInt32 colorRef = cPrnDrv.Watermark.WM[nWatermark].colorRef;
            uint color = 255 - ( uint )sliderShading.Value;
            cPrnDrv.Watermark.WM[nWatermark].colorRef = GetNewColorRef( m_wmColorIndex, color );
            if( colorRef != cPrnDrv.Watermark.WM[nWatermark].colorRef ) {
                m_cSettings.SetPrinterSettings( cPrnDrv );
                ctlStrShadingValue.Text = ( uint )sliderShading.Value + "";
                ChangeMimic_FontColor( cPrnDrv );
            }
        }

		/// <summary>
		/// Packs three bytes, low byte first: the family's pinned channels get 255 and the others
		/// get the tint. Example: black with 128 gives 128 + 128·256 + 128·65536 = 8421504. An
		/// unknown family gives 0. color has to stay within 0..255, or it would run into the next
		/// byte.
		/// </summary>
		private UInt32 GetNewColorRef( PV_WMCOLOR colorIndex, UInt32 color )
        {
        	UInt32 ret = 0;

        	switch (colorIndex) {
        		case PV_WMCOLOR.wmcolor_black:
		            ret = color;
		            ret += color << 8;
		            ret += color << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_red:
		            ret = 255;
		            ret += color << 8;
		            ret += color << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_green:
		            ret = color;
		            ret += 255 << 8;
		            ret += color << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_blue:
		            ret = color;
		            ret += color << 8;
		            ret += 255 << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_cyan:
		            ret = color;
		            ret += 255 << 8;
		            ret += 255 << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_magenta:
		            ret = 255;
		            ret += color << 8;
		            ret += 255 << 16;
		            break;
		        case PV_WMCOLOR.wmcolor_yellow:
		            ret = 255;
		            ret += 255 << 8;
		            ret += color << 16;
		            break;
		        default:
		        	return ( ret );
		     }

		    return ( ret );
        }
        
        /// <summary>
        /// The checked and unchecked handlers share FirstOnlyCtl.
        /// </summary>
        private void FirstOnly_Checked( object sender, RoutedEventArgs e )
        {
            FirstOnlyCtl( true );
        }

        
        private void FirstOnly_Unchecked( object sender, RoutedEventArgs e )
        {
            FirstOnlyCtl( false );
        }

        /// <summary>
        /// Keeps the check box in step with the new state and saves only when the flag changes.
        /// With no watermark chosen, nothing is touched.
        /// </summary>
        private void FirstOnlyCtl( bool bCheck )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            bool oldValue = cPrnDrv.Watermark.WM[nWatermark].bFirstPageOnly;

            chkFirstOnly.IsChecked = bCheck;
            cPrnDrv.Watermark.WM[nWatermark].bFirstPageOnly = bCheck;

            if( cPrnDrv.Watermark.WM[nWatermark].bFirstPageOnly != oldValue) {
                m_cSettings.SetPrinterSettings( cPrnDrv );
            }
        }

        /// <summary>
        /// Fires on every edit, UpdateControl's included. Incomplete text such as an empty box
        /// fails CheckValue and leaves the stored X alone. A lone '-' passes with x still 0, so it
        /// stores 0.
        /// </summary>
        private void X_TextChanged( object sender, TextChangedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int x = 0;
            if( !CheckValue( edX.Text, ref x, true ) ) {
                return;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            if( cPrnDrv.Watermark.WM[nWatermark].dwPosX != x ) {
                cPrnDrv.Watermark.WM[nWatermark].dwPosX = x;
                m_cSettings.SetPrinterSettings( cPrnDrv );

                ChangeMimic_XY( cPrnDrv );
            }
        }

        /// <summary>
        /// Turns the offset (X, Y) into padding on the text element, rotated by the displayed
        /// angle. Each unit is a fiftieth of the page image's width or height.
        /// </summary>
        private void ChangeMimic_XY( _SC_PRN_DRIVER cPrnDrv )
        {
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            int dwPosX  = cPrnDrv.Watermark.WM[nWatermark].dwPosX;
            int dwPosY  = cPrnDrv.Watermark.WM[nWatermark].dwPosY;
            int angle = cPrnDrv.Watermark.WM[nWatermark].nAngle - 90;

            // 57.29577951308232 is degrees per radian (180/π), so this converts the angle from
            // degrees to radians.
            double nSin = angle / 57.29577951308232;
            double fSin = m_cUtl.ToHalfAdjust( Math.Sin( nSin ), 5 );
            double fCos = m_cUtl.ToHalfAdjust( Math.Cos( nSin ), 5 );

            Thickness thsm = new Thickness();
            // Example at angle 0, where sin is 0 and cos is 1: X 10 on a 200-wide image gives x =
            // 40, and Y 10 on a 300-high image gives y = -60.
            double x = gridImage.Width * dwPosX / ( 50.0 ) * fCos + gridImage.Height * dwPosY / ( 50.0 ) * fSin;
            double y = gridImage.Width * dwPosX / ( 50.0 ) * fSin - gridImage.Height * dwPosY / ( 50.0 ) * fCos;

            // Only one side of each pair gets padding and the other stays 0. With y = -60, the
            // bottom gets 60.
            if( x > 0 ) {
                thsm.Left = x * 1;
            }
            else {
                thsm.Right = x * -1;
            }

            if( y > 0 ) {
                thsm.Top = y * 1;
            }
            else {
                thsm.Bottom = y * -1;
            }
            ctrStrImage.Padding = thsm;
        }

        /// <summary>
        /// Rejects a keystroke when the resulting text is not a whole number or falls outside
        /// -50..50. For a rejected text x is 0, so only the first test decides.
        /// </summary>
        private void X_PreviewTextChanged( object sender, TextCompositionEventArgs e )
        {
            int x;
            if( !CheckValue( e, edX.Text, out x, true ) ) {
                e.Handled = true;
            }

            if( x > 50 || x < -50 ) {
                e.Handled = true;
            }
        }

        private void Y_TextChanged( object sender, TextChangedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int y = 0;
            if( !CheckValue( edY.Text, ref y, true ) ) {
                return;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            if( cPrnDrv.Watermark.WM[nWatermark].dwPosY != y ) {
                cPrnDrv.Watermark.WM[nWatermark].dwPosY = y;
                m_cSettings.SetPrinterSettings( cPrnDrv );
                ChangeMimic_XY( cPrnDrv );
            }
        }

        private void Y_PreviewTextChanged( object sender, TextCompositionEventArgs e )
        {
            int y;
            if( !CheckValue( e, edY.Text, out y, true ) ) {
                e.Handled = true;
            }

            if( y > 50 || y < -50 ) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Stores a size of at least 6: typing '3' saves 6, while the box still shows 3 until
        /// Size_LostFocus rewrites it.
        /// </summary>
        private void Size_TextChanged( object sender, TextChangedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int size = 0;
            // bMinus false only refuses a lone '-'. CheckValue's digit test still lets a leading
            // minus through, and the floor below turns any negative value into 6.
            if( !CheckValue( edSize.Text, ref size, false ) ) {
                return;
            }

            if( size < 6 ) {
                size = 6;
            }

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            if( cPrnDrv.Watermark.WM[nWatermark].nSize != size ) {
                cPrnDrv.Watermark.WM[nWatermark].nSize = ( Int16 )size;
                m_cSettings.SetPrinterSettings( cPrnDrv );

                ChangeMimic_Size( cPrnDrv );
            }
        }

        /// <summary>
        /// Scales the point size to the preview: points divided by 72 give inches, which are
        /// multiplied by the preview's pixels per inch of page height. Example: 72 pt on an 11-inch
        /// page with rectImage 330 high gives 72·330/(72·11) = 30.
        /// </summary>
        private void ChangeMimic_Size( _SC_PRN_DRIVER cPrnDrv )
        {
            double width, height;

            GetPaperInch( cPrnDrv, out width, out height );

            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int nWatermark = (int)cPrnDrv.Watermark.nWatermark;
            double fSize = cPrnDrv.Watermark.WM[nWatermark].nSize * rectImage.Height / (72 * height);
            ctrStrImage.FontSize = fSize;

        }

        /// <summary>
        /// Only the upper bound is enforced here, since a partial number such as '1' on the way to
        /// '12' is below 6; the floor is applied on save and on losing focus.
        /// </summary>
        private void Size_PreviewTextChanged( object sender, TextCompositionEventArgs e )
        {
            int size;
            if( !CheckValue( e, edSize.Text, out size, false ) ) {
                e.Handled = true;
            }

            if( size > 300 ) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Whenever ConvertStr2Int yields less than 6, the box is rewritten to 6, which fires
        /// Size_TextChanged again.
        /// </summary>
        private void Size_LostFocus( object sender, RoutedEventArgs e )
        {
            int size = m_cUtl.ConvertStr2Int( edSize.Text );
            if( size < 6 ) {
                edSize.Text = "6";
            }
        }

        /// <summary>
        /// The box shows -90..90 while the settings store 0..180: display 0 is stored as 90 and
        /// display -45 as 45. UpdateControl subtracts 90 again when it fills the box.
        /// </summary>
        private void Angle_TextChanged( object sender, TextChangedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int angle = 0;
            if( !CheckValue( edAngle.Text, ref angle, true ) ) {
                return;
            }

            angle += 90;
            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            if( cPrnDrv.Watermark.WM[nWatermark].nAngle != angle ) {
                cPrnDrv.Watermark.WM[nWatermark].nAngle = (Int16)angle;
                m_cSettings.SetPrinterSettings( cPrnDrv );

                // The offsets depend on the angle, so the position is recomputed along with the
                // rotation.
                ChangeMimic_XY( cPrnDrv );
                ChangeMimic_Angle( cPrnDrv );
            }
        }

        /// <summary>
        /// The angle is negated because WPF rotates clockwise for positive values, so display 30
        /// becomes -30 and tilts the text counter-clockwise. It is a layout transform, so the
        /// rotated bounds take part in layout.
        /// </summary>
        private void ChangeMimic_Angle( _SC_PRN_DRIVER cPrnDrv )
        {
            if (cPrnDrv.Watermark.nWatermark == PV_WM.wm_none) {
                return;
            }

            int nWatermark = (int)cPrnDrv.Watermark.nWatermark;

            TransformGroup transformGroup = new TransformGroup();
            RotateTransform rotateTransform = new RotateTransform( ( cPrnDrv.Watermark.WM[nWatermark].nAngle - 90 ) * -1 );
            transformGroup.Children.Add( rotateTransform );

            ctrStrImage.LayoutTransform = transformGroup;
        }

        /// <summary>
        /// Rejects keystrokes that would lead outside -90..90.
        /// </summary>
        private void Angle_PreviewTextChanged( object sender, TextCompositionEventArgs e )
        {
            int angle;
            if( !CheckValue( e, edAngle.Text, out angle, true ) ) {
                e.Handled = true;
            }

            if( angle > 90 || angle < -90 ) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resets only the position, size and angle of the selected entry from the defaults; text,
        /// font, colour, shading and the first-page flag stay as they are. UpdateContents then
        /// refreshes the boxes, and their TextChanged handlers find the stored values equal.
        /// </summary>
        private void DefaultsButton_Click( object sender, RoutedEventArgs e )
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            _SC_PRN_DRIVER cPrnDrvDef = m_cSettings.GetDefaultSettings();

            int nWatermark = ( int )cPrnDrv.Watermark.nWatermark;
            if( cPrnDrv.Watermark.WM[nWatermark].dwPosX != cPrnDrvDef.Watermark.WM[nWatermark].dwPosX ||
                cPrnDrv.Watermark.WM[nWatermark].dwPosY != cPrnDrvDef.Watermark.WM[nWatermark].dwPosY ||
                cPrnDrv.Watermark.WM[nWatermark].nSize != cPrnDrvDef.Watermark.WM[nWatermark].nSize ||
                cPrnDrv.Watermark.WM[nWatermark].nAngle != cPrnDrvDef.Watermark.WM[nWatermark].nAngle ) {
                    cPrnDrv.Watermark.WM[nWatermark].dwPosX = cPrnDrvDef.Watermark.WM[nWatermark].dwPosX;
                    cPrnDrv.Watermark.WM[nWatermark].dwPosY = cPrnDrvDef.Watermark.WM[nWatermark].dwPosY;
                    cPrnDrv.Watermark.WM[nWatermark].nSize = cPrnDrvDef.Watermark.WM[nWatermark].nSize;
                    cPrnDrv.Watermark.WM[nWatermark].nAngle = cPrnDrvDef.Watermark.WM[nWatermark].nAngle;

                    m_cSettings.SetPrinterSettings( cPrnDrv );
                    UpdateContents();
            }

        }

        /// <summary>
        /// The campus comes first, because the size and position steps read the rectImage and
        /// gridImage dimensions that CreateWMCampus sets.
        /// </summary>
        private void WatermarkImage( _SC_PRN_DRIVER cPrnDrv )
        {
            if( !m_bFirstLoaded ) {
                return;
            }

            CreateWMCampus( cPrnDrv );

            ChangeMimic_Text( cPrnDrv );
            ChangeMimic_Font( cPrnDrv );
            ChangeMimic_FontColor( cPrnDrv );
            ChangeMimic_Size( cPrnDrv );
            ChangeMimic_Angle( cPrnDrv );
            ChangeMimic_XY( cPrnDrv );
        }

        /// <summary>
        /// Wrapper for callers that do not need the paper size back.
        /// </summary>
        private void CreateWMCampus( _SC_PRN_DRIVER cPrnDrv )
        {
            double width, height;

            CreateWMCampus( cPrnDrv, out width, out height );
        }

        /// <summary>
        /// Fits the paper rectangle into the square campus side set at first load (m_fCampusSize),
        /// keeping the paper aspect ratio; the campus's ActualHeight may not show that side until
        /// the next layout. The clamps below leave such a rectangle as it is. The canvas and inner
        /// grid copy that size, so the clipping and the XY offsets use the page dimensions.
        /// </summary>
        private void CreateWMCampus( _SC_PRN_DRIVER cPrnDrv, out double width, out double height )
        {
            // Example: an 8.5 by 11 inch portrait page on a 300 campus gives 300·8.5/11 ≈ 231.8
            // wide and 300 high.
            GetPaperInch( cPrnDrv, out width, out height );
            if( width > height ) {
                rectImage.Width = m_fCampusSize;
                rectImage.Height = m_fCampusSize * height / width;
            }
            else {
                rectImage.Width = m_fCampusSize * width / height;
                rectImage.Height = m_fCampusSize;
            }

            if( gridImageCampus.Width < rectImage.Width ) {
                rectImage.Width = gridImageCampus.Width;
            }
            if( gridImageCampus.Height < rectImage.Height ) {
                rectImage.Height = gridImageCampus.Height;
            }
            viewImage.Width = rectImage.Width;
            viewImage.Height = rectImage.Height;
            gridImage.Width = viewImage.Width;
            gridImage.Height = viewImage.Height;

        }

        /// <summary>
        /// Returns the page size in inches. Custom sizes are in tenths of a millimetre when
        /// nCusUnit is unit_mm, otherwise hundredths of an inch: 2100 gives 210 mm, and 850 gives
        /// 8.5 in. Landscape swaps width and height.
        /// </summary>
        private void GetPaperInch( _SC_PRN_DRIVER cPrnDrv, out double width, out double height )
        {
	        PV_PAPER paperStandard = cPrnDrv.Paper.nPaperSize;
	        if( paperStandard != PV_PAPER.paper_custom ) {
		        width = m_cUtl.GetInchW( paperStandard );
		        height = m_cUtl.GetInchH( paperStandard );
	        }
	        else if( cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_mm ) {
		        width = m_cUtl.ConvertMMToInch( cPrnDrv.Paper.nCusWidth / 10.0 );
		        height = m_cUtl.ConvertMMToInch( cPrnDrv.Paper.nCusLength / 10.0 );
	        }
	        else {
		        width = cPrnDrv.Paper.nCusWidth / 100.0;
		        height = cPrnDrv.Paper.nCusLength / 100.0;
	        }

        	// Swapping after the unit conversion treats standard and custom sizes alike.
        	if( cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_land ) {
                double tmp = width;
                width = height;
                height = tmp;
            }
        }

        /// <summary>
        /// Two-argument form, in which a lone '-' is refused.
        /// </summary>
        private bool CheckValue( string strValue, ref int nValue )
        {
            return CheckValue( strValue, ref nValue, false );
        }

        /// <summary>
        /// Accepts digits with an optional '-' only at index 0, then parses. Examples: '12' gives
        /// 12, '1-2' fails at index 1, and '' or '-' (with bMinus false) fail in Convert.ToInt32. A
        /// value beyond the Int32 range overflows and fails. Char.IsDigit also passes non-ASCII
        /// digits, which the parse then rejects. With bMinus true, a lone '-' returns true and
        /// leaves nValue as it was.
        /// </summary>
        private bool CheckValue( string strValue, ref int nValue, bool bMinus )
        {
            if( bMinus && strValue == "-") {
                return true;
            }

            char[] cValue = strValue.ToCharArray();

            for( int i = 0; i < cValue.Length; i++ ) {
                if( !Char.IsDigit( cValue[i] ) ) {
                    if( cValue[i] != '-' || i != 0) {
                        return false;
                    }
                }
            }

            try {
                nValue = Convert.ToInt32( strValue );
            }
            catch( Exception ) {
                return ( false );
            }

            return ( true );
        }

        private bool CheckValue( TextCompositionEventArgs e, string strBefore, out int nAfter )
        {
            return CheckValue( e, strBefore, out  nAfter, false);
        }

        /// <summary>
        /// Builds the text as it will read once the typed text replaces the selection. Example:
        /// '12' with the caret at 1, nothing selected and '5' typed gives '152'; with both digits
        /// selected, typing '7' gives '7'.
        /// </summary>
        private bool CheckValue( TextCompositionEventArgs e, string strBefore, out int nAfter, bool bMinus )
        {
            TextBox textBox = ( TextBox )e.OriginalSource;
            int start = textBox.SelectionStart;
            int length = textBox.SelectionLength;
            String strAfter = strBefore.Substring( 0, start );

            strAfter += e.Text;
            if( (strBefore.Length-(start + length)) > 0 ) {
                strAfter += strBefore.Substring( start + length, strBefore.Length - ( start + length) );
            }

            // nAfter starts at 0, so a rejected text, or an accepted lone '-', reports 0 to the
            // caller.
            nAfter = 0;
            if( !CheckValue( strAfter, ref nAfter, bMinus ) ) {
                return ( false );
            }
            
            return ( true );

        }

    }
}
