/*
 * Numeric entry box built from a combo box whose editable text holds the value and whose drop-down
 * shows a ten-key pad from C10Key. Initialize stores minimum, maximum, default and decimal places,
 * with zero meaning integer mode. The handlers then filter typed text, keep the pad in step,
 * replace or clamp out-of-range values, and raise OnUpdateValue with the resulting text. The
 * decimal separator comes from CUtility, so the checks follow the localized character. Paste
 * through Ctrl+V and the text box's context menu is blocked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;

namespace XPSUI.Detail
{
    /// <summary>
    /// Interaction logic for EditBox10Key.xaml
    /// </summary>
    public partial class EditBox10Key : UserControl
    {
        public delegate void UpdateValue(string value);

        // イベント
        public event UpdateValue OnUpdateValue;
        
        // 変数
        private CSettings m_cSettings;
        private CUtility m_cUtl;
        private C10Key m_10Key;
        private double m_min;
        private double m_max;
        /// <summary>
        /// Digits allowed after the separator; 0 makes every handler parse as an integer and refuse
        /// the separator.
        /// </summary>
        private int m_nDecimalPoint;
        private double m_default;
        /// <summary>
        /// The input filter checks only the first character of the separator string.
        /// </summary>
        private Char[] m_cDecimal;
        private string m_strDecimal;
        /// <summary>
        /// WPF can raise Loaded more than once; this keeps the context-menu lookup to the first
        /// load.
        /// </summary>
        private bool m_bFirstLoaded = false;

        public EditBox10Key(MainProp cMainProp)
        {
            InitializeComponent();
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
            // Hooked on the preview event so Ctrl+V is seen before the editable text box handles
            // it.
            cb.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(edPreviewKeyDown);

            // ローカライズされた文字列を取得
            m_strDecimal = m_cUtl.GetDecimalSeparator();
            m_cDecimal = m_strDecimal.ToCharArray();

            // XAMLからControlを作成
            m_10Key = new C10Key((Style)this.Resources["ButtonStyle10Key"], m_cUtl);
            // The pad becomes the drop-down item's content; cbItem is enabled only from
            // DropDownOpened until a successful DropDownClosed.
            cbItem.Content = m_10Key.Get10KeyControl();

            // 10keyイベントを登録
            m_10Key.OnPush10Key += new C10Key.Push10Key(m_10Key_OnPush10Key);
        }

        ~EditBox10Key()
        {
            m_10Key = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_bFirstLoaded)
            {
                try
                {
                    // The editable text box is found by its template part name under the combo
                    // box's first visual child. If there are no children yet or the lookup throws,
                    // nothing changes and the flag is still set, so it is not retried.
                    int n = VisualTreeHelper.GetChildrenCount(cb);
                    if (n > 0)
                    {
                        // Xamlのままだと、編集ボックスがコピペできるので抑止する
                        TextBox textBox = (TextBox)LogicalTreeHelper.FindLogicalNode(VisualTreeHelper.GetChild(cb, 0), "PART_EditableTextBox");
                        textBox.ContextMenu = null;
                    }
                }
                catch (System.Exception)
                {
                }
                m_bFirstLoaded = true;
            }
        }

        /// <summary>
        /// Key states are read through CUtility, so a V press with either Ctrl key held is
        /// swallowed.
        /// </summary>
        private void edPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // CTRLやVを同時に押したコピペを抑止する
            if (m_cUtl.GetKeyStatus(Key.V))
            {
                if ((m_cUtl.GetKeyStatus(Key.LeftCtrl)) || (m_cUtl.GetKeyStatus(Key.RightCtrl)))
                {
                    e.Handled = true;
                }
            }
        }

        public void Initialize(double initValue, double min, double max, double dDefault)
        {
            Initialize(initValue, min, max, dDefault, 0);
        }

        public void Initialize(double initValue, double min, double max, double dDefault, int DecimalPoint)
        {
            // 値をセット
            m_min = min;
            m_max = max;
            m_nDecimalPoint = DecimalPoint;
            m_default = dDefault;

            // 初期値を設定
            cb.Text = initValue.ToString();
            // cb.Tag holds a length figure. In integer mode it is the digit count of max, e.g. 999
            // gives 3. Otherwise it is floor(max) plus one plus the decimal places, e.g. max 99.5
            // with 1 place gives 99+1+1 = 101.
            if (DecimalPoint == 0)
            {
                cb.Tag = max.ToString().Length;
            }
            else
            {
                // プロパティ値に指定した文字数分を設定
                long nTagMax = (long)Math.Floor(max);
                nTagMax += 1 + DecimalPoint;
                cb.Tag = nTagMax;
            }
        }

        /// <summary>
        /// Refreshes the pad from the current text before it shows, parsing as double or int by
        /// mode.
        /// </summary>
        private void cb_DropDownOpened(object sender, EventArgs e)
        {
            // 数字の場合
            if (m_nDecimalPoint != 0)
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Double(cb.Text), m_min, m_max, m_nDecimalPoint);
            }// 整数の場合
            else
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Int(cb.Text), m_min, m_max, m_nDecimalPoint);
            }
            cbItem.IsEnabled = true;
        }

        /// <summary>
        /// Empty text becomes the default and a trailing separator is dropped, so "12." becomes
        /// "12". A value outside min..max is replaced by the default, not clamped. If parsing
        /// throws, the method returns without raising OnUpdateValue and cbItem stays enabled.
        /// </summary>
        private void cb_DropDownClosed(object sender, EventArgs e)
        {
            // 空文字の場合、デフォルト値を設定
            if (cb.Text == "")
            {
                cb.Text = m_default.ToString();
            }
            if (cb.Text.EndsWith(m_strDecimal))
            {
                // . でおわる場合はそれも削除
                cb.Text = cb.Text.Remove(cb.Text.Length - 1);
            }
            try
            {
                double value = m_cUtl.ConvertStr2Double(cb.Text);
                if (m_min > value || m_max < value)
                {
                    // 最大最小に制限する
                    cb.Text = m_default.ToString();
                }
            }
            catch (System.Exception)
            {
                return;
            }
            OnUpdateValue(cb.Text);
            cbItem.IsEnabled = false;
        }

        /// <summary>
        /// Predicts the text the edit would produce and rejects the input (e.Handled) if that text
        /// breaks a rule; accepted input updates the pad and raises OnUpdateValue with the
        /// predicted text before the text box applies it.
        /// </summary>
        private void cb_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // テキストボックス以外への入力は阻止する
            if (e.OriginalSource.GetType() != typeof(TextBox))
            {
                e.Handled = true;
                return;
            }

            // 数字でないもしくは小数点でない場合は受け付けない
            foreach (char c in e.Text.ToCharArray())
            {
                // Each character must be a digit, or the separator when decimals are allowed.
                if (!char.IsDigit(c) && (c != m_cDecimal[0] || m_nDecimalPoint == 0))
                {
                    e.Handled = true;
                    return;
                }
            }
            // 整数で、入力値が０の場合、最小値が１の場合は受け付けない
            if (m_nDecimalPoint == 0)
            {
                // A "0" typed at the start is refused only in integer mode when the minimum is
                // exactly 1.
                if ((e.Text == "0") && (((TextBox)e.OriginalSource).SelectionStart == 0))
                {
                    if (m_min == 1)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }

            string strNewText = cb.Text;
            TextBox textBox = (TextBox)e.OriginalSource;
            int nStart = textBox.SelectionStart;
            int nSelLength = textBox.SelectionLength;
            // Replaces the selection with the input: text "1234", caret at 1 with 2 selected,
            // input "9" gives "1" + "9" + "4" = "194".
            strNewText = cb.Text.Substring(0, nStart);
            strNewText += e.Text;
            if ((cb.Text.Length - (nStart + nSelLength)) > 0)
            {
                strNewText += cb.Text.Substring(nStart + nSelLength, (cb.Text.Length - (nStart + nSelLength)));
            }

            // 文字数カウント
            if (m_nDecimalPoint != 0)
            {
                // Rejects a second separator in the predicted text.
                int nDot = 0;
                foreach (char c in strNewText.ToCharArray())
                {
                    if (c == m_cDecimal[0])
                    {
                        nDot++;
                        if (nDot > 1)
                        {
                            // .が２つ以上
                            e.Handled = true;
                            return;
                        }
                    }
                }
            }

            // 最大値を超えてる
            if (m_max < m_cUtl.ConvertStr2Double(strNewText))
            {
                e.Handled = true;
                return;
            }

            // 小数点以下の桁数
            if ((m_nDecimalPoint != 0) && (strNewText.IndexOf(m_cDecimal[0]) != -1))
            {
                // Counts digits after the separator: with 2 places, "3.145" has 3 and is refused.
                int n = strNewText.IndexOf(m_cDecimal[0]) + 1;
                if ((strNewText.Length - n) > m_nDecimalPoint)
                {
                    e.Handled = true;
                    return;
                }
            }
            // 数字の場合
            if (m_nDecimalPoint != 0)
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Double(strNewText), m_min, m_max, m_nDecimalPoint);
            }// 整数の場合
            else
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Int(strNewText), m_min, m_max, m_nDecimalPoint);
            }
            OnUpdateValue(strNewText);
        }

        private void cb_KeyDown(object sender, KeyEventArgs e)
        {
            // 10Key表示時はキー入力を抑止する(この処理は昔の名残で、理由は不明)
            if (cbItem.IsEnabled)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Runs on every key release, so deletions that raise no text input still reach the pad and
        /// OnUpdateValue.
        /// </summary>
        private void cb_KeyUp(object sender, KeyEventArgs e)
        {
            // テキストボックス以外への入力は阻止する
            if (e.OriginalSource.GetType() != typeof(TextBox))
            {
                e.Handled = true;
                return;
            }

            // デリートで空文字の場合が発生したら勝手にデフォルトを設定
            if ((cb.Text == "") && (m_nDecimalPoint == 0))
            {
                cb.Text = m_default.ToString();
                TextBox textBox = (TextBox)e.OriginalSource;
                textBox.SelectionStart = 0;
                textBox.SelectionLength = cb.Text.Length;
            }

            // 数字の場合
            if (m_nDecimalPoint != 0)
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Double(cb.Text), m_min, m_max, m_nDecimalPoint);
            }// 整数の場合
            else
            {
                m_10Key.SetValue(m_cUtl.ConvertStr2Int(cb.Text), m_min, m_max, m_nDecimalPoint);
            }
            OnUpdateValue(cb.Text);
        }

        /// <summary>
        /// Clamps to the nearest bound, unlike DropDownClosed: with min 1 and max 10, "0" becomes
        /// "1" and "15" becomes "10". Unparsable text returns without raising OnUpdateValue.
        /// </summary>
        private void cb_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                double value = m_cUtl.ConvertStr2Double(cb.Text);
                if (m_min > value)
                {
                    cb.Text = m_min.ToString();
                }
                if (m_max < value)
                {
                    cb.Text = m_max.ToString();
                }
            }
            catch (System.Exception)
            {
                return;
            }
            OnUpdateValue(cb.Text);
        }

        /// <summary>
        /// A pad press replaces the whole text.
        /// </summary>
        private void m_10Key_OnPush10Key(string value)
        {
            cb.Text = value;
            OnUpdateValue(cb.Text);
        }

        /// <summary>
        /// The step is one unit in the last decimal place: 0 places gives 1, 2 places gives 0.01.
        /// It is applied only while the value is below the maximum, and the result is written with
        /// double's default formatting.
        /// </summary>
        private void Increase(object sender, RoutedEventArgs e)
        {
            try
            {
                double dValue = m_cUtl.ConvertStr2Double(cb.Text);
                if (dValue < m_max)
                {
                    dValue += 1.0 / Math.Pow(10, m_nDecimalPoint);
                    cb.Text = dValue.ToString();
                    OnUpdateValue(cb.Text);
                }
            }
            catch (System.Exception)
            {
                return;
            }
        }

        /// <summary>
        /// Mirrors Increase, stepping down only while the value is above the minimum.
        /// </summary>
        private void Decrease(object sender, RoutedEventArgs e)
        {
            try
            {
                double dValue = m_cUtl.ConvertStr2Double(cb.Text);
                if (dValue > m_min)
                {
                    dValue -= 1.0 / Math.Pow(10, m_nDecimalPoint);
                    cb.Text = dValue.ToString();
                    OnUpdateValue(cb.Text);
                }
            }
            catch (System.Exception)
            {
                return;
            }
        }
    }
}
