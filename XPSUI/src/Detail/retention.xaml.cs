/*
 * Edits job retention: four radio buttons choose no retention, hold only, hold after printing or
 * sample print. A PIN option and a folder list depend on that choice. UpdateContents reads the
 * printer settings, sets the buttons, PIN state and password, rebuilds the folder list and selects
 * the stored folder. ShowControl then hides the PIN and folder rows when retention is off.
 * RetentionButton_Checked saves a new mode and moves the folder off the quick file when that no
 * longer applies. It then repeats the row-visibility and folder-list steps itself. Other handlers
 * save the PIN flag, the digit-only PIN text and the chosen folder.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace XPSUI.Detail
{
    /// <summary>
    /// retention.xaml の相互作用ロジック
    /// </summary>
    public partial class Retention : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;

        private string[] m_strRetentionBtn;
        /// <summary>
        /// Parallel to m_strRetentionBtn by index, for example btnHoldAfterPrn at index 2 maps to
        /// retention_hold_after; both arrays must keep the same order.
        /// </summary>
        private PV_RETENTION[] m_pvRetention;

        //--------------------------------
        // 構築
        //--------------------------------
        public Retention(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }

        //
        //  コントロールの初期化
        //
        private void InitControl()
        {
            InitCtlValue();
            InitCtlLang();

            // ShowControl never changes these two controls, so they stay hidden across every later
            // refresh.
            btnGetFolder.Visibility = Visibility.Hidden;

            // フォルダ無し暗証番号ボタン非表示
            this.gridFldPwd.Visibility = Visibility.Hidden;

            //--- 表示
            UpdateContents();
        }

        //
        //  値テーブルの初期化
        //
        private void InitCtlValue()
        {
            m_strRetentionBtn = new string[] {
     "btnNone",
     "btnHoldOnly",
     "btnHoldAfterPrn",
     "btnSamplePrn"
   };

            m_pvRetention = new PV_RETENTION[] { 
     PV_RETENTION.retention_normal, 
     PV_RETENTION.retention_hold_before, 
     PV_RETENTION.retention_hold_after, 
     PV_RETENTION.retention_sample 
 };
        }

        //
        //  コントロールの言語設定
        //
        private void InitCtlLang()
        {
            this.btnNone.Content = m_cUtl.GetString("BTN_RET_NONE");
            this.btnHoldOnly.Content = m_cUtl.GetString("BTN_RET_HOLD");
            this.btnHoldAfterPrn.Content = m_cUtl.GetString("BTN_RET_AFTER_PRN");
            this.btnSamplePrn.Content = m_cUtl.GetString("BTN_RET_SAMPLE");

            this.chkPwd.Content = m_cUtl.GetString("STR_RET_PIN");
        }

        //
        //  表示更新
        //
        public void UpdateContents()
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            UpdateControl(cPrnDrv);
            // Order matters: ShowControl reads btnPwd's check state, which UpdateControl sets just
            // before.
            ShowControl(cPrnDrv);
        }

        /// <summary>
        /// コントロール状態を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // リテンション・ボタン状態
            switch (cPrnDrv.Retention.nRetention)
            {
                case PV_RETENTION.retention_hold_before:
                    btnHoldOnly.IsChecked = true;
                    break;

                case PV_RETENTION.retention_hold_after:
                    btnHoldAfterPrn.IsChecked = true;
                    break;

                case PV_RETENTION.retention_sample:
                    btnSamplePrn.IsChecked = true;
                    break;

                case PV_RETENTION.retention_normal:
                // Any unrecognised stored value is shown as no retention, without changing the
                // stored value.
                default:
                    btnNone.IsChecked = true;
                    break;
            }

            // PIN チェック状態
            chkPwd.IsChecked = cPrnDrv.Retention.bPIN;
            // Both PIN check controls follow bPIN; ShowPasswordCtl decides the password box from
            // btnPwd, not from bPIN.
            btnPwd.IsChecked = cPrnDrv.Retention.bPIN;

            // 暗証番号表示
            pwdPwd.Password = cPrnDrv.Retention.strPIN;

            // フォルダリストの作成
            MakeFolderContents(cPrnDrv);

            // フォルダの選択状態
            SelectFolder(cPrnDrv);
        }

        /// <summary>
        /// コントロールの表示状態、選択肢を更新する
        /// </summary>
        /// <param name="cPrnDrv">DEVMODE相当</param>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // PIN行の行表示・非表示制御
            ShowPasswordCtl(cPrnDrv);

            // フォルダ行の行表示・非表示制御 
            ShowFolderCtl(cPrnDrv);
        }

        /// <summary>
        ///  イベントハンドラ リテンションボタンの状態を設定する
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void RetentionButton_Checked(Object sender, RoutedEventArgs e)
        {
            RadioButton btn = (RadioButton)e.Source;
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            // Kept to detect a no-op, so re-checking the stored mode skips the save and the folder
            // rebuild below.
            PV_RETENTION nData = cPrnDrv.Retention.nRetention;

            // 変更後の値
            for (int i = 0; i < m_strRetentionBtn.Length; i++)
            {
                if (btn.Name == m_strRetentionBtn[i])
                {
                    cPrnDrv.Retention.nRetention = m_pvRetention[i];
                    break;
                }
            }

            if (cPrnDrv.Retention.nRetention == nData)
            {
                // 変更なし
                return;
            }

            // For example, moving from hold_after with the quick file to sample print stores
            // docfile_main instead. MakeFolderContents lists the quick file only for hold_after,
            // so SelectFolder would otherwise find no matching item.
            if ((cPrnDrv.Retention.nRetention != PV_RETENTION.retention_hold_after) &&
                 (cPrnDrv.Retention.nFolder == PV_DOCFILE.docfile_quick))
            {
                // 仕上り確認でないのにクイックファイルは選択できない
                cPrnDrv.Retention.nFolder = PV_DOCFILE.docfile_main;
            }

            // DEVMODEに保存
            m_cSettings.SetPrinterSettings(cPrnDrv);

            // PIN行の行表示・非表示制御
            ShowPasswordCtl(cPrnDrv);

            // フォルダ行の行表示・非表示制御 
            ShowFolderCtl(cPrnDrv);

            // フォルダリストの作成
            MakeFolderContents(cPrnDrv);

            // フォルダの選択状態
            SelectFolder(cPrnDrv);

            // Refreshes the retention summary text from the settings just saved.
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.RETENTION, cPrnDrv);
        }

        /// <summary>
        /// PIN制御 他ページ情報チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pwd_Checked(Object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked both funnel into PwdCtl so the save logic lives in one place.
            PwdCtl(true);
        }

        /// <summary>
        /// PIN制御 他ページ情報未チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Pwd_Unchecked(Object sender, RoutedEventArgs e)
        {
            PwdCtl(false);
        }

        /// <summary>
        ///  PIN制御 他ページ情報
        /// </summary>
        /// <param name="bCheck">チェック状態</param>
        private void PwdCtl(Boolean bCheck)
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // Kept so the method can return without saving when bPIN already equals bCheck.
            Boolean befPrnDrv = cPrnDrv.Retention.bPIN;

            cPrnDrv.Retention.bPIN = bCheck;
            // chkPwd is set before the comparison, so it follows bCheck even when nothing is
            // saved.
            chkPwd.IsChecked = bCheck;

            if (cPrnDrv.Retention.bPIN == befPrnDrv)
            {
                return;
            }

            m_cSettings.SetPrinterSettings(cPrnDrv);

            // Only the PIN row is redrawn; folder visibility does not depend on bPIN.
            ShowPasswordCtl(cPrnDrv);
        }

        /// <summary>
        /// パスワード行の表示・非表示を制御 
        /// </summary>
        /// <param name="cPrnDrv"></param>
        private void ShowPasswordCtl(_SC_PRN_DRIVER cPrnDrv)
        {
            // Everything is made visible first and then hidden per case, so each call starts from
            // the same state whatever the previous mode was.
            this.gridPwd.Visibility = Visibility.Visible;
            btnPwd.Visibility = Visibility.Visible;
            pwdPwd.Visibility = Visibility.Visible;

            switch (cPrnDrv.Retention.nRetention)
            {
                case PV_RETENTION.retention_normal:
                    // With no retention the whole PIN row, button and box included, is hidden.
                    this.gridPwd.Visibility = Visibility.Hidden;
                    break;

                case PV_RETENTION.retention_hold_after:
                case PV_RETENTION.retention_hold_before:
                case PV_RETENTION.retention_sample:
                default:
                    // IsChecked is a bool?, so !IsChecked == true holds only when it is false. An
                    // unchecked button hides the password box, while checked or null leaves it
                    // shown.
                    if (!btnPwd.IsChecked == true)
                    {
                        this.pwdPwd.Visibility = Visibility.Hidden;
                    }
                    break;
            }
        }

        /// <summary>
        ///  イベントハンドラ PIN入力
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void pwdPwd_PreviewTextInput(Object sender, TextCompositionEventArgs e)
        {
            // Rejects the whole input if any character is not a digit. For example, "12a" arriving
            // as one input is dropped entirely rather than keeping "12". Char.IsDigit also accepts
            // other Unicode decimal digits such as full-width ones.
            foreach (Char cInput in e.Text.ToCharArray())
            {
                if (!Char.IsDigit(cInput))
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        /// <summary>
        ///  イベントハンドラ PIN変更
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void pwdPwd_PasswordChanged(Object sender, RoutedEventArgs e)
        {
            PasswordBox ed = (PasswordBox)e.OriginalSource;
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // Writes only on a real change. Setting Password during a refresh also raises this
            // event, and the comparison keeps that refresh from saving again.
            if (cPrnDrv.Retention.strPIN != ed.Password)
            {
                cPrnDrv.Retention.strPIN = ed.Password;
                m_cSettings.SetPrinterSettings(cPrnDrv);
            }
        }

        /// <summary>
        ///   イベントハンドラ フォルダ選択
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント発生時の状態</param>
        private void listFolder_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            // Clearing the list in MakeFolderContents leaves no selection; the null check skips
            // that case so nothing is saved.
            ListBoxItem item = (ListBoxItem)this.listFolder.SelectedItem;

            if (item != null)
            {
                int[] tag = (int[])item.Tag;
                _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
                // Element 0 of the tag holds the PV_DOCFILE value that MakeFolderContents stored
                // for this item.
                cPrnDrv.Retention.nFolder = (PV_DOCFILE)tag[0];
                m_cSettings.SetPrinterSettings(cPrnDrv);
            }
        }

        /// <summary>
        /// 「フォルダ選択」ボタンクリック（処理なし）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GetFolderName_Click(Object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// フォルダ関連のコントロールを表示・非表示にする
        /// </summary>
        /// <param name="cPrnDrv"></param>
        private void ShowFolderCtl(_SC_PRN_DRIVER cPrnDrv)
        {
            PV_RETENTION nData = cPrnDrv.Retention.nRetention;

            // The folder row is shown for every retention mode except none, matching the modes for
            // which MakeFolderContents fills the list.
            if (nData == PV_RETENTION.retention_normal)
            {
                this.gridFolder.Visibility = Visibility.Hidden;
            }
            else
            {
                this.gridFolder.Visibility = Visibility.Visible;
            }
        }


        /// <summary>
        /// フォルダリストを作成する
        /// </summary>
        /// <param name="cPrnDrv"></param>
        private void MakeFolderContents(_SC_PRN_DRIVER cPrnDrv)
        {
            // Cleared on every call so repeated refreshes do not duplicate items; this also drops
            // the current selection.
            this.listFolder.Items.Clear();

            // With no retention the list stays empty, and SelectFolder then selects nothing.
            if (cPrnDrv.Retention.nRetention != PV_RETENTION.retention_normal)
            {   // ’リテンション’ページが ’印刷禁止’ でなければ、リストボックスにセットしておく

                // '主文書'と'簡易文書'
                ListBoxItem ctlFolder;
                Int32[] data;

                // 出力文書フォルダの種類はリテンション種類により異なる
                if (cPrnDrv.Retention.nRetention == PV_RETENTION.retention_hold_after)
                {   // 仕上り確認
                    // The quick file is listed first and only for hold_after. For example,
                    // hold_after gives [quick, main], while hold only or sample gives [main].
                    ctlFolder = new ListBoxItem();
                    ctlFolder.Content = m_cUtl.GetString("STR_RET_QUICKFILE");					// '簡易文書'
                    data = new Int32[2];
                    data[0] = (int)PV_DOCFILE.docfile_quick;
                    ctlFolder.Tag = data;
                    this.listFolder.Items.Add(ctlFolder);
                }

                // 主文書は仕上り確認でなくても選択肢に加える
                ctlFolder = new ListBoxItem();
                ctlFolder.Content = m_cUtl.GetString("STR_RET_MAINFOLDER");				// '主文書'
                data = new Int32[2];
                data[0] = (int)PV_DOCFILE.docfile_main;
                ctlFolder.Tag = data;
                this.listFolder.Items.Add(ctlFolder);
            }
        }

        /// <summary>
        /// フォルダ選択肢の指定
        /// </summary>
        /// <param name="cPrnDrv"></param>
        private void SelectFolder(_SC_PRN_DRIVER cPrnDrv)
        {
            // Linear search by tag value. If no item carries nFolder, the list stays unselected
            // after MakeFolderContents cleared it.
            for (var i = 0; i < listFolder.Items.Count; i++)
            {
                ListBoxItem item = (ListBoxItem)this.listFolder.Items[i];
                int[] data = (int[])item.Tag;
                if (data[0] == (int)cPrnDrv.Retention.nFolder)
                {
                    // Changing SelectedIndex raises listFolder_SelectionChanged, which stores the
                    // same folder value again.
                    listFolder.SelectedIndex = i;
                    break;
                }
            }
        }

        // CTRL+V による入力プレビュー除去（PreviewKeyDown）
        private void edPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Blocks the key only when V and either Ctrl key are down, so a plain V still reaches
            // the box.
            if (m_cUtl.GetKeyStatus(Key.V))
            {
                if (m_cUtl.GetKeyStatus(Key.LeftCtrl) || m_cUtl.GetKeyStatus(Key.RightCtrl))
                {
                    e.Handled = true;
                }
            }
        }

    }
}
