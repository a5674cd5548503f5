/*
 * Supplies the printer-settings UI with localized text, locale-based defaults and small
 * conversions. The constructor finds this assembly's directory and a four-character prefix taken
 * from its module name. It loads the companion resource and satellite assemblies named from them
 * and creates the ResourceManager that GetString falls back to. Every text lookup goes through
 * GetString, which tries the Lang section of a .dat profile file first and the satellite resources
 * second. GetSettingString reads current values from _SC_PRN_DRIVER and formats them through the
 * GetContentsString and GetPaperString tables. The locale helpers read the country code,
 * measurement system and decimal separator from GetLocaleInfo; these set the default paper size
 * and the separator used when parsing numbers.
 */
using System;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Input;
using System.Resources;
namespace XPSUI
{
	/// <summary>
	/// Holds per-instance state that the constructor sets up once: the directory and prefix used to
	/// build file names, the string ResourceManager, a resource dictionary and five brushes. Every
	/// text method needs a fully constructed instance, because GetStringIni and GetString read
	/// these fields.
	/// </summary>
	public class CUtility
	{
		#region DllImport

		// import KERNEL32.DLL
		[DllImport("Kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode)]
		// function call
		public static extern uint GetPrivateProfileString(
			string lpAppName,
			string lpKeyName,
			string lpDefault,
			StringBuilder lpReturnedString,
			uint nSize,
			string lpFileName);

		/// <summary>
		/// Declared without a CharSet, so it uses the default ANSI marshalling, unlike the
		/// explicitly Unicode profile-string import above. Each caller below passes its
		/// StringBuilder's Capacity as the buffer length.
		/// </summary>
		[DllImport("KERNEL32.DLL", EntryPoint="GetLocaleInfo")]
		public static extern int GetLocaleInfo( uint Locale, uint LCType,StringBuilder lpLCData, int cchData);

		#endregion

		/// <summary>
		/// The methods below pass only LOCALE_USER_DEFAULT, so every locale query reads the current
		/// user's settings.
		/// </summary>
		private const uint LOCALE_SYSTEM_DEFAULT = 0x0800;
		private const uint LOCALE_USER_DEFAULT = 0x0400;

		/// <summary>
		/// LCTYPE selectors for GetLocaleInfo: the country code is used by GetCountryNumber, the
		/// measurement system by GetUnitDef and the decimal separator by GetDecimalSeparator.
		/// </summary>
		private const uint LOCALE_ICOUNTRY	=	0x00000005;   
		private const uint LOCALE_IMEASURE	=	0x0000000D;   
		private const uint LOCALE_SDECIMAL = 	0x0000000E;

		/// <summary>
		/// The four-character prefix from GetProjectName. It is prepended to UXR.dll, UXSR.dll and
		/// UXSR.dat to form the companion file names.
		/// </summary>
		public string m_strProjectName;
		/// <summary>
		/// Directory of this assembly. It always ends in a backslash, so file names can be appended
		/// to it directly.
		/// </summary>
		public string m_strPath;

		// SolidColor
		SolidColorBrush[] m_mySolidColorBrush;

		// StringResMan
		ResourceManager m_StringResMan;

		// resource
		ResourceDictionary m_ResourceDictionary;

		//==========================================================
		///<summary>
		/// constructor
		///</summary>
		//==========================================================
		public CUtility()
		{
			// get project name
			m_strProjectName = GetProjectName();
			// Both fields must be set before the LoadFile calls and before any GetString call,
			// because every companion path is m_strPath + m_strProjectName + suffix. For example,
			// prefix ABCD gives ABCDUXSR.dll in that directory.
			m_strPath = GetModulePath();

			// UXR.dllの名前解決
			// UXSR.resources.dllの名前解決
			Assembly vAssemblyResDll = Assembly.LoadFile(m_strPath + m_strProjectName + "UXR.dll");

			// Assembly.LoadFile throws when a file is missing, so construction fails instead of
			// producing an instance without text resources.
			Assembly vAssemblySatelliteDll = Assembly.LoadFile(m_strPath + m_strProjectName + "UXSR.dll");

            // Strings are read from the satellite assembly under the base name
            // XPSUILang.Properties.Resources. This manager is GetString's fallback, so it must
            // exist before any text lookup.
            m_StringResMan = new ResourceManager("XPSUILang.Properties.Resources", vAssemblySatelliteDll);

			// load resource
			LoadResource();

			// make solid color brush
			MakeSolidColorBrush();
		}

		#region get状態

		//==========================================================
		///<summary>
		/// get shift状態を取得
		///</summary>
		//==========================================================
		public bool GetShiftStatus()
		{
			// Each shift key is tested on its own, and either one being down sets the result.
			// KeyStates is a flag set, so masking with Down ignores the Toggled bit.
			bool bRet = false;
			if(0 < ( Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) )
			{
				bRet = true;
			}
			if(0 < ( Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) )
			{
				bRet = true;
			}

			return bRet;
		}

		//==========================================================
		///<summary>
		/// get tab key status
		///</summary>
		//==========================================================
		public bool GetTabStatus()
		{
			bool bRet = false;
			// Uses the same Down-bit test as GetShiftStatus, for the Tab key only.
			if(0 < ( Keyboard.GetKeyStates(Key.Tab) & KeyStates.Down) )
			{
				bRet = true;
			}

			return bRet;
		}

		//==========================================================
		///<summary>
		/// get key status
		///</summary>
		//==========================================================
		public bool GetKeyStatus(Key key)
		{
			bool bRet = false;
			// General form of the two checks above. It returns true only when the Down flag is
			// set, so a key such as Caps Lock that is merely toggled on returns false.
			if(0 < (Keyboard.GetKeyStates(key) & KeyStates.Down) )
			{
				bRet = true;
			}

			return bRet;
		}
		#endregion

		//==========================================================
		///<summary>
		/// output log
		///</summary>
		//==========================================================
		public void Log(string strLog)
		{
			// Writes through System.Diagnostics.Trace, so the text goes to whichever listeners are
			// configured for Trace.
			Trace.WriteLine( strLog );
		}

		//==========================================================
		///<summary>
		/// get K_DETAIL_SETTING String
		///</summary>
		//==========================================================
		public String GetButtonString(K_DETAIL_SETTING setting)
		{
			string strRetInfo;
			// Maps each setting to the resource key of its group heading. Settings not listed
			// here, such as WATERMARKS, fall to default and return an empty string without a
			// resource lookup.
			switch( setting )
			{
				case K_DETAIL_SETTING.COPIES:
					strRetInfo = GetString("GRP_COPIES");
					break;

				case K_DETAIL_SETTING.N_UP:
					strRetInfo = GetString("GRP_NUP");
					break;

				case K_DETAIL_SETTING.DOCUMENT_STYLE:
					strRetInfo = GetString("GRP_DUPLEX");
					break;

				case K_DETAIL_SETTING.ORIENTATION:
					strRetInfo = GetString("GRP_ORIENT");
					break;

				case K_DETAIL_SETTING.COLOR_MODE:
					strRetInfo = GetString("GRP_COLOR_MODE");
					break;

				case K_DETAIL_SETTING.ZOOM:
					strRetInfo = GetString("GRP_ZOOM");
					break;

				case K_DETAIL_SETTING.PAPER_SIZE:
					strRetInfo = GetString("GRP_PAPER");
					break;

				case K_DETAIL_SETTING.PAPER_SELECTION:
					strRetInfo = GetString("GRP_PAPERSEL");
					break;

				case K_DETAIL_SETTING.PAPER_SOURCE:
					strRetInfo = GetString("GRP_PAPERSRC");
					break;

				case K_DETAIL_SETTING.PAPER_TYPE:
					strRetInfo = GetString("GRP_PAPERTYPE");
					break;

				case K_DETAIL_SETTING.IMAGE_TYPE:
					strRetInfo = GetString("GRP_COL_OPT");
					break;

				case K_DETAIL_SETTING.OUTPUT:
					strRetInfo = GetString("GRP_OUTPUT");
					break;

				case K_DETAIL_SETTING.BINDING_EDGE:
					strRetInfo = GetString("GRP_BINEDGE");
					break;

				case K_DETAIL_SETTING.MARGIN_SHIFT:
					strRetInfo = GetString("GRP_MARGIN");
					break;

				case K_DETAIL_SETTING.STAPLE:
					strRetInfo = GetString("GRP_STAPLE");
					break;

				case K_DETAIL_SETTING.PUNCH:
					strRetInfo = GetString("GRP_PUNCH");
					break;

				case K_DETAIL_SETTING.USER_AUTHENTICATION:
					strRetInfo = GetString("GRP_USR_AUTH");
					break;

				case K_DETAIL_SETTING.USER_NUMBER:
					strRetInfo = GetString("GRP_ACNUM");
					break;

				case K_DETAIL_SETTING.RETENTION:
					strRetInfo = GetString("GRP_RETENTION");
					break;

				case K_DETAIL_SETTING.PRINT_MODE:
					strRetInfo = GetString("GRP_PRN_MODE");
					break;

				default:
					strRetInfo = "";
					break;
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// get K_DETAIL_SETTING Contents String
		///</summary>
		//==========================================================
		public String GetContentsString(K_DETAIL_SETTING setting, int nNum)
		{
			// The newly constructed driver structure matters only for MARGIN_SHIFT, the one case
			// that reads cPrnDrv. Every other setting is formatted from nNum alone.
			return GetContentsString(setting, nNum, new _SC_PRN_DRIVER());
		}

		//==========================================================
		///<summary>
		/// get K_DETAIL_SETTING Contents String
		///</summary>
		//==========================================================
		public String GetContentsString(K_DETAIL_SETTING setting, int nNum, _SC_PRN_DRIVER cPrnDrv)
		{
			// Starts empty, so a setting or value with no matching case returns an empty string.
			// This includes an nNum that casts to no listed enum member.
			string strRetInfo = "";
			switch( setting )
			{
				case K_DETAIL_SETTING.DOCUMENT_STYLE:
					// nNum is cast to the enum without any check. A value outside PV_DUPLEX
					// matches no case and leaves the text empty.
					switch( (PV_DUPLEX)nNum )
					{
						case PV_DUPLEX.duplex_1sided:
							strRetInfo = GetString("BTN_DOC_1SIDED");
							break;
						case PV_DUPLEX.duplex_2sided_b:
							strRetInfo = GetString("BTN_DOC_2SIDED_B");
							break;
						case PV_DUPLEX.duplex_2sided_t:
							strRetInfo = GetString("BTN_DOC_2SIDED_T");
							break;
						case PV_DUPLEX.duplex_pamph_tiled:
							strRetInfo = GetString("BTN_DOC_PAMPH_TILED");
							break;
						case PV_DUPLEX.duplex_pamph_2up:
							strRetInfo = GetString("BTN_DOC_PAMPH_2UP");
							break;
						case PV_DUPLEX.duplex_pamph_tiled_g:
							strRetInfo = GetString("BTN_DOC_PAMTH_TILED_G");
							break;
						case PV_DUPLEX.duplex_pamph_2up_g:
							strRetInfo = GetString("BTN_DOC_PAMPH_2UP_G");
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING.COLOR_MODE:
					switch( (PV_COLMODE)nNum )
					{
						case PV_COLMODE.colmode_auto:
							strRetInfo = GetString("BTN_COLMODE_AUTO");
							break;
						case PV_COLMODE.colmode_color:
							strRetInfo = GetString("BTN_COLMODE_COLOR");
							break;
						case PV_COLMODE.colmode_mono:
							strRetInfo = GetString("BTN_COLMODE_GRAY");
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING.N_UP:
					switch( (PV_NUP)nNum )
					{
						case PV_NUP.nup_1:
							strRetInfo = GetString("BTN_NUP_1UP");
							break;
						case PV_NUP.nup_2:
							strRetInfo = GetString("BTN_NUP_2UP");
							break;
						case PV_NUP.nup_4:
							strRetInfo = GetString("BTN_NUP_4UP");
							break;
						case PV_NUP.nup_6:
							strRetInfo = GetString("BTN_NUP_6UP");
							break;
						case PV_NUP.nup_8:
							strRetInfo = GetString("BTN_NUP_8UP");
							break;
						case PV_NUP.nup_9:
							strRetInfo = GetString("BTN_NUP_9UP");
							break;
						case PV_NUP.nup_16:
							strRetInfo = GetString("BTN_NUP_16UP");
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING.ORIENTATION:
					switch( (PV_ORIENT)nNum )
					{
						case PV_ORIENT.ori_port:
							strRetInfo = GetString("BTN_ORI_PORTRAIT");
							break;
						case PV_ORIENT.ori_land:
							strRetInfo = GetString("BTN_ORI_LANDSCAPE");
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING.RETENTION:
					// The retention, image type, print mode, staple and binding edge switches have
					// no default branch. An unmatched value leaves the initial empty text.
					switch( (PV_RETENTION)nNum )
					{
						case PV_RETENTION.retention_normal:
							strRetInfo = GetString("BTN_RET_NONE");
							break;
						case PV_RETENTION.retention_hold_before:
							strRetInfo = GetString("BTN_RET_HOLD");
							break;
						case PV_RETENTION.retention_hold_after:
							strRetInfo = GetString("BTN_RET_AFTER_PRN");
							break;
						case PV_RETENTION.retention_sample:
							strRetInfo = GetString("BTN_RET_SAMPLE");
							break;
					}
					break;

				case K_DETAIL_SETTING.IMAGE_TYPE:
					switch( (PV_DOCTYPE)nNum )
					{
						case PV_DOCTYPE.doctype_std:
							strRetInfo = GetString("BTN_COL_OPT_0");
							break;
						case PV_DOCTYPE.doctype_grp:
							strRetInfo = GetString("BTN_COL_OPT_1");
							break;
						case PV_DOCTYPE.doctype_photo:
							strRetInfo = GetString("BTN_COL_OPT_2");
							break;
					}
					break;
					
				case K_DETAIL_SETTING.PRINT_MODE:
					switch( (PV_PRNMODE)nNum )
					{
						case PV_PRNMODE.prnmode_std:
							strRetInfo = GetString("BTN_PRNMODE_STD");
							break;
						case PV_PRNMODE.prnmode_high:
							strRetInfo = GetString("BTN_PRNMODE_HIGH");
							break;
						case PV_PRNMODE.prnmode_fine:
							strRetInfo = GetString("BTN_PRNMODE_FINE");
							break;
					}
					break;

				case K_DETAIL_SETTING.STAPLE:
					switch( (PV_STAPLE)nNum )
					{
						case PV_STAPLE.staple_none:
							strRetInfo = GetString("BTN_STAPLE_NONE");
							break;
						case PV_STAPLE.staple_1:
							strRetInfo = GetString("BTN_STAPLE_1");
							break;
						case PV_STAPLE.staple_1_angle:
							strRetInfo = GetString("BTN_STAPLE_1_ANGLE");
							break;
						case PV_STAPLE.staple_2:
							strRetInfo = GetString("BTN_STAPLE_2");
							break;
					}
					break;
					
				case K_DETAIL_SETTING.BINDING_EDGE:
					switch( (PV_BINEDGE)nNum )
					{
						case PV_BINEDGE.binedge_left:
							strRetInfo = GetString("BTN_BINEDGE_LEFT");
							break;
						case PV_BINEDGE.binedge_right:
							strRetInfo = GetString("BTN_BINEDGE_RIGHT");
							break;
						case PV_BINEDGE.binedge_top:
							strRetInfo = GetString("BTN_BINEDGE_TOP");
							break;
					}
					break;
					
				case K_DETAIL_SETTING.PUNCH:
					// Any non-zero nNum counts as on; for example, 2 gives the STR_ON text.
					if( 0 == nNum )
					{
						strRetInfo = GetString("STR_OFF");
					}
					else
					{
						strRetInfo = GetString("STR_ON");
					}
					break;

				case K_DETAIL_SETTING.COPIES:
					// Copies are shown as the bare number, with no resource text.
					strRetInfo = nNum.ToString();
					break;

				case K_DETAIL_SETTING.PAPER_SIZE:
					// Paper size, paper selection and output tray all use GetPaperString, which
					// picks its table from the enum type passed in.
					strRetInfo = GetPaperString(typeof(PV_PAPER), nNum);
					break;

				case K_DETAIL_SETTING.PAPER_SELECTION:
					strRetInfo = GetPaperString(typeof(PV_PSRC), nNum);
					break;

				case K_DETAIL_SETTING.OUTPUT:
					strRetInfo = GetPaperString(typeof(PV_OUTTRAY), nNum);
					break;

				case K_DETAIL_SETTING.MARGIN_SHIFT:
					// A zero margin shows the STR_NONE text whatever the unit.
					if( 0 == nNum )
					{
						strRetInfo = GetString("STR_NONE");
					}
					else
					{
						// Millimetre margins are shown as stored. Any other unit treats nNum as
						// tenths of an inch, so 15 becomes 1.5 followed by the inch label.
						if( PV_UNIT.unit_mm == cPrnDrv.Margin.nUnit )
						{
							strRetInfo = nNum.ToString() + " " + GetString("BTN_UNIT_MM");
						}
						else
						{
							// double.ToString() formats with the current culture, so the decimal
							// mark follows the user's locale; for example, 1,5 where the separator
							// is a comma.
							double temp = (double)nNum / 10.0;
							strRetInfo = temp.ToString() + " " + GetString("BTN_UNIT_INCH");
						}
					}
					break;

				case K_DETAIL_SETTING.ZOOM:
					// These labels name the zoom mode only. GetSettingString formats the actual
					// percentage or fit-to-page paper itself instead of calling this.
					switch( (PV_FTP)nNum )
					{
						case PV_FTP.ftp_not:
							strRetInfo = GetString("BTN_ZOOM_NORMAL");
							break;
						case PV_FTP.ftp_ftp:
							strRetInfo = GetString("BTN_ZOOM_FTP");
							break;
						case PV_FTP.ftp_xyzoom:
							strRetInfo = GetString("BTN_ZOOM_ZOOM");
							break;
					}
					break;
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// get K_DETAIL_SETTING_SUB Contents String
		///</summary>
		//==========================================================
		public String GetContentsString(K_DETAIL_SETTING_SUB setting, int nNum)
		{
			// Only PUNCH_HOLE is handled here. Every other sub-setting returns an empty string.
			string strRetInfo = "";
			switch( setting )
			{
				case K_DETAIL_SETTING_SUB.PUNCH_HOLE:
					switch( (PV_PUNCH_HOLE)nNum )
					{
						case PV_PUNCH_HOLE.punch_none:
							strRetInfo = GetString("BTN_PUNCH_NONE");
							break;
						case PV_PUNCH_HOLE.punch_2holes:
							strRetInfo = GetString("BTN_PUNCH_2HOLES");
							break;
						case PV_PUNCH_HOLE.punch_3holes:
							strRetInfo = GetString("BTN_PUNCH_3HOLES");
							break;
						case PV_PUNCH_HOLE.punch_4holes:
							strRetInfo = GetString("BTN_PUNCH_4HOLES");
							break;
						case PV_PUNCH_HOLE.punch_4holesW:
							strRetInfo = GetString("BTN_PUNCH_4HOLESW");
							break;
						default:
							break;
					}
					break;
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// get paper to string
		///</summary>
		//==========================================================
		public String GetPaperString(System.Type type, int key)
		{
			// strTxt collects a resource key and strRetInfo the final text. Cases that build their
			// text directly leave strTxt empty, so the lookup at the end is skipped.
			string strRetInfo = "";
			string strTxt = "";

			// The table is chosen by comparing Type objects, and key is read as a value of that
			// enum. A type not listed here gives an empty string.
			if( type == typeof(PV_PAPER) )
			{
				// paper size
				switch( (PV_PAPER)key )
				{
					#region paper size
					case PV_PAPER.paper_letter:
						strTxt = "STR_PAPERSIZE_1";
						break;
					case PV_PAPER.paper_ledger:
						strTxt = "STR_PAPERSIZE_3";
						break;
					case PV_PAPER.paper_a3:
						strTxt = "STR_PAPERSIZE_8";
						break;
					case PV_PAPER.paper_a4:
						strTxt = "STR_PAPERSIZE_9";
						break;
					case PV_PAPER.paper_a5:
						strTxt = "STR_PAPERSIZE_11";
						break;
					case PV_PAPER.paper_b4:
						strTxt = "STR_PAPERSIZE_12";
						break;
					case PV_PAPER.paper_b5:
						strTxt = "STR_PAPERSIZE_13";
						break;
					case PV_PAPER.paper_legal:
						strTxt = "STR_PAPERSIZE_5";
						break;
					case PV_PAPER.paper_invoice:
						strTxt = "STR_PAPERSIZE_6";
						break;
					case PV_PAPER.paper_foolscap:
						strTxt = "STR_PAPERSIZE_14";
						break;
					case PV_PAPER.paper_exective:
						strTxt = "STR_PAPERSIZE_7";
						break;
					case PV_PAPER.paper_jpn_post:
						strTxt = "STR_PAPERSIZE_43";
						break;
					case PV_PAPER.paper_custom:
						strTxt = "STR_PAPERSIZE_256";
						break;
					default:
						break;
					#endregion
				}
			}
			else if( type == typeof(PV_PSRC) )
			{
				// Paper source keys. An unlisted source leaves strTxt empty, so the method returns
				// an empty string.
				switch( (PV_PSRC)key )
				{
					case PV_PSRC.psrc_bypass:
						strTxt = "STR_PAPERSRC_261";
						break;
					case PV_PSRC.psrc_tray1:
						strTxt = "STR_PAPERSRC_257";
						break;
					case PV_PSRC.psrc_tray2:
						strTxt = "STR_PAPERSRC_258";
						break;
					case PV_PSRC.psrc_tray3:
						strTxt = "STR_PAPERSRC_259";
						break;
					case PV_PSRC.psrc_tray4:
						strTxt = "STR_PAPERSRC_260";
						break;
					case PV_PSRC.psrc_tray5:
						strTxt = "STR_PAPERSRC_272";
						break;
					case PV_PSRC.psrc_auto:
						strTxt = "STR_PAPERSRC_7";
						break;
					case PV_PSRC.psrc_2tray_a3lct1_5:
						strTxt = "STR_PAPERSRC_284";
						break;
					case PV_PSRC.psrc_2tray_a3lct1_6:
						strTxt = "STR_PAPERSRC_285";
						break;
					case PV_PSRC.psrc_2tray_a3lct2_7:
						strTxt = "STR_PAPERSRC_288";
						break;
					case PV_PSRC.psrc_2tray_a3lct2_8:
						strTxt = "STR_PAPERSRC_289";
						break;
				}
			}
			else if( type == typeof(PV_PTYPE) )
			{
				// paper type
				switch( (PV_PTYPE)key )
				{
					case PV_PTYPE.ptype_plain:
						strTxt = "STR_PAPERTYPE_258";
						break;
					case PV_PTYPE.ptype_letter_head:
						strTxt = "STR_PAPERTYPE_259";
						break;
					case PV_PTYPE.ptype_pre_printed:
						strTxt = "STR_PAPERTYPE_260";
						break;
					case PV_PTYPE.ptype_pre_punched:
						strTxt = "STR_PAPERTYPE_261";
						break;
					case PV_PTYPE.ptype_recycled:
						strTxt = "STR_PAPERTYPE_262";
						break;
					case PV_PTYPE.ptype_color:
						strTxt = "STR_PAPERTYPE_263";
						break;
					case PV_PTYPE.ptype_labels:
						strTxt = "STR_PAPERTYPE_264";
						break;
					case PV_PTYPE.ptype_heavy_paper:
						strTxt = "STR_PAPERTYPE_265";
						break;
					case PV_PTYPE.ptype_heavy_paper2:
						strTxt = "STR_PAPERTYPE_266";
						break;
					case PV_PTYPE.ptype_jp_postcard:
						strTxt = "STR_PAPERTYPE_269";
						break;
					case PV_PTYPE.ptype_auto:
						strTxt = "STR_PAPERTYPE_257";
						break;
					case PV_PTYPE.ptype_embossed:
						strTxt = "STR_PAPERTYPE_281";
						break;
					case PV_PTYPE.ptype_thin_paper:
						strTxt = "STR_PAPERTYPE_276";
						break;
					case PV_PTYPE.ptype_heavy_paper3:
						strTxt = "STR_PAPERTYPE_278";
						break;
					case PV_PTYPE.ptype_heavy_paper4:
						strTxt = "STR_PAPERTYPE_279";
						break;
				}
			}
			else if( type == typeof(PV_OUTTRAY) )
			{
				switch( (PV_OUTTRAY)key )
				{
					// These four trays fall through to break with strTxt still empty, so they
					// return an empty string.
					case PV_OUTTRAY.outtray_upper:		// 上排紙トレイ
					case PV_OUTTRAY.outtray_fin_top:		// フィニッシャ上トレイ
					case PV_OUTTRAY.outtray_finisher:	// フィニッシャトレイ
					case PV_OUTTRAY.outtray_fin2_mid:	// フィニッシャ(合紙)中トレイ
						break;
					case PV_OUTTRAY.outtray_auto:		// 自動
						strTxt = "STR_OUTPUT_AUTO";
						break;
					case PV_OUTTRAY.outtray_center:		// 中央給紙トレイ
						strTxt = "STR_OUTPUT_CENTER";
						break;
					case PV_OUTTRAY.outtray_left:		// 左給紙トレイ
						strTxt = "STR_OUTPUT_LEFT";
						break;
					case PV_OUTTRAY.outtray_offset:		// オフセットトレイ
						strTxt = "STR_OUTPUT_OFFSET";
						break;
					case PV_OUTTRAY.outtray_fin2_top:	// フィニッシャ(合紙)上トレイ
						strTxt = "STR_OUTPUT_FIN_TOP";
						break;
					case PV_OUTTRAY.outtray_fin2_low:	// フィニッシャ(合紙)下トレイ
						strTxt = "STR_OUTPUT_FIN_LOW";
						break;
					case PV_OUTTRAY.outtray_fin3_mid:	// フィニッシャ(三つ折り)中トレイ
						strTxt = "STR_OUTPUT_FIN_MIDDLE";
						break;
					case PV_OUTTRAY.outtray_ssf_top:	// SSF 上トレイ
						// Builds a composed label: the shared top or lower tray text, then an
						// option name in parentheses. strRetInfo is set directly and strTxt stays
						// empty, so the final lookup does not overwrite it.
						strRetInfo = GetString("STR_OUTPUT_FIN_TOP") + " (" + GetString("STR_OPTION_MXFN16") + ")";
						break;
					case PV_OUTTRAY.outtray_ssf_low:	// SSF 下トレイ
						strRetInfo = GetString("STR_OUTPUT_FIN_LOW") + " (" + GetString("STR_OPTION_MXFN16") + ")";
						break;
					case PV_OUTTRAY.outtray_fin3_top:	// フィニッシャ(三つ折り)上トレイ
						strRetInfo = GetString("STR_OUTPUT_FIN_TOP") + " (" + GetString("STR_OPTION_MXFN14") + ")";
						break;
					case PV_OUTTRAY.outtray_fin3_low:	// フィニッシャ(三つ折り)下トレイ
						strRetInfo = GetString("STR_OUTPUT_FIN_LOW") + " (" + GetString("STR_OPTION_MXFN14") + ")";
						break;
					case PV_OUTTRAY.outtray_stcker1_top:	// スタッカ1 上トレイ
						strTxt = "STR_OUTPUT_STACKER1_TOP";
						break;
					case PV_OUTTRAY.outtray_stcker1_offset:	// スタッカ1 オフセットトレイ
						strTxt = "STR_OUTPUT_STACKER1_OFFSET";
						break;
					case PV_OUTTRAY.outtray_stcker2_top:	// スタッカ2 上トレイ
						strTxt = "STR_OUTPUT_STACKER2_TOP";
						break;
					case PV_OUTTRAY.outtray_stcker2_offset:	// スタッカ2 オフセットトレイ
						strTxt = "STR_OUTPUT_STACKER2_OFFSET";
						break;
				}
			}
			// Only a non-empty key is looked up, so an unmatched value never reaches GetString
			// with an empty key.
			if( "" != strTxt )
			{
				strRetInfo = GetString(strTxt);
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// get setting status
		///</summary>
		//==========================================================
		public String GetSettingString(K_DETAIL_SETTING nSetting, _SC_PRN_DRIVER cPrnDrv)
		{
			// Reads the current value for nSetting from the driver structure. For enum-backed
			// settings it reuses the GetContentsString tables by casting the field to int, with
			// the two-argument overload, because the margin case that needs the driver is
			// formatted here directly.
			string strRetInfo = "";
			switch( nSetting )
			{
				case K_DETAIL_SETTING.COPIES:
					// Copies come straight from the driver as a number, as in the COPIES case of
					// GetContentsString.
					strRetInfo = cPrnDrv.Copies.nCopies.ToString();
					break;

				case K_DETAIL_SETTING.DOCUMENT_STYLE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nDocStyle);
					break;

				case K_DETAIL_SETTING.COLOR_MODE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nColorMode);
					break;

				case K_DETAIL_SETTING.N_UP:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.Nup.nNup);
					break;

				case K_DETAIL_SETTING.ORIENTATION:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.ImgOrient.nImgOrient);
					break;

				case K_DETAIL_SETTING.RETENTION:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.Retention.nRetention);
					break;

				case K_DETAIL_SETTING.IMAGE_TYPE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nImageType);
					break;

				case K_DETAIL_SETTING.PRINT_MODE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nPrnMode);
					break;

				case K_DETAIL_SETTING.ZOOM:
					// The text depends on the mode. ftp_not shows 100%; fit-to-page shows the mode
					// label and then the target paper name; free zoom shows the stored percentage,
					// so nZoom 75 gives 75%. Any other mode returns an empty string.
					switch( cPrnDrv.Zoom.nFTP )
					{
						case PV_FTP.ftp_not:
							strRetInfo = "100%";
							break;
						case PV_FTP.ftp_ftp:
							strRetInfo = GetString("BTN_ZOOM_FTP") + ": " + GetPaperString(typeof(PV_PAPER), (int)cPrnDrv.Zoom.nZoomPaper);
							break;
						case PV_FTP.ftp_xyzoom:
							strRetInfo = cPrnDrv.Zoom.nZoom.ToString() + "%";
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING.STAPLE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nStaple);
					break;

				case K_DETAIL_SETTING.PAPER_SIZE:
					strRetInfo = GetPaperString(typeof(PV_PAPER), (int)cPrnDrv.Paper.nPaperSize);
					break;

				// Paper selection and paper source both read nPaperSrc through the PV_PSRC table,
				// so they always show the same text.
				case K_DETAIL_SETTING.PAPER_SELECTION:
					strRetInfo = GetPaperString(typeof(PV_PSRC), (int)cPrnDrv.Paper.nPaperSrc);
					break;

				case K_DETAIL_SETTING.PAPER_SOURCE:
					strRetInfo = GetPaperString(typeof(PV_PSRC), (int)cPrnDrv.Paper.nPaperSrc);
					break;

				// Paper type has no case in GetContentsString. This is the only place the PV_PTYPE
				// table is reached.
				case K_DETAIL_SETTING.PAPER_TYPE:
					strRetInfo = GetPaperString(typeof(PV_PTYPE), (int)cPrnDrv.Paper.nPaperType);
					break;

				case K_DETAIL_SETTING.OUTPUT:
					strRetInfo = GetPaperString(typeof(PV_OUTTRAY), (int)cPrnDrv.nOutput);
					break;

				case K_DETAIL_SETTING.MARGIN_SHIFT:
					// Inch margins are stored in tenths, so 25 shows as 2.5 with the inch label.
					// Every other unit prints the raw number with the millimetre label.
					if( 0 == cPrnDrv.Margin.nMargin )
					{
						strRetInfo = GetString("STR_NONE");
					}
					else
					{
						if( PV_UNIT.unit_inch == cPrnDrv.Margin.nUnit )
						{
							double temp = (double)cPrnDrv.Margin.nMargin / 10.0;
							strRetInfo = temp.ToString() + " " + GetString("BTN_UNIT_INCH");
						}
						else
						{
							strRetInfo = cPrnDrv.Margin.nMargin.ToString() + " " + GetString("BTN_UNIT_MM");
						}
					}
					break;

				case K_DETAIL_SETTING.BINDING_EDGE:
					strRetInfo = GetContentsString(nSetting, (int)cPrnDrv.nBindingEdge);
					break;

				case K_DETAIL_SETTING.PUNCH:
					// On/off comes from the boolean flag, not from nPunchHole. The hole count is
					// formatted separately by the sub-setting overload.
					if( cPrnDrv.Punch.bPunch )
					{
						strRetInfo = GetString("STR_ON");
					}
					else
					{
						strRetInfo = GetString("STR_OFF");
					}
					break;

				case K_DETAIL_SETTING.USER_AUTHENTICATION:
					// Both authentication rows show STR_YES or STR_NONE, each from its own flag:
					// login name for USER_AUTHENTICATION, account number for USER_NUMBER.
					if( cPrnDrv.UserAuth.bLoginName )
					{
						strRetInfo = GetString("STR_YES");
					}
					else
					{
						strRetInfo = GetString("STR_NONE");
					}
					break;

				case K_DETAIL_SETTING.USER_NUMBER:
					if( cPrnDrv.UserAuth.bAccountNum )
					{
						strRetInfo = GetString("STR_YES");
					}
					else
					{
						strRetInfo = GetString("STR_NONE");
					}
					break;

				case K_DETAIL_SETTING.WATERMARKS:
					{
						PV_WM wm_type = cPrnDrv.Watermark.nWatermark;
						// The three user slots are recognised by the range wm_user1 to wm_user3,
						// which depends on those members being consecutive in PV_WM.
						if( wm_type >= PV_WM.wm_user1 && wm_type <= PV_WM.wm_user3 )
						{
							// user watermark
							string[] combo = new string[]{
								GetString("WM_STR_USER1"),
								GetString("WM_STR_USER2"),
								GetString("WM_STR_USER3"),
							};

							// WM is indexed by the watermark enum value itself, while combo is
							// indexed by the offset from wm_user1; wm_user2 uses combo[1]. The
							// combo text is a format pattern. Its placeholder gets the slot's main
							// text, or the untitled text when that is empty.
							if( "" == cPrnDrv.Watermark.WM[(int)cPrnDrv.Watermark.nWatermark].szMainWM )
							{
								strRetInfo = String.Format(combo[(int)cPrnDrv.Watermark.nWatermark - (int)PV_WM.wm_user1], GetString("BTN_USERSET_UNTITLED"));
							}
							else
							{
								strRetInfo = String.Format(combo[(int)cPrnDrv.Watermark.nWatermark - (int)PV_WM.wm_user1], cPrnDrv.Watermark.WM[(int)cPrnDrv.Watermark.nWatermark].szMainWM);
							}
						}
						else
						{
							// Watermarks other than the user slots show their stored main text
							// unchanged, with no resource lookup.
							strRetInfo = cPrnDrv.Watermark.WM[(int)cPrnDrv.Watermark.nWatermark].szMainWM;
						}
					}
					break;
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// 設定状態を文字列から取得(サブ)
		///</summary>
		//==========================================================
		public String GetSettingString(K_DETAIL_SETTING_SUB nSetting, _SC_PRN_DRIVER cPrnDrv)
		{
			string strRetInfo = "";
			switch( nSetting )
			{
				case K_DETAIL_SETTING_SUB.N_UP_BORDER:
					if( cPrnDrv.Nup.bBorder )
					{
						strRetInfo = GetString("STR_ON");
					}
					else
					{
						strRetInfo = GetString("STR_OFF");
					}
					break;

				case K_DETAIL_SETTING_SUB.N_UP_ORDER:
					// An order value not listed leaves the text empty. In PUNCH_HOLE below,
					// default shares the punch_none case and always gives the none text.
					switch( cPrnDrv.Nup.nOrder )
					{
						case PV_NUPORDER.nup_order_rtol:
							strRetInfo = GetString("BTN_NUP_ORDER_RTOL");
							break;
						case PV_NUPORDER.nup_order_ltor:
							strRetInfo = GetString("BTN_NUP_ORDER_LTOR");
							break;
						case PV_NUPORDER.nup_order_dandl:
							strRetInfo = GetString("BTN_NUP_ORDER_DANDL");
							break;
						case PV_NUPORDER.nup_order_dandr:
							strRetInfo = GetString("BTN_NUP_ORDER_DANDR");
							break;
						case PV_NUPORDER.nup_order_landd:
							strRetInfo = GetString("BTN_NUP_ORDER_LANDD");
							break;
						case PV_NUPORDER.nup_order_randd:
							strRetInfo = GetString("BTN_NUP_ORDER_RANDD");
							break;
					}
					break;

				case K_DETAIL_SETTING_SUB.DOC_FILING:
					// Only the main folder and quick file have labels. Any other folder value
					// returns an empty string.
					switch( cPrnDrv.Retention.nFolder )
					{
						case PV_DOCFILE.docfile_main:
							strRetInfo = GetString("STR_RET_MAINFOLDER");
							break;
						case PV_DOCFILE.docfile_quick:
							strRetInfo = GetString("STR_RET_QUICKFILE");
							break;
						default:
							break;
					}
					break;

				case K_DETAIL_SETTING_SUB.PUNCH_HOLE:
					switch( cPrnDrv.Punch.nPunchHole )
					{
						case PV_PUNCH_HOLE.punch_none:
						default:
							strRetInfo = GetString("BTN_PUNCH_NONE");
							break;
						case PV_PUNCH_HOLE.punch_2holes:
							strRetInfo = GetString("BTN_PUNCH_2HOLES");
							break;
						case PV_PUNCH_HOLE.punch_3holes:
							strRetInfo = GetString("BTN_PUNCH_3HOLES");
							break;
						case PV_PUNCH_HOLE.punch_4holes:
							strRetInfo = GetString("BTN_PUNCH_4HOLES");
							break;
						case PV_PUNCH_HOLE.punch_4holesW:
							strRetInfo = GetString("BTN_PUNCH_4HOLESW");
							break;
					}
					break;

				default:
					break;
			}
			return strRetInfo;
		}

		//==========================================================
		///<summary>
		/// get string
		///</summary>
		//==========================================================
		public String GetString(string key)
		{
			// get string from ini file
			string strLang = GetStringIni(key);

			// The profile file takes priority: a non-empty value there overrides the satellite
			// resource, so text can be changed by editing the .dat file. A key found in neither
			// source leaves strLang null and the Replace call then throws. Callers must use keys
			// that exist in one of the two sources.
			if( "" == strLang )
			{
				// get string from xaml
				strLang = m_StringResMan.GetString(key);
			}
			// Stored text marks line breaks with the two characters backslash and n. They become
			// real newlines here, so Line1\nLine2 comes back on two lines.
			return strLang.Replace("\\n", "\n");
		}

		//==========================================================
		///<summary>
		/// get string from ini file
		///</summary>
		//==========================================================
		public String GetStringIni(string key)
		{
			string retStr = "";
			// The buffer holds 1024 characters, and a longer value is cut off by the API to fit
			// it.
			StringBuilder wINI = new StringBuilder(1024);
			// Reads the Lang section with an empty default. A missing file, section or key
			// therefore comes back as an empty string, which GetString treats as not found.
			utlGetPrivateProfileString("Lang",
										key, 
										"", 
										wINI,
										(uint)(wINI.Capacity), 
										m_strPath + m_strProjectName + "UXSR.dat");

			retStr = wINI.ToString();
			return retStr;
		} 

		//==========================================================
		///<summary>
		/// make SolidColorBrush
		///</summary>
		//==========================================================
		public void MakeSolidColorBrush()
		{
			// Five brushes stored at indices 0 to 4. Color.FromArgb takes alpha first, so each
			// brush has alpha 255 and the next three numbers are red, green and blue.
			m_mySolidColorBrush = new SolidColorBrush[5];

			// White
			m_mySolidColorBrush[0] = new SolidColorBrush();
			m_mySolidColorBrush[0].Color = Color.FromArgb(255, 255, 255, 128);

			// LightBlue
			m_mySolidColorBrush[1] = new SolidColorBrush();
			m_mySolidColorBrush[1].Color = Color.FromArgb(255, 189, 247, 255);

			// LightOrange
			m_mySolidColorBrush[2] = new SolidColorBrush();
			m_mySolidColorBrush[2].Color = Color.FromArgb(255, 255, 201, 151);

			// Green
			m_mySolidColorBrush[3] = new SolidColorBrush();
			m_mySolidColorBrush[3].Color = Color.FromArgb(255, 0, 255, 37);

			// DarkGreen
			m_mySolidColorBrush[4] = new SolidColorBrush();
			m_mySolidColorBrush[4].Color = Color.FromArgb(255, 1, 132, 20);
		}

		//==========================================================
		///<summary>
		/// set Button Style Color
		///</summary>
		//==========================================================
		public void setButtonStyleColor(UserControl win, Control ctl, K_BUTTON_COLOR nMode)
		{
			// Two brush resources serve four modes. kTabON and kDetailTabOFF use BrushBackground,
			// while kTabOFF and kDetailTabON use BrushDetailTabON, each applied to both background
			// and border. Resources are looked up on win, which must hold them as
			// LinearGradientBrush for the casts to succeed.
			switch(nMode)
			{
			case K_BUTTON_COLOR.kTabON:
				ctl.Background = (LinearGradientBrush)win.Resources["BrushBackground"];  
				ctl.BorderBrush = (LinearGradientBrush)win.Resources["BrushBackground"];  
				break;
			case K_BUTTON_COLOR.kTabOFF:
				ctl.Background = (LinearGradientBrush)win.Resources["BrushDetailTabON"];  
				ctl.BorderBrush = (LinearGradientBrush)win.Resources["BrushDetailTabON"]; 
				break;
			case K_BUTTON_COLOR.kDetailTabON:
				ctl.Background = (LinearGradientBrush)win.Resources["BrushDetailTabON"];  
				ctl.BorderBrush = (LinearGradientBrush)win.Resources["BrushDetailTabON"];  
				break;
			case K_BUTTON_COLOR.kDetailTabOFF:
				ctl.Background = (LinearGradientBrush)win.Resources["BrushBackground"];  
				ctl.BorderBrush = (LinearGradientBrush)win.Resources["BrushBackground"];  
				break;
			default:
				break;
			}
			return;
		}

		//==========================================================
		///<summary>
		/// load resource
		///</summary>
		//==========================================================
		public void LoadResource()
		{
			// The dictionary is created only once, but each call adds another merged copy of
			// Shared.xaml. Calling this again after the constructor stacks duplicate dictionaries.
			if( null == m_ResourceDictionary )
			{
				// create resource dictionary
				m_ResourceDictionary = new ResourceDictionary();
			}
			// merge shared resource dictionary
			ResourceDictionary mergedDictionary = new ResourceDictionary();

			string strSource = "/UXR;component/Shared.xaml";
			// The relative pack URI names the UXR assembly and its Shared.xaml component. Setting
			// Source is what makes the merged dictionary load that XAML.
			Uri u = new Uri(strSource,UriKind.RelativeOrAbsolute);
			mergedDictionary.Source = u;
			m_ResourceDictionary.MergedDictionaries.Add(mergedDictionary);
		}

		//==========================================================
		///<summary>
		/// get resource
		///</summary>
		//==========================================================
		public ResourceDictionary GetResource()
		{
			// Returns the shared instance, not a copy, so changes made by a caller affect every
			// user of this object.
			return m_ResourceDictionary;
		}

		//==========================================================
		///<summary>
		/// プロジェクト名を取得
		///</summary>
		//==========================================================
		public String GetProjectName()
		{
			String ProjectName;
			// Takes the first module of the executing assembly and keeps the first four characters
			// of its name; a module named ABCDEFG.dll gives ABCD. A name shorter than four
			// characters makes Substring throw.
			Module[] modules = Assembly.GetExecutingAssembly().GetModules();
			ProjectName = modules[0].Name;
			ProjectName = ProjectName.Substring(0, 4);

			return ProjectName;
		}

		//==========================================================
		///<summary>
		/// get dll path
		///</summary>
		//==========================================================
		public String GetModulePath()
		{
			String ModulePath;
			// Uses the location of the executing assembly, so companion files are looked for next
			// to this DLL, not next to the host executable.
			ModulePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// Adds a backslash only when one is missing, so a directory that already ends in one
			// is not doubled.
			if( !ModulePath.EndsWith("\\"))
			{
				ModulePath = ModulePath + "\\";
			}
			return ModulePath;
		}

		//==========================================================
		///<summary>
		/// 給紙方向を取得します。
		///</summary>
		///<param name="N_Up">N-UP設定</param>
		///<param name="Orient">印刷の向き</param>
		///<returns>
		/// 給紙方向の指定(true:CSF縦方向/false:CSF横方向)
		///</returns>
		//==========================================================
		public bool GetPaperDirection(PV_NUP N_Up, PV_ORIENT Orient)
		{
			bool ret = true;
			// For 2-, 6- and 8-up the orientation test is reversed compared with every other N-up
			// value. For example, nup_2 with ori_port returns false, while nup_4 with ori_port
			// returns true and nup_4 with ori_land returns false.
			switch (N_Up)
			{
				case PV_NUP.nup_2:
				case PV_NUP.nup_6:
				case PV_NUP.nup_8:
					if (PV_ORIENT.ori_port == Orient) ret = false;
					break;
				default:
					if (PV_ORIENT.ori_land == Orient) ret = false;
					break;
			}

			return ret;
		}

		//==========================================================
		///<summary>
		/// 四捨五入を行います。
		///</summary>
		///<param name="dValue">四捨五入する値</param>
		///<param name="iDigits">四捨五入する桁の位置(1の位なら0, 小数点1位なら-1, 10の位なら1など)</param>
		///<returns>四捨五入した結果</returns>
		//(in) Math.Roundは誤差が入る可能性がある
		//==========================================================
		public double ToHalfAdjust(double dValue, int iDigits)
		{
		// dCoef moves the digit to round into the units place. With iDigits 2 it is 100: 5.82677
		// becomes 582.677, adding 0.5 gives 583.177, the floor is 583, and dividing back gives
		// 5.83. Values not above zero take the Ceiling branch and round half away from zero, so
		// -1.25 with iDigits 1 gives -12.5 - 0.5 = -13, which becomes -1.3.
		double dCoef = System.Math.Pow(10, iDigits);

		return dValue > 0 ? 
			System.Math.Floor((dValue * dCoef) + 0.5) / dCoef :
			System.Math.Ceiling((dValue * dCoef) - 0.5) / dCoef;
		}

		//==========================================================
		///<summary>
		/// ComboBoxの選択順位を取得します。
		///</summary>
		///<param name="SelectedIndex">対象コンボボックスの選択順位</param>
		///<param name="bShow">表示フラグの格納用配列</param>
		///<returns>
		/// 表示フラグが立っているうち、表示順位の先頭から数えた、
		/// 選択状態のコンボボックスに表示されているインデックス
		///</returns>
		//==========================================================
		public int GetCBIndex(int SelectedIndex, bool[] bShow)
		{
			// Turns a position among visible items into an index into bShow by counting only the
			// true entries. With bShow {true,false,true} and SelectedIndex 1, index 1 is skipped
			// and 2 is returned. If there are fewer visible entries than SelectedIndex + 1, the
			// loop runs out and returns bShow.Length.
			int n = 0;
			int i = 0;
			for(; bShow.Length > i; i++)
			{
				if (true == bShow[i])
				{
					if (n == SelectedIndex) break;
					n++;
				}
			}

			return i;
		}

		//==========================================================
		///<summary>
		/// GetPrivateProfileStringのラッパーです。
		///</summary>
		///<param name="lpAppName">セクション名</param>
		///<param name="lpKeyName">キー名</param>
		///<param name="lpDefault">既定値</param>
		///<param name="lpReturnedString">キーの値</param>
		///<param name="nSize">バッファサイズ</param>
		///<param name="lpFileName">iniファイルのフルパス</param>
		///<returns>取得した情報のバイト数</returns>
		//==========================================================
		public uint utlGetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName)
		{
			// Thin wrapper around the Unicode import. nSize is counted in characters, and the
			// result is the number of characters copied, not counting the terminating null.
			return GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
		}

		//==========================================================
		///<summary>
		/// 国別番号（電話番号の国別番号）を返します。
		///</summary>
		///<returns>国別番号</returns>
		//==========================================================
		public long GetCountryNumber()
		{
			long lRetNum = 0;
			// Holds up to 8 characters for the country code. The API result is not checked: an
			// empty or unparsable string throws inside the try, and the method returns 0.
			StringBuilder strLocal = new StringBuilder(8);

			try
			{
				GetLocaleInfo(LOCALE_USER_DEFAULT, LOCALE_ICOUNTRY, strLocal, strLocal.Capacity);
				lRetNum = Convert.ToInt32(strLocal.ToString());
			}
			catch (System.Exception)
			{
			}

			return lRetNum;
		}

		//==========================================================
		///<summary>
		/// デフォルトの用紙サイズを返します。
		///</summary>
		///<returns>デフォルトの用紙サイズ</returns>
		//==========================================================
		public PV_PAPER GetPaperSizeDef()
		{
			long lCnt;
			lCnt = GetCountryNumber();
			// A country number in any of the listed ranges selects Letter; everything else gets
			// A4. For example, 52 is in 50 to 59 and is not 55, so it gets Letter; 55 is excluded
			// and gets A4. A 0 from a failed lookup also gets A4.
			if ( 1 == lCnt              ||												// Canada
                2 == lCnt              ||												// Mexico
                63 == lCnt             ||												// Philippines
				(50 <= lCnt && 60 > lCnt && 55 != lCnt) ||								// Latin America(excluding Mexico)
				(500 <= lCnt && 600 > lCnt && 598 != lCnt) 							// Caribbean
				)
			{
				return PV_PAPER.paper_letter;
			}
			return PV_PAPER.paper_a4;
		}

		//==========================================================
		///<summary>
		/// デフォルトの単位（mm/inch）を返します。
		/// （0：mm、メートル法使用国 1：inch、ヤード・ポンド法使用国）
		///</summary>
		///<returns>デフォルトの長さ単位</returns>
		//==========================================================
		public short GetUnitDef()
		{
			short iRetNum = 0;
			StringBuilder strLocal = new StringBuilder(10);

			try
			{
				 // A zero return means the query failed, and the metric default 0 is returned.
				 // Otherwise the text is parsed, and a parse failure also leaves 0.
				 if (0 == GetLocaleInfo(LOCALE_USER_DEFAULT, LOCALE_IMEASURE, strLocal, strLocal.Capacity))
				 {
					return 0;
				 }
				iRetNum = Convert.ToInt16(strLocal.ToString());
			}
			catch (System.Exception)
			{
			}

			return iRetNum;
		}

		//==========================================================
		///<summary>
		/// 地域固有の小数点記号を返します。
		///</summary>
		///<returns>地域固有の小数点記号を示す文字列</returns>
		//==========================================================
		public string GetDecimalSeparator()
		{
			StringBuilder strLocal =new StringBuilder(10);
			// Falls back to '.' when the locale query fails. Only the first character of the
			// result is returned, so a multi-character separator is cut to one character.
			if (0 == GetLocaleInfo(LOCALE_USER_DEFAULT, LOCALE_SDECIMAL, strLocal, strLocal.Capacity))
			{
				strLocal[0] = '.';
			}
			string chrDecimal = strLocal[0].ToString();

			return chrDecimal;
		}

		//==========================================================
		///<summary>
		/// 文字列を整数値に変換します。
		///</summary>
		///<param name="str">変換対象の文字列</param>
		///<returns>変換結果</returns>
		//==========================================================
		public int ConvertStr2Int(string str)
		{
			int iNum = 0;
			try
			{
				// Convert.ToInt32 parses with the current culture and throws on empty, non-numeric
				// or out-of-range text. All such input returns 0, so a caller cannot tell a
				// failure from a real 0.
				iNum = Convert.ToInt32(str);
			}
			catch (System.Exception)
			{
			}

			return iNum;
		}

		//==========================================================
		///<summary>
		/// 文字列を実数値に変換します。
		///</summary>
		///<param name="str">変換対象の文字列</param>
		///<returns>変換結果</returns>
		//==========================================================
		public double ConvertStr2Double(string str)
		{
			double iNum = 0;
			try
			{
				string chrDecimal = GetDecimalSeparator();
				str = str.Replace(".", chrDecimal);
				iNum = Convert.ToDouble(str);
			}
			catch (System.Exception)
			{
			}

			return iNum;
		}

		//==========================================================
		///<summary>
		/// 色に関する値からRの値を返します。
		///</summary>
		///<param name="value">値</param>
		///<returns>R(色)の値</returns>
		//==========================================================
		public short GetRValue(uint value)
		{
			// The value holds red in the low byte, green in the next byte and blue in the third;
			// for 0x00123456, red is 0x56 (86).
			short shtRetVal = (short)(value & 255);
			return shtRetVal;
		}

		//==========================================================
		///<summary>
		/// 色に関する値からGの値を返します。
		///</summary>
		///<param name="value">値</param>
		///<returns>G(色)の値</returns>
		//==========================================================
		public short GetGValue(uint value)
		{
			// Masks bits 8 to 15 and divides by 256 to move them down, so 0x00123456 gives 0x34
			// (52).
			short shtRetVal = (short)((value & (255 * 256)) / 256);
			return shtRetVal;
		}

		//==========================================================
		///<summary>
		/// 色に関する値からBの値を返します。
		///</summary>
		///<param name="value">値</param>
		///<returns>B(色)の値</returns>
		//==========================================================
		public short GetBValue(uint value)
		{
			// Masks bits 16 to 23 and divides by 65536, so 0x00123456 gives 0x12 (18). The top
			// byte is always dropped.
			short shtRetVal = (short)((value & (255 * 256 * 256)) / (256*256));
			return shtRetVal;
		}

		//==========================================================
		///<summary>
		/// 用紙サイズの横幅をインチで返します。
		///</summary>
		///<param name="paper">用紙サイズ</param>
		///<returns>横幅(inch)</returns>
		// (in) GetInchWをベースとし、GetInchW用紙横、GetInchH用紙縦と機能分割を行う
		//==========================================================
		public double GetInchW(PV_PAPER paper)
		{
			double dblInch = 0;
			// Metric sizes go through ConvertMMToInch, which returns exactly 11.69 and 8.27 for
			// 297 and 210 mm and rounds other widths to two decimals; 148 mm gives 5.83.
			// Inch-based sizes are literal values. Unlisted sizes, including paper_custom, default
			// to 8.5.
			switch (paper)
			{
				case PV_PAPER.paper_a3:
					dblInch = ConvertMMToInch(297);
					break;
				case PV_PAPER.paper_a4:
					dblInch = ConvertMMToInch(210);
					break;
				case PV_PAPER.paper_a5:
					dblInch = ConvertMMToInch(148);
					break;
				case PV_PAPER.paper_b4:
					dblInch = ConvertMMToInch(257);		// 257mm
					break;
				case PV_PAPER.paper_b5:
					dblInch = ConvertMMToInch(182);
					break;
				case PV_PAPER.paper_ledger:
					dblInch = 11;
					break;
				case PV_PAPER.paper_letter:
					dblInch = 8.5;
					break;
				case PV_PAPER.paper_legal:
					dblInch = 8.5;
					break;
				case PV_PAPER.paper_invoice:
					dblInch = 5.5;
					break;
				case PV_PAPER.paper_exective:
					dblInch = 7.25;
					break;
				case PV_PAPER.paper_foolscap:
					dblInch = 8.5;
					break;
				case PV_PAPER.paper_jpn_post:
					dblInch = ConvertMMToInch(100.0);
					break;
				default:
					dblInch = 8.5;
					break;
			}
			return dblInch;
		}

		//==========================================================
		///<summary>
		/// 用紙サイズの縦の長さをインチで返します。
		///</summary>
		///<param name="paper">用紙サイズ</param>
		///<returns>縦の長さ(inch)</returns>
		//==========================================================
		public double GetInchH(PV_PAPER paper)
		{
			double dblInch = 0;
			// Same scheme as GetInchW for the long edge. A3's 420 mm is 16.535 inches, which
			// rounds to 16.54. Unlisted sizes default to 11, so an unknown size is treated as 8.5
			// by 11.
			switch (paper)
			{
				case PV_PAPER.paper_a3:
					dblInch = ConvertMMToInch(420);
					break;
				case PV_PAPER.paper_a4:
					dblInch = ConvertMMToInch(297);
					break;
				case PV_PAPER.paper_a5:
					dblInch = ConvertMMToInch(210);
					break;
				case PV_PAPER.paper_b4:
					dblInch = ConvertMMToInch(364);		// 364mm
					break;
				case PV_PAPER.paper_b5:
					dblInch = ConvertMMToInch(257);
					break;
				case PV_PAPER.paper_ledger:
					dblInch = 17;
					break;
				case PV_PAPER.paper_letter:
					dblInch = 11;
					break;
				case PV_PAPER.paper_legal:
					dblInch = 14;
					break;
				case PV_PAPER.paper_invoice:
					dblInch = 8.5;
					break;
				case PV_PAPER.paper_exective:
					dblInch = 10.5;
					break;
				case PV_PAPER.paper_foolscap:
					dblInch = 13;
					break;
				case PV_PAPER.paper_jpn_post:
					dblInch = ConvertMMToInch(148.0);
					break;
				default:
					dblInch = 11;
					break;
			}
			return dblInch;
		}

		//==========================================================
		///<summary>
		/// インチ単位の長さをミリに変換して返します。
		///</summary>
		///<param name="inch">変換対象のインチ単位での長さ</param>
		///<returns>ミリ単位での長さ</returns>
		//==========================================================
		public double ConvertInchToMM(double inch)
		{
			double dMMValue = 0;
			// These exact matches mirror ConvertMMToInch, so 297, 210 and 98.4 mm survive a round
			// trip. Any other inch value takes the general path.
			if (inch == 11.69)
			{
				dMMValue = 297;
			}
			else if (inch == 8.27)
			{
				dMMValue = 210;
			}
			else if (inch == 3.87)
			{
				dMMValue = 98.4;
			}
			else
			{
				// Other values are multiplied by 25.4 and then truncated, not rounded, to two
				// decimals; 10 inches gives 254.
				dMMValue = inch * 25.4;
				dMMValue = Math.Floor(dMMValue * 100) / 100;
			}
			return dMMValue;
		}

		//==========================================================
		///<summary>
		/// ミリ単位の長さをインチに変換して返します。
		///</summary>
		///<param name="mm">変換対象のミリ単位での長さ</param>
		///<returns>インチ単位での長さ</returns>
		//==========================================================
		public double ConvertMMToInch(double mm)
		{
			double dInchVal = 0;
			// Three lengths return fixed values instead of computed ones. Every other length is
			// divided by 25.4 and rounded half away from zero to two decimals by ToHalfAdjust; 257
			// mm is 10.118 inches and becomes 10.12.
			if (mm == 297)
			{
				dInchVal = 11.69;
			}
			else if (mm == 210)
			{
				dInchVal = 8.27;
			}
			else if (mm == 98.4)
			{
				dInchVal = 3.87;
			}
			else
			{
				dInchVal = mm / 25.4;
				dInchVal = ToHalfAdjust(dInchVal,2);
			}

			return dInchVal;
		}
	}
}
