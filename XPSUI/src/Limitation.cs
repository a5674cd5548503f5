/*
 * Decides which print-setting buttons a driver UI hides and which option values may be chosen,
 * given the current settings in _SC_PRN_DRIVER, and adjusts linked settings after a change.
 * SetUIValue stores the device info and fills m_PropSettings with the selectable value lists and
 * their defaults. It reads the output-tray list from a profile file through CUtility. The
 * HideButton overloads combine those lists with the driver state, while PossibleCheck starts from
 * "allowed" and clears it on each conflicting condition. UpdateCombination rewrites dependent
 * fields in place and asks SettingsField to refresh the binding-edge button text when the edge
 * moves.
 */
using System;
using System.Text;

namespace XPSUI
{
	/// <summary>
	/// Holds the selectable-value lists and device info that the hide checks read, plus the rule
	/// sets for allowed values and linked updates.
	/// </summary>
	public class Limitation
	{
		/// <summary>
		/// Per-setting arrays of selectable values, with defaults in cDefault. The hide checks
		/// treat an array of length 1 as "nothing to choose".
		/// </summary>
		public _SC_PROP_SETTINGS m_PropSettings;	// プロパティ状態
		/// <summary>
		/// Stored by SetUIValue; bMFPColor is read when deciding whether to hide image type.
		/// </summary>
		public XPS_SCDM_DEVICEINFO m_DeviceInfo;    // デバイス情報

        /// <summary>
        /// Supplies the profile reader and the path pieces for the ux.dat file used in SetUIValue.
        /// </summary>
        private CUtility m_cUtl;

		#region コンストラクタ・デストラクタ
		//===================================================================
		//		コンストラクタ ／ デストラクタ
		//===================================================================
		public Limitation(CUtility utl)
		{
            m_cUtl = utl;
		}
		#endregion

		#region 公開
		#region 設定可否ロジック
		/// <summary>
		/// Returns true when the button for setting should be hidden under the current driver
		/// state. Settings without a case here return false. Margin shift and binding edge are
		/// hidden for all four booklet styles (pamph 2up/tiled and their _g forms).
		/// </summary>
		public bool HideButton(K_DETAIL_SETTING setting, _SC_PRN_DRIVER cPrnDrv)
		{
			bool bSet = false;
			switch (setting) {
				case K_DETAIL_SETTING.MARGIN_SHIFT:		// マージンシフト
					if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g) {
						bSet = true;
					}
					break;
				// Output is hidden only for the plain tiled or 2up booklet styles combined with
				// two-point stapling; the _g forms do not hide it.
				case K_DETAIL_SETTING.OUTPUT:	// 排紙方法
					if ((cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up)) {
						if (cPrnDrv.nStaple == PV_STAPLE.staple_2) {
							bSet = true;
						}
					}
					break;
				case K_DETAIL_SETTING.BINDING_EDGE:		// とじ方向
					if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g) {
						bSet = true;
					}
					break;
				// Punch is hidden for any booklet style or any of the listed side or stacker
				// trays. Otherwise the effective paper size decides, as below.
				case K_DETAIL_SETTING.PUNCH:				// パンチ
					if ((cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
						cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_center ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_left ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_top ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_offset ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_top ||
						cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_offset)) {
						bSet = true;
					}
					if (bSet == false) {
						// Effective paper size: when zoom is anything but ftp_ftp, the zoom target
						// paper replaces the selected paper. For example, A4 paper with zoom paper
						// A5 and nFTP not ftp_ftp gives A5, so punch is hidden.
						PV_PAPER papersize = cPrnDrv.Paper.nPaperSize;
						if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_ftp) {
							papersize = cPrnDrv.Zoom.nZoomPaper;
						}
						switch (papersize) {
							case PV_PAPER.paper_invoice:
							case PV_PAPER.paper_a5:
							case PV_PAPER.paper_jpn_post:
							case PV_PAPER.paper_custom:
								bSet = true;
								break;
						}
					}
					break;
                case K_DETAIL_SETTING.COLOR_MODE:       // カラーモード
			    case K_DETAIL_SETTING.IMAGE_TYPE:       // 画質調整
			    case K_DETAIL_SETTING.PRINT_MODE:       // 印刷モード
					// These three settings ignore cPrnDrv and depend only on the list sizes in
					// m_PropSettings.
					bSet = HideButton(setting);
					break;
			}
			return bSet;
		}

		/// <summary>
		/// Matches the setting name against each enum member's ToString text and returns the enum
		/// overload's answer for the first match. Returns false when no name matches. PAPER_SIZE
		/// matches but has no case in the enum overload, so it yields false.
		/// </summary>
		public bool HideButton(string setting, _SC_PRN_DRIVER cPrnDrv)
		{
			bool bSet = false;
			K_DETAIL_SETTING[] useHidden = new K_DETAIL_SETTING[] {
				K_DETAIL_SETTING.MARGIN_SHIFT,
				K_DETAIL_SETTING.OUTPUT,
				K_DETAIL_SETTING.BINDING_EDGE,
				K_DETAIL_SETTING.PUNCH,
                K_DETAIL_SETTING.PAPER_SIZE,
                K_DETAIL_SETTING.IMAGE_TYPE,
                K_DETAIL_SETTING.COLOR_MODE,
                K_DETAIL_SETTING.PRINT_MODE,
			};
			for (int i = 0; i < useHidden.Length; i++) {
				if (setting == useHidden[i].ToString()) {
					// Breaking on false leaves bSet false, so the result equals the enum
					// overload's result.
					if (HideButton(useHidden[i], cPrnDrv) == false)
						break;
					bSet = true;
					break;
				}
			}
			return bSet;
		}

        /// <summary>
        /// Hides a button when its list offers a single value. Image type is also hidden on a
        /// non-color device regardless of list size.
        /// </summary>
        public bool HideButton(K_DETAIL_SETTING setting)
		{
			bool bSet = false;
			switch (setting) {
			    case K_DETAIL_SETTING.IMAGE_TYPE:       // 画質調整
			        if (m_PropSettings.nImageType.Length == 1)
			            bSet = true;

                    if (m_DeviceInfo.bMFPColor == false)
			            bSet = true;
			        break;
			    case K_DETAIL_SETTING.COLOR_MODE:       // カラーモード
			        if (m_PropSettings.nColorMode.Length == 1)
			            bSet = true;
			        break;
			    case K_DETAIL_SETTING.PRINT_MODE:       // 印刷モード
			        if (m_PropSettings.nPrnMode.Length == 1)
			            bSet = true;
			        break;
			}
			return bSet;
		}

		/// <summary>
		/// Only IMAGEQUALITY has a rule; cPrnDrv is not used and the check is forwarded.
		/// </summary>
		public bool HideButton(K_TAB tab, _SC_PRN_DRIVER cPrnDrv)
		{
			bool bSet = false;
			switch (tab) {
				case K_TAB.IMAGEQUALITY:
					bSet = HideButton(tab);
					break;
			}

			return bSet;
		}

		/// <summary>
		/// The image-quality tab hides only when print mode and image type both have a single
		/// entry. With the lists SetUIValue builds, print mode has three entries, so the tab stays
		/// shown.
		/// </summary>
		public bool HideButton(K_TAB tab)
		{
			bool bSet = false;
			switch (tab) {
				case K_TAB.IMAGEQUALITY:
					if ((m_PropSettings.nPrnMode.Length == 1) &&
					(m_PropSettings.nImageType.Length) == 1) {
						bSet = true;
					}
					break;
			}
			return bSet;
		}

		//-------------------------------------------------------------------
		// 概要：	可能ロジック
		// 備考：	
		//-------------------------------------------------------------------
		public bool PossibleCheck(K_DETAIL_SETTING setting, int nFunc, _SC_PRN_DRIVER cPrnDrv)
		{
			// nFunc is the candidate value, cast to the enum that matches setting. A listed
			// setting whose candidate hits no inner case stays allowed. Settings in the no-rule
			// group near the end return true, and any setting without a case returns false through
			// default.
			bool bSet = true;
			PV_PAPER papersize;
			switch (setting) {
				case K_DETAIL_SETTING.N_UP:         // 面付け
					// Two, four and six pages per sheet are refused under xy zoom or any booklet
					// style; other N-up values pass.
					switch ((PV_NUP)nFunc) {
						case PV_NUP.nup_2:
						case PV_NUP.nup_4:
						case PV_NUP.nup_6:
							if (cPrnDrv.Zoom.nFTP == PV_FTP.ftp_xyzoom ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.ZOOM:     // ズーム
					// Fit-to-page is refused for booklets. Xy zoom is refused when N-up is not 1,
					// for booklets, or for custom paper (tested on the selected size, not the zoom
					// size).
					switch ((PV_FTP)nFunc) {
						case PV_FTP.ftp_ftp:
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g) {
								bSet = false;
							}
							break;
						case PV_FTP.ftp_xyzoom:
							if (cPrnDrv.Nup.nNup != PV_NUP.nup_1 ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
							cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g ||
							// ユーザー定義サイズ指定の場合	
							cPrnDrv.Paper.nPaperSize == PV_PAPER.paper_custom) {		// xy倍率指定禁止
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.DOCUMENT_STYLE:       // 印刷様式
					// Uses the effective paper size, as in HideButton.
					papersize = cPrnDrv.Paper.nPaperSize;
					if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_ftp) {
						papersize = cPrnDrv.Zoom.nZoomPaper;
					}
					switch ((PV_DUPLEX)nFunc) {
						case PV_DUPLEX.duplex_1sided:
							// One-sided is refused only for invoice or A5 paper with two-point
							// stapling.
							if (papersize == PV_PAPER.paper_invoice ||
							    papersize == PV_PAPER.paper_a5) {
								if (cPrnDrv.nStaple == PV_STAPLE.staple_2) {
									bSet = false;
								}
							}
                            break;
						case PV_DUPLEX.duplex_2sided_b:
						case PV_DUPLEX.duplex_2sided_t:
							// ハガキ選択禁止
							if (papersize == PV_PAPER.paper_jpn_post)
								bSet = false;
							switch(cPrnDrv.Paper.nPaperType) {
								case PV_PTYPE.ptype_labels:           // ラベル紙
								case PV_PTYPE.ptype_jp_postcard:      // はがき
								case PV_PTYPE.ptype_thin_paper:       // 薄紙
									bSet = false;
									break;
							}
							if (papersize == PV_PAPER.paper_invoice ||
							    papersize == PV_PAPER.paper_a5) {
								if (cPrnDrv.nStaple == PV_STAPLE.staple_2) {
									bSet = false;
								}
							}
                            break;
						// Only the plain booklet styles have rules; the _g styles reach no case
						// and stay allowed.
						case PV_DUPLEX.duplex_pamph_tiled:
						case PV_DUPLEX.duplex_pamph_2up:
							// Booklet styles need normal zoom, 1-up, no single staple and no
							// punch. Only then are the paper size and type limits checked.
							if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_not ||
								cPrnDrv.Nup.nNup != PV_NUP.nup_1 ||
								cPrnDrv.nStaple == PV_STAPLE.staple_1 ||
								cPrnDrv.nStaple == PV_STAPLE.staple_1_angle ||
								cPrnDrv.Punch.bPunch) {
								bSet = false;
							} else {
								// The first stage tests the selected paper size field directly,
								// not the effective size.
								switch (cPrnDrv.Paper.nPaperSize) {
									case PV_PAPER.paper_legal:
									case PV_PAPER.paper_exective:
									case PV_PAPER.paper_foolscap:
									case PV_PAPER.paper_jpn_post:
									case PV_PAPER.paper_custom:
										bSet = false;
										break;
								}
								switch (cPrnDrv.Paper.nPaperType) {
									case PV_PTYPE.ptype_labels:           // ラベル紙
									case PV_PTYPE.ptype_jp_postcard:      // はがき
									case PV_PTYPE.ptype_thin_paper:       // 薄紙
										bSet = false;
										break;
								}
							}
							// The second stage runs only if the first passed. Tiled refuses
							// ledger, A3 and B4, while 2up refuses invoice, A5 and B5 and lets B4
							// through. For example, A3 gives false for tiled but true for 2up.
							if (bSet) {
								if ((int)PV_DUPLEX.duplex_pamph_tiled == nFunc) {
									switch (cPrnDrv.Paper.nPaperSize) {
										case PV_PAPER.paper_ledger  :
										case PV_PAPER.paper_a3      :
										case PV_PAPER.paper_b4      :
											bSet = false;
											break;
									}
								}
							else if ((int)PV_DUPLEX.duplex_pamph_2up == nFunc) {
									switch (cPrnDrv.Paper.nPaperSize) {
										case PV_PAPER.paper_b4      :
											break;
										case PV_PAPER.paper_invoice :
										case PV_PAPER.paper_a5      :
										case PV_PAPER.paper_b5      :
											bSet = false;
											break;
									}
								}
							}
                            break;
					}
					break;
				case K_DETAIL_SETTING.COLOR_MODE:       // カラーモード
					// Mono is allowed only while the image type is standard; other color modes
					// pass.
					switch ((PV_COLMODE)nFunc) {
                        case PV_COLMODE.colmode_mono:
							if (cPrnDrv.nImageType != PV_DOCTYPE.doctype_std) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.PAPER_SIZE:       // 用紙サイズ
					// A4 and letter are always allowed.
					switch ((PV_PAPER)nFunc) {
						case PV_PAPER.paper_a4:     // A4
						case PV_PAPER.paper_letter:     // レター
                            break;
						case PV_PAPER.paper_ledger:     // ELG（XPSに無いから使用しない)
						case PV_PAPER.paper_a3:         // A3
							// Ledger, A3 and B4 are refused only with the tiled booklet style.
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled) {
								bSet = false;
							}
                            break;
						case PV_PAPER.paper_b4:         // B4
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled) {
								bSet = false;
							}
                            break;
						case PV_PAPER.paper_invoice:		// 出納帳(インヴォイス)
						case PV_PAPER.paper_a5:				// A5
                            // Invoice and A5 are refused for the 2up booklet, the listed large
                            // trays, or punch. Otherwise they are refused for one-point stapling,
                            // or for two-point stapling unless the style is tiled, since && binds
                            // tighter than ||. For example, A5 with staple_2 and tiled is allowed.
                            if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
							    cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray5 ||	// トレイ5
							    cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct1_5 ||	// ２段搭載　LCT1 トレイ5（４ｋトレイ）　
							    cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct1_6 ||	// ２段搭載　LCT1 トレイ6（４ｋトレイ）
							    cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct2_7 ||	// ２段搭載　LCT2 トレイ7（４ｋトレイ）
							    cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct2_8 ||	// ２段搭載　LCT2 トレイ8（４ｋトレイ）
							    cPrnDrv.Punch.bPunch) {
								bSet = false;
							}
							else if (cPrnDrv.nStaple == PV_STAPLE.staple_1 ||
										cPrnDrv.nStaple == PV_STAPLE.staple_1_angle ||
										cPrnDrv.nStaple == PV_STAPLE.staple_2 &&
											cPrnDrv.nDocStyle != PV_DUPLEX.duplex_pamph_tiled) {
								bSet = false;
							}
							break;
						case PV_PAPER.paper_b5:         // B5
                            // B5 is refused only with the 2up booklet style.
                            if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up){
								bSet = false;
							}
							break;
						case PV_PAPER.paper_legal:          // リーガル
						case PV_PAPER.paper_foolscap:       // フルスキャップ
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up){
								bSet = false;
							}
							break;
						case PV_PAPER.paper_exective:       // エクゼクティブ
							// Executive needs a plain one- or two-sided style and any tray but
							// tray 5.
							if ((cPrnDrv.nDocStyle !=  PV_DUPLEX.duplex_1sided &&
								 cPrnDrv.nDocStyle !=  PV_DUPLEX.duplex_2sided_b &&
								 cPrnDrv.nDocStyle !=  PV_DUPLEX.duplex_2sided_t) ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray5) {
								bSet = false;
							}
							break;
						case PV_PAPER.paper_jpn_post:       // パソコンハガキ
							// Postcard size needs one-sided printing, a tray outside the listed
							// ones, no stapling and no punch.
							if (cPrnDrv.nDocStyle != PV_DUPLEX.duplex_1sided ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray1 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray2 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray3 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray4 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray5 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct1_6 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_2tray_a3lct2_8 ||
								cPrnDrv.nStaple != PV_STAPLE.staple_none ||
								cPrnDrv.Punch.bPunch) {
								bSet = false;
							}
							break;
						case PV_PAPER.paper_custom:         // ユーザー指定サイズ
							// Custom size needs a plain one- or two-sided style, a tray other than
							// 3 or 5, no stapling, no punch and no xy zoom.
							if ((cPrnDrv.nDocStyle != PV_DUPLEX.duplex_1sided &&
								cPrnDrv.nDocStyle != PV_DUPLEX.duplex_2sided_b &&
								cPrnDrv.nDocStyle != PV_DUPLEX.duplex_2sided_t) ||
								(cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray3 ||
								cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_tray5) ||
								(cPrnDrv.nStaple != PV_STAPLE.staple_none) ||
								(cPrnDrv.Punch.bPunch ||
								cPrnDrv.Zoom.nFTP == PV_FTP.ftp_xyzoom)) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.PAPER_SELECTION:       // 用紙選択
					// Paper selection uses exactly the paper-source rules for the same value.
					return PossibleCheck(K_DETAIL_SETTING.PAPER_SOURCE, nFunc, cPrnDrv);
				case K_DETAIL_SETTING.PAPER_SOURCE:       // 給紙トレイ
					// Tray rules compare against the effective paper size.
					papersize = cPrnDrv.Paper.nPaperSize;
					if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_ftp) {
						papersize = cPrnDrv.Zoom.nZoomPaper;
					}
					switch ((PV_PSRC)nFunc) {
						// LCT2 trays 5 and 6 have no limits.
						case PV_PSRC.psrc_2tray_a3lct2_5:   // ２段搭装　ＬＣＴ２　トレイ５（４Ｋトレイ）
						case PV_PSRC.psrc_2tray_a3lct2_6:   // ２段搭裂　ＬＣＴ２　トレイ６（４Ｋトレイ）
							break;
						case PV_PSRC.psrc_tray1:		// トレイ1
						case PV_PSRC.psrc_tray2:		// トレイ2
							if (papersize == PV_PAPER.paper_jpn_post) {
								bSet = false;
							}
							break;
						case PV_PSRC.psrc_tray3:		// トレイ3
							if (papersize == PV_PAPER.paper_jpn_post ||
								papersize == PV_PAPER.paper_custom) {
								bSet = false;
							}
							break;
						case PV_PSRC.psrc_tray4:		// トレイ4
							if (papersize == PV_PAPER.paper_jpn_post) {
								bSet = false;
							}
							break;
						case PV_PSRC.psrc_tray5:		// トレイ5（4kトレイ）
							// Tray 5 refuses invoice, executive, A5, postcard and custom sizes.
							switch (papersize) {
								case PV_PAPER.paper_invoice:
								case PV_PAPER.paper_exective:
								case PV_PAPER.paper_a5:
								case PV_PAPER.paper_jpn_post:
								case PV_PAPER.paper_custom:
									bSet = false;
									break;
							}
							break;
						case PV_PSRC.psrc_2tray_a3lct1_5:		// トレイ5（4kトレイ2段搭装LCT1）
						case PV_PSRC.psrc_2tray_a3lct2_7:		// トレイ7（4kトレイ2段搭装LCT2）
							// LCT1 tray 5 and LCT2 tray 7 refuse only invoice and A5; trays 6 and
							// 8 below also refuse postcard.
							switch (papersize) {
								case PV_PAPER.paper_invoice:
								case PV_PAPER.paper_a5:
									bSet = false;
									break;
							}
							break;
						case PV_PSRC.psrc_2tray_a3lct1_6:  // ２段搭装　ＬＣＴ１　トレイ６（４Ｋトレイ)
						case PV_PSRC.psrc_2tray_a3lct2_8:  // ２段搭装　ＬＣＴ２　トレイ８（４Ｋトレイ)
							switch (papersize) {
								case PV_PAPER.paper_invoice:
								case PV_PAPER.paper_a5:
								case PV_PAPER.paper_jpn_post:
									bSet = false;
									break;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.PAPER_TYPE:       // 用紙種類
					papersize = cPrnDrv.Paper.nPaperSize;
					if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_ftp) {
						papersize = cPrnDrv.Zoom.nZoomPaper;
					}
					switch ((PV_PTYPE)nFunc) {
						case PV_PTYPE.ptype_tabpaper:		    // 特殊紙（タブ紙）？
							break;
						// "Ignore" is allowed only with auto or bypass paper source.
						case PV_PTYPE.ptype_ignore:			// 一部設定を無視
							if (cPrnDrv.Paper.nPaperSrc != PV_PSRC.psrc_auto &&
							    cPrnDrv.Paper.nPaperSrc != PV_PSRC.psrc_bypass) {
								bSet = false;
							}
							break;
						case PV_PTYPE.ptype_labels:			// ラベル紙
						case PV_PTYPE.ptype_thin_paper:		// 薄紙
							// Labels and thin paper need one-sided printing.
							if (cPrnDrv.nDocStyle != PV_DUPLEX.duplex_1sided) {
								bSet = false;
							}
							break;
						case PV_PTYPE.ptype_jp_postcard:		// はがき用紙
							// The postcard type needs one-sided printing and an effective size of
							// postcard; the first failing test decides.
							if (cPrnDrv.nDocStyle != PV_DUPLEX.duplex_1sided) {
								bSet = false;
							} else if (papersize != PV_PAPER.paper_jpn_post) {
								bSet = false;
							}
                            break;
					}
					break;
                case K_DETAIL_SETTING.OUTPUT:		// 排紙方法
					// Auto and finisher top tray always pass. Side and stacker trays refuse any
					// stapling or punch, while finisher mid tray refuses stapling only.
					switch ((PV_OUTTRAY)nFunc) {
						case PV_OUTTRAY.outtray_auto:					// 自動選択
						case PV_OUTTRAY.outtray_fin3_top:                // フィニッシャートレイ３（最上部）排紙
							break;
						case PV_OUTTRAY.outtray_center:				// センター排紙
						case PV_OUTTRAY.outtray_left:				// 左排紙
						case PV_OUTTRAY.outtray_stcker1_top:			// ステイカート１最上段排紙
						case PV_OUTTRAY.outtray_stcker1_offset:		// ステイカート１オフセット
						case PV_OUTTRAY.outtray_stcker2_top:			// ステイカート２最上段排紙
						case PV_OUTTRAY.outtray_stcker2_offset:		// ステイカート２オフセット
							if (cPrnDrv.nStaple != PV_STAPLE.staple_none ||
								cPrnDrv.Punch.bPunch) {
								bSet = false;
							}
							break;
						case PV_OUTTRAY.outtray_fin3_mid:			// フィニッシャートレイ３（中２段目）排紙
							if (cPrnDrv.nStaple != PV_STAPLE.staple_none) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.BINDING_EDGE:		// とじ方向
					// Binding edge must agree with the duplex direction: left or right is refused
					// for short-edge duplex, and top for long-edge duplex. Other styles accept any
					// edge.
					switch ((PV_BINEDGE)nFunc) {
						case PV_BINEDGE.binedge_left:				// 左
						case PV_BINEDGE.binedge_right:				// 右
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_2sided_t) {
								bSet = false;
							}
							break;
						case PV_BINEDGE.binedge_top:					// 上
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_2sided_b) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.STAPLE:			// ステープル（ファイル綴じ）
					papersize = cPrnDrv.Paper.nPaperSize;
					if (cPrnDrv.Zoom.nFTP != PV_FTP.ftp_ftp) {
						papersize = cPrnDrv.Zoom.nZoomPaper;
					}
					// Staple rules compare against the effective paper size.
					switch ((PV_STAPLE)nFunc) {
						case PV_STAPLE.staple_1:                    // １ヶ所綴0
						case PV_STAPLE.staple_1_angle:				// 上１ヶ所綴じ
							// One-point stapling is refused, in order, for any booklet style, then
							// for custom, A5, invoice or postcard size, then for side, stacker or
							// finisher mid output.
							if (cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g ||
								cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g) {
								bSet = false;
							} else if (papersize == PV_PAPER.paper_custom ||	// ユーザー定義サイズ
								papersize == PV_PAPER.paper_a5 ||				// A5
										papersize == PV_PAPER.paper_invoice ||		// 出納帳(インヴォイス)
										papersize == PV_PAPER.paper_jpn_post) {		// パソコンハガキ
								bSet = false;
							} else {
								if (cPrnDrv.nOutput == PV_OUTTRAY.outtray_center ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_left ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_fin3_mid ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_top ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_offset ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_top ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_offset) {
									bSet = false;
								}
							}
							break;
						case PV_STAPLE.staple_2:        // ２ヶ所綴じ
							// Two-point stapling is refused for custom or postcard size and for
							// the same outputs. Invoice and A5 are allowed only with the tiled
							// booklet style.
							if (papersize == PV_PAPER.paper_custom ||
								papersize == PV_PAPER.paper_jpn_post) {
								bSet = false;
							} else if (cPrnDrv.nOutput == PV_OUTTRAY.outtray_center ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_left ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_fin3_mid ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_top ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker1_offset ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_top ||
									cPrnDrv.nOutput == PV_OUTTRAY.outtray_stcker2_offset) {
								bSet = false;
							} else if (papersize == PV_PAPER.paper_a5 ||
										papersize == PV_PAPER.paper_invoice) {
								if (cPrnDrv.nDocStyle != PV_DUPLEX.duplex_pamph_tiled) {
									bSet = false;
								}
							}
							break;
					}
					break;
				case K_DETAIL_SETTING.IMAGE_TYPE:       // 画質調整
					// Graph and photo image types need a color mode other than mono.
					switch ((PV_DOCTYPE)nFunc) {
						case PV_DOCTYPE.doctype_grp:		// グラフ
						case PV_DOCTYPE.doctype_photo:      // フォト
							if (cPrnDrv.nColorMode == PV_COLMODE.colmode_mono) {
								bSet = false;
							}
							break;
					}
					break;
				// These settings have no value limits, so every candidate is allowed.
				case K_DETAIL_SETTING.COPIES:
				case K_DETAIL_SETTING.ORIENTATION:
				case K_DETAIL_SETTING.MARGIN_SHIFT:
				case K_DETAIL_SETTING.PUNCH:
				case K_DETAIL_SETTING.RETENTION:
				case K_DETAIL_SETTING.PRINT_MODE:
					break;
				default:
					// Settings without any case are reported as not allowed.
					return false;
			}
			return bSet;
		}

		/// <summary>
		/// Checks whether a sub-option is available rather than a specific value; nFunc is not
		/// read. Unknown sub-settings return false.
		/// </summary>
		public bool PossibleCheck(K_DETAIL_SETTING_SUB setting, int nFunc, _SC_PRN_DRIVER cPrnDrv)
		{
			bool bSet = true;
			switch (setting) {
				case K_DETAIL_SETTING_SUB.N_UP_BORDER:    // 面付け罫線
					// A border only applies when more than one page is placed per sheet.
					if (cPrnDrv.Nup.nNup == PV_NUP.nup_1) {
						bSet = false;
					}
					break;
				case K_DETAIL_SETTING_SUB.N_UP_ORDER:    // 面付け順序
					// Page order is refused for 1-up and for 2-up in landscape; 4-up and above
					// pass.
					switch (cPrnDrv.Nup.nNup) {
						case PV_NUP.nup_1:
							bSet = false;
							break;
						case PV_NUP.nup_2:
							if (cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_land) {
								bSet = false;
							}
							break;
					}
					break;
				case K_DETAIL_SETTING_SUB.COLLATE:    // ページ単位
					// Collate is refused for a single copy, any booklet style, or any stapling.
					if (cPrnDrv.Copies.nCopies == 1 ||
					cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled ||
					cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up ||
					cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_tiled_g ||
					cPrnDrv.nDocStyle == PV_DUPLEX.duplex_pamph_2up_g ||
					cPrnDrv.nStaple != PV_STAPLE.staple_none) {
						bSet = false;
					}
					break;
				default:
					return false;
			}
			return bSet;
		}

		//-------------------------------------------------------------------
		// 概要：	項目連動ロジック
		// 備考：	
		//-------------------------------------------------------------------
		public void UpdateCombination(K_DETAIL_SETTING setting, ref _SC_PRN_DRIVER cPrnDrv, SettingsField _SettingsField)
		{
			// Applies follow-on changes after setting has changed, writing into the caller's
			// driver struct through ref.
			switch (setting) {
				case K_DETAIL_SETTING.PUNCH:                // パンチ
					// Turning punch on forces collate on; turning it off leaves collate unchanged.
					if (cPrnDrv.Punch.bPunch) {
						cPrnDrv.Copies.bCollate = true;
                    }
					break;
				case K_DETAIL_SETTING.PAPER_SIZE:           // 用紙サイズ
					// The postcard paper type is reset to auto once the size is no longer
					// postcard.
					if (cPrnDrv.Paper.nPaperType == PV_PTYPE.ptype_jp_postcard &&
						cPrnDrv.Paper.nPaperSize != PV_PAPER.paper_jpn_post) {
						cPrnDrv.Paper.nPaperType = PV_PTYPE.ptype_auto;
					}
                    break;
				case K_DETAIL_SETTING.DOCUMENT_STYLE:           // 印刷様式
                    // The edge is saved first so a change can be detected after the switch.
                    PV_BINEDGE edge = cPrnDrv.nBindingEdge;
					switch (cPrnDrv.nDocStyle) {
						// Long-edge duplex moves a top edge to left, short-edge duplex forces top,
						// and one-sided leaves the edge unchanged.
						case PV_DUPLEX.duplex_2sided_b:         // 両面（長辺とじ）
							if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_top) {
								cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_left;
							}
							break;
						case PV_DUPLEX.duplex_2sided_t:         // 両面（短辺とじ）
							if (cPrnDrv.nBindingEdge != PV_BINEDGE.binedge_top) {
								cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_top;
							}
							break;
						case PV_DUPLEX.duplex_1sided:           // 片面
							break;
						default:
							// Other styles follow orientation: portrait with top becomes left, and
							// non-portrait with left or right becomes top. For example, a booklet
							// in landscape bound left becomes top.
							if (cPrnDrv.nBindingEdge == PV_BINEDGE.binedge_top &&
							cPrnDrv.ImgOrient.nImgOrient == PV_ORIENT.ori_port) {
								cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_left;
							} else if (cPrnDrv.nBindingEdge != PV_BINEDGE.binedge_top &&
							cPrnDrv.ImgOrient.nImgOrient != PV_ORIENT.ori_port) {
								cPrnDrv.nBindingEdge = PV_BINEDGE.binedge_top;
							}
							break;
					}
					// The binding-edge button text is refreshed only when the edge actually
					// changed.
					if (edge != cPrnDrv.nBindingEdge) {
						_SettingsField.UpdateButtonString(K_DETAIL_SETTING.BINDING_EDGE, cPrnDrv);
					}
					break;
			}
		}
		#endregion
		
		/// <summary>
		/// Stores the device info and rebuilds the value lists and defaults. A color device gets
		/// three color modes (default auto) and three image types, while a mono device gets one of
		/// each, which makes those buttons hide.
		/// </summary>
		public void SetUIValue(XPS_SCDM_DEVICEINFO deviceinfo)
		{
			m_DeviceInfo = deviceinfo;
			if (deviceinfo.bMFPColor) {
				m_PropSettings.nColorMode = new PV_COLMODE[3] { PV_COLMODE.colmode_auto, PV_COLMODE.colmode_color, PV_COLMODE.colmode_mono };
				m_PropSettings.cDefault.nColorMode = PV_COLMODE.colmode_auto;
				m_PropSettings.nImageType = new PV_DOCTYPE[3] { PV_DOCTYPE.doctype_std, PV_DOCTYPE.doctype_grp, PV_DOCTYPE.doctype_photo };
				
			} else {
				m_PropSettings.nColorMode = new PV_COLMODE[1] { PV_COLMODE.colmode_mono };
				m_PropSettings.cDefault.nColorMode = PV_COLMODE.colmode_mono;
				m_PropSettings.nImageType = new PV_DOCTYPE[1] { PV_DOCTYPE.doctype_std };
			}
            // The default image type is standard for both device kinds.
            m_PropSettings.cDefault.nImageType = PV_DOCTYPE.doctype_std;

			// The list always has three entries, so print mode is never hidden for being the only
			// choice.
			m_PropSettings.nPrnMode = new PV_PRNMODE[3] { PV_PRNMODE.prnmode_std, PV_PRNMODE.prnmode_high, PV_PRNMODE.prnmode_fine };
			m_PropSettings.cDefault.nPrnMode = PV_PRNMODE.prnmode_high;

			//--- 排紙方法
			StringBuilder strBuf = new StringBuilder(1024);
			string strOutput;
            // The fallback list for a series ID of -1. strOutputDefault is used instead as the
            // default when the profile has no entry.
            strOutput = "0,1,5,6,19,26,20,22,23,24,25,31,32,33,34";
            string strOutputDefault = "0,1,5,6,19,26,20,31,32,33,34";

			// A series ID of -1 skips the profile read and keeps the built-in list.
			if (deviceinfo.nSeriesID == -1)
			    strOutput = "0,1,5,6,19,26,20,22,23,24,25,31,32,33,34";
			else {
                // Reads section named by the series ID, key "ui_output_" plus the output-tray
                // value, from ux.dat under the utility's path and project name. strOutputDefault
                // is the fallback. For example, series 3 and tray 2 give section "3" and key
                // "ui_output_2".
                m_cUtl.utlGetPrivateProfileString(deviceinfo.nSeriesID.ToString(), "ui_output_"+deviceinfo.nOutputTray.ToString(), strOutputDefault, strBuf, (uint)strBuf.Capacity, m_cUtl.m_strPath + m_cUtl.m_strProjectName + "ux.dat");
				strOutput = strBuf.ToString();
			}

			// Each comma-separated item is converted with Convert.ToInt16 and cast to PV_OUTTRAY,
			// so every item must be an integer string; Convert.ToInt16 throws on anything else.
			// The list length follows the item count.
			string[] astrOutput = strOutput.Split(',');
			m_PropSettings.nOutput = new PV_OUTTRAY[astrOutput.Length];
			for (int i = 0; i < astrOutput.Length; i++) {
				m_PropSettings.nOutput[i] = (PV_OUTTRAY)Convert.ToInt16(astrOutput[i]);
			}
			m_PropSettings.cDefault.nOutput = PV_OUTTRAY.outtray_auto;

			//--- 給紙トレイ
			m_PropSettings.nPSrc = new PV_PSRC[11] { 
				PV_PSRC.psrc_auto,				// 自動選択
				PV_PSRC.psrc_bypass,			// 手差し
				PV_PSRC.psrc_tray1,				// トレイ1
				PV_PSRC.psrc_tray2,				// トレイ2
				PV_PSRC.psrc_tray3,				// トレイ3
				PV_PSRC.psrc_tray4,				// トレイ4
				PV_PSRC.psrc_2tray_a3lct1_5,			// ２段搭装　ＬＣＴ１　トレイ５（４Ｋトレイ）　
				PV_PSRC.psrc_2tray_a3lct1_6,			// ２段搭装　ＬＣＴ１　トレイ６（４Ｋトレイ）
				PV_PSRC.psrc_2tray_a3lct2_7,			// ２段搭装　ＬＣＴ２　トレイ７（４Ｋトレイ）
				PV_PSRC.psrc_2tray_a3lct2_8,			// ２段搭装　ＬＣＴ２　トレイ８（４Ｋトレイ）
				PV_PSRC.psrc_tray5               // トレイ５（4kトレイ）
			};
			// The paper-source list above is fixed at eleven entries whatever the device reports,
			// with auto as the default.
			m_PropSettings.cDefault.nPSrc = PV_PSRC.psrc_auto;

			// --- 用紙種類
			m_PropSettings.nPtype = new PV_PTYPE[15] { 
				PV_PTYPE.ptype_auto,			// 自動選択
				PV_PTYPE.ptype_plain,			// 普通紙 
				PV_PTYPE.ptype_letter_head,		// レターヘッド
				PV_PTYPE.ptype_pre_printed,		// プリンター印刷済
				PV_PTYPE.ptype_pre_punched,		// プリンター穴あき
				PV_PTYPE.ptype_recycled,		// 再生紙
				PV_PTYPE.ptype_color,			// 色つき
				PV_PTYPE.ptype_labels,			// ラベル紙
				PV_PTYPE.ptype_heavy_paper,		// 厚紙
				PV_PTYPE.ptype_heavy_paper2,	// 厚紙２
				PV_PTYPE.ptype_heavy_paper3,	// 厚紙３
				PV_PTYPE.ptype_heavy_paper4,	// 厚紙４
				PV_PTYPE.ptype_thin_paper,		// 薄紙（薄紙）
				PV_PTYPE.ptype_jp_postcard,		// はがき（はがき）
				PV_PTYPE.ptype_embossed			// エンボスレター
			};
			// The paper-type list above is fixed at fifteen entries, with auto as the default;
			// PossibleCheck later narrows which of them may be chosen.
			m_PropSettings.cDefault.nPtype = PV_PTYPE.ptype_auto;
		}
		#endregion
	}
}
