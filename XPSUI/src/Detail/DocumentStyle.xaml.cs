using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
	/// <summary>
	/// DocumentStyle.xaml の相互作用ロジック
	/// </summary>
	public partial class DocumentStyle : System.Windows.Controls.UserControl
	{
		private CSettings m_cSettings;

		private MainProp m_cMainProp;

		private CUtility m_cUtl;

		private string[] m_strDocStyleBtn;

		private PV_DUPLEX[] m_pvDocStyleList;


		public DocumentStyle(MainProp cMainProp)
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
			// The two arrays are matched by index, as in BindingEdge. Keep them the same length and
			// order.
			m_strDocStyleBtn = new string[] { "btn1Sided", "btn2SidedB", "btn2SidedT", "btnPamphTiled", "btnPamph2up", "btnPamphTiledG", "btnPamph2upG" };
			m_pvDocStyleList = new PV_DUPLEX[] { PV_DUPLEX.duplex_1sided, PV_DUPLEX.duplex_2sided_b, PV_DUPLEX.duplex_2sided_t,
				PV_DUPLEX.duplex_pamph_tiled, PV_DUPLEX.duplex_pamph_2up, PV_DUPLEX.duplex_pamph_tiled_g, PV_DUPLEX.duplex_pamph_2up_g };
		}

		private void InitCtlLang()
		{
			// The captions are the strings that the settings button shows for the same styles.
			for (int i = 0; i < m_strDocStyleBtn.Length; i++)
			{
				GetButton(i).Content = m_cUtl.GetContentsString(K_DETAIL_SETTING.DOCUMENT_STYLE, (int)m_pvDocStyleList[i]);
			}
		}

		public void UpdateContents()
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

			UpdateControl(cPrnDrv);
			ShowControl(cPrnDrv);
		}

		/// <summary>
		/// Checks the button of the stored style; the Checked handler that this raises saves
		/// nothing because the value is unchanged.
		/// </summary>
		private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
		{
			for (int i = 0; i < m_pvDocStyleList.Length; i++)
			{
				if (cPrnDrv.nDocStyle == m_pvDocStyleList[i])
				{
					GetButton(i).IsChecked = true;
					break;
				}
			}
		}

		/// <summary>
		/// Only the styles that the limitation allows with the current settings are shown.
		/// </summary>
		private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
		{
			for (int i = 0; i < m_pvDocStyleList.Length; i++)
			{
				if (m_cSettings.PossibleCheck(K_DETAIL_SETTING.DOCUMENT_STYLE, (int)m_pvDocStyleList[i], cPrnDrv))
				{
					GetButton(i).Visibility = System.Windows.Visibility.Visible;
				}
				else
				{
					GetButton(i).Visibility = System.Windows.Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		/// Saves a changed style after UpdateCombination has moved the binding edge to fit it,
		/// then redraws the preview image and refreshes the other panels and the buttons.
		/// </summary>
		private void Button_Checked(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Windows.Controls.RadioButton btn = (System.Windows.Controls.RadioButton)e.Source;
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			PV_DUPLEX pvOldValue = cPrnDrv.nDocStyle;

			for (int i = 0; i < m_strDocStyleBtn.Length; i++)
			{
				if (btn.Name == m_strDocStyleBtn[i])
				{
					cPrnDrv.nDocStyle = m_pvDocStyleList[i];
					break;
				}
			}

			if (cPrnDrv.nDocStyle != pvOldValue)
			{
				m_cSettings.UpdateCombination(K_DETAIL_SETTING.DOCUMENT_STYLE, ref cPrnDrv, m_cMainProp._SettingsField);
				m_cSettings.SetPrinterSettings(cPrnDrv);
				m_cMainProp.UpdateMimicImage();
				m_cMainProp.UpdateContents(this);
				m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.DOCUMENT_STYLE, cPrnDrv);
			}
		}

		private RadioButton GetButton(int nIndex)
		{
			return (RadioButton)FindName(m_strDocStyleBtn[nIndex]);
		}
	}
}
