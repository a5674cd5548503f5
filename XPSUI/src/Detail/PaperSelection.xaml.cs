/*
 * Shows a paper source list and a paper type list, and writes the user's choice back into the
 * printer settings held by CSettings. The supported values are copied once from the property
 * settings. The combo items are built once per value and then reused. UpdateContents rebuilds each
 * list from the items that PossibleCheck allows for the current settings and selects the item
 * whose Name matches the stored value. Choosing a source stores it and asks MainProp to recompute
 * the other pages. The type list is then shown only for automatic or bypass feeding; for any other
 * source the type is forced to automatic.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    /// <summary>
    /// PaperSelection.xaml の相互作用ロジック
    /// </summary>
    public partial class PaperSelection : UserControl
    {
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Built on the first rebuild and reused by every later one. Entry i shows the localized
        /// name of m_SupportPSrc[i], carries its enum name in Name and carries its numeric value in
        /// Tag.
        /// </summary>
        private ComboBoxItem[] m_cmbItemSrc = null;
        private ComboBoxItem[] m_cmbItemType = null;
        /// <summary>
        /// Supported paper sources in the order of the property settings. The item array and the
        /// show flags for sources use this same order.
        /// </summary>
        private PV_PSRC[] m_SupportPSrc = null;
        private PV_PTYPE[] m_SupportPType = null;
        /// <summary>
        /// Parallel to m_SupportPSrc: true where PossibleCheck allowed the source on the last
        /// rebuild. The true entries are exactly the items now in cbPSrc, in the same order.
        /// </summary>
        private bool[] m_bShowPSrc = null;
        private bool[] m_bShowPType = null;
        /// <summary>
        /// Keeps the height adjustment in UserControl_Loaded from being applied more than once,
        /// since Loaded can fire each time the control re-enters the visual tree.
        /// </summary>
        private Boolean m_bFirstLoaded = false;

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cMainProp">MainPropクラスのインスタンスへのリファレンス</param>
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        public PaperSelection(MainProp cMainProp)
        {
            InitializeComponent();

            m_cMainProp = cMainProp;
            // The settings and utility objects come from MainProp, so this page works on the same
            // printer settings as the other pages.
            m_cSettings = (CSettings)cMainProp.GetClass( K_CLASS.CSettings );
            m_cUtl = (CUtility)cMainProp.GetClass( K_CLASS.CUtility );
            Resources = m_cUtl.GetResource();
            // Builds and fills both lists right away, so the current values are in place before
            // the control is first loaded.
            InitControl();
        }

        ~PaperSelection()
        {
            m_cmbItemSrc = null;
            m_cmbItemType = null;
            m_SupportPSrc = null;
            m_SupportPType = null;

            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect();
        }

       /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール設定処理
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        private void InitControl()
        {
            // InitCtlValue must come first, because the list builders in UpdateContents index the
            // supported-value and show-flag arrays it allocates.
            InitCtlValue();
            InitCtlLang();
            UpdateContents();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール値の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        private void InitCtlValue()
        {
            Int32 i;
            // Copies the supported values into arrays owned by this control. An empty list in the
            // property settings gives empty arrays and, later, empty combo boxes.
            Int32 nSizeOfPaperSrc = m_cSettings.GetPropSettings().nPSrc.Length;
            m_SupportPSrc = new PV_PSRC[nSizeOfPaperSrc];
            //対応用紙ソース
            for (i = 0; i < nSizeOfPaperSrc; ++i)
            {
                m_SupportPSrc[i] = m_cSettings.GetPropSettings().nPSrc[i];
            }
            Int32 nSizeOfPaperType = m_cSettings.GetPropSettings().nPtype.Length;
            m_SupportPType = new PV_PTYPE[nSizeOfPaperType];
            //対応用紙タイプ
            for (i = 0; i < nSizeOfPaperType; ++i)
            {
                m_SupportPType[i] = m_cSettings.GetPropSettings().nPtype[i];
            }

            // The show flags start all false and are filled on each rebuild by CreatePaperSrcCB
            // and CreatePaperTypeCB.
            m_bShowPSrc = new bool[m_SupportPSrc.Length];
            m_bShowPType = new bool[m_SupportPType.Length];
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール文言の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        private void InitCtlLang()
        {
            ctlStrPSrc.Text = m_cUtl.GetString("GRP_PAPERSRC"); //"用紙ソース";
            ctlStrPType.Text = m_cUtl.GetString("GRP_PAPERTYPE");//"用紙種類";
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロールの見えやすさ、可用性の再計算
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        public void UpdateContents()
        {
            // Public so the lists can be redrawn after the settings change elsewhere. It reads the
            // current printer settings once and passes the same object to both steps.
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            
            // The lists must be rebuilt before ShowControl runs, because ShowControl may reselect
            // a paper type in the freshly built type list.
            UpdateControl(cPrnDrv);
            ShowControl(cPrnDrv);
        }
        
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            //用紙ソース 作成
            CreatePaperSrcCBItem(cPrnDrv);
            // Rebuilding clears the list, which drops the selection to -1 and raises
            // SelectionChanged. This is why both selection handlers ignore -1.
            CreatePaperSrcCB(cPrnDrv);
            // Reselecting the stored value raises SelectionChanged, but the handler finds the
            // value unchanged and returns without storing anything.
            SelectPaperSrcItem(cPrnDrv);
            
            //用紙タイプ 作成
            CreatePaperTypeCBItem(cPrnDrv);
            CreatePaperTypeCB(cPrnDrv);
            SelectPaperTypeItem(cPrnDrv);
        }

        /// <summary>
        /// Example: source psrc_bypass keeps the type list visible. A source such as any non-auto,
        /// non-bypass value sets the type to ptype_auto, selects that item if it is listed, and
        /// collapses both the list and its caption.
        /// </summary>
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            //自動選択、手差しの場合はコントロールを表示
            if (cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_auto || cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_bypass)
            {
                cbPType.Visibility = Visibility.Visible;
                ctlStrPType.Visibility = Visibility.Visible;
            }
            else
            {
                // The paper type is changed on the settings object passed in. SelectPaperTypeItem
                // then selects the matching item, so the hidden list agrees with the stored type.
                cPrnDrv.Paper.nPaperType = PV_PTYPE.ptype_auto;
                SelectPaperTypeItem(cPrnDrv);
                //自動選択、手差し意外の場合はコントロールを非表示
                cbPType.Visibility = Visibility.Collapsed;
                ctlStrPType.Visibility = Visibility.Collapsed;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// ユーザーコントロールがロードされました。
        /// </summary>
        /// <param name="sender">UserControlコントロール</param>
        /// <param name="e" />
        /// <returns>none</returns>
        /// <since>2010-12-01</since>
        /// ------------------------------------------------------------------------
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // ActualHeight is only known after layout, so the combo boxes are enlarged here rather
            // than in the constructor. Example: an ActualHeight of 22 becomes a fixed Height of
            // 38.
            if (!m_bFirstLoaded)
            {
                double dHeight = cbPSrc.ActualHeight;
                cbPSrc.Height = dHeight + 16;

                dHeight = cbPType.ActualHeight;
                cbPType.Height = dHeight + 16;

                m_bFirstLoaded = true;
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// 用紙ソース　線択肢項目が選択された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">トリガーとなったオブジェクト</param>
        /// <param name="e" />
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        private void cbPSrc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // -1 occurs while the list is cleared during a rebuild, and there is no item to read
            // then.
            if (cbPSrc.SelectedIndex == -1)
                return;

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            PV_PSRC old  = cPrnDrv.Paper.nPaperSrc;
            // cbPSrc lists only entries whose show flag is set, so its index is not a position in
            // m_SupportPSrc. GetCBIndex receives those flags, and its result indexes
            // m_SupportPSrc.
            cPrnDrv.Paper.nPaperSrc = m_SupportPSrc[m_cUtl.GetCBIndex(cbPSrc.SelectedIndex, m_bShowPSrc)];
            // An unchanged value stops here. This covers the programmatic reselection done by
            // SelectPaperSrcItem, so a rebuild does not start another round of updates.
            if (cPrnDrv.Paper.nPaperSrc == old)
                return;
            // The new source is stored before MainProp.UpdateContents runs, so the other pages
            // recompute availability from it.
            m_cSettings.SetPrinterSettings(cPrnDrv);

            m_cMainProp.UpdateContents(this);
            ShowControl(cPrnDrv);
            // The summary text on the paper selection button in the settings field is refreshed
            // from the same settings object.
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.PAPER_SELECTION, cPrnDrv);
        }
        private void CreatePaperSrcCBItem(_SC_PRN_DRIVER cPrnDrv)
        {
            // Items are created only on the first call, so their localized text and Name are fixed
            // from then on.
            if(m_cmbItemSrc==null)
            {
                m_cmbItemSrc = new ComboBoxItem[m_SupportPSrc.Length];
                for (Int32 i = 0; i < m_SupportPSrc.Length; i++)
                {
                    m_cmbItemSrc[i] = new ComboBoxItem();
                    m_cmbItemSrc[i].Content = m_cUtl.GetPaperString(typeof(PV_PSRC), (int)m_SupportPSrc[i]);
                    // Name holds the enum's name, for example psrc_auto. SelectPaperSrcItem
                    // compares this Name against the stored source.
                    m_cmbItemSrc[i].Name = m_SupportPSrc[i].ToString();
                    m_cmbItemSrc[i].Tag = (int)m_SupportPSrc[i];
                }
            }
        }
        private void CreatePaperSrcCB(_SC_PRN_DRIVER cPrnDrv)
        {            
            cbPSrc.Items.Clear();
            for (Int32 i = 0; i < m_SupportPSrc.Length; i++)
            {
                // Each supported source is checked by PossibleCheck against the current settings.
                // The flags are recomputed on every rebuild, so a hidden source can reappear
                // later.
                m_bShowPSrc[i]  = m_cSettings.PossibleCheck(K_DETAIL_SETTING.PAPER_SOURCE, (int)m_SupportPSrc[i], cPrnDrv);
            }
            for (Int32 i = 0; i < m_SupportPSrc.Length; i++)
            {
                if (m_bShowPSrc[i])
                    cbPSrc.Items.Add(m_cmbItemSrc[i]);
            }
        }

        private void SelectPaperSrcItem(_SC_PRN_DRIVER cPrnDrv)
        {
            ComboBoxItem cmbSrc;

            // Matching is by enum name. If the stored source is not among the listed items,
            // nothing is selected and the list stays at -1 after the clear.
            String val = cPrnDrv.Paper.nPaperSrc.ToString();
            for (int index = 0; index < cbPSrc.Items.Count; index++)
            {
                cmbSrc = (ComboBoxItem)cbPSrc.Items[index];
                if (cmbSrc.Name == val)
                {
                    cbPSrc.SelectedIndex = index;
                    break;
                }
            }
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// 用紙タイプ　線択肢項目が選択された時のイベントハンドラ
        /// </summary>
        /// <param name="sender">トリガーとなったオブジェクト</param>
        /// <param name="e" />
        /// <returns>none</returns>
        /// <since>2010-11-20</since>
        /// ------------------------------------------------------------------------
        private void cbPType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same guard as for the source list: -1 comes from clearing the list during a rebuild.
            if (cbPType.SelectedIndex == -1)
                return;

            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            PV_PTYPE old  = cPrnDrv.Paper.nPaperType;
            // The visible index is translated through the type show flags, in the same way as for
            // sources.
            cPrnDrv.Paper.nPaperType = m_SupportPType[m_cUtl.GetCBIndex(cbPType.SelectedIndex, m_bShowPType)];
            if (cPrnDrv.Paper.nPaperType == old)
                return;
            m_cSettings.SetPrinterSettings(cPrnDrv);
            // A type change only asks MainProp to recompute the pages. It does not call
            // ShowControl or refresh the button text.
            m_cMainProp.UpdateContents( this );
        }

        private void CreatePaperTypeCBItem(_SC_PRN_DRIVER cPrnDrv)
        {
            // Same one-time construction as for the source items; entry i belongs to
            // m_SupportPType[i].
            if (m_cmbItemType == null)
            {
                m_cmbItemType = new ComboBoxItem[m_SupportPType.Length];
                for (Int32 i = 0; i < m_SupportPType.Length; i++)
                {
                    m_cmbItemType[i] = new ComboBoxItem();
                    m_cmbItemType[i].Content = m_cUtl.GetPaperString(typeof(PV_PTYPE), (int)m_SupportPType[i]);
                    m_cmbItemType[i].Name = m_SupportPType[i].ToString();
                    m_cmbItemType[i].Tag = (int)m_SupportPType[i];
                }
            }
        }

        private void CreatePaperTypeCB(_SC_PRN_DRIVER cPrnDrv)
        {
            cbPType.Items.Clear();

            for (Int32 i = 0; i < m_SupportPType.Length; i++)
            {
                // Availability of each paper type is decided by PossibleCheck for the current
                // settings, which include the selected source.
                m_bShowPType[i] = m_cSettings.PossibleCheck(K_DETAIL_SETTING.PAPER_TYPE, (int)m_SupportPType[i], cPrnDrv);
            }
            for (Int32 i = 0; i < m_SupportPType.Length; i++)
            {
                if (m_bShowPType[i])
                    cbPType.Items.Add(m_cmbItemType[i]);
            }
        }

        private void SelectPaperTypeItem(_SC_PRN_DRIVER cPrnDrv)
        {
            // Example: with ptype_auto stored, the item named ptype_auto is selected if it is
            // listed. Otherwise the selection is left as it is.
            String val   = cPrnDrv.Paper.nPaperType.ToString();
            for (int index = 0; index < cbPType.Items.Count; index++)
            {
                ComboBoxItem cmbType = (ComboBoxItem)cbPType.Items[index];
                if (cmbType.Name == val)
                {
                    cbPType.SelectedIndex = index;
                    break;
                }
            }

        }

    }
}
