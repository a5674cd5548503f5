/*
 * Paper source codes. Automatic selection sits alone at 7, and every other source fills one
 * unbroken block from 257 to 292. Code that walks the sources by number has to treat auto as a
 * separate case.
 */
namespace XPSUI 
{
    // 給紙段
    public enum PV_PSRC : int
    {
            /// <summary>
            /// 7 lies outside the 257-292 block, so a loop or range test over the tray block never
            /// reaches auto.
            /// </summary>
            psrc_auto           = 7,    //PVM_PSRC_AUTO
            /// <summary>
            /// From here to psrc_a4lcc_air, each code is exactly one greater than the previous one,
            /// with no gaps.
            /// </summary>
            psrc_tray1          = 257,
            psrc_tray2          = 258,
            psrc_tray3          = 259,
            psrc_tray4          = 260,
            psrc_bypass         = 261,
            psrc_bypass_m       = 262,  // CP9210のみ
            psrc_lct            = 263,  // 大容量給紙カセット LK-10
            psrc_tandem_lcf     = 264,  // タンデムLCF
            psrc_ext_lcf        = 265,
            psrc_bypass_s       = 266,
            psrc_bypass_l       = 267,
            psrc_psize_auto     = 268,
            psrc_ptype_auto     = 269,
            psrc_carbon_prn     = 270,  // DP-610 → 先頭用紙以外
            psrc_inserter       = 271,  // MUシュミレーション用ダミー声栓
            psrc_tray5          = 272,
            psrc_a3lcc          = 273,
            psrc_a4lcc          = 274,
            psrc_3tray_a3lcc_upper = 275,
            psrc_3tray_a3lcc_middle = 276,
            psrc_3tray_a3lcc_lower = 277, // A3
            psrc_3tray_a4lcc_upper = 278,
            psrc_3tray_a4lcc_middle = 279,
            psrc_3tray_a4lcc_lower = 280,  // LetterA4
            psrc_bypass_500     = 281,  // 500枚マルチバイパス
            psrc_bypass_100     = 282,  // 100枚マルチバイパス
            psrc_inserter_lower = 283,  // インサーターの下段トレイ

            /* In case of 2 component machines */
            psrc_2tray_a3lct1_5 = 284,
            psrc_2tray_a3lct1_6 = 285,
            psrc_2tray_a3lct2_5 = 286,
            psrc_2tray_a3lct2_6 = 287,
            psrc_2tray_a3lct2_7 = 288,
            psrc_2tray_a3lct2_8 = 289,

            psrc_bypass_lct     = 290,  // マルチ手差し＋オプション給紙装置 → 内蔵給紙
            psrc_bypass_body    = 291,  // マルチ手差し＋オプション給紙装置 → 給紙ユニット

            psrc_a4lcc_air      = 292,
            /// <summary>
            /// Sentinel one past the last source code, psrc_a4lcc_air 292.
            /// </summary>
            psrc_max            = 293

    }
}
