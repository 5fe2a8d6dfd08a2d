// Oracle の代わり（スタブ）。OraDataController が呼ぶ System.Data.OracleClient のメンバーだけを、
// Mono.Data.Sqlite の SQLite データベースの上に作ったもの。本物の Oracle クライアントではない。
// ・Data Source（TNS 名）X は、TNS_ADMIN のフォルダー（無ければカレントフォルダー）の X.db。
// ・ユーザー ID とパスワードは確かめない。
// ・USER_OBJECTS などのディクショナリは、接続ごとに SQLite 自身のスキーマから TEMP VIEW で作る。
// ・ROWNUM <= n は LIMIT n にする。:NAME のパラメータと ROWID は SQLite がそのまま解する。
// ・リーダーは ExecuteReader で全行を読み切る（別接続の更新トランザクションとロックし合わないように）。
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
    public enum OracleType
    {
        Char,
        VarChar,
        Number,
        DateTime
    }

    public sealed class OracleConnection : IDisposable
    {
        /// <summary>Oracle のディクショナリビュー</summary>
        private const string DICTIONARY = @"
CREATE TEMP VIEW USER_OBJECTS AS
  SELECT name AS OBJECT_NAME, upper(type) AS OBJECT_TYPE FROM main.sqlite_master WHERE name NOT LIKE 'sqlite_%';
CREATE TEMP VIEW USER_TAB_COLUMNS AS
  SELECT TABLE_NAME, COLUMN_NAME, DATA_TYPE,
         CASE DATA_TYPE WHEN 'NUMBER' THEN 22 WHEN 'DATE' THEN 7 ELSE CAST(substr(T, instr(T, '(') + 1) AS INTEGER) END AS DATA_LENGTH,
         COLUMN_ID
  FROM (SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.type AS T, p.cid + 1 AS COLUMN_ID,
               upper(trim(CASE WHEN instr(p.type, '(') > 0 THEN substr(p.type, 1, instr(p.type, '(') - 1) ELSE p.type END)) AS DATA_TYPE
        FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table');
CREATE TEMP VIEW USER_CONS_COLUMNS AS
  SELECT 'PK_' || m.name AS CONSTRAINT_NAME, m.name AS TABLE_NAME, p.name AS COLUMN_NAME
    FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND p.pk > 0
  UNION ALL
  SELECT il.name, m.name, ii.name
    FROM main.sqlite_master m, pragma_index_list(m.name) il, pragma_index_info(il.name) ii WHERE m.type = 'table' AND il.origin = 'u'
  UNION ALL
  SELECT 'FK_' || m.name || '_' || fk.id, m.name, fk.""from""
    FROM main.sqlite_master m, pragma_foreign_key_list(m.name) fk WHERE m.type = 'table';
CREATE TEMP VIEW USER_CONSTRAINTS AS
  SELECT DISTINCT CONSTRAINT_NAME, CASE substr(CONSTRAINT_NAME, 1, 3) WHEN 'PK_' THEN 'P' WHEN 'FK_' THEN 'R' ELSE 'U' END AS CONSTRAINT_TYPE, TABLE_NAME
    FROM USER_CONS_COLUMNS
  UNION ALL
  SELECT 'CK_' || name, 'C', name FROM main.sqlite_master WHERE type = 'table' AND upper(sql) LIKE '%CHECK%(%';
CREATE TEMP VIEW USER_TRIGGERS AS
  SELECT name AS TRIGGER_NAME, tbl_name AS TABLE_NAME FROM main.sqlite_master WHERE type = 'trigger';
CREATE TEMP VIEW USER_INDEXES AS
  SELECT il.name AS INDEX_NAME, m.name AS TABLE_NAME, CASE WHEN il.""unique"" THEN 'UNIQUE' ELSE 'NONUNIQUE' END AS UNIQUENESS
    FROM main.sqlite_master m, pragma_index_list(m.name) il WHERE m.type = 'table';
CREATE TEMP VIEW USER_IND_COLUMNS AS
  SELECT il.name AS INDEX_NAME, m.name AS TABLE_NAME, ii.name AS COLUMN_NAME
    FROM main.sqlite_master m, pragma_index_list(m.name) il, pragma_index_info(il.name) ii WHERE m.type = 'table';";

        internal SqliteConnection Sqlite;

        public OracleConnection()
        {
            ConnectionString = "";
        }

        public OracleConnection(string argConnectionString)
        {
            ConnectionString = argConnectionString;
        }

        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            object objTns;
            builder.TryGetValue("Data Source", out objTns);
            string strFile = Path.Combine(Environment.GetEnvironmentVariable("TNS_ADMIN") ?? Directory.GetCurrentDirectory(), objTns + ".db");
            if (string.IsNullOrEmpty(objTns as string) || !File.Exists(strFile))
            {
                // The real client reports ORA-12154 as an OracleException, not an
                // InvalidOperationException.
                throw new InvalidOperationException("ORA-12154: TNS: 指定された接続識別子を解決できませんでした");
            }
            SqliteConnection conn = new SqliteConnection("Data Source=" + strFile + ";Version=3;Default Timeout=30");
            conn.Open();
            using (SqliteCommand cmd = new SqliteCommand(DICTIONARY, conn))
            {
                cmd.ExecuteNonQuery();
            }
            Sqlite = conn;
        }

        public void Close()
        {
            if (Sqlite != null)
            {
                Sqlite.Close();
                Sqlite = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(Sqlite.BeginTransaction());
        }
    }

    public sealed class OracleTransaction
    {
        internal SqliteTransaction Sqlite;

        internal OracleTransaction(SqliteTransaction argTransaction)
        {
            Sqlite = argTransaction;
        }

        public void Commit()
        {
            Sqlite.Commit();
        }

        public void Rollback()
        {
            Sqlite.Rollback();
        }
    }

    public sealed class OracleParameter
    {
        internal string Name;
        internal OracleType Type;

        public object Value { get; set; }
    }

    public sealed class OracleParameterCollection
    {
        internal List<OracleParameter> Items = new List<OracleParameter>();

        public OracleParameter this[string argName]
        {
            // An unknown name gives null in this stub; the real OracleParameterCollection throws
            // IndexOutOfRangeException.
            get { return Items.Find(p => p.Name == argName); }
        }

        /// <summary>
        /// Size and source column are ignored in this stub, while the real Add stores them on the
        /// parameter.
        /// </summary>
        public OracleParameter Add(string argName, OracleType argType, int argSize, string argSourceColumn)
        {
            return Add(argName, argType);
        }

        public OracleParameter Add(string argName, OracleType argType)
        {
            OracleParameter p = new OracleParameter();
            p.Name = argName;
            p.Type = argType;
            Items.Add(p);
            return p;
        }

        public OracleParameter AddWithValue(string argName, object argValue)
        {
            OracleParameter p = Add(argName, argValue is DateTime ? OracleType.DateTime : OracleType.VarChar);
            p.Value = argValue;
            return p;
        }
    }

    public sealed class OracleCommand
    {
        private string _Sql;
        private OracleConnection _Conn;

        public OracleCommand(string argSql, OracleConnection argConn)
        {
            _Sql = argSql;
            _Conn = argConn;
            Parameters = new OracleParameterCollection();
        }

        public OracleParameterCollection Parameters { get; private set; }
        public OracleTransaction Transaction { get; set; }
        public int CommandTimeout { get; set; }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public OracleDataReader ExecuteReader()
        {
            return new OracleDataReader(Fill(new DataTable()));
        }

        /// <summary>結果を全行 argTable に読み込みます。</summary>
        internal DataTable Fill(DataTable argTable)
        {
            using (SqliteCommand cmd = ToSqlite())
            using (SqliteDataReader rdr = cmd.ExecuteReader())
            {
                for (int i = 0; i < rdr.FieldCount; i++)
                {
                    // Every column is typed object in this stub, unlike the real client, which
                    // types columns from the result, e.g. decimal for NUMBER.
                    argTable.Columns.Add(rdr.GetName(i), typeof(object));
                }
                object[] values = new object[rdr.FieldCount];
                while (rdr.Read())
                {
                    rdr.GetValues(values);
                    argTable.Rows.Add(values);
                }
            }
            return argTable;
        }

        private SqliteCommand ToSqlite()
        {
            if (_Conn.Sqlite == null)
            {
                throw new InvalidOperationException("接続が開いていません。");
            }
            string strSql = Regex.Replace(_Sql, @"\bWHERE\s+ROWNUM\s*<=\s*(\d+)", "LIMIT $1", RegexOptions.IgnoreCase);
            SqliteCommand cmd = new SqliteCommand(strSql, _Conn.Sqlite);
            if (Transaction != null)
            {
                cmd.Transaction = Transaction.Sqlite;
            }
            foreach (OracleParameter p in Parameters.Items)
            {
                object value = p.Value ?? DBNull.Value;
                string strValue = value as string;
                // Oracle では空文字は NULL。数値と日付の文字列は型に合わせて変換する
                if (strValue == "")
                {
                    value = DBNull.Value;
                }
                else if (strValue != null && p.Type == OracleType.Number)
                {
                    value = decimal.Parse(strValue);
                }
                else if (strValue != null && p.Type == OracleType.DateTime)
                {
                    value = DateTime.Parse(strValue);
                }
                cmd.Parameters.Add(new SqliteParameter(p.Name, value));
            }
            return cmd;
        }
    }

    public sealed class OracleDataAdapter
    {
        public OracleDataAdapter(string argSql, OracleConnection argConn)
        {
            SelectCommand = new OracleCommand(argSql, argConn);
        }

        public OracleCommand SelectCommand { get; private set; }

        public int Fill(DataTable argTable)
        {
            return SelectCommand.Fill(argTable).Rows.Count;
        }
    }

    public sealed class OracleDataReader
    {
        private DataTable _Table;
        private int _Row = -1;

        internal OracleDataReader(DataTable argTable)
        {
            _Table = argTable;
        }

        public bool HasRows
        {
            get { return _Table.Rows.Count > 0; }
        }

        public object this[string argName]
        {
            get { return _Table.Rows[_Row][argName]; }
        }

        public bool Read()
        {
            _Row++;
            return _Row < _Table.Rows.Count;
        }

        /// <summary>
        /// Does nothing in this stub because the rows were already read in ExecuteReader; the real
        /// Close ends the open reader.
        /// </summary>
        public void Close()
        {
        }
    }
}
