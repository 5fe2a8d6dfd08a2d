/*
 * Connects to Oracle with a TNS name, user ID and password, lists the user's tables and columns,
 * reads rows, checks a table for triggers and foreign keys, and overwrites chosen columns with
 * masked values. Each of the three credential setters rebuilds one shared connection string.
 * Connect opens the main connection with it, and several helpers open and close their own
 * short-lived connections with it. ExecuteMaskTable reads rows on a second connection and updates
 * each row by ROWID on the main connection, committing in batches. Values are converted by
 * MaskCommon according to each column's rule, and callers can report progress or request a stop
 * through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;

using DBMaskCommon;

namespace DataControllerForOracle
{
    /// <summary>
    /// Oracle用データコントローラー
    /// </summary>
    public class OraDataController
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public OraDataController()
        {
            // The main connection is created once and reused across Connect and DisConnect cycles;
            // only its ConnectionString is replaced at each Connect.
            _OraConn = new OracleConnection();

            // Credentials start empty rather than null so that string.Format in the setters never
            // sees null; the connection string stays empty until a setter runs, and Connect checks
            // for that.
            _Tns = "";
            _UserID = "";
            _Password = "";

            // Starts at zero and is exposed read-only through StopMask.
            _IntStopMask = 0;
        }

        /// <summary>
        /// デストラクタ
        /// </summary>
        ~OraDataController()
        {
            // Only the main connection is disposed here; each helper method closes the connections
            // it opens itself.
            if (_OraConn != null)
            {
                _OraConn.Dispose();
            }
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 接続先TNS
        /// </summary>
        private string _Tns = "";
        public string Tns
        {
            get
            {
                return _Tns;
            }
            set
            {
                _Tns = value;

                // The full string is rebuilt from all three fields on every set, so the properties
                // can be assigned in any order; for example UserID "A", Password "B" and then Tns
                // "C" give "Password=B;User ID=A;Data Source=C;Persist Security Info=True;".
                _ConnectionString = string.Format("Password={0};User ID={1};Data Source={2};Persist Security Info=True;", _Password, _UserID, _Tns);
            }
        }

        /// <summary>
        /// ユーザーID
        /// </summary>
        private string _UserID = "";
        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;

                // A value set while connected only takes effect at the next Connect, because the
                // open connection keeps the string it was opened with.
                _ConnectionString = string.Format("Password={0};User ID={1};Data Source={2};Persist Security Info=True;", _Password, _UserID, _Tns);
            }
        }

        /// <summary>
        /// パスワード
        /// </summary>
        private string _Password = "";
        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;

                _ConnectionString = string.Format("Password={0};User ID={1};Data Source={2};Persist Security Info=True;", _Password, _UserID, _Tns);
            }
        }

        /// <summary>
        /// 接続文字列
        /// </summary>
        private string _ConnectionString = "";

        /// <summary>
        /// 接続状態
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // Any state other than Open, including Connecting, Broken or Closed, reports
                // false.
                if (_OraConn.State == ConnectionState.Open)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Oracle接続
        /// </summary>
        OracleConnection _OraConn;

        /// <summary>
        /// 処理停止フラグ
        /// </summary>
        private int _IntStopMask;
        /// <summary>
        /// Read-only; the field is set only by the constructor.
        /// </summary>
        public int StopMask
        {
            get
            {
                return _IntStopMask;
            }
        }

        #endregion

        #region エントリーポイント
        /// <summary>
        /// データベース接続
        /// </summary>
        /// <returns>true</returns>
        public bool Connect()
        {
            // An empty string means none of Tns, UserID or Password has been set yet; once any one
            // setter runs the string is non-empty, even if the other two are still blank.
            if (_ConnectionString == "")
            {
                throw new ArgumentNullException("接続文字列が指定されていません。\r\n接続文字列を指定して下さい。");
            }

            // A second Connect is refused rather than reusing the open connection; call DisConnect
            // first.
            if (this.IsConnected)
            {
                throw new System.InvalidOperationException("既にデータベースに接続しています。");
            }

            // Copied just before opening, so credential changes made since the last Connect are
            // picked up here.
            _OraConn.ConnectionString = _ConnectionString;

            try
            {
                _OraConn.Open();
            }
            catch (Exception e)
            {
                throw e;
            }

            // Failure is reported only through exceptions, so the result is always true when this
            // line is reached.
            return true;
        }

        /// <summary>
        /// データベース切断
        /// </summary>
        /// <returns>true</returns>
        public bool DisConnect()
        {
            // Returns false when there was nothing to close and true after a successful close;
            // neither case throws because of a closed connection.
            if (!this.IsConnected)
            {
                //接続していない場合は正常終了
                return false;
            }

            try
            {
                _OraConn.Close();
            }
            catch (Exception e)
            {
                throw e;
            }

            return true;
        }
        #endregion

        #region メソッド
 
        /// <summary>
        /// 指定DBのユーザーテーブル一覧情報取得
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllTable()
        {
            // The listing methods require Connect first, because they query through the main
            // connection.
            if (!this.IsConnected)
            {
                throw new System.InvalidOperationException("データベースに接続されていません。");
            }

            //SQLの作成
            string strSQL = "";
            // Lists tables owned by the connected user from USER_OBJECTS, sorted by name, in a
            // single column TBL_NM.
            strSQL += " SELECT";
            strSQL += "  OBJECT_NAME AS TBL_NM";
            strSQL += " FROM";
            strSQL += "  USER_OBJECTS";
            strSQL += " WHERE";
            strSQL += "  OBJECT_TYPE = 'TABLE'";
            strSQL += " ORDER BY";
            strSQL += "  OBJECT_NAME";

            //データテーブルにデータを取得する
            DataTable dt = new DataTable("ALL_TABLE");
            OracleDataAdapter adapter = new OracleDataAdapter(strSQL, _OraConn);

            try
            {
                adapter.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dt;
        }
 
        /// <summary>
        /// 指定DBのユーザーテーブルのカラム一覧情報取得（主キー、ユニークインデックス項目を除く）
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns></returns>
        public DataTable GetAllColumn(string argTableName)
        {
            // The result holds COL_NM, COL_TYP and COL_LEN for each remaining column, in table
            // order. Key columns are looked up first, each on its own helper connection, so they
            // can be filtered out.
            if (!this.IsConnected)
            {
                throw new System.InvalidOperationException("データベースに接続されていません。");
            }

            //主キー情報を取得
            List<string> pkList = this.GetPkNameList(argTableName);

            //ユニークインデックス情報を取得
            List<string> uniqueIndexList = this.GetUniqueIndexName(argTableName);

            //SQLの作成
            string strSQL = "";
            strSQL += " SELECT";
            strSQL += "   COLUMN_NAME AS COL_NM";
            strSQL += "  ,DATA_TYPE   AS COL_TYP";
            strSQL += "  ,DATA_LENGTH AS COL_LEN";
            strSQL += " FROM";
            strSQL += "  USER_TAB_COLUMNS";
            strSQL += " WHERE";
            // Each excluded column becomes its own bind variable rather than text. For example,
            // key columns ID and CODE plus unique column MAIL give "AND (1 = 1 AND COLUMN_NAME <>
            // :PK_0 AND COLUMN_NAME <> :PK_1) AND (1 = 1 AND COLUMN_NAME <> :UQ_0)".
            strSQL += "  TABLE_NAME = :TABLE_NAME";

            //主キー情報を条件に加える
            if (pkList.Count > 0)
            {
                strSQL += "  AND";
                strSQL += "  (";
                // "1 = 1" lets every following condition start with AND, whatever the number of
                // excluded columns.
                strSQL += "   1 = 1";
                for (int pkIdx = 0; pkIdx < pkList.Count; pkIdx++)
                {
                    strSQL += "   AND";
                    strSQL += string.Format("    COLUMN_NAME <> :PK_{0}", pkIdx);
                }
                strSQL += "  )";
            }

            //ユニークインデックスを条件に加える
            if (uniqueIndexList.Count > 0)
            {
                strSQL += "  AND";
                strSQL += "  (";
                strSQL += "   1 = 1";
                for (int uqIdx = 0; uqIdx < uniqueIndexList.Count; uqIdx++)
                {
                    strSQL += "   AND";
                    strSQL += string.Format("    COLUMN_NAME <> :UQ_{0}", uqIdx);
                }
                strSQL += "  )";
            }
            strSQL += " ORDER BY";
            strSQL += "  COLUMN_ID";

            //データテーブルにデータを取得する
            DataTable dt = new DataTable("ALL_COLUMN");
            OracleDataAdapter adapter = new OracleDataAdapter(strSQL, _OraConn);
            // A null table name is bound as DBNull, and TABLE_NAME = NULL matches no row, so the
            // result is empty rather than an error.
            adapter.SelectCommand.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);
            for (int pkIdx = 0; pkIdx < pkList.Count; pkIdx++)
            {
                // Parameter names must match the :PK_n and :UQ_n placeholders built above by the
                // same index. A column that is both a key and uniquely indexed appears in both
                // lists; the repeated condition changes nothing.
                adapter.SelectCommand.Parameters.AddWithValue(string.Format(":PK_{0}", pkIdx), pkList[pkIdx]);
            }
            for (int uqIdx = 0; uqIdx < uniqueIndexList.Count; uqIdx++)
            {
                adapter.SelectCommand.Parameters.AddWithValue(string.Format(":UQ_{0}", uqIdx), uniqueIndexList[uqIdx]);
            }

            try
            {
                adapter.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// 選択されたユーザーテーブルのレコード一覧情報取得
        /// </summary>
        /// <param name="argTableName"></param>
        /// <param name="argColNameList"></param>
        /// <param name="argTopOrderCnt"></param>
        /// <returns></returns>
        public DataTable GetRecord(string argTableName, List<string> argColNameList, int argTopOrderCnt)
        {
            if (!this.IsConnected)
            {
                throw new System.InvalidOperationException("データベースに接続されていません。");
            }

            //取得カラムの作成
            string colNames = "";
            // Names are joined with commas; for ["A", "B"] the list becomes " A  , B". An empty
            // list leaves the select list blank.
            foreach (string colName in argColNameList)
            {
                if (colNames != "")
                {
                    colNames += "  ,";
                }

                colNames += string.Format(" {0}", colName);
            }

            //SQLの作成
            string strSQL = "";
            strSQL += " SELECT";
            strSQL += string.Format("   {0}", colNames);
            strSQL += " FROM";
            // The table and column names are placed into the SQL text as given, because bind
            // variables can carry only values, not identifiers.
            strSQL += string.Format("  {0}", argTableName);
            // ROWNUM caps the number of rows returned, with no ORDER BY, so which rows come back
            // is up to the database. For example, 100 adds "WHERE ROWNUM <= 100", and zero or a
            // negative count returns all rows.
            if (argTopOrderCnt > 0)
            {
                strSQL += " WHERE";
                strSQL += string.Format("  ROWNUM <= {0}", argTopOrderCnt);
            }

            //データテーブルにデータを取得する
            DataTable dt = new DataTable("ALL_RECORDS");
            OracleDataAdapter adapter = new OracleDataAdapter(strSQL, _OraConn);

            try
            {
                adapter.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dt;
        }

        /// <summary>
        /// 設定テーブルの情報を元にSELECT、UPDATE文を作成し実行（主キー無しでも可）
        /// </summary>
        /// <param name="argTable"></param>
        /// <param name="argColumnList"></param>
        /// <param name="argExecuteMaskRecordCallback"></param>
        /// <param name="argGetStopMaskFlgCallback"></param>
        /// <returns></returns>
        public bool ExecuteMaskTable(MaskTable argTable, List<MaskColumn> argColumnList, MaskCommon.ExecuteMaskRecordCallback argExecuteMaskRecordCallback, MaskCommon.GetStopMaskFlgCallback argGetStopMaskFlgCallback)
        {
            // When set, the final commit after the loop is skipped.
            bool isStop = false;
            
            //マスク項目情報クラスのインスタンスを生成
            MaskTableInfo maskTableInfo = new MaskTableInfo();
            maskTableInfo.MaskTable = argTable;
            maskTableInfo.MaskColumnList = argColumnList;
            maskTableInfo.IsUsePK = true;

            //総処理件数取得
            int updateCnt = GetTotalRecordCount(argTable,argColumnList);

            //SQLの作成
            OracleCommand orclCmd = null;
            // The total from the count query is passed to the per-row callback for progress. The
            // statement takes the form "UPDATE T SET C1 = :C1 ,C2 = :C2 WHERE 1 = 1 AND ROWID =
            // :ORG_ID".
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append(" UPDATE");
            sbSql.AppendFormat(" {0}", argTable.TabName);
            sbSql.Append(" SET");

            int updateColCnt = 0;
            foreach (MaskColumn maskColumn in argColumnList)
            {
                // Each bind variable is named after its column, so argColumnList must not repeat a
                // column. For example, NAME and TEL give " NAME = :NAME ,TEL = :TEL".
                sbSql.AppendFormat((updateColCnt == 0 ? " {0} = :{1}" : " ,{0} = :{1}"), maskColumn.ColName, maskColumn.ColName);
                ++updateColCnt;
            }

            sbSql.Append(" WHERE");
            sbSql.Append("  1 = 1");
            // Rows are matched by ROWID, so tables without a primary key can be masked too.
            sbSql.Append(" AND ROWID = :ORG_ID");

            orclCmd = new OracleCommand(sbSql.ToString(), _OraConn);

            foreach (MaskColumn maskColumn in argColumnList)
            {
                //バインド変数に紐づくカラムの属性情報を取得
                OracleType oracleType;
                int fieldSize;
                // Each call opens a separate connection for the dictionary lookup. The boolean
                // result is not checked, so a column not found keeps the defaults VarChar and size
                // 0.
                this.GetColumnInfo(argTable.TabName, maskColumn.ColName, out oracleType, out fieldSize);

                // The fourth argument sets the parameter's source column. Its value is still
                // assigned explicitly for every row in the loop below.
                orclCmd.Parameters.Add(string.Format(":{0}", maskColumn.ColName), oracleType, fieldSize, maskColumn.ColName);
            }

            // The ROWID read from the reader is bound as text.
            orclCmd.Parameters.Add(":ORG_ID", OracleType.VarChar);

            //SQLの作成
            StringBuilder sbSqlSelect = new StringBuilder();

            sbSqlSelect.Append(" SELECT");
            // The ROWID is aliased ROW_ID and read back for each row to fill :ORG_ID.
            sbSqlSelect.Append(string.Format("   ROWID ROW_ID"));
            foreach (MaskColumn maskColumn in argColumnList)
            {
                sbSqlSelect.Append(string.Format("  ,{0}", maskColumn.ColName));
            }

            sbSqlSelect.Append(" FROM");
            sbSqlSelect.Append(string.Format("  {0}", argTable.TabName));

            //接続（SELECT用）
            OracleConnection conn = new OracleConnection(_ConnectionString);
            // A separate reading connection keeps the reader open while the updates run inside a
            // transaction on the main connection.
            conn.Open();

            //SELECTコマンド生成
            OracleCommand cmd = new OracleCommand(sbSqlSelect.ToString(), conn);

            OracleDataReader orclRdr = null;

            //処理SQL実行（SELECT）
            try
            {
                orclRdr = cmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                // If the SELECT fails, the reading connection is closed before the exception is
                // rethrown; no transaction has been started at this point.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }

                throw ex;
            }
            
            //トランザクション開始
            OracleTransaction transaction = _OraConn.BeginTransaction();

            //処理SQL実行（UPDATE）
            orclCmd.CommandTimeout = 0;
            // A timeout of 0 means the update waits without limit. The transaction must be
            // assigned because a command on a connection with an open local transaction has to be
            // enlisted in it.
            orclCmd.Transaction = transaction;

            //総繰り返し件数は 1 から始まっているので0で初期化は不要
            int loopCount = 1;

            try
            {
                // Before each row, Windows messages are pumped with DoEvents so the UI stays
                // responsive and the stop callback can see a user's request before the row is
                // changed.
                while (orclRdr.Read())
                {
                    //処理を一時的に解放する
                    Application.DoEvents();

                    //処理停止フラグ
                    if (argGetStopMaskFlgCallback != null && argGetStopMaskFlgCallback() > 0)
                    {
                        //処理停止フラグが一つ以上ある場合は処理を停止する（両方の条件を満たした場合の行だけかもしれないが1行分もRollbackする）
                        transaction.Rollback();

                        isStop = true;

                        // Only the current uncommitted batch is rolled back; batches committed
                        // earlier stay committed. The finally block still closes the reader and
                        // the reading connection, but the final commit and the log line are
                        // skipped.
                        return false;
                    }

                    foreach (MaskColumn maskColumn in argColumnList)
                    {
                        //指定されたルールのデータタイプによって処理を分ける
                        switch (MaskCommon.RuleList[maskColumn.RuleTitle].DataType)
                        {
                            // The rule's data type picks the converter. For any other data type no
                            // value is assigned, so that parameter keeps whatever it last held.
                            case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                                orclCmd.Parameters[string.Format(":{0}", maskColumn.ColName)].Value = MaskCommon.ConvertString(orclRdr[maskColumn.ColName].ToString(), maskColumn);
                                break;
                            case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                                // The number and date converters also receive loopCount, which is
                                // the 1-based number of the current row.
                                orclCmd.Parameters[string.Format(":{0}", maskColumn.ColName)].Value = MaskCommon.ConvertNumber(orclRdr[maskColumn.ColName].ToString(), maskColumn, loopCount);
                                break;
                            case MaskCommon.RULE_DATATYPE_KIND_DATE:
                                //データ更新する日付が存在しない場合はNullを
                                if (MaskCommon.ConvertDateTime(orclRdr[maskColumn.ColName].ToString(), maskColumn, loopCount) == "")
                                {
                                    orclCmd.Parameters[string.Format(":{0}", maskColumn.ColName)].Value = DBNull.Value;
                                }
                                else
                                {
                                    orclCmd.Parameters[string.Format(":{0}", maskColumn.ColName)].Value = MaskCommon.ConvertDateTime(orclRdr[maskColumn.ColName].ToString(), maskColumn, loopCount);
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // The ROWID read from the same row ties the update to the row whose values
                    // were just converted.
                    orclCmd.Parameters[":ORG_ID"].Value = orclRdr["ROW_ID"];

                    //データ更新
                    orclCmd.ExecuteNonQuery();

                    //テーブルごとの繰り返し
                    if (argExecuteMaskRecordCallback != null)
                    {
                        // The callback receives the row number before it is incremented, so it
                        // runs from 1 to the row count, together with the total from the count
                        // query.
                        argExecuteMaskRecordCallback(argTable, argColumnList, loopCount, updateCnt);
                    }

                    loopCount++;

                    //指定されたコミット数ごとにコミット
                    if (MaskConfig.IntCommit <= 0 || (loopCount - 1) % MaskConfig.IntCommit == 0)
                    {
                        // loopCount has already been incremented, so loopCount - 1 is the number
                        // of rows done. With IntCommit = 100, commits follow rows 100, 200 and so
                        // on; with zero or less, a commit follows every row. A new transaction
                        // starts at once and is reassigned to the command.
                        transaction.Commit();

                        transaction = _OraConn.BeginTransaction();

                        orclCmd.Transaction = transaction;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure rolls back only the open batch before rethrowing; rows from earlier
                // commits remain masked.
                transaction.Rollback();

                isStop = true;

                throw ex;
            }
            finally
            {
                // The reader is closed before its connection; this runs on success, on stop and on
                // error.
                if (orclRdr != null)
                {
                    //覚えたオブジェクトは吐き出す
                    orclRdr.Close();
                }

                //接続先解放（SELECT用）
                conn.Close();
            }

            // Commits the last partial batch. When the row count is an exact multiple of
            // IntCommit, this commits an empty transaction.
            if (!isStop)
            {
                //トランザクション確定
                transaction.Commit();
            }

            //ログ出力
            MaskCommon.WriteLog(string.Format("{0}件のデータを処理しました。", loopCount - 1));

            // This is reached only when the loop finishes without a stop request or an exception.
            return true;
        }
        #endregion

        /// <summary>
        /// トリガー使用チェック
        /// </summary>
        /// <param name="argTableName"></param>
        /// <returns></returns>
        public bool IsUsedTrigger(string argTableName)
        {
            //SQL文作成
            string strSQL = "";
            // Any row in USER_TRIGGERS for the table makes the result true. It queries through the
            // main connection without an IsConnected check; DbDataAdapter.Fill opens and closes a
            // closed connection by itself.
            strSQL += "select ";
            strSQL += "  TRIGGER_NAME ";
            strSQL += " ,TABLE_NAME ";
            strSQL += "from ";
            strSQL += "  USER_TRIGGERS ";
            strSQL += "where ";
            strSQL += " TABLE_NAME = :TABLE_NAME";

            //データテーブルにデータを取得する
            DataTable dt = new DataTable("IS_USED_TR");
            OracleDataAdapter adapter = new OracleDataAdapter(strSQL, _OraConn);
            adapter.SelectCommand.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);

            try
            {
                adapter.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // The row count is all that matters here; trigger names are fetched but not returned.
            if (dt.Rows.Count == 0)
            {
                //データが見つからなかった。
                return false;
            }

            //データが見つかった場合
            return true;
        }

        /// <summary>
        /// FK使用チェック
        /// </summary>
        /// <param name="argTableName"></param>
        /// <returns></returns>
        public bool IsUsedForeignKey(string argTableName)
        {
            //SQL文作成
            string strSQL = "";
            strSQL += "select ";
            strSQL += "  CONSTRAINT_NAME ";
            strSQL += " ,TABLE_NAME ";
            strSQL += "from ";
            strSQL += "  USER_CONSTRAINTS ";
            strSQL += "where ";
            // 'R' selects referential constraints, meaning foreign keys declared on this table
            // that point to another table; keys in other tables that point at this one are not
            // counted.
            strSQL += "  CONSTRAINT_TYPE ='R' ";
            strSQL += "and ";
            strSQL += " TABLE_NAME = :TABLE_NAME";

            //データテーブルにデータを取得する
            DataTable dt = new DataTable("IS_USED_FK");
            OracleDataAdapter adapter = new OracleDataAdapter(strSQL, _OraConn);
            adapter.SelectCommand.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);

            try
            {
                adapter.Fill(dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            if (dt.Rows.Count == 0)
            {
                //データが見つからなかった
                return false;
            }

            //データが見つかった場合
            return true;
        }

        #region プライベートメソッド
        /// <summary>
        /// 指定DBの主キー一覧情報取得
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>List</returns>
        private List<string> GetPkNameList(string argTableName)
        {
            //返却用リストの初期化
            List<string> result = new List<string>();

            //コネクションを作成
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = _ConnectionString;

            try
            {
                //接続
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //カラムの主キー情報を取得
            string strSQL = "";

            //SQL文作成
            strSQL += " SELECT";
            // Opens its own connection from the shared string, so it works whether or not Connect
            // has been called.
            strSQL += "  cc.column_name";
            strSQL += " FROM";
            strSQL += "   user_constraints c";
            strSQL += "  ,user_cons_columns cc";
            strSQL += " WHERE";
            strSQL += "  c.table_name = cc.table_name";
            strSQL += "  AND";
            strSQL += "  c.constraint_name = cc.constraint_name";
            strSQL += "  AND";
            strSQL += "  c.table_name = :TABLE_NAME";
            strSQL += "  AND";
            // 'P' restricts the result to primary-key constraints; columns come back sorted by
            // name, not by their position in the key.
            strSQL += "  c.constraint_type = 'P'";
            strSQL += " ORDER BY";
            strSQL += "  cc.table_name, cc.column_name";

            //SQL事前準備
            OracleCommand command;
            command = new OracleCommand(strSQL, conn);
            command.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);

            OracleDataReader reader = null;

            try
            {
                //処理SQL実行
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    // Every column of the key is added, so a composite key yields several names.
                    result.Add(reader["column_name"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    //オブジェクトを破棄
                    reader.Close();
                }

                if (conn.State == ConnectionState.Open)
                {
                    //接続を切断
                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// カラムのデータ型 を取得する
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <param name="argColumnName">カラム名</param>
        /// <param name="argDbType">属性タイプ</param>
        /// <param name="argFieldSize">属性タイプのサイズ</param>
        /// <returns>True</returns>
        private bool GetColumnInfo(string argTableName, string argColumnName, out OracleType argDbType, out int argFieldSize)
        {
            // These defaults are what the caller receives when the column is not found or its type
            // is not mapped below.
            argDbType = OracleType.VarChar;

            argFieldSize = 0;

            //コネクションを作成
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = _ConnectionString;

            try
            {
                //接続
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //カラムの属性情報を取得
            string strSQL = "";

            //SQL文作成
            strSQL += " SELECT";
            strSQL += "   COLUMN_NAME AS COL_NM";
            strSQL += "  ,DATA_TYPE   AS COL_TYP";
            strSQL += "  ,DATA_LENGTH AS COL_LEN";
            strSQL += " FROM";
            strSQL += "  USER_TAB_COLUMNS";
            strSQL += " WHERE";
            strSQL += "  TABLE_NAME = :TABLE_NAME";
            strSQL += "  AND";
            strSQL += "  COLUMN_NAME = :COLUMN_NAME";
            strSQL += " ORDER BY";
            strSQL += "  COLUMN_ID";

            //SQL事前準備
            OracleCommand command;
            command = new OracleCommand(strSQL, conn);
            command.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);
            command.Parameters.AddWithValue(":COLUMN_NAME", (object)argColumnName ?? DBNull.Value);

            OracleDataReader reader = null;

            try
            {
                //処理SQL実行
                reader = command.ExecuteReader();

                // No matching row returns false with the defaults still set.
                if (!reader.HasRows)
                {
                    return false;
                }

                while (reader.Read())
                {
                    // Only CHAR, VARCHAR2, NUMBER and DATE are mapped. Any other type, such as
                    // NVARCHAR2, keeps VarChar.
                    switch (reader["COL_TYP"].ToString().ToUpper())
                    {
                        case "CHAR":
                            argDbType = OracleType.Char;
                            break;
                        case "VARCHAR2":
                            argDbType = OracleType.VarChar;
                            break;
                        case "NUMBER":
                            argDbType = OracleType.Number;
                            break;
                        case "DATE":
                            argDbType = OracleType.DateTime;
                            break;
                        default:
                            break;
                    }

                    // DATA_LENGTH comes from the dictionary in bytes; for NUMBER and DATE it is
                    // the internal storage length, not a display width.
                    argFieldSize = Convert.ToInt32(reader["COL_LEN"]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    //オブジェクトを破棄
                    reader.Close();
                }

                if (conn.State == ConnectionState.Open)
                {
                    //接続を切断
                    conn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// 選択されたテーブルの全データコード件数取得
        /// </summary>
        /// <param name="argTable"></param>
        /// <param name="argColumnList"></param>
        /// <returns></returns>
        private int GetTotalRecordCount(MaskTable argTable, List<MaskColumn> argColumnList)
        {
            //SQL作成
            StringBuilder sbSql = new StringBuilder();
            // The subquery selects the masked columns, but the count is the same as counting the
            // whole table. A misspelled column makes this query fail before any update begins. For
            // columns A and B the query is "SELECT COUNT(*) AS REC_CNT FROM ( SELECT A ,B FROM T
            // )".
            sbSql.Append(" SELECT");
            sbSql.Append("  COUNT(*) AS REC_CNT");
            sbSql.Append(" FROM");
            sbSql.Append("  (");
            sbSql.Append("   SELECT");

            int i = 0;
            foreach (MaskColumn maskColumn in argColumnList)
            {
                sbSql.AppendFormat((i > 0 ? " ,{0}" : " {0}"), maskColumn.ColName);
                ++i;
            }

            sbSql.Append("   FROM");
            sbSql.AppendFormat("    {0}", argTable.TabName);
            sbSql.Append("  )");

            OracleConnection conn = new OracleConnection(_ConnectionString);
            // A short-lived connection of its own, closed in the finally block below.
            conn.Open();

            //取得テーブル
            OracleDataAdapter adapter = new OracleDataAdapter(sbSql.ToString(), conn);
            DataTable dt = new DataTable("TOTAL_REC_CNT");

            int result = 0;

            try
            {
                adapter.Fill(dt);

                foreach (DataRow dr in dt.Rows)
                {
                    // COUNT(*) returns exactly one row, so the loop assigns once.
                    result = Convert.ToInt32(dr["REC_CNT"]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        /// <summary>
        /// 選択されたテーブルの全データコード件数取得、更新データコード件数取得
        /// </summary>
        /// <param name="argMaskTableInfo"></param>
        /// <param name="argTotalRecCnt"></param>
        /// <param name="argExecuteRecCnt"></param>
        /// <returns></returns>
        private bool GetTotalRecordCount(MaskTableInfo argMaskTableInfo, out int argTotalRecCnt, out int argExecuteRecCnt)
        {
            // Both counts start at zero, so they stay zero if a query returns no row before an
            // exception.
            argTotalRecCnt = 0;
            argExecuteRecCnt = 0;

            //SQL作成
            StringBuilder sbTotalSql = new StringBuilder();
            sbTotalSql.Append(" SELECT");
            sbTotalSql.Append("  COUNT(*) AS TOTAL_REC_CNT");
            sbTotalSql.Append(" FROM");
            // Counts every row of the table.
            sbTotalSql.AppendFormat("  {0}", argMaskTableInfo.MaskTable.TabName);

            //SQL作成
            StringBuilder sbExecSql = new StringBuilder();
            sbExecSql.Append(" SELECT");
            sbExecSql.Append("  COUNT(*) AS EXEC_REC_CNT");
            sbExecSql.Append(" FROM");
            sbExecSql.Append("  (");
            // Counts rows through a subquery over the listed columns; the row count matches the
            // total, and the query fails if any listed column is missing.
            sbExecSql.Append("   SELECT");

            int i = 0;
            foreach (MaskColumn maskColumn in argMaskTableInfo.MaskColumnList)
            {
                sbExecSql.AppendFormat((i > 0 ? " ,{0}" : " {0}"), maskColumn.ColName);
                ++i;
            }

            sbExecSql.Append("   FROM");
            sbExecSql.AppendFormat("    {0}", argMaskTableInfo.MaskTable.TabName);

            sbExecSql.Append("  )");

            OracleConnection conn = new OracleConnection(_ConnectionString);

            try
            {
                // Inner try blocks close each reader before the next query reuses the same
                // connection; the outer finally closes the connection.
                try
                {
                    //接続を開く
                    conn.Open();
                }
                catch (Exception ex)
                {
                    throw ex;
                }

                //取得テーブル全レコード
                OracleCommand command = null;
                OracleDataReader reader = null;

                try
                {
                    command = new OracleCommand(sbTotalSql.ToString(), conn);

                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        argTotalRecCnt = Convert.ToInt32(reader["TOTAL_REC_CNT"]);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                //取得テーブル指定項目
                try
                {
                    command = new OracleCommand(sbExecSql.ToString(), conn);

                    reader = command.ExecuteReader();

                    while (reader.Read())
                    {
                        argExecuteRecCnt = Convert.ToInt32(reader["EXEC_REC_CNT"]);
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The connection is closed only if it actually opened, whichever query failed.
                if (conn != null && conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            //正常終了した場合はtrueを返す
            return true;
        }

        /// <summary>
        /// 指定DBの制約名一覧情報取得
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>List</returns>
        private List<string> GetConstraintsName(string argTableName)
        {
            //返却用リストの初期化
            List<string> result = new List<string>();

            //コネクションを作成
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = _ConnectionString;

            try
            {
                //接続
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //主キー以外の制約カラム情報を取得
            string strSQL = "";

            //SQL文作成
            strSQL += "select ";
            // Returns columns that belong to any constraint other than the primary key, such as
            // unique, check or foreign-key constraints. A column in several constraints appears
            // once for each.
            strSQL += "  COLUMN_NAME ";
            strSQL += "from ";
            strSQL += "  USER_CONS_COLUMNS ";
            strSQL += "left join ";
            strSQL += "  USER_CONSTRAINTS ";
            strSQL += "on ";
            strSQL += "  USER_CONSTRAINTS.CONSTRAINT_NAME = USER_CONS_COLUMNS.CONSTRAINT_NAME ";
            strSQL += "where ";
            strSQL += " USER_CONS_COLUMNS.TABLE_NAME = :TABLE_NAME ";
            strSQL += "and ";
            // The WHERE test on CONSTRAINT_TYPE keeps only rows that found a matching constraint.
            strSQL += "  USER_CONSTRAINTS.CONSTRAINT_TYPE <> 'P' ";

            //SQL事前準備
            OracleCommand command;
            command = new OracleCommand(strSQL, conn);
            command.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);

            OracleDataReader reader = null;

            try
            {
                //処理SQL実行
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    result.Add(reader["COLUMN_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    //オブジェクトを破棄
                    reader.Close();
                }

                if (conn.State == ConnectionState.Open)
                {
                    //接続を切断
                    conn.Close();
                }
            }

            return result;
        }

        /// <summary>
        /// 指定DBのユニークインデックス一覧情報取得
        /// </summary>
        /// <param name="argTableName">テーブル名</param>
        /// <returns>List</returns>
        private List<string> GetUniqueIndexName(string argTableName)
        {
            //返却用リストの初期化
            List<string> result = new List<string>();

            //コネクションを作成
            OracleConnection conn = new OracleConnection();
            conn.ConnectionString = _ConnectionString;

            try
            {
                //接続
                conn.Open();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            //カラムのユニークインデックス情報を取得
            string strSQL = "";

            //SQL文作成
            strSQL = "";
            // Returns every column of every unique index on the table. This can include the index
            // that backs a primary key, and each column of a composite unique index is listed on
            // its own.
            strSQL += "select ";
            strSQL += "  COLUMN_NAME ";
            strSQL += "from ";
            strSQL += "  USER_IND_COLUMNS ";
            strSQL += "inner join ";
            strSQL += "  USER_INDEXES ";
            strSQL += "on ";
            strSQL += "  USER_INDEXES.INDEX_NAME = user_ind_columns.INDEX_NAME ";
            strSQL += "where ";
            strSQL += " USER_IND_COLUMNS.TABLE_NAME = :TABLE_NAME ";
            strSQL += "and ";
            // Duplicates are possible when a column is in more than one unique index; GetAllColumn
            // then adds a repeated condition, which changes nothing.
            strSQL += "  USER_INDEXES.UNIQUENESS = 'UNIQUE' ";

            //SQL事前準備
            OracleCommand command;
            command = new OracleCommand(strSQL, conn);
            command.Parameters.AddWithValue(":TABLE_NAME", (object)argTableName ?? DBNull.Value);

            OracleDataReader reader = null;

            try
            {
                //処理SQL実行
                reader = command.ExecuteReader();

                while (reader.Read())
                {
                    result.Add(reader["COLUMN_NAME"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (reader != null)
                {
                    //オブジェクトを破棄
                    reader.Close();
                }

                if (conn.State == ConnectionState.Open)
                {
                    //接続を切断
                    conn.Close();
                }
            }

            return result;
        }
        #endregion
    }
}
