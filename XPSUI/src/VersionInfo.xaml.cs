using System;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Text;

namespace XPSUI
{
    /// <summary>
    /// VersionInfo.xaml の相互作用ロジック
    /// </summary>
    public partial class VersionInfo : UserControl
    {
        private CSettings m_cSettings;
        private CUtility m_cUtl;

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="cMainProp">MainPropクラスのインスタンスへのリファレンス</param>
        /// <returns>none</returns>
        /// <since>2010-12-16</since>
        /// ------------------------------------------------------------------------
        public VersionInfo(MainProp cMainProp)
        {
            InitializeComponent();

            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            Resources = m_cUtl.GetResource();
            InitControl();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール設定処理
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-16</since>
        /// ------------------------------------------------------------------------
        private void InitControl()
        {
            InitCtlValue();
            InitCtlLang();
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール値の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-16</since>
        /// ------------------------------------------------------------------------
        private void InitCtlValue()
        {
        }

        /// ------------------------------------------------------------------------
        /// <summary>
        /// コントロール文言の初期化
        /// </summary>
        /// <returns>none</returns>
        /// <since>2010-12-16</since>
        /// ------------------------------------------------------------------------
        private void InitCtlLang()
        {
            //iniの場所を特定
            String strProjectName = m_cUtl.m_strProjectName;
            String strProjectPath = m_cUtl.m_strPath;

            //バッファサイズを用意
            StringBuilder lpBuffer = new StringBuilder(1024);
            // One 1024-character buffer is reused for every read, so each value is copied into the
            // text right after its read.
            UInt32 nSize = (UInt32)lpBuffer.Capacity;

            //COPYRIGHTの文字列を取得
            m_cUtl.utlGetPrivateProfileString("Installation", "DriverCopyRight1", " ", lpBuffer, nSize, strProjectPath + strProjectName + "_RLV.dat");
            strCopyRight.Text = lpBuffer.ToString();

            //ドライバーバージョン
            strDriverVersion.Text = m_cUtl.GetString("VER_VERSION");
            
            //バージョンを取得
            m_cUtl.utlGetPrivateProfileString("Installation", "DriverVersion", " ", lpBuffer, nSize, strProjectPath + strProjectName + "J_DV.dat");
            // The version line is the localized label, a space, the driver version, a dot and the
            // release version. Example: "Version", 2.1 and 3 give "Version 2.1.3".
            strDriverVersion.Text += " " + lpBuffer.ToString() ;
            
            //リリースバージョンを取得
            m_cUtl.utlGetPrivateProfileString("Installation", "ReleaseVersion", " ", lpBuffer, nSize, strProjectPath + strProjectName + "_RLV.dat");
            strDriverVersion.Text += "." + lpBuffer.ToString();
        }
    }
}
