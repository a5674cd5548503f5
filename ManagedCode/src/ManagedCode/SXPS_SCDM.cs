/*
 * Declares the settings layout that is marshaled to and from native memory, the enums its numbers
 * are compared against, and a class that turns those numbers into page-order codes and paper
 * sizes. CXPS_SCDM reads a native block through the static pointer m_pscdm at fixed byte offsets,
 * so that pointer must address a valid block before any order or conversion method runs, and every
 * instance shares it. Size conversions first match three named sizes against exact table values
 * and only then fall back to arithmetic, so those sizes convert both ways without rounding drift.
 * The constructor only builds the path of a data file beside the module.
 */
using System;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using XPSUI;

namespace ManagedCode
{
    /// <summary>
    /// Pages per sheet; GetOrder sends any value other than NUP1 and NUP2 to its four-up codes.
    /// </summary>
    public enum E_NUP : short
    {
        NUP1 = 1,
        NUP2 = 2
    }

    /// <summary>
    /// Compared with the 16-bit value at byte offset 112 of the native block when the count is
    /// two-up.
    /// </summary>
    public enum E_NUPON : short
    {
        NUPON_OFF = 0,
        NUPON_ON = 1
    }

    /// <summary>
    /// One-byte order code read from byte offset 314 of the native block, which GetOrder maps onto
    /// E_NUPORDER.
    /// </summary>
    public enum E_SCDMORDER : byte
    {
        SCDMORD_HORZ = 0,
        SCDMORD_HORZR = 1,
        SCDMORD_VERT = 2,
        SCDMORD_VERTR = 3
    }

    /// <summary>
    /// GetOrder returns NONE for one-up, HORZ, HORZR or HORZC for two-up, and the values ending in
    /// 4 for every other count.
    /// </summary>
    public enum E_NUPORDER : short
    {
        NUPORD_NONE = 0,
        NUPORD_HORZ = 1,
        NUPORD_HORZR = 2,
        NUPORD_HORZC = 3,
        NUPORD_HORZ4 = 4,
        NUPORD_HORZR4 = 5,
        NUPORD_VERT4 = 6,
        NUPORD_VERTR4 = 7
    }

    /// <summary>
    /// Unit code at index 3 of the array given to GetPaperSize; MM keeps sizes as they are, while
    /// PAPER converts them from inch units.
    /// </summary>
    public enum E_SIZE
    {
        MM = 2,
        PAPER = 4
    }

    /// <summary>
    /// These three tables hold the same sizes in inch, millimetre and pixel units, and the
    /// converters swap them directly: 1169 becomes 2970, where the formula would give floor(1169 *
    /// 2.54) = 2969.
    /// </summary>
    public enum E_SIZEINCH
    {
        POSTCARD = 387,
        A4 = 827,
        A3 = 1169
    }

    public enum E_SIZEMM
    {
        POSTCARD = 984,
        A4 = 2100,
        A3 = 2970
    }

    public enum E_SIZEPIX
    {
        POSTCARD = 2322,
        A4 = 4960,
        A3 = 7014
    }

    /// <summary>
    /// Structs are sequential by default, each bool marshals as a 4-byte Win32 BOOL, and each
    /// ByValTStr keeps at most SizeConst - 1 characters plus a terminator, so field order and these
    /// sizes fix the native layout.
    /// </summary>
    public struct XPS_SCDM
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szPrinterName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDriverName;
        public XPS_SCDM_DEVICEINFO DeviceInfo;
        public short nNup;
        public bool bBorder;
        public short nOrder;
        public short nZoomFTP;
        public short nZoomPaper;
        public short nZoomParcent;
        public short nOrientation;
        public bool bRot180;
        public short nDuplex;
        public short nCopies;
        public bool bCollate;
        public short nColor;
        public short nPaperSize;
        public short nCusUnits;
        public short nCusLength;
        public short nCusWidth;
        public short nPaperSource;
        public short nPaperType;
        public short nOutput;
        public short nBindingEdge;
        public short nMargin;
        public short nMarginUnit;
        public short nStaple;
        public bool bPunch;
        public short nPunchHole;
        public short nPrnMode;
        public short nImageType;
        public short nRetention;
        public bool bPIN;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string szPIN;
        public short nDocumentFiling;
        public bool bLoginName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string szLoginName;
        public bool bLoginPassword;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string szLoginPassword;
        public bool bAccountNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public string szAccountNum;
        public short nWatermark;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
        public XPS_SCDM_WM[] Watermark;   
    }

    /// <summary>
    /// Embedded by value in XPS_SCDM, so its size moves every field after DeviceInfo.
    /// </summary>
    public struct XPS_SCDM_DEVICEINFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szModelName;
        public bool bMFPColor;
        public bool bPunchHole;
        public short nSeriesID;
        public short nOutputTray;
        public short nInputTray; 
    }

    public struct XPS_SCDM_WM
    {
        public uint colorRef;
        public int dwPosX;
        public int dwPosY;
        public short nSize;
        public short nAngle;
        public bool bFirstPageOnly;
        [MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]  
        public Int32 lfWeight;
        public short lfItalic;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public string lfFaceName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
        public string szMainWM;
    }

    public class CXPS_SCDM
    {
        static XPS_SCDM_DEVICEINFO m_DeviceInfo;

        /// <summary>
        /// Native block read at byte offsets 112 (16-bit, compared with E_NUPON), 126 (16-bit
        /// multiplier for pixel conversions) and 314 (one E_SCDMORDER byte).
        /// </summary>
        private static IntPtr m_pscdm;

        private static byte[] m_szPrinterName;
        private string m_strDatFilePath;

        /// <summary>
        /// Maps a page count to an E_NUPORDER code. For example, nNup 4 with byte 2 (SCDMORD_VERT)
        /// gives 6 (NUPORD_VERT4), and nNup 1 gives 0.
        /// </summary>
        private short GetOrder(short nNup)
        {
            short nOrder = 0;
            switch (nNup)
            {
                case (short)ManagedCode.E_NUP.NUP1:
                    break;
                case (short)ManagedCode.E_NUP.NUP2:
                    // Two-up: when offset 112 holds NUPON_ON, any order byte other than HORZ gives
                    // HORZR. Otherwise the result is HORZC (3), whatever the byte says.
                    if (Marshal.ReadInt16(m_pscdm, 112) == (short)ManagedCode.E_NUPON.NUPON_ON)
                    {
                        nOrder = (short)(Marshal.ReadByte(m_pscdm, 314) != (byte)E_SCDMORDER.SCDMORD_HORZ ? E_NUPORDER.NUPORD_HORZR : E_NUPORDER.NUPORD_HORZ);
                    }
                    else
                    {
                        nOrder = (short)E_NUPORDER.NUPORD_HORZC;
                    }
                    break;
                default:
                    switch ((short)(Marshal.ReadByte(m_pscdm, 314)))
                    {
                        case (byte)ManagedCode.E_SCDMORDER.SCDMORD_HORZR:
                            nOrder = (short)ManagedCode.E_NUPORDER.NUPORD_HORZR4;
                            break;
                        case (byte)ManagedCode.E_SCDMORDER.SCDMORD_VERT:
                            nOrder = (short)ManagedCode.E_NUPORDER.NUPORD_VERT4;
                            break;
                        case (byte)ManagedCode.E_SCDMORDER.SCDMORD_VERTR:
                            nOrder = (short)ManagedCode.E_NUPORDER.NUPORD_VERTR4;
                            break;
                        // SCDMORD_HORZ and any unknown byte both fall back to NUPORD_HORZ4.
                        default:
                            nOrder = (short)E_NUPORDER.NUPORD_HORZ4;
                            break;
                    }
                    break;
            }

            return nOrder;
        }

        /// <summary>
        /// Reads the width from nPaper[1], the length from nPaper[2] and the unit from nPaper[3],
        /// so the array needs at least four elements. MM values stay as they are, PAPER values
        /// become millimetre units, and any other code leaves both unchanged.
        /// </summary>
        private void GetPaperSize(int[] nPaper, ref short nWidth, ref short nLength, ref uint nWidthPixel, ref uint nHeightPixel)
        {
            nWidth = (short)nPaper[1];
            nLength = (short)nPaper[2];

            uint nWidthOrgPixel = 0;
            uint nHeightOrgPixel = 0;

            // The length switch repeats ConvertInchToMM inline. For example, 1169 becomes 2970 and
            // 500 becomes floor(500 * 2.54) = 1270.
            if (nPaper[3] == (int)E_SIZE.PAPER)
            {
                nWidth = ConvertInchToMM(nWidth);
                switch (nLength)
                {
                    case (short)E_SIZEINCH.A3:
                        nLength = (short)E_SIZEMM.A3;
                        break;
                    case (short)E_SIZEINCH.A4:
                        nLength = (short)E_SIZEMM.A4;
                        break;
                    case (short)E_SIZEINCH.POSTCARD:
                        nLength = (short)E_SIZEMM.POSTCARD;
                        break;
                    default:
                        nLength = (short)(Math.Floor(nLength * 25.4 / 10));
                        break;
                }
            }

            // Pixels come from the original nPaper values, so the conversion above does not feed
            // into them. MM values pass through inch units first, for example 2100 → 827 → 4960.
            if (nPaper[3] == (int)E_SIZE.MM)
            {
                nWidthOrgPixel = (uint)ConvertInchToPixel(ConvertMMToInch((short)nPaper[1]));
                nHeightOrgPixel = (uint)ConvertInchToPixel(ConvertMMToInch((short)nPaper[2]));
            }
            else
            {
                nWidthOrgPixel = (uint)ConvertInchToPixel((short)nPaper[1]);
                nHeightOrgPixel = (uint)ConvertInchToPixel((short)nPaper[2]);
            }

            nWidthPixel = nWidthOrgPixel;
            nHeightPixel = nHeightOrgPixel;
        }

        /// <summary>
        /// Rounds to the nearest unit: 1000 gives floor(100000 / 254 + 0.5) = floor(394.2) = 394.
        /// </summary>
        private short ConvertMMToInch(short mm)
        {
            short inch = 0;
            switch (mm)
            {
                case (short)E_SIZEMM.A3:
                    inch = (short)E_SIZEINCH.A3;
                    break;
                case (short)E_SIZEMM.A4:
                    inch = (short)E_SIZEINCH.A4;
                    break;
                case (short)E_SIZEMM.POSTCARD:
                    inch = (short)E_SIZEINCH.POSTCARD;
                    break;
                default:
                    inch = (short)(Math.Floor((double)(mm * 100) / 254 + 0.5));
                    break;
            }

            return inch;
        }

        /// <summary>
        /// Truncates rather than rounds, so 394 gives floor(1000.76) = 1000. The table keeps 387 at
        /// 984, where the formula would give 982.
        /// </summary>
        private short ConvertInchToMM(short inch)
        {
            short mm = 0;
            switch (inch)
            {
                case (short)E_SIZEINCH.A3:
                    mm = (short)E_SIZEMM.A3;
                    break;
                case (short)E_SIZEINCH.A4:
                    mm = (short)E_SIZEMM.A4;
                    break;
                case (short)E_SIZEINCH.POSTCARD:
                    mm = (short)E_SIZEMM.POSTCARD;
                    break;
                default:
                    mm = (short)(Math.Floor(inch * 25.4 / 10));
                    break;
            }
            return mm;
        }

        /// <summary>
        /// For non-table values, computes pixel * 100 divided by the 16-bit value at offset 126,
        /// truncated. The three table pixel sizes return exact inch values.
        /// </summary>
        private short ConvertPixelToInch(uint pixel)
        {
            short inch = 0;
           
            switch (pixel)
            {
                case (uint)E_SIZEPIX.A3:
                    inch = (short)E_SIZEINCH.A3;
                    break;
                case (uint)E_SIZEPIX.A4:
                    inch = (short)E_SIZEINCH.A4;
                    break;
                case (uint)E_SIZEPIX.POSTCARD:
                    inch = (short)E_SIZEINCH.POSTCARD;
                    break;
                default:
                    inch = (short)((Math.Floor((double)(pixel * 100) / (double)(Marshal.ReadInt16(m_pscdm, 126)))));
                    break;
            }
            return inch;
        }

        /// <summary>
        /// Multiplies the value at offset 126 by inch / 100.0 and truncates on the cast to short.
        /// Table sizes give fixed pixels that do not depend on that offset.
        /// </summary>
        private short ConvertInchToPixel(short inch)
        {
            double pixel;
            switch (inch)
            {
                case (short)E_SIZEINCH.A3:
                    pixel = (double)E_SIZEPIX.A3;
                    break;
                case (short)E_SIZEINCH.A4:
                    pixel = (double)E_SIZEPIX.A4;
                    break;
                case (short)E_SIZEINCH.POSTCARD:
                    pixel = (double)E_SIZEPIX.POSTCARD;
                    break;
                default:
                    pixel = (double)(Marshal.ReadInt16(m_pscdm, 126) * (inch / 100.0));
                    break;
            }
            return (short)pixel;
        }

        /// <summary>
        /// Goes through ConvertPixelToInch, so 7014 yields 1169 and then exactly 2970, while other
        /// sizes are truncated twice.
        /// </summary>
        private short ConvertPixelToMM(uint pixel)
        {
            short mm = 0;
            short inch = ConvertPixelToInch(pixel);
            switch (inch)
            {
                case (short)E_SIZEINCH.A3:
                    mm = (short)E_SIZEMM.A3;
                    break;
                case (short)E_SIZEINCH.A4:
                    mm = (short)E_SIZEMM.A4;
                    break;
                case (short)E_SIZEINCH.POSTCARD:
                    mm = (short)E_SIZEMM.POSTCARD;
                    break;
                default:
                    mm = (short)(Math.Floor(inch * 25.4 / 10));
                    break;
            }

            return mm;
        }

        /// <summary>
        /// Rounds to inch units first and then truncates to pixels; for example, 2970 gives 1169
        /// and then 7014.
        /// </summary>
        private short ConvertMMToPixel(short mm)
        {
            return ConvertInchToPixel(ConvertMMToInch(mm));
        }

        /// <summary>
        /// Joins the module folder (which GetModulePath ends with a backslash), the first four
        /// characters of the module file name, and UX.DAT. For example, ABCDtool.dll in C:\x gives
        /// C:\x\ABCDUX.DAT. A name shorter than four characters makes Substring throw.
        /// </summary>
        public CXPS_SCDM()
        {
            string szFileName = null, szPath = null;
            Module1.GetProjectName(ref szFileName);
            Module1.GetModulePath(ref szPath);
            m_strDatFilePath = szPath + szFileName + "UX.DAT";
        }

    }
}
