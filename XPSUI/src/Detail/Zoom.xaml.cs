/*
 * Drives a WPF panel for the printer's zoom settings: a mode chosen by three radio buttons, a
 * percentage typed into an edit box, and a target paper picked from a fixed list. The constructor
 * takes the settings and utility objects from MainProp and builds the controls. UpdateContents
 * then reads the stored printer settings and fills the controls, then shows or hides parts to
 * match the mode. Each handler re-reads the settings, changes one Zoom field, writes it back with
 * SetPrinterSettings and asks MainProp to refresh. The mode and paper handlers stop early when the
 * value has not changed.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace XPSUI.Detail {
    public partial class Zoom : UserControl {
        private readonly CSettings m_cSettings;
        private readonly MainProp m_cMainProp;
        private readonly CUtility m_cUtl;
        /// <summary>
        /// Created in InitControl rather than in the constructor, because it needs m_cMainProp and
        /// must exist before UpdateControl calls Initialize on it.
        /// </summary>
        private EditBox10Key m_ZoomEditBox;
        private string m_strZoomSize;
        /// <summary>
        /// Built once from m_SupportPaper and kept, so each refresh only re-adds the subset that
        /// passes the checks.
        /// </summary>
        private ComboBoxItem[] m_cmbItemSize;
        private PV_PAPER[] m_SupportPaper;
        /// <summary>
        /// Runs parallel to m_SupportPaper: entry i is true when paper i was added to cbZoomPaper,
        /// so it maps a combo box position back to a supported paper.
        /// </summary>
        private bool[] m_bShowPaper;

        public Zoom(MainProp cMainProp) {
            InitializeComponent();

            m_cMainProp = cMainProp;
            m_cSettings = (CSettings) cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility) cMainProp.GetClass(K_CLASS.CUtility);

            Resources = m_cUtl.GetResource();

            InitControl();
        }


        private void InitControl() {
            InitCtlValue();
            InitCtlLang();

            // The handler is attached before the first UpdateContents, so values typed from then
            // on are saved.
            m_ZoomEditBox = new EditBox10Key(m_cMainProp);
            m_ZoomEditBox.OnUpdateValue += ZoomUpdateValue;
            gridZoomEdit.Children.Add(m_ZoomEditBox);

            UpdateContents();
        }
        
        private void InitCtlValue() {
            // supported paper
            // DO NOT INCLUDE envelope SIZE.
            m_SupportPaper = new[] {
                                       PV_PAPER.paper_a3, PV_PAPER.paper_a4, PV_PAPER.paper_a5,
                                       PV_PAPER.paper_b4, PV_PAPER.paper_b5, PV_PAPER.paper_ledger,
                                       PV_PAPER.paper_letter, PV_PAPER.paper_legal, PV_PAPER.paper_exective,
                                       PV_PAPER.paper_invoice, PV_PAPER.paper_foolscap, PV_PAPER.paper_jpn_post
                                   };

            // Starts all false; CreatePaperCB fills it on every refresh.
            m_bShowPaper = new bool[m_SupportPaper.Length];
        }
        
        private void InitCtlLang() {
            btnNot.Content = m_cUtl.GetString("BTN_ZOOM_NORMAL");
            btnFTP.Content = m_cUtl.GetString("BTN_ZOOM_FTP");
            btnZoom.Content = m_cUtl.GetString("BTN_ZOOM_ZOOM");
            m_strZoomSize = m_cUtl.GetString("STR_ZOOM_PAPER");
        }


        /// <summary>
        /// Settings are fetched afresh each time, so the panel follows whatever was last stored;
        /// UpdateControl runs before ShowControl.
        /// </summary>
        public void UpdateContents() {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            UpdateControl(cPrnDrv);
            ShowControl(cPrnDrv);
        }
        
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv) {
            // Any mode other than ftp_ftp and ftp_xyzoom, ftp_not included, checks btnNot.
            switch(cPrnDrv.Zoom.nFTP) {
              case PV_FTP.ftp_ftp:
                btnFTP.IsChecked = true;
                break;
              case PV_FTP.ftp_xyzoom:
                btnZoom.IsChecked = true;
                break;
              default:
                btnNot.IsChecked = true;
                break;
            }
            
            // Loads the stored percentage with bounds 25 and 400.
            m_ZoomEditBox.Initialize(cPrnDrv.Zoom.nZoom, 25, 400, 100);
            
            // Order matters: items must exist before CreatePaperCB adds them, and the combo box
            // must be filled before SelectPaperItem searches it.
            CreatePaperCBItem(cPrnDrv);
            CreatePaperCB(cPrnDrv);
            SelectPaperItem(cPrnDrv);
            // The label shows the job's paper size from Paper.nPaperSize, not the zoom target
            // paper.
            UpdateZoomPaperString(cPrnDrv);
        }

        /// <summary>
        /// ftp_xyzoom shows both the edit box and the paper list, ftp_ftp shows only the paper
        /// list, and any other mode hides both.
        /// </summary>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv) {
            switch(cPrnDrv.Zoom.nFTP) {
              case PV_FTP.ftp_ftp:
                gridZoomEdit.Visibility = Visibility.Collapsed;
                ctlStrZoomEditRange.Visibility = Visibility.Collapsed;
                ctlStrZoomEditUnit.Visibility = Visibility.Collapsed;
                gridZoomPaper.Visibility = Visibility.Visible;
                break;

              case PV_FTP.ftp_xyzoom:
                gridZoomEdit.Visibility = Visibility.Visible;
                ctlStrZoomEditRange.Visibility = Visibility.Visible;
                ctlStrZoomEditUnit.Visibility = Visibility.Visible;
                gridZoomPaper.Visibility = Visibility.Visible;
                break;

              default:
                gridZoomEdit.Visibility = Visibility.Collapsed;
                ctlStrZoomEditRange.Visibility = Visibility.Collapsed;
                ctlStrZoomEditUnit.Visibility = Visibility.Collapsed;
                gridZoomPaper.Visibility = Visibility.Collapsed;
                break;
            }

            // Both buttons are made visible again first, so a button hidden on an earlier refresh
            // comes back once its check passes.
            btnFTP.Visibility = Visibility.Visible;
            btnZoom.Visibility = Visibility.Visible;

            // possible缺機能確認
            if(!m_cSettings.PossibleCheck(K_DETAIL_SETTING.ZOOM, (int)PV_FTP.ftp_ftp, cPrnDrv)) {
                btnFTP.Visibility = Visibility.Collapsed;
            }
            // possible缺機能確認
            if(!m_cSettings.PossibleCheck(K_DETAIL_SETTING.ZOOM, (int)PV_FTP.ftp_xyzoom, cPrnDrv)) {
                btnZoom.Visibility = Visibility.Collapsed;
            }
        }
        
        private void cbZoomPaper_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // An index of -1 is possible after Items.Clear or when no item matched, and it cannot
            // be mapped to a paper.
            if(cbZoomPaper.SelectedIndex == -1) {
                return;
            }

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // 選択用紙取得
            PV_PAPER nBkPaper = cPrnDrv.Zoom.nZoomPaper;
            // GetCBIndex receives the visible position and m_bShowPaper, and its result indexes
            // m_SupportPaper, since hidden papers leave gaps between the two.
            cPrnDrv.Zoom.nZoomPaper = m_SupportPaper[m_cUtl.GetCBIndex(cbZoomPaper.SelectedIndex, m_bShowPaper)];

            // 前回値と今回値件比較
            if(cPrnDrv.Zoom.nZoomPaper == nBkPaper) {
                return;
            }

            m_cSettings.SetPrinterSettings(cPrnDrv);

            // Unlike a mode change, a new paper does not update the mimic image.
            m_cMainProp.UpdateContents(this);
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.ZOOM, cPrnDrv);
        }
        
        private void UpdateZoomPaperString(_SC_PRN_DRIVER cPrnDrv) {
            ctlStrZoomSize.Text = String.Format(m_strZoomSize, m_cUtl.GetPaperString(typeof(PV_PAPER), (int) cPrnDrv.Paper.nPaperSize));
        }
        
        private void CreatePaperCBItem(_SC_PRN_DRIVER cPrnDrv) {
            // Only the first call builds the items.
            if(m_cmbItemSize != null) return;

            m_cmbItemSize = new ComboBoxItem[m_SupportPaper.Length];

            for(int i = 0; i < m_SupportPaper.Length; i++) {
                m_cmbItemSize[i] = new ComboBoxItem {
                                                        Content = m_cUtl.GetPaperString(typeof(PV_PAPER), (int) m_SupportPaper[i]),
                                                        Name = m_SupportPaper[i].ToString(),
                                                        Tag = (int) m_SupportPaper[i]
                                                    };
            }
        }
        
        private void CreatePaperCB(_SC_PRN_DRIVER cPrnDrv) {
            cbZoomPaper.Items.Clear();

            // 対応用紙件数取得
            for(int i = 0; i < m_SupportPaper.Length; i++) {
                // Availability is rechecked against the current settings each time, so the list
                // can shrink or grow between refreshes.
                m_bShowPaper[i] = m_cSettings.PossibleCheck(K_DETAIL_SETTING.PAPER_SIZE, (int) m_SupportPaper[i], cPrnDrv);
            }

            // 用紙生成
            for(int i = 0; i < m_SupportPaper.Length; i++) {
                if(!m_bShowPaper[i]) continue;
                cbZoomPaper.Items.Add(m_cmbItemSize[i]);
            }
        }
        
        private void SelectPaperItem(_SC_PRN_DRIVER cPrnDrv) {
            ComboBoxItem cmbItem;
            // If the stored paper is not among the visible items, no item is selected and
            // SelectedIndex stays -1 from the earlier Clear.
            string strSelected = cPrnDrv.Zoom.nZoomPaper.ToString();

            for(int i = 0; i < cbZoomPaper.Items.Count; i++) {
                cmbItem = (ComboBoxItem) cbZoomPaper.Items[i];

                if(cmbItem.Name == strSelected) {
                    cbZoomPaper.SelectedIndex = i;
                    return;
                }
            }
        }
        
        private void FTPButton_Checked(object sender, RoutedEventArgs e) {
            // The mode is taken from the sender's XAML name; any name other than btnFTP or
            // btnZoom, btnNot included, maps to ftp_not.
            var cRadBtn = (RadioButton) e.Source;

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // パラメータ更新
            PV_FTP nBkFTP = cPrnDrv.Zoom.nFTP;
            switch(cRadBtn.Name) {
              case "btnFTP":
                cPrnDrv.Zoom.nFTP = PV_FTP.ftp_ftp;
                break;
              case "btnZoom":
                cPrnDrv.Zoom.nFTP = PV_FTP.ftp_xyzoom;
                break;
              default:
                cPrnDrv.Zoom.nFTP = PV_FTP.ftp_not;
                break;
            }

            if(cPrnDrv.Zoom.nFTP == nBkFTP) {
                return;
            }

            m_cSettings.SetPrinterSettings(cPrnDrv);

            // A mode change also redraws the mimic image before the panel refresh.
            m_cMainProp.UpdateMimicImage();
            m_cMainProp.UpdateContents(this);
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.ZOOM, cPrnDrv);
        }
        
        private void ZoomUpdateValue(string value) {
            try {
                // Convert.ToInt32 throws on non-numeric or out-of-range text; the catch below then
                // drops the value, so nothing is saved.
                int new_zoom = Convert.ToInt32(value);

                _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

                // There is no unchanged-value check or panel refresh here, only a save and a
                // button caption update.
                cPrnDrv.Zoom.nZoom = new_zoom;

                m_cSettings.SetPrinterSettings(cPrnDrv);

                m_cMainProp._SettingsField.UpdateButtonString(
                    K_DETAIL_SETTING.ZOOM, cPrnDrv);
            } catch(Exception) {
                return;
            }
        }
    }
}
