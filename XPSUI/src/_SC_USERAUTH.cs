/*
 * Three flag-and-string pairs for login name, password and account. XPS_SCDM holds the same
 * strings in fixed buffers of 256, 33 and 9 chars.
 */
using System;

namespace XPSUI 
{
    // IDと紐づいているユーザ識別コード等々
    // どれを使うかは制約依存
    public struct _SC_USERAUTH
    {
        // ログイン名
        public Boolean bLoginName;
        public String strLoginName;
        
        // ログインパスワード
        public Boolean bLoginPassword;
        public String strLoginPassword;
        
        // アカウント
        public Boolean bAccountNum;
        public String strAccountNum;
    }
}
