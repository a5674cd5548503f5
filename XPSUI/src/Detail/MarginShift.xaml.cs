/*
 * Edits the margin shift in the printer settings. The user picks millimetres or inches with two
 * radio buttons and types a value into a numeric edit box. The constructor gets CSettings and
 * CUtility from MainProp, then InitControl parses the limits, localizes the labels, creates the
 * edit box and loads the current settings into it. The unit buttons and the edit box callback each
 * read the settings, change Margin and save them with SetPrinterSettings. In inch mode
 * Margin.nMargin holds tenths of an inch, so 0.5 inch is stored as 5; in mm mode it holds whole
 * millimetres.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    // 左右とじしろ
    public partial class MarginShift : UserControl
    {
        CSettings m_cSettings;
        MainProp m_cMainProp;
        CUtility m_cUtl;

        /// <summary>
        /// Numeric edit box created in MakeEditBox; ShowUnitBtn reloads it with the range of the
        /// current unit.
        /// </summary>
        EditBox10Key m_MarginEditBox;

        // 最初のロードかどうか
        bool m_bFirstLoaded;

        /// <summary>
        /// Range strings shown in the label; InitCtlLang replaces the '.' in the inch pair with the
        /// local decimal separator.
        /// </summary>
        private string m_strMMmin = "0";        // [mm] 最小値
        private string m_strMMmax = "30";       // [mm] 最大値
        private string m_strInchmin = "0.0";    // [inch] 最小値
        private string m_strInchmax = "1.2";    // [inch] 最大値

        string m_strDecimal;

        /// <summary>
        /// Numeric limits parsed from the range strings in InitCtlValue.
        /// </summary>
        double m_nMMmin;
        double m_nMMmax;
        double m_nInchmin;
        double m_nInchmax;

        // コンストラクタ
        public MarginShift(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = m_cMainProp.GetClass(K_CLASS.CSettings) as CSettings;
            m_cUtl = m_cMainProp.GetClass(K_CLASS.CUtility) as CUtility;
            this.Resources = m_cUtl.GetResource();
            // InitControl makes the edit box before calling UpdateContents, because ShowUnitBtn
            // calls m_MarginEditBox.Initialize.
            InitControl();
        }

        // 初期化
        void InitControl()
        {
            // コントロール初期値
            InitCtlValue();

            // コントロール言語設定
            InitCtlLang();

            // エディットボックス生成
            MakeEditBox();

            // 内容を更新
            UpdateContents();
        }

        // コントロール初期値
        void InitCtlValue()
        {
            // The inch strings are parsed here while they still hold '.', because InitCtlLang runs
            // afterwards and rewrites them.
            m_nMMmin = m_cUtl.ConvertStr2Double(m_strMMmin);
            m_nMMmax = m_cUtl.ConvertStr2Double(m_strMMmax);
            m_nInchmin = m_cUtl.ConvertStr2Double(m_strInchmin);
            m_nInchmax = m_cUtl.ConvertStr2Double(m_strInchmax);
        }

        // コントロール言語設定
        void InitCtlLang()
        {
            // ボタン
            btnUnitMM.Content = m_cUtl.GetString("BTN_UNIT_MM");
            btnUnitInch.Content = m_cUtl.GetString("BTN_UNIT_INCH");

            // 小数点表示
            m_strDecimal = m_cUtl.GetDecimalSeparator();
            // Only the label text uses these localized strings; the numeric limits were already
            // parsed in InitCtlValue.
            m_strInchmin = m_strInchmin.Replace(".", m_strDecimal);
            m_strInchmax = m_strInchmax.Replace(".", m_strDecimal);
        }

        // 内容を更新
        public void UpdateContents()
        {
            // One read of the settings feeds both the radio state and the edit box.
            _SC_PRN_DRIVER sc = m_cSettings.GetPrinterSettings();
            UpdateControl(sc);
            ShowControl(sc);
        }

        // コントロール表示反映
        void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Any unit other than unit_inch, unknown values included, checks the mm button.
            switch (cPrnDrv.Margin.nUnit)
            {
                case PV_UNIT.unit_mm:
                default:
                    btnUnitMM.IsChecked = true;
                    break;
                case PV_UNIT.unit_inch:
                    btnUnitInch.IsChecked = true;
                    break;
            }
        }

        // 表示
        void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            ShowUnitBtn(cPrnDrv);
        }

        /// <summary>
        /// On the first Loaded event the narrower unit button is widened to the wider one's
        /// ActualWidth so both match. ActualWidth is only measured once the control has been laid
        /// out, so this cannot run in the constructor.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // 最初のロードの場合 ボタン幅を合わせる
            if (!m_bFirstLoaded)
            {
                double widthmm = btnUnitMM.ActualWidth;
                double widthinch = btnUnitInch.ActualWidth;

                if (widthmm > widthinch)
                {
                    btnUnitInch.Width = widthmm;
                }
                else
                {
                    btnUnitMM.Width = widthinch;
                }
                m_bFirstLoaded = true;
            }
        }

        // エディットボックス生成
        void MakeEditBox()
        {
            m_MarginEditBox = new EditBox10Key(m_cMainProp);
            m_MarginEditBox.OnUpdateValue += new EditBox10Key.UpdateValue(MarginUpdateValue);
            gridMarginEdit.Children.Add(m_MarginEditBox);
        }

        // 単位切替
        void UnitButton_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rb = (RadioButton)e.Source;

            _SC_PRN_DRIVER sc = m_cSettings.GetPrinterSettings();

            // The old unit is kept so that a Checked event for the unit already stored returns
            // without converting or saving.
            PV_UNIT unit = sc.Margin.nUnit;

            // Any button not named btnUnitMM selects inch.
            if (("btnUnitMM" == rb.Name))
            {
                sc.Margin.nUnit = PV_UNIT.unit_mm;
            }
            else
            {
                sc.Margin.nUnit = PV_UNIT.unit_inch;
            }

            if (sc.Margin.nUnit == unit)
            {
                return;
            }
            else
            {
                // The stored value is converted through the lookup tables, not by a factor. For
                // example, 13 mm becomes ConvertMMToInch(13) = 0.5, stored as 5, and 5 / 10.0 =
                // 0.5 converts back to 13 mm.
                if (PV_UNIT.unit_inch == sc.Margin.nUnit)
                {
                    sc.Margin.nMargin = (int)(ConvertMMToInch(sc.Margin.nMargin) * 10);
                }
                else
                {
                    sc.Margin.nMargin = (int)(ConvertInchToMM((sc.Margin.nMargin) / 10.0));
                }
                m_cSettings.SetPrinterSettings(sc);
                // Reloads the range label and edit box for the new unit with the converted value.
                ShowUnitBtn(sc);

                // 該当ボタン 表示反映
                m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.MARGIN_SHIFT, sc);
            }
        }

        // 値表示(単位においてのボタン表示等)
        void ShowUnitBtn(_SC_PRN_DRIVER cPrnDrv)
        {
            if (PV_UNIT.unit_mm == cPrnDrv.Margin.nUnit)
            {
                ctlStrMarginEdit.Text = string.Format("[{0} .. {1}]", m_strMMmin, m_strMMmax);
                m_MarginEditBox.Initialize(cPrnDrv.Margin.nMargin, m_nMMmin, m_nMMmax, m_nMMmin);
            }
            else
            {
                ctlStrMarginEdit.Text = string.Format("[{0} .. {1}]", m_strInchmin, m_strInchmax);
                // The stored tenths are divided by 10 for display, and an extra argument of 1 is
                // passed that the mm call does not pass.
                m_MarginEditBox.Initialize((cPrnDrv.Margin.nMargin / 10.0), m_nInchmin, m_nInchmax, m_nInchmin, 1);
            }
        }

        /// <summary>
        /// Callback from the edit box with the typed text. An empty string counts as 0. In inch
        /// mode the value is scaled to tenths and truncated, so 0.37 becomes 3.7 and then 3. When
        /// the result equals the stored margin, the method returns before saving, redrawing the
        /// sample image or updating the button text. Any exception inside is caught and ignored.
        /// </summary>
        void MarginUpdateValue(string value)
        {
            try
            {
                _SC_PRN_DRIVER sc = m_cSettings.GetPrinterSettings();

                double val;
                if ("" == value)
                {
                    val = 0;
                }
                else
                {
                    val = m_cUtl.ConvertStr2Double(value);
                }

                if (PV_UNIT.unit_inch == sc.Margin.nUnit)
                {
                    val *= 10;
                }

                int intval = (int)(val);
                if (sc.Margin.nMargin == intval)
                {
                    return;
                }

                sc.Margin.nMargin = (int)val;

                m_cSettings.SetPrinterSettings(sc);

                // 見本画像 更新
                m_cMainProp.UpdateMimicImage();

                // 該当ボタン 表示反映
                m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.MARGIN_SHIFT, sc);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the interval inchVal[i] &lt;= inch &lt; inchVal[i+1] and returns mmVal[i], so 0.25
        /// gives 5.0. Values below 0.0, or at or above 1.2, match no interval and return the last
        /// entry, 30.0.
        /// </summary>
        double ConvertInchToMM(double inch)
        {
            double[] inchVal = { 0.0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0, 1.1, 1.2 };
            double[] mmVal = { 0.0, 3.0, 5.0, 8.0, 10.0, 13.0, 15.0, 18.0, 20.0, 23.0, 26.0, 28.0, 30.0 };

            double ret = mmVal[mmVal.Length - 1];

            for (int i = 0; i < mmVal.Length - 1; i++)
            {
                if ((inchVal[i] <= inch) && (inch < inchVal[i + 1]))
                {
                    ret = mmVal[i];
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// The same lookup in the other direction: 13 mm lies in [12, 14) and gives 0.5, while 30
        /// or more, or any value below 0, gives 1.2. The two tables are not inverses of each other:
        /// 1 mm gives 0.1 inch, which ConvertInchToMM turns into 3 mm.
        /// </summary>
        double ConvertMMToInch(double mm)
        {
            double[] mmVal = { 0.0, 1.0, 4.0, 7.0, 9.0, 12.0, 14.0, 16.0, 19.0, 22.0, 25.0, 27.0, 30.0 };
            double[] inchVal = { 0.0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6, 0.7, 0.8, 0.9, 1.0, 1.1, 1.2 };
            double ret = inchVal[inchVal.Length - 1];

            for (int i = 0; i < inchVal.Length - 1; i++)
            {
                if ((mmVal[i] <= mm) && (mm < mmVal[i + 1]))
                {
                    ret = inchVal[i];
                    break;
                }
            }

            return ret;
        }

    }
}
