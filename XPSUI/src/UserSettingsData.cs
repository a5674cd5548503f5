/*
 * Builds a list of label/value rows that summarises one printer settings snapshot, for display as
 * a two-column table. UserSettingsData's constructor gets CSettings and CUtility from MainProp and
 * adds rows in a fixed tab order. Each tab gets a heading row whose value is a single space, then
 * indented setting rows whose text comes from CUtility.GetSettingString, with a blank separator
 * row before every heading after the first. Some rows are added only when CSettings allows or does
 * not hide them, or when other fields of the snapshot call for them.
 */
using System.Collections.ObjectModel;

namespace XPSUI
{
	/// <summary>
	/// One summary row: Setting is the label column and Value is the text beside it. Heading and
	/// separator rows put a single space in any column that has no text.
	/// </summary>
	public class UserSettingsInfo
	{
		#region Fields
		private string _strSetting;
		private string _strValue;

		#endregion

		#region Properties
		public string Setting
		{
			get { return _strSetting; }
			set { _strSetting = value; }
		}

		public string Value
		{
			get { return _strValue; }
			set { _strValue = value; }
		}
		#endregion

		public UserSettingsInfo(string setting, string value)
		{
			_strSetting = setting;
			_strValue = value;
		}
	}

	/// <summary>
	/// Rows appear in the order of the Add calls, so moving a call moves its row in the list.
	/// </summary>
	public class UserSettingsData : System.Collections.ObjectModel.ObservableCollection<UserSettingsInfo>
	{
		/// <summary>
		/// The casts below throw if GetClass returns an object of another type.
		/// </summary>
		public UserSettingsData(_SC_PRN_DRIVER cPrnDrv, MainProp cMainProp)
		{
			CSettings cSettings = (CSettings)cMainProp.GetClass(K_CLASS.CSettings);
			CUtility cUtl = (CUtility)cMainProp.GetClass(K_CLASS.CUtility);

            /* Adds infomation of each category */
            /* Layout tab */
            this.Add(new UserSettingsInfo(cUtl.GetString("TAB_HOME"), " "));
			// The two leading spaces indent setting rows under their tab heading, which has no
			// indent.
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_NUP"), cUtl.GetSettingString(K_DETAIL_SETTING.N_UP, cPrnDrv)));
			// Sub-setting rows are added only when PossibleCheck, called with value 0, returns
			// true for this snapshot.
			if (cSettings.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_BORDER, 0, cPrnDrv))
			{
				this.Add(new UserSettingsInfo("  " + cUtl.GetString("BTN_NUP_BORDER"), cUtl.GetSettingString(K_DETAIL_SETTING_SUB.N_UP_BORDER, cPrnDrv)));
			}
			if (cSettings.PossibleCheck(K_DETAIL_SETTING_SUB.N_UP_ORDER, 0, cPrnDrv))
			{
				this.Add(new UserSettingsInfo("  " + cUtl.GetString("STR_NUP_ORDER"), cUtl.GetSettingString(K_DETAIL_SETTING_SUB.N_UP_ORDER, cPrnDrv)));
			}
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_ZOOM"), cUtl.GetSettingString(K_DETAIL_SETTING.ZOOM, cPrnDrv)));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_ORIENT"), cUtl.GetSettingString(K_DETAIL_SETTING.ORIENTATION, cPrnDrv)));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_DUPLEX"), cUtl.GetSettingString(K_DETAIL_SETTING.DOCUMENT_STYLE, cPrnDrv)));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_COPIES"), cUtl.GetSettingString(K_DETAIL_SETTING.COPIES, cPrnDrv)));
			// A row is left out whenever HideButton returns true for its setting.
			if (!cSettings.HideButton(K_DETAIL_SETTING.COLOR_MODE, cPrnDrv)) this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_COLOR_MODE"), cUtl.GetSettingString(K_DETAIL_SETTING.COLOR_MODE, cPrnDrv)));

            /* Paper Tab */
            this.Add(new UserSettingsInfo(" ", " "));
			this.Add(new UserSettingsInfo(cUtl.GetString("TAB_PAPER"), " "));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PAPER"), cUtl.GetSettingString(K_DETAIL_SETTING.PAPER_SIZE, cPrnDrv)));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PAPERSRC"), cUtl.GetSettingString(K_DETAIL_SETTING.PAPER_SOURCE, cPrnDrv)));
			if (cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_auto || cPrnDrv.Paper.nPaperSrc == PV_PSRC.psrc_bypass)
			{
				/* Paper Type is only when paper source is Auto or bypass */
				this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PAPERTYPE"), cUtl.GetSettingString(K_DETAIL_SETTING.PAPER_TYPE, cPrnDrv)));
			}
			if (!cSettings.HideButton(K_DETAIL_SETTING.OUTPUT, cPrnDrv)) this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_OUTPUT"), cUtl.GetSettingString(K_DETAIL_SETTING.OUTPUT, cPrnDrv)));


            /* Finishing tab */
            this.Add(new UserSettingsInfo(" ", " "));
			this.Add(new UserSettingsInfo(cUtl.GetString("TAB_FINISHING"), " "));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_BINEDGE"), cUtl.GetSettingString(K_DETAIL_SETTING.BINDING_EDGE, cPrnDrv)));
			if (!cSettings.HideButton(K_DETAIL_SETTING.MARGIN_SHIFT, cPrnDrv)) this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_MARGIN"), cUtl.GetSettingString(K_DETAIL_SETTING.MARGIN_SHIFT, cPrnDrv)));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_STAPLE"), cUtl.GetSettingString(K_DETAIL_SETTING.STAPLE, cPrnDrv)));
			// The punch row uses the same label either way. When the device reports bPunchHole,
			// its text comes from the PUNCH_HOLE sub-setting instead of the PUNCH setting.
			if (!cSettings.HideButton(K_DETAIL_SETTING.PUNCH, cPrnDrv))
			{
				if (cSettings.GetDeviceInfo().bPunchHole)
				{
					this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PUNCH"), cUtl.GetSettingString(K_DETAIL_SETTING_SUB.PUNCH_HOLE, cPrnDrv)));
				}
				else
				{
					this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PUNCH"), cUtl.GetSettingString(K_DETAIL_SETTING.PUNCH, cPrnDrv)));
				}
			}
			
			/* Image quality tab */
            this.Add(new UserSettingsInfo(" ", " "));
			this.Add(new UserSettingsInfo(cUtl.GetString("TAB_IMAGEQUALITY"), " "));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_PRN_MODE"), cUtl.GetSettingString(K_DETAIL_SETTING.PRINT_MODE, cPrnDrv)));
			if (!cSettings.HideButton(K_DETAIL_SETTING.IMAGE_TYPE, cPrnDrv)) this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_COL_OPT"), cUtl.GetSettingString(K_DETAIL_SETTING.IMAGE_TYPE, cPrnDrv)));
			
			/* Job handling tab */
            this.Add(new UserSettingsInfo(" ", " "));
			this.Add(new UserSettingsInfo(cUtl.GetString("TAB_JOBHANDLING"), " "));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("GRP_RETENTION"), cUtl.GetSettingString(K_DETAIL_SETTING.RETENTION, cPrnDrv)));
			// The document filing row is added only when retention is anything other than
			// retention_normal.
			if (cPrnDrv.Retention.nRetention != PV_RETENTION.retention_normal) this.Add(new UserSettingsInfo("  " + cUtl.GetString("STR_DOCFILE"), cUtl.GetSettingString(K_DETAIL_SETTING_SUB.DOC_FILING, cPrnDrv)));

            /* Watermark */
            this.Add(new UserSettingsInfo(" ", " "));
			this.Add(new UserSettingsInfo(cUtl.GetString("TAB_WM"), " "));
			this.Add(new UserSettingsInfo("  " + cUtl.GetString("WM_WM"), cUtl.GetSettingString(K_DETAIL_SETTING.WATERMARKS, cPrnDrv)));
 		}
	}
}
