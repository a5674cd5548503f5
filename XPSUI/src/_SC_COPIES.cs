/*
 * Copy count with a collate flag; both are zero or false when default-initialized.
 */
using System;

namespace XPSUI 
{
    // 部数設定
    public struct _SC_COPIES
    {
        public Int32 nCopies;   // 部数
        public Boolean bCollate;   // 部単位
    }

}
