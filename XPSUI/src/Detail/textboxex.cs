/*
 * Limits length by Shift_JIS byte count. A class handler for the start of text input and the paste
 * handler each snapshot the text and selection and set IsTextCompositionProcessing, which lifts
 * the base limit. Each preview input and paste then queues OnCompositionComplete on the
 * dispatcher. It runs after the base box has inserted the text, trims the insertion with
 * ApplyMaxByteLength and restores the base limit. Each trim consumes the snapshot, so a trim
 * without a fresh snapshot throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace XPSUI.Detail
{
    /// <summary>
    /// Text box whose MaxLength counts Shift_JIS bytes, not characters. The limit is lifted while
    /// an IME composition or a paste is open and enforced once the text is committed.
    /// </summary>
    public class TextBoxEx : TextBox
    {
        /// <summary>
        /// While true, base.MaxLength is held at 0, which TextBox treats as no limit.
        /// </summary>
        private bool isTextCompositionProcessing;
        /// <summary>
        /// Registered on TextBoxEx with default 0, meaning no limit; it holds the byte limit and
        /// hides TextBox.MaxLength.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty;
        delegate void CompositionCompleteDelegate();

        static TextBoxEx()
        {
            // Changes are routed through OnMaxLengthChangedThunk so the base limit is updated only
            // outside a composition.
            TextBoxEx.MaxLengthProperty = DependencyProperty.Register("MaxLength", typeof(int), typeof(TextBoxEx),
                new UIPropertyMetadata(0, new PropertyChangedCallback(TextBoxEx.OnMaxLengthChangedThunk)));
            EventManager.RegisterClassHandler(typeof(TextBoxEx),
                TextCompositionManager.PreviewTextInputStartEvent, new TextCompositionEventHandler(OnPreviewTextInputStart));
            EventManager.RegisterClassHandler(typeof(TextBoxEx),
                DataObject.PastingEvent, new DataObjectPastingEventHandler(OnPasting));
        }

        /// <summary>
        /// A paste goes through no text composition, so it takes the same snapshot here and is
        /// trimmed to the byte limit once the base TextBox has inserted it.
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            TextBoxEx textBoxEx = (TextBoxEx)sender;
            // Passes null event args, which OnPreviewTextInputStart never reads.
            OnPreviewTextInputStart(sender, null);
            // Queued rather than run now, so it runs after the base TextBox has inserted the
            // pasted text.
            textBoxEx.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompositionCompleteDelegate(textBoxEx.OnCompositionComplete));
        }

        private static void OnPreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            TextBoxEx textBoxEx = (TextBoxEx)sender;

            // This snapshot of text, caret and selection is what ApplyMaxByteLength rebuilds from
            // when the result is too long.
            textBoxEx.committedText = textBoxEx.Text;
            textBoxEx.textInputStartSelectionStart = textBoxEx.SelectionStart;
            textBoxEx.textInputStartSelectionLength = textBoxEx.SelectionLength;

            textBoxEx.IsTextCompositionProcessing = true;
        }
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // Queued before base handling; at Normal priority it runs after this input has reached
            // the text, so the trim sees the committed result.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompositionCompleteDelegate(this.OnCompositionComplete));
            base.OnPreviewTextInput(e);
        }
        private void OnCompositionComplete()
        {
            // Trimming comes before restoring the base limit, so the base character limit never
            // cuts the text on its own first.
            this.ApplyMaxByteLength();
            this.IsTextCompositionProcessing = false;
        }
        /// <summary>
        /// Text before the input began; null when no snapshot is pending.
        /// </summary>
        string committedText;
        int textInputStartSelectionStart;
        int textInputStartSelectionLength;
        private bool IsTextCompositionProcessing
        {
            get
            {
                return this.isTextCompositionProcessing;
            }
            set
            {
                this.isTextCompositionProcessing = value;
                if (this.isTextCompositionProcessing)
                {
                    base.MaxLength = 0;
                }
                else
                {
                    // Restores the byte limit value as the base TextBox's character limit.
                    base.MaxLength = MaxLength;
                }
            }
        }
        public int MaxLength
        {
            get
            {
                return (int)GetValue(TextBoxEx.MaxLengthProperty);
            }

            set
            {
                SetValue(TextBoxEx.MaxLengthProperty, value);
            }
        }
        static void OnMaxLengthChangedThunk(DependencyObject d,
               DependencyPropertyChangedEventArgs e)
        {
            TextBoxEx that = (TextBoxEx)d;
            // During a composition the new value is only stored; the IsTextCompositionProcessing
            // setter applies it when the composition ends.
            if (!that.IsTextCompositionProcessing)
            {
                that.SetValue(TextBox.MaxLengthProperty, (int)e.NewValue);
            }
        }
        /// <summary>
        /// Character-count counterpart of ApplyMaxByteLength, with the same snapshot precondition
        /// and rebuild steps.
        /// </summary>
        private void ApplyMaxLength()
        {
            if (this.committedText == null)
            {
                throw new InvalidProgramException();
            }

            string oldText = this.committedText;

            this.committedText = null;
            int maxLength = MaxLength;
            if (maxLength == 0)
            {
                // 何もしない
                return;
            }

            string newText = base.Text;

            if (newText.Length <= maxLength)
            {
                // 上限に達していない
                return;
            }

            if (this.CanUndo)
            {
                this.Undo();
            }

            this.BeginChange();
            try
            {
                int textInputStartSelectionStart;
                int textInputStartSelectionLength;

                textInputStartSelectionStart = this.textInputStartSelectionStart;
                textInputStartSelectionLength = this.textInputStartSelectionLength;

                string removedText = oldText.Remove(textInputStartSelectionStart, textInputStartSelectionLength);

                if (removedText.Length >= maxLength)
                {
                    // 上限長さは「変換中文字列削除後の文字列長」以下であるから、
                    // 結果文字列長が上限に満たないという事態は起こりえない

                    base.Text = removedText;
                    base.SelectionStart = textInputStartSelectionStart;
                }
                else
                {
                    // 上限−「変換中文字列削除後の文字列長」分の文字数だけ、挿入文字列をテキストに挿入する

                    int insertLength;

                    insertLength = maxLength - removedText.Length;

                    string preText;
                    string insertString;
                    string postText;
                    int selectionStart;

                    // 確定文字列＋挿入文字列＋変換待文字列＋変換中文字列　から
                    // 挿入文字列の挿入位置の後ろ（挿入文字列の先頭位置〜）の文字列を削除すると、
                    // 確定文字列＋挿入文字列＋変換待文字列
                    // となる。これが原文字列である
                    preText = removedText.Substring(0, textInputStartSelectionStart);

                    // 挿入文字列＝確定文字列＋挿入文字列＋変換待文字列＋変換中文字列　から
                    // 挿入文字列全体を削除すると、新文字列から確定文字列と変換中文字列を取り去った文字列、
                    // つまり、挿入文字列となる。また、挿入する長さも分かっている
                    insertString = newText.Substring(textInputStartSelectionStart, insertLength);

                    // 確定文字列＋挿入文字列＋変換待文字列＋変換中文字列　から
                    // 原文字列の長さ分の文字列を削除すると、変換待文字列を含んだ文字列となる
                    postText = removedText.Substring(textInputStartSelectionStart);
                    // 文字挿入位置＝確定文字列＋挿入文字列の文字数分のインデックスがカーソル位置
                    selectionStart = textInputStartSelectionStart + insertLength;

                    base.Text = preText + insertString + postText;
                    base.SelectionStart = selectionStart;
                }
            }
            finally
            {
                this.EndChange();
            }
        }

        private void ApplyMaxByteLength()
        {
            if (this.committedText == null)
            {
                // Precondition: OnPreviewTextInputStart or OnPasting must have stored a snapshot
                // since the last trim.
                throw new InvalidProgramException();
            }

            string oldText = this.committedText;

            // Clearing here consumes the snapshot, so each trim pairs with exactly one snapshot.
            this.committedText = null;
            int maxLength = MaxLength;
            // A limit of 0 means unlimited, so no trimming is done.
            if (maxLength == 0)
            {
                // 何もしない
                return;
            }

            string newText = base.Text;

            // Example: with limit 6, snapshot "ab" and caret 2, committing "あいう" gives "abあいう" at
            // 8 bytes, which exceeds 6 and continues below.
            if (GetByteLength(newText) <= maxLength)
            {
                // 上限に達していない
                return;
            }

            if (this.CanUndo)
            {
                // Reverts the inserted text when the undo stack allows it; the text is then set
                // from the snapshot in either case.
                this.Undo();
            }

            // BeginChange and EndChange group the rebuild into one change, and finally ensures
            // EndChange runs even if a step throws.
            this.BeginChange();
            try
            {
                int textInputStartSelectionStart;
                int textInputStartSelectionLength;

                textInputStartSelectionStart = this.textInputStartSelectionStart;
                textInputStartSelectionLength = this.textInputStartSelectionLength;

                string removedText = oldText.Remove(textInputStartSelectionStart, textInputStartSelectionLength);

                // The snapshot minus its selected range already fills the limit, so the whole
                // insertion is dropped and the caret goes back to where input started.
                if (GetByteLength(removedText) >= maxLength)
                {
                    // 上限長さは「変換中文字列削除後の文字列バイト長」以下であるから、
                    // 結果文字列バイト長が上限に満たないという事態は起こりえない

                    base.Text = removedText;
                    base.SelectionStart = textInputStartSelectionStart;
                }
                else
                {
                    // 確定文字列＋挿入文字列＋変換待文字列＋変換中文字列　から
                    // 挿入文字列の挿入位置の後ろ（挿入文字列の先頭位置〜）の文字列を削除すると、
                    // 確定文字列＋挿入文字列＋変換待文字列
                    // となる。これが原文字列である
                    string preText = removedText.Substring(0, textInputStartSelectionStart);

                    // Continuing the example: 6 minus 2 leaves 4 bytes, and 5 minus 2 gives 3
                    // inserted characters.
                    int insertByteLength = maxLength - GetByteLength(removedText);
                    int insertCharacterNumber = newText.Length - removedText.Length;
                    string insertString = "";
                    int compositionStrLen = 0;

                    for (int i = 0; i < insertCharacterNumber; i++)
                    {
                        string str = newText[textInputStartSelectionStart + i].ToString();
                        int byteLength = this.GetByteLength(str);
                        compositionStrLen += byteLength;
                        // Stops at the first character that would pass the budget. In the example
                        // あ (2 bytes) and い (4 in total) fit, and う would reach 6, so the result
                        // is "abあい".
                        if (compositionStrLen > insertByteLength)
                        {
                            break;
                        }

                        insertString += str;
                    }

                    string postText = removedText.Substring(textInputStartSelectionStart);

                    // The caret lands after the kept insertion, at index 4 in the example.
                    int selectionStart = textInputStartSelectionStart + insertString.Length;

                    base.Text = preText + insertString + postText;
                    base.SelectionStart = selectionStart;
                }
            }
            finally
            {
                this.EndChange();
            }
        }

        private int GetByteLength(string str)
        {
            // Counts the bytes the string takes in Shift_JIS; every limit check and the
            // per-character budget above use this count.
            Encoding encoding = Encoding.GetEncoding("Shift_JIS");
            return encoding.GetByteCount(str);
        }
    }
}
