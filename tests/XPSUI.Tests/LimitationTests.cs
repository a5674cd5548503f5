/*
 * Tests the Limitation rules that decide which values a setting may take given the other current
 * settings. They also cover which setting buttons and tabs get hidden, and which value lists a
 * colour or mono device offers. Plain gives the base settings, and Device builds a Limitation from
 * device info with series -1 and only the colour flag varying. For each setting, Families lists a
 * value that Plain allows, and mostly also a one-field change to Plain that refuses the same
 * value. Each case runs PossibleCheck on a new colour device, so no case sees state left by
 * another.
 */
using System;
using System.Collections.Generic;
using XPSUI;
using Xunit;

namespace XPSUI.Tests
{
    public class LimitationTests
    {
        /// <summary>
        /// The settings a new block starts with: 1-sided, 1-up, A4, no fit to page, no finishing.
        /// </summary>
        internal static _SC_PRN_DRIVER Plain()
        {
            _SC_PRN_DRIVER pd = new _SC_PRN_DRIVER();
            pd.Nup.nNup = PV_NUP.nup_1;
            pd.Zoom.nFTP = PV_FTP.ftp_not;
            pd.Zoom.nZoomPaper = PV_PAPER.paper_a4;
            pd.ImgOrient.nImgOrient = PV_ORIENT.ori_port;
            pd.nDocStyle = PV_DUPLEX.duplex_1sided;
            pd.Copies.nCopies = 1;
            pd.nColorMode = PV_COLMODE.colmode_auto;
            pd.Paper.nPaperSize = PV_PAPER.paper_a4;
            pd.Paper.nPaperSrc = PV_PSRC.psrc_auto;
            pd.Paper.nPaperType = PV_PTYPE.ptype_auto;
            pd.nOutput = PV_OUTTRAY.outtray_auto;
            pd.nStaple = PV_STAPLE.staple_none;
            pd.nImageType = PV_DOCTYPE.doctype_std;
            return pd;
        }

        /// <summary>
        /// SetUIValue fills the device's value lists and defaults from the info. The colour and
        /// mono devices compared below differ only in bMFPColor.
        /// </summary>
        static Limitation Device(bool bColor)
        {
            Limitation limit = new Limitation(null);
            XPS_SCDM_DEVICEINFO info = new XPS_SCDM_DEVICEINFO();
            info.bMFPColor = bColor;
            info.nSeriesID = -1;
            limit.SetUIValue(info);
            return limit;
        }

        /// <summary>
        /// The value goes through Convert.ToInt32, so any family's enum and the plain copy count 5
        /// fit the one int parameter that PossibleCheck takes.
        /// </summary>
        static object[] Case(K_DETAIL_SETTING setting, object value, Func<_SC_PRN_DRIVER, _SC_PRN_DRIVER> change, bool bExpected)
        {
            return new object[] { setting, Convert.ToInt32(value), change, bExpected };
        }

        public static IEnumerable<object[]> Families()
        {
            // same leaves Plain as it is and gives each family's allowed case. Each lambda changes
            // one field to trigger one rule.
            Func<_SC_PRN_DRIVER, _SC_PRN_DRIVER> same = pd => pd;
            yield return Case(K_DETAIL_SETTING.N_UP, PV_NUP.nup_4, same, true);
            // 4-up is refused under a 2-up booklet style.
            yield return Case(K_DETAIL_SETTING.N_UP, PV_NUP.nup_4, pd => { pd.nDocStyle = PV_DUPLEX.duplex_pamph_2up; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.ZOOM, PV_FTP.ftp_xyzoom, same, true);
            // XY zoom is refused once 2-up is set.
            yield return Case(K_DETAIL_SETTING.ZOOM, PV_FTP.ftp_xyzoom, pd => { pd.Nup.nNup = PV_NUP.nup_2; return pd; }, false);
            // Booklet styles need normal zoom, as the Zoom page refuses fit to page under them;
            // the paper is then checked.
            yield return Case(K_DETAIL_SETTING.DOCUMENT_STYLE, PV_DUPLEX.duplex_pamph_tiled, same, true);
            yield return Case(K_DETAIL_SETTING.DOCUMENT_STYLE, PV_DUPLEX.duplex_pamph_tiled, pd => { pd.Zoom.nFTP = PV_FTP.ftp_ftp; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.DOCUMENT_STYLE, PV_DUPLEX.duplex_pamph_tiled, pd => { pd.Paper.nPaperSize = PV_PAPER.paper_a3; return pd; }, false);
            // Label paper refuses a 2-sided style, and the PAPER_TYPE cases check the same pair
            // from the paper-type side.
            yield return Case(K_DETAIL_SETTING.DOCUMENT_STYLE, PV_DUPLEX.duplex_2sided_b, pd => { pd.Paper.nPaperType = PV_PTYPE.ptype_labels; return pd; }, false);
            // Without fit to page the zoom paper, not the document paper, decides.
            yield return Case(K_DETAIL_SETTING.DOCUMENT_STYLE, PV_DUPLEX.duplex_2sided_t, pd => { pd.Zoom.nZoomPaper = PV_PAPER.paper_jpn_post; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.COLOR_MODE, PV_COLMODE.colmode_mono, same, true);
            yield return Case(K_DETAIL_SETTING.COLOR_MODE, PV_COLMODE.colmode_mono, pd => { pd.nImageType = PV_DOCTYPE.doctype_photo; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.PAPER_SIZE, PV_PAPER.paper_a3, same, true);
            // A3 is refused under a tiled booklet, and custom paper is refused with two staples.
            yield return Case(K_DETAIL_SETTING.PAPER_SIZE, PV_PAPER.paper_a3, pd => { pd.nDocStyle = PV_DUPLEX.duplex_pamph_tiled; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.PAPER_SIZE, PV_PAPER.paper_custom, pd => { pd.nStaple = PV_STAPLE.staple_2; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.PAPER_SELECTION, PV_PSRC.psrc_tray3, same, true);
            // Tray 3 is refused when the zoom paper is custom.
            yield return Case(K_DETAIL_SETTING.PAPER_SELECTION, PV_PSRC.psrc_tray3, pd => { pd.Zoom.nZoomPaper = PV_PAPER.paper_custom; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.PAPER_TYPE, PV_PTYPE.ptype_labels, same, true);
            yield return Case(K_DETAIL_SETTING.PAPER_TYPE, PV_PTYPE.ptype_labels, pd => { pd.nDocStyle = PV_DUPLEX.duplex_2sided_b; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.OUTPUT, PV_OUTTRAY.outtray_center, same, true);
            // The centre tray is refused with one staple, and one staple is refused with the left
            // tray.
            yield return Case(K_DETAIL_SETTING.OUTPUT, PV_OUTTRAY.outtray_center, pd => { pd.nStaple = PV_STAPLE.staple_1; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.BINDING_EDGE, PV_BINEDGE.binedge_top, same, true);
            yield return Case(K_DETAIL_SETTING.BINDING_EDGE, PV_BINEDGE.binedge_top, pd => { pd.nDocStyle = PV_DUPLEX.duplex_2sided_b; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.STAPLE, PV_STAPLE.staple_1, same, true);
            yield return Case(K_DETAIL_SETTING.STAPLE, PV_STAPLE.staple_1, pd => { pd.nOutput = PV_OUTTRAY.outtray_left; return pd; }, false);
            // In normal zoom the zoom paper is the output paper: an A5 zoom paper refuses two staples.
            yield return Case(K_DETAIL_SETTING.STAPLE, PV_STAPLE.staple_2, pd => { pd.Zoom.nZoomPaper = PV_PAPER.paper_a5; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.IMAGE_TYPE, PV_DOCTYPE.doctype_photo, same, true);
            // Photo is refused in mono, just as mono is refused for photo.
            yield return Case(K_DETAIL_SETTING.IMAGE_TYPE, PV_DOCTYPE.doctype_photo, pd => { pd.nColorMode = PV_COLMODE.colmode_mono; return pd; }, false);
            yield return Case(K_DETAIL_SETTING.COPIES, 5, same, true);
            // wm_draft is refused even under Plain settings.
            yield return Case(K_DETAIL_SETTING.WATERMARKS, PV_WM.wm_draft, same, false);
        }

        [Theory]
        [MemberData(nameof(Families))]
        public void PossibleCheck_AllowsOrRefusesEachFamily(K_DETAIL_SETTING setting, int nValue, Func<_SC_PRN_DRIVER, _SC_PRN_DRIVER> change, bool bExpected)
        {
            Assert.Equal(bExpected, Device(true).PossibleCheck(setting, nValue, change(Plain())));
        }

        [Fact]
        public void PossibleCheck_SubSettings()
        {
            Limitation limit = Device(true);
            _SC_PRN_DRIVER pd = Plain();
            // Sub-settings are refused while the setting they belong to is off: the border with
            // 1-up, collate with one copy, and document filing under Plain.
            Assert.False(limit.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_BORDER, 1, pd));
            Assert.False(limit.PossibleCheck(K_DETAIL_SETTING_SUB.COLLATE, 1, pd));
            Assert.False(limit.PossibleCheck(K_DETAIL_SETTING_SUB.DOC_FILING, 1, pd));

            // 2-up and two copies turn on the border, the order and collate.
            pd.Nup.nNup = PV_NUP.nup_2;
            pd.Copies.nCopies = 2;
            Assert.True(limit.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_BORDER, 1, pd));
            Assert.True(limit.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_ORDER, 1, pd));
            Assert.True(limit.PossibleCheck(K_DETAIL_SETTING_SUB.COLLATE, 1, pd));

            // 2-up in landscape has one layout only; a staple keeps the copies collated.
            pd.ImgOrient.nImgOrient = PV_ORIENT.ori_land;
            pd.nStaple = PV_STAPLE.staple_1;
            Assert.False(limit.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_ORDER, 1, pd));
            Assert.False(limit.PossibleCheck(K_DETAIL_SETTING_SUB.COLLATE, 1, pd));
        }

        [Fact]
        public void HideButton_BySettingAndByTab()
        {
            Limitation color = Device(true);
            Limitation mono = Device(false);
            _SC_PRN_DRIVER pd = Plain();
            // On a colour device with Plain settings, these buttons show. A mono device hides
            // colour mode and image type.
            Assert.False(color.HideButton(K_DETAIL_SETTING.MARGIN_SHIFT, pd));
            Assert.False(color.HideButton(K_DETAIL_SETTING.PUNCH, pd));
            Assert.False(color.HideButton(K_DETAIL_SETTING.COLOR_MODE, pd));
            Assert.True(mono.HideButton(K_DETAIL_SETTING.COLOR_MODE, pd));
            Assert.True(mono.HideButton(K_DETAIL_SETTING.IMAGE_TYPE, pd));

            // Punch goes with a booklet style, and with an A5 zoom paper when not fitting to page.
            pd.Zoom.nZoomPaper = PV_PAPER.paper_a5;
            Assert.True(color.HideButton(K_DETAIL_SETTING.PUNCH, pd));
            pd = Plain();
            pd.nDocStyle = PV_DUPLEX.duplex_pamph_tiled;
            Assert.True(color.HideButton(K_DETAIL_SETTING.MARGIN_SHIFT, pd));
            // This overload takes the setting's name as a string. A booklet hides binding edge and
            // margin shift but keeps copies.
            Assert.True(color.HideButton("BINDING_EDGE", pd));
            Assert.False(color.HideButton("COPIES", pd));

            // Three print modes are always offered, so the image-quality tab stays even on a mono
            // device.
            Assert.False(mono.HideButton(K_TAB.IMAGEQUALITY, pd));
            Assert.False(color.HideButton(K_TAB.HOME, pd));
        }

        [Fact]
        public void SetUIValue_ColourAndMonoDevice()
        {
            Limitation color = Device(true);
            // A colour device offers auto, colour and mono, with auto as the default, and three
            // image types. A mono device offers only mono and the standard image type.
            Assert.Equal(new[] { PV_COLMODE.colmode_auto, PV_COLMODE.colmode_color, PV_COLMODE.colmode_mono }, color.m_PropSettings.nColorMode);
            Assert.Equal(PV_COLMODE.colmode_auto, color.m_PropSettings.cDefault.nColorMode);
            Assert.Equal(3, color.m_PropSettings.nImageType.Length);
            // Series -1 takes the built-in output list.
            Assert.Equal(15, color.m_PropSettings.nOutput.Length);
            Assert.Equal(PV_OUTTRAY.outtray_auto, color.m_PropSettings.cDefault.nOutput);

            Limitation mono = Device(false);
            Assert.Equal(new[] { PV_COLMODE.colmode_mono }, mono.m_PropSettings.nColorMode);
            Assert.Equal(PV_COLMODE.colmode_mono, mono.m_PropSettings.cDefault.nColorMode);
            Assert.Equal(new[] { PV_DOCTYPE.doctype_std }, mono.m_PropSettings.nImageType);
        }
    }
}
