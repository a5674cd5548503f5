using System;
using System.Runtime.InteropServices;
using XPSUI;

namespace XPSUI
{
    // Supplemental Common DEVMODE (Private DEVMODE) (version 1)
    // SCDM_VERSION_1: Supported driver version
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct XPS_SCDM
    {
        /* Identifier */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public String szPrinterName;
        /// <summary>
        /// The layout and the fixed sizes must match the native private DEVMODE byte for byte; a
        /// change in size or order moves every later field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public String szDriverName;

        /* Printer configurations */
        public XPS_SCDM_DEVICEINFO DeviceInfo;

        /* Job attributes */
        public Int16 nNup;          // N-up 印刷枚数uVALUE
        /// <summary>
        /// Without another marshalling attribute, bool goes over as a four-byte Win32 BOOL, not one
        /// byte.
        /// </summary>
        public bool bBorder;        // 枠線印刷か否か
        public Int16 nOrder;        // N-up ページ配置順
        public Int16 nZoomFTP;
        public Int16 nZoomPaper;
        public Int16 nZoomParcent;
        public Int16 nOrientation;  // 印刷方向
        public bool bRot180;        // 180°回転
        public Int16 nDuplex;       // 両面
        public Int16 nCopies;       // 部数
        public bool bCollate;       // 部単位
        public Int16 nColor;        // 印刷モード
        public Int16 nPaperSize;    // 用紙サイズ
        public Int16 nCusUnits;     // カスタムサイズの単位
        public Int16 nCusLength;    // カスタムサイズの長さ
        public Int16 nCusWidth;     // カスタムサイズの幅

        public Int16 nPaperSource; // 給紙段
        public Int16 nPaperType;   // 用紙種類

        public Int16 nOutput;       // 排紙トレイ
        public Int16 nBindingEdge;  // とじる方向
        public Int16 nMargin;       // 綴じる人,モード
        public Int16 nMarginUnit;   // マージンN-Up単位
        public Int16 nStaple;       // ステープル
        public bool bPunch;         // パンチ
        public Int16 nPunchHole;      // パンチ穴

        public Int16 nPrnMode;        // 印刷モード
        public Int16 nImageType;      // 印刷タイプ

        public Int16 nRetention;      // 機密文書印刷モード

        public bool bPIN;             // 暗証番号
        /// <summary>
        /// Nine characters holds eight digits and the terminating null; longer strings get cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public String szPIN;         // 暗証番号の値
        public Int16 nDocumentFiling;// 文書保存機能（サーバ）設定値

        public bool bLoginName;          // ログイン名設定
        /// <summary>
        /// 256 characters includes the terminator, so the name can hold at most 255.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public String szLoginName;      // ログイン名文字列
        public bool bLoginPassword;      // ログインパスワード設定
        /// <summary>
        /// 33 characters gives 32 for the password and one for the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public String szLoginPassword;  // ログインパスワード文字列
        public bool bAccountNum;         // アカウント（部門管理）
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
        public String szAccountNum;     // アカウント文字列

        public Int16 nWatermark;      // 透かし印刷種別
        /// <summary>
        /// The array must have exactly nine elements when marshalled, or marshalling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray,SizeConst=9)]
        public XPS_SCDM_WM[] Watermark;
    }

    // Printer configurations
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct XPS_SCDM_DEVICEINFO
    {
        // Model Name
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public String szModelName;

        // MFPCOLOR (Enable Full color printing)
        public bool bMFPColor;

        // Punch Hole device
        public bool bPunchHole;

        // Series ID
        public Int16 nSeriesID;

	    // max num of output tray(filled by the driver)
        public Int16 nOutputTray;
        /// <summary>
        /// Filled in by the driver, like the output tray count.
        /// </summary>
        public Int16 nInputTray;
    }

    // 透かし設定
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct XPS_SCDM_WM
    {
        /// <summary>
        /// Holds a Win32 COLORREF, laid out as 0x00BBGGRR.
        /// </summary>
        public UInt32 colorRef;  // 色
        public Int32 dwPosX;
        public Int32 dwPosY;
        public Int16 nSize;	 // 文字の大きさ

        public Int16 nAngle;         // 角度
        public bool bFirstPageOnly;  // 先頭のみフラグ
        /// <summary>
        /// The lf prefixed fields follow LOGFONT meaning, for example 400 for normal weight and 700
        /// for bold.
        /// </summary>
        public Int32 lfWeight;

        public Int16 lfItalic;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
        public String lfFaceName;

        /// <summary>
        /// 101 characters allows 100 characters of watermark text plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 101)]
        public String szMainWM;
    }

}
