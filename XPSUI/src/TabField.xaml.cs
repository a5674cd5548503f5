/*
 * Builds and drives the column of top-level tab buttons, one per entry of CSettings.GetTabList.
 * Focus on a tab button makes its tab current in CSettings, recolours the buttons and shows only
 * that tab's settings field through MainProp, while hovering shows another tab's field until the
 * mouse leaves. The buttons are created in MakeSettingsButton before InitCtlLang labels them, and
 * the first Loaded event focuses the tab stored in the settings. Tab and arrow keys are
 * intercepted so focus moves between this column and the rest of the window as the handlers
 * decide.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using XPSUI.Detail;

namespace XPSUI
{
	/// <summary>
	/// TabField.xaml の相互作用ロジック
	/// </summary>
	public partial class TabField : UserControl
	{
		MainProp m_cMainProp;
		CSettings m_cSettings;
		CKeyBord m_cKeybord;
		CUtility m_cUtl;

		/// <summary>
		/// Fixed at seven slots; entries line up by index with GetTabList, whose order both
		/// MakeSettingsButton and InitCtlLang rely on. m_btnSelected is the button of the current
		/// tab, used to restore focus.
		/// </summary>
		Button[] m_buttons;
		int m_btnNum;
		Button m_btnSelected;
		/// <summary>
		/// Lets the initial focus in UserControl_Loaded happen once, since Loaded can fire again.
		/// </summary>
		bool m_bFirstLoaded = false;

		public TabField(MainProp cMainProp)
		{
			InitializeComponent();
			//			
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
			m_cKeybord = (CKeyBord)cMainProp.GetClass(K_CLASS.CKeyBord);
			m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
			this.Resources = m_cUtl.GetResource();
			InitControl();
		}


		/// <summary>
		/// 初期化
		/// </summary>
		private void InitControl()
		{
			// MakeSettingsButton must run before InitCtlLang, which sets content on the buttons it
			// creates.
			m_buttons = new Button[7];
			MakeSettingsButton();
			InitCtlValue();
			InitCtlLang();
		}
		private void InitCtlValue()
		{
		}
		private void InitCtlLang()
		{
			K_TAB[] arrTabList = m_cSettings.GetTabList();		// 実装しないボタンを省いたリスト
			for (int i = 0; i < arrTabList.Length; i++) {
				String szBtnText = null;
				switch (arrTabList[i]) {
					case K_TAB.JOBHANDLING:
						szBtnText = m_cUtl.GetString("TAB_JOBHANDLING");
						break;
					case K_TAB.FINISHINGS:
						szBtnText = m_cUtl.GetString("TAB_FINISHING");
						break;
					case K_TAB.HOME:
						szBtnText = m_cUtl.GetString("TAB_HOME");
						break;
					case K_TAB.PAPER:
						szBtnText = m_cUtl.GetString("TAB_PAPER");
						break;
					case K_TAB.IMAGEQUALITY:
						szBtnText = m_cUtl.GetString("TAB_IMAGEQUALITY");
						break;
					case K_TAB.WATERMARKS:
						szBtnText = m_cUtl.GetString("TAB_WM");
						break;
					default:
						// Tab kinds without a label are hidden.
						m_buttons[i].Visibility = Visibility.Hidden;
						break;
				}
				if (szBtnText != null && m_buttons[i] != null) {
					TextBlock textBlock = new TextBlock();
					textBlock.Text = szBtnText;
					textBlock.TextWrapping = TextWrapping.Wrap;
					m_buttons[i].Content = textBlock;
				}
			}
		}
		/// <summary>
		/// Tab (7まで 以上だと文字が開く)
		/// </summary>
		public void MakeSettingsButton()
		{
			K_TAB[] arrTabList = m_cSettings.GetTabList();		// 実装しないボタンを省いたリスト
			m_btnNum = arrTabList.Length;

			// 行数
			int n = m_btnNum;
			// At least six rows of equal share: three tabs still use one sixth of the height each.
			if (n < 6) {
				n = 6;
			}
			for (int i = 0; i < n; i++) {
				RowDefinition rd = new RowDefinition();
				TabButtons.RowDefinitions.Add(rd);
			}

			//ボタン作成
			Thickness buttonMargin = new Thickness(4,4,4,4);
			int nRow = 0;
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			for (int i = 0; i < m_btnNum; i++) {
				m_buttons[i] = new Button();
				m_buttons[i].Margin = buttonMargin;
				m_buttons[i].Style = (Style)this.Resources["ButtonStyleTab"];
				// Tag holds the K_TAB value as an int; the handlers cast it back.
				m_buttons[i].Tag = (int)arrTabList[i];
				m_buttons[i].MinWidth = 200;
				
				// visible/collapse
				if (m_cSettings.HideButton(arrTabList[i], pd) == false) {
					m_buttons[i].Visibility = Visibility.Visible;
					Grid.SetRow(m_buttons[i], nRow);		 // 追加
					nRow++;
				} else {
					m_buttons[i].Visibility = Visibility.Hidden;
				}

				////イベント定義
				m_buttons[i].PreviewKeyDown += TabField_PreviewKeyDown;
				m_buttons[i].GotFocus += Button_GotFocus;
				m_buttons[i].MouseEnter += Button_MouseEnter;
				m_buttons[i].MouseLeave += Button_MouseLeave;

				TabButtons.Children.Add(m_buttons[i]);
			}
			return;
		}

		///画面の表示初期化イベント
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (!m_bFirstLoaded) {
				// GetTabBtnNumber maps the stored tab to its index in m_buttons; focusing that
				// button raises Button_GotFocus, which makes the tab current.
				int nCurrentTab = m_cSettings.GetTabBtnNumber(m_cSettings.GetTab());
				//初回起動時であれば、Configureの設定値をTabボタンに反映
				m_btnSelected = m_buttons[nCurrentTab];

				//初回起動時のフォーカスをセット
				m_btnSelected.Focus();
				m_bFirstLoaded = true;
			}
		}

		private void Button_GotFocus(object sender, RoutedEventArgs e)
		{
			// Focus is the selection: storing the tab first lets ButtonSetFocus_ButtonColorChange
			// show the new tab's field.
			m_cSettings.SetTab((K_TAB)((Button)(e.Source)).Tag);
			ButtonSetFocus_ButtonColorChange((Button)(e.Source));
			m_cKeybord.SetFirstKeybordFocus(m_cKeybord.GetSettingsFieldKeybordFocus(true));
		}
		///フォーカス獲得
		private void UserControl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Keyboard entry into the column is redirected to the selected tab button.
			if (this.IsKeyboardFocusWithin == true) {
				if (m_cUtl.GetTabStatus() || m_cUtl.GetKeyStatus(Key.Up) || m_cUtl.GetKeyStatus(Key.Down) || m_cUtl.GetKeyStatus(Key.Left) || m_cUtl.GetKeyStatus(Key.Right)) {
					//フォーカスを再設定
					m_btnSelected.Focus();
				}
			}
		}
		///タブで移動
		private void TabField_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Plain Tab goes to the user settings button; Shift+Tab goes to the settings field's
			// focus target, or through MainProp.callOnTabKeyMoved when there is none. Arrow keys
			// are swallowed.
			if (m_cUtl.GetTabStatus()) {
				e.Handled = true;

				if (m_cUtl.GetShiftStatus()) {
					// F#とUserSettingから
					System.Windows.Controls.Control fc = m_cKeybord.GetSettingsFieldKeybordFocus(false);
					if (fc != null) {
						fc.Focus();
					} else {
						m_cMainProp.callOnTabKeyMoved();
					}
				} else {
					m_cMainProp.btnUserSettings.Focus();
				}
				return;
			}
			//矢印キー無視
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
		/// Button_MouseEnter
		/// </summary>
		private void Button_MouseEnter(object sender, MouseEventArgs e)
		{
			Button btnSender = (Button)e.Source;
			// The current tab's field is hidden before the hovered one is shown, so only one is
			// visible.
			m_cMainProp.ShowSettingsField(m_cSettings.GetTab(), false);
			if (btnSender.Tag == null) {
				return;
			}
			m_cMainProp.ShowSettingsField((K_TAB)(btnSender.Tag), true);
		}

		/// <summary>
		///Button_MouseLeave
		/// </summary>
		private void Button_MouseLeave(object sender, MouseEventArgs e)
		{
			// Hiding every tab's field and then showing the current one restores the state from
			// before the hover.
			for (int i = 0; i < m_btnNum; i++) {
				m_cMainProp.ShowSettingsField((K_TAB)(m_buttons[i].Tag), false);
			}
			m_cMainProp.ShowSettingsField(m_cSettings.GetTab(), true);
		}

		/// <summary>
		/// フォーカスを移動
		/// </summary>
		private void ButtonSetFocus_ButtonColorChange(Control ctl)
		{
			// Every button gets kTabON and the selected one kTabOFF; m_btnSelected is updated for
			// later focus restoration.
			for (int i = 0; i < m_btnNum; i++) {
				m_cUtl.setButtonStyleColor(this, m_buttons[i], K_BUTTON_COLOR.kTabON);
				m_cMainProp.ShowSettingsField((K_TAB)(m_buttons[i].Tag), false);
			}
			m_cUtl.setButtonStyleColor(this, ctl, K_BUTTON_COLOR.kTabOFF);
			m_btnSelected = (Button)(ctl);
			m_cMainProp.ShowSettingsField(m_cSettings.GetTab(), true);
		}
		///フォーカスを移動
		public Control GetTabFirstButton()
		{
			// Returns slot 0 even if that tab's button is hidden.
			return m_buttons[0];
		}
	}
}
