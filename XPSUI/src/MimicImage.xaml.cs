/*
 * Builds a layered preview of the current printer settings inside a WPF user control. Each Image
 * element (paper, staple, punch, margin shift, colour, collate, watermark, direction arrows,
 * pamphlet) gets a bitmap from the control's resource dictionary, picked by the settings read from
 * CSettings. Show first loads the settings structure into m_cPrnDrv; each helper then turns its
 * fields into a resource key through switch statements or fixed key tables and computed indexes.
 * Every bitmap is read as two halves side by side: GetSource crops the left half as the picture,
 * and GetMask turns the right half into an opacity brush in which pure black becomes transparent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;

namespace XPSUI
{
    public partial class MimicImage : System.Windows.Controls.UserControl
    {
	    /// <summary>
	    /// Indexes into the six-entry key and margin tables of SetImgDirectionPeper, so the numeric
	    /// values must match the order of those arrays.
	    /// </summary>
	    private enum K_DIRECTION_IMG : int
	    {
		    k1Sided = 0,
		    k2SidedB_LTOR = 1,
		    k2SidedB_RTOL = 2,
		    k2SidedT = 3,
		    kPamph_LTOR = 4,
		    kPamph_RTOL = 5
	    }

        /// <summary>
        /// Settings provider queried by Show for a fresh printer settings structure on every
        /// redraw.
        /// </summary>
        private CSettings m_cSettings;
        /// <summary>
        /// Shared utility that supplies the resource dictionary and the GetPaperDirection test used
        /// by Staple and Punch.
        /// </summary>
        private CUtility m_cUtl;
        /// <summary>
        /// Snapshot of the printer settings taken at the start of Show; every helper reads it, so
        /// it must be assigned before any of them runs.
        /// </summary>
        private _SC_PRN_DRIVER m_cPrnDrv;

        public MimicImage(MainProp cMainProp)
        {
            // Must run first so the named Image elements from the XAML exist before InitControl
            // assigns their sources.
            this.InitializeComponent();

            // GetClass returns a shared instance looked up by K_CLASS; the cast assumes the lookup
            // hands back the matching type.
            this.m_cSettings = (CSettings)(cMainProp.GetClass(K_CLASS.CSettings));
            this.m_cUtl = (CUtility)(cMainProp.GetClass(K_CLASS.CUtility));

            // Replaces the control's whole resource dictionary; every lookup by key in Show and
            // its helpers reads from this dictionary, so it must be set before InitControl.
            this.Resources = this.m_cUtl.GetResource();

            InitControl();
        }

        void InitControl()
        {
            InitCtlValue();
            InitCtlLang();

            // Draws the preview once at construction; Show is public so callers can redraw after
            // the settings change.
            Show();
        }

        void InitCtlValue()
        {

        }

        void InitCtlLang()
        {

        }

        public void Show()
        {
            // Reloaded on every call so a repeated Show reflects the latest settings rather than
            // the values captured at construction.
            m_cPrnDrv = this.m_cSettings.GetPrinterSettings();

            // Each helper sets only its own Image element, so their order among themselves does
            // not matter, but all of them depend on m_cPrnDrv loaded above.
            Paper();
            Staple();
            Punch();
            MgnShift();

            string strResID;
            BitmapImage bi;

            switch (m_cPrnDrv.nColorMode)
            {
                case PV_COLMODE.colmode_color: strResID = "bmp1002"; break;
                case PV_COLMODE.colmode_mono: strResID = "bmp1001"; break;
                // Auto and any unlisted colour mode share one key, so an unexpected value still
                // draws an image.
                case PV_COLMODE.colmode_auto:
                default: strResID = "bmp1003"; break;
            }
            bi = (BitmapImage)Resources[strResID];
            imgColor.Source = GetSource(bi);
            imgColor.OpacityMask = GetMask(bi);

            // DocStyle also sets the direction paper image and the pamphlet overlay, so it runs
            // after the paper image has been chosen.
            DocStyle();

            // Collate picks between two fixed keys; the same crop-and-mask pair is applied to
            // whichever one is chosen.
            if (m_cPrnDrv.Copies.bCollate)
            {
                bi = (BitmapImage)Resources["bmp301"];
            }
            else
            {
                bi = (BitmapImage)Resources["bmp300"];
            }
            imgCollate.Source = GetSource(bi);
            imgCollate.OpacityMask = GetMask(bi);

            // Any watermark setting other than none shows the same single bitmap; only visibility
            // depends on the watermark type.
            if (m_cPrnDrv.Watermark.nWatermark == PV_WM.wm_none)
            {
                imgWatermark.Visibility = Visibility.Hidden;
            }
            else
            {
                imgWatermark.Source = this.GetSource((BitmapImage)Resources["bmp201"]);
                imgWatermark.OpacityMask = this.GetMask((BitmapImage)Resources["bmp201"]);
                imgWatermark.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Chooses the paper background key. Pamphlet styles take priority over N-up, then the
        /// fit-to-page and zoom cases, and only after those does the N-up count select a key table.
        /// </summary>
        private void Paper()
        {
            string strResID;
            if (m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g
                )
            {
                // In this pamphlet branch portrait selects the 25xx key and landscape the 20xx
                // key, the opposite pairing from the fit-to-page and zoom branches below.
                if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                {
                    strResID = "bmp2501";
                }
                else
                {
                    strResID = "bmp2001";
                }
            }
            else if (m_cPrnDrv.Nup.nNup == PV_NUP.nup_1 &&
                m_cPrnDrv.Zoom.nFTP == PV_FTP.ftp_ftp)
            {
                if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                {
                    strResID = "bmp2002";
                }
                else
                {
                    strResID = "bmp2502";
                }
            }
            else if (m_cPrnDrv.Zoom.nFTP == PV_FTP.ftp_xyzoom)
            {
                if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                {
                    strResID = "bmp2003";
                }
                else
                {
                    strResID = "bmp2503";
                }
            }
            else
            {
                // Key tables for the N-up cases. The border tables hold the no-border keys in
                // their first half and the border keys in their second half, so adding half the
                // length switches to the bordered variant.
                string[] strResLand = new string[2] { "bmp2000", "bmp2500" };
                string[] strResBorderLand = new string[6] { "bmp2520", "bmp2521", "bmp2020", "bmp3520", "bmp3521", "bmp3020" };
                string[] strResLTOR = new string[16] { "bmp2040", "bmp2041", "bmp2042", "bmp2043", "bmp2540", "bmp2541", "bmp2542", "bmp2543", "bmp3040", "bmp3041", "bmp3042", "bmp3043", "bmp3540", "bmp3541", "bmp3542", "bmp3543" };
                string[] strResRTOL = new string[16] { "bmp2560", "bmp2561", "bmp2562", "bmp2563", "bmp2060", "bmp2061", "bmp2062", "bmp2063", "bmp3560", "bmp3561", "bmp3562", "bmp3563", "bmp3060", "bmp3061", "bmp3062", "bmp3063" };
                string[] strResTTOB = new string[16] { "bmp2580", "bmp2581", "bmp2582", "bmp2583", "bmp2080", "bmp2081", "bmp2082", "bmp2083", "bmp3580", "bmp3581", "bmp3582", "bmp3583", "bmp3080", "bmp3081", "bmp3082", "bmp3083" };
                string[] strResCap = new string[16] { "bmp2090", "bmp2091", "bmp2092", "bmp2093", "bmp2590", "bmp2591", "bmp2592", "bmp2593", "bmp3090", "bmp3091", "bmp3092", "bmp3093", "bmp3590", "bmp3591", "bmp3592", "bmp3593" };
                string[] strResTHump = new string[16] { "bmp2160", "bmp2161", "bmp2162", "bmp2163", "bmp2660", "bmp2661", "bmp2662", "bmp2663", "bmp3160", "bmp3161", "bmp3162", "bmp3163", "bmp3660", "bmp3661", "bmp3662", "bmp3663" };

                int nBorder;
                // An N-up value outside the listed cases returns without touching imgPaper, so it
                // keeps the image from the previous Show.
                switch (m_cPrnDrv.Nup.nNup)
                {
                    case PV_NUP.nup_1:
                        {
                            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                            {
                                strResID = strResLand[0];
                            }
                            else
                            {
                                strResID = strResLand[1];
                            }
                            break;
                        }
                    case PV_NUP.nup_2:
                        {
                            // Two-up uses its own six-entry table: portrait gives index 0 or 1 by
                            // page order, landscape gives 2, and a border adds 3. Example:
                            // portrait, order not left-to-right, border on gives 1 + 3 = 4, which
                            // is "bmp3520".
                            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                            {
                                if (m_cPrnDrv.Nup.nOrder == PV_NUPORDER.nup_order_ltor)
                                {
                                    nBorder = 0;
                                }
                                else
                                {
                                    nBorder = 1;
                                }
                            }
                            else
                            {
                                nBorder = 2;
                            }

                            if (m_cPrnDrv.Nup.bBorder)
                            {
                                nBorder += strResBorderLand.Length / 2;
                            }

                            strResID = strResBorderLand[nBorder];
                            break;
                        }
                    case PV_NUP.nup_4:
                        {
                            // Four-, six-, eight-, nine- and sixteen-up each pass their own
                            // 16-entry table to GetResID, which applies the same orientation,
                            // order and border rules to all of them.
                            strResID = GetResID(strResLTOR);
                            break;
                        }
                    case PV_NUP.nup_6:
                        {
                            strResID = GetResID(strResRTOL);
                            break;
                        }
                    case PV_NUP.nup_8:
                        {
                            strResID = GetResID(strResTTOB);
                            break;
                        }
                    case PV_NUP.nup_9:
                        {
                            strResID = GetResID(strResCap);
                            break;
                        }
                    case PV_NUP.nup_16:
                        {
                            strResID = GetResID(strResTHump);
                            break;
                        }
                    default:
                        return;
                }
            }

            // strResID is set on every path that reaches here; the default N-up case returned
            // earlier.
            BitmapImage bi = (BitmapImage)Resources[strResID];
            imgPaper.Source = this.GetSource(bi);
            imgPaper.OpacityMask = this.GetMask(bi);
        }

        /// <summary>
        /// Maps orientation, page order and border to an index into a 16-entry table. Portrait
        /// gives 0 to 3 and landscape 4 to 7 by page order, with any other order falling back to 0
        /// or 4; a border adds half the table length. Example: landscape, dandl order, border on
        /// gives 7 + 8 = 15, which is "bmp3543" in the left-to-right table.
        /// </summary>
        private string GetResID(string[] strRes)
        {
            int nBorder;
            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
            {
                switch (m_cPrnDrv.Nup.nOrder)
                {
                    case PV_NUPORDER.nup_order_randd:
                        nBorder = 0;
                        break;
                    case PV_NUPORDER.nup_order_dandr:
                        nBorder = 1;
                        break;
                    case PV_NUPORDER.nup_order_landd:
                        nBorder = 2;
                        break;
                    case PV_NUPORDER.nup_order_dandl:
                        nBorder = 3;
                        break;
                    default:
                        nBorder = 0;
                        break;
                }
            }
            else
            {
                switch (m_cPrnDrv.Nup.nOrder)
                {
                    case PV_NUPORDER.nup_order_randd:
                        nBorder = 4;
                        break;
                    case PV_NUPORDER.nup_order_dandr:
                        nBorder = 5;
                        break;
                    case PV_NUPORDER.nup_order_landd:
                        nBorder = 6;
                        break;
                    case PV_NUPORDER.nup_order_dandl:
                        nBorder = 7;
                        break;
                    default:
                        nBorder = 4;
                        break;
                }
            }

            if (m_cPrnDrv.Nup.bBorder)
            {
                nBorder += strRes.Length / 2;
            }

            // Guards tables shorter than the computed index; every table passed in here has 16
            // entries, so the largest index, 15, stays in range.
            if (strRes.Length <= nBorder)
            {
                return null;
            }

            return strRes[nBorder];
        }

        /// <summary>
        /// Chooses the margin-shift overlay from binding edge, page orientation, N-up count and
        /// margin size. Pamphlet styles never show it.
        /// </summary>
        private void MgnShift()
        {
            if (m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g
                )
            {
                imgMgnShift.Visibility = System.Windows.Visibility.Hidden;
                return;
            }

            // One flag per N-up slot in the order 1, 2, 4, 6, 8, 9, 16; the landscape array is the
            // exact complement of the portrait one. The flag picks which half of strResOffset is
            // used.
            int[] iDirectionPortArray = { 0, 1, 0, 1, 1, 0, 0 };
            int[] iDirectionLandArray = { 1, 0, 1, 0, 0, 1, 1 };
            int[] iArray = iDirectionLandArray;
            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
            {
                iArray = iDirectionPortArray;
            }
            int idArray = 0;
            switch (m_cPrnDrv.Nup.nNup)
            {
                case PV_NUP.nup_1: idArray = 0; break;
                case PV_NUP.nup_2: idArray = 1; break;
                case PV_NUP.nup_4: idArray = 2; break;
                case PV_NUP.nup_6: idArray = 3; break;
                case PV_NUP.nup_8: idArray = 4; break;
                case PV_NUP.nup_9: idArray = 5; break;
                case PV_NUP.nup_16: idArray = 6; break;
                default: idArray = 0; break;
            }

            // 24 keys in six groups of four: each group belongs to one binding edge and half of
            // the table, and the first key of each group is empty to stand for no margin.
            string[] strResOffset = { "",
								 "bmp5001",
								 "bmp5002",
								 "bmp5003",
								 "",
								 "bmp5011",
								 "bmp5012",
								 "bmp5013",
								 "",
								 "bmp5021",
								 "bmp5022",
								 "bmp5023",
								 "",
								 "bmp5101",
								 "bmp5102",
								 "bmp5103",
								 "",
								 "bmp5111",
								 "bmp5112",
								 "bmp5113",
								 "",
								 "bmp5121",
								 "bmp5122",
								 "bmp5123" };
            // Index is binding edge times 4, plus 12 when the orientation flag is 1, plus one step
            // for each margin threshold passed. Example: edge value 1, portrait four-up (flag 0),
            // inch margin 6 gives 4 + 0 + 2 = 6, which is "bmp5012". The arithmetic assumes the
            // binding edge value is small enough to stay inside the 24 entries.
            int nID = (int)m_cPrnDrv.nBindingEdge * 4 + strResOffset.Length / 2 * iArray[idArray];
            if (m_cPrnDrv.Margin.nUnit == PV_UNIT.unit_inch)
            {
                // The thresholds are strict comparisons, so a margin of exactly 4 counts one step
                // and a zero or negative margin counts none.
                if (m_cPrnDrv.Margin.nMargin > 0) nID++;
                if (m_cPrnDrv.Margin.nMargin > 4) nID++;
                if (m_cPrnDrv.Margin.nMargin > 8) nID++;
            }
            else
            {
                // Non-inch units use thresholds of 10 and 20 instead of 4 and 8.
                if (m_cPrnDrv.Margin.nMargin > 0) nID++;
                if (m_cPrnDrv.Margin.nMargin > 10) nID++;
                if (m_cPrnDrv.Margin.nMargin > 20) nID++;
            }

            // A zero margin always lands on an empty slot and hides the overlay, whatever the edge
            // and orientation.
            if (strResOffset[nID] != "")
            {
                imgMgnShift.Visibility = System.Windows.Visibility.Visible;
                BitmapImage bi = (BitmapImage)Resources[strResOffset[nID]];
                imgMgnShift.Source = GetSource(bi);
                imgMgnShift.OpacityMask = GetMask(bi);
            }
            else
            {
                imgMgnShift.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Chooses the staple overlay. A single staple uses a four-key table and two staples an
        /// eight-key table; in both, the second half holds the keys used when GetPaperDirection
        /// returns false.
        /// </summary>
        private void Staple()
        {
            string strResID;
            int nBorder;

            string[] strResHorizontal = { "bmp6100", "bmp6101", "bmp6110", "bmp6111" };
            string[] strResVertical = { "bmp6200", "bmp6201", "bmp6202", "bmp6000", 
                                        "bmp6210", "bmp6211", "bmp6212", "bmp6001" };

            switch (m_cPrnDrv.nStaple)
            {
                case PV_STAPLE.staple_none:
                    imgStaple.Visibility = System.Windows.Visibility.Hidden;
                    return;
                case PV_STAPLE.staple_1:
                // Single and angled single staples share the same keys.
                case PV_STAPLE.staple_1_angle:
                    {
                        switch (m_cPrnDrv.nBindingEdge)
                        {
                        case PV_BINEDGE.binedge_left:
                            nBorder = 0;
                            break;
                        // Right binding gives index 1, except on two-sided-top, which falls back
                        // to index 0; pamphlet styles with a right edge show no staple at all.
                        case PV_BINEDGE.binedge_right:
                            {
                                switch (m_cPrnDrv.nDocStyle)
                                {
                                case PV_DUPLEX.duplex_pamph_tiled:
                                case PV_DUPLEX.duplex_pamph_2up:
                                case PV_DUPLEX.duplex_pamph_tiled_g:
                                case PV_DUPLEX.duplex_pamph_2up_g:
                                    imgStaple.Visibility = System.Windows.Visibility.Hidden;
                                    return;
                                case PV_DUPLEX.duplex_2sided_t:
                                    nBorder = 0;
                                    break;
                                default:
                                    nBorder = 1;
                                    break;
                                }
                            }
                            break;
                        case PV_BINEDGE.binedge_top:
                            nBorder = 0;
                            break;
                        default:
                            nBorder = 0;
                            break;
                        }

                        // For one staple, a false result from GetPaperDirection always adds 2,
                        // whatever the document style, giving an index from 0 to 3.
                        if (!m_cUtl.GetPaperDirection(m_cPrnDrv.Nup.nNup, m_cPrnDrv.ImgOrient.nImgOrient))
                        {
                            nBorder += (strResHorizontal.Length / 2);
                        }
                        strResID = strResHorizontal[nBorder];
                        break;
                    }
                case PV_STAPLE.staple_2:
                    {
                        switch (m_cPrnDrv.nDocStyle)
                        {
                        case PV_DUPLEX.duplex_pamph_tiled:
                        case PV_DUPLEX.duplex_pamph_2up:
                        case PV_DUPLEX.duplex_pamph_tiled_g:
                        case PV_DUPLEX.duplex_pamph_2up_g:
                            // Pamphlet styles use the last key of a half: 3 in landscape and 7 in
                            // portrait. They are never shifted by the paper direction test below.
                            nBorder = 3;
                            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port)
                            {
                                nBorder += strResVertical.Length / 2;
                            }
                            break;
                        case PV_DUPLEX.duplex_2sided_t:
                            nBorder = 2;
                            break;
                        case PV_DUPLEX.duplex_2sided_b:
                            switch (m_cPrnDrv.nBindingEdge)
                            {
                                case PV_BINEDGE.binedge_right:
                                    nBorder = 1;
                                    break;
                                default:
                                    nBorder = 0;
                                    break;
                            }
                            break;
                        case PV_DUPLEX.duplex_1sided:
                        default:
                            switch (m_cPrnDrv.nBindingEdge)
                            {
                            case PV_BINEDGE.binedge_top:
                                nBorder = 2;
                                break;
                            case PV_BINEDGE.binedge_right:
                                nBorder = 1;
                                break;
                            default:
                                nBorder = 0;
                                break;
                            }
                            break;
                        }

                            // Only these three styles get the half shift; other non-pamphlet
                            // styles go through the default branch and keep their index from 0 to
                            // 2.
                            if (m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_1sided ||
                                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_2sided_b ||
                                m_cPrnDrv.nDocStyle == PV_DUPLEX.duplex_2sided_t)
                            {
                                if (!m_cUtl.GetPaperDirection(m_cPrnDrv.Nup.nNup, m_cPrnDrv.ImgOrient.nImgOrient))
                                {
                                    nBorder += (strResVertical.Length / 2);
                                }
                            }
                            strResID = strResVertical[nBorder];
                            break;
                        }
                    // Any staple mode other than none, one or two hides the overlay.
                    default:
                        imgStaple.Visibility = System.Windows.Visibility.Hidden;
                        return;
                }

            // Reached only from the single or double staple branches, which both set strResID.
            imgStaple.Visibility = System.Windows.Visibility.Visible;
            BitmapImage bi = (BitmapImage)Resources[strResID];
            imgStaple.Source = this.GetSource(bi);
            imgStaple.OpacityMask = this.GetMask(bi);
        }

        /// <summary>
        /// Chooses the punch overlay from a six-key table: index 0, 1 or 2 from document style and
        /// binding edge, plus 3 when GetPaperDirection returns false.
        /// </summary>
        private void Punch()
        {
            string strResID;
            int nBorder;

            string[] strResHorizontal = { "bmp7100", "bmp7101", "bmp7102", "bmp7110", "bmp7111", "bmp7112" };

            if (m_cPrnDrv.Punch.bPunch)
            {
                // Two-sided-top always uses index 2, two-sided-back uses 1 only for a right edge,
                // and every other style maps top, right and other edges to 2, 1 and 0.
                switch (m_cPrnDrv.nDocStyle)
                {
                    case PV_DUPLEX.duplex_2sided_t:
                        nBorder = 2;
                        break;
                    case PV_DUPLEX.duplex_2sided_b:
                        switch (m_cPrnDrv.nBindingEdge)
                        {
                            case PV_BINEDGE.binedge_right:
                                nBorder = 1;
                                break;
                            default:
                                nBorder = 0;
                                break;
                        }
                        break;
                    case PV_DUPLEX.duplex_1sided:
                    default:
                        switch (m_cPrnDrv.nBindingEdge)
                        {
                            case PV_BINEDGE.binedge_top:
                                nBorder = 2;
                                break;
                            case PV_BINEDGE.binedge_right:
                                nBorder = 1;
                                break;
                            default:
                                nBorder = 0;
                                break;
                        }
                        break;
                }


                // Example: one-sided, right binding, GetPaperDirection false gives 1 + 3 = 4,
                // which is "bmp7111".
                if (!m_cUtl.GetPaperDirection(m_cPrnDrv.Nup.nNup, m_cPrnDrv.ImgOrient.nImgOrient))
                {
                    nBorder += (strResHorizontal.Length / 2);
                }
                strResID = strResHorizontal[nBorder];
            }
            else
            {
                imgPunch.Visibility = System.Windows.Visibility.Hidden;
                return;
            }

            imgPunch.Visibility = System.Windows.Visibility.Visible;
            BitmapImage bi = (BitmapImage)Resources[strResID];
            imgPunch.Source = GetSource(bi);
            imgPunch.OpacityMask = GetMask(bi);
        }

        /// <summary>
        /// Sets the direction arrow, delegates the direction paper image to SetImgDirectionPeper,
        /// then shows or hides the pamphlet overlay.
        /// </summary>
        private void DocStyle()
        {
            BitmapImage bi;
            Thickness m;
            switch (m_cPrnDrv.nDocStyle)
            {
                case PV_DUPLEX.duplex_2sided_t:
                    bi = (BitmapImage)Resources["bmp4011"];
                    // Two-sided-top uses its own arrow key and sits one unit lower than the arrow
                    // used by every other style.
                    m = new Thickness(126, 81, 0, 0);
                    break;
                default:
                    bi = (BitmapImage)Resources["bmp4010"];
                    m = new Thickness(126, 80, 0, 0);
                    break;
            }
            imgDirectionArrow.Margin = m;
            // The element width is half the bitmap width because GetSource and GetMask each use
            // only one half of it.
            imgDirectionArrow.Width = bi.PixelWidth / 2;
            imgDirectionArrow.Height = bi.PixelHeight;
            imgDirectionArrow.Source = this.GetSource(bi);
            imgDirectionArrow.OpacityMask = this.GetMask(bi);
        
            SetImgDirectionPeper();

            switch (m_cPrnDrv.nDocStyle)
            {
                case PV_DUPLEX.duplex_pamph_2up:
                case PV_DUPLEX.duplex_pamph_tiled:
                    bi = (BitmapImage)Resources["bmp310"];
                    imgPamph.Visibility = System.Windows.Visibility.Visible;
                    break;
                case PV_DUPLEX.duplex_pamph_2up_g:
                case PV_DUPLEX.duplex_pamph_tiled_g:
                    bi = (BitmapImage)Resources["bmp311"];
                    imgPamph.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    // Non-pamphlet styles only hide imgPamph; its previous source is left in place
                    // because bi is null.
                    bi = null;
                    imgPamph.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
            if (bi != null)
            {
                imgPamph.Source = this.GetSource(bi);
                imgPamph.OpacityMask = this.GetMask(bi);
            }
        }

        /// <summary>
        /// Chooses the direction paper image and its position. Orientation selects one of two
        /// parallel key tables and their margin tables, and the document style selects the slot
        /// through the K_DIRECTION_IMG values.
        /// </summary>
        private void SetImgDirectionPeper()
        {
            int n2SidedT = (int)K_DIRECTION_IMG.k2SidedT;
            int n2SidedB_LTOR = (int)K_DIRECTION_IMG.k2SidedB_LTOR;
            int nPamph_LTOR = (int)K_DIRECTION_IMG.kPamph_LTOR;
            int n1Sided = (int)K_DIRECTION_IMG.k1Sided;

            string[] strResID = { "bmp4200", // 1sided
									  "bmp4210", // 2sided back LTOR
									  "bmp4211", // 2sided back RTOL
									  "bmp4212", // 2sided front
									  "bmp4230", // pamph LTOR
									  "bmp4231" // pamph RTOL
								  };

            string[] strResLTOR = { "bmp4201", // 1sided
									  "bmp4220", // 2sided back LTOR
									  "bmp4221", // 2sided back RTOL
									  "bmp4222", // 2sided front
									  "bmp4232", // pamph LTOR
									  "bmp4233" // pamph RTOL
								  };

            string[] myResArray = strResID;

            Thickness[] resTArray = { new Thickness(150, 74, 0, 0), // 1sided
									  new Thickness(150, 73, 0, 0),  // 2side B LTOR
									  new Thickness(150, 73, 0, 0),  // 2side B RTOL
									  new Thickness(150, 55, 0, 0),  // 2side T
									  new Thickness(151, 74, 0, 0),  // Pamph LTOR
									  new Thickness(151, 74, 0, 0)  // Pamph RTOL
			                          };

            Thickness[] resTArrayLTOR = { new Thickness(150, 76, 0, 0),  // 1sided
										  new Thickness(150, 76, 0, 0),  // 2side B LTOR
										  new Thickness(150, 76, 0, 0),  // 2side B RTOL
										  new Thickness(148, 62, 0, 0),  // 2side T
										  new Thickness(150, 73, 0, 0),  // Pamph LTOR
										  new Thickness(150, 73, 0, 0)  // Pamph RTOL
                                        };

            Thickness[] myResArrayT = resTArray;

            // Landscape switches to the second key and margin tables; both pairs are indexed by
            // the same slot number.
            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_land)
            {
                myResArray = strResLTOR;
                myResArrayT = resTArrayLTOR;
            }

            int nID;
            switch (m_cPrnDrv.nDocStyle)
            {
                case PV_DUPLEX.duplex_2sided_t:
                    nID = n2SidedT;
                    break;
                case PV_DUPLEX.duplex_2sided_b:
                    {
                        switch (m_cPrnDrv.nBindingEdge)
                        {
                            case PV_BINEDGE.binedge_right:
                                // A right binding edge takes the slot after the left-to-right one,
                                // which is the right-to-left entry in both tables.
                                nID = n2SidedB_LTOR + 1;
                                break;
                            default:
                                nID = n2SidedB_LTOR;
                                break;
                        }
                    }
                    break;
                case PV_DUPLEX.duplex_pamph_2up:
                case PV_DUPLEX.duplex_pamph_tiled:
                case PV_DUPLEX.duplex_pamph_2up_g:
                case PV_DUPLEX.duplex_pamph_tiled_g:
                    {
                        switch (m_cPrnDrv.nBindingEdge)
                        {
                            case PV_BINEDGE.binedge_right:
                                nID = nPamph_LTOR + 1;
                                break;
                            default:
                                nID = nPamph_LTOR;
                                break;
                        }
                    }
                    break;

                case PV_DUPLEX.duplex_1sided:
                default:
                    // For one-sided printing with two-, six- or eight-up the table choice is
                    // reversed: landscape uses the first tables and portrait the second,
                    // overriding the orientation check above.
                    switch (m_cPrnDrv.Nup.nNup)
                    {
                        case PV_NUP.nup_2:
                        case PV_NUP.nup_6:
                        case PV_NUP.nup_8:
                            if (m_cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_land)
                            {
                                myResArray = strResID;
                                myResArrayT = resTArray;
                            }
                            else
                            {
                                myResArray = strResLTOR;
                                myResArrayT = resTArrayLTOR;
                            }
                            break;
                        default:
                            break;
                    }
                    nID = n1Sided;
                    break;
            }

            // Key table and margin table are always switched together, so nID selects a matching
            // key and margin.
            BitmapImage bi = (BitmapImage)Resources[myResArray[nID]];
            imgDirectionPeper.Margin = myResArrayT[nID];
            imgDirectionPeper.Width = (bi.PixelWidth / 2);
            imgDirectionPeper.Height = bi.PixelHeight;
            imgDirectionPeper.Source = this.GetSource(bi);
            imgDirectionPeper.OpacityMask = this.GetMask(bi);
        }

        /// <summary>
        /// Convenience overload that crops without rotation.
        /// </summary>
        private BitmapSource GetSource(BitmapImage bi)
        {
            return GetSource(bi, false);
        }

        /// <summary>
        /// Crops the left half of the bitmap, which holds the visible picture; with bRotate it also
        /// rotates the crop by 270 degrees. Example: a 64-pixel-wide resource yields a
        /// 32-pixel-wide picture.
        /// </summary>
        private BitmapSource GetSource(BitmapImage bi, bool bRotate)
        {
            Int32Rect sourceRect1 = new Int32Rect(0, 0, bi.PixelWidth / 2, bi.PixelHeight);
            CroppedBitmap cropImg1 = new CroppedBitmap(bi, sourceRect1);
            if (bRotate)
            {
                RotateTransform rotate = new RotateTransform(270);
                TransformedBitmap transImg1 = new TransformedBitmap(cropImg1, rotate);
                return transImg1;
            }
            else
                return cropImg1;
        }

        /// <summary>
        /// Convenience overload that builds the mask without rotation.
        /// </summary>
        private ImageBrush GetMask(BitmapImage bi)
        {
            return GetMask(bi, false);
        }

        /// <summary>
        /// Builds an opacity brush from the right half of the bitmap. Every pixel whose blue, green
        /// and red bytes are all zero gets alpha 0, so the matching pixel of the picture is hidden;
        /// other pixels keep the alpha they already had.
        /// </summary>
        private ImageBrush GetMask(BitmapImage bi, bool bRotate)
        {
            BitmapSource bmps;

            Int32Rect sourceRect2 = new Int32Rect(bi.PixelWidth / 2, 0, bi.PixelWidth / 2, bi.PixelHeight);
            CroppedBitmap cropImg2 = new CroppedBitmap(bi, sourceRect2);

            // Bitmaps that are not 32 bits per pixel are converted to Bgra32 so the loop below can
            // step in four-byte pixels. A 32-bit bitmap is used as is, whatever its channel
            // layout.
            if (cropImg2.Format.BitsPerPixel != 32)
                bmps = new FormatConvertedBitmap(cropImg2, PixelFormats.Bgra32, null, 0);
            else
                bmps = cropImg2;

            // Rounds bits up to whole bytes; after the conversion above this is always 4, so the
            // stride is width times 4 with no padding.
            int pixelSize = (bmps.Format.BitsPerPixel + 7) / 8;
            int stride = bmps.PixelWidth * pixelSize;
            byte[] pixelsArray = new byte[stride * bmps.PixelHeight];
            bmps.CopyPixels(pixelsArray, stride, 0);

            for (int y = 0; y < bmps.PixelHeight; y++)
            {
                for (int x = 0; x < bmps.PixelWidth; x++)
                {
                    // Byte offsets 0, 1 and 2 are blue, green and red, and offset 3 is alpha, in
                    // the Bgra32 layout.
                    if (pixelsArray[y * stride + x * 4 + 0] == 0 &&
                        pixelsArray[y * stride + x * 4 + 1] == 0 &&
                        pixelsArray[y * stride + x * 4 + 2] == 0
                        )
                    {
                        pixelsArray[y * stride + x * 4 + 3] = 0;
                    }
                }
            }

            Int32Rect rect = new Int32Rect(0, 0, bmps.PixelWidth, bmps.PixelHeight);
            // The edited bytes are written into a new Bgra32 bitmap with the source resolution,
            // since the cropped source cannot be written to directly.
            WriteableBitmap wBmp = new WriteableBitmap(bmps.PixelWidth, bmps.PixelHeight, bmps.DpiX, bmps.DpiY, PixelFormats.Bgra32, null);
            wBmp.WritePixels(rect, pixelsArray, stride, 0);

            if (bRotate)
            {
                // Rotation matches the 270-degree turn in GetSource so that mask and picture stay
                // aligned when both are rotated.
                RotateTransform rotate = new RotateTransform(270);
                TransformedBitmap transImg = new TransformedBitmap(wBmp, rotate);

                ImageBrush result = new ImageBrush(transImg);
                return result;
            }
            else
            {
                ImageBrush result = new ImageBrush(wBmp);
                return result;
            }
        }
     }
}
