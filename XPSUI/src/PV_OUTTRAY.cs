namespace XPSUI 
{
    // 排紙先トレイ
    public enum PV_OUTTRAY : int
    {
            /// <summary>
            /// Auto and none share zero, so converting zero back to a name may give either one.
            /// </summary>
            outtray_auto        = 0,    // outtray_noneと同じ
            outtray_none        = 0,
            outtray_center      = 1,    // 本体真ん中
            outtray_upper       = 2,
            outtray_fin_top     = 3,
            outtray_finisher    = 4,
            outtray_left        = 5,
            outtray_offset      = 6,    // ソート＆スタック
            outtray_saddle      = 7,    // 中折製本
            /// <summary>
            /// Top and stacker share eight, and both mean bin zero of the multi-bin unit.
            /// </summary>
            outtray_mb_top      = 8,
            outtray_mb_stacker  = 8,    // マルチビンマシン ビン0
            outtray_mb_1        = 9,    // マルチビンマシン ビン1
            outtray_mb_2        = 10,
            outtray_mb_3        = 11,
            outtray_mb_4        = 12,
            outtray_mb_5        = 13,
            outtray_mb_6        = 14,
            outtray_mb_7        = 15,
            outtray_fin_low     = 16,   // フィニッシャ下段
            // for IMC 5500
            outtray_offset_low  = 17,   // 3rd tray
            outtray_saddle_unit = 18,   // saddle_unit
            // for IMC 6500
            outtray_fin2_top    = 19,   // Finisher2 上段
            outtray_fin2_low    = 20,	// Finisher2 下段 
            outtray_fin2_mid    = 21,	// Finisher2 中段
            // for IMC3500
            outtray_ssf_top     = 22,   //ステープル仕上げスタッカー　上段
            outtray_ssf_low     = 23,   //ステープル仕上げスタッカー　下段
                                        // for IMC2500
            outtray_fin3_top    = 24,   // Finisher3 上段
            outtray_fin3_low    = 25,	// Finisher3 下段 
            outtray_fin3_mid    = 26,	// Finisher3 中段
                                        //for IMC 650 「ステープラースタッカー」
            outtray_stcker1_top = 31,  // ステープラースタッカー
            outtray_stcker1_offset = 32,  // ステープラースタッカー ソート＆スタック
            outtray_stcker2_top = 33,  // 中折りステープラースタッカー
            outtray_stcker2_offset = 34,  // 中折りステープラースタッカー ソート＆スタック
            /// <summary>
            /// The maximum is a bound and end marker, not a tray; list arrays end with this kind of
            /// value.
            /// </summary>
            outtray_max         = 35,

    }

}
