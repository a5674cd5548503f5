/*
 * Holds a print driver's settings in two forms: the unmanaged settings block reached through a
 * pointer, and a managed _SC_PRN_DRIVER copy that the UI edits. The constructor copies the block
 * into m_SCPrnDrv through DEVMODEtoXPSUI, and XPSUItoDEVMODE later writes the edited values back
 * into a block. InitDefault builds a second copy, m_Default, from the property settings, the unit
 * and paper defaults and a watermark data file, then fills the lists of selectable values through
 * InitUIValue. GetFactoryDefault copies one setting group at a time from m_Default into a caller's
 * settings, so InitDefault has to run first.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace XPSUI
{
    public class CPrnDrvSettings
    {
        /// <summary>
        /// Current settings: filled from the unmanaged block in the constructor, edited by callers
        /// through this public field, and read by XPSUItoDEVMODE when writing back.
        /// </summary>
        public _SC_PRN_DRIVER m_SCPrnDrv;
        /// <summary>
        /// Defaults built by InitDefault; GetFactoryDefault reads from here, so its values are only
        /// meaningful after InitDefault has run.
        /// </summary>
        public _SC_PRN_DRIVER m_Default;
        /// <summary>
        /// Source of the property settings used for the defaults, the option lists and the custom
        /// paper minimum strings.
        /// </summary>
        private CSettings m_cSettings;
        /// <summary>
        /// Supplies the unit and paper defaults, string-to-number conversion, the profile reader
        /// and the path and project name of the watermark data file.
        /// </summary>
        private CUtility m_cUtl;
        public string m_strPrinterName;
        public string m_strModelName;
        /// <summary>
        /// Copied whole from the block's DeviceInfo; XPSUItoDEVMODE never writes it back, so the
        /// value in the destination block is kept.
        /// </summary>
        public XPS_SCDM_DEVICEINFO m_DeviceInfo;
        /// <summary>
        /// Lists of selectable values per setting, filled by InitUIValue.
        /// </summary>
        public _SC_UI_VALUE_COMTEXT m_UIContextValue;

        /// <summary>
        /// The helpers are stored before the block is read, so they are ready when InitDefault is
        /// called later; the constructor itself does not build the defaults or the option lists.
        /// </summary>
        public CPrnDrvSettings(CSettings cSettings, CUtility utl, IntPtr objSrcSettings)
        {
            m_cSettings = cSettings;
            m_cUtl = utl;
            m_SCPrnDrv = new _SC_PRN_DRIVER();
            // Fills m_SCPrnDrv and the printer, model and device fields from the block that
            // objSrcSettings points to.
            DEVMODEtoXPSUI(objSrcSettings);
        }

        /// <summary>
        /// Fills every default group, mixing fixed values with values from the property settings
        /// and the watermark data file, and returns InitUIValue's result, which is always true.
        /// </summary>
        public bool InitDefault()
        {
            _SC_PROP_SETTINGS propset = m_cSettings.GetPropSettings();
            m_Default.Nup.nNup = PV_NUP.nup_1;
            m_Default.Nup.bBorder = false;
            m_Default.Nup.nOrder = PV_NUPORDER.nup_order_none;
            m_Default.ImgOrient.nImgOrient = PV_ORIENT.ori_port;
            m_Default.ImgOrient.bRot180 = false;
            m_Default.nColorMode = propset.cDefault.nColorMode;
            m_Default.nDocStyle = PV_DUPLEX.duplex_1sided;
            m_Default.Copies.nCopies = 1;
            m_Default.Copies.bCollate = true;
            m_Default.nBindingEdge = PV_BINEDGE.binedge_left;
            // A unit default of 0 selects millimetres; any other value selects inches. The same
            // test is made again for the custom paper size below.
            if (m_cUtl.GetUnitDef() == 0)	// dnUnit_mm
                m_Default.Margin.nUnit = PV_UNIT.unit_mm;
            else
                m_Default.Margin.nUnit = PV_UNIT.unit_inch;
            m_Default.Margin.nMargin = 0;
            m_Default.nStaple = PV_STAPLE.staple_none;
            m_Default.Punch.bPunch = false;
            m_Default.Punch.nPunchHole = PV_PUNCH_HOLE.punch_none;
            m_Default.Paper.nPaperSize = m_cUtl.GetPaperSizeDef();
            if (m_cUtl.GetUnitDef() == 0)	// dnUnit_mm
            {
                m_Default.Paper.nCusUnit = PV_UNIT.unit_mm;
                // Millimetre minimums are stored in tenths of a millimetre and truncated by the
                // int cast, e.g. "148.57" gives 1485.7, stored as 1485.
                m_Default.Paper.nCusWidth = (int)(m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMWmin) * 10);
                m_Default.Paper.nCusLength = (int)(m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperMMHmin) * 10);
            }
            else
            {
                m_Default.Paper.nCusUnit = PV_UNIT.unit_inch;
                // Inch minimums are stored in hundredths of an inch, e.g. "5.5" gives 550.
                m_Default.Paper.nCusWidth = (int)(m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchWmin) * 100);
                m_Default.Paper.nCusLength = (int)(m_cUtl.ConvertStr2Double(m_cSettings.m_strCusPaperInchHmin) * 100);
            }
            m_Default.Paper.nPaperSrc = propset.cDefault.nPSrc;
            m_Default.Paper.nPaperType = propset.cDefault.nPtype;
            m_Default.nOutput = propset.cDefault.nOutput;
            m_Default.Zoom.nFTP = PV_FTP.ftp_not;
            m_Default.Zoom.nZoom = 100;
            // Depends on the paper size being set above; moving this line before it would copy an
            // unset size.
            m_Default.Zoom.nZoomPaper = m_Default.Paper.nPaperSize;
            m_Default.nPrnMode = propset.cDefault.nPrnMode;
            m_Default.nImageType = propset.cDefault.nImageType;

            m_Default.Retention.nRetention = PV_RETENTION.retention_normal;
            m_Default.Retention.bPIN = false;
            m_Default.Retention.strPIN = "";
            m_Default.Retention.nFolder = PV_DOCFILE.docfile_main;

            m_Default.UserAuth.bLoginName = false;
            m_Default.UserAuth.strLoginName = "";
            m_Default.UserAuth.bLoginPassword = false;
            m_Default.UserAuth.strLoginPassword = "";
            m_Default.UserAuth.bAccountNum = false;
            m_Default.UserAuth.strAccountNum = "";

            m_Default.Watermark.nWatermark = PV_WM.wm_none;
            // One 1024-character buffer is reused for the count and for every entry line that
            // follows.
            StringBuilder strBuf = new StringBuilder(1024);
            String projectname = m_cUtl.m_strProjectName;
            String path = m_cUtl.m_strPath;
            // The file name is formed by joining the path, the project name and "WMX1.dat" with no
            // separator added; when the "count" key is missing, the default "0" means no entries
            // are read.
            m_cUtl.utlGetPrivateProfileString("WatermarkDefault", "count", "0", strBuf, (UInt32)strBuf.Capacity, path + projectname + "WMX1.dat");
            int nWMContParam = m_cUtl.ConvertStr2Int(strBuf.ToString());
            // Three slots more than the file lists, filled after the loop.
            m_Default.Watermark.WM = new _SC_WATERMARK_MEMBER[nWMContParam + 3];
            for (int i = 0; i < nWMContParam; ++i)
            {
                m_Default.Watermark.WM[i] = new _SC_WATERMARK_MEMBER();
                // Each entry's key is its index as text ("0", "1", ...), and its value is a
                // comma-separated line whose fields are picked by position below.
                m_cUtl.utlGetPrivateProfileString("WatermarkDefault", i.ToString(), "0", strBuf, (UInt32)strBuf.Capacity, path + projectname + "WMX1.dat");
                string[] strBuf2 = strBuf.ToString().Split(',');
                // Field 2 is the first-page flag: exactly "0" clears it, any other text sets it.
                if (strBuf2[2] == "0")
                    m_Default.Watermark.WM[i].bFirstPageOnly = false;
                else
                    m_Default.Watermark.WM[i].bFirstPageOnly = true;
                m_Default.Watermark.WM[i].colorRef = 0;
                try
                {
                    // Fields 5, 6 and 7 are packed into the low, middle and high bytes, e.g. 10,
                    // 20 and 30 give 10 + 5120 + 1966080 = 1971210.
                    m_Default.Watermark.WM[i].colorRef = System.Convert.ToUInt32(strBuf2[5]);
                    m_Default.Watermark.WM[i].colorRef += (System.Convert.ToUInt32(strBuf2[6]) << 8);
                    m_Default.Watermark.WM[i].colorRef += (System.Convert.ToUInt32(strBuf2[7]) << 16);
                    m_Default.Watermark.WM[i].dwPosX = System.Convert.ToInt32(strBuf2[9]);
                    m_Default.Watermark.WM[i].dwPosY = System.Convert.ToInt32(strBuf2[10]);
                    m_Default.Watermark.WM[i].nSize = System.Convert.ToInt16(strBuf2[11]);
                    m_Default.Watermark.WM[i].nAngle = System.Convert.ToInt16(strBuf2[12]);
                    m_Default.Watermark.WM[i].lfWeight = System.Convert.ToInt32(strBuf2[18]);
                    m_Default.Watermark.WM[i].lfItalic = System.Convert.ToInt16(strBuf2[19]);
                }
                catch (Exception)
                {			/* 不正な書式の場合は常套値を使用する】 */
                    // One bad field resets every numeric value set in this try block, including
                    // ones parsed before the failure; bFirstPageOnly, set outside the try, keeps
                    // its value.
                    m_Default.Watermark.WM[i].colorRef = 0xC0C0FF;
                    m_Default.Watermark.WM[i].dwPosX = 0;
                    m_Default.Watermark.WM[i].dwPosY = 0;
                    m_Default.Watermark.WM[i].nSize = 100;
                    m_Default.Watermark.WM[i].nAngle = 135;
                    m_Default.Watermark.WM[i].lfWeight = 400;
                    m_Default.Watermark.WM[i].lfItalic = 0;
                }
                // Fields 27 and 28 are taken as plain text, outside the try, so the fallback
                // values above do not cover them.
                m_Default.Watermark.WM[i].lfFaceName = strBuf2[27];
                m_Default.Watermark.WM[i].szMainWM = strBuf2[28];
            }
            // Each extra slot starts as a copy of the first entry's values with its main text
            // emptied.
            for (int i = 0; i < 3; ++i)
            {
                m_Default.Watermark.WM[nWMContParam + i] = new _SC_WATERMARK_MEMBER();
                m_Default.Watermark.WM[nWMContParam + i] = m_Default.Watermark.WM[0];
                m_Default.Watermark.WM[nWMContParam + i].szMainWM = "";
            }
            return InitUIValue();
        }

        /// <summary>
        /// Fills each option list either with a fixed set of values or by copying the matching
        /// property-settings array cast to int; always returns true.
        /// </summary>
        public bool InitUIValue()
        {
            int i, len, len2;
            m_UIContextValue.nNup = new int[4] { (int)PV_NUP.nup_1, (int)PV_NUP.nup_2, (int)PV_NUP.nup_4, (int)PV_NUP.nup_6 };
            m_UIContextValue.nOrient = new int[2] { (int)PV_ORIENT.ori_port, (int)PV_ORIENT.ori_land };
            m_UIContextValue.nDocStyle = new int[3] {
                (int)PV_DUPLEX.duplex_1sided, (int)PV_DUPLEX.duplex_2sided_b, (int)PV_DUPLEX.duplex_2sided_t };
            m_UIContextValue.nCopies = new int[10] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            // List length follows the property settings, so it can differ per model, unlike the
            // fixed lists.
            m_UIContextValue.nColorMode = new int[m_cSettings.GetPropSettings().nColorMode.Length];
            for (i = 0; i < m_cSettings.GetPropSettings().nColorMode.Length; i++)
                m_UIContextValue.nColorMode[i] = (int)m_cSettings.GetPropSettings().nColorMode[i];
            m_UIContextValue.nPaperSize = new int[12] {
                (int)PV_PAPER.paper_a3, (int)PV_PAPER.paper_a4, (int)PV_PAPER.paper_a5,
                (int)PV_PAPER.paper_b4, (int)PV_PAPER.paper_b5, (int)PV_PAPER.paper_ledger,
                (int)PV_PAPER.paper_letter, (int)PV_PAPER.paper_legal, (int)PV_PAPER.paper_exective,
                (int)PV_PAPER.paper_invoice, (int)PV_PAPER.paper_foolscap, (int)PV_PAPER.paper_jpn_post };
            m_UIContextValue.nZoom = new int[2] { (int)PV_FTP.ftp_not, (int)PV_FTP.ftp_ftp };
            // Paper sources and output trays are copied element by element in the same order as
            // the property settings.
            len = m_cSettings.GetPropSettings().nPSrc.Length;
            m_UIContextValue.nPaperSelection = new int[len];
            for (i = 0; i < len; i++)
                m_UIContextValue.nPaperSelection[i] = (int)m_cSettings.GetPropSettings().nPSrc[i];
            len2 = m_cSettings.GetPropSettings().nOutput.Length;
            m_UIContextValue.nOutput = new int[len2];
            for (i = 0; i < len2; i++)
                m_UIContextValue.nOutput[i] = (int)m_cSettings.GetPropSettings().nOutput[i];
            m_UIContextValue.nBindingEdge = new int[3] {
                (int)PV_BINEDGE.binedge_left, (int)PV_BINEDGE.binedge_right, (int)PV_BINEDGE.binedge_top };
            // The millimetre and inch margin lists have four values each, side by side.
            m_UIContextValue.nMarginShiftMM = new int[4] { 0, 10, 20, 30 };
            m_UIContextValue.nMarginShiftInch = new int[4] { 0, 4, 8, 12 };
            m_UIContextValue.nStaple = new int[4] {
                (int)PV_STAPLE.staple_none, (int)PV_STAPLE.staple_1, (int)PV_STAPLE.staple_1_angle,
                (int)PV_STAPLE.staple_2 };
            m_UIContextValue.nPunch = new int[2] { 0, 1 };
            m_UIContextValue.nPunchHole = new int[5] {
                (int)PV_PUNCH_HOLE.punch_none, (int)PV_PUNCH_HOLE.punch_2holes, (int)PV_PUNCH_HOLE.punch_3holes,
                (int)PV_PUNCH_HOLE.punch_4holes, (int)PV_PUNCH_HOLE.punch_4holesW };
            m_UIContextValue.nPrnMode = new int[m_cSettings.GetPropSettings().nPrnMode.Length];
            for (i = 0; i < m_cSettings.GetPropSettings().nPrnMode.Length; i++)
                m_UIContextValue.nPrnMode[i] = (int)m_cSettings.GetPropSettings().nPrnMode[i];
            m_UIContextValue.nImageType = new int[m_cSettings.GetPropSettings().nImageType.Length];
            for (i = 0; i < m_cSettings.GetPropSettings().nImageType.Length; i++)
                m_UIContextValue.nImageType[i] = (int)m_cSettings.GetPropSettings().nImageType[i];
            m_UIContextValue.nRetention = new int[4] {
                (int)PV_RETENTION.retention_normal, (int)PV_RETENTION.retention_hold_before,
                (int)PV_RETENTION.retention_hold_after, (int)PV_RETENTION.retention_sample };
            return true;
        }

        /// <summary>
        /// Marshals the unmanaged block into a managed XPS_SCDM copy and moves each field into
        /// m_SCPrnDrv, casting numbers to enums with no range check; always returns true when the
        /// marshalling does not throw.
        /// </summary>
        public bool DEVMODEtoXPSUI(IntPtr objSrcSettings)
        {
            XPS_SCDM dep;
            // Reads through the pointer, so objSrcSettings must point to a block laid out as
            // XPS_SCDM.
            dep = (XPS_SCDM)Marshal.PtrToStructure(objSrcSettings, typeof(XPS_SCDM));
            m_strPrinterName = dep.szPrinterName;
            m_strModelName = dep.DeviceInfo.szModelName;
            m_DeviceInfo = dep.DeviceInfo;
            m_SCPrnDrv.Nup.nNup = (PV_NUP)dep.nNup;
            m_SCPrnDrv.Nup.bBorder = dep.bBorder;
            m_SCPrnDrv.Nup.nOrder = (PV_NUPORDER)dep.nOrder;
            m_SCPrnDrv.Zoom.nFTP = (PV_FTP)dep.nZoomFTP;
            m_SCPrnDrv.Zoom.nZoom = dep.nZoomParcent;
            m_SCPrnDrv.Zoom.nZoomPaper = (PV_PAPER)dep.nZoomPaper;
            m_SCPrnDrv.ImgOrient.nImgOrient = (PV_ORIENT)dep.nOrientation;
            m_SCPrnDrv.ImgOrient.bRot180 = dep.bRot180;
            m_SCPrnDrv.nDocStyle = (PV_DUPLEX)dep.nDuplex;
            m_SCPrnDrv.Copies.nCopies = dep.nCopies;
            m_SCPrnDrv.Copies.bCollate = dep.bCollate;
            m_SCPrnDrv.nColorMode = (PV_COLMODE)dep.nColor;
            m_SCPrnDrv.Paper.nPaperSize = (PV_PAPER)dep.nPaperSize;
            m_SCPrnDrv.Paper.nCusUnit = (PV_UNIT)dep.nCusUnits;
            m_SCPrnDrv.Paper.nCusWidth = dep.nCusWidth;
            m_SCPrnDrv.Paper.nCusLength = dep.nCusLength;
            m_SCPrnDrv.Paper.nPaperSrc = (PV_PSRC)dep.nPaperSource;
            m_SCPrnDrv.Paper.nPaperType = (PV_PTYPE)dep.nPaperType;
            m_SCPrnDrv.nOutput = (PV_OUTTRAY)dep.nOutput;
            m_SCPrnDrv.nBindingEdge = (PV_BINEDGE)dep.nBindingEdge;
            m_SCPrnDrv.Margin.nUnit = (PV_UNIT)dep.nMarginUnit;
            m_SCPrnDrv.Margin.nMargin = dep.nMargin;
            m_SCPrnDrv.nStaple = (PV_STAPLE)dep.nStaple;
            m_SCPrnDrv.Punch.bPunch = dep.bPunch;
            m_SCPrnDrv.Punch.nPunchHole = (PV_PUNCH_HOLE)dep.nPunchHole;
            m_SCPrnDrv.nImageType = (PV_DOCTYPE)dep.nImageType;
            m_SCPrnDrv.nPrnMode = (PV_PRNMODE)dep.nPrnMode;
            m_SCPrnDrv.Retention.nRetention = (PV_RETENTION)dep.nRetention;
            m_SCPrnDrv.Retention.bPIN = dep.bPIN;
            m_SCPrnDrv.Retention.strPIN = dep.szPIN;
            m_SCPrnDrv.Retention.nFolder = (PV_DOCFILE)dep.nDocumentFiling;
            m_SCPrnDrv.UserAuth.bLoginName = dep.bLoginName;
            m_SCPrnDrv.UserAuth.strLoginName = dep.szLoginName;
            m_SCPrnDrv.UserAuth.bLoginPassword = dep.bLoginPassword;
            m_SCPrnDrv.UserAuth.strLoginPassword = dep.szLoginPassword;
            m_SCPrnDrv.UserAuth.bAccountNum = dep.bAccountNum;
            m_SCPrnDrv.UserAuth.strAccountNum = dep.szAccountNum;
            m_SCPrnDrv.Watermark.nWatermark = (PV_WM)dep.nWatermark;
            // The managed array is sized to the block's watermark array, replacing whatever
            // m_SCPrnDrv held before.
            m_SCPrnDrv.Watermark.WM = new _SC_WATERMARK_MEMBER[dep.Watermark.Length];
            for (int i = 0; i < dep.Watermark.Length; ++i)
            {
                m_SCPrnDrv.Watermark.WM[i] = new _SC_WATERMARK_MEMBER();
                m_SCPrnDrv.Watermark.WM[i].colorRef = dep.Watermark[i].colorRef;
                m_SCPrnDrv.Watermark.WM[i].dwPosX = dep.Watermark[i].dwPosX;
                m_SCPrnDrv.Watermark.WM[i].dwPosY = dep.Watermark[i].dwPosY;
                m_SCPrnDrv.Watermark.WM[i].nSize = dep.Watermark[i].nSize;
                m_SCPrnDrv.Watermark.WM[i].nAngle = dep.Watermark[i].nAngle;
                m_SCPrnDrv.Watermark.WM[i].bFirstPageOnly = dep.Watermark[i].bFirstPageOnly;
                m_SCPrnDrv.Watermark.WM[i].lfFaceName = dep.Watermark[i].lfFaceName;
                m_SCPrnDrv.Watermark.WM[i].szMainWM = dep.Watermark[i].szMainWM;
                m_SCPrnDrv.Watermark.WM[i].lfWeight = dep.Watermark[i].lfWeight;
                m_SCPrnDrv.Watermark.WM[i].lfItalic = dep.Watermark[i].lfItalic;
            }
            return true;
        }

        /// <summary>
        /// Reads the block, overwrites it with the current settings, then writes it back. Any
        /// exception is swallowed and false is returned, so callers can tell the write failed.
        /// </summary>
        public bool XPSUItoDEVMODE(ref IntPtr objDstSettings)
        {
            // Read, overwrite, write back: fields this class does not manage, such as the printer
            // name and device info, keep their existing values in the block.
            try
            {
                XPS_SCDM dstSettings;
                dstSettings = (XPS_SCDM)Marshal.PtrToStructure(objDstSettings, typeof(XPS_SCDM));
                XPSUItoDEVMODE(ref dstSettings);
                // Passing true frees the old block's substructures before the new values are
                // written over them.
                Marshal.StructureToPtr(dstSettings, objDstSettings, true);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies m_SCPrnDrv into the managed block; in an unchecked context a value beyond Int16's
        /// range wraps, e.g. 40000 becomes -25536.
        /// </summary>
        private void XPSUItoDEVMODE(ref XPS_SCDM dstSettings)
        {
            dstSettings.nNup = (Int16)m_SCPrnDrv.Nup.nNup;
            dstSettings.bBorder = m_SCPrnDrv.Nup.bBorder;
            dstSettings.nOrder = (Int16)m_SCPrnDrv.Nup.nOrder;
            dstSettings.nZoomFTP = (Int16)m_SCPrnDrv.Zoom.nFTP;
            dstSettings.nZoomParcent = (Int16)m_SCPrnDrv.Zoom.nZoom;
            dstSettings.nZoomPaper = (Int16)m_SCPrnDrv.Zoom.nZoomPaper;
            dstSettings.nOrientation = (Int16)m_SCPrnDrv.ImgOrient.nImgOrient;
            dstSettings.bRot180 = m_SCPrnDrv.ImgOrient.bRot180;
            dstSettings.nDuplex = (Int16)m_SCPrnDrv.nDocStyle;
            dstSettings.nCopies = (Int16)m_SCPrnDrv.Copies.nCopies;
            dstSettings.bCollate = m_SCPrnDrv.Copies.bCollate;
            dstSettings.nColor = (Int16)m_SCPrnDrv.nColorMode;
            dstSettings.nPaperSize = (Int16)m_SCPrnDrv.Paper.nPaperSize;
            dstSettings.nCusUnits = (Int16)m_SCPrnDrv.Paper.nCusUnit;
            dstSettings.nCusWidth = (Int16)m_SCPrnDrv.Paper.nCusWidth;
            dstSettings.nCusLength = (Int16)m_SCPrnDrv.Paper.nCusLength;
            dstSettings.nPaperSource = (Int16)m_SCPrnDrv.Paper.nPaperSrc;
            dstSettings.nPaperType = (Int16)m_SCPrnDrv.Paper.nPaperType;
            dstSettings.nOutput = (Int16)m_SCPrnDrv.nOutput;
            dstSettings.nBindingEdge = (Int16)m_SCPrnDrv.nBindingEdge;
            dstSettings.nMarginUnit = (Int16)m_SCPrnDrv.Margin.nUnit;
            dstSettings.nMargin = (Int16)m_SCPrnDrv.Margin.nMargin;
            dstSettings.nStaple = (Int16)m_SCPrnDrv.nStaple;
            dstSettings.bPunch = m_SCPrnDrv.Punch.bPunch;
            dstSettings.nPunchHole = (Int16)m_SCPrnDrv.Punch.nPunchHole;
            dstSettings.nPrnMode = (Int16)m_SCPrnDrv.nPrnMode;
            dstSettings.nImageType = (Int16)m_SCPrnDrv.nImageType;
            dstSettings.nRetention = (Int16)m_SCPrnDrv.Retention.nRetention;
            dstSettings.bPIN = m_SCPrnDrv.Retention.bPIN;
            dstSettings.szPIN = m_SCPrnDrv.Retention.strPIN;
            dstSettings.nDocumentFiling = (Int16)m_SCPrnDrv.Retention.nFolder;
            dstSettings.bLoginName = m_SCPrnDrv.UserAuth.bLoginName;
            dstSettings.szLoginName = m_SCPrnDrv.UserAuth.strLoginName;
            dstSettings.bLoginPassword = m_SCPrnDrv.UserAuth.bLoginPassword;
            dstSettings.szLoginPassword = m_SCPrnDrv.UserAuth.strLoginPassword;
            dstSettings.bAccountNum = m_SCPrnDrv.UserAuth.bAccountNum;
            dstSettings.szAccountNum = m_SCPrnDrv.UserAuth.strAccountNum;
            dstSettings.nWatermark = (Int16)m_SCPrnDrv.Watermark.nWatermark;
            // Walks m_SCPrnDrv's watermark array, so the destination array must be at least as
            // long; a shorter one throws, and the public overload then returns false.
            for (int i = 0; i < m_SCPrnDrv.Watermark.WM.Length; i++)
            {
                dstSettings.Watermark[i].colorRef = m_SCPrnDrv.Watermark.WM[i].colorRef;
                dstSettings.Watermark[i].dwPosX = m_SCPrnDrv.Watermark.WM[i].dwPosX;
                dstSettings.Watermark[i].dwPosY = m_SCPrnDrv.Watermark.WM[i].dwPosY;
                dstSettings.Watermark[i].nSize = m_SCPrnDrv.Watermark.WM[i].nSize;
                dstSettings.Watermark[i].nAngle = m_SCPrnDrv.Watermark.WM[i].nAngle;
                dstSettings.Watermark[i].bFirstPageOnly = m_SCPrnDrv.Watermark.WM[i].bFirstPageOnly;
                dstSettings.Watermark[i].lfFaceName = m_SCPrnDrv.Watermark.WM[i].lfFaceName;
                dstSettings.Watermark[i].szMainWM = m_SCPrnDrv.Watermark.WM[i].szMainWM;
                dstSettings.Watermark[i].lfWeight = m_SCPrnDrv.Watermark.WM[i].lfWeight;
                dstSettings.Watermark[i].lfItalic = m_SCPrnDrv.Watermark.WM[i].lfItalic;
            }
        }


        /// <summary>
        /// Resets one setting group of the caller's settings from m_Default; values not in this
        /// switch leave cPrnDrv unchanged.
        /// </summary>
        public void GetFactoryDefault(K_DETAIL_SETTING setting, ref _SC_PRN_DRIVER cPrnDrv)
        {
            switch (setting)
            {
                case K_DETAIL_SETTING.N_UP: //nup
                    cPrnDrv.Nup = m_Default.Nup;
                    break;
                case K_DETAIL_SETTING.ZOOM: //zoom
                    cPrnDrv.Zoom = m_Default.Zoom;
                    // The zoom target follows the current paper size, except that a custom size is
                    // replaced by the default paper size.
                    if (cPrnDrv.Paper.nPaperSize == PV_PAPER.paper_custom)
                        cPrnDrv.Zoom.nZoomPaper = m_Default.Paper.nPaperSize;
                    else
                        cPrnDrv.Zoom.nZoomPaper = cPrnDrv.Paper.nPaperSize;
                    break;
                case K_DETAIL_SETTING.ORIENTATION:		/* 用紙の向き */
                    cPrnDrv.ImgOrient = m_Default.ImgOrient;
                    break;
                case K_DETAIL_SETTING.DOCUMENT_STYLE:		/* ドキュメントスタイル */
                    // For any pamphlet style a right binding edge becomes left; this change stays
                    // even when the early return below is taken.
                    if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
                            cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
                            cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
                            cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g)
                    {
                        if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_right)
                            cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_left;
                    }

                    if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
                            cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g)
                    {
                        if (cPrnDrv.Paper.nPaperSize == PV_PAPER.paper_invoice ||
                            cPrnDrv.Paper.nPaperSize == PV_PAPER.paper_a5)
                        {
                            // A tiled pamphlet on invoice or A5 paper with two staples keeps its
                            // document style; every other case falls back to one-sided.
                            if (cPrnDrv.nStaple == PV_STAPLE.staple_2)
                                return;
                        }
                    }
                    cPrnDrv.nDocStyle = PV_DUPLEX.duplex_1sided;
                    break;
                case K_DETAIL_SETTING.COPIES:		/* 部数 */
                    cPrnDrv.Copies = m_Default.Copies;
                    break;
                case K_DETAIL_SETTING.COLOR_MODE:		/* カラーモード */
                    cPrnDrv.nColorMode = m_Default.nColorMode;
                    break;
                case K_DETAIL_SETTING.PAPER_SIZE:		/* 用紙サイズ */
                    cPrnDrv.Paper.nPaperSize = m_Default.Paper.nPaperSize;
                    cPrnDrv.Paper.nCusUnit = m_Default.Paper.nCusUnit;
                    cPrnDrv.Paper.nCusWidth = m_Default.Paper.nCusWidth;
                    cPrnDrv.Paper.nCusLength = m_Default.Paper.nCusLength;
                    break;
                case K_DETAIL_SETTING.PAPER_SELECTION:		/* 用紙選択 */
                    cPrnDrv.Paper.nPaperSrc = m_Default.Paper.nPaperSrc;
                    cPrnDrv.Paper.nPaperType = m_Default.Paper.nPaperType;
                    break;
                case K_DETAIL_SETTING.OUTPUT:		/* 用紙出力*/
                    cPrnDrv.nOutput = m_Default.nOutput;
                    break;
                case K_DETAIL_SETTING.PRINT_MODE:		/* プリントモード*/
                    cPrnDrv.nPrnMode = m_Default.nPrnMode;
                    break;
                case K_DETAIL_SETTING.IMAGE_TYPE:		/* 画像調整*/
                    cPrnDrv.nImageType = m_Default.nImageType;
                    break;
                case K_DETAIL_SETTING.BINDING_EDGE:		/* とじしろ位置*/
                    // Only one-sided and 2-sided-b styles get the left edge; other styles keep
                    // their current binding edge.
                    switch (cPrnDrv.nDocStyle)
                    {
                        case PV_DUPLEX.duplex_1sided:
                        case PV_DUPLEX.duplex_2sided_b:
                            cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_left;
                            break;
                        default:
                            break;
                    }
                    break;
                case K_DETAIL_SETTING.MARGIN_SHIFT:		/* 余白移動*/
                    cPrnDrv.Margin = m_Default.Margin;
                    break;
                case K_DETAIL_SETTING.STAPLE:		/* ステープル*/
                    cPrnDrv.nStaple = m_Default.nStaple;
                    break;
                case K_DETAIL_SETTING.PUNCH:		/* パンチ*/
                    cPrnDrv.Punch.bPunch = m_Default.Punch.bPunch;
                    cPrnDrv.Punch.nPunchHole = m_Default.Punch.nPunchHole;
                    break;
                case K_DETAIL_SETTING.RETENTION:		/* 保持*/
                    cPrnDrv.Retention = m_Default.Retention;
                    break;
                // Both user settings reset the whole authentication group, login name, password
                // and account number together.
                case K_DETAIL_SETTING.USER_AUTHENTICATION:
                case K_DETAIL_SETTING.USER_NUMBER:
                    cPrnDrv.UserAuth = m_Default.UserAuth;
                    break;
                case K_DETAIL_SETTING.WATERMARKS:		/* Watermark*/
                    // The watermark group is assigned as a whole, and cPrnDrv gets its own copy
                    // of m_Default's array, so later edits leave the defaults as they are.
                    cPrnDrv.Watermark = m_Default.Watermark;
                    cPrnDrv.Watermark.WM = (_SC_WATERMARK_MEMBER[])m_Default.Watermark.WM.Clone();
                    break;
            }
        }
    }
}
