/*
 * Tests that CPrnDrvSettings reads an XPS_SCDM block from unmanaged memory into its grouped
 * _SC_PRN_DRIVER settings and writes edits back with XPSUItoDEVMODE. They also test that
 * GetFactoryDefault resets the fields of one setting at a time, and that CTabSettings numbers each
 * tab by its place in the tab list. Block fills every field the round trip checks with values that
 * mostly differ from Plain, so an asserted value shows it came from the block. Each test that
 * allocates a block with AllocHGlobal marshals the struct in, then frees it in a finally block
 * with DestroyStructure before FreeHGlobal. WithDefaults builds an object from such a block and
 * gives it Plain as its defaults.
 */
using System;
using System.Runtime.InteropServices;
using XPSUI;
using Xunit;

namespace XPSUI.Tests
{
    public class CPrnDrvSettingsTests
    {
        /// <summary>
        /// The watermark sizes run from 60 to 68 and the texts from WM0 to WM8, so each entry's
        /// values show its index. For example, entry 7 has size 67 and text WM7.
        /// </summary>
        static XPS_SCDM Block()
        {
            XPS_SCDM scdm = new XPS_SCDM();
            scdm.szPrinterName = "Printer A";
            scdm.szDriverName = "Driver A";
            scdm.DeviceInfo.szModelName = "Model A";
            scdm.DeviceInfo.bMFPColor = true;
            scdm.DeviceInfo.nSeriesID = -1;
            scdm.nNup = (short)PV_NUP.nup_4;
            scdm.nOrder = (short)PV_NUPORDER.nup_order_dandr;
            scdm.nZoomFTP = (short)PV_FTP.ftp_ftp;
            scdm.nZoomPaper = (short)PV_PAPER.paper_a3;
            scdm.nZoomParcent = 120;
            scdm.nOrientation = (short)PV_ORIENT.ori_land;
            scdm.nDuplex = (short)PV_DUPLEX.duplex_2sided_t;
            scdm.nCopies = 3;
            scdm.bCollate = true;
            scdm.nColor = (short)PV_COLMODE.colmode_color;
            scdm.nPaperSize = (short)PV_PAPER.paper_a4;
            scdm.nCusWidth = 984;
            scdm.nCusLength = 1480;
            scdm.nPaperSource = (short)PV_PSRC.psrc_tray2;
            scdm.nPaperType = (short)PV_PTYPE.ptype_plain;
            scdm.nBindingEdge = (short)PV_BINEDGE.binedge_top;
            scdm.nStaple = (short)PV_STAPLE.staple_2;
            scdm.nRetention = (short)PV_RETENTION.retention_hold_after;
            scdm.bPIN = true;
            scdm.szPIN = "12345";
            scdm.nDocumentFiling = (short)PV_DOCFILE.docfile_main;
            scdm.szLoginName = "alice";
            scdm.szLoginPassword = "secret";
            scdm.szAccountNum = "";
            scdm.nWatermark = (short)PV_WM.wm_user2;
            // The block's array has nine entries, and the settings read it as nine. The write of
            // ten entries later in the round trip test is refused.
            scdm.Watermark = new XPS_SCDM_WM[9];
            for (int i = 0; i < 9; i++)
            {
                scdm.Watermark[i].colorRef = 0xC0C0FF;
                scdm.Watermark[i].nSize = (short)(60 + i);
                scdm.Watermark[i].nAngle = 135;
                scdm.Watermark[i].lfWeight = 700;
                scdm.Watermark[i].lfFaceName = "Arial";
                scdm.Watermark[i].szMainWM = "WM" + i;
            }
            return scdm;
        }

        [Fact]
        public void Block_IsReadIntoTheSettingsAndWrittenBack()
        {
            // The block is unmanaged memory, like the pointer the host passes. DestroyStructure in
            // the finally frees the marshalled strings before FreeHGlobal frees the block itself.
            IntPtr pBlock = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(XPS_SCDM)));
            try
            {
                Marshal.StructureToPtr(Block(), pBlock, false);
                // The constructor reads the block at once, so the asserts below need no further
                // call.
                CPrnDrvSettings cPrnDrv = new CPrnDrvSettings(null, null, pBlock);

                Assert.Equal("Printer A", cPrnDrv.m_strPrinterName);
                Assert.Equal("Model A", cPrnDrv.m_strModelName);
                Assert.True(cPrnDrv.m_DeviceInfo.bMFPColor);
                _SC_PRN_DRIVER pd = cPrnDrv.m_SCPrnDrv;
                // The flat block fields land in grouped members. For example, nDuplex becomes
                // nDocStyle, nPaperSource becomes Paper.nPaperSrc and szPIN becomes
                // Retention.strPIN.
                Assert.Equal(PV_NUP.nup_4, pd.Nup.nNup);
                Assert.Equal(PV_NUPORDER.nup_order_dandr, pd.Nup.nOrder);
                Assert.Equal(PV_PAPER.paper_a3, pd.Zoom.nZoomPaper);
                Assert.Equal(PV_DUPLEX.duplex_2sided_t, pd.nDocStyle);
                Assert.Equal(PV_PSRC.psrc_tray2, pd.Paper.nPaperSrc);
                Assert.Equal(984, pd.Paper.nCusWidth);
                Assert.Equal(1480, pd.Paper.nCusLength);
                Assert.Equal(PV_STAPLE.staple_2, pd.nStaple);
                Assert.Equal("12345", pd.Retention.strPIN);
                Assert.Equal("alice", pd.UserAuth.strLoginName);
                Assert.Equal(PV_WM.wm_user2, pd.Watermark.nWatermark);
                Assert.Equal(9, pd.Watermark.WM.Length);
                Assert.Equal("WM7", pd.Watermark.WM[7].szMainWM);
                Assert.Equal(67, pd.Watermark.WM[7].nSize);

                // The edits cover plain values, a custom width, strings and watermark entries at
                // both ends of the array. nCusLength and nOrientation are left alone, so the
                // checks below can show that untouched fields survive the write.
                pd.nDocStyle = PV_DUPLEX.duplex_pamph_tiled;
                pd.Copies.nCopies = 12;
                pd.Paper.nPaperSize = PV_PAPER.paper_custom;
                pd.Paper.nCusWidth = 1055;
                pd.Retention.strPIN = "87654321";
                pd.UserAuth.bAccountNum = true;
                pd.UserAuth.strAccountNum = "55555";
                pd.Watermark.nWatermark = PV_WM.wm_user3;
                pd.Watermark.WM[8].szMainWM = "Mine";
                pd.Watermark.WM[8].dwPosX = -10;
                pd.Watermark.WM[0].lfFaceName = "Courier New";
                pd.Watermark.WM[8].lfWeight = 400;
                pd.Watermark.WM[8].lfItalic = 1;
                // Assigning pd back before the write makes these edits the ones that
                // XPSUItoDEVMODE writes.
                cPrnDrv.m_SCPrnDrv = pd;
                // XPSUItoDEVMODE returns true once the settings have been written into the block
                // at pBlock.
                Assert.True(cPrnDrv.XPSUItoDEVMODE(ref pBlock));

                XPS_SCDM back = (XPS_SCDM)Marshal.PtrToStructure(pBlock, typeof(XPS_SCDM));
                Assert.Equal((short)PV_DUPLEX.duplex_pamph_tiled, back.nDuplex);
                Assert.Equal(12, back.nCopies);
                Assert.Equal((short)PV_PAPER.paper_custom, back.nPaperSize);
                Assert.Equal(1055, back.nCusWidth);
                // Untouched fields keep the block's values, length 1480 and landscape.
                Assert.Equal(1480, back.nCusLength);
                Assert.Equal((short)PV_ORIENT.ori_land, back.nOrientation);
                Assert.Equal("87654321", back.szPIN);
                Assert.True(back.bAccountNum);
                Assert.Equal("55555", back.szAccountNum);
                Assert.Equal((short)PV_WM.wm_user3, back.nWatermark);
                Assert.Equal("Mine", back.Watermark[8].szMainWM);
                Assert.Equal(-10, back.Watermark[8].dwPosX);
                Assert.Equal("Courier New", back.Watermark[0].lfFaceName);
                Assert.Equal(400, back.Watermark[8].lfWeight);
                Assert.Equal(1, back.Watermark[8].lfItalic);
                // Entry 3 was not edited and still has its text from Block.
                Assert.Equal("WM3", back.Watermark[3].szMainWM);
                // Identifiers and device information are the driver's and stay as they were.
                Assert.Equal("Printer A", back.szPrinterName);
                Assert.Equal("Model A", back.DeviceInfo.szModelName);

                // More watermarks than the block holds: the write fails and says so.
                pd.Watermark.WM = new _SC_WATERMARK_MEMBER[10];
                cPrnDrv.m_SCPrnDrv = pd;
                Assert.False(cPrnDrv.XPSUItoDEVMODE(ref pBlock));
            }
            finally
            {
                Marshal.DestroyStructure(pBlock, typeof(XPS_SCDM));
                Marshal.FreeHGlobal(pBlock);
            }
        }

        /// <summary>
        /// Replaces the read defaults with Plain plus a zoom of 100, so GetFactoryDefault has known
        /// values to reset from. The block is freed before the object is returned.
        /// </summary>
        static CPrnDrvSettings WithDefaults()
        {
            IntPtr pBlock = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(XPS_SCDM)));
            try
            {
                Marshal.StructureToPtr(Block(), pBlock, false);
                CPrnDrvSettings cPrnDrv = new CPrnDrvSettings(null, null, pBlock);
                cPrnDrv.m_Default = LimitationTests.Plain();
                cPrnDrv.m_Default.Zoom.nZoom = 100;
                return cPrnDrv;
            }
            finally
            {
                Marshal.DestroyStructure(pBlock, typeof(XPS_SCDM));
                Marshal.FreeHGlobal(pBlock);
            }
        }

        [Fact]
        public void GetFactoryDefault_ZoomPaperFollowsThePaperUnlessCustom()
        {
            CPrnDrvSettings cPrnDrv = WithDefaults();
            _SC_PRN_DRIVER pd = LimitationTests.Plain();
            pd.Paper.nPaperSize = PV_PAPER.paper_b4;
            pd.Zoom.nFTP = PV_FTP.ftp_xyzoom;
            // Resetting ZOOM turns fit to page off and sets the zoom to 100. It also takes the
            // zoom paper from the document paper, so B4 gives B4.
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.ZOOM, ref pd);
            Assert.Equal(PV_FTP.ftp_not, pd.Zoom.nFTP);
            Assert.Equal(100, pd.Zoom.nZoom);
            Assert.Equal(PV_PAPER.paper_b4, pd.Zoom.nZoomPaper);

            pd.Paper.nPaperSize = PV_PAPER.paper_custom;
            // With custom document paper, the zoom paper becomes A4.
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.ZOOM, ref pd);
            Assert.Equal(PV_PAPER.paper_a4, pd.Zoom.nZoomPaper);
        }

        [Fact]
        public void GetFactoryDefault_BookletStylesMoveARightEdge()
        {
            CPrnDrvSettings cPrnDrv = WithDefaults();
            _SC_PRN_DRIVER pd = LimitationTests.Plain();
            pd.nDocStyle = PV_DUPLEX.duplex_pamph_2up;
            pd.nBindingEdge = PV_BINEDGE.binedge_right;
            // Resetting DOCUMENT_STYLE makes a 2-up booklet 1-sided and moves its right binding
            // edge to the left.
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.DOCUMENT_STYLE, ref pd);
            Assert.Equal(PV_DUPLEX.duplex_1sided, pd.nDocStyle);
            Assert.Equal(PV_BINEDGE.binedge_left, pd.nBindingEdge);

            // A two-stapled tiled booklet on A5 keeps its style.
            pd.nDocStyle = PV_DUPLEX.duplex_pamph_tiled;
            pd.nBindingEdge = PV_BINEDGE.binedge_right;
            pd.Paper.nPaperSize = PV_PAPER.paper_a5;
            pd.nStaple = PV_STAPLE.staple_2;
            // The style is kept, but the right edge still moves to the left.
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.DOCUMENT_STYLE, ref pd);
            Assert.Equal(PV_DUPLEX.duplex_pamph_tiled, pd.nDocStyle);
            Assert.Equal(PV_BINEDGE.binedge_left, pd.nBindingEdge);

            // A 2-sided style keeps a right edge and becomes 1-sided.
            pd.nDocStyle = PV_DUPLEX.duplex_2sided_b;
            pd.nBindingEdge = PV_BINEDGE.binedge_right;
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.DOCUMENT_STYLE, ref pd);
            Assert.Equal(PV_DUPLEX.duplex_1sided, pd.nDocStyle);
            Assert.Equal(PV_BINEDGE.binedge_right, pd.nBindingEdge);
        }

        [Fact]
        public void GetFactoryDefault_WatermarksLeaveTheDefaultsAlone()
        {
            CPrnDrvSettings cPrnDrv = WithDefaults();
            // The defaults get one watermark entry. Editing pd's entry after the reset must leave
            // the default text as it was, so pd must not end up with the defaults' array.
            cPrnDrv.m_Default.Watermark.WM = new _SC_WATERMARK_MEMBER[] { new _SC_WATERMARK_MEMBER() { szMainWM = "DRAFT" } };
            _SC_PRN_DRIVER pd = LimitationTests.Plain();
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.WATERMARKS, ref pd);
            pd.Watermark.WM[0].szMainWM = "Edited";
            Assert.Equal("DRAFT", cPrnDrv.m_Default.Watermark.WM[0].szMainWM);
        }

        /// <summary>
        /// After a BINDING_EDGE reset, a top edge becomes left for 1-sided and 2sided_b, and stays
        /// top for 2sided_t and a tiled booklet.
        /// </summary>
        [Theory]
        [InlineData(PV_DUPLEX.duplex_1sided, PV_BINEDGE.binedge_left)]
        [InlineData(PV_DUPLEX.duplex_2sided_b, PV_BINEDGE.binedge_left)]
        [InlineData(PV_DUPLEX.duplex_2sided_t, PV_BINEDGE.binedge_top)]
        [InlineData(PV_DUPLEX.duplex_pamph_tiled, PV_BINEDGE.binedge_top)]
        public void GetFactoryDefault_BindingEdgeResetOnlyFor1SidedAndLongEdge(PV_DUPLEX nDocStyle, PV_BINEDGE nExpected)
        {
            CPrnDrvSettings cPrnDrv = WithDefaults();
            _SC_PRN_DRIVER pd = LimitationTests.Plain();
            pd.nDocStyle = nDocStyle;
            pd.nBindingEdge = PV_BINEDGE.binedge_top;
            cPrnDrv.GetFactoryDefault(K_DETAIL_SETTING.BINDING_EDGE, ref pd);
            Assert.Equal(nExpected, pd.nBindingEdge);
        }
    }

    public class CTabSettingsTests
    {
        [Fact]
        public void TabButtonNumbers_FollowTheTabList()
        {
            // A new CTabSettings starts on HOME, whose number is 0. WATERMARKS is sixth in the
            // list, so its number is 5.
            CTabSettings cTab = new CTabSettings();
            K_TAB[] arrTabList = cTab.GetTabList();
            for (int i = 0; i < arrTabList.Length; i++)
            {
                Assert.Equal(i, cTab.GetTabBtnNumber(arrTabList[i]));
            }
            Assert.Equal(0, cTab.GetTabBtnNumber(K_TAB.HOME));
            Assert.Equal(5, cTab.GetTabBtnNumber(K_TAB.WATERMARKS));
            // A tab that is not in the list gets HOME's number.
            Assert.Equal(0, cTab.GetTabBtnNumber(K_TAB.TAB_LAST));
            Assert.Equal(K_TAB.HOME, cTab.GetTab());
        }
    }
}
