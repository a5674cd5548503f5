/*
 * Builds the context menus for the setting buttons on the left of the detail screen and applies
 * the item the user clicks. For a setting, the private GetContextMenu reads that setting's
 * candidate values from GetUIContextValue and keeps only those that PossibleCheck allows for the
 * current printer settings. It adds one MenuItem per value, with a Tag int array that starts with
 * the setting. Each time the menu opens, con_Opened clears and rebuilds it, so the items follow
 * settings changed elsewhere. ClickContextMenu decodes the Tag, updates the matching field, saves
 * the settings, and refreshes the button text, the detail pages and the sample image.
 */
using System.Windows.Controls;
using System.Windows;
using XPSUI.Detail;

namespace XPSUI
{
    // ディテール設定画面左側の設定フィールドのボタンのコンテキストメニュー
    public class SettingsFieldConText
    {
        /// <summary>
        /// SettingsField that owns the buttons; it supplies MainProp and the menu font size, and
        /// receives the button text updates.
        /// </summary>
        SettingsField m_cSettingsField;
        CSettings m_cSettings;
        MainProp m_cMainProp;
        CUtility m_cUtl;

        public SettingsFieldConText(SettingsField cSettingsField)
        {
            m_cSettingsField = cSettingsField;
            // MainProp comes from the SettingsField, and CSettings and CUtility come from
            // MainProp, so the SettingsField must already return MainProp when this object is
            // constructed.
            m_cMainProp = m_cSettingsField.GetClass(K_CLASS.MainProp) as MainProp;
            m_cSettings = m_cMainProp.GetClass(K_CLASS.CSettings) as CSettings;
            m_cUtl = m_cMainProp.GetClass(K_CLASS.CUtility) as CUtility;
        }

        /// <summary>
        /// Creates an empty ContextMenu, lets the private overload fill it in place, and returns
        /// null when the overload has no case for the setting.
        /// </summary>
        public ContextMenu GetContextMenu(K_DETAIL_SETTING setting)
        {
            ContextMenu con = new ContextMenu();

            if (null == GetContextMenu(setting, ref con))
            {
                return null;
            }

            return con;
        }

        /// <summary>
        /// Fills con with one item per allowed candidate value and returns it. The candidate list
        /// is read fresh, and the filter uses printer settings fetched once at the start of the
        /// call, so the items match the settings as they are at that moment.
        /// </summary>
        ContextMenu GetContextMenu(K_DETAIL_SETTING setting, ref ContextMenu con)
        {
            int[] tmpSet = null;
            int[] itemSet;
            _SC_PRN_DRIVER sc;
            bool[] bPossible = null;
            MenuItem mi;

            int i;
            sc = m_cSettings.GetPrinterSettings();

            // Each listed setting maps to its own candidate array; any other setting returns null
            // before con is touched, and the public overload passes that null on.
            switch (setting)
            {
                case K_DETAIL_SETTING.N_UP:
                    tmpSet = m_cSettings.GetUIContextValue().nNup;
                    break;
                case K_DETAIL_SETTING.ZOOM:
                    tmpSet = m_cSettings.GetUIContextValue().nZoom;
                    break;
                case K_DETAIL_SETTING.ORIENTATION:
                    tmpSet = m_cSettings.GetUIContextValue().nOrient;
                    break;
                case K_DETAIL_SETTING.DOCUMENT_STYLE:
                    tmpSet = m_cSettings.GetUIContextValue().nDocStyle;
                    break;
                case K_DETAIL_SETTING.COPIES:
                    tmpSet = m_cSettings.GetUIContextValue().nCopies;
                    break;
                case K_DETAIL_SETTING.COLOR_MODE:
                    tmpSet = m_cSettings.GetUIContextValue().nColorMode;
                    break;
                case K_DETAIL_SETTING.PAPER_SIZE:
                    tmpSet = m_cSettings.GetUIContextValue().nPaperSize;
                    break;
                case K_DETAIL_SETTING.PAPER_SELECTION:
                    tmpSet = m_cSettings.GetUIContextValue().nPaperSelection;
                    break;
                case K_DETAIL_SETTING.OUTPUT:
                    tmpSet = m_cSettings.GetUIContextValue().nOutput;
                    break;
                case K_DETAIL_SETTING.BINDING_EDGE:
                    tmpSet = m_cSettings.GetUIContextValue().nBindingEdge;
                    break;
                // The margin list depends on the stored unit: the MM array when Margin.nUnit is
                // unit_mm, otherwise the Inch array.
                case K_DETAIL_SETTING.MARGIN_SHIFT:
                    if (PV_UNIT.unit_mm == sc.Margin.nUnit)
                    {
                        tmpSet = m_cSettings.GetUIContextValue().nMarginShiftMM;
                    }
                    else
                    {
                        tmpSet = m_cSettings.GetUIContextValue().nMarginShiftInch;
                    }
                    break;
                case K_DETAIL_SETTING.STAPLE:
                    tmpSet = m_cSettings.GetUIContextValue().nStaple;
                    break;
                case K_DETAIL_SETTING.PUNCH:
                    // Devices with bPunchHole get the hole-type list; others get the plain punch
                    // list, which ClickContextMenu treats as 0 for off and any other value for on.
                    if (m_cSettings.GetDeviceInfo().bPunchHole)
                    {
                        tmpSet = m_cSettings.GetUIContextValue().nPunchHole;
                    }
                    else
                    {
                        tmpSet = m_cSettings.GetUIContextValue().nPunch;
                    }
                    break;
                case K_DETAIL_SETTING.PRINT_MODE:
                    tmpSet = m_cSettings.GetUIContextValue().nPrnMode;
                    break;
                case K_DETAIL_SETTING.IMAGE_TYPE:
                    tmpSet = m_cSettings.GetUIContextValue().nImageType;
                    break;
                case K_DETAIL_SETTING.RETENTION:
                    tmpSet = m_cSettings.GetUIContextValue().nRetention;
                    break;
                default:
                    return null;
            }

            if (null == bPossible)
            {
                // One flag per candidate, so bPossible[i] matches tmpSet[i]; only entries whose
                // flag is true get a menu item.
                bPossible = new bool[tmpSet.Length];
            }

            for (i = 0; i < bPossible.Length; i++)
            {
                bPossible[i] = m_cSettings.PossibleCheck(setting, tmpSet[i], sc);
            }

            // Removing the handler before adding it keeps only one Opened handler, because
            // con_Opened calls this method again on the same menu every time it opens.
            con.Opened -= new RoutedEventHandler(con_Opened);
            con.Opened += new RoutedEventHandler(con_Opened);

            // The setting is stored on the menu so that con_Opened knows what to rebuild.
            con.Tag = (int)setting;

            PV_FTP ftp;
            // Zoom items are built separately because the ftp_ftp choice also carries a target
            // paper size.
            if (setting == K_DETAIL_SETTING.ZOOM)
            {
                for (i = 0; i < bPossible.Length; i++)
                {
                    if (true == bPossible[i])
                    {
                        // 項目
                        mi = new MenuItem();
                        mi.FontSize = m_cSettingsField.FontSize;
                        // Item text comes from GetContentsString for this setting and value,
                        // evaluated against sc.
                        mi.Header = m_cUtl.GetContentsString(setting, tmpSet[i], sc);
                        ftp = (PV_FTP)tmpSet[i];

                        switch (ftp)
                        {
                            // For ftp_ftp the parent item gets no Click handler. Instead it gets a
                            // submenu of every paper size PossibleCheck allows, each item tagged
                            // {setting, ftp_ftp, paper}. The item text fills the STR_PAMPH_PAPER
                            // format with the current paper size and the target size.
                            case PV_FTP.ftp_ftp:
                                int j_Paper;
                                int cnt_Paper = m_cSettings.GetUIContextValue().nPaperSize.Length;
                                for (j_Paper = 0; j_Paper < cnt_Paper; j_Paper++)
                                {
                                    int paperSel = m_cSettings.GetUIContextValue().nPaperSize[j_Paper];
                                    if (m_cSettings.PossibleCheck(K_DETAIL_SETTING.PAPER_SIZE, paperSel, sc))
                                    {
                                        itemSet = new int[] { (int)setting, (int)PV_FTP.ftp_ftp, paperSel };

                                        MenuItem miPaper = new MenuItem();
                                        miPaper.FontSize = m_cSettingsField.FontSize;
                                        miPaper.Click += new RoutedEventHandler(ClickContextMenu);
                                        miPaper.Tag = itemSet;
                                        miPaper.Header = string.Format(m_cUtl.GetString("STR_PAMPH_PAPER"), m_cUtl.GetPaperString(typeof(PV_PAPER), (int)sc.Paper.nPaperSize), m_cUtl.GetPaperString(typeof(PV_PAPER), paperSel));

                                        mi.Items.Add(miPaper);
                                    }
                                }
                                break;
                            case PV_FTP.ftp_not:
                            default:
                                // Other zoom choices are tagged with 0 in both the value slot and
                                // the paper slot, whatever tmpSet[i] holds; ClickContextMenu casts
                                // that 0 back to PV_FTP.
                                itemSet = new int[] { (int)setting, 0, 0 };
                                mi.Click += new RoutedEventHandler(ClickContextMenu);
                                mi.Tag = itemSet;
                                break;
                        }

                        con.Items.Add(mi);
                    }
                }
            }
            else
            {
                for (i = 0; i < bPossible.Length; i++)
                {
                    if (true == bPossible[i])
                    {
                        // 項目
                        mi = new MenuItem();

                        // Non-zoom items are tagged {setting, value}, and ClickContextMenu reads
                        // the value from index 1.
                        itemSet = new int[] { (int)setting, tmpSet[i] };

                        // For a hole-capable device the label comes from the PUNCH_HOLE
                        // sub-setting, to match the hole-type list picked above.
                        if ((setting == K_DETAIL_SETTING.PUNCH) && (m_cSettings.GetDeviceInfo().bPunchHole))
                        {
                            mi.Header = m_cUtl.GetContentsString(K_DETAIL_SETTING_SUB.PUNCH_HOLE, tmpSet[i]);
                        }
                        else
                        {
                            mi.Header = m_cUtl.GetContentsString(setting, tmpSet[i], sc);
                        }

                        mi.FontSize = m_cSettingsField.FontSize;
                        mi.Click += new RoutedEventHandler(ClickContextMenu);
                        mi.Tag = itemSet;

                        con.Items.Add(mi);
                    }
                }
            }

            return con;
        }

        /// <summary>
        /// Opened handler: clears the menu and repopulates it for the setting in its Tag. The items
        /// built when the menu was first created are replaced by items computed from the current
        /// settings.
        /// </summary>
        void con_Opened(object sender, RoutedEventArgs e)
        {
            ContextMenu con = (ContextMenu)e.Source;

            K_DETAIL_SETTING setting = (K_DETAIL_SETTING)con.Tag;

            con.Items.Clear();
            GetContextMenu(setting, ref con);
        }

        /// <summary>
        /// Click handler for every leaf item. Index 0 of the Tag is the setting and index 1 the
        /// value; for zoom, index 2 is the paper. Each case compares the chosen value with the
        /// current one and returns early when nothing changes, so no save or refresh happens. A
        /// setting with no case breaks out of the switch and still goes through the save and
        /// refresh steps at the end.
        /// </summary>
        void ClickContextMenu(object sender, RoutedEventArgs e)
        {
            MenuItem mi = (MenuItem)e.Source;
            int[] tmpSet = (int[])mi.Tag;
            K_DETAIL_SETTING setting = (K_DETAIL_SETTING)tmpSet[0];
            _SC_PRN_DRIVER sc = m_cSettings.GetPrinterSettings();

            switch (setting)
            {
                case K_DETAIL_SETTING.N_UP:
                    if ((int)sc.Nup.nNup == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Nup.nNup = (PV_NUP)tmpSet[1];
                    }
                    break;
                // Zoom returns only when the FTP value is unchanged and either it is 0 or the
                // tagged paper equals the current zoom paper. For example, with ftp_ftp set to
                // paper X, clicking the X entry returns, while clicking the Y entry stores Y in
                // nZoomPaper. When the new value is not ftp_ftp, nZoomPaper keeps its old value.
                case K_DETAIL_SETTING.ZOOM:
                    if ((int)sc.Zoom.nFTP == tmpSet[1])
                    {
                        if (0 == tmpSet[1])
                        {
                            return;
                        }
                        else if (tmpSet[2] == (int)sc.Zoom.nZoomPaper)
                        {
                            return;
                        }
                    }
                    sc.Zoom.nFTP = (PV_FTP)tmpSet[1];
                    if (PV_FTP.ftp_ftp == sc.Zoom.nFTP)
                    {
                        sc.Zoom.nZoomPaper = (PV_PAPER)tmpSet[2];
                    }
                    break;
                case K_DETAIL_SETTING.ORIENTATION:
                    if ((int)sc.ImgOrient.nImgOrient == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.ImgOrient.nImgOrient = (PV_ORIENT)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.DOCUMENT_STYLE:
                    if ((int)sc.nDocStyle == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nDocStyle = (PV_DUPLEX)tmpSet[1];
                        // UpdateCombination receives sc by ref, so any changes it makes to other
                        // fields are included in the same save below.
                        m_cSettings.UpdateCombination(K_DETAIL_SETTING.DOCUMENT_STYLE, ref sc, m_cMainProp._SettingsField);
                    }
                    break;
                case K_DETAIL_SETTING.COPIES:
                    if (sc.Copies.nCopies == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Copies.nCopies = tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.COLOR_MODE:
                    if ((int)sc.nColorMode == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nColorMode = (PV_COLMODE)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.PAPER_SIZE:
                    if ((int)sc.Paper.nPaperSize == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Paper.nPaperSize = (PV_PAPER)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.PAPER_SELECTION:
                    if ((int)sc.Paper.nPaperSrc == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Paper.nPaperSrc = (PV_PSRC)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.OUTPUT:
                    if ((int)sc.nOutput == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nOutput = (PV_OUTTRAY)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.BINDING_EDGE:
                    if ((int)sc.nBindingEdge == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nBindingEdge = (PV_BINEDGE)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.MARGIN_SHIFT:
                    // The chosen number is stored as it is, in the units of the mm or inch list
                    // that GetContextMenu picked for the current unit.
                    if (sc.Margin.nMargin == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Margin.nMargin = tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.STAPLE:
                    if ((int)sc.nStaple == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nStaple = (PV_STAPLE)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.PUNCH:
                    // On a hole-capable device, punch_none turns punching off, or returns if it is
                    // already off. A hole type turns punching on, or returns if punching is on
                    // with the same type. Other PV_PUNCH_HOLE values skip the switch.
                    if (m_cSettings.GetDeviceInfo().bPunchHole)
                    {
                        PV_PUNCH_HOLE punch_hole = (PV_PUNCH_HOLE)tmpSet[1];
                        switch (punch_hole)
                        {
                            case PV_PUNCH_HOLE.punch_none:
                                if (false == sc.Punch.bPunch)
                                {
                                    return;
                                }
                                else
                                {
                                    sc.Punch.bPunch = false;
                                }

                                break;
                            case PV_PUNCH_HOLE.punch_2holes:
                            case PV_PUNCH_HOLE.punch_3holes:
                            case PV_PUNCH_HOLE.punch_4holes:
                            case PV_PUNCH_HOLE.punch_4holesW:
                                if (sc.Punch.bPunch)
                                {
                                    if (sc.Punch.nPunchHole == punch_hole)
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    sc.Punch.bPunch = true;
                                }

                                break;
                        }
                        // Reached for every hole value that did not return, punch_none included,
                        // so the stored hole type always follows the clicked item.
                        sc.Punch.nPunchHole = punch_hole;
                    }
                    else
                    {
                        // On a plain device, 0 turns punching off and any other value turns it on.
                        // A value of 1 while punching is on, or 0 while it is off, returns without
                        // saving.
                        if ((true == sc.Punch.bPunch && 1 == tmpSet[1]) || (false == sc.Punch.bPunch && 0 == tmpSet[1]))
                        {
                            return;
                        }
                        else
                        {
                            if (0 == tmpSet[1])
                            {
                                sc.Punch.bPunch = false;
                            }
                            else
                            {
                                sc.Punch.bPunch = true;
                            }
                        }
                    }
                    break;
                case K_DETAIL_SETTING.PRINT_MODE:
                    if ((int)sc.nPrnMode == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nPrnMode = (PV_PRNMODE)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.IMAGE_TYPE:
                    if ((int)sc.nImageType == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.nImageType = (PV_DOCTYPE)tmpSet[1];
                    }
                    break;
                case K_DETAIL_SETTING.RETENTION:
                    if ((int)sc.Retention.nRetention == tmpSet[1])
                    {
                        return;
                    }
                    else
                    {
                        sc.Retention.nRetention = (PV_RETENTION)tmpSet[1];
                        // Hold-before and sample retention move a quick-folder destination to the
                        // main folder; other folder values are left unchanged.
                        if (PV_RETENTION.retention_hold_before == sc.Retention.nRetention || PV_RETENTION.retention_sample == sc.Retention.nRetention)
                        {
                            if (PV_DOCFILE.docfile_quick == sc.Retention.nFolder)
                            {
                                sc.Retention.nFolder = PV_DOCFILE.docfile_main;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Saving comes before the refresh steps, so detail pages that reload from CSettings,
            // as MarginShift.UpdateContents does, show the new values.
            m_cSettings.SetPrinterSettings(sc);

            // 該当ボタン 表示反映
            m_cSettingsField.UpdateButtonString(setting, sc);

            // ディテール 設定反映
            int i;
            // All detail pages for the settings before SETTING_LAST are refreshed, because one
            // change such as a duplex combination can alter other settings.
            for (i = 0; i < (int)K_DETAIL_SETTING.SETTING_LAST; i++)
            {
                m_cMainProp.UpdateContents((K_DETAIL_SETTING)i);
            }

            m_cSettingsField.HideButton();

            // 見本画像 更新
            m_cMainProp.UpdateMimicImage();
        }
    }
}
