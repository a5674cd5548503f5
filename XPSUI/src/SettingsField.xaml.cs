using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI
{
	/// <summary>
	/// SettingsField.xaml の相互作用ロジック
	/// </summary>
	public partial class SettingsField : UserControl
	{
		MainProp m_cMainProp;
		CSettings m_cSettings;
		CUtility m_cUtl;

		/// <summary>
		/// One grid per tab, indexed by the tab button number; MainProp.ShowSettingsField shows
		/// and collapses them.
		/// </summary>
		public Grid[] m_Grid;

		/// <summary>
		/// Item i is the Button[] of the tab with button number i, empty where that tab has no
		/// button. Null until ButtonMake has run.
		/// </summary>
		public ArrayList m_SettingsFieldButtons;

		public SettingsField(MainProp cMainProp)
		{
			InitializeComponent();
			//
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
			m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
			this.Resources = m_cUtl.GetResource();
		}

		/// <summary>
		/// 各タブの設定項目ボタンを作成
		/// </summary>
		public void ButtonMake()
		{
			K_TAB[] arrTabList = m_cSettings.GetTabList();
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			SettingsFieldConText cConText = new SettingsFieldConText(this);
			int nCurrentTab = m_cSettings.GetTabBtnNumber(m_cSettings.GetTab());
			Thickness buttonMargin = new Thickness(4, 4, 4, 4);

			m_Grid = new Grid[arrTabList.Length];
			m_SettingsFieldButtons = new ArrayList();

			// The position in the tab list is the tab button number.
			for (int i = 0; i < arrTabList.Length; i++) {
				ArrayList arrSettingsFieldBtn = m_cSettings.GetCollection(i);
				ArrayList arrButtons = new ArrayList();
				m_Grid[i] = new Grid();

				// Blank entries take no row, and at least five rows are kept, as in DetailBase.
				int n = 0;
				for (int j = 0; j < arrSettingsFieldBtn.Count; j++) {
					if ((K_DETAIL_SETTING)(arrSettingsFieldBtn[j]) != K_DETAIL_SETTING.SETTING_BLANK) {
						n++;
					}
				}
				for (int j = 0; j < Math.Max(n, 5); j++) {
					m_Grid[i].RowDefinitions.Add(new RowDefinition());
				}

				for (int j = 0; j < arrSettingsFieldBtn.Count; j++) {
					K_DETAIL_SETTING setting = (K_DETAIL_SETTING)(arrSettingsFieldBtn[j]);
					if (setting == K_DETAIL_SETTING.SETTING_BLANK) {
						continue;
					}
					// The watermarks page has no detail page of its own, so it stands in the
					// grid itself in place of a button.
					if (setting == K_DETAIL_SETTING.WATERMARKS) {
						UserControl dlgWatermarks = m_cMainProp.GetWatermarksDlg();
						Grid.SetRowSpan(dlgWatermarks, m_Grid[i].RowDefinitions.Count);
						m_Grid[i].Children.Add(dlgWatermarks);
						continue;
					}
					Button newButton = new Button();
					newButton.Margin = buttonMargin;
					newButton.Style = (Style)this.Resources["ButtonStyleTab"];
					// Element 0 is the tab button number and element 1 the setting; MainProp and
					// DetailBase read both.
					newButton.Tag = new int[] { i, (int)setting };
					newButton.MinWidth = 200;
					newButton.Content = MakeButtonContents(setting, pd);
					newButton.ContextMenu = cConText.GetContextMenu(setting);
					newButton.Click += new RoutedEventHandler(SettingsButton_Click);

					Grid.SetRow(newButton, arrButtons.Count);
					m_Grid[i].Children.Add(newButton);
					arrButtons.Add(newButton);
				}
				m_SettingsFieldButtons.Add((Button[])arrButtons.ToArray(typeof(Button)));

				// The other tabs start Hidden, not Collapsed, so the first layout sizes them; the
				// watermarks page takes its campus size from that layout when it is loaded.
				m_Grid[i].Visibility = (i == nCurrentTab) ? Visibility.Visible : Visibility.Hidden;
				SettingsButtons.Children.Add(m_Grid[i]);
			}
			HideButton();
		}

		/// <summary>
		/// ボタンの中身（1行目：項目名、2行目：現在の値）
		/// </summary>
		private Grid MakeButtonContents(K_DETAIL_SETTING setting, _SC_PRN_DRIVER pd)
		{
			Grid grButtonBackground = new Grid();
			for (int RowCount = 0; RowCount < 2; RowCount++) {
				RowDefinition rowdef = new RowDefinition();
				rowdef.Height = new GridLength(0.5, GridUnitType.Star);
				grButtonBackground.RowDefinitions.Add(rowdef);
			}

			TextBlock strButtonCaption = new TextBlock();
			strButtonCaption.Text = m_cUtl.GetButtonString(setting);
			strButtonCaption.TextAlignment = TextAlignment.Center;
			strButtonCaption.VerticalAlignment = VerticalAlignment.Center;
			strButtonCaption.TextWrapping = TextWrapping.Wrap;
			strButtonCaption.Padding = new Thickness(8, 4, 8, 4);
			Grid.SetRow(strButtonCaption, 0);
			grButtonBackground.Children.Add(strButtonCaption);

			TextBlock txtValue = new TextBlock();
			txtValue.Text = m_cUtl.GetSettingString(setting, pd);
			txtValue.TextAlignment = TextAlignment.Center;
			txtValue.TextDecorations = TextDecorations.Underline;
			txtValue.VerticalAlignment = VerticalAlignment.Center;
			txtValue.FontSize = 12;
			Grid.SetRow(txtValue, 1);
			grButtonBackground.Children.Add(txtValue);

			return grButtonBackground;
		}

		/// <summary>
		/// Opens the detail page of the button's setting. DetailBase raises this event too, to go
		/// back to a setting.
		/// </summary>
		private void SettingsButton_Click(object sender, RoutedEventArgs e)
		{
			m_cMainProp.HideTabAndSettings((Button)sender, 0);
		}

		/// <summary>
		/// 指定項目のボタンの値を更新（ButtonMake の前は何もしない）
		/// </summary>
		public void UpdateButtonString(K_DETAIL_SETTING setting, _SC_PRN_DRIVER cPrnDrv)
		{
			if (m_SettingsFieldButtons == null) {
				return;
			}
			foreach (Button[] arrButtons in m_SettingsFieldButtons) {
				foreach (Button btn in arrButtons) {
					if (((int[])btn.Tag)[1] == (int)setting) {
						TextBlock txtValue = (TextBlock)((Grid)btn.Content).Children[1];
						txtValue.Text = m_cUtl.GetSettingString(setting, cPrnDrv);
					}
				}
			}
		}

		/// <summary>
		/// A sub-setting renews the button of the setting it belongs to.
		/// </summary>
		public void UpdateButtonString(K_DETAIL_SETTING_SUB setting, _SC_PRN_DRIVER cPrnDrv)
		{
			switch (setting) {
				case K_DETAIL_SETTING_SUB.N_UP_BORDER:
				case K_DETAIL_SETTING_SUB.N_UP_ORDER:
					UpdateButtonString(K_DETAIL_SETTING.N_UP, cPrnDrv);
					break;
				case K_DETAIL_SETTING_SUB.COLLATE:
					UpdateButtonString(K_DETAIL_SETTING.COPIES, cPrnDrv);
					break;
				case K_DETAIL_SETTING_SUB.DOC_FILING:
					UpdateButtonString(K_DETAIL_SETTING.RETENTION, cPrnDrv);
					break;
				case K_DETAIL_SETTING_SUB.PUNCH_HOLE:
					UpdateButtonString(K_DETAIL_SETTING.PUNCH, cPrnDrv);
					break;
			}
		}

		/// <summary>
		/// 全ボタンの値を更新
		/// </summary>
		public void UpdateButtonString(_SC_PRN_DRIVER cPrnDrv)
		{
			for (int i = 0; i < (int)K_DETAIL_SETTING.SETTING_LAST; i++) {
				UpdateButtonString((K_DETAIL_SETTING)i, cPrnDrv);
			}
		}

		/// <summary>
		/// 設定項目ボタン表示
		/// </summary>
		public void HideButton()
		{
			if (m_SettingsFieldButtons == null) {
				return;
			}
			_SC_PRN_DRIVER pd = m_cSettings.GetPrinterSettings();
			foreach (Button[] arrButtons in m_SettingsFieldButtons) {
				foreach (Button btn in arrButtons) {
					if (m_cSettings.HideButton((K_DETAIL_SETTING)((int[])btn.Tag)[1], pd) == true) {
						btn.Visibility = Visibility.Hidden;
					} else {
						btn.Visibility = Visibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// K_CLASS.MainProp gives the main page; the other kinds answer as MainProp.GetClass does.
		/// </summary>
		public Object GetClass(K_CLASS cls)
		{
			if (cls == K_CLASS.MainProp) {
				return m_cMainProp;
			}
			return m_cMainProp.GetClass(cls);
		}
	}
}
