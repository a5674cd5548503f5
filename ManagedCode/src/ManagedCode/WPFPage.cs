/*
 * Hosts a WPF MainProp page as a child window of a native property sheet page and passes the
 * sheet's notifications to it. All state is static, so every WPFPage instance drives the same
 * single page. CreateWPFPage must run before PSNApplyProc or PSNKillActiveProc, which call the
 * MainProp it creates. The page's change and tab events reach the sheet through WPFPageHost as
 * synchronous window messages.
 */
using System;
using System.Windows;
using XPSUI;
using System.Windows.Interop;
using System.Windows.Controls;

namespace ManagedCode
{
    public class WPFPage
    {
        private const int WPF_SUCCESS = 1;
        private const int WPF_TRUE = 1;
        private const int WPF_FALSE = 0;

        private static WPFPageHost m_wpfPH;
        private static HwndSource m_hHwndSource;
        private static Type m_type;

        private static object m_ojXPSMainProp;
        private static MainProp m_cXPSMainProp;


        public WPFPage()
        {

        }

        /// <summary>
        /// Clears the shared references first, so a new CreateWPFPage starts from empty state.
        /// </summary>
        public int Initialize()
        {
            Uninitialize();
            return WPF_SUCCESS;
       }

        /// <summary>
        /// Sets the shared references to null but leaves m_cXPSMainProp as it is, so PSNApplyProc
        /// still reaches the last page.
        /// </summary>
        public int Uninitialize()
        {
            if (m_wpfPH != null)
            {
                m_wpfPH = null;
            }
            if (m_hHwndSource != null)
            {
                m_hHwndSource = null;
            }
            if (m_type != null)
            {
                m_type = null;
            }
            if (m_ojXPSMainProp != null)
            {
                m_ojXPSMainProp = null;
            }

            return WPF_SUCCESS;
        }

        /// <summary>
        /// Builds the page inside the property sheet page hWndPage from the settings block at
        /// pSettings (XPSUI.XPS_SCDM), joins its events to the sheet and hands the handle of the
        /// new child window to pfnCreated.
        /// </summary>
        public int CreateWPFPage(IntPtr hWndPage, IntPtr pSettings, WPFUICreatedelegate pfnCreated)
        {
            const int WS_CHILD = 0x40000000;
            const int WS_VISIBLE = 0x10000000;

            m_wpfPH = new WPFPageHost(hWndPage);

            m_type = typeof(MainProp);
            m_cXPSMainProp = new MainProp(pSettings);
            m_ojXPSMainProp = m_cXPSMainProp;

            HwndSourceParameters sourceParams = new HwndSourceParameters(m_type.Name);
            sourceParams.ParentWindow = hWndPage;
            sourceParams.WindowStyle = WS_CHILD | WS_VISIBLE;
            m_hHwndSource = new HwndSource(sourceParams);
            m_hHwndSource.SizeToContent = SizeToContent.WidthAndHeight;
            m_hHwndSource.RootVisual = m_cXPSMainProp;

            // Events are wired after the visual is attached and before pfnCreated, so the caller
            // receives a handle whose page already reports changes.
            m_cXPSMainProp.OnPropSheetChanged += m_wpfPH.WPFPropSheet_Changed;
            m_cXPSMainProp.OnTabKeyMoved += m_wpfPH.WPFTabKeyMove;

            pfnCreated(m_hHwndSource.Handle);
            return WPF_SUCCESS;
        }

        /// <summary>
        /// PSN_APPLY: writes the page's settings into the block at pSettings.
        /// </summary>
        public int PSNApplyProc(IntPtr pSettings)
        {
            m_cXPSMainProp.GetUIInfo(pSettings);
            return WPF_SUCCESS;
        }

        /// <summary>
        /// Returns 1 when CheckUIValue accepts the page's values and 0 otherwise.
        /// </summary>
        public int PSNKillActiveProc()
        {
            if (m_cXPSMainProp.CheckUIValue() == true)
            {
                return WPF_TRUE;
            }
            else
            {
                return WPF_FALSE;
            }
        }

    };
}
