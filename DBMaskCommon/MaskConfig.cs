namespace DBMaskCommon
{
    /// <summary>
    /// 設定情報の保存先のモジュール(グローバル)
    /// </summary>
    public static class MaskConfig
    {
        /// <summary>
        /// メイン画面のTop
        /// </summary>
        public static int Top;
        /// <summary>
        /// メイン画面のLeft
        /// </summary>
        public static int Left;
        /// <summary>
        /// メイン画面の高さ
        /// </summary>
        public static int Height;
        /// <summary>
        /// メイン画面の幅
        /// </summary>
        public static int Width;
        /// <summary>
        /// デフォルトルールのデータ区分
        /// </summary>
        public static string DefaultRule;
        /// <summary>
        /// デフォルトルールの文字列タイプ時の名称
        /// </summary>
        public static string DefaultRuleChar;
        /// <summary>
        /// デフォルトルールの数値タイプ時の名称
        /// </summary>
        public static string DefaultRuleNumber;
        /// <summary>
        /// デフォルトルールの日時タイプ時の名称
        /// </summary>
        public static string DefaultRuleDate;
        /// <summary>
        /// デフォルトルールの数値データタイプの数値パターン
        /// </summary>
        public static int IntFusejiMode;
        /// <summary>
        /// デフォルトルールの数値データタイプの一つ目の引数
        /// </summary>
        public static string StrFuseji1;
        /// <summary>
        /// デフォルトルールの数値データタイプの二つ目の引数
        /// </summary>
        public static string StrFuseji2;
        /// <summary>
        /// エラー回避のコミット数
        /// </summary>
        public static int IntCommit;
        /// <summary>
        /// ライセンスキー
        /// </summary>
        public static string StrLicenceKey;




        //■SQL Server用
        public static string DBMS_Name;
        /// <summary>
        /// The SS_ fields are for SQL Server, the OR_ fields for Oracle and the OD_ fields for
        /// ODBC. Static fields are shared by the whole process without any locking.
        /// </summary>
        public static string SS_Server;
        public static string SS_UserID;
        /// <summary>
        /// The password fields have no counterpart in AppSettings, so copying settings to and from
        /// it leaves them untouched.
        /// </summary>
        public static string SS_Password;
        public static string SS_Database;
        //■Oracle用
        public static string OR_Tns;
        public static string OR_UserID;
        public static string OR_Password;

        //■ODBC接続用
        public static string OD_Ds;
        public static string OD_UserID;
        public static string OD_Password;
    }
}
