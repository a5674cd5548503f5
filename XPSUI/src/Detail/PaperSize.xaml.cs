using System;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
	public partial class PaperSize : UserControl
	{
		CSettings m_cSettings;
		MainProp m_cMainProp;
		CUtility m_cUtl;
		ComboBoxItem[] m_cmbItemSize;
		PV_PAPER[] m_SupportPaper;
		bool[] m_bShowPaper;

		EditBox10Key m_WidthEditBox;
		EditBox10Key m_HeightEditBox;
		bool m_bFirstLoaded = false;

		/* Strings of limitation */
		string m_strDecimal;
		string m_strMMWmin;
		string m_strMMWmax;
		string m_strMMHmin;
		string m_strMMHmax;
		string m_strInchWmin;
		string m_strInchWmax;
		string m_strInchHmin;
		string m_strInchHmax;
		double m_nMMWmin;
		double m_nMMWmax;
		double m_nMMHmin;
		double m_nMMHmax;
		double m_nInchWmin;
		double m_nInchWmax;
		double m_nInchHmin;
		double m_nInchHmax;

		public PaperSize(MainProp cMainProp)
		{
			InitializeComponent();
			m_cMainProp = cMainProp;
			m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
			m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
			this.Resources = m_cUtl.GetResource();
			InitControl();
		}
		~PaperSize()
		{
			m_cmbItemSize = null;
			m_SupportPaper = null;
			m_WidthEditBox = null;
			m_HeightEditBox = null;

			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();			
		}

		private void InitControl()
		{
			InitCtlValue();
			InitCtlLang();

			m_WidthEditBox = new EditBox10Key(m_cMainProp);
			m_WidthEditBox.OnUpdateValue += WidthUpdateValue;
			gridWidthEdit.Children.Add(m_WidthEditBox);

			m_HeightEditBox = new EditBox10Key(m_cMainProp);
			m_HeightEditBox.OnUpdateValue += HeightUpdateValue;
			gridHeightEdit.Children.Add(m_HeightEditBox);

			UpdateContents();
		}

		/// <summary> Initializes value of each control </summary>
		private void InitCtlValue()
		{
			// The position of each paper in this array is the key shared by m_bShowPaper and
			// m_cmbItemSize, so the three arrays must stay the same length and in the same order.
			m_SupportPaper = new PV_PAPER[] { PV_PAPER.paper_a3,PV_PAPER.paper_a4,PV_PAPER.paper_a5,PV_PAPER.paper_b4,PV_PAPER.paper_b5,PV_PAPER.paper_ledger,PV_PAPER.paper_letter,
            PV_PAPER.paper_legal,PV_PAPER.paper_exective,PV_PAPER.paper_invoice,PV_PAPER.paper_foolscap,PV_PAPER.paper_jpn_post,PV_PAPER.paper_custom };
			// Filled per paper by CreatePaperCB; GetCBIndex maps a visible combo index back to an
			// index into m_SupportPaper through these flags.
			m_bShowPaper = new bool[m_SupportPaper.Length];

			// Numeric limits passed to the edit boxes; the string copies built in InitCtlLang are
			// kept only for the range labels.
			m_nMMWmin = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMWmin);
			m_nMMWmax = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMWmax);
			m_nMMHmin = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMHmin);
			m_nMMHmax = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMHmax);
			m_nInchWmin = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchWmin);
			m_nInchWmax = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchWmax);
			m_nInchHmin = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchHmin);
			m_nInchHmax = m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchHmax);
		}

		/// <summary> Initializes text displayed in UI </summary>
		private void InitCtlLang()
		{
			ctlStrPSize.Text = m_cUtl.GetString("GRP_PAPER");
			ctlStrWidth.Text = m_cUtl.GetString("STR_W_TITLE");
			ctlStrHeight.Text = m_cUtl.GetString("STR_L_TITLE");
			btnUnitMM.Content = m_cUtl.GetString("BTN_UNIT_MM");
			btnUnitInch.Content = m_cUtl.GetString("BTN_UNIT_INCH");

			Label label = new Label();
			label.Content = m_cUtl.GetString("STR_PAPERSIZE_256");
			grpCustom.Header = label;

			/* Initializes Strings of limitation */
			m_strDecimal = m_cUtl.GetDecimalSeparator();
			// The limit strings are stored with "." as the separator and are shown with the locale
			// separator, for example "2.5" becomes "2,5" where a comma is used.
			m_strMMWmin = m_cSettings.m_strCusPaperMMWmin.Replace(".", m_strDecimal);
			m_strMMWmax = m_cSettings.m_strCusPaperMMWmax.Replace(".", m_strDecimal);
			m_strMMHmin = m_cSettings.m_strCusPaperMMHmin.Replace(".", m_strDecimal);
			m_strMMHmax = m_cSettings.m_strCusPaperMMHmax.Replace(".", m_strDecimal);
			m_strInchWmin = m_cSettings.m_strCusPaperInchWmin.Replace(".", m_strDecimal);
			m_strInchWmax = m_cSettings.m_strCusPaperInchWmax.Replace(".", m_strDecimal);
			m_strInchHmin = m_cSettings.m_strCusPaperInchHmin.Replace(".", m_strDecimal);
			m_strInchHmax = m_cSettings.m_strCusPaperInchHmax.Replace(".", m_strDecimal);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (!m_bFirstLoaded)
			{
				double nCbHeight = cbPSize.ActualHeight;
				// Runs only on the first Loaded event, because each later load would add another
				// 16 to the height.
				cbPSize.Height = nCbHeight + 16.0;

				double nMM = btnUnitMM.ActualWidth;
				double nInch = btnUnitInch.ActualWidth;
				if (nMM > nInch)
				{
					/* Wider fits for both MM & Inch buttons */
					btnUnitInch.Width = nMM;
				}
				else
				{
					// Both unit buttons are given the wider of the two measured widths so they
					// line up whatever length the translated labels have.
					btnUnitMM.Width = nInch;
				}
				m_bFirstLoaded = true;
			}
		}

		/// <summary> Updates contents of UI </summary>
		public void UpdateContents()
		{
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			UpdateControl(cPrnDrv);
			ShowControl(cPrnDrv);
		}

		/// <summary> Updates each UI </summary>
		/// <param name="cPrnDrv">object for Print_Settings</param>
		private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
		{
			CreatePaperCBItem(cPrnDrv);
			CreatePaperCB(cPrnDrv);
			SelectPaperItem(cPrnDrv);

			// Any unit other than mm checks the inch button, which matches the else branch below
			// that shows the values in millimetres.
			RadioButton rdb = (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_mm ? btnUnitMM : btnUnitInch);
			rdb.IsChecked = true;

			if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_inch)
			{
				/* Displaying by Inch */
				m_WidthEditBox.Initialize((double)cPrnDrv.Paper.nCusWidth / 100, m_nInchWmin, m_nInchWmax, m_nInchWmin, 2);
				m_HeightEditBox.Initialize((double)cPrnDrv.Paper.nCusLength / 100, m_nInchHmin, m_nInchHmax, m_nInchHmin, 2);
			}
			else
			{
				/* Displaying by MM */
				m_WidthEditBox.Initialize((double)cPrnDrv.Paper.nCusWidth / 10, m_nMMWmin, m_nMMWmax, m_nMMWmin, 1);
				m_HeightEditBox.Initialize((double)cPrnDrv.Paper.nCusLength / 10, m_nMMHmin, m_nMMHmax, m_nMMHmin, 1);
			}
		}

		/// <summary> Displays or hides each UI </summary>
		/// <param name="cPrnDrv"></param>
		private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
		{
			ShowPaperSizeControl(cPrnDrv);
			ShowUnitBtn(cPrnDrv);
		}

		private void cbPSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// SelectedIndex is -1 while CreatePaperCB clears and refills the list, and no paper
			// may be written back during that time.
			if (cbPSize.SelectedIndex == -1) return;

			/* Sets Paper */
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			PV_PAPER nPrePaper = cPrnDrv.Paper.nPaperSize;
			cPrnDrv.Paper.nPaperSize = m_SupportPaper[m_cUtl.GetCBIndex(cbPSize.SelectedIndex, m_bShowPaper)];
			// Re-selecting the current paper, as happens when the list is rebuilt, returns before
			// anything is saved or refreshed.
			if (cPrnDrv.Paper.nPaperSize == nPrePaper) return;

			if (cPrnDrv.Paper.nPaperSize != PV_PAPER.paper_custom)
			{
				grpCustom.Visibility = Visibility.Hidden;
			}
			else
			{
				grpCustom.Visibility = Visibility.Visible;
			}

			// In normal zoom the zoom paper is the paper itself, so it follows the selected paper; a
			// custom size has no fixed size to follow, so the default paper is used.
			if (cPrnDrv.Zoom.nFTP == PV_FTP.ftp_not)
			{
				/* Normal zoom: the zoom paper is attached to the paper size */
				if (cPrnDrv.Paper.nPaperSize == PV_PAPER.paper_custom)
				{
					cPrnDrv.Zoom.nZoomPaper = m_cUtl.GetPaperSizeDef();
				}
				else
				{
					cPrnDrv.Zoom.nZoomPaper = cPrnDrv.Paper.nPaperSize;
				}
			}

			/* Changes related settings */
			if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled)
			{
				/* Changes setting as well since limitation saying paper such as A3 and A4 is supported when duplex booklet setting which output size is 2 times is selected */
				PV_PAPER[] nPrintableAreaPaper = {
            	PV_PAPER.paper_a4, PV_PAPER.paper_a3, PV_PAPER.paper_a5, PV_PAPER.paper_a4, PV_PAPER.paper_b5, PV_PAPER.paper_b4,
	            PV_PAPER.paper_letter, PV_PAPER.paper_ledger, PV_PAPER.paper_invoice, PV_PAPER.paper_letter };
				// The table is read as (selected paper, zoom paper) pairs, for example A4 gives A3
				// and Letter gives Ledger; a paper not in the table leaves the zoom paper as set
				// above.
				for (int i = 0; i < nPrintableAreaPaper.Length / 2; i++)
				{
					if (nPrintableAreaPaper[(2 * i)] == cPrnDrv.Paper.nPaperSize)
					{
						cPrnDrv.Zoom.nZoomPaper = nPrintableAreaPaper[(2 * i) + 1];
						break;
					}
				}
			}

			// Combination rules are applied before the settings are saved, and the rest of the
			// screen is refreshed only after saving, so other tabs see the adjusted values.
			m_cSettings.UpdateCombination(K_DETAIL_SETTING.PAPER_SIZE, ref cPrnDrv, m_cMainProp._SettingsField);
			m_cSettings.SetPrinterSettings(cPrnDrv);
			m_cMainProp.UpdateContents(this);

			/* Applies changes to related UI */
			m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.PAPER_SIZE, cPrnDrv);
		}

		#region For Paper Size
		private void ShowPaperSizeControl(_SC_PRN_DRIVER cPrnDrv)
		{
			// The list is empty only before UpdateControl has filled it for the first time.
			if (cbPSize.Items.Count == 0) return;
			CreatePaperCB(cPrnDrv);
			SelectPaperItem(cPrnDrv);
		}

		/// <summary> Creates ComboBoxItem of all each available papers </summary>
		/// <param name="cPrnDrv"></param>
		private void CreatePaperCBItem(_SC_PRN_DRIVER cPrnDrv)
		{
			// The items are built once and reused, so only which items are shown changes between
			// rebuilds.
			if (m_cmbItemSize == null)
			{
				m_cmbItemSize = new ComboBoxItem[m_SupportPaper.Length];
				for (int i = 0; i < m_SupportPaper.Length; i++)
				{
					m_cmbItemSize[i] = new ComboBoxItem();
					m_cmbItemSize[i].Content = m_cUtl.GetPaperString(typeof(PV_PAPER), (int)m_SupportPaper[i]);
					m_cmbItemSize[i].Name = m_SupportPaper[i].ToString();
					m_cmbItemSize[i].Tag = (int)m_SupportPaper[i];
				}
			}
		}

		/// <summary> Loads available paper sizes </summary>
		/// <param name="cPrnDrv"></param>
		private void CreatePaperCB(_SC_PRN_DRIVER cPrnDrv)
		{
			// Clearing the list sets SelectedIndex to -1, which cbPSize_SelectionChanged ignores.
			cbPSize.Items.Clear();
			for (int i = 0; i < m_SupportPaper.Length; i++)
			{
				/* Finds paper available on the current condition */
				m_bShowPaper[i] = m_cSettings.PossibleCheck(K_DETAIL_SETTING.PAPER_SIZE, (int)m_SupportPaper[i], cPrnDrv);
			}
			/* Sets ComboBoxItem based on available paper */
			for (int i = 0; i < m_SupportPaper.Length; i++)
			{
				if (m_bShowPaper[i]) cbPSize.Items.Add(m_cmbItemSize[i]);
			}
		}

		/// <summary> Selects Paper item </summary>
		/// <param name="cPrnDrv"></param>
		private void SelectPaperItem(_SC_PRN_DRIVER cPrnDrv)
		{
			// Finds the index which should be displayed
			string strCurPaper = cPrnDrv.Paper.nPaperSize.ToString();
			for (int i = 0; i < cbPSize.Items.Count; i++)
			{
				ComboBoxItem cmbItem = (ComboBoxItem)cbPSize.Items[i];
				// Items are matched on the Name that CreatePaperCBItem set from the enum name; if
				// the current paper is not offered, nothing is selected.
				if (cmbItem.Name == strCurPaper)
				{
					cbPSize.SelectedIndex = i;
					break;
				}
			}

			if (cPrnDrv.Paper.nPaperSize != PV_PAPER.paper_custom)
			{
				grpCustom.Visibility = Visibility.Hidden;
			}
			else
			{
				grpCustom.Visibility = Visibility.Visible;
			}
		}
		#endregion

		#region For Custom Paper
		/// <summary> Detects clicked event of unit button </summary>
		private void UnitButton_Checked(object sender, RoutedEventArgs e)
		{
			RadioButton btn = (RadioButton)e.Source;
			_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
			PV_UNIT nPreUnit = cPrnDrv.Paper.nCusUnit;

			if (btn.Name == "btnUnitMM")
			{
				cPrnDrv.Paper.nCusUnit = PV_UNIT.unit_mm;
			}
			else
			{
				cPrnDrv.Paper.nCusUnit = PV_UNIT.unit_inch;
			}
			// Clicking the unit that is already checked leaves the stored size untouched, so
			// values are not converted twice.
			if (cPrnDrv.Paper.nCusUnit == nPreUnit) return;

			/* Updates width and Height values */
			if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_inch)
			{
				// Converts tenths of a millimetre to hundredths of an inch and truncates: 2100
				// (210 mm) becomes 826 (8.26 in). Switching back and forth can lose a small amount
				// each time.
				cPrnDrv.Paper.nCusWidth = (int)(m_cUtl.ConvertMMToInch((double)cPrnDrv.Paper.nCusWidth / 10) * 100);
				cPrnDrv.Paper.nCusLength = (int)(m_cUtl.ConvertMMToInch((double)cPrnDrv.Paper.nCusLength / 10) * 100);
			}
			else
			{
				cPrnDrv.Paper.nCusWidth = (int)(m_cUtl.ConvertInchToMM((double)cPrnDrv.Paper.nCusWidth / 100) * 10);
				cPrnDrv.Paper.nCusLength = (int)(m_cUtl.ConvertInchToMM((double)cPrnDrv.Paper.nCusLength / 100) * 10);
			}
			m_cSettings.SetPrinterSettings(cPrnDrv);

			/* Updates the control value */
			ShowUnitBtn(cPrnDrv);
			if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_inch)
			{
				/* Displays by Inch */
				m_WidthEditBox.Initialize((double)cPrnDrv.Paper.nCusWidth / 100, m_nInchWmin, m_nInchWmax, m_nInchWmin, 2);
				m_HeightEditBox.Initialize((double)cPrnDrv.Paper.nCusLength / 100, m_nInchHmin, m_nInchHmax, m_nInchHmin, 2);
			}
			else
			{
				m_WidthEditBox.Initialize((double)cPrnDrv.Paper.nCusWidth / 10, m_nMMWmin, m_nMMWmax, m_nMMWmin, 1);
				m_HeightEditBox.Initialize((double)cPrnDrv.Paper.nCusLength / 10, m_nMMHmin, m_nMMHmax, m_nMMHmin, 1);
			}
		}

		/// <summary> Updates button value and strings on the unit button </summary>
		private void ShowUnitBtn(_SC_PRN_DRIVER cPrnDrv)
		{
			if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_mm)
			{
				ctlStrWidthRange.Text = "[" + m_strMMWmin + " .. " + m_strMMWmax + "]";
				ctlStrHeightRange.Text = "[" + m_strMMHmin + " .. " + m_strMMHmax + "]";
			}
			else
			{
				ctlStrWidthRange.Text = "[" + m_strInchWmin + " .. " + m_strInchWmax + "]";
				ctlStrHeightRange.Text = "[" + m_strInchHmin + " .. " + m_strInchHmax + "]";
			}
		}
		#endregion

		/// <summary>
		/// Any parse or save failure is swallowed, which leaves the stored width as it was.
		/// </summary>
		private void WidthUpdateValue(string value)
		{
			try
			{
				_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

				/* Checks the value */
				double nActValue = m_cUtl.ConvertStr2Double(value);

				/* Converts to Width as unit of 10. In Inch cPrnDrv.Paper.CusWidth's unit is 1/100 but nCusWidth's unit is 1/10 */
				int nActWidth;
				if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_inch)
				{
					/* Inch : /100, and convert to int */
					nActWidth = (int)(nActValue * 100);
				}
				else
				{
					/* MM : /10, and convert to int */
					nActWidth = (int)(nActValue * 10);
				}

				// An unchanged value is not saved again.
				if (cPrnDrv.Paper.nCusWidth == nActWidth) return;

				/* Stores new value on CSettings */
				cPrnDrv.Paper.nCusWidth = nActWidth;
				m_cSettings.SetPrinterSettings(cPrnDrv);
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Works like WidthUpdateValue, but for nCusLength.
		/// </summary>
		private void HeightUpdateValue(string value)
		{
			try
			{
				_SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

				/* Checks the value */
				double nActValue = m_cUtl.ConvertStr2Double(value);

				/* Converts to Height as unit of 10. In Inch cPrnDrv.Paper.CusHeight's unit is 1/100 but nCusHeight's unit is 1/10 */
				int nActHeight;
				if (cPrnDrv.Paper.nCusUnit == PV_UNIT.unit_inch)
				{
					/* Inch */
					nActHeight = (int)(nActValue * 100);
				}
				else
				{
					/* MM */
					nActHeight = (int)(nActValue * 10);
				}

				if (cPrnDrv.Paper.nCusLength == nActHeight) return;

				/* Stores new value on CSettings */
				cPrnDrv.Paper.nCusLength = nActHeight;
				m_cSettings.SetPrinterSettings(cPrnDrv);
			}
			catch (Exception) { }
		}
	}
}
