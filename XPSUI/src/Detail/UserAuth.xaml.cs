/*
 * A WPF user control that edits the user-authentication part of the printer settings: a login name
 * text box built in code, plus password boxes for the login password and the account number. Each
 * item has a toggle button and a check box driven by the same flag. Each edit reads the settings,
 * changes one field and writes them back with SetPrinterSettings(cPrnDrv, false). Flag changes
 * also re-run ShowControl and refresh the summary captions. ShowControl collapses panels according
 * to the combination of the three flags.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace XPSUI.Detail
{
	/// <summary>
	/// Interaction logic for UserAuth.xaml
	/// </summary>
	public partial class UserAuth : System.Windows.Controls.UserControl
	{
		private CSettings m_cSettings;

		private MainProp m_cMainProp;

		private CUtility m_cUtl;

		private TextBoxEx m_edLogName;

		/// <summary>
		/// Keeps the width copy in UserControl_Loaded to its first run; WPF can raise Loaded again
		/// when the control is put back into the visual tree.
		/// </summary>
		private bool m_bFirstLoaded;

		/// <summary>
		/// Constructor
		/// </summary>
		public UserAuth(MainProp cMainProp)
		{
			InitializeComponent();
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(XPSUI.K_CLASS.CSettings);
			m_cUtl = (CUtility)cMainProp.GetClass(XPSUI.K_CLASS.CUtility);
			Resources = m_cUtl.GetResource();
			InitControl();
		}

		/// <summary>
		/// Sets up the controls
		/// </summary>
		private void InitControl()
		{
			InitCtlValue();
			InitCtlLang();
			// InitCtlValue has to run before UpdateContents, because UpdateControl writes
			// m_edLogName.Text and the box does not exist until InitCtlValue creates it.
			UpdateContents();
		}

		private void InitCtlValue()
		{
			m_edLogName = new TextBoxEx();
			m_edLogName.Padding = new Thickness(2, 2, 2, 2);
			// The handler is attached before UpdateControl assigns the stored name. That first
			// assignment therefore reaches LogName_TextChanged, which finds the text equal to the
			// stored value and writes nothing.
			m_edLogName.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.LogName_TextChanged);
			m_edLogName.MaxLength = 255;
			m_edLogName.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
			m_edLogName.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(this.edPreviewKeyDown);
			// With no context menu, and with Ctrl+V stopped in edPreviewKeyDown, the box offers
			// neither menu paste nor the Ctrl+V shortcut.
			m_edLogName.ContextMenu = null;
			gridEdLogName.Children.Add(m_edLogName);
		}


		/// <summary>
		/// Blocks the Ctrl+V shortcut
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void edPreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			// Asks m_cUtl.GetKeyStatus about V and both Ctrl keys; when V and either Ctrl report
			// pressed, marking the event handled keeps the key from the text box.
			if (m_cUtl.GetKeyStatus(Key.V))
			{
				if (m_cUtl.GetKeyStatus(Key.LeftCtrl) || m_cUtl.GetKeyStatus(Key.RightCtrl))
				{
					e.Handled = true;
				}
			}
		}

		private void InitCtlLang()
		{
			chkLogName.Content = m_cUtl.GetString("BTN_UA_LOGNAME");
			chkPass.Content = m_cUtl.GetString("BTN_UA_PASS");
			chkACNum.Content = m_cUtl.GetString("BTN_UA_ACNUM");
		}

		public void UpdateContents()
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

			UpdateControl(cPrnDrv);
			ShowControl(cPrnDrv);
		}

		private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
		{
			// Each flag is copied to both its toggle button and its check box, and the texts are
			// filled in whether or not their panels end up visible.
			btnLogName.IsChecked = cPrnDrv.UserAuth.bLoginName;
			chkLogName.IsChecked = cPrnDrv.UserAuth.bLoginName;
			m_edLogName.Text = cPrnDrv.UserAuth.strLoginName;

			btnPass.IsChecked = cPrnDrv.UserAuth.bLoginPassword;
			chkPass.IsChecked = cPrnDrv.UserAuth.bLoginPassword;
			pwdPass.Password = cPrnDrv.UserAuth.strLoginPassword;

			btnACNum.IsChecked = cPrnDrv.UserAuth.bAccountNum;
			chkACNum.IsChecked = cPrnDrv.UserAuth.bAccountNum;
			pwdACNum.Password = cPrnDrv.UserAuth.strAccountNum;
		}

		private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
		{
			// Everything is shown first and then hidden by rule. With the login name on, the
			// account number area is hidden, and the password box too unless the password flag is
			// on. With login name and account number both off, the name box, password area and
			// account box are hidden. With login name off and account number on, all of
			// gridUserAuth is hidden.
			gridUserAuth.Visibility = System.Windows.Visibility.Visible;
			gridACNum.Visibility = System.Windows.Visibility.Visible;
			gridPass.Visibility = System.Windows.Visibility.Visible;
			gridEdLogName.Visibility = System.Windows.Visibility.Visible;
			pwdPass.Visibility = System.Windows.Visibility.Visible;
			pwdACNum.Visibility = System.Windows.Visibility.Visible;

			if (cPrnDrv.UserAuth.bLoginName == true)
			{
				gridACNum.Visibility = System.Windows.Visibility.Collapsed;

				if (cPrnDrv.UserAuth.bLoginPassword == false)
					pwdPass.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				if (cPrnDrv.UserAuth.bAccountNum == false)
				{
					pwdACNum.Visibility = System.Windows.Visibility.Collapsed;
					gridEdLogName.Visibility = System.Windows.Visibility.Collapsed;
					gridPass.Visibility = System.Windows.Visibility.Collapsed;
				}
				else
				{
					gridUserAuth.Visibility = System.Windows.Visibility.Collapsed;
				}
			}
		}

		private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (m_bFirstLoaded == false)
			{
				// ActualWidth is zero until layout has run, so the copy waits for Loaded; it gives
				// btnACNum at least the rendered width of btnLogName.
				double width = btnLogName.ActualWidth;
				btnACNum.MinWidth = width;
				m_bFirstLoaded = true;
			}
		}

		#region Login name

		private void LogName_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkLogName, true);
		}

		private void LogName_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkLogName, false);
		}

		private void LogName_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			// Saves only when the text really differs, so assigning the stored name from
			// UpdateControl writes nothing.
			if (cPrnDrv.UserAuth.strLoginName != m_edLogName.Text)
			{
				cPrnDrv.UserAuth.strLoginName = m_edLogName.Text;
				m_cSettings.SetPrinterSettings(cPrnDrv, false);
				m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.USER_AUTHENTICATION, cPrnDrv);
			}
		}
		#endregion Login name

		#region Login password

		private void Pass_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkPass, true);
		}

		private void Pass_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkPass, false);
		}

		#endregion Login password


		#region Account number

		private void ACNum_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkACNum, true);
		}

		private void ACNum_Unchecked(object sender, System.Windows.RoutedEventArgs e)
		{
			CheckControl(chkACNum, false);
		}

		#endregion Account number

		/// <summary>
		/// Each Checked/Unchecked handler passes its own check box, and the box's name chooses
		/// which flag to set; an unlisted name changes no flag but still saves and refreshes.
		/// ShowControl gets the updated copy, so visibility follows the new flag at once. Both the
		/// authentication and the user number captions are then refreshed.
		/// </summary>
		private void CheckControl(System.Windows.Controls.CheckBox ctl, bool bCheck)
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			// Sets the check box to bCheck so it matches whichever control raised the event.
			ctl.IsChecked = bCheck;

			switch (ctl.Name)
			{
				case "chkLogName":
					cPrnDrv.UserAuth.bLoginName = bCheck;
					break;
				case "chkPass":
					cPrnDrv.UserAuth.bLoginPassword = bCheck;
					break;
				case "chkACNum":
					cPrnDrv.UserAuth.bAccountNum = bCheck;
					break;
			}
			m_cSettings.SetPrinterSettings(cPrnDrv, false);
			ShowControl(cPrnDrv);

			// Refreshes the captions of the settings buttons
			m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.USER_AUTHENTICATION, cPrnDrv);
			m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.USER_NUMBER, cPrnDrv);
		}

		/// <summary>
		/// Rejects the whole input if any character is not a digit; for example "12a" is blocked
		/// entirely, not trimmed to "12".
		/// </summary>
		private void pwd_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
		{
			foreach (char c in e.Text.ToCharArray())
			{
				if (Char.IsDigit(c) == false)
				{
					e.Handled = true;
					break;
				}
			}
		}

		private void pwd_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			// The two password boxes share this handler and are told apart by name; each saves
			// only on a real change, and neither refreshes a caption.
			System.Windows.Controls.PasswordBox pwd = (System.Windows.Controls.PasswordBox)e.OriginalSource;
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			if (pwd.Name == "pwdPass")
			{
				if (cPrnDrv.UserAuth.strLoginPassword != pwd.Password)
				{
					cPrnDrv.UserAuth.strLoginPassword = pwd.Password;
					m_cSettings.SetPrinterSettings(cPrnDrv, false);
				}
			}
			else if (pwd.Name == "pwdACNum")
			{
				if (cPrnDrv.UserAuth.strAccountNum != pwd.Password)
				{
					cPrnDrv.UserAuth.strAccountNum = pwd.Password;
					m_cSettings.SetPrinterSettings(cPrnDrv, false);
				}
			}

		}
	}
}
