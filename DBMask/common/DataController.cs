/*
 * Static class that sends each database operation to the SQL Server or Oracle controller, chosen
 * by the current MaskConfig.DBMS_Name on every call. It keeps one shared instance of each
 * controller for the life of the process. DbConnect copies connection settings from MaskConfig
 * into the chosen controller and must run before the query and masking methods; DbDisConnect
 * closes it again. For "ODBC" or an unknown name, DbConnect and DbDisConnect still return true,
 * the checks return false, the queries return null, and ExecuteMask does nothing. Table and column
 * lists are filtered before return so that names with certain bracket or quote characters are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBMask.common;
using DBMaskCommon;
using DataControllerForSQLServer;
using DataControllerForOracle;

namespace DBMask.common
{
    /// <summary>
    /// データとやり取りを行うクラス
    /// </summary>
    public static class DataController
    {
        #region メンバ変数
        /// <summary>
        /// Both controllers are created when the class is first used, and their connection state is
        /// shared by every caller in the process.
        /// </summary>
        private static DataControllerForSQLServer.SqlDataController _SqlCtrl = new DataControllerForSQLServer.SqlDataController();
        private static DataControllerForOracle.OraDataController _OraCtrl = new DataControllerForOracle.OraDataController();
        #endregion

        #region データベース操作
        /// <summary>
        /// DBに接続します
        /// </summary>
        /// <returns>成功DB接続OK=true,NG=flase</returns>
        public static bool DbConnect(out string argSysMessage)
        {
            // Defaults to empty, so "ODBC" or an unknown name returns true with no description.
            argSysMessage = "";
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":

                        //SQLServerインスタンスに渡す
                        _SqlCtrl.ServerName   = MaskConfig.SS_Server;
                        _SqlCtrl.DatabaseName = MaskConfig.SS_Database;
                        _SqlCtrl.UserID       = MaskConfig.SS_UserID;
                        _SqlCtrl.Password     = MaskConfig.SS_Password;

                        // Connect uses the four values just assigned. A failure comes back as an
                        // exception, not a false return, so true is the only value this method
                        // returns.
                        _SqlCtrl.Connect();

                        // Builds a display text of the form "SQLServer: server[database]".
                        argSysMessage = string.Format("SQLServer: {0}[{1}]"
                                                    , MaskConfig.SS_Server
                                                    , MaskConfig.SS_Database
                                                     );
                        break;

                    case "Oracle":

                        //Oracleインスタンスに渡す
                        _OraCtrl.Tns = MaskConfig.OR_Tns;
                        _OraCtrl.UserID = MaskConfig.OR_UserID;
                        _OraCtrl.Password = MaskConfig.OR_Password;

                        _OraCtrl.Connect();

                        // Builds a display text of the form "Oracle: user@tns".
                        argSysMessage = string.Format("Oracle: {0}@{1}"
                                                    , MaskConfig.OR_UserID
                                                    , MaskConfig.OR_Tns
                                                     );
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                // Errors are passed on to the caller rather than turned into a return value.
                throw e;
            }
            return true;
        }

        /// <summary>
        /// DBに切断します
        /// </summary>
        /// <returns>成功DB接続OK=true,NG=flase</returns>
        public static bool DbDisConnect()
        {
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":

                        // Disconnects the controller picked by the current DBMS_Name, so the name
                        // should not change between connect and disconnect.
                        _SqlCtrl.DisConnect();

                        break;

                    case "Oracle":

                        _OraCtrl.DisConnect();

                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            // As with DbConnect, failures throw, so the only return value is true.
            return true;
        }

        /// <summary>
        /// トリガーの有無を確認を行います
        /// </summary>
        /// <returns>成功DB接続OK=true,NG=flase</returns>
        public static bool IsUsedTrigger(string argTableName)
        {
            bool ret = false;
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":
                        // The result is the controller's answer; "ODBC" and unknown names leave it
                        // false.
                        ret = _SqlCtrl.IsUsedTrigger(argTableName);
                        break;

                    case "Oracle":
                        ret = _OraCtrl.IsUsedTrigger(argTableName);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        /// <summary>
        /// 参照整合性制約の有無を確認を確認します
        /// </summary>
        /// <returns>成功:true,失敗:false</returns>
        public static bool IsUsedForeignKey(string argTableName)
        {
            bool ret = false;
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":
                        ret = _SqlCtrl.IsUsedForeignKey(argTableName);
                        break;

                    case "Oracle":
                        ret = _OraCtrl.IsUsedForeignKey(argTableName);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        /// <summary>
        /// チェック制約の有無を確認します
        /// </summary>
        /// <returns>成功:true,失敗:false</returns>
        public static bool IsUsedCheckConstraints(string argTableName)
        {
            bool ret = false;
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":
                        ret = _SqlCtrl.IsUsedCheckConstraints(argTableName);
                        break;

                    case "Oracle":
                        // There is no check-constraint query for Oracle here, so Oracle tables
                        // always report false.
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return ret;
        }

        /// <summary>
        /// DB上の全テーブルを取得します
        /// </summary>
        /// <returns>成功：List[全テーブル名]、失敗:null</returns>
        public static List<string> GetAllTableName()
        {
            DataTable dt = null;
            List<string> ret;
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":
                        dt = _SqlCtrl.GetAllTable();
                        break;

                    case "Oracle":
                        dt = _OraCtrl.GetAllTable();
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            if (dt == null) 
            {
                // null means no controller was chosen, which is different from a database with
                // zero tables (an empty list).
                return null;
            }

            // 【障害報告対応】 ADD sta 2013/11/19
            // テーブル名に[]が入っているテーブルは表示しない
            ret = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                // A name is kept unless it contains both '[' and ']'. For example, "A[1]" is
                // dropped but "A[1" is kept.
                if (dr["TBL_NM"].ToString().IndexOf("[") == -1 || 
                    dr["TBL_NM"].ToString().IndexOf("]") == -1 )
                {
                    ret.Add(dr["TBL_NM"].ToString());
                }
            }
            // 【障害報告対応】 ADD end 2013/11/19
            return ret;
        }

        /// <summary>
        /// テーブル名から、カラム情報を取得します
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>成功：List[全カラム]、失敗:null</returns>
        public static List<MaskColumn> GetAllColumn(string argTableName)
        {
            DataTable dt = null;
            List<MaskColumn> ret;
            String sColumnName;
            try
            {
                switch (MaskConfig.DBMS_Name)
                {
                    case "ODBC":
                        break;

                    case "SQL Server":
                        dt = _SqlCtrl.GetAllColumn(argTableName);
                        break;

                    case "Oracle":
                        dt = _OraCtrl.GetAllColumn(argTableName);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }

            if (dt == null)
            {
                return null;
            }

            ret = new List<MaskColumn>();
            foreach (DataRow dr in dt.Rows)
            {
                // A column is dropped if its name contains any of [ ] " ' , or :, so it never
                // reaches the mask lists.
                sColumnName = dr["COL_NM"].ToString();

                // 【障害報告対応】 ADD sta 2012/11/20
                // 対応カラム指定("をつけている)ものは在らず。
                if (sColumnName.IndexOf("[") == -1
                    && sColumnName.IndexOf("]") == -1
                    && sColumnName.IndexOf("\"") == -1
                    && sColumnName.IndexOf("'") == -1
                    && sColumnName.IndexOf(",") == -1
                    && sColumnName.IndexOf(":") == -1
                   )
                {
                    MaskColumn col = new MaskColumn();
                    col.ColName = dr["COL_NM"].ToString();
                    col.ColType = dr["COL_TYP"].ToString();
                    // COL_LEN must convert to an int; Convert.ToInt32 on a DBNull value throws
                    // InvalidCastException.
                    col.ColLength = Convert.ToInt32(dr["COL_LEN"]);
                    // Every column starts with its default rule switched on.
                    col.DefaultRule = true; //デフォルトはON
                    ret.Add(col);
                }
                // 【障害報告対応】 ADD end 2012/11/20
            }

            return ret;
        }

        /// <summary>
        /// サンプルデータを取得します
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <param name="argMaskColList">対象カラム名、マスク条件</param>
        /// <param name="argIsUsePK">マスク対象のフィールドにPKを含むか</param>
        /// <returns>成功:DataTable、失敗:null</returns>
        public static DataTable GetMaskRecord(string argTableName, List<MaskColumn> argMaskColList, bool argIsUsePK)
        {
            DataTable dt = null;
            List<string> lstColName = new List<string>();
            // Only the column names are passed on; the rule settings in each MaskColumn are not
            // used here.
            foreach (MaskColumn mc in argMaskColList)
            {
                lstColName.Add(mc.ColName);
            }
            
            // Only SQL Server is handled, so Oracle and every other name return null.
            switch (MaskConfig.DBMS_Name)
            {
                case "SQL Server":
                    dt = _SqlCtrl.GetMaskRecord(argTableName, lstColName, argIsUsePK);
                    break;
            }

            if (dt == null)
            {
                return null;
            }

            return dt;
        }

        /// <summary>
        /// マスク処理
        /// </summary>
        /// <param name="argTable">テーブル名</param>
        /// <param name="argMaskColList">マスク対象列リスト</param>
        /// <param name="argExecuteMaskRecordCallback">論理マスク単位で行う処理</param>
        /// <param name="argGetStopMaskFlgCallback">マスク中止フラグの取得処理</param>
        public static void ExecuteMask(MaskTable                        argTable, 
                                       List<MaskColumn>                 argMaskColList,
                                       MaskCommon.ExecuteMaskRecordCallback  argExecuteMaskRecordCallback, 
                                       MaskCommon.GetStopMaskFlgCallback     argGetStopMaskFlgCallback)
        {
            // Masking runs synchronously on the caller's thread. Progress and stopping depend
            // entirely on the controller invoking argExecuteMaskRecordCallback and argGetStopMaskFlgCallback.
            switch (MaskConfig.DBMS_Name)
            {
                case "SQL Server":
                    // Both controllers receive the full MaskColumn list with its rules. Any other
                    // DBMS name returns without touching data or calling either callback.
                    _SqlCtrl.ExecuteMaskTable(argTable, argMaskColList, argExecuteMaskRecordCallback, argGetStopMaskFlgCallback);
                    break;

                case "Oracle":
                    _OraCtrl.ExecuteMaskTable(argTable, argMaskColList, argExecuteMaskRecordCallback, argGetStopMaskFlgCallback);
                    break;
            }
        }

        /// <summary>
        /// サンプルデータを取得します
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <param name="argColumnList">取得するカラム</param>
        /// <param name="argTopOrderCnt">取得件数</param>
        /// <returns>エラーの場合NULL</returns>
        public static DataTable GetSampleRecords(string argTableName, List<string> argColumnList, int argTopOrderCnt)
        {
            switch (MaskConfig.DBMS_Name)
            {
                case "ODBC":
                    break;

                case "SQL Server":
                    // argTopOrderCnt is passed through unchanged as the row count to fetch.
                    return _SqlCtrl.GetRecord(argTableName, argColumnList, argTopOrderCnt); //SQLServerインスタンスに渡す

                case "Oracle":
                    return _OraCtrl.GetRecord(argTableName, argColumnList, argTopOrderCnt); //Oracleインスタンスに渡す
            }
            // Reached only for "ODBC" or an unknown name, which return null instead of a table.
            return null;
        }

        #endregion

    }
}
