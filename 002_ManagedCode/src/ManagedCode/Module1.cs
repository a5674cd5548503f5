using System;


using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Forms;





public class CXPS_CALLMIB
{
    private IntPtr m_hModule;
    public CXPS_CALLMIB()
    {
        m_hModule = IntPtr.Zero;
    }
}


public class CXPS_CALLUD
{
    private IntPtr m_hModule;
    private static IntPtr[] m_pscXWMData;

    public CXPS_CALLUD()
    {
        m_hModule = IntPtr.Zero;
    }
}

namespace ManagedCode
{
    public class WPFPageHost
    {
        /// <summary>
        /// The property sheet reads these two private message numbers; both sides must use the same
        /// values.
        /// </summary>
        private const uint MESSAGE_PropSheet_Changed = 0x8002;
        private const uint MESSAGE_Tab_Key_Move = 0x8003;

        private IntPtr m_hWnd;
        /// <summary>
        /// hWnd is the window that receives the change and tab notifications.
        /// </summary>
        public WPFPageHost(IntPtr hWnd)
        {
            m_hWnd = hWnd;
        }
        /// <summary>
        /// With a zero handle the messages go to no particular window, so use this only before a
        /// real host exists.
        /// </summary>
        public WPFPageHost()
        {
            m_hWnd = IntPtr.Zero;
        }
        public void WPFPropSheet_Changed()
        {
            // Both parameters are zero; the message number alone carries the event.
            Module1.SendMessageW(m_hWnd, MESSAGE_PropSheet_Changed, 0, 0);
        }

        public void WPFTabKeyMove()
        {
            Module1.SendMessageW(m_hWnd, MESSAGE_Tab_Key_Move, 0, 0);
        }
    };




    
}
