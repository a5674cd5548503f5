/*
 * Retention mode, PIN flag, PIN text and filing folder; strPIN starts as null.
 */
using System;

namespace XPSUI 
{
    // 機密文書印刷に関する設定
    public struct _SC_RETENTION
    {
        public PV_RETENTION nRetention; // 機密印刷種別
        public Boolean bPIN; // 暗証番号
        public String strPIN; // 暗証番号ボックスに記載された数字
        public PV_DOCFILE nFolder; // 文書保存機能（サーバ）設定
    }

}
