/*
 * Reads schema information from a SQL Server database and masks table data in place for a Windows
 * Forms masking tool. The four connection properties each rebuild one shared connection string,
 * and Connect copies that string into _SqlConn and opens it. The schema checks and row queries
 * fill DataTables through _SqlConn, while the private helpers open their own short-lived
 * connections from the same string. ExecuteMaskTable reads the target rows on a second connection
 * and writes each masked row back through one parameterized UPDATE on _SqlConn, committing in
 * batches. The properties must be set and Connect called before the public queries and before
 * masking, because the shared connection and its transactions depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using DBMaskCommon;

namespace DataControllerForSQLServer
{
    /// <summary>
    /// SQLServerにアクセスします
    /// </summary>
    public class SqlDataController
    {
        /// <summary>
        /// SQLServerとのコネクション
        /// </summary>
        private SqlConnection _SqlConn;

        /// <summary>サーバー名の値を保持する</summary>
        private string _ServerName = "";
        /// <summary>サーバー名の取得又は設定する</summary>
        public string ServerName
        {
            // Returns the stored part only; the connection string is kept in step by the setter
            // below.
            get { return _ServerName; }
            set
            {
                _ServerName = value;
                // Every setter rebuilds the whole string from all four current values, so the
                // properties can be set in any order and the last one set leaves a complete
                // string, e.g. setting ServerName to "srv" last yields "...Initial
                // Catalog=<db>;Data Source=srv". Once any property is set the string is never
                // empty, even if every value is "", so the empty check in Connect only catches an
                // instance whose properties were never set.
                this._ConnectionString = string.Format(
                    "Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}"
                        , this._UserID
                        , this._Password
                        , this._DatabaseName
                        , this._ServerName
                    );
            }
        }

        /// <summary>ユーザIDの値を保持する</summary>
        private string _UserID = "";
        /// <summary>ユーザIDを取得又は設定する</summary>
        public string UserID
        {
            get { return _UserID; }
            set
            {
                _UserID = value;
                // Same rebuild as in ServerName, so a changed user ID takes effect at the next
                // Connect or helper connection, not on a connection that is already open.
                this._ConnectionString = string.Format(
                    "Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}"
                        , this._UserID
                        , this._Password
                        , this._DatabaseName
                        , this._ServerName
                    );
            }
        }

        /// <summary>パスワードの値を保持する</summary>
        private string _Password = "";
        /// <summary>パスワードを取得又は設定する</summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                // The password is written into the connection string as plain text; helper methods
                // that open their own connections read it from there.
                this._ConnectionString = string.Format(
                    "Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}"
                        , this._UserID
                        , this._Password
                        , this._DatabaseName
                        , this._ServerName
                    );
            }
        }

        /// <summary>データベース名の値を保持する</summary>
        private string _DatabaseName = "";
        /// <summary>データベース名を取得又は設定する</summary>
        public string DatabaseName
        {
            get { return _DatabaseName; }
            set
            {
                _DatabaseName = value;
                // Initial Catalog comes from this value, so every catalog view queried below
                // (sys.tables, sysobjects, syscolumns) is read from this database.
                this._ConnectionString = string.Format(
                    "Persist Security Info=True;User ID={0};Password={1};Initial Catalog={2};Data Source={3}"
                        , this._UserID
                        , this._Password
                        , this._DatabaseName
                        , this._ServerName
                    );
            }
        }

        /// <summary>接続文字列の値を保持する</summary>
        private string _ConnectionString = "";    


        /// <summary>
        /// Sql Server データベース コネクションの状態を取得する
        /// </summary>
        public bool IsConnected
        {
            // Reads the state of the shared connection, which the constructor always creates, so
            // this does not fail before Connect; it is false until Connect succeeds and after
            // DisConnect.
            get { return _SqlConn.State == System.Data.ConnectionState.Open; }
        }
        
        /// <summary>
        /// 処理を停止する為の値を取得する
        /// </summary>
        public int StopMask
        {
            // Exposes _IntStopMask as it stands; no method shown here assigns it.
            get { return _IntStopMask; }
        }
        private int _IntStopMask;
        
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SqlDataController()
        {
            // Creates the shared connection without a connection string; Connect assigns the
            // string just before opening, so a later change to the properties is picked up at the
            // next Connect.
            _SqlConn = new SqlConnection();
            _ServerName = "";
            _UserID = "";
            _Password = "";
            _DatabaseName = "";
            _ConnectionString = "";
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~SqlDataController()
        {
        }

        /// <summary>
        /// SQLの文字列リテラル用に値をエスケープする
        /// </summary>
        /// <param name="argValue"></param>
        /// <returns></returns>
        private static string EscapeLiteral(string argValue)
        {
            // Doubles single quotes so the value can sit inside '...' in the SQL text, e.g.
            // O'Brien becomes O''Brien; null becomes an empty literal.
            return (argValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// SQLの識別子用に値をエスケープする
        /// </summary>
        /// <param name="argValue"></param>
        /// <returns></returns>
        private static string EscapeIdentifier(string argValue)
        {
            // Doubles closing brackets so the name can sit inside [...], e.g. a]b becomes a]]b;
            // null becomes an empty name.
            return (argValue ?? "").Replace("]", "]]");
        }

        /// <summary>
        /// Sql Server データベースにコネクションする
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // Only true when none of the four properties was ever set (see the setters).
            if (_ConnectionString == "")
            {
                throw new ArgumentNullException("接続文字列が指定されていません。\r\n" + 
                    "接続文字列を指定して下さい。");
            }

            // コネクションを確認
            if (IsConnected)
            {
                // A second Connect on an open connection is refused instead of reopening it.
                throw new InvalidOperationException("既にデータベースに接続しています。");
            }

            // The string is copied here and not in the setters, so property changes never touch an
            // open connection.
            _SqlConn.ConnectionString = _ConnectionString;
            try
            {
                _SqlConn.Open();
            }
            catch (Exception err)
            {
                throw err;
            }
            // Returns true on success; every failure leaves by an exception, so false is never
            // returned.
            return true;
        }

        /// <summary>
        /// Sql Server データベースコネクションを切断する
        /// </summary>
        /// <returns></returns>
        public bool DisConnect()
        {
            // コネクションを確認
            if (false == IsConnected)
            {
                // Calling this when not connected is not an error; false tells the caller nothing
                // was closed.
                return false;
            }

            try
            {
                _SqlConn.Close();
            }
            catch (Exception err)
            {
                throw err;
            }
            return true;
        }

        /// <summary>
        /// トリガーの関数を利用しているかチェックする
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>トリガーの関数を利用している場合はtrueを
        ///          利用していない場合にfalseを返す</returns>
        public bool IsUsedTrigger(string argTableName)
        {
            // Lists the triggers whose parent object is a table with this name; any row means at
            // least one trigger exists.
            string strSQL = "";
            strSQL += "select ";
            strSQL += "  tr.name as trigger_name ";
            strSQL += " ,ta.name as table_name ";
            strSQL += "from ";
            strSQL += "  sys.triggers as tr ";
            strSQL += "inner join ";
            strSQL += "  sys.tables as ta ";
            strSQL += "on ";
            strSQL += "  ta.object_id = tr.parent_id ";
            strSQL += "where ";
            // The match is on the table name alone, so same-named tables in different schemas all
            // count.
            strSQL += string.Format(" ta.name = '{0}';", EscapeLiteral(argTableName));

            // DataTable準備
            DataTable dtTbl = new DataTable("IS_USED_TR");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                // These check methods do not test IsConnected; they use _SqlConn, whose connection
                // string is only assigned in Connect.
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }

            //取得した行数をチェック
            if (dtTbl.Rows.Count == 0)
            {
                // No row means no trigger on the table, and a table name that does not exist also
                // gives false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 外部キーを利用しているかチェックする
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>外部キーを利用している場合はtrueを
        ///          利用していない場合にfalseを返す</returns>
        public bool IsUsedForeignKey(string argTableName)
        {
            // sp_fkeys with @pktable_name lists the foreign keys of other tables that reference
            // this table as the primary key table, so true means rows here are referenced from
            // elsewhere.
            string strSQL = string.Format(
                " exec sp_fkeys @pktable_name = N'{0}';", EscapeLiteral(argTableName));

            // DataTable準備
            DataTable dtTbl = new DataTable("IS_USED_FK");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }

            //取得した行数をチェック
            if (dtTbl.Rows.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// チェック制約を利用しているかチェックする
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>チェック制約を利用している場合はtrueを
        ///          利用していない場合にfalseを返す</returns>
        public bool IsUsedCheckConstraints(string argTableName)
        {
            // Selects a constant 1 per check constraint on tables with this name; only the row
            // count matters.
            string strSQL = "";
            strSQL += " SELECT ";
            strSQL += "   1 ";
            strSQL += " FROM ";
            strSQL += "   sys.tables ";
            strSQL += " INNER JOIN ";
            strSQL += "   sys.check_constraints ";
            strSQL += " ON ";
            strSQL += "   sys.check_constraints.parent_object_id = SYS.TABLES.object_id ";
            strSQL += " WHERE ";
            strSQL += string.Format("  sys.tables.name = '{0}'", EscapeLiteral(argTableName));

            // DataTable準備
            DataTable dtTbl = new DataTable("IS_USED_CC");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }

            //取得した行数をチェック
            if (dtTbl.Rows.Count == 0)
            {
                // False for a table without check constraints and also for an unknown table name.
                return false;
            }

            return true;
        }

        /// <summary>
        /// テーブル一覧を返す
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllTable()
        {
            // コネクションを確認
            if (false == IsConnected)
            {
                // Unlike the check methods above, this query requires the shared connection to be
                // open already.
                throw new InvalidOperationException("データベースに接続されていません。");
            }

            string strSQL = "";
            strSQL += " SELECT";
            strSQL += "  name AS TBL_NM";
            strSQL += " FROM";
            strSQL += "  sysobjects";
            strSQL += " WHERE";
            // xtype 'U' limits sysobjects to user tables; the single result column is TBL_NM,
            // sorted by name.
            strSQL += "  xtype = 'U'";
            strSQL += " ORDER BY";
            strSQL += "  name";

            // DataTable準備
            DataTable dtTbl = new DataTable("ALL_TABLE");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }
            return dtTbl;
        }

        /// <summary>
        /// カラム一覧を返す
        /// </summary>
        /// <param name="argTableName"></param>
        /// <returns></returns>
        public DataTable GetAllColumn(string argTableName)
        {
            // コネクションを確認
            if (false == IsConnected)
            {
                // Primary key and unique index columns are gathered first, each through its own
                // connection, so they can be left out of the column list below.
                throw new InvalidOperationException("データベースに接続されていません。");
            }

            // PKカラムの取得
            List<string> objPkList = GetPkNameList(argTableName);
            // UKカラムの取得
            List<string> objUkList = GetUniqueIndexName(argTableName);

            // Returns COL_NM, COL_TYP (type name from systypes) and COL_LEN (syscolumns length, a
            // storage length, so nvarchar(10) reports 20) in column order.
            string strSQL = "";
            strSQL += " SELECT";
            strSQL += "   sc.name   AS COL_NM";
            strSQL += "  ,st.name   AS COL_TYP";
            strSQL += "  ,sc.length AS COL_LEN";
            strSQL += " FROM";
            strSQL += "  syscolumns AS sc";
            strSQL += " INNER JOIN";
            strSQL += "  sysobjects AS so";
            strSQL += " ON";
            strSQL += "  so.id = sc.id";
            strSQL += " INNER JOIN";
            strSQL += "  systypes AS st";
            strSQL += " ON";
            strSQL += "  st.xusertype = sc.xusertype";
            strSQL += "  AND";
            // The table name filter sits in the ON clause of an inner join, which restricts the
            // rows the same way a WHERE would.
            strSQL += string.Format("  so.name = '{0}'", EscapeLiteral(argTableName));
            if (objPkList.Count > 0)
            {
                strSQL += "  AND";
                strSQL += "  (";
                // 1 = 1 lets each excluded column add its own AND; with PK [ID] and unique column
                // [CODE] the filter becomes "AND ( 1 = 1 AND sc.name <> 'ID' ) AND ( 1 = 1 AND
                // sc.name <> 'CODE' )", so only the other columns remain.
                strSQL += "   1 = 1";
                foreach (string strPkColname in objPkList)
                {
                    strSQL += "   AND";
                    strSQL += string.Format("   sc.name <> '{0}'", EscapeLiteral(strPkColname));
                }
                strSQL += "  )";
            }
            if (objUkList.Count > 0)
            {
                strSQL += "  AND";
                strSQL += "  (";
                strSQL += "   1 = 1";
                foreach (string strUkColname in objUkList)
                {
                    strSQL += "   AND";
                    strSQL += string.Format("   sc.name <> '{0}'", EscapeLiteral(strUkColname));
                }
                strSQL += "  )";
            }
            strSQL += " ORDER BY";
            strSQL += "  sc.colorder";

            // DataTable準備
            DataTable dtTbl = new DataTable("ALL_COLUMN");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }
            return dtTbl;
        }

        /// <summary>
        /// レコードを返す
        /// </summary>
        /// <param name="argTableName"></param>
        /// <param name="argColNameList"></param>
        /// <param name="argTopOrderCnt"></param>
        /// <returns></returns>
        public DataTable GetRecord(string argTableName, List<string> argColNameList, int argTopOrderCnt)
        {
            // コネクションを確認
            if (false == IsConnected)
            {
                throw new InvalidOperationException("データベースに接続されていません。");
            }

            // カラム名の作成
            string strColName = "";
            // Builds a bracketed, comma-separated column list in the given order, e.g. ["A","B"]
            // gives " [A]  , [B]".
            foreach (string strColNm in argColNameList)
            {
                if (strColName != "")
                {
                    strColName += "  ,";
                }
                strColName += string.Format(" [{0}]", EscapeIdentifier(strColNm));
            }

            string strSQL = "";
            strSQL += " SELECT";
            // TOP is added only for a positive count; 0 or a negative count returns every row of
            // the table.
            if (argTopOrderCnt > 0)
            {
                strSQL += string.Format(" TOP {0}", argTopOrderCnt);
            }
            strSQL += string.Format("   {0}", strColName);
            strSQL += " FROM";
            strSQL += string.Format("  [{0}]", EscapeIdentifier(argTableName));

            // DataTable準備
            DataTable dtTbl = new DataTable("ALL_RECORDS");

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }

            return dtTbl;
        }

        /// <summary>
        /// マスキングしたレコードを返す
        /// </summary>
        /// <param name="argTableName"></param>
        /// <param name="argColNameList"></param>
        /// <param name="argIsUsePK"></param>
        /// <returns></returns>
        public DataTable GetMaskRecord(string argTableName, List<string> argColNameList, bool argIsUsePK)
        {
            // PKカラム一覧を取得
            List<string> objPkClumnList = new List<string>();

            string strSQL = "";
            // With argIsUsePK the primary key columns come from sp_pkeys; with false, or a table
            // without a primary key, the list stays empty.
            if (argIsUsePK)
            {
                strSQL = "";
                // This runs on the shared connection, like the SELECT below.
                strSQL += string.Format(" EXEC sp_pkeys '{0}'", EscapeLiteral(argTableName));

                // DataTable準備
                DataTable dtTblSP = new DataTable(argTableName + "_SP");

                // データ取得
                SqlDataAdapter daSP = new SqlDataAdapter(strSQL, this._SqlConn);
                try
                {
                    daSP.Fill(dtTblSP);
                }
                catch (Exception err)
                {
                    throw err;
                }

                // プライマリキーのカラム一覧を取得して保持
                foreach (DataRow drSP in dtTblSP.Rows)
                {
                    // sp_pkeys returns one row per key column; COLUMN_NAME holds its name.
                    objPkClumnList.Add(drSP["COLUMN_NAME"].ToString());
                }
            }

            // カラム名の作成
            string strColName = "";
            strSQL = "";
            strSQL += " SELECT";
            // Without key columns DISTINCT collapses duplicate rows, so each distinct combination
            // of the requested columns appears once.
            if (objPkClumnList.Count <= 0)
            {
                strSQL += " DISTINCT";
            }
            // 最初に主キーのカラム名を編集する
            foreach (string strPkColNm in objPkClumnList)
            {
                if (strColName != "")
                {
                    strColName += "  ,[" + EscapeIdentifier(strPkColNm) + "]";
                }
                else
                {
                    strColName += "   [" + EscapeIdentifier(strPkColNm) + "]";
                }
            }

            // Requested columns follow the key columns, so for key [ID] and columns [NAME],[TEL]
            // the list reads " [ID]  ,[NAME]  ,[TEL]".
            foreach (string strColNm in argColNameList)
            {
                if (strColName != "")
                {
                    strColName += "  ,[" + EscapeIdentifier(strColNm) + "]";
                }
                else
                {
                    strColName += "   [" + EscapeIdentifier(strColNm) + "]";
                }
            }
            // The column list is built apart from strSQL so DISTINCT can be placed before it.
            strSQL += strColName;
            strSQL += " FROM";
            strSQL += string.Format("  [{0}]", EscapeIdentifier(argTableName));

            // DataTable準備
            DataTable dtTbl = new DataTable(argTableName);

            // データ取得
            SqlDataAdapter da = new SqlDataAdapter(strSQL, this._SqlConn);
            try
            {
                da.Fill(dtTbl);
            }
            catch (Exception err)
            {
                throw err;
            }

            // プライマリキーのカラムを取得して、設定する
            if (objPkClumnList.Count > 0)
            {
                // Marking the key columns as the DataTable primary key lets callers find rows with
                // Rows.Find and keeps the key values unique in the table.
                DataColumn[] dcPk = new DataColumn[objPkClumnList.Count];
                int intI = 0;
                foreach (string strPKName in objPkClumnList)
                {
                    dcPk[intI] = dtTbl.Columns[strPKName];
                    intI++;
                }
                // プライマリキーに設定
                dtTbl.PrimaryKey = dcPk;
            }

            return dtTbl;
        }

        /// <summary>
        /// マスキングを行う
        /// </summary>
        /// <param name="argTable">マスキング対象のテーブル定義</param>
        /// <param name="argColumnList">マスキング項目の一覧</param>
        /// <param name="argExecuteMaskRecordCallback">マスキング実施時に呼び出されるイベント</param>
        /// <param name="argGetStopMaskFlgCallback">ブレイク時に回覧されるイベント</param>
        /// <returns></returns>
        public bool ExecuteMaskTable(MaskTable argTable
            , List<MaskColumn> argColumnList
            , MaskCommon.ExecuteMaskRecordCallback argExecuteMaskRecordCallback
            , MaskCommon.GetStopMaskFlgCallback argGetStopMaskFlgCallback)
        {
            // Set only by a stop request or an error; the finally block commits the open batch
            // only while it stays false.
            bool isBreak = false;

            // マスキング情報クラスの準備
            MaskTableInfo objMaskTableInfo = new MaskTableInfo();
            // The key columns found below decide how rows are matched: by key when the table has a
            // primary key, otherwise by the old values of the masked columns. The total passed to
            // the progress callback counts all rows with a key, or the distinct value combinations
            // without one, which is the number of rows the reader below returns.
            objMaskTableInfo.MaskTable = argTable;
            objMaskTableInfo.MaskColumnList = argColumnList;
            objMaskTableInfo.IsUsePK = true;

            // PKカラムの取得
            List<string> objPkClumnList = GetPkNameList(argTable.TabName);

            // ソートなし、マスキング実施なしの場合の「DISTINCT」の対策
            int intExecRecordCnt = GetTotalRecordCount(argTable, argColumnList,objPkClumnList);

            string strDateString = "";

            SqlCommand objSqlCmd = null;

            SqlTransaction objSqlTran = null;

            // SQLの作成
            StringBuilder strUpdatSQL = new StringBuilder();

            // For a table T with masked columns NAME and TEL and key ID the text becomes " UPDATE
            // [T] SET [NAME] = @NAME ,[TEL] = @TEL WHERE  1 = 1 AND [ID] = @ID".
            strUpdatSQL.Append(" UPDATE");
            strUpdatSQL.AppendFormat(" [{0}]", EscapeIdentifier(argTable.TabName));
            strUpdatSQL.Append(" SET");
            int cnt = 0;
            foreach (MaskColumn maskCol in argColumnList)
            {
                if (cnt == 0)
                {
                    strUpdatSQL.AppendFormat(" [{0}] = @{1}", EscapeIdentifier(maskCol.ColName), maskCol.ColName);
                }
                else
                {
                    strUpdatSQL.AppendFormat(" ,[{0}] = @{1}", EscapeIdentifier(maskCol.ColName), maskCol.ColName);
                }
                cnt++;
            }
            strUpdatSQL.Append(" WHERE");
            // 1 = 1 lets every key or old-value condition start with AND.
            strUpdatSQL.Append("  1 = 1");
            if (objPkClumnList.Count > 0)
            {
                foreach (string strPkColNm in objPkClumnList)
                {
                    strUpdatSQL.AppendFormat(" AND [{0}] = @{1}", EscapeIdentifier(strPkColNm), strPkColNm);
                }
            }
            else
            {
                foreach (MaskColumn maskCol in argColumnList)
                {
                    // With no primary key, rows are matched on the old values of the masked
                    // columns, so one UPDATE changes every row that shares those values. This is
                    // why the read below uses DISTINCT and the count uses GROUP BY: each distinct
                    // value combination is handled once. A NULL old value matches the rows that
                    // hold NULL.
                    strUpdatSQL.AppendFormat(" AND ([{0}] = @{1} OR ([{0}] IS NULL AND @{1} IS NULL))", EscapeIdentifier(maskCol.ColName), maskCol.ColName + "_Upd");
                }
            }
            // One command is built once and reused for every row; only its parameter values and
            // transaction change inside the loop.
            objSqlCmd = new SqlCommand(strUpdatSQL.ToString(), this._SqlConn);

            // SQLのパラメータを追加する
            SqlDbType objDbType;
            int intFieldSize;
            // Each SET parameter is typed and sized from the catalog through GetColumnInfo, which
            // opens a connection per column.
            foreach (MaskColumn maskCol in argColumnList)
            {
                // カラムのデータタイプを取得する
                GetColumnInfo(argTable.TabName, maskCol.ColName, out objDbType, out intFieldSize);

                // パラメータを追加する
                objSqlCmd.Parameters.Add(string.Format("@{0}", maskCol.ColName), objDbType, intFieldSize, maskCol.ColName);
            }

            SqlDbType objPkDbType;
            int intPkFieldSize;
            // Key parameters carry the key values read from each row, so the UPDATE touches
            // exactly that row.
            if (objPkClumnList.Count > 0)
            {
                // プライマリキーの指定がある場合
                foreach (string strPkColNm in objPkClumnList)
                {
                    // カラムのデータタイプを取得する
                    GetColumnInfo(argTable.TabName, strPkColNm, out objPkDbType, out intPkFieldSize);

                    // パラメータを追加する
                    objSqlCmd.Parameters.Add(string.Format("@{0}", strPkColNm), objPkDbType, intPkFieldSize, strPkColNm);
                }
            }
            else
            {
                // プライマリキーの指定が無い場合
                foreach (MaskColumn maskCol in argColumnList)
                {
                    // カラムのデータタイプを取得する
                    GetColumnInfo(argTable.TabName, maskCol.ColName, out objPkDbType, out intPkFieldSize);

                    // パラメータを追加する
                    objSqlCmd.Parameters.Add(string.Format("@{0}", maskCol.ColName + "_Upd"), objPkDbType, intPkFieldSize, maskCol.ColName);
                }
            }

            // レコードを取得するSQLを作成
            StringBuilder strQuerySQL = new StringBuilder();

            // The reader returns the key columns first and then the masked columns; DISTINCT only
            // when there is no key, matching the count taken earlier.
            strQuerySQL.Append(" SELECT");
            if (objPkClumnList.Count <= 0)
            {
                strQuerySQL.Append(" DISTINCT");
            }
            cnt = 0;
            foreach (string strPkColNm in objPkClumnList)
            {
                strQuerySQL.AppendFormat(cnt > 0 ? "  ,[{0}]" : "   [{0}]", EscapeIdentifier(strPkColNm));
                cnt++;
            }
            foreach (MaskColumn maskCol in argColumnList)
            {
                strQuerySQL.AppendFormat(cnt > 0 ? "  ,[{0}]" : "   [{0}]", EscapeIdentifier(maskCol.ColName));
                cnt++;
            }
            strQuerySQL.Append(" FROM");
            strQuerySQL.AppendFormat("  [{0}]", EscapeIdentifier(argTable.TabName));

            // The reader uses its own connection because a SqlConnection with an open
            // SqlDataReader cannot run other commands unless MARS is enabled; the UPDATEs run on
            // _SqlConn while this reader stays open.
            SqlConnection objRecConn = new SqlConnection(this._ConnectionString);
            objRecConn.Open();

            // SQLServerがまとめて返す結果を小分けにして処理する。
            SqlCommand objRcrdCmd = new SqlCommand(strQuerySQL.ToString(), objRecConn);
            SqlDataReader objReader;
            try
            {
                // If the read fails, the extra connection is closed before rethrowing so it is not
                // left open; no transaction exists yet at this point.
                objReader = objRcrdCmd.ExecuteReader();
            }
            catch (Exception err)
            {
                //接続を先に閉じる
                if (objRecConn.State == ConnectionState.Open)
                {
                    objRecConn.Close();
                }
                throw err;
            }

            // トランザクションを開始して更新を行う
            objSqlTran = this._SqlConn.BeginTransaction();

            // BeginTransaction needs _SqlConn to be open, so Connect must have succeeded before
            // masking; the command must carry the current transaction or ExecuteNonQuery refuses
            // to run.
            objSqlCmd.Transaction = objSqlTran;

            // Counts rows from 1; the value is the number of the current row and is also passed to
            // the number and date converters.
            int intRecCount = 1;
            try
            {
                while (objReader.Read())
                {
                    // Lets the form process pending messages between rows, so the window stays
                    // responsive and a stop request can be registered while the loop runs.
                    Application.DoEvents();

                    // 停止の依頼を取得する
                    if (argGetStopMaskFlgCallback != null)
                    {
                        // Any positive value from the stop callback ends the run; only the batch
                        // not yet committed is rolled back, and earlier committed batches stay
                        // masked.
                        if (argGetStopMaskFlgCallback() > 0)
                        {
                            // ブレイクされた場合
                            objSqlTran.Rollback();
                            // isBreak stops the finally block from committing; the finally block
                            // still closes the reader and the extra connection and writes the log.
                            isBreak = true;
                            return false;
                        }
                    }

                    // パラメータの変換を行う
                    foreach (MaskColumn maskCol in argColumnList)
                    {
                        // The rule named by RuleTitle decides which converter builds the new
                        // value; each converter receives the old value as text, so a NULL old
                        // value arrives as "".
                        switch (MaskCommon.RuleList[maskCol.RuleTitle].DataType)
                        {
                            case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                                objSqlCmd.Parameters[string.Format("@{0}", maskCol.ColName)].Value =
                                    MaskCommon.ConvertString(
                                        objReader[maskCol.ColName].ToString(),
                                        maskCol);
                                break;
                            case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                                objSqlCmd.Parameters[string.Format("@{0}", maskCol.ColName)].Value =
                                    MaskCommon.ConvertNumber(
                                        objReader[maskCol.ColName].ToString(),
                                        maskCol,intRecCount);
                                break;
                            case MaskCommon.RULE_DATATYPE_KIND_DATE:
                                // An empty result from the date converter is written as a database
                                // NULL rather than as an empty string.
                                strDateString = MaskCommon.ConvertDateTime(
                                        objReader[maskCol.ColName].ToString(),
                                        maskCol, intRecCount);
                                if (strDateString == "")
                                {
                                    objSqlCmd.Parameters[string.Format("@{0}", maskCol.ColName)].Value =
                                        System.DBNull.Value;
                                }
                                else
                                {
                                    objSqlCmd.Parameters[string.Format("@{0}", maskCol.ColName)].Value =
                                        strDateString;
                                }
                                break;
                        }
                    }

                    // プライマリキーの指定がある場合
                    if (objPkClumnList.Count > 0)
                    {
                        // Values are copied from the reader unchanged, so a NULL old value stays
                        // DBNull and takes the IS NULL branch of the WHERE clause in the keyless
                        // case.
                        foreach (string strPkColNm in objPkClumnList)
                        {
                            objSqlCmd.Parameters[string.Format("@{0}",strPkColNm)].Value =
                                objReader[strPkColNm];
                        }
                    }
                    else
                    {
                        // プライマリキーの指定が無い場合、「DISTINCT」する為の、対策
                        foreach (MaskColumn maskCol in argColumnList)
                        {
                            // 更新条件にカラム値を指定する
                            objSqlCmd.Parameters[string.Format("@{0}", maskCol.ColName + "_Upd")].Value =
                                objReader[maskCol.ColName];
                        }
                    }

                    // SQLの最大実行時間を設定
                    objSqlCmd.CommandTimeout = 0;

                    // ここで実行する
                    objSqlCmd.ExecuteNonQuery();

                    // イベントハンドラが設定されている場合
                    if (argExecuteMaskRecordCallback != null)
                    {
                        // Reports progress after each row is updated: the current row number and
                        // the total counted before the loop.
                        argExecuteMaskRecordCallback(argTable,argColumnList,intRecCount,intExecRecordCnt);
                    }

                    // The counter starts at 1 and is raised before the check, so intRecCount - 1
                    // rows are done here. With IntCommit = 100, a commit comes after every 100
                    // rows; 0 or less commits every row.
                    intRecCount++;
                    // コミットをここで行う
                    if (MaskConfig.IntCommit <= 0 || (intRecCount - 1) % MaskConfig.IntCommit == 0)
                    {
                        // Committing ends the current transaction, so a new one is begun and
                        // assigned to the command right away; otherwise the next ExecuteNonQuery
                        // would run without the transaction that the finally block commits.
                        objSqlTran.Commit();
                        
                        objSqlTran = this._SqlConn.BeginTransaction();
                        objSqlCmd.Transaction = objSqlTran;
                    }
                }

            }
            catch (Exception err)
            {
                // Undoes only the rows since the last commit, then rethrows; isBreak keeps the
                // finally block from committing the rolled-back transaction.
                objSqlTran.Rollback();
                // エラーフラグを立てる
                isBreak = true;
                throw err;
            }
            finally
            {
                // The reader is closed before its connection; objReader is always assigned by the
                // time this block can run.
                if (objReader != null)
                {
                    objReader.Close();
                }
                // 中断されていなければコミットする
                if (isBreak == false)
                {
                    // Commits the rows since the last batch commit; when the last row already
                    // triggered a commit this commits the fresh, empty transaction.
                    objSqlTran.Commit();
                }
                // 念のため、データベースを切断する
                if (objRecConn != null)
                {
                    // The read connection is closed on every exit: normal end, stop request or
                    // error.
                    if (objRecConn.State == ConnectionState.Open)
                    {
                        objRecConn.Close();
                    }
                }

                // The counter starts at 1 and is raised after each row.
                MaskCommon.WriteLog(string.Format("{0}件のデータを処理しました。", intRecCount - 1));
            }

            // Reached only when the loop read every row; a stop returns false and an error leaves
            // by an exception.
            return true;
        }

        /// <summary>
        /// 指定したテーブルのプライマリキーのカラム名リストを返す
        /// </summary>
        /// <param name="argTableName"></param>
        /// <returns></returns>
        private List<string> GetPkNameList(string argTableName)
        {
            // 戻り値準備
            List<string> strPkNameList = new List<string>();

            // データベース接続
            SqlConnection objSqlConn = new SqlConnection();
            // Uses a separate connection, so this helper works whether or not the shared
            // connection is open, as long as the connection string is set.
            objSqlConn.ConnectionString = this._ConnectionString;
            try
            {
                objSqlConn.Open();
            }
            catch (Exception err)
            {
                throw err;
            }

            //カラム名の取得
            SqlCommand objSqlCmd = new SqlCommand( string.Format(" EXEC sp_pkeys '{0}'", EscapeLiteral(argTableName)), objSqlConn);

            // Declared before the try so the finally block can close it even when ExecuteReader
            // fails.
            SqlDataReader objReader = null;
            try
            {
                // データを取得
                objReader = objSqlCmd.ExecuteReader();

                // プライマリキーのカラム名を保持
                while (objReader.Read())
                {
                    // One entry per key column; a table without a primary key, or an unknown table
                    // name, gives an empty list.
                    strPkNameList.Add(objReader["COLUMN_NAME"].ToString());
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objReader != null)
                {
                    objReader.Close();
                }
                // データベースを切断する
                if(objSqlConn.State == ConnectionState.Open)
                {
                    objSqlConn.Close();
                }
            }

            // An empty list makes GetAllColumn, GetMaskRecord and ExecuteMaskTable fall back to
            // their keyless forms.
            return strPkNameList;
        }

        /// <summary>
        /// 指定したテーブルのユニークインデックスのカラム名リストを返す
        /// </summary>
        /// <param name="argTableName"></param>
        /// <returns></returns>
        private List<string> GetUniqueIndexName(string argTableName)
        {
            // 戻り値準備
            List<string> strPkNameList = new List<string>();

            // データベース接続
            SqlConnection objSqlConn = new SqlConnection();
            // Like GetPkNameList, this opens and closes its own connection from the current
            // connection string.
            objSqlConn.ConnectionString = this._ConnectionString;
            try
            {
                objSqlConn.Open();
            }
            catch (Exception err)
            {
                throw err;
            }

            //SQLServer上でインデックス情報を取得
            SqlCommand objSqlCmd = new SqlCommand(string.Format(" EXEC sp_statistics '{0}'", EscapeLiteral(argTableName)), objSqlConn);

            // sp_statistics returns one row per column of each index, with NON_UNIQUE 0 for unique
            // indexes, so columns of the primary key index are collected as well.
            SqlDataReader objReader = null;
            try
            {
                // データを取得
                objReader = objSqlCmd.ExecuteReader();

                // ユニークインデックスのカラム名を保持
                while (objReader.Read())
                {
                    // プライマリキーはスキップしない
                    if (objReader["NON_UNIQUE"].ToString() == "0" &&
                        objReader["COLUMN_NAME"] != System.DBNull.Value)
                    {
                        // Rows without a column name are skipped; a column that belongs to two
                        // unique indexes is added twice, which only repeats the same exclusion in
                        // GetAllColumn.
                        strPkNameList.Add(objReader["COLUMN_NAME"].ToString());
                    }
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objReader != null)
                {
                    objReader.Close();
                }
                // データベースを切断する
                if (objSqlConn.State == ConnectionState.Open)
                {
                    objSqlConn.Close();
                }
            }

            return strPkNameList;
        }

        /// <summary>
        ///  指定したテーブルとカラムからDbTypeと値の長さを取得する
        /// </summary>
        /// <param name="argTableName"></param>
        /// <param name="argColumnName"></param>
        /// <param name="argDbType"></param>
        /// <param name="argFieldSize"></param>
        /// <returns></returns>
        private bool GetColumnInfo(string argTableName, string argColumnName,out SqlDbType argDbType,out int argFieldSize)
        {
            // These defaults are what the caller gets when the column is not found (the method
            // then returns false) and when the type name is not in the switch below.
            argDbType = SqlDbType.NVarChar;
            argFieldSize = 0;

            // データベース接続
            SqlConnection objSqlConn = new SqlConnection();
            objSqlConn.ConnectionString = this._ConnectionString;
            try
            {
                objSqlConn.Open();
            }
            catch (Exception err)
            {
                throw err;
            }
            
            //カラム名の取得
            string strSQL = "";
            strSQL += " SELECT";
            strSQL += "   sc.name   AS COL_NM";
            strSQL += "  ,st.name   AS COL_TYP";
            strSQL += "  ,sc.length AS COL_LEN";
            strSQL += " FROM";
            strSQL += "  syscolumns AS sc";
            strSQL += " INNER JOIN";
            strSQL += "  sysobjects AS so";
            strSQL += " ON";
            strSQL += "  so.id = sc.id";
            strSQL += " INNER JOIN";
            strSQL += "  systypes AS st";
            strSQL += " ON";
            strSQL += "  st.xusertype = sc.xusertype";
            strSQL += "  AND";
            strSQL += string.Format("  so.name = '{0}'", EscapeLiteral(argTableName));
            strSQL += " WHERE";
            strSQL += string.Format("  sc.name = '{0}'", EscapeLiteral(argColumnName));
            strSQL += " ORDER BY";
            strSQL += "  sc.colorder";

            SqlCommand objSqlCmd = new SqlCommand(strSQL, objSqlConn);

            SqlDataReader objReader = null;
            try
            {
                // データを取得 
                objReader = objSqlCmd.ExecuteReader();

                // No row means the table or column name was not found; the out values keep their
                // defaults.
                if (objReader.HasRows == false)
                {
                    return false;
                }

                // The switch compares the systypes name in upper case, e.g. "nvarchar" becomes
                // NVARCHAR; names not listed, such as varbinary or a user alias type, leave the
                // type as NVarChar.
                while (objReader.Read())
                {
                    // 引き渡し変数にDB定義をセット
                    switch (objReader["COL_TYP"].ToString().ToUpper())
                    {
                        case "BIGINT":
                            argDbType = SqlDbType.BigInt;
                            break;
                        case "BIT":
                            argDbType = SqlDbType.Bit;
                            break;
                        case "CHAR":
                            argDbType = SqlDbType.Char;
                            break;
                        case "DATE":
                            argDbType = SqlDbType.Date;
                            break;
                        case "DATETIME":
                            argDbType = SqlDbType.DateTime;
                            break;
                        case "DATETIME2":
                            argDbType = SqlDbType.DateTime2;
                            break;
                        case "DATETIMEOFFSET":
                            argDbType = SqlDbType.DateTimeOffset;
                            break;
                        case "DECIMAL":
                        case "NUMERIC":
                            argDbType = SqlDbType.Decimal;
                            break;
                        case "FLOAT":
                            argDbType = SqlDbType.Float;
                            break;
                        case "INT":
                            argDbType = SqlDbType.Int;
                            break;
                        case "MONEY":
                            argDbType = SqlDbType.Money;
                            break;
                        case "NCHAR":
                            argDbType = SqlDbType.NChar;
                            break;
                        case "NTEXT":
                            argDbType = SqlDbType.NText;
                            break;
                        case "NVARCHAR":
                            argDbType = SqlDbType.NVarChar;
                            break;
                        case "REAL":
                            argDbType = SqlDbType.Real;
                            break;
                        case "SMALLDATETIME":
                            argDbType = SqlDbType.SmallDateTime;
                            break;
                        case "SMALLINT":
                            argDbType = SqlDbType.SmallInt;
                            break;
                        case "SMALLMONEY":
                            argDbType = SqlDbType.SmallMoney;
                            break;
                        case "TIME":
                            argDbType = SqlDbType.Time;
                            break;
                        case "TINYINT":
                            argDbType = SqlDbType.TinyInt;
                            break;
                        case "UNIQUEIDENTIFIER":
                            argDbType = SqlDbType.UniqueIdentifier;
                            break;
                        case "VARCHAR":
                            argDbType = SqlDbType.VarChar;
                            break;
                    }
                    // The size is the syscolumns length, so an nvarchar(10) column gives 20 and
                    // nvarchar(max) gives -1; if several rows match, the last one's values remain.
                    argFieldSize = Convert.ToInt32(objReader["COL_LEN"]);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (objReader != null)
                {
                    objReader.Close();
                }
                // データベースを切断する
                if (objSqlConn.State == ConnectionState.Open)
                {
                    objSqlConn.Close();
                }
            }

            // True means the column was found; the type may still be the default when the name is
            // not in the switch.
            return true;
        }

        /// <summary>
        /// SQLServerからテーブルの総レコード数を戻す
        /// </summary>
        /// <param name="argTable"></param>
        /// <param name="argColumnList"></param>
        /// <param name="argPkColNameList"></param>
        /// <returns></returns>
        private int GetTotalRecordCount(MaskTable argTable, List<MaskColumn> argColumnList,List<string> argPkColNameList)
        {
            // SQLの作成
            StringBuilder strDistinctSQL = new StringBuilder();

            // Counts rows of a derived table so the same text works with and without grouping: "
            // SELECT COUNT(*) AS REC_CNT FROM ( SELECT [NAME] FROM [T] ) AS SUM_RECORDS".
            strDistinctSQL.Append(" SELECT");
            strDistinctSQL.Append("  COUNT(*) AS REC_CNT");
            strDistinctSQL.Append(" FROM");
            strDistinctSQL.Append("  (");
            strDistinctSQL.Append("   SELECT");
            int cnt = 0;
            foreach (MaskColumn maskCol in argColumnList)
            {
                strDistinctSQL.AppendFormat(cnt > 0 ? " ,[{0}]" : " [{0}]", EscapeIdentifier(maskCol.ColName));
                cnt++;
            }
            strDistinctSQL.Append("   FROM");
            strDistinctSQL.AppendFormat("    [{0}]", EscapeIdentifier(argTable.TabName));
            // プライマリキーの指定が無い場合、「DISTINCT」する為の、対策
            if (argPkColNameList.Count <= 0)
            {
                // Without a key the grouping makes the count equal to the number of distinct value
                // combinations, which the DISTINCT reader returns; e.g. NAME values A, A, B give
                // 2, and NULLs form one group just as DISTINCT treats them.
                strDistinctSQL.Append(" GROUP BY");
                cnt = 0;
                foreach (MaskColumn maskCol in argColumnList)
                {
                    strDistinctSQL.AppendFormat(cnt > 0 ? " ,[{0}]" : " [{0}]", EscapeIdentifier(maskCol.ColName));
                    cnt++;
                }
            }
            strDistinctSQL.Append("  ) AS SUM_RECORDS");

            // Open is outside the try, so a failure to connect leaves the method before the
            // finally block, with no connection left open.
            SqlConnection objRecConn = new SqlConnection(this._ConnectionString);
            objRecConn.Open();

            // SQLServerから「DISTINCT」の結果(レコードの件数)を取得する
            SqlDataAdapter objRecAdapter;
            DataTable objTbl = new DataTable("TOTAL_REC_CNT");
            int intTotalRecCnt = 0;
            try
            {
                // マスキング結果を取得する準備
                objRecAdapter = new SqlDataAdapter(strDistinctSQL.ToString(), objRecConn);

                objRecAdapter.Fill(objTbl);

                // データがある分だけ処理をくり返す
                foreach (DataRow dr in objTbl.Rows)
                {
                    // COUNT(*) always returns exactly one row, so the loop assigns once; the 0
                    // start value would only remain if no row came back.
                    intTotalRecCnt = Convert.ToInt32(dr["REC_CNT"]);
                }
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // データベースを切断する
                objRecConn.Close();
            }

            // The result is used only as the progress total passed to the callback; it does not
            // limit the update loop.
            return intTotalRecCnt;
        }

        /// <summary>
        /// テーブルの総レコード数を取得する
        /// </summary>
        /// <param name="argMaskTableInfo"></param>
        /// <param name="argTotalRecCnt"></param>
        /// <param name="argExecuteRecCnt"></param>
        /// <returns></returns>
        private bool GetTotalRecordCount(MaskTableInfo argMaskTableInfo, out int argTotalRecCnt, out int argExecuteRecCnt)
        {
            // Both counts start at 0 so the out parameters are set even if a read returns no row.
            argTotalRecCnt = 0;
            argExecuteRecCnt = 0;

            // SQLの作成
            StringBuilder strTotalRecCntSQL = new StringBuilder();

            // The first query counts every row of the table regardless of masked columns or key.
            strTotalRecCntSQL.Append(" SELECT");
            strTotalRecCntSQL.Append("  COUNT(*) AS TOTAL_REC_CNT");
            strTotalRecCntSQL.Append(" FROM");
            strTotalRecCntSQL.AppendFormat("  [{0}]", EscapeIdentifier(argMaskTableInfo.MaskTable.TabName));


            // SQLの作成
            StringBuilder strDistinctSQL = new StringBuilder();

            // The second query counts the rows the update loop would process, with the same
            // derived-table form as the other overload.
            strDistinctSQL.Append(" SELECT");
            strDistinctSQL.Append("  COUNT(*) AS EXEC_REC_CNT");
            strDistinctSQL.Append(" FROM");
            strDistinctSQL.Append("  (");
            strDistinctSQL.Append("   SELECT");
            int cnt = 0;
            foreach (MaskColumn maskCol in argMaskTableInfo.MaskColumnList)
            {
                strDistinctSQL.AppendFormat(cnt > 0 ? " ,[{0}]" : " [{0}]", EscapeIdentifier(maskCol.ColName));
                cnt++;
            }
            strDistinctSQL.Append("   FROM");
            strDistinctSQL.AppendFormat("    [{0}]", EscapeIdentifier(argMaskTableInfo.MaskTable.TabName));
            // プライマリキーの指定が無い場合、「DISTINCT」する為の、対策
            if (argMaskTableInfo.IsUsePK == false)
            {
                // Here the grouping depends on the IsUsePK flag of the info object, not on the
                // table's actual key columns.
                strDistinctSQL.Append(" GROUP BY");
                cnt = 0;
                foreach (MaskColumn maskCol in argMaskTableInfo.MaskColumnList)
                {
                    strDistinctSQL.AppendFormat(cnt > 0 ? " ,[{0}]" : " [{0}]", EscapeIdentifier(maskCol.ColName));
                    cnt++;
                }
            }
            strDistinctSQL.Append("  ) AS SUM_RECORDS");

            // Both queries share this one connection and run one after the other; each reader is
            // closed before the next command executes.
            SqlConnection objRecConn = new SqlConnection(this._ConnectionString);

            try
            {
                try
                {
                    objRecConn.Open();
                }
                catch (Exception err)
                {
                    throw err;
                }


                SqlCommand objCmd = null;
                SqlDataReader objReader = null;

                // 総レコード件数を取得
                objCmd = new SqlCommand(strTotalRecCntSQL.ToString(), objRecConn);
                // The total count is read first; a failure here stops the method before the second
                // query runs.
                try
                {
                    objReader = objCmd.ExecuteReader();

                    while (objReader.Read())
                    {
                        argTotalRecCnt = Convert.ToInt32(objReader["TOTAL_REC_CNT"]);
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    if (objReader != null)
                    {
                        objReader.Close();
                    }
                }

                // 処理対象レコード件数を取得
                objCmd = new SqlCommand(strDistinctSQL.ToString(), objRecConn);
                // objReader is reassigned here; its first reader was already closed in the
                // previous finally block.
                try
                {
                    objReader = objCmd.ExecuteReader();

                    while (objReader.Read())
                    {
                        argExecuteRecCnt = Convert.ToInt32(objReader["EXEC_REC_CNT"]);
                    }
                }
                catch (Exception err)
                {
                    throw err;
                }
                finally
                {
                    if (objReader != null)
                    {
                        objReader.Close();
                    }
                }

            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // データベースを切断する
                if (objRecConn != null)
                {
                    if(objRecConn.State == ConnectionState.Open)
                    {
                        objRecConn.Close();
                    }
                }
            }

            // Every failure leaves by an exception, so true is the only return value.
            return true;
        }
    }
}
