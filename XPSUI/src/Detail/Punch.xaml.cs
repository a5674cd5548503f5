/*
 * Shows and edits the punch on/off setting, which is displayed on two controls, btnPunch and
 * chkPunch, both set from Punch.bPunch. The constructor follows the same steps as the other detail
 * pages and ends in UpdateContents, which loads the printer settings into both controls;
 * ShowControl has nothing to hide here. The Punch_Checked and Punch_Unchecked handlers call
 * PunchCtl, which ignores a repeat of the stored value. Otherwise it lets CSettings adjust related
 * settings, saves the result and asks MainProp to refresh the mimic image, the other views and the
 * punch button text.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace XPSUI.Detail
{
    public partial class Punch : UserControl
    {
        /// <summary>
        /// 本体プロパティ
        /// </summary>
        private CSettings m_cSettings;
        private MainProp m_cMainProp;
        private CUtility m_cUtl;

        public Punch(MainProp cMainProp)
        {
            // 画面初期化
            InitializeComponent();

            // Mainのプロパティ情報をセット
            m_cMainProp = cMainProp;

            // Settingクラスを登録
            m_cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
            // Utilityクラスを登録
            m_cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);
            // リソースをセット
            this.Resources = m_cUtl.GetResource();

            // コントロールの初期化
            InitControl();
        }
        /***********************************************************************
         *  InitControl
         *  コントロール初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitControl()
        {
            // 値の初期化
            InitCtlValue();

            // 表示文字の初期化
            InitCtlLang();

            // Updateコントロールを読んで必要情報を表示する。
            UpdateContents();
        }
        /***********************************************************************
         *  InitCtlValue
         *  値の初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitCtlValue()
        {
        }
        /***********************************************************************
         *  InitCtlLang
         *  表示文字の初期化
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        private void InitCtlLang()
        {
            // The caption sits on chkPunch; btnPunch gets no text here.
            chkPunch.Content = m_cUtl.GetString("GRP_PUNCH");
        }
        /***********************************************************************
         *  UpdateContents
         *  表示の更新処理
         *  引数:
         *		無し
         *  戻り値:
         *		無し
         ***********************************************************************/
        public void UpdateContents()
        {
            // プリンタドライバの現在の状態取得
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();

            // コントロールの更新
            UpdateControl(cPrnDrv);

            // コントロールの表示、非表示
            ShowControl(cPrnDrv);
        }
        /***********************************************************************
         *  UpdateControl
         *  コントロールの更新
         *  引数:
         *		cPrnDrv;  プリンタドライバの現在状態
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void UpdateControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // SC_PRN_DRIVER内容にコントロールを合わせる。
            btnPunch.IsChecked = cPrnDrv.Punch.bPunch;
            // Both controls show the same value; PunchCtl keeps chkPunch in step when the state
            // changes through the checked and unchecked handlers.
            chkPunch.IsChecked = cPrnDrv.Punch.bPunch;
        }
        /***********************************************************************
         *  ShowControl
         *  コントロールの表示、非表示
         *  引数:
         *		 cPrnDrv;  プリンタドライバの現在状態
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void ShowControl(_SC_PRN_DRIVER cPrnDrv)
        {
            // 特に処理なし。
        }
        /***********************************************************************
         *  Punch_Checked
         *  パンチかチェックされたときに呼ばれる。
         *
         *  引数:
         *		オリジナル属性
         *  戻り値:
         *		なし
         ***********************************************************************/
        private void Punch_Checked(object sender, RoutedEventArgs e)
        {
            PunchCtl(true);
        }
        private void Punch_Unchecked(object sender, RoutedEventArgs e)
        {
            PunchCtl(false);
        }
        /// <summary>
        /// Shared body of Punch_Checked and Punch_Unchecked; bCheck is the new punch state.
        /// </summary>
        private void PunchCtl(bool bCheck)
        {
            _SC_PRN_DRIVER cPrnDrv = m_cSettings.GetPrinterSettings();
            // The stored value is captured before it is overwritten so the change test below can
            // compare old and new.
            bool bPunchTmp = cPrnDrv.Punch.bPunch;

            // チェックにあわせて同期
            chkPunch.IsChecked = bCheck;
            // プリンタドライバに渡す。
            cPrnDrv.Punch.bPunch = bCheck;
            // Example: with true stored, PunchCtl(true) only syncs chkPunch and returns here;
            // nothing is saved and no view is refreshed.
            if (cPrnDrv.Punch.bPunch == bPunchTmp)
            {
                // 変更が無い場合は、イメージも更新しない。
                return;
            }

            // ほか設定との組み合わせ処理を行う。
            m_cSettings.UpdateCombination(K_DETAIL_SETTING.PUNCH, ref cPrnDrv,
                                        m_cMainProp._SettingsField);

            // UpdateCombination runs first and may rewrite other fields of cPrnDrv through the ref
            // parameter, so the save here stores the punch change together with those combined
            // adjustments.
            m_cSettings.SetPrinterSettings(cPrnDrv);
            // Minimageに渡す。
            m_cMainProp.UpdateMimicImage();
            // Passes this page to MainProp after the save, so any refresh it drives that reads the
            // settings back sees the new punch state.
            m_cMainProp.UpdateContents(this);

            // ボタンの表示を変更
            m_cMainProp._SettingsField.UpdateButtonString(K_DETAIL_SETTING.PUNCH, cPrnDrv);
        }
    }
}
