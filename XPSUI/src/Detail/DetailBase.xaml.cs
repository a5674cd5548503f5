/*
 * Hosts a detail settings page: a column of buttons, one per setting of the current tab, and a
 * panel that shows the dialog control for one setting. Show rebuilds the buttons from the tab's
 * collection in CSettings and displays the requested setting. Keyboard focus on a button makes
 * that setting current, while hovering only previews another setting until the mouse leaves.
 * m_StoreSetting holds the current setting and is shared by navigation, by validation through
 * CSettings.CheckUIValue and by the reset to defaults. The dialog controls are built once in the
 * constructor and reused, and UpdateContents refreshes them after settings change elsewhere.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;

namespace XPSUI.Detail
{
	/// <summary>
	/// DetailBase.xaml の相互作用ロジック
	/// </summary>
	public partial class DetailBase : UserControl
	{
		private CSettings m_cSettings;
		private MainProp m_cMainProp;
		private CUtility m_cUtl;

		#region - detail dialogs -
		/// <summary>
		/// One instance per setting, created in InitControl; ShowDetailField swaps these same
		/// objects into the Detail panel instead of creating new ones, so each keeps its state
		/// between switches.
		/// </summary>
		private N_up _N_upDlg;
		private Orientation _OrientationDlg;
		private Copies _CopiesDlg;
		private ColorMode _ColorModeDlg;
		private DocumentStyle _DocumentStyleDlg;
		private BindingEdge _BindingEdgeDlg;
		private Staple _StapleDlg;
		private Retention _RetentionDlg;
		private PaperSize _PaperSizeDlg;
		private ImageType _ImageTypeDlg;
		private PrintMode _PrintModeDlg;
		private Output _OutputDlg;
		private Zoom _ZoomDlg;
		private MarginShift _MarginShiftDlg;
		/// <summary>
		/// Only one of _PunchDlg and _PunchHoleDlg is created, chosen by the device's bPunchHole
		/// flag; the other stays null, which ShowDetailField and UpdateContents check before using
		/// it.
		/// </summary>
		private Punch _PunchDlg;
		private	PunchHole _PunchHoleDlg;
		private UserAuth _UserAuthDlg;
		private PaperSelection _PaperSelectionDlg;
		private Watermarks _WatermarksDlg;
		#endregion


		/// <summary>
		/// Grid of setting buttons that Show places in SettingsButton; it is replaced on every
		/// Show.
		/// </summary>
		private Grid m_gridSettings = null;
		/// <summary>
		/// Buttons created by the latest MakeSettingsButton, in list order; GetButton and the focus
		/// handlers search it by Tag.
		/// </summary>
		private ArrayList m_btnSettings;

		//////////////////////
		private K_DETAIL_SETTING m_StoreSetting;
		/// <summary>
		/// Tab index passed to Show; it selects both the button collection in CSettings and the
		/// matching button array in MainProp's settings field. m_StoreSetting above is the setting
		/// being edited, the one validated and reset.
		/// </summary>
		private int m_Tab;
		///////////////////////////
		public DetailBase(MainProp cMainProp)
		{
			InitializeComponent();
			//
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
			m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
			// Resources are replaced before InitControl runs, so the ButtonStyleTab style looked
			// up in MakeSettingsButton can be found.
			this.Resources = m_cUtl.GetResource();
			InitControl();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void InitControl()
		{
			InitCtlValue();
			InitCtlLang();

			// m_btnSettings must exist before Show calls MakeSettingsButton, which clears and
			// refills it; COPIES is the current setting until Show sets another.
			m_btnSettings = new ArrayList();
			m_StoreSetting = K_DETAIL_SETTING.COPIES;
			////////////////
			_N_upDlg = new N_up(m_cMainProp);
			_OrientationDlg = new Orientation(m_cMainProp);
			_CopiesDlg = new Copies(m_cMainProp);
			_ColorModeDlg = new ColorMode(m_cMainProp);
			_DocumentStyleDlg = new DocumentStyle(m_cMainProp);
			_BindingEdgeDlg = new BindingEdge(m_cMainProp);
			_StapleDlg = new Staple(m_cMainProp);
			_RetentionDlg = new Retention(m_cMainProp);
			_PaperSizeDlg = new PaperSize(m_cMainProp);
			_ImageTypeDlg = new ImageType(m_cMainProp);
			_PrintModeDlg = new PrintMode(m_cMainProp);
			_OutputDlg = new Output(m_cMainProp);
			_ZoomDlg = new Zoom(m_cMainProp);
			_MarginShiftDlg = new MarginShift(m_cMainProp);
			if (m_cSettings.GetDeviceInfo().bPunchHole) {
				_PunchHoleDlg = new PunchHole(m_cMainProp);
			} else {
				_PunchDlg = new Punch(m_cMainProp);
			}
			_UserAuthDlg = new UserAuth(m_cMainProp);
			_PaperSelectionDlg = new PaperSelection(m_cMainProp);
			_WatermarksDlg = new Watermarks(m_cMainProp);
		}

		private void InitCtlValue()
		{
		}

		private void InitCtlLang()
		{
			btnBack.Content = m_cUtl.GetString("BTN_BACK");
			btnDefaults.Content = m_cUtl.GetString("BTN_SHARED_DEFAULT");
		}

        /// <summary>
        /// DisposeによるRelease
        /// </summary>
        ~DetailBase() {
            _N_upDlg = null;
            _OrientationDlg = null;
            _CopiesDlg = null;
            _ColorModeDlg = null;
            _DocumentStyleDlg = null;
            _BindingEdgeDlg = null;
            _StapleDlg = null;
            _RetentionDlg = null;
            _PaperSizeDlg = null;
            _ImageTypeDlg = null;
            _PrintModeDlg = null;
            _OutputDlg = null;
            _ZoomDlg = null;
            _MarginShiftDlg = null;
            _PunchDlg = null;
            _PunchHoleDlg = null;
            _UserAuthDlg = null;
            _PaperSelectionDlg = null;
            _WatermarksDlg = null;

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

		/// <summary>
		/// Rebuilds the button column for the given tab and makes nSetting current; the Loaded
		/// handler attached in MakeSettingsButton then focuses nSetting's button once it is in the
		/// visual tree.
		/// </summary>
		public void Show(int Tab, K_DETAIL_SETTING nSetting)
		{
            m_gridSettings = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            m_Tab = Tab;

            // The collection holds K_DETAIL_SETTING values, possibly with SETTING_BLANK entries
            // that MakeSettingsButton skips.
            ArrayList arrSettingsFieldBtn = m_cSettings.GetCollection(m_Tab);
			m_StoreSetting = nSetting;

			m_gridSettings = MakeSettingsButton(arrSettingsFieldBtn, nSetting);
			// Clearing first keeps exactly one grid in SettingsButton.
			this.SettingsButton.Children.Clear();
			this.SettingsButton.Children.Add(m_gridSettings);

			ShowDetailField(nSetting);
            }
		/// <summary>
		/// 右側に表示する設定項目ボタンを作成
		/// </summary>
		public Grid MakeSettingsButton(ArrayList arrSettingsFieldBtn, K_DETAIL_SETTING nPushButton)
		{
			// Builds one button per non-blank entry, tagged with its setting as an int; only the
			// button for nPushButton gets the Loaded handler that focuses it.
			Grid gridButtons = new Grid();

			// Row count is the number of non-blank entries, raised to at least 5: [COPIES,
			// SETTING_BLANK, N_UP] counts 2 and gets 5 rows, while seven non-blank entries get 7.
			int n = arrSettingsFieldBtn.Count;

			for (int i = 0; i < arrSettingsFieldBtn.Count; i++) {
				if ((K_DETAIL_SETTING)(arrSettingsFieldBtn[i]) == K_DETAIL_SETTING.SETTING_BLANK) {
					n--;
				}
			}
			if (n < 5) {
				n = 5;
			}
			for (int i = 0; i < n; i++) {
				RowDefinition rd = new RowDefinition();
				gridButtons.RowDefinitions.Add(rd);
			}

			//ボタン作成
			m_btnSettings.Clear();
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			int nRow = 0;
			Thickness buttonMargin = new Thickness(4, 4, 4, 4);

			for (int i = 0; i < arrSettingsFieldBtn.Count; i++) {
				if ((K_DETAIL_SETTING)(arrSettingsFieldBtn[i]) != K_DETAIL_SETTING.SETTING_BLANK) {
					Button newButton = new Button();
					newButton.Margin = buttonMargin;
					newButton.Style = (Style)this.Resources["ButtonStyleTab"];
					newButton.Tag = (int)(arrSettingsFieldBtn[i]);
					newButton.MinWidth = 200;
					TextBlock textBlock = new TextBlock();
					textBlock.Text = m_cUtl.GetButtonString((K_DETAIL_SETTING)(arrSettingsFieldBtn[i]));
					textBlock.TextWrapping = TextWrapping.Wrap;
					textBlock.Padding = new Thickness(8, 0, 8, 0);
					newButton.Content = textBlock;

					// nRow counts only the buttons placed so far, so the rows stay contiguous even
					// where blanks sat between entries.
					Grid.SetRow(newButton, nRow);
					newButton.PreviewKeyDown += btnSetting_PreviewKeyDown;
					newButton.GotFocus += btnSetting_GotFocus;
					newButton.MouseEnter += btnSetting_MouseEnter;
					newButton.MouseLeave += btnSetting_MouseLeave;
					if (nPushButton == (K_DETAIL_SETTING)(arrSettingsFieldBtn[i])) {
						newButton.Loaded += btnSetting_Loaded;
					}
					// Visibility is decided by CSettings for the current printer settings; a
					// Hidden button still occupies its row.
					HideButton((K_DETAIL_SETTING)(arrSettingsFieldBtn[i]), ref newButton);

					gridButtons.Children.Add(newButton);
					// m_btnSettings ends up in the same order as the grid rows.
					m_btnSettings.Add(newButton);
					nRow++;
				}
			}
			return gridButtons;
		}

		/// <summary>
		/// 設定項目ボタン表示
		/// </summary>
		private void HideButton(K_DETAIL_SETTING setting, ref Button btn)
		{
			// Printer settings are read afresh on each call, so visibility follows the latest
			// driver state; Hidden rather than Collapsed keeps the row's space.
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			if(m_cSettings.HideButton(setting, pd) == true) {
				btn.Visibility = Visibility.Hidden;
			}else {
				btn.Visibility = Visibility.Visible;
			}
		}
		/// <summary>
			/// 詳細設定を表示する
			/// </summary>
		private Control ShowDetailField(K_DETAIL_SETTING nSetting)
		{
			// Puts the dialog for nSetting into the Detail panel and returns it. PAPER_SOURCE and
			// PAPER_TYPE share the paper selection dialog and USER_NUMBER shares the user
			// authentication one; any value without a case, such as WATERMARKS or SETTING_BLANK,
			// leaves the panel empty and returns null.
			Control ctl = null;
			this.Detail.Children.Clear();

			switch (nSetting) {
				case K_DETAIL_SETTING.COPIES:
					ctl = _CopiesDlg;
					break;
				case K_DETAIL_SETTING.N_UP:
					ctl = _N_upDlg;
					break;
				case K_DETAIL_SETTING.DOCUMENT_STYLE:
					ctl = _DocumentStyleDlg;
					break;
				case K_DETAIL_SETTING.ORIENTATION:
					ctl = _OrientationDlg;
					break;
				case K_DETAIL_SETTING.COLOR_MODE:
					ctl = _ColorModeDlg;
					break;
				case K_DETAIL_SETTING.BINDING_EDGE:
					ctl = _BindingEdgeDlg;
					break;
				case K_DETAIL_SETTING.STAPLE:
					ctl = _StapleDlg;
					break;
				case K_DETAIL_SETTING.RETENTION:
					ctl = _RetentionDlg;
					break;
				case K_DETAIL_SETTING.PAPER_SIZE:
					ctl = _PaperSizeDlg;
					break;
				case K_DETAIL_SETTING.PAPER_SELECTION:
				case K_DETAIL_SETTING.PAPER_SOURCE:
				case K_DETAIL_SETTING.PAPER_TYPE:
					ctl = _PaperSelectionDlg;
					break;
				case K_DETAIL_SETTING.IMAGE_TYPE:
					ctl = _ImageTypeDlg;
					break;
				case K_DETAIL_SETTING.PRINT_MODE:
					ctl = _PrintModeDlg;
					break;
				case K_DETAIL_SETTING.OUTPUT:
					ctl = _OutputDlg;
					break;
				case K_DETAIL_SETTING.ZOOM:
					ctl = _ZoomDlg;
					break;
				case K_DETAIL_SETTING.MARGIN_SHIFT:
					ctl = _MarginShiftDlg;
					break;
				case K_DETAIL_SETTING.PUNCH:
					// Only one punch dialog exists, so at most one of these assignments takes
					// effect.
					if (_PunchDlg != null) {
						ctl = _PunchDlg;
					}
					if (_PunchHoleDlg != null) {
						ctl = _PunchHoleDlg;
					}
					break;
				case K_DETAIL_SETTING.USER_AUTHENTICATION:
				case K_DETAIL_SETTING.USER_NUMBER:
					ctl = _UserAuthDlg;
					break;
			}

			//
			if (ctl != null) {
				Detail.Children.Add(ctl);
			}
			return ctl;
		}

		/// <summary>
			/// ボタンイベント
			/// </summary>
		/// 
		private void BackButton_Click(object sender, RoutedEventArgs e)
		{
			// Leaving is refused while the current setting's values fail validation, with
			// CheckUIValue() showing the message; otherwise MainProp shows view 0.
			if (CheckUIValue() == false) {
				e.Handled = true;
				return;
			}
			m_cMainProp.ShowTabAndSettings(0);
		}
		private void DefaultsButton_Click(object sender, RoutedEventArgs e)
		{
			// pd goes by ref, letting InitSettings change the printer settings in place for the
			// group of m_StoreSetting.
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			// Only the group of the current setting is reset, but all settings are refreshed
			// below, because a reset can change what the other panels show.
			m_cSettings.InitSettings(m_StoreSetting, ref pd);
			//gridを更新
			for (int i = 0; i < (int)K_DETAIL_SETTING.SETTING_LAST; i++) {
				m_cMainProp.UpdateContents((K_DETAIL_SETTING)i);
			}
			// After the dialogs, the settings field re-evaluates which of its buttons to hide and
			// the preview image is redrawn to match the defaults.
			m_cMainProp._SettingsField.HideButton();

			m_cMainProp.UpdateMimicImage();
		}

		/// <summary>
			/// ボタンイベント
			/// </summary>
		/// 
		private void btnSetting_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Tab is taken over: Shift+Tab hands focus back through MainProp.callOnTabKeyMoved and
			// plain Tab jumps to the Back button. Arrow keys are swallowed so they cannot move
			// focus between setting buttons.
			if (m_cUtl.GetTabStatus()) {
				e.Handled = true;
				if (m_cUtl.GetShiftStatus()) {
					m_cMainProp.callOnTabKeyMoved();
					return;
				}

				this.btnBack.Focus();	// 上から逆順
				return;
			}
			if (m_cUtl.GetKeyStatus(Key.Up)) {
				e.Handled = true;
				return;
			}
			if (m_cUtl.GetKeyStatus(Key.Down)) {
				e.Handled = true;
				return;
			}
			if (m_cUtl.GetKeyStatus(Key.Left)) {
				e.Handled = true;
				return;
			}
			if (m_cUtl.GetKeyStatus(Key.Right)) {
				e.Handled = true;
				return;
			}
		}

		/// <summary>
		/// ボタンイベント
		/// </summary>
		private void btnSetting_GotFocus(object sender, RoutedEventArgs e)
		{
			// Focus on a button switches the current setting only if the current dialog's values
			// pass validation. On failure, the settings-field button whose int[] Tag holds
			// m_StoreSetting at index 1 receives a raised Click event, and this button is not
			// selected.
			Button btnSender = (Button)e.Source;
			if (btnSender.Tag == null) {
				return;
			}
			// Refocusing the button of the setting already current skips validation.
			if ((m_StoreSetting != (K_DETAIL_SETTING)(btnSender.Tag)) && (CheckUIValue() == false)) {
				Button[] btnFieldArray = (Button[])((m_cMainProp._SettingsField).m_SettingsFieldButtons[m_Tab]);
				for (int i = 0; i < btnFieldArray.Length; i++) {
					int[] itag = (int[])(btnFieldArray[i].Tag);
					if (itag[1] == (int)m_StoreSetting) {
						btnFieldArray[i].RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
						return;
					}
				}
				return;
			}
			//
			K_DETAIL_SETTING nSetting = (K_DETAIL_SETTING)(btnSender.Tag);
			m_StoreSetting = nSetting;
			ShowDetailField(nSetting);
			// All buttons are set to the off colour before the focused one is set on, so exactly
			// one shows as selected.
			for (int i = 0; i < m_btnSettings.Count; i++) {
				m_cUtl.setButtonStyleColor(this, (Control)(m_btnSettings[i]), K_BUTTON_COLOR.kDetailTabOFF);
			}
			m_cUtl.setButtonStyleColor(this, btnSender, K_BUTTON_COLOR.kDetailTabON);
			m_cMainProp.SetFirstKeybordFocus(btnSender);

			// The settings-field button for the same setting is then passed to MainProp as the
			// focus there, keeping both views in step.
			Button[] btnFieldArray2 = (Button[])((m_cMainProp._SettingsField).m_SettingsFieldButtons[m_Tab]);
			for (int i = 0; i < btnFieldArray2.Length; i++) {
				int[] itag = (int[])(btnFieldArray2[i].Tag);
				if (itag[1] == (int)(btnSender.Tag)) {
					m_cMainProp.SetSettingsFieldFocus(btnFieldArray2[i]);
					return;
				}
			}
		}
		/// <summary>
		/// ボタンイベント
		/// </summary>
		private void btnSetting_MouseEnter(object sender, MouseEventArgs e)
		{
			// Hovering previews another setting's dialog without changing m_StoreSetting;
			// MouseLeave brings back the dialog of m_StoreSetting.
			Button btnSender = (Button)e.Source;
			if (btnSender.Tag == null) {
				return;
			}
			ShowDetailField((K_DETAIL_SETTING)(btnSender.Tag));
		}

		/// <summary>
		/// ボタンイベント
		/// </summary>
		private void btnSetting_MouseLeave(object sender, MouseEventArgs e)
		{
			ShowDetailField(m_StoreSetting);
		}

		/// <summary>
		///ボタンイベント
		/// </summary>
		private void btnSetting_Loaded(object sender, RoutedEventArgs e)
		{
			// Attached only to the button for the setting passed to Show. Since Show already set
			// m_StoreSetting to that setting, the GotFocus raised by this focus skips validation.
			Button btnSender = (Button) e.Source;
			btnSender.Focus();
		}

		private void SettingsButtonField_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// When Tab or an arrow key brings focus into the button column, focus is redirected to
			// the button of the current setting, whichever button it first landed on.
			if (this.SettingsButton.IsKeyboardFocusWithin == true) {
				if (m_cUtl.GetTabStatus() || m_cUtl.GetKeyStatus(Key.Up) || m_cUtl.GetKeyStatus(Key.Down) || m_cUtl.GetKeyStatus(Key.Left) || m_cUtl.GetKeyStatus(Key.Right)) {
					for (int i = 0;i < m_btnSettings.Count;i++) {
						if((K_DETAIL_SETTING)(((Button)(m_btnSettings[i])).Tag) == m_StoreSetting) {
							((Button)(m_btnSettings[i])).Focus();
						}
					}
				}
			}
		}
		public void UpdateBtnImage()
		{
			// Only the N-up dialog has button images to refresh here.
			if (_N_upDlg != null) {
				_N_upDlg.UpdateAllBtnImg();
			}
		}
		/// <summary>
		/// Refreshes every dialog and re-evaluates button visibility for each setting value from 0
		/// up to SETTING_LAST.
		/// </summary>
		public void UpdateContents(UserControl CallDlg) {
            //全ダイアログの更新
            for (int i = 0; i < (int)K_DETAIL_SETTING.SETTING_LAST; i++) {
                UpdateContents((K_DETAIL_SETTING)i);

                Button Btn = GetButton((K_DETAIL_SETTING)i);
                if (Btn != null) {
                    //設定ボタンの更新                
                    HideButton((K_DETAIL_SETTING)i, ref Btn);
                }
            }
		}
		/// <summary>
		/// Asks the dialog for this setting to reload its shown values, then re-evaluates its
		/// button's visibility; a setting without a case only gets the button update.
		/// </summary>
		public void UpdateContents(K_DETAIL_SETTING setting){
				switch(setting){
					case K_DETAIL_SETTING.N_UP:
						if (_N_upDlg != null) {
							_N_upDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.ZOOM:
						if (_ZoomDlg != null) {
							_ZoomDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.ORIENTATION:
						if(_OrientationDlg != null) {
							_OrientationDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.DOCUMENT_STYLE:
						if (_DocumentStyleDlg != null) {
							_DocumentStyleDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.COPIES:
						if (_CopiesDlg != null) {
							_CopiesDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.COLOR_MODE:
						if (_ColorModeDlg != null) {
							_ColorModeDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.PAPER_SIZE:
						if (_PaperSizeDlg != null) {
							_PaperSizeDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.PAPER_SELECTION:
						if (_PaperSelectionDlg != null) {
							_PaperSelectionDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.OUTPUT:
						if (_OutputDlg != null) {
							_OutputDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.BINDING_EDGE:
						if (_BindingEdgeDlg != null) {
							_BindingEdgeDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.MARGIN_SHIFT:
						if (_MarginShiftDlg != null) {
							_MarginShiftDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.PUNCH:
						if (_PunchDlg != null) {
							_PunchDlg.UpdateContents();
						}
						if (_PunchHoleDlg != null) {
							_PunchHoleDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.STAPLE:
						if (_StapleDlg != null) {
							_StapleDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.PRINT_MODE:
						if (_PrintModeDlg != null) {
							_PrintModeDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.IMAGE_TYPE:
						if (_ImageTypeDlg != null) {
							_ImageTypeDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.RETENTION:
						if (_RetentionDlg != null) {
							_RetentionDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.USER_AUTHENTICATION:
					case K_DETAIL_SETTING.USER_NUMBER:
						if (_UserAuthDlg != null) {
							_UserAuthDlg.UpdateContents();
						}
						break;
					case K_DETAIL_SETTING.WATERMARKS:
						if (_WatermarksDlg != null) {
							_WatermarksDlg.UpdateContents();
						}
						break;
				}
			Button Btn = GetButton(setting);
			if (Btn != null) {
				//設定ボタンの更新
				HideButton(setting, ref Btn);
			}
		}
		//--- 設定ボタン取得
		private Button GetButton(K_DETAIL_SETTING setting) {
			// Linear search of m_btnSettings by Tag; returns null when the setting has no button
			// on the current tab, as with a blank or a setting of another tab.
			for (int i = 0; i < m_btnSettings.Count; i++) {
				Button Btn = (Button)m_btnSettings[i];
				if (setting == (K_DETAIL_SETTING)Btn.Tag) {
					return Btn;
				}
			}
			return null;
		}

        public UserControl GetWatermarksDlg()
        {
            return _WatermarksDlg;
        }

        /// <summary>
        /// 設定画面の値保持
        /// </summary>
        /// <param name="bShowMes">不正な値の場合にメッセージを表示するか</param>
        /// <returns>正常な値かどうか</returns>
        public bool CheckUIValue(bool bShowMes)
        {
            // Validates m_StoreSetting, the setting being edited, never a dialog merely previewed
            // by hovering.
            return m_cSettings.CheckUIValue(m_StoreSetting, bShowMes);
        }

        public bool CheckUIValue()
        {
            // This overload shows a message on invalid values; the Back and focus handlers use it.
            return CheckUIValue(true);
        }
	}
}
