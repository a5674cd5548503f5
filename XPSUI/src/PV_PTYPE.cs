/*
 * Paper type codes split into three runs: 0 for not set, 257-281 for types, and 306-315 for ten
 * custom entries. Ranges 1-256, 280 and 282-305 are unused.
 */
namespace XPSUI 
{
    // 用紙タイプ
    public enum PV_PTYPE : int
    {
            /// <summary>
            /// Zero is also the value a default-initialized PV_PTYPE holds, so a fresh _SC_PAPER or
            /// _SC_UI_MARGIN reads as not set.
            /// </summary>
            ptype_notset        = 0, 
            ptype_auto          = 257,
            ptype_plain         = 258,
            ptype_letter_head   = 259,
            ptype_pre_printed   = 260,
            ptype_pre_punched   = 261,
            ptype_recycled      = 262,
            ptype_color         = 263,
            ptype_labels        = 264,
            ptype_heavy_paper   = 265,
            ptype_heavy_paper2  = 266,
            ptype_transparency  = 267,
            ptype_envelope      = 268,
            ptype_jp_postcard   = 269,  // 日本用　PRESCRIBED PREPAID CARD 
            ptype_coated        = 270,
            ptype_photo         = 271,
            ptype_t_shirts      = 272,
            ptype_card_stock    = 273,
            ptype_ignore        = 274,
            ptype_tabpaper      = 275,
            ptype_thin_paper    = 276,
            ptype_plain2        = 277,
            ptype_heavy_paper3  = 278,
            ptype_heavy_paper4  = 279,
            /// <summary>
            /// 280 is skipped before this entry, so the type run is not contiguous.
            /// </summary>
            ptype_embossed      = 281,  // 地紋
            
            //簡易登録用紙
            ptype_custom1       = 306,
            ptype_custom2       = 307,
            ptype_custom3       = 308,
            ptype_custom4       = 309,
            ptype_custom5       = 310,
            ptype_custom6       = 311,
            ptype_custom7       = 312,
            ptype_custom8       = 313,
            ptype_custom9       = 314,
            ptype_custom10      = 315,
            /// <summary>
            /// Sentinel one past ptype_custom10 315.
            /// </summary>
            ptype_max           = 316
    }

}
