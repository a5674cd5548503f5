/*
 * Combo box for the printer's output tray. Construction copies the supported trays from CSettings'
 * property settings and builds one ComboBoxItem per tray once. Each rebuild fills the box with
 * only the trays CSettings.PossibleCheck allows for the current driver settings. m_bShowOutput
 * records which trays are shown, and CUtility.GetCBIndex uses it to turn a shown index back into
 * an m_SupportOutput index. A newly picked tray is stored in the printer settings, then MainProp
 * and the settings field are updated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;

namespace XPSUI.Detail
{
    /// <summary>
    /// Interaction logic for Output.xaml
    /// </summary>
    public partial class Output : System.Windows.Controls.UserControl
    {
        // 変数
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Parallel arrays of equal length: item i, tray i and visibility flag i describe the same
        /// tray.
        /// </summary>
        private ComboBoxItem[] m_cmbItemOutput = null;
        private PV_OUTTRAY[] m_SupportOutput = null;
        private bool[] m_bShowOutput = null;
        private bool m_bFirstLoaded = false;

        public Output(MainProp cMainProp)
        {
            InitializeComponent();
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            this.Resources = m_cUtl.GetResource();
            InitControl();
        }

        ~Output()
        {
            m_cmbItemOutput = null;
            m_SupportOutput = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        private void InitControl()
        {
            InitCtlValue();
            InitCtlLang();
            UpdateContents();
        }

        private void InitCtlValue()
        {
            // 出力先配列
            _SC_PROP_SETTINGS ps = m_cSettings.GetPropSettings();
            // Copied into a new array owned by this control.
            m_SupportOutput = new PV_OUTTRAY[ps.nOutput.Length];
            for (int i = 0; i < m_SupportOutput.Length; i++)
            {
                m_SupportOutput[i] = ps.nOutput[i];
            }
            m_bShowOutput = new bool[m_SupportOutput.Length];
        }

        private void InitCtlLang()
        {
            ctlStrOutput.Text = m_cUtl.GetString("GRP_OUTPUT");
        }

        /// <summary>
        /// Grows the box by 16 units over its first measured height; the flag stops repeated Loaded
        /// events from growing it again.
        /// </summary>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            if (!m_bFirstLoaded)
            {
                //  SQE-290 対応
                //  UserControlのLoadedタイミングでCBの高さを拡張
                //  起動時に間に合わないため，RESで調整不可と判断
                double dHeight = cbOutput.ActualHeight;
                cbOutput.Height = dHeight + 16;
                m_bFirstLoaded = true;
            }
        }

        public void UpdateContents()
        {
            _SC_PRN_DRIVER PrnDrv = m_cSettings.GetPrinterSettings();
            UpdateControl(PrnDrv);
            ShowControl(PrnDrv);
        }

        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // 出力先設定
            CreateOutputCBItem(cPrnDrv);
            CreateOutputCB(cPrnDrv);
            SelectOutputItem(cPrnDrv);
        }
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            ShowOutputControl(cPrnDrv);
        }

        private void cbOutput_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedIndex becomes -1 while CreateOutputCB clears the items, and that case writes
            // nothing.
            if (cbOutput.SelectedIndex == -1)
            {
                return;
            }

            _SC_PRN_DRIVER PrnDrv = m_cSettings.GetPrinterSettings();
            PV_OUTTRAY nBackupOutput = PrnDrv.nOutput;
            // With flags {true, false, true}, shown index 1 is the third tray, so the mapping must
            // yield 2.
            PrnDrv.nOutput = m_SupportOutput[m_cUtl.GetCBIndex(cbOutput.SelectedIndex, m_bShowOutput)];
            // A selection that matches the stored tray, such as one set by SelectOutputItem, saves
            // nothing.
            if (PrnDrv.nOutput == nBackupOutput)
            {
                return;
            }

            m_cSettings.SetPrinterSettings(PrnDrv);
            m_cMainProp.UpdateContents(this);
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.OUTPUT, PrnDrv);
        }

        private void CreateOutputCBItem(_SC_PRN_DRIVER cPrnDrv)
        {
            // 出力先のコンボボックスを作成
            if (m_cmbItemOutput == null)
            {
                m_cmbItemOutput = new ComboBoxItem[m_SupportOutput.Length];
                for (int i = 0; i < m_SupportOutput.Length; i++)
                {
                    m_cmbItemOutput[i] = new ComboBoxItem();
                    m_cmbItemOutput[i].Content = m_cUtl.GetPaperString(typeof(PV_OUTTRAY), (int)m_SupportOutput[i]);
                    // The enum's text is the key that SelectOutputItem matches against the stored
                    // tray.
                    m_cmbItemOutput[i].Name = m_SupportOutput[i].ToString();
                    m_cmbItemOutput[i].Tag = (int)m_SupportOutput[i];
                }
            }
        }

        private void CreateOutputCB(_SC_PRN_DRIVER cPrnDrv)
        {
            // コンボボックスアイテムを削除
            cbOutput.Items.Clear();
            // 出力先の数だけ検索
            for (int i = 0; i < m_SupportOutput.Length; i++)
            {
                // 表示可否を取得
                m_bShowOutput[i] = m_cSettings.PossibleCheck(K_DETAIL_SETTING.OUTPUT, (int)m_SupportOutput[i], cPrnDrv);
            }
            // 再度数だけ検索
            for (int i = 0; i < m_SupportOutput.Length; i++)
            {
                if (m_bShowOutput[i])
                {
                    cbOutput.Items.Add(m_cmbItemOutput[i]);
                }
            }
        }

        private void SelectOutputItem(_SC_PRN_DRIVER cPrnDrv)
        {
            // 出力先の選択
            ComboBoxItem cbItem;
            string strValue = cPrnDrv.nOutput.ToString();
            for (int i = 0; i < cbOutput.Items.Count; i++)
            {
                cbItem = (ComboBoxItem)cbOutput.Items[i];
                if (cbItem.Name == strValue)
                {
                    cbOutput.SelectedIndex = i;
                    return;
                }
            }
            // If the stored tray is not shown, the first shown item is selected. That raises
            // SelectionChanged, which stores the different tray as the new setting.
            cbOutput.SelectedIndex = 0;
        }

        private void ShowOutputControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // With a non-empty box, repeats the rebuild and selection done in UpdateControl; an
            // empty box is left as it is.
            if (cbOutput.Items.Count == 0)
            {
                return;
            }

            CreateOutputCB(cPrnDrv);
            SelectOutputItem(cPrnDrv);
        }
    }
}
