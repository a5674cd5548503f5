/*
 * Hosts the printer property UI: a tab strip, a field of settings buttons, a detail area, a mimic
 * image, version text and a preset button. The constructor creates the shared CUtility and
 * CSettings before InitControl builds the child controls, which read those objects back through
 * GetClass. Views switch by visibility. Mode 0 of HideTabAndSettings opens a detail page from a
 * settings button, and mode 1 opens the preset list; ShowTabAndSettings with the same mode returns
 * to the settings view. Applying a preset from the button's menu replaces the settings but keeps
 * the current PIN, login, account and watermark fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using System.Text;
using XPSUI.Detail;

namespace XPSUI
{
    /// <summary>
    /// MainProp.xaml の相互作用ロジック
    /// </summary>
    public partial class MainProp : UserControl
    {
        /// <summary>
        /// Raised by callOnPropSheetChanged, which discards any exception thrown by the call.
        /// </summary>
        public delegate void PropSheetChangedHandler();
        public event PropSheetChangedHandler OnPropSheetChanged;

        /// <summary>
        /// Raised by callOnTabKeyMoved.
        /// </summary>
        public delegate void TabKeyMovedHandler();
        public event TabKeyMovedHandler OnTabKeyMoved;

        /// <summary>
        /// Public so the detail pages can reach it; PaperSelection, for example, refreshes button
        /// text through it.
        /// </summary>
        public SettingsField _SettingsField;
        public TabField _TabField;
        public MimicImage _MimicImage;
        private DetailBase _DetailBase;
        private UserSettings _UserSettings;

        /// <summary>
        /// Created in the constructor and returned by GetClass, so the child controls that ask for
        /// it all share this one settings object.
        /// </summary>
        private CSettings m_cSettings = null;
        private CUtility m_cUtl = null;
        private CKeyBord m_cKeybord = null;

        /// <summary>
        /// The settings button that opened the current detail page; ShowTabAndSettings(0) returns
        /// focus to it.
        /// </summary>
        private Control m_ctlSettingsField;
        private bool m_bFirstLoaded = false;
        /// <summary>
        /// Second row of the preset button. It shows the name of the matching or last applied
        /// preset, or stays empty when none matches.
        /// </summary>
        private TextBlock m_txtUserSettingsValue;

        /// <summary>
        /// us_factory stands for the factory default preset; 0 up to the preset count minus one
        /// index saved presets; us_untitled is set when the current settings match neither.
        /// </summary>
        private Int32 m_nUserSettingNumber;

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="objSrcSettings">プリンタ設定値へのポインタ</param>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public MainProp(IntPtr objSrcSettings)
        {
            InitializeComponent();

            m_cUtl = new CUtility();
            //Retention Code処理などのため、先にCSettingsのインスタンスを生成する
            m_cSettings = new CSettings(this, objSrcSettings);

            Resources = m_cUtl.GetResource();
            // The font family name comes from the localized string table, so each language can set
            // its own font.
            FontFamily = new FontFamily(m_cUtl.GetString("FONT_FAMILY"));

            // Runs last, because the child controls built there call GetClass in their
            // constructors (as VersionInfo does) and need m_cSettings and m_cUtl already assigned.
            InitControl();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール設定処理
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void InitControl()
        {
            // InitCtlValue attaches the menu handler and InitCtlLang builds the preset button
            // content before any child control exists.
            InitCtlValue();
            InitCtlLang();

            // Created before the child controls, so a GetClass(K_CLASS.CKeyBord) call made while
            // they are built does not get null.
            m_cKeybord = new CKeyBord(this);

            // Each child receives this instance and reaches the shared objects through it.
            _TabField = new TabField(this);
            _SettingsField = new SettingsField(this);
            _DetailBase = new DetailBase(this);
            _MimicImage = new MimicImage(this);

            //SettingsFieldにボタンを実装
            _SettingsField.ButtonMake();

            //各フィールドにaddChild
            SettingsField.Children.Add(_SettingsField);
            // Each child goes into its named grid from the XAML layout. The detail grid is then
            // collapsed until a settings button opens a page.
            TabField.Children.Add(_TabField);
            DetailField.Children.Add(_DetailBase);
            MimicImage.Children.Add(_MimicImage);

            //Detailページ非表示
            DetailField.Visibility = Visibility.Collapsed;
            // Hidden, not Collapsed, so the preset list is laid out before its Loaded handler
            // sizes the columns from its width.
            gridUserSettings.Visibility = Visibility.Hidden;

            // Registers the first and last keyboard focus targets with CKeyBord: the first comes
            // from the settings field and the last is the preset button.
            m_cKeybord.SetFirstKeybordFocus(m_cKeybord.GetSettingsFieldKeybordFocus(true));
            m_cKeybord.SetLastKeybordFocus(btnUserSettings);

            //バージョン情報を表示
            grVersionInfo.Children.Add(new VersionInfo(this));

            //ユーザー設定ボタンの中身を生成
            MakeUserSettingsButton();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール値の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void InitCtlValue()
        {
            // Starts as an empty menu; its items are created each time it opens, in con_Opened.
            btnUserSettings.ContextMenu = new ContextMenu();
            btnUserSettings.ContextMenu.Opened += new RoutedEventHandler(con_Opened);
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール文言の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void InitCtlLang()
        {
            //ユーザ設定ボタンの内容
            Grid grButtonBackground = new Grid();

            // Two star rows of 0.5 each split the button height evenly between the caption and the
            // value.
            for (int RowCount = 0; RowCount < 2; RowCount++)
            {
                //行定義を追加（２行）
                RowDefinition rowdef = new RowDefinition();
                rowdef.Height = new GridLength(0.5, GridUnitType.Star);
                grButtonBackground.RowDefinitions.Add(rowdef);
            }

            //１行目　ユーザー設定の文字列
            TextBlock strButtonCaption = new TextBlock();
            strButtonCaption.Text = m_cUtl.GetString("BTN_SHARED_USRSET");
            strButtonCaption.TextAlignment = TextAlignment.Center;
            strButtonCaption.VerticalAlignment = VerticalAlignment.Center;
            strButtonCaption.TextWrapping = TextWrapping.Wrap;
            strButtonCaption.Padding = new Thickness(8, 4, 8, 4);
            Grid.SetRow(strButtonCaption, 0);
            grButtonBackground.Children.Add(strButtonCaption);

            //２行目　ユーザー設定の値
            m_txtUserSettingsValue = new TextBlock();
            // The value line is underlined and uses a fixed size of 12 units, independent of the
            // control's font size.
            m_txtUserSettingsValue.TextAlignment = TextAlignment.Center;
            m_txtUserSettingsValue.TextDecorations = TextDecorations.Underline;

            m_txtUserSettingsValue.VerticalAlignment = VerticalAlignment.Center;
            m_txtUserSettingsValue.FontSize = 12;
            Grid.SetRow(m_txtUserSettingsValue, 1);
            grButtonBackground.Children.Add(m_txtUserSettingsValue);

            // The grid replaces any content the XAML gave the button. MainProp_Loaded later casts
            // the content back to Grid, so it must remain a Grid.
            btnUserSettings.Content = grButtonBackground;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// メインウィンドウがロードされました。
        /// </summary>
        /// <param name="sender">MainPropコントロール</param>
        /// <param name="e" />
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void MainProp_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control re-enters the visual tree; the flag makes
            // sure the height is applied only once.
            if (!m_bFirstLoaded)
            {
                Grid grButtonBackground = (Grid)btnUserSettings.Content;
                // The inner grid takes 60 percent of the rendered button height. Example: a
                // 50-unit button gives a 30-unit grid, split into two 15-unit rows.
                grButtonBackground.Height = (btnUserSettings.ActualHeight) * 6 / 10;

                m_bFirstLoaded = true;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// フォーカスイベント要求
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void callOnTabKeyMoved()
        {
            // Lets child controls raise OnTabKeyMoved, since an event can only be invoked from
            // inside its declaring class.
            OnTabKeyMoved();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// フォーカスグループのキーフォーカスの移動
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void UserControl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

            // Tab key && Shift key check ----->
            Boolean TabStatus = m_cUtl.GetTabStatus();
            // Focus is moved only when GetTabStatus reports Tab. With Shift it moves backward
            // (false), and without Shift forward (true). The handler runs both when keyboard focus
            // enters the control and when it leaves.
            Boolean shiftState = m_cUtl.GetShiftStatus();
            if (TabStatus)
            {
                if (shiftState)
                    m_cKeybord.exeKeybordFocus(false);
                else
                    m_cKeybord.exeKeybordFocus(true);
            }
            // <---------------

            return;
        }
        /// ------------------------------------------------------------------------
        /// <summary>
        /// 指定されたタブボタンのフィールドを表示または非表示化を行うます。
        /// </summary>
        /// <param name="tab">タブ番号</param>
        /// <param name="bShow">true:表示 false:非表示</param>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void ShowSettingsField(K_TAB tab, Boolean bShow)
        {
            // The tab is mapped to a button number, which indexes the settings field's grid array.
            // Collapsed removes the grid from layout rather than only hiding it.
            int nTabbtnNumber = m_cSettings.GetTabBtnNumber(tab);

            //指定されたタブを表示又は非表示化
            if (bShow)
            {
                _SettingsField.m_Grid[nTabbtnNumber].Visibility = Visibility.Visible;
            }
            else
            {
                _SettingsField.m_Grid[nTabbtnNumber].Visibility = Visibility.Collapsed;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// TabAndSettingsを隠し、引数の項目の詳細設定を表示する。
        /// </summary>
        /// <param name="ctlSettingsField">親ボタンコントロール</param>
        /// <param name="nMode">0:通常表示、1:ユーザ設定表示</param>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void HideTabAndSettings(Control ctlSettingsField, Int32 nMode)
        {
            // Mode 0 opens a detail page. Any other value opens the preset list and ignores
            // ctlSettingsField, which is why UserSettingsButton_Click passes null.
            if (nMode == 0)
            {
                GridTabAndSettings.Visibility = Visibility.Collapsed;

                /*コールした各種ボタンダイアログを表示しボタンの説明を表示させる*/
                Int32[] nArgs = (Int32[])ctlSettingsField.Tag;
                // The button's Tag must be an Int32 array with at least two entries. Element 0 is
                // passed on unchanged, and element 1 is the detail setting to show.
                _DetailBase.Show(nArgs[0], (K_DETAIL_SETTING)nArgs[1]);

                DetailField.Visibility = Visibility.Visible;
                // Remembered so that ShowTabAndSettings(0) can return focus to this button.
                m_ctlSettingsField = ctlSettingsField;
            }
            else
            {
                /*ユーザ設定画面を表示する*/
                gridSettingsALL.Visibility = Visibility.Collapsed;

                // The preset list starts from m_nUserSettingNumber, as found by
                // MakeUserSettingsButton or set by UserSettingsButtonContents.
                _UserSettings.Initialize(m_nUserSettingNumber);
                gridUserSettings.Visibility = Visibility.Visible;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// TabAndSettingsを表示し、DetailBaseAllを閉じます。
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void ShowTabAndSettings(Int32 nMode)
        {
            // Must be called with the mode that opened the view. Mode 0 relies on
            // m_ctlSettingsField having been set by HideTabAndSettings or SetSettingsFieldFocus.
            if (nMode == 0)
            {
                //Settings画面を表示する
                DetailField.Visibility = Visibility.Collapsed;
                GridTabAndSettings.Visibility = Visibility.Visible;
                // The first focus target is taken again from the settings field each time this
                // view comes back.
                m_cKeybord.SetFirstKeybordFocus(m_cKeybord.GetSettingsFieldKeybordFocus(true));
                m_ctlSettingsField.Focus();
            }
            else
            {
                //ユーザ設定画面を隠しSettings画面を表示する
                btnUserSettings.Visibility = Visibility.Visible;
                // Reverses UserSettingsButton_Click, which collapsed the preset button before
                // opening the list.
                gridUserSettings.Visibility = Visibility.Collapsed;
                gridSettingsALL.Visibility = Visibility.Visible;
                btnUserSettings.Focus();
            }
        }
        /// <summary>
        /// Sets the button that ShowTabAndSettings(0) will focus, without opening a detail page.
        /// </summary>
        public void SetSettingsFieldFocus(Control ctlSettingsField)
        {
            m_ctlSettingsField = ctlSettingsField;
        }
        /// ------------------------------------------------------------------------
        /// <summary>
        /// プロパティダイアログの変更があったことをポータルにユーザコントロールかを
        /// 該当システムにとおし通知しイベントハンドラを指定する。
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void callOnPropSheetChanged()
        {
            // Any exception from the call is discarded, including the one raised when no handler
            // is attached.
            try
            {
                OnPropSheetChanged();
            }
            catch (Exception) { }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ボタンのイメージを更新
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void UpdateBtnImage()
        {
            // The null checks in these forwarding methods let them be called before InitControl
            // has created the child controls.
            if (_DetailBase != null)
            {
                _DetailBase.UpdateBtnImage();
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ミミックのイメージを更新
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void UpdateMimicImage()
        {
            if (_MimicImage != null)
            {
                _MimicImage.Show();
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロールの見えやすさ、可用性の再計算
        /// </summary>
        /// <param name="CallDlg">計算の起点となったコントロール</param>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void UpdateContents(UserControl CallDlg)
        {
            // Recalculation goes to the detail pages first, with the calling control passed along.
            // The settings field buttons are refreshed after that.
            if (_DetailBase != null)
            {
                _DetailBase.UpdateContents(CallDlg);
            }

            if (_SettingsField != null)
            {
                _SettingsField.HideButton();
            }

        }
        /// <summary>
        /// This overload refreshes the detail page for one setting only and leaves the settings
        /// field untouched.
        /// </summary>
        public void UpdateContents(K_DETAIL_SETTING setting)
        {
            if (_DetailBase != null)
            {
                _DetailBase.UpdateContents(setting);
            }
        }

        /// <summary>
        /// Returns null while the detail base has not been created.
        /// </summary>
        public UserControl GetWatermarksDlg()
        {
            if (_DetailBase != null)
            {
                return _DetailBase.GetWatermarksDlg();
            }

            return null;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// プリンタドライバの必要情報を取得
        /// </summary>
        /// <param name="objDstSettings">プリンタ設定値へのポインタ</param>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void GetUIInfo(IntPtr objDstSettings)
        {
            //UIの初期状態による値書き換えは吸収する
            m_cSettings.UIMargin(PV_UI_MARGIN.ui_end);
            // The conversion into the caller's settings is enclosed by UIMargin(ui_end) before it
            // and UIMargin(ui_start) after it, in that order. The two calls must stay paired
            // around the conversion.
            m_cSettings.XPSUItoDEVMODE(ref objDstSettings);
            //UIの初期状態による値書き換えは吸収する
            m_cSettings.UIMargin(PV_UI_MARGIN.ui_start);
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        ///  Detail内が入力可能な状態であるか確認します。
        /// </summary>
        /// <returns>
        ///  入力可能な状態であればTrueを返します。
        /// </returns>
        /// <since>
        ///  2010/01/05
        /// </since>
        /// ------------------------------------------------------------------------
        public Boolean CheckUIValue()
        {
            // This first check passes false, while the deferred one uses the parameterless
            // overload. The result of this first check is returned at once, and the deferred
            // check's result is not used.
            Boolean bRet = _DetailBase.CheckUIValue(false);

            // The deferred check is queued on the dispatcher at Normal priority and runs after the
            // current event has finished.
            if (!bRet)
            {
                //別クラスのUIが開いている時、開いているUIを操作するとエラーになるため
                //メッセージが閉じてからエラーを出力するように処理を回避
                Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    (CheckUIValueHandler)CheckUIValueDelegate);
            }
            return bRet;
        }

        /// <summary>
        /// Matches the signature of CheckUIValueDelegate so it can be passed to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        public delegate bool CheckUIValueHandler();

        public Boolean CheckUIValueDelegate()
        {
            Boolean bRet = _DetailBase.CheckUIValue();

            return bRet;
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザー設定ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender">トリガーとなったオブジェクト</param>
        /// <param name="e" />
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void UserSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            // Invalid input on the open detail page blocks the switch, and marking the event
            // handled stops it from routing further.
            if (!_DetailBase.CheckUIValue()) //エラーメッセージを表示。
            {
                e.Handled = true;
                return;
            }

            // The preset button is collapsed while its list is shown; ShowTabAndSettings(1) makes
            // it visible again.
            btnUserSettings.Visibility = Visibility.Collapsed;
            HideTabAndSettings(null, 1);
        }


        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザー設定ボタンの中身を定義します
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void MakeUserSettingsButton()
        {
            // The preset list control is created once and kept in gridUserSettings.
            // HideTabAndSettings and con_Opened rely on it existing afterwards.
            if (_UserSettings == null)
            {
                _UserSettings = new UserSettings(this);
                gridUserSettings.Children.Add(_UserSettings);
            }

            // Stays empty unless a preset matches, which leaves the value line blank.
            String wszName = "";

            //現在の設定値
            _SC_PRN_DRIVER CurrentSettings = m_cSettings.GetPrinterSettings();

            //参照渡し渡す値を作る
            _SC_PRN_DRIVER DriverSettings;
            // The watermark array of the scratch settings is sized from the default settings
            // before the factory default is read into it by reference.
            _SC_PRN_DRIVER DefaultDriverSettings = m_cSettings.GetDefaultSettings();
            DriverSettings = new _SC_PRN_DRIVER();
            DriverSettings.Watermark.WM = new _SC_WATERMARK_MEMBER[DefaultDriverSettings.Watermark.WM.Length ];
            //ファクトリデフォルトのドライバ設定値
            m_cSettings.GetFactoryDefault(ref DriverSettings);

            //現在の設定値がファクトリデフォルトと同じならファクトリデフォルトの設定
            if (_UserSettings.CheckEqual(CurrentSettings, DriverSettings))
            {
                // Example: if the current settings equal the factory default, the button shows the
                // factory name and the number becomes us_factory. The presets are not checked
                // then, even if one also matches.
                _UserSettings.GetSettingName((int)PV_USER_SETTING.us_factory, ref wszName);
                m_nUserSettingNumber = (int)PV_USER_SETTING.us_factory;
            }
            else//違うならユーザ設定値を総当たり
            {
                m_nUserSettingNumber = (int)PV_USER_SETTING.us_untitled;
                _SC_PRN_DRIVER UserDriverSettings = new _SC_PRN_DRIVER();
                // The first matching preset wins. If nothing matches, the number stays us_untitled
                // and the name stays empty.
                for (int i = 0, max = _UserSettings.GetCount(); i < max; ++i)
                {
                    _UserSettings.GetSetting(i, ref UserDriverSettings);
                    if (_UserSettings.CheckEqual(CurrentSettings, UserDriverSettings))
                    {
                        _UserSettings.GetSettingName(i, ref wszName);
                        m_txtUserSettingsValue.Text = wszName;
                        m_nUserSettingNumber = i;
                        break;
                    }
                }
            }

            // Written on every path, so a previous name is cleared when nothing matches.
            m_txtUserSettingsValue.Text = wszName;
        }
        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザー設定ボタンの中に値(文字列)を入れる
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        public void UserSettingsButtonContents(Int32 nNumber)
        {
            // The number is stored even when the preset list does not exist yet. In that case the
            // displayed name is simply left unchanged.
            String wszName = "";

            //最後に使用したユーザ設定値を保持する
            m_nUserSettingNumber = nNumber;

            /*再度生成する意味もあるので、念のためnullチェック*/
            /*設定値から名前を取り出す*/
            if (_UserSettings != null)
            {
                // nNumber may be us_factory or a preset index, since ClickContextMenu passes
                // either.
                _UserSettings.GetSettingName(nNumber, ref wszName);
                m_txtUserSettingsValue.Text = wszName;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザー設定ボタンのコンテキストメニューを定義します
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void con_Opened(object sender, RoutedEventArgs e)
        {
            // The menu is rebuilt on every opening, so it always reflects the presets as they are
            // at that moment.
            ContextMenu cm = (ContextMenu)e.Source;
            cm.Items.Clear();/*クリアー*/

            MenuItem item;
            String strTmp = "";

            /*ファクトリーデフォルト*/
            item = new MenuItem();
            // Menu items take this control's font size explicitly.
            item.FontSize = this.FontSize;
            // The factory default always comes first in the menu and is tagged us_factory, the
            // same number ClickContextMenu checks.
            _UserSettings.GetSettingName((int)PV_USER_SETTING.us_factory, ref strTmp);
            item.Header = strTmp;
            item.Click += new RoutedEventHandler(ClickContextMenu);
            item.Tag = (int)PV_USER_SETTING.us_factory;
            cm.Items.Add(item);

            int nMax;
            // Preset items are numbered 0 up to GetCount() minus one, and each item's Tag holds
            // that index for ClickContextMenu.
            nMax = _UserSettings.GetCount();
            for (int i = 0; i < nMax; ++i)
            {
                item = new MenuItem();
                item.FontSize = this.FontSize;
                //string
                _UserSettings.GetSettingName(i, ref strTmp);
                item.Header = strTmp;

                //コールバック関数
                item.Click += new RoutedEventHandler(ClickContextMenu);

                item.Tag = i;
                //追加します
                cm.Items.Add(item);
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザー設定ボタンのコンテキストメニュー押下イベントハンドラ
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-11</since>
        /// ------------------------------------------------------------------------
        private void ClickContextMenu(object sender, RoutedEventArgs e)
        {
            // e.Source is the clicked MenuItem, and its Tag is us_factory or a preset index set in
            // con_Opened. The chosen settings then replace the current ones. After that, the
            // button texts, availability, button images and mimic image are refreshed, and finally
            // the preset button shows the chosen name.
            MenuItem item = (MenuItem)e.Source;
            Int32 nTmp = (int)item.Tag;
            //現在の設定値
            _SC_PRN_DRIVER CurrentSettings = m_cSettings.GetPrinterSettings();

            //参照渡し渡す値を作る
            _SC_PRN_DRIVER DriverSettings;
            // A fresh settings object, with a watermark array of the default length, receives the
            // chosen values by reference.
            _SC_PRN_DRIVER DefaultDriverSettings = m_cSettings.GetDefaultSettings();
            DriverSettings = new _SC_PRN_DRIVER();
            DriverSettings.Watermark.WM = new _SC_WATERMARK_MEMBER[DefaultDriverSettings.Watermark.WM.Length ];
            /*ファクトリーデフォルトを適用する*/
            if (nTmp == (int)PV_USER_SETTING.us_factory)
            {
                m_cSettings.GetFactoryDefault(ref DriverSettings);
            }
            else /*選択したユーザ設定値を適用する*/
            {
                _UserSettings.GetSetting(nTmp, ref DriverSettings);
            }

            //各種コードの値は復帰させます…
            DriverSettings.Retention.bPIN = CurrentSettings.Retention.bPIN;
            // The PIN and its flag are carried over from the current settings, so applying a
            // preset or the factory default leaves them as they were.
            DriverSettings.Retention.strPIN = CurrentSettings.Retention.strPIN;

            // Login name, password and account number, each with its flag, are likewise kept from
            // the current settings.
            DriverSettings.UserAuth.bLoginName = CurrentSettings.UserAuth.bLoginName;
            DriverSettings.UserAuth.strLoginName = CurrentSettings.UserAuth.strLoginName;

            DriverSettings.UserAuth.bLoginPassword = CurrentSettings.UserAuth.bLoginPassword;
            DriverSettings.UserAuth.strLoginPassword = CurrentSettings.UserAuth.strLoginPassword;

            DriverSettings.UserAuth.bAccountNum = CurrentSettings.UserAuth.bAccountNum;
            DriverSettings.UserAuth.strAccountNum = CurrentSettings.UserAuth.strAccountNum;

            // Each watermark field listed here is copied from the current settings, so the chosen
            // preset's values for these fields are replaced. The loop uses the current array's
            // length to index the default-sized array, so it relies on that array being at least
            // as long.
            for (Int32 i = 0; i < CurrentSettings.Watermark.WM.Length; ++i)
            {
                DriverSettings.Watermark.WM[i].bFirstPageOnly = CurrentSettings.Watermark.WM[i].bFirstPageOnly;
                DriverSettings.Watermark.WM[i].colorRef = CurrentSettings.Watermark.WM[i].colorRef;
                DriverSettings.Watermark.WM[i].dwPosX = CurrentSettings.Watermark.WM[i].dwPosX;
                DriverSettings.Watermark.WM[i].dwPosY = CurrentSettings.Watermark.WM[i].dwPosY;
                DriverSettings.Watermark.WM[i].lfFaceName = CurrentSettings.Watermark.WM[i].lfFaceName;
                DriverSettings.Watermark.WM[i].nAngle = CurrentSettings.Watermark.WM[i].nAngle;
                DriverSettings.Watermark.WM[i].nSize = CurrentSettings.Watermark.WM[i].nSize;
                DriverSettings.Watermark.WM[i].szMainWM = CurrentSettings.Watermark.WM[i].szMainWM;
            }
            //ドライバの設定を書き換える
            m_cSettings.SetPrinterSettings(DriverSettings);
            //ボタンの文字列の更新
            _SettingsField.UpdateButtonString(DriverSettings);
            //ボタンの有効・無効フラグ更新
            UpdateContents(this);
            //ボタンのイメージを初期化
            _SettingsField.HideButton();
            //ミミック画像の更新;
            UpdateMimicImage();

            //ユーザー設定ボタンの中身を変更
            UserSettingsButtonContents(nTmp);
        }

        /// <summary>
        /// Lets child controls set the first keyboard focus target without fetching CKeyBord
        /// themselves.
        /// </summary>
        public void SetFirstKeybordFocus(Button btn)
        {
            m_cKeybord.SetFirstKeybordFocus(btn);
        }

        /// <summary>
        /// Hands the shared objects to child controls, which cast the result. Any other K_CLASS
        /// value returns null.
        /// </summary>
        public Object GetClass(K_CLASS cls)
        {
            switch (cls)
            {
                case K_CLASS.CSettings:
                    return m_cSettings;
                case K_CLASS.CUtility:
                    return m_cUtl;
                case K_CLASS.CKeyBord:
                    return m_cKeybord;
                default:
                    return null;
            }
        }
    }//function MainProp End
}//namespace End
