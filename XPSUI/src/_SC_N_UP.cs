/*
 * Groups the N-up count, the border flag and the page placement order.
 */
using System;

namespace XPSUI 
{
    // N-up機能に関する設定(値は明細を参照のこと)
    public struct _SC_N_UP
    {
        public PV_NUP nNup;
        public Boolean bBorder;
        public PV_NUPORDER nOrder;
    }

}
