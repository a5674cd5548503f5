
/*
 * Holds the settings state behind a tabbed printer-properties UI. CSettings builds a
 * CPrnDrvSettings from the source pointer, which holds the working _SC_PRN_DRIVER record, device
 * info and defaults, and a Limitation, which holds the allowed values and the hide and combination
 * rules; most public methods forward to one of these two. The constructor's order matters: the
 * driver settings load first, the Limitation gets their device info, defaults are initialized, and
 * then UIMargin(ui_start) fits the working record to the allowed values. CTabSettings owns the
 * fixed tab order and the current tab, and CSettings keeps one list of K_DETAIL_SETTING values per
 * tab position. Edits come back through SetPrinterSettings, which notifies MainProp, and
 * XPSUItoDEVMODE writes the record out.
 */
namespace XPSUI
{
	public class CSettings
	{
		MainProp m_cMainProp ;
		CUtility m_cUtl ;
		Limitation m_Limit ;
		CTabSettings m_cTabSettings ;
		CPrnDrvSettings m_cPrnDrvSettings ;
		/// <summary>
		/// Outer list indexed by tab button number; each element is an inner ArrayList of
		/// K_DETAIL_SETTING values for that tab.
		/// </summary>
		System.Collections.ArrayList m_arrSettingsFields ;
		/// <summary>
		/// Keeps the values that UIMargin(ui_start) overwrote, so that UIMargin(ui_end) can put
		/// them back.
		/// </summary>
		_SC_UI_MARGIN m_UIMargin ;

		/// <summary>
		/// Custom paper limits as text, in millimetres and in inches; the pairs agree at 25.4 mm
		/// per inch, e.g. 297.0 / 25.4 = 11.69 and 431.8 / 25.4 = 17.00.
		/// </summary>
		public string m_strCusPaperMMWmin = "98.4" ;
		public string m_strCusPaperMMWmax = "297.0" ;
		public string m_strCusPaperMMHmin = "148.0" ;
		public string m_strCusPaperMMHmax = "431.8" ;
		public string m_strCusPaperInchWmin = "3.87" ;
		public string m_strCusPaperInchWmax = "11.69" ;
		public string m_strCusPaperInchHmin = "5.83" ;
		public string m_strCusPaperInchHmax = "17.00" ;

		public CSettings( MainProp cMainProp , System.IntPtr objSrcSettings )
		{
			m_cMainProp = cMainProp ;
			m_cUtl = ( CUtility )m_cMainProp.GetClass( K_CLASS.CUtility ) ;
			// Must come before the Limitation, which is handed this object's device info on the
			// next lines.
			m_cPrnDrvSettings = new CPrnDrvSettings( this , m_cUtl , objSrcSettings ) ;
			// UIMargin below reads the allowed values through GetPropSettings, which reads
			// m_Limit, so m_Limit must exist before that call.
			m_Limit = new Limitation( m_cUtl ) ;
			m_Limit.SetUIValue( m_cPrnDrvSettings.m_DeviceInfo ) ;
			m_cPrnDrvSettings.InitDefault() ;

			//Language切替設定
			UIMargin( PV_UI_MARGIN.ui_start ) ;

			//タブの設定を行うクラスを作る
			m_cTabSettings = new CTabSettings() ;
			// Each slot is added before SetCollection runs, because SetCollection indexes the
			// outer list by nTabBtn and would fail on a missing slot.
			m_arrSettingsFields = new System.Collections.ArrayList() ;
			K_TAB[] nTab = m_cTabSettings.GetTabList() ;
			int nTotalTab = nTab.Length ;
			//集合場所保持可能かどうかのため
			for( int nTabBtn = 0 ; nTabBtn < nTotalTab ; nTabBtn ++ )
			{
				m_arrSettingsFields.Add( new System.Collections.ArrayList() ) ;
				SetCollection( nTabBtn , nTab[ nTabBtn ] ) ;
			}
		}


		/// <summary>
		/// デストラクタ
		/// </summary>
		~CSettings()
		{
			// Drops the references to the helpers, then forces a collection, waits for pending
			// finalizers and collects again.
			m_cUtl = null ;
			m_cTabSettings = null ;
			m_arrSettingsFields = null ;
			m_cPrnDrvSettings = null ;
		
			System.GC.Collect() ;
			System.GC.WaitForPendingFinalizers() ;
			System.GC.Collect() ;
		}

		/// <summary>
		/// タブの枠の中に配置されているコントロールを決定する
		/// </summary>
		/// <param name="nTabBtn">集合するタブ枠の番号</param>
		/// <param name="nTab">タブ</param>
		private void SetCollection( int nTabBtn , K_TAB nTab )
		{
			System.Collections.ArrayList arrCon =
				( System.Collections.ArrayList )m_arrSettingsFields[ nTabBtn ] ;
			// Clearing first means a repeated call for the same slot replaces its contents instead
			// of appending duplicates.
			arrCon.Clear() ;
			// The order of the Add calls is the order callers get back from GetCollection. A tab
			// with no case here leaves its slot empty.
			switch( nTab )
			{
				case K_TAB.JOBHANDLING :
					arrCon.Add( K_DETAIL_SETTING.RETENTION ) ;			// 保存ボックス
					arrCon.Add( K_DETAIL_SETTING.USER_AUTHENTICATION ) ;// ユーザー認証
					break ;
				case K_TAB.FINISHINGS :
					arrCon.Add( K_DETAIL_SETTING.BINDING_EDGE ) ;
					arrCon.Add( K_DETAIL_SETTING.MARGIN_SHIFT ) ;
					arrCon.Add( K_DETAIL_SETTING.STAPLE ) ;
					arrCon.Add( K_DETAIL_SETTING.PUNCH ) ;
					break ;
				case K_TAB.HOME :
					arrCon.Add( K_DETAIL_SETTING.N_UP ) ;				// DPE_N_UP
					arrCon.Add( K_DETAIL_SETTING.ZOOM ) ;				// DPE_ZOOM
					arrCon.Add( K_DETAIL_SETTING.ORIENTATION ) ;		// DPE_ORIENTATION
					arrCon.Add( K_DETAIL_SETTING.DOCUMENT_STYLE ) ;
					arrCon.Add( K_DETAIL_SETTING.COPIES ) ;				// DPE_COPIES
					arrCon.Add( K_DETAIL_SETTING.COLOR_MODE ) ;			// DPE_COLOR_MODE
					break ;
				case K_TAB.PAPER :
					arrCon.Add( K_DETAIL_SETTING.PAPER_SIZE ) ;
					arrCon.Add( K_DETAIL_SETTING.PAPER_SELECTION ) ;	// DPE_MEDIA
					arrCon.Add( K_DETAIL_SETTING.OUTPUT ) ;		//DPE_OUT_PUT_BIN
					break ;
				case K_TAB.IMAGEQUALITY :
					arrCon.Add( K_DETAIL_SETTING.PRINT_MODE ) ;
					arrCon.Add( K_DETAIL_SETTING.IMAGE_TYPE ) ;
					break ;
				case K_TAB.WATERMARKS :
					arrCon.Add( K_DETAIL_SETTING.WATERMARKS ) ;
					break ;
			}
		}


		/// <summary>
		/// タブボタンにあるコントロールのコレクションを得る
		/// </summary>
		/// <returns></returns>
		public System.Collections.ArrayList GetCollection( int nTabBtn )
		{
			// Returns null once the outer list has been cleared. An index outside the tab count
			// makes the ArrayList indexer throw ArgumentOutOfRangeException.
			if( m_arrSettingsFields == null )
			{
				return null ;
			}
			else
			{
				return ( System.Collections.ArrayList )m_arrSettingsFields[ nTabBtn ] ;
			}
		}


		/// <summary>
		/// 作成中のタブを取得する
		/// </summary>
		/// <returns></returns>
		public K_TAB GetTab()
		{
			return m_cTabSettings.GetTab() ;
		}


		/// <summary>
		/// 作成中のタブを設定する
		/// </summary>
		/// <returns></returns>
		public bool SetTab( K_TAB tab )
		{
			// The current tab is only stored; CTabSettings.SetTab accepts any value and always
			// returns true.
			return m_cTabSettings.SetTab( tab ) ;
		}


		/// <summary>
		/// タブコレクションを返す
		/// </summary>
		/// <returns></returns>
		public K_TAB[] GetTabList()
		{
			return m_cTabSettings.GetTabList() ;
		}


		/// <summary>
		/// タブのボタン番号を返す
		/// </summary>
		/// <param name="tab"></param>
		/// <returns></returns>
		public int GetTabBtnNumber( K_TAB tab )
		{
			return m_cTabSettings.GetTabBtnNumber( tab ) ;
		}


		//--------------------------------------------------------------------
		//プリンタドライバ関連　各ボタンの変数を取得
		//--------------------------------------------------------------------
		/// <summary>
		/// プリンター設定を取得
		/// </summary>
		/// <returns></returns>
		public _SC_PRN_DRIVER GetPrinterSettings()
		{
			return m_cPrnDrvSettings.m_SCPrnDrv ;
		}

		/// <summary>
		/// プリンター設定を設定
		/// </summary>
		/// <returns></returns>
		public bool SetPrinterSettings( _SC_PRN_DRIVER SCPrnDrv , bool bUntitled )
		{
			// Replaces the working record outright. MainProp is always told the sheet changed, and
			// the user-settings button is set to untitled only when bUntitled is true. The method
			// always returns true.
			m_cPrnDrvSettings.m_SCPrnDrv = SCPrnDrv ;
			if( bUntitled )
			{
				m_cMainProp.UserSettingsButtonContents( (int)PV_USER_SETTING.us_untitled ) ;
			}
			m_cMainProp.callOnPropSheetChanged() ;
			return true ;
		}
		/// <summary>
		/// プリンター設定を設定
		/// </summary>
		/// <returns></returns>
		public bool SetPrinterSettings( _SC_PRN_DRIVER SCPrnDrv )
		{
			// Short form that always marks the user settings as untitled.
			return SetPrinterSettings( SCPrnDrv , true ) ;
		}

		/// <summary>
		/// 設定値を DEVMODE に書き出す
		/// </summary>
		/// <param name="objDstSettings"></param>
		public void XPSUItoDEVMODE( ref System.IntPtr objDstSettings )
		{
			m_cPrnDrvSettings.XPSUItoDEVMODE( ref objDstSettings ) ;
		}


		/// <summary>
		/// 指定項目を工場出荷時の設定に戻す
		/// </summary>
		/// <returns></returns>
		public void InitSettings( K_DETAIL_SETTING setting , ref _SC_PRN_DRIVER cPrnDrv )
		{
			// Resets only the named setting in the caller's record. The record is stored and the
			// change reported before the button text is refreshed from the same record.
			GetFactoryDefault( setting , ref cPrnDrv ) ;
			SetPrinterSettings( cPrnDrv ) ;
			m_cMainProp._SettingsField.UpdateButtonString
				( setting , cPrnDrv ) ;
		}

		public void GetFactoryDefault( ref _SC_PRN_DRIVER cPrnDrv )
		{
			// Paper size is reset first, ahead of the numbered pass. The loop stops before
			// SETTING_LAST, so SETTING_BLANK and any setting numbered past it are not reset here.
			GetFactoryDefault( K_DETAIL_SETTING.PAPER_SIZE , ref cPrnDrv ) ;
			// The loop covers values 0 to SETTING_LAST - 1 through the single-setting overload.
			for( int nSetting = 0 ; nSetting < ( int )K_DETAIL_SETTING.SETTING_LAST ; nSetting ++ )
			{
				GetFactoryDefault( ( K_DETAIL_SETTING )nSetting , ref cPrnDrv ) ;
			}
			return ;
		}

		/// <summary>
		/// 工場出荷時の設定を得る
		/// </summary>
		/// <param name="setting">K_DETAIL_SETTING</param>
		/// <param name="cPrnDrv">_SC_PRN_DRIVER</param>
		public void GetFactoryDefault( K_DETAIL_SETTING setting , ref _SC_PRN_DRIVER cPrnDrv )
		{
			m_cPrnDrvSettings.GetFactoryDefault( setting , ref cPrnDrv ) ;
		}


		/// <summary>
		/// Language切替に備えて、設定値を一時待避
		/// </summary>
		/// <param name="mode"></param>
		public void UIMargin( PV_UI_MARGIN mode , ref _SC_PRN_DRIVER cPrnDrv )
		{
			// cProp holds the allowed values for each item as arrays, plus cDefault, the fallback
			// record.
			_SC_PROP_SETTINGS cProp = GetPropSettings() ;
			int i ;

			switch( mode )
			{
				case PV_UI_MARGIN.ui_start :
					// For colour mode, image type and print mode, an array of length 1 means one
					// allowed value: the current value is saved in m_UIMargin, and the single
					// value is forced in.
					if( 1 == cProp.nColorMode.Length )
					{
						m_UIMargin.nColorMode = cPrnDrv.nColorMode ;
						cPrnDrv.nColorMode = cProp.nColorMode[ 0 ] ;
					}
					if( 1 == cProp.nImageType.Length )
					{
						m_UIMargin.nImageType = cPrnDrv.nImageType ;
						cPrnDrv.nImageType = cProp.nImageType[ 0 ] ;
					}
					if( 1 == cProp.nPrnMode.Length )
					{
						m_UIMargin.nPrnMode = cPrnDrv.nPrnMode ;
						cPrnDrv.nPrnMode = cProp.nPrnMode[ 0 ] ;
					}
					else
					{
						// When print mode allows several values, the search leaves i equal to the
						// length if none matches. With allowed {A, B} and current C, i ends at 2
						// and the default print mode is used. An empty array gives i = 0 = Length,
						// which also falls back to the default. Nothing is saved in this branch.
						for( i = 0 ; i < cProp.nPrnMode.Length ; i ++ )
						{
							if( cProp.nPrnMode[ i ] == cPrnDrv.nPrnMode )
							{
								break ;
							}
						}
						if( i == cProp.nPrnMode.Length )
						{
							cPrnDrv.nPrnMode = cProp.cDefault.nPrnMode ;
						}
					}
					// ui_start always ends with the output check below.
					UIMargin( PV_UI_MARGIN.ui_prop , ref cPrnDrv ) ;
					break ;

				case PV_UI_MARGIN.ui_prop :
					// Same search for the output bin: a value not in the allowed list, or an empty
					// list, is replaced by cDefault.nOutput.
					for( i = 0 ; i < cProp.nOutput.Length ; i ++ )
					{
						if( cProp.nOutput[ i ] == cPrnDrv.nOutput )
						{
							break ;
						}
					}
					if( i == cProp.nOutput.Length )
					{
						cPrnDrv.nOutput = cProp.cDefault.nOutput ;
					}
					break ;

				case PV_UI_MARGIN.ui_end :
					// The restore uses the same length-1 tests as ui_start, so it relies on the
					// allowed arrays being unchanged since then; m_UIMargin is filled only for
					// items that had length 1.
					if( 1 == cProp.nColorMode.Length )
					{
						cPrnDrv.nColorMode = m_UIMargin.nColorMode ;
					}
					if( 1 == cProp.nImageType.Length )
					{
						cPrnDrv.nImageType = m_UIMargin.nImageType ;
					}
					if( 1 == cProp.nPrnMode.Length )
					{
						cPrnDrv.nPrnMode = m_UIMargin.nPrnMode ;
					}
					break ;
			}
		}

		/// <summary>
		/// Language切替に備えて、設定値を一時待避
		/// </summary>
		public void UIMargin( PV_UI_MARGIN mode )
		{
			// Passes the stored field by reference, so the adjustments land in the working record
			// itself.
			UIMargin( mode , ref m_cPrnDrvSettings.m_SCPrnDrv ) ;
		}

		/// <summary>
		/// フィールドから自前構造体 _SC_DEVICEINFO オブジェクトを取得する
		/// 度重なる取得はお勧めしませんが、やむなくアクセスするかもしれません。
		/// </summary>
		/// <returns></returns>
		public XPS_SCDM_DEVICEINFO GetDeviceInfo()
		{
			return m_cPrnDrvSettings.m_DeviceInfo ;
		}

		/// <summary>
		/// "印刷設定で選んだプリンタの名前"
		/// </summary>
		/// <returns></returns>
		public string GetPrinterName()
		{
			return m_cPrnDrvSettings.m_strPrinterName ;
		}


		// 設定値コンテキスト
		/// <summary>
		/// "印刷設定で選んだプリンタのコンテキスト設定値"
		/// </summary>
		/// <returns></returns>
		public _SC_UI_VALUE_COMTEXT GetUIContextValue()
		{
			return m_cPrnDrvSettings.m_UIContextValue ;
		}

		/// <summary>
		/// "印刷設定で選んだプリンタの既定の設定値"
		/// </summary>
		/// <returns></returns>
		public _SC_PRN_DRIVER GetDefaultSettings()
		{
			return m_cPrnDrvSettings.m_Default ;
		}

		/// <summary>
		/// "印刷設定で選んだプリンタのプロパティ設定値"
		/// </summary>
		/// <returns></returns>
		public _SC_PROP_SETTINGS GetPropSettings()
		{
			return m_Limit.m_PropSettings ;
		}


		//--------------------------------------------------------------------
		//共通関数
		//--------------------------------------------------------------------

		/// <summary>
		/// 指定ボタンを隠す
		/// </summary>
		/// <param name="setting"></param>
		/// <returns></returns>
		public bool HideButton( K_DETAIL_SETTING setting , _SC_PRN_DRIVER cPrnDrv )
		{
			// All HideButton overloads forward to the Limitation, keyed by detail setting, string
			// key or tab, with or without a record to judge against.
			return m_Limit.HideButton( setting , cPrnDrv ) ;
		}
		/// <summary>
		/// 指定ボタンを隠す
		/// </summary>
		/// <param name="setting"></param>
		/// <returns></returns>
		public bool HideButton( string setting , _SC_PRN_DRIVER cPrnDrv )
		{
			return m_Limit.HideButton( setting , cPrnDrv ) ;
		}
		/// <summary>
		/// 指定ボタンを隠す
		/// </summary>
		/// <param name="setting"></param>
		/// <returns></returns>
		public bool HideButton( K_DETAIL_SETTING setting )
		{
			return m_Limit.HideButton( setting ) ;
		}


		/// <summary>
		/// 指定ボタンを隠す
		/// </summary>
		/// <param name="tab"></param>
		/// <param name="cPrnDrv"></param>
		/// <returns></returns>
		public bool HideButton( K_TAB tab , _SC_PRN_DRIVER cPrnDrv )
		{
			return m_Limit.HideButton( tab , cPrnDrv ) ;
		}
		/// <summary>
		/// 指定ボタンを隠す
		/// </summary>
		/// <param name="tab"></param>
		/// <returns></returns>
		public bool HideButton( K_TAB tab )
		{
			return m_Limit.HideButton( tab ) ;
		}


		/// <summary>
		/// そのチェック項目にあるうちOUTPUTが可能なものかを返す
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="nFunc"></param>
		/// <param name="cPrnDrv"></param>
		/// <returns></returns>
		public bool PossibleCheck( K_DETAIL_SETTING_SUB setting , int nFunc , _SC_PRN_DRIVER cPrnDrv )
		{
			// Both PossibleCheck overloads forward the sub-setting or setting, the function value
			// and the record to the Limitation.
			return m_Limit.PossibleCheck( setting , nFunc , cPrnDrv ) ;
		}
		/// <summary>
		/// そのチェック項目にあるうちOUTPUTが可能なものかを返す
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="nFunc"></param>
		/// <param name="cPrnDrv"></param>
		/// <returns></returns>
		public bool PossibleCheck( K_DETAIL_SETTING setting , int nFunc , _SC_PRN_DRIVER cPrnDrv )
		{
			return m_Limit.PossibleCheck( setting , nFunc , cPrnDrv ) ;
		}


		/// <summary>
		/// 機能の組み合わせを見て補正をかける
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="cPrnDrv"></param>
		public void UpdateCombination( K_DETAIL_SETTING setting , ref _SC_PRN_DRIVER cPrnDrv , SettingsField _SettingsField )
		{
			// The record goes by reference, so corrections the Limitation makes land in the
			// caller's record.
			m_Limit.UpdateCombination( setting , ref cPrnDrv , _SettingsField ) ;
		}


		//--------------------
		public bool CheckUIValue( K_DETAIL_SETTING setting )
		{
			// Short form that shows a message box on failure.
			return CheckUIValue( setting ,  true ) ;
		}
		public bool CheckUIValue( K_DETAIL_SETTING setting , bool bShowMes )
		{
			// nCheck counts failed checks. Only RETENTION and USER_AUTHENTICATION are tested; any
			// other setting passes and returns true.
			int nCheck = 0 ;
			string strTitle = "" ;
			string strMessage = "" ;
			string strMessages = "" ;


			////////////////////////
			// check Retention
			////////////////////////
			if( setting == K_DETAIL_SETTING.RETENTION )
			{
				// The PIN length rule applies only when retention is not normal and a PIN is
				// turned on. A PIN of "1234" (4 characters) fails, while "12345" passes.
				if( m_cPrnDrvSettings.m_SCPrnDrv.Retention.nRetention != PV_RETENTION.retention_normal )
				{
					if( m_cPrnDrvSettings.m_SCPrnDrv.Retention.bPIN )
					{
						if( m_cPrnDrvSettings.m_SCPrnDrv.Retention.strPIN.Length < 5 )
						{
							nCheck++ ;
							if( bShowMes )
							{
								strMessages += m_cUtl.GetString( "STR_MESSAGE_100" );
								strMessages += "\n" ;
							}
						}
					}
				}
			}

			////////////////////////
			// check User Authentication
			////////////////////////
			if( setting == K_DETAIL_SETTING.USER_AUTHENTICATION )
			{
				// With an account number turned on, it must be at least 5 characters long, as with
				// the PIN.
				if( m_cPrnDrvSettings.m_SCPrnDrv.UserAuth.bAccountNum )
				{
					if( m_cPrnDrvSettings.m_SCPrnDrv.UserAuth.strAccountNum.Length < 5 )
					{
						nCheck++ ;
						if( bShowMes )
						{
							strMessages += m_cUtl.GetString( "STR_MESSAGE_101" );
							strMessages += "\n" ;
						}
					}
				}
			}

			////////////////////////
			if( bShowMes && nCheck > 0 )
			{
				// The header text depends on the count: STR_MESSAGE_1 for exactly one failure,
				// STR_MESSAGE_2 otherwise. The per-item messages collected above follow it.
				strTitle = m_cUtl.GetString( "STR_MESTITLE_1" ) ;
				if( 1 == nCheck )
				{
					strMessage = m_cUtl.GetString( "STR_MESSAGE_1" ) ;
				}
				else
				{
					strMessage = m_cUtl.GetString( "STR_MESSAGE_2" ) ;
				}

				strMessage += "\n" ;
				System.Windows.MessageBox.Show( strMessage + strMessages , strTitle ) ;
			}
			// The result depends only on the count, so a failure returns false even when bShowMes
			// suppressed the message.
			if( nCheck > 0 )
			{
				return false ;
			}
			else
			{
				return true ;
			}
		}

	}


	/// <summary>
	/// Holds the fixed order of the tab buttons and the tab that is current, which starts as HOME.
	/// </summary>
	public class CTabSettings
	{
		K_TAB m_nTab ;
		K_TAB[] m_nTabButtonList ;

		public CTabSettings()
		{
			m_nTab = K_TAB.HOME ;
			// The position in this array is the tab button number, which matches the slot index in
			// CSettings. Index 4 holds the job-handling tab.
			m_nTabButtonList = new K_TAB[]
			{
				K_TAB.HOME ,
				K_TAB.PAPER ,
				K_TAB.FINISHINGS ,
				K_TAB.IMAGEQUALITY ,
				K_TAB.JOBHANDLING ,
				K_TAB.WATERMARKS
			} ;
		}


		/// <summary>
		/// デストラクタ
		/// </summary>
		~CTabSettings()
		{
			m_nTabButtonList = null ;

			System.GC.Collect() ;
			System.GC.WaitForPendingFinalizers() ;
			System.GC.Collect() ;
		}


		/// <summary>
		/// 作成中のタブを取得する
		/// </summary>
		/// <returns></returns>
		public K_TAB GetTab()
		{
			return m_nTab ;
		}


		/// <summary>
		/// 作成中のタブを設定する
		/// </summary>
		/// <returns></returns>
		public bool SetTab( K_TAB tab )
		{
			m_nTab = tab ;
			return true ;
		}


		/// <summary>
		/// タブコレクションを返す
		/// </summary>
		/// <returns></returns>
		public K_TAB[] GetTabList()
		{
			// Returns the array field itself, so any write by a caller changes the order that
			// CSettings and GetTabBtnNumber see.
			return m_nTabButtonList ;
		}


		/// <summary>
		/// タブのボタン番号を返す
		/// </summary>
		/// <param name="tab"></param>
		/// <returns></returns>
		public int GetTabBtnNumber( K_TAB tab )
		{
			// Linear search for the tab's position in the button list.
			for( int i = 0 ; i < m_nTabButtonList.Length ; i ++ )
			{
				if( m_nTabButtonList[ i ] == tab )
				{
					return i ;
				}
			}

			// A tab that is not in the list gives 0, which cannot be told apart from HOME's
			// position.
			return 0 ;
		}
	}
}
