namespace XPSUI 
{
    public enum PV_STAPLE : int
    {
            staple_none     = 0,    // なし
            staple_1        = 1,    // 1箇所ステープル止め
            staple_2        = 2,    // 2箇所ステープル止め
            /// <summary>
            /// Values three and four are not used.
            /// </summary>
            staple_1_angle    = 5,  // 1箇所ステープル止め          C60170
            staple_1_front    = 6   // 1箇所ステープル止め ( 表 )   C60170
    }
}
