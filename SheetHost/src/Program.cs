// Stand-in for the host: the driver's native property sheet is not part of this repository. A
// Windows Forms Form plays its page here: it hands ManagedCode.WPFPage its window and a settings
// block, hears the page's messages, and on closing checks and applies the settings as the sheet's
// PSN_KILLACTIVE and PSN_APPLY do.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ManagedCode;
using XPSUI;
using XPS_SCDM = XPSUI.XPS_SCDM;
using XPS_SCDM_WM = XPSUI.XPS_SCDM_WM;

namespace SheetHost
{
    /// <summary>
    /// The property sheet page in which WPFPage places the page.
    /// </summary>
    public class SheetPage : Form
    {
        private const int MESSAGE_PropSheet_Changed = 0x8002;
        private const int MESSAGE_Tab_Key_Move = 0x8003;
        private const int WPF_TRUE = 1;

        private WPFPage m_wpfPage = new WPFPage();
        private IntPtr m_pSettings;

        public SheetPage(IntPtr pSettings)
        {
            m_pSettings = pSettings;
            Text = "Printing preferences";
            Width = 1000;
            Height = 700;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            m_wpfPage.Initialize();
            m_wpfPage.CreateWPFPage(Handle, m_pSettings, hWnd => Console.WriteLine("page window 0x{0:X}", hWnd.ToInt64()));
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == MESSAGE_PropSheet_Changed)
            {
                Console.WriteLine("0x8002: the settings changed");
            }
            else if (m.Msg == MESSAGE_Tab_Key_Move)
            {
                Console.WriteLine("0x8003: Tab left the page");
            }
            base.WndProc(ref m);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // As the sheet does, the page stays open while a value on it is not valid.
            if (m_wpfPage.PSNKillActiveProc() != WPF_TRUE)
            {
                e.Cancel = true;
                return;
            }
            m_wpfPage.PSNApplyProc(m_pSettings);
            base.OnFormClosing(e);
        }
    }

    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            XPS_SCDM scdm = new XPS_SCDM();
            scdm.szPrinterName = "Example printer";
            scdm.szDriverName = "Example driver";
            scdm.DeviceInfo.szModelName = "Example colour model";
            scdm.DeviceInfo.bMFPColor = true;
            scdm.DeviceInfo.nSeriesID = -1;
            scdm.nNup = (short)PV_NUP.nup_1;
            scdm.nZoomPaper = (short)PV_PAPER.paper_a4;
            scdm.nZoomParcent = 100;
            scdm.nOrientation = (short)PV_ORIENT.ori_port;
            scdm.nDuplex = (short)PV_DUPLEX.duplex_1sided;
            scdm.nCopies = 1;
            scdm.bCollate = true;
            scdm.nColor = (short)PV_COLMODE.colmode_auto;
            scdm.nPaperSize = (short)PV_PAPER.paper_a4;
            scdm.nCusLength = 1480;
            scdm.nCusWidth = 984;
            scdm.nPaperSource = (short)PV_PSRC.psrc_auto;
            scdm.nPaperType = (short)PV_PTYPE.ptype_auto;
            scdm.nPrnMode = (short)PV_PRNMODE.prnmode_high;
            scdm.nDocumentFiling = (short)PV_DOCFILE.docfile_main;
            scdm.szPIN = "";
            scdm.szLoginName = "";
            scdm.szLoginPassword = "";
            scdm.szAccountNum = "";
            scdm.Watermark = new XPS_SCDM_WM[9];
            // The texts of XPSUWMX1.dat's six entries; the three user entries stay empty.
            string[] strWMText = { "", "TOP SECRET", "CONFIDENTIAL", "DRAFT", "ORIGINAL", "COPY" };
            for (int i = 0; i < scdm.Watermark.Length; i++)
            {
                scdm.Watermark[i].colorRef = 0xC0C0FF;
                scdm.Watermark[i].nSize = 72;
                scdm.Watermark[i].nAngle = 135;
                scdm.Watermark[i].lfWeight = 400;
                scdm.Watermark[i].lfFaceName = "Arial";
                scdm.Watermark[i].szMainWM = (i < strWMText.Length) ? strWMText[i] : "";
            }

            IntPtr pSettings = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(XPS_SCDM)));
            Marshal.StructureToPtr(scdm, pSettings, false);

            Application.Run(new SheetPage(pSettings));

            scdm = (XPS_SCDM)Marshal.PtrToStructure(pSettings, typeof(XPS_SCDM));
            Console.WriteLine("copies {0}, document style {1}, paper size {2}, colour mode {3}, watermark {4}",
                scdm.nCopies, (PV_DUPLEX)scdm.nDuplex, (PV_PAPER)scdm.nPaperSize, (PV_COLMODE)scdm.nColor, (PV_WM)scdm.nWatermark);
            Marshal.DestroyStructure(pSettings, typeof(XPS_SCDM));
            Marshal.FreeHGlobal(pSettings);
        }
    }
}
