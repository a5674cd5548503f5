using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace XPSUI.Detail
{
	/// <summary>
	/// On-screen numeric keypad shown in the drop-down of EditBox10Key.
	/// </summary>
	public class C10Key
	{
		#region Field
		private CUtility m_cUtl;

		public delegate void Push10Key(String value);

		public event Push10Key OnPush10Key;

		/// <summary>
		/// Grid that holds the keypad buttons.
		/// </summary>
		private Grid m_10KeyGrid;

		/// <summary>
		/// Lower limit given to SetValue.
		/// </summary>
		private double m_dMinValue;

		/// <summary>
		/// Upper limit given to SetValue; a digit that would pass it is ignored.
		/// </summary>
		private double m_dMaxValue;

		/// <summary>
		/// Set once a key has been pressed since SetValue or C.
		/// </summary>
		private bool m_b10KeyPush;
		private bool m_bDecimalKeyPush;
		/// <summary>
		/// Number of decimal places allowed.
		/// </summary>
		private int m_nDecimalPoint;
		/// <summary>
		/// Counts the decimal separator and the digits typed after it.
		/// </summary>
		private int m_nDecimalPointCnt;
		/// <summary>
		/// The value entered so far, as text.
		/// </summary>
		private String m_strValue = "0";

		private Button m_btnDecimal;
		private Button m_btn0;

		private char m_chDecimal = '.';

		#endregion Field

		public C10Key(Style btnStyle, CUtility utl)
		{
			m_cUtl = utl;
			
			// Uses the first character of the locale's decimal separator for both the key caption
			// and the decimal checks below.
			string strDecimal;

			strDecimal = m_cUtl.GetDecimalSeparator();
			char[] cDecimal = strDecimal.ToCharArray();
			m_chDecimal = cDecimal[0];

			CreateC10Key(btnStyle);
		}


		~C10Key()
		{
			m_10KeyGrid = null;
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		/// <summary>
		/// Builds the keypad grid and its buttons.
		/// </summary>
		/// <param name="btnStyle">Style given to every keypad button</param>
		public void CreateC10Key(Style btnStyle)
		{
			m_10KeyGrid = new Grid();
			// Layout
			for (int i = 0; i < 3; i++)
			{
				ColumnDefinition col = new ColumnDefinition();
				col.Width = new System.Windows.GridLength(0.333, GridUnitType.Star);
				m_10KeyGrid.ColumnDefinitions.Add(col);
			}
			for (int i = 0; i < 4; i++)
			{
				RowDefinition row = new RowDefinition();
				row.Height = new System.Windows.GridLength(0.25, GridUnitType.Star);
				m_10KeyGrid.RowDefinitions.Add(row);
			}

			m_10KeyGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
			m_10KeyGrid.Width = 167;
			m_10KeyGrid.Height = 195;

			// Buttons
			int nTabIndex = 1;
			for (int row = 0; row < 3; row++)
			{
				for (int column = 0; column < 3; column++)
				{
					Button btn = new Button();
					Grid.SetColumn(btn, column);
					Grid.SetRow(btn, row);

					// Digits 1 to 9 fill the top three rows in order, for example row 1, column 2
					// gives 6; the Tag holds the digit as a long, which btn_Click casts back.
					int nNum10key = (row * 3) + column + 1;
					btn.Content = nNum10key.ToString();
					btn.TabIndex = nTabIndex;
					btn.Tag = (long)nTabIndex;
					btn.Style = btnStyle;
					btn.FocusVisualStyle = null;
					btn.Click += new System.Windows.RoutedEventHandler(this.btn_Click);
					m_10KeyGrid.Children.Add(btn);
					nTabIndex++;
				}
			}

			m_btn0 = new Button();
			Grid.SetColumn(m_btn0, 0);
			Grid.SetRow(m_btn0, 3);
			m_btn0.Content = "0";
			m_btn0.TabIndex = nTabIndex;
			m_btn0.Tag = 0L;
			m_btn0.Style = btnStyle;
			m_btn0.FocusVisualStyle = null;
			m_btn0.Click += new System.Windows.RoutedEventHandler(this.btn_Click);
			m_10KeyGrid.Children.Add(m_btn0);

			nTabIndex++;
			m_btnDecimal = new Button();
			Grid.SetColumn(m_btnDecimal, 1);
			Grid.SetRow(m_btnDecimal, 3);
			m_btnDecimal.Content = m_chDecimal;
			m_btnDecimal.TabIndex = nTabIndex;
			// Tags -2 for the decimal key and -1 for C mark the non-digit keys in btn_Click.
			m_btnDecimal.Tag = -2L;
			m_btnDecimal.Style = btnStyle;
			m_btnDecimal.FocusVisualStyle = null;
			m_btnDecimal.Click += new System.Windows.RoutedEventHandler(this.btn_Click);
			m_10KeyGrid.Children.Add(m_btnDecimal);

			nTabIndex++;
			Button btnC = new Button();
			Grid.SetColumn(btnC, 2);
			Grid.SetRow(btnC, 3);
			btnC.Content = "C";
			btnC.TabIndex = nTabIndex;
			btnC.Tag = -1L;
			btnC.Style = btnStyle;
			btnC.FocusVisualStyle = null;
			btnC.Foreground = Brushes.Red;
			btnC.Click += new System.Windows.RoutedEventHandler(this.btn_Click);
			m_10KeyGrid.Children.Add(btnC);
			nTabIndex++;
		}

		/// <summary>
		/// Returns the keypad grid.
		/// </summary>
		/// <returns>The keypad grid</returns>
		public Grid Get10KeyControl()
		{
			return (m_10KeyGrid);
		}

		/// <summary>
		/// Sets the starting value, limits and number of decimal places. Counts the decimal
		/// separator and every later character, so 12.5 gives a count of 2. With zero decimal
		/// places the decimal key is hidden and 0 spans two columns.
		/// </summary>
		public void SetValue(double Value, double minValue, double maxValue, int DecimalPoint)
		{
			m_strValue = Value.ToString();
			m_dMinValue = minValue;
			m_dMaxValue = maxValue;

			m_b10KeyPush = false;
			m_nDecimalPoint = DecimalPoint;
			m_bDecimalKeyPush = false;
			m_nDecimalPointCnt = 0;

			string valueString = Value.ToString();
			for (int i = 0; i < valueString.Length; i++)
			{
				if (valueString[i] == m_chDecimal)
				{
					m_bDecimalKeyPush = true;
				}
				if (m_bDecimalKeyPush == true)
				{
					m_nDecimalPointCnt++;
				}
			}

			if (m_nDecimalPoint == 0)
			{
				m_btnDecimal.Visibility = System.Windows.Visibility.Collapsed;
				Grid.SetColumnSpan(m_btn0, 2);
			}
			else
			{
				m_btnDecimal.Visibility = System.Windows.Visibility.Visible;
				Grid.SetColumnSpan(m_btn0, 1);
			}
		}

		/// <summary>
		/// Only the maximum is checked here; a digit that would push the value above it is ignored.
		/// OnPush10Key has no null check, so a handler must be attached before any key is pressed.
		/// </summary>
		private void btn_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			Button obj = (Button)e.Source;
			long nNum = (long)obj.Tag;

			if (nNum == -1)//'C' push
			{
				m_strValue = "";
				m_bDecimalKeyPush = false;
				m_b10KeyPush = false;
				m_nDecimalPointCnt = 0;
				OnPush10Key("");
				return;
			}
			else if (nNum == -2)//'.' push
			{
				// The first key after SetValue or C replaces the value instead of appending, so
				// the decimal key then starts from 0 and a separator, for example "0.".
				if (m_b10KeyPush == false)
				{
					m_strValue = "0" + m_chDecimal;
					m_nDecimalPointCnt = 0;
				}
				else
				{
					if (m_bDecimalKeyPush == true)
					{// A second separator is not added
						return;
					}
					m_strValue = m_strValue + m_chDecimal;
				}
				m_bDecimalKeyPush = true;
				m_b10KeyPush = true;
				OnPush10Key(m_strValue);
			}
			else
			{
				// With zero decimal places a leading 0 is ignored, so whole numbers never start
				// with 0.
				if(m_nDecimalPoint == 0 && nNum == 0 && m_b10KeyPush == false)
				{
					return;
				}
				string num = null;
				// The new text is built here; a value above the maximum is refused below
				if (m_b10KeyPush == false)
				{
					num = nNum.ToString();
					m_nDecimalPointCnt = 0;
					m_bDecimalKeyPush = false;
				}
				else
				{
					// Stops typing once the allowed decimal places are used; with 1 place, "1."
					// accepts one more digit, and after "1.5" further digits are refused.
					if(m_bDecimalKeyPush == true && m_nDecimalPointCnt + 1 > m_nDecimalPoint)
					{
						return;
					}
					// With decimal places allowed, a value of "0" takes no more digits, so "05"
					// cannot be built; only the separator may follow.
					if(m_nDecimalPoint != 0 && m_strValue == "0")
					{
						return;
					}
					num = m_strValue + nNum.ToString();
				}

				double dNum = m_cUtl.ConvertStr2Double(num);
				if (dNum <= m_dMaxValue)
				{
					m_b10KeyPush = true;
					if(m_bDecimalKeyPush == true)
					{
						m_nDecimalPointCnt ++;
					}
					m_strValue = num;
					OnPush10Key(num);
					return;
				}
				else
				{
					return;
				}
			}
		}
	}
}
