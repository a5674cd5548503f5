/*
 * Enumerations shared across the UI: tab identifiers, detail-setting identifiers passed to
 * UpdateButtonString, class identifiers for MainProp.GetClass, and the PV_ values stored in the
 * printer settings.
 */
namespace XPSUI
{
    public enum K_TAB
    {
        JOBHANDLING = 0,//jobhandling
        FINISHINGS,		//finishings
        HOME,			//home
        PAPER,			//paper
        IMAGEQUALITY,	//imagequality
        WATERMARKS,		//watermarks
        TAB_LAST
    };

	public enum K_DETAIL_SETTING
	{
		COPIES = 0,
		N_UP,
		DOCUMENT_STYLE,
		ORIENTATION,
		COLOR_MODE,
		WATERMARKS,
		ZOOM,
		PAPER_SIZE,
		PAPER_SELECTION,
		PAPER_SOURCE,
		PAPER_TYPE,
		IMAGE_TYPE,
		OUTPUT,
		BINDING_EDGE,
		MARGIN_SHIFT,
		STAPLE,
		PUNCH,
		RETENTION,
		USER_AUTHENTICATION,
		USER_NUMBER,
		PRINT_MODE,
		/// <summary>
		/// Because COPIES starts at 0 and the members are consecutive, SETTING_LAST is 21, the
		/// number of settings before it. SETTING_BLANK is fixed at 1000, outside that range.
		/// </summary>
		SETTING_LAST,
		SETTING_BLANK = 1000
	};

	public enum K_DETAIL_SETTING_SUB
	{
		N_UP_BORDER = 0,
		N_UP_ORDER,
		DOC_FILING,
		COLLATE,
		PUNCH_HOLE,
		SETTING_LAST,
		SETTING_BLANK = 1000
	};

	/// <summary>
	/// The argument to MainProp.GetClass; the caller casts the result to the matching type.
	/// </summary>
	public enum K_CLASS
	{
		CSettings = 0,
		CUtility,
		CKeyBord,
		MainProp
	};

	public enum K_BUTTON_COLOR
	{
		kTabON = 0,
		kTabOFF,
		kDetailTabON,
		kDetailTabOFF,
		kDetail,
	};

	/// <summary>
	/// Each value equals the number in its name, so nup_9 is 9 and the gaps (3, 5, 7 and so on)
	/// have no member.
	/// </summary>
	public enum PV_NUP
	{
		nup_1 = 1,
		nup_2 = 2,
		nup_4 = 4,
		nup_6 = 6,
		nup_8 = 8,
		nup_9 = 9,
		nup_16 = 16,
	};

	/// <summary>
	/// BindingEdge's visibility switch handles only the first three values; pamphlet values 3 to 6
	/// leave every edge button visible.
	/// </summary>
	public enum PV_DUPLEX
	{
		duplex_1sided = 0,
		duplex_2sided_b,
		duplex_2sided_t,
		duplex_pamph_tiled,
		duplex_pamph_2up,
		duplex_pamph_tiled_g,
		duplex_pamph_2up_g,
	};

	public enum PV_COLMODE
	{
		colmode_mono = 1,
		colmode_color = 2,
		colmode_auto = 3,
	};

	/// <summary>
	/// The order left, right, top matches m_pvBindingList in BindingEdge.
	/// </summary>
	public enum PV_BINEDGE
	{
		binedge_left = 0,
		binedge_right,
		binedge_top,
	};

	/// <summary>
	/// Document-media type, the values of the image type setting
	/// </summary>
	public enum PV_DOCTYPE
	{
		doctype_std = 0,
		doctype_grp,
		doctype_photo,
		doctype_draw,
		doctype_web,
		doctype_custom,
	};

	public enum PV_DOCFILE
	{
		docfile_quick = 1,
		docfile_custom = 2,
		docfile_main = 3,
	};

	public enum PV_FTP
	{
		ftp_not = 0,
		ftp_ftp,
		ftp_xyzoom,
	};
}
