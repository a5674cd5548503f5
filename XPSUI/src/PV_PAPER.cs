/*
 * Paper size codes used by _SC_PAPER and _SC_ZOOM. The codes are sparse, running 1, 3, 5, 6 and so
 * on, so a value below paper_max is not necessarily a defined size. Range checks need to test
 * membership, not just compare against the sentinel.
 */
namespace XPSUI 
{
    // 用紙サイズ
    public enum PV_PAPER : int
    {
            paper_letter        = 1,
            paper_ledger        = 3, //Tabloid(ｲﾝﾁ)
            paper_legal         = 5,
            paper_invoice       = 6,
            paper_exective      = 7,
            paper_a3            = 8,
            paper_a4            = 9,
            paper_a5            = 11,
            paper_b4            = 12,
            paper_b5            = 13,
            paper_foolscap      = 14,
            paper_11x17         = 17,//17X11 T(ｲﾝﾁ)
            paper_com10         = 20,
            paper_dl            = 27,
            paper_c5            = 28,
            paper_iso_b5        = 34,// ISO B5(ｲﾝﾁ)
            paper_monarch       = 37, // MONARCH ENV (ｲﾝﾁ)
            paper_jpn_post      = 43, // 郵便番号付はがき(ｲﾝﾁ)
            paper_iso_b5_ex     = 65, // B5 (ISO) Extra(ｲﾝﾁ)
            paper_a2            = 66,
            paper_jpn_d_post    = 69, // 往復はがき(ｲﾝﾁ)
            paper_a6            = 70,
            paper_jpn_c3        = 73, // 長形3 号返信付封筒(ｲﾝﾁ)
            paper_jpn_c4        = 74, // 長形4号返信付封筒(ｲﾝﾁ)
            paper_a6_r          = 83,
            paper_b6            = 88,
            paper_b6_r          = 89,   // Invitation(ｲﾝﾁ)
            paper_jpn_y4        = 91, // 長形4号外封筒(ｲﾝﾁ)
            paper_16k           = 93,
            paper_32k           = 94,
            /// <summary>
            /// Marks a user-defined size. _SC_PAPER keeps the width, length and their PV_UNIT in
            /// separate fields next to this code.
            /// </summary>
            paper_custom        = 256,  // CUSTOM
            /// <summary>
            /// Rotated (_r) variants have their own codes from 260 upward rather than a rotation
            /// flag. For example, a4 is 9 and a4_r is 260, so no arithmetic links a size to its
            /// rotated form.
            /// </summary>
            paper_a4_r          = 260,
            paper_a5_r          = 261,
            paper_b5_r          = 262,
            paper_letter_r      = 263,
            paper_16k_r         = 264,
            paper_folio         = 280,
            paper_8k            = 281,
            paper_invoice_r     = 282,  // Invoice R
            paper_executive_r   = 283,  // Executive R
            paper_a3_wide       = 284,
            paper_jpn_y2        = 285,  // 長形2 号封筒
            paper_foolscap_r    = 286,
            paper_com10_r       = 287,
            paper_dl_r          = 288,
            paper_c5_r          = 289,
            paper_computer      = 290,  // 13 x 11(ｲﾝﾁ)
            paper_13inchlg      = 291,  // 13 x 8.5(ｲﾝﾁ)
            paper_85sq          = 292,  // 8.5 x 8.5(ｲﾝﾁ)
            paper_jpn_env_y2_r  = 293,  // 長形2 号封筒 R
            paper_8k_r          = 294,
            paper_12x18         = 295,  // ISO A3+(ｲﾝﾁ)
            paper_12x9          = 296,  // 12x9(ｲﾝﾁ)
            paper_13x19         = 297,  // 13x19(ｲﾝﾁ)
            paper_216x330       = 298,  // 8.5x13(ｲﾝﾁ)
            paper_sra3          = 299,
            paper_sra4          = 300,
            paper_kiku4         = 301,
            paper_kiku8         = 302,
            paper_a_4           = 303,
            paper_a_8           = 304,
            paper_mexican_legal = 305,
            paper_extra         = 306,
            paper_a4_wide       = 307,
            paper_halflegal     = 308,
            /// <summary>
            /// Sentinel one past the highest size code, paper_halflegal 308. A new size added after
            /// 308 must move this value up, or checks against paper_max would reject it.
            /// </summary>
            paper_max           = 309
    }

}
