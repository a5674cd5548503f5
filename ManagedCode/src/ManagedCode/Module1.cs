using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;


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
    /// <summary>
    /// Native calls and module information shared by the classes of this assembly.
    /// </summary>
    public static class Module1
    {
        [DllImport("user32.dll", EntryPoint = "SendMessageW")]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Sends a message to hWnd and waits until that window has handled it.
        /// </summary>
        public static IntPtr SendMessageW(IntPtr hWnd, uint Msg, int wParam, int lParam)
        {
            return SendMessage(hWnd, Msg, (IntPtr)wParam, (IntPtr)lParam);
        }

        /// <summary>
        /// Gives the first four letters of this module's file name, the prefix of its data files.
        /// </summary>
        public static void GetProjectName(ref string szFileName)
        {
            szFileName = Assembly.GetExecutingAssembly().GetModules()[0].Name.Substring(0, 4);
        }

        /// <summary>
        /// Gives the folder of this module, ending in a separator so that file names can be added on
        /// directly.
        /// </summary>
        public static void GetModulePath(ref string szPath)
        {
            szPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!szPath.EndsWith("\\"))
            {
                szPath = szPath + "\\";
            }
        }
    }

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
