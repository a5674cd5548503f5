/*
 * Wraps Tab focus between a first and a last control so keyboard focus cycles within the UI. Each
 * setter hooks PreviewKeyDown on the given control and unhooks it from the previously stored one.
 * Shift+Tab on the first control, or plain Tab on the last, is swallowed and handed to
 * MainProp.callOnTabKeyMoved. exeKeybordFocus focuses either stored control.
 * GetSettingsFieldKeybordFocus picks the first or last button of the current tab's settings-field
 * buttons.
 */
using System.Collections;
using System.Windows.Controls;
using System.Windows.Input;

namespace XPSUI
{
    public class CKeyBord
    {
        // 変数
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;
        /// <summary>
        /// Each field holds the one control carrying this class's handler, so a later setter can
        /// detach it; null until the matching setter runs.
        /// </summary>
        private Control m_ctlFirstKeybordFocus = null;
        private Control m_ctlLastKeybordFocus = null;

        public CKeyBord(MainProp cMainProp)
        {
            // キーボードイベント
            m_cMainProp = cMainProp;
            m_cSettings = (CSettings)m_cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)m_cMainProp.GetClass(K_CLASS.CUtility);
        }

        /// <summary>
        /// A null argument falls back to the tab field's first button. Passing the same control
        /// again removes and re-adds the handler, so it still fires once.
        /// </summary>
        public void SetFirstKeybordFocus(Control ctlFirstKeybordFocus)
        {
            if (ctlFirstKeybordFocus == null)
            {
                ctlFirstKeybordFocus = m_cMainProp._TabField.GetTabFirstButton();
            }
            if (m_ctlFirstKeybordFocus != null)
            {
                // 以前に登録してあったイベントを解除
                m_ctlFirstKeybordFocus.PreviewKeyDown -= new KeyEventHandler(btnFirstKeybordFocus_PreviewKeyDown);
            }

            m_ctlFirstKeybordFocus = ctlFirstKeybordFocus;
            // 先頭ボタンでPreviewKeyDownイベントを追加
            m_ctlFirstKeybordFocus.PreviewKeyDown += new KeyEventHandler(btnFirstKeybordFocus_PreviewKeyDown);
        }

        /// <summary>
        /// Unlike the first-focus setter, there is no fallback here, so the argument must not be
        /// null.
        /// </summary>
        public void SetLastKeybordFocus(Control ctlLastKeybordFocus)
        {
            if (m_ctlLastKeybordFocus != null)
            {
                // 以前に登録してあったイベントを解除
                m_ctlLastKeybordFocus.PreviewKeyDown -= new KeyEventHandler(ctlLastKeybordFocus_PreviewKeyDown);
            }

            m_ctlLastKeybordFocus = ctlLastKeybordFocus;
            // 最後尾ボタンでPreviewKeyDownイベントを追加
            m_ctlLastKeybordFocus.PreviewKeyDown += new KeyEventHandler(ctlLastKeybordFocus_PreviewKeyDown);
        }

        /// <summary>
        /// The matching setter must have run first; otherwise the stored field is null.
        /// </summary>
        public void exeKeybordFocus(bool bFirst)
        {
            if (bFirst)
            {
                m_ctlFirstKeybordFocus.Focus();
            }
            else
            {
                m_ctlLastKeybordFocus.Focus();
            }
        }

        private void btnFirstKeybordFocus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Shift+Tab is intercepted here; plain Tab moves on normally.
            if (m_cUtl.GetTabStatus() && m_cUtl.GetShiftStatus())
            {
                // Tab送りイベントの次にイベントがこないように設定
                e.Handled = true;
                // 最後尾ボタンにフォーカスを行き渡らせる
                m_cMainProp.callOnTabKeyMoved();
            }
        }

        private void ctlLastKeybordFocus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (m_cUtl.GetTabStatus() && !m_cUtl.GetShiftStatus())
            {
                // Tab送りイベントの次にイベントがこないように設定
                e.Handled = true;
                // 先頭ボタンにフォーカスを行き渡らせる
                m_cMainProp.callOnTabKeyMoved();
            }
        }

        /// <summary>
        /// Returns null when the list is empty, the tab's entry is null or its array is empty. For
        /// a three-button array, true gives index 0 and false gives index 2.
        /// </summary>
        public Control GetSettingsFieldKeybordFocus(bool bFirst)
        {
            ArrayList btnList = m_cMainProp._SettingsField.m_SettingsFieldButtons;
            if (btnList == null || btnList.Count == 0)
            {
                return null;
            }

            int nTabIndex = m_cSettings.GetTabBtnNumber(m_cSettings.GetTab());
            if (btnList[nTabIndex] == null)
            {
                return null;
            }
            Button[] cButton = (Button[])btnList[nTabIndex];
            if (cButton == null || cButton.Length == 0)
            {
                return null;
            }
            int nBtnIndex;
            if (bFirst)
            {
                nBtnIndex = 0;
            }
            else
            {
                nBtnIndex = cButton.Length - 1;
            }
            return cButton[nBtnIndex];
        }
    }
}
