/*
 * A WPF user control that shows the printer settings' binding edge as three radio buttons (left,
 * right, top) and lets the user change it. The constructor sets localized captions, then
 * UpdateContents reads the settings held by CSettings, checks the button matching the stored edge
 * and hides buttons the document style rules out. When the user picks a different edge,
 * Button_Checked writes it back and asks MainProp to refresh the preview image, the other panels
 * and the summary caption.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
	/// <summary>
	/// BindingEdge.xaml の相互作用ロジック
	/// </summary>
	public partial class BindingEdge : System.Windows.Controls.UserControl
	{
		private CSettings m_cSettings;

		private MainProp m_cMainProp;

		private CUtility m_cUtl;

		private string[] m_strBindingBtn;

		private PV_BINEDGE[] m_pvBindingList;


		public BindingEdge(MainProp cMainProp)
		{
			InitializeComponent();
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(XPSUI.K_CLASS.CSettings);
			m_cUtl = (CUtility)cMainProp.GetClass(XPSUI.K_CLASS.CUtility);
			Resources = m_cUtl.GetResource();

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
			// Parallel arrays: index i of the name list maps to index i of the value list, so
			// "btnRight" gives binedge_right; reordering one without the other breaks the mapping.
			m_strBindingBtn = new string[] {"btnLeft", "btnRight", "btnTop"};
			m_pvBindingList = new PV_BINEDGE[] { PV_BINEDGE.binedge_left, PV_BINEDGE.binedge_right, PV_BINEDGE.binedge_top};
		}

		private void InitCtlLang()
		{
			btnTop.Content = m_cUtl.GetString("BTN_BINEDGE_TOP");
			btnLeft.Content = m_cUtl.GetString("BTN_BINEDGE_LEFT");
			btnRight.Content = m_cUtl.GetString("BTN_BINEDGE_RIGHT");
		}

		public void UpdateContents()
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

			UpdateControl(cPrnDrv);
			ShowControl(cPrnDrv);
		}

		private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
		{
			UpdateBindingEdgeControl(cPrnDrv);
		}

		private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
		{
			ShowBindingEdgeControl(cPrnDrv);
		}

		/// <summary>
		/// Looks up the checked button's name in m_strBindingBtn and takes the value at the same
		/// index; a name not in the list leaves the edge as it was. Nothing is saved or refreshed
		/// unless the value differs, so a check set from code for the edge already stored ends
		/// here.
		/// </summary>
		private void Button_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.RadioButton btn = (System.Windows.Controls.RadioButton)e.Source;
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			PV_BINEDGE pvOldValue = cPrnDrv.nBindingEdge;

			for (int i = 0; i < m_strBindingBtn.Length; i++)
			{
				if (btn.Name == m_strBindingBtn[i])
				{
					cPrnDrv.nBindingEdge = m_pvBindingList[i];
					break;
				}
			}

			if (cPrnDrv.nBindingEdge != pvOldValue)
			{
				m_cSettings.SetPrinterSettings(cPrnDrv);
				m_cMainProp.UpdateMimicImage();
				m_cMainProp.UpdateContents(this);
				m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.BINDING_EDGE, cPrnDrv);
			}
		}

		private void ShowBindingEdgeControl(_SC_PRN_DRIVER cPrnDrv)
		{
			// All three are made visible first so a collapse from an earlier document style is
			// undone. The switch then hides what does not apply: 2sided_b hides top, 2sided_t
			// hides left and right, and 1sided or any pamphlet style leaves all three shown.
			btnTop.Visibility = System.Windows.Visibility.Visible;
			btnLeft.Visibility = System.Windows.Visibility.Visible;
			btnRight.Visibility = System.Windows.Visibility.Visible;
			switch (cPrnDrv.nDocStyle)
			{
				case PV_DUPLEX.duplex_1sided:
					btnLeft.Visibility = System.Windows.Visibility.Visible;
					btnRight.Visibility = System.Windows.Visibility.Visible;
					break;
				case PV_DUPLEX.duplex_2sided_b:
					btnTop.Visibility = System.Windows.Visibility.Collapsed;
					break;
				case PV_DUPLEX.duplex_2sided_t:
					btnLeft.Visibility = System.Windows.Visibility.Collapsed;
					btnRight.Visibility = System.Windows.Visibility.Collapsed;
					break;
			}
		}

		/// <summary>
		/// Checks only the button for the stored edge, and only when it reports false. The caption
		/// refresh runs only when a button was changed here. The Checked event this raises reaches
		/// Button_Checked, which finds the value already stored.
		/// </summary>
		private void UpdateBindingEdgeControl(_SC_PRN_DRIVER cPrnDrv)
		{
			bool bModify = false;
			if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_left)
			{
				bool? bBtCheck = btnLeft.IsChecked;
				if(bBtCheck == false && bBtCheck != null)
				{
					btnLeft.IsChecked = true;
					bModify = true;
				}
			}
			else if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_right)
			{
				bool? bBtCheck = btnRight.IsChecked;
				if (bBtCheck == false && bBtCheck != null)
				{
					btnRight.IsChecked = true;
					bModify = true;
				}
			}
			else if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_top)
			{
				bool? bBtCheck = btnTop.IsChecked;
				if (bBtCheck == false && bBtCheck != null)
				{
					btnTop.IsChecked = true;
					bModify = true;
				}
			}

			if (bModify == true)
			{
				m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.BINDING_EDGE, cPrnDrv);
			}
		}
	}
}
