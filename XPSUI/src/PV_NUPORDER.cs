namespace XPSUI 
{
    // N-up page layout order
    public enum PV_NUPORDER : int
    {
            /// <summary>
            /// Zero means no order is set; values one to seven each name a fill direction for pages
            /// on the sheet.
            /// </summary>
            nup_order_none       = 0 ,
            nup_order_ltor       = 1 ,  //左から右と上から下
            nup_order_rtol       = 2 ,  //右から左と上から下
            nup_order_ttob       = 3 ,  //上から下と左から右
            nup_order_randd      = 4 ,  //右から左と下から上
            nup_order_dandr      = 5 ,  //下から上と右から左
            nup_order_landd      = 6,  //左から右と下から上
            nup_order_dandl      = 7   //下から上と左から右
    }

}
