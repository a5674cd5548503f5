/*
 * Each field is an Int32 array, one per UI setting. The arrays stay null until assigned, and the
 * struct does not fix their lengths.
 */
using System;

namespace XPSUI 
{
    public struct _SC_UI_VALUE_COMTEXT
    {
        public Int32[] nNup;  // N用紙当たりの印刷ページ数 コンボボックスのindexに連動している、多さ
        public Int32[] nOrient;
        public Int32[] nDocStyle;	  // 書類設定
        public Int32[] nCopies;	  // 部数
        public Int32[] nColorMode;
        public Int32[] nPaperSize;	  // 用紙サイズ
        public Int32[] nZoom;
        public Int32[] nPaperSelection; // 給紙段
        public Int32[] nOutput;	  // 排紙トレイ
        public Int32[] nBindingEdge; // とじる方向
        /// <summary>
        /// The margin shift has separate mm and inch arrays. Filling or changing one list does not
        /// update the other, so both need to be kept in step.
        /// </summary>
        public Int32[] nMarginShiftMM; // mmで左右の開き具合を設定する
        public Int32[] nMarginShiftInch; // inchで左右の開き具合を設定する
        public Int32[] nStaple;	  // ステープル
        public Int32[] nPunch;	      // パンチ穴開け
        public Int32[] nPunchHole;  // パンチ位置
        public Int32[] nPrnMode;	  // 印刷モード
        public Int32[] nImageType;	  // 印刷タイプ
        public Int32[] nRetention;  // 機密文書印刷
    }

}
