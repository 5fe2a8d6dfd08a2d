// SQL Server の代わり（スタブ）。本物の SQL Server ではなく、SqlDataController と DataController が
// 送るものだけを受ける小さな TDS サーバー。データの仕事はすべて Mono.Data.Sqlite の SQLite に任せる。
// ・使い方: mono SqlServerStub.exe ポート フォルダー ユーザー パスワード（127.0.0.1 だけで待ち受ける）
// ・データベース X（Initial Catalog）はフォルダーの X.db。ログインはコマンドラインのユーザーとパスワードだけ。
// ・TLS は使わない（PRELOGIN で暗号化なしと答える）。1 接続 1 スレッド、1 接続 1 SQLite 接続。
// ・sysobjects、syscolumns、sys.tables などのカタログと sp_pkeys などは、ログイン時に SQLite 自身の
//   スキーマから作る TEMP VIEW で答える。結果は全行を読んでから送る。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace DBMask.Stubs.SqlServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("使い方: SqlServerStub.exe ポート フォルダー ユーザー パスワード");
                Environment.Exit(2);
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("SqlServerStub: 127.0.0.1," + args[0]);
            while (true)
            {
                Session session = new Session(listener.AcceptTcpClient(), args[1], args[2], args[3]);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }

    /// <summary>
    /// 1 つのクライアント接続
    /// </summary>
    internal class Session
    {
        private const int PACKET_SIZE = 4096;
        private static readonly Encoding Ansi = Encoding.GetEncoding(932);
        /// <summary>Japanese_CI_AS（LCID 0x0411、コードページ 932）</summary>
        private static readonly byte[] Collation = { 0x11, 0x04, 0xD0, 0x00, 0x00 };
        private static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        /// <summary>SQL Server のカタログを SQLite のスキーマから作るビュー</summary>
        private const string CATALOG = @"
CREATE TEMP VIEW systypes_base(name, xtype, length) AS VALUES
  ('bigint', 127, 8), ('bit', 104, 1), ('char', 175, 0), ('date', 40, 3), ('datetime', 61, 8), ('datetime2', 42, 8),
  ('datetimeoffset', 43, 10), ('decimal', 106, 9), ('float', 62, 8), ('int', 56, 4), ('money', 60, 8), ('nchar', 239, 0),
  ('ntext', 99, 16), ('numeric', 108, 9), ('nvarchar', 231, 0), ('real', 59, 4), ('smalldatetime', 58, 4),
  ('smallint', 52, 2), ('smallmoney', 122, 4), ('text', 35, 16), ('tinyint', 48, 1), ('varchar', 167, 0);
CREATE TEMP VIEW systypes AS
  SELECT name, xtype, xtype AS xusertype, length FROM systypes_base UNION ALL SELECT 'sysname', 231, 256, 256;
CREATE TEMP VIEW sysobjects AS
  SELECT rowid AS id, name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype
  FROM main.sqlite_master WHERE type IN ('table', 'view', 'trigger') AND name NOT LIKE 'sqlite_%';
CREATE TEMP VIEW syscolumns AS
  SELECT c.id, c.name, st.xtype, st.xusertype, c.colorder,
         CASE WHEN st.length > 0 THEN st.length WHEN c.arg = 'MAX' THEN -1
              WHEN st.name IN ('nchar', 'nvarchar') THEN 2 * CAST(c.arg AS INTEGER) ELSE CAST(c.arg AS INTEGER) END AS length
  FROM (SELECT m.rowid AS id, p.name, p.cid + 1 AS colorder,
               lower(trim(CASE WHEN instr(p.type, '(') > 0 THEN substr(p.type, 1, instr(p.type, '(') - 1) ELSE p.type END)) AS base,
               upper(trim(replace(substr(p.type, instr(p.type, '(') + 1), ')', ''))) AS arg
        FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table') c
  JOIN systypes st ON st.name = c.base;
CREATE TEMP VIEW sys_tables AS
  SELECT rowid AS object_id, name FROM main.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%';
CREATE TEMP VIEW sys_triggers AS
  SELECT t.rowid AS object_id, t.name, m.rowid AS parent_id
  FROM main.sqlite_master t JOIN main.sqlite_master m ON m.type = 'table' AND m.name = t.tbl_name WHERE t.type = 'trigger';
CREATE TEMP VIEW sys_check_constraints AS
  SELECT 'CK_' || name AS name, rowid AS parent_object_id FROM main.sqlite_master WHERE type = 'table' AND upper(sql) LIKE '%CHECK%(%';
CREATE TEMP VIEW SP_PKEYS AS
  SELECT m.name AS TABLE_NAME, p.name AS COLUMN_NAME, p.pk AS KEY_SEQ
  FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table' AND p.pk > 0 ORDER BY m.name, p.pk;
CREATE TEMP VIEW SP_STATISTICS AS
  SELECT m.name AS TABLE_NAME, 1 - il.""unique"" AS NON_UNIQUE, il.name AS INDEX_NAME, ii.name AS COLUMN_NAME
  FROM main.sqlite_master m, pragma_index_list(m.name) il, pragma_index_info(il.name) ii WHERE m.type = 'table'
  UNION ALL SELECT TABLE_NAME, 0, 'PK_' || TABLE_NAME, COLUMN_NAME FROM SP_PKEYS;
CREATE TEMP VIEW SP_FKEYS AS
  SELECT fk.""table"" AS PKTABLE_NAME, fk.""to"" AS PKCOLUMN_NAME, m.name AS FKTABLE_NAME, fk.""from"" AS FKCOLUMN_NAME
  FROM main.sqlite_master m, pragma_foreign_key_list(m.name) fk WHERE m.type = 'table';";

        private TcpClient _Client;
        private NetworkStream _Stream;
        private string _Folder;
        private string _User;
        private string _Password;
        private SqliteConnection _Db;
        private SqliteTransaction _Tran;
        private long _TranId;
        private MemoryStream _Out = new MemoryStream();
        private BinaryWriter W;

        public Session(TcpClient argClient, string argFolder, string argUser, string argPassword)
        {
            _Client = argClient;
            _Stream = argClient.GetStream();
            _Folder = argFolder;
            _User = argUser;
            _Password = argPassword;
            W = new BinaryWriter(_Out, Encoding.Unicode);
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] msg;
                while ((msg = ReadMessage(out type)) != null)
                {
                    switch (type)
                    {
                        case 0x12:
                            PreLogin();
                            break;
                        case 0x10:
                            if (!Login(msg))
                            {
                                Send();
                                return;
                            }
                            break;
                        case 0x01:
                            Execute(Encoding.Unicode.GetString(msg, ReadInt(msg, 0), msg.Length - ReadInt(msg, 0)), null, false);
                            break;
                        case 0x03:
                            Rpc(msg);
                            break;
                        case 0x0E:
                            TransactionRequest(msg);
                            break;
                        // Attention and every other packet type only get a DONE with the attention
                        // bit set. Unlike SQL Server, the stub cancels nothing, because each
                        // request has already run to the end before the next packet is read.
                        default:
                            // ATTENTION ほか
                            Done(0xFD, 0x20, 0);
                            break;
                    }
                    Send();
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                if (_Db != null)
                {
                    _Db.Close();
                }
                _Client.Close();
            }
        }

        #region パケット

        private byte[] ReadMessage(out byte argType)
        {
            MemoryStream ms = new MemoryStream();
            argType = 0;
            while (true)
            {
                byte[] head = ReadBytes(8);
                if (head == null)
                {
                    return null;
                }
                argType = head[0];
                byte[] body = ReadBytes((head[2] << 8 | head[3]) - 8);
                if (body == null)
                {
                    return null;
                }
                ms.Write(body, 0, body.Length);
                // Only the end-of-message bit is checked. Unlike SQL Server, which resets session
                // state when a client sets the reset-connection bit, the stub keeps its open
                // SQLite connection and any open transaction.
                if ((head[1] & 0x01) != 0)
                {
                    return ms.ToArray();
                }
            }
        }

        private byte[] ReadBytes(int argCount)
        {
            byte[] buf = new byte[argCount];
            int got = 0;
            while (got < argCount)
            {
                int n = _Stream.Read(buf, got, argCount - got);
                if (n <= 0)
                {
                    return null;
                }
                got += n;
            }
            return buf;
        }

        /// <summary>書きためたトークンをパケットに分けて送ります。</summary>
        private void Send()
        {
            W.Flush();
            byte[] data = _Out.ToArray();
            _Out.SetLength(0);
            int pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(PACKET_SIZE - 8, data.Length - pos);
                byte[] head = { 0x04, (byte)(pos + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, id++, 0 };
                _Stream.Write(head, 0, 8);
                _Stream.Write(data, pos, n);
                pos += n;
            }
            while (pos < data.Length);
        }

        #endregion

        #region ログイン

        private void PreLogin()
        {
            // VERSION、ENCRYPTION（2: 暗号化なし）、INSTOPT、THREADID、MARS
            byte[][] options = { new byte[] { 15, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                W.Write((byte)i);
                W.Write(new byte[] { (byte)(offset >> 8), (byte)offset, 0, (byte)options[i].Length });
                offset += options[i].Length;
            }
            W.Write((byte)0xFF);
            foreach (byte[] option in options)
            {
                W.Write(option);
            }
        }

        private bool Login(byte[] argMsg)
        {
            string user = LoginString(argMsg, 40, false);
            string password = LoginString(argMsg, 44, true);
            string database = LoginString(argMsg, 68, false);
            if (user != _User || password != _Password)
            {
                Error(18456, 14, string.Format("Login failed for user '{0}'.", user));
                Done(0xFD, 0x02, 0);
                return false;
            }
            string path = Path.Combine(_Folder, database + ".db");
            if (database == "" || !File.Exists(path))
            {
                Error(4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database));
                Done(0xFD, 0x02, 0);
                return false;
            }
            _Db = new SqliteConnection("Data Source=" + path + ";Version=3;Default Timeout=30");
            _Db.Open();
            new SqliteCommand(CATALOG, _Db).ExecuteNonQuery();

            EnvChange(1, BVarChar(database), BVarChar("master"));
            EnvChange(7, BVarByte(Collation), BVarByte(new byte[0]));
            // The packet size is always reported as 4096, whatever the LOGIN7 packet asked for.
            // SQL Server grants the size the client requests, within its limits.
            EnvChange(4, BVarChar(PACKET_SIZE.ToString()), BVarChar(PACKET_SIZE.ToString()));
            byte[] name = BVarChar("Microsoft SQL Server");
            W.Write((byte)0xAD);
            W.Write((ushort)(1 + 4 + name.Length + 4));
            W.Write((byte)1);
            W.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            W.Write(name);
            W.Write(new byte[] { 15, 0, 0, 0 });
            Done(0xFD, 0, 0);
            return true;
        }

        /// <summary>LOGIN7 の文字列（パスワードは難読化を戻す）</summary>
        private static string LoginString(byte[] argMsg, int argPos, bool argPassword)
        {
            byte[] b = new byte[(argMsg[argPos + 2] | argMsg[argPos + 3] << 8) * 2];
            Array.Copy(argMsg, argMsg[argPos] | argMsg[argPos + 1] << 8, b, 0, b.Length);
            for (int i = 0; argPassword && i < b.Length; i++)
            {
                int x = b[i] ^ 0xA5;
                b[i] = (byte)((x << 4 | x >> 4) & 0xFF);
            }
            return Encoding.Unicode.GetString(b);
        }

        #endregion

        #region 要求

        private void Rpc(byte[] argMsg)
        {
            int pos = ReadInt(argMsg, 0);
            int nameLen = ReadUShort(argMsg, pos);
            // 0xFFFF は ProcID（sp_executesql）
            pos += 2 + (nameLen == 0xFFFF ? 2 : nameLen * 2) + 2;
            // The procedure name or ProcID is skipped without being read, so every RPC is run as
            // sp_executesql. SQL Server would run the procedure that was named.
            string sql = null;
            List<SqliteParameter> parameters = new List<SqliteParameter>();
            for (int i = 0; pos < argMsg.Length; i++)
            {
                string name = Encoding.Unicode.GetString(argMsg, pos + 1, argMsg[pos] * 2);
                pos += 1 + argMsg[pos] * 2 + 1;
                object value = ReadValue(argMsg, ref pos);
                // 1 番目が文、2 番目がパラメータ宣言、その後がパラメータ
                if (i == 0)
                {
                    sql = (string)value;
                }
                else if (i > 1)
                {
                    parameters.Add(new SqliteParameter(name, value));
                }
            }
            Execute(sql, parameters, true);
        }

        private void TransactionRequest(byte[] argMsg)
        {
            int request = ReadUShort(argMsg, ReadInt(argMsg, 0));
            try
            {
                if (request == 5)
                {
                    _Tran = _Db.BeginTransaction();
                    _TranId++;
                    EnvChange(8, BVarByte(BitConverter.GetBytes(_TranId)), BVarByte(new byte[0]));
                }
                else if (request == 7 || request == 8)
                {
                    if (request == 7)
                    {
                        _Tran.Commit();
                    }
                    else
                    {
                        _Tran.Rollback();
                    }
                    _Tran = null;
                    EnvChange((byte)(request == 7 ? 9 : 10), BVarByte(new byte[0]), BVarByte(BitConverter.GetBytes(_TranId)));
                }
                else
                {
                    // Only begin, commit and rollback are served. SQL Server also handles other
                    // transaction manager requests, such as save points, but here they come back
                    // as an error.
                    throw new NotSupportedException("トランザクション要求 " + request + " には対応していません。");
                }
                Done(0xFD, 0, 0);
            }
            catch (Exception ex)
            {
                // Every failure is reported as error 50000, severity 16, carrying SQLite's own
                // message text. SQL Server sends its own error number and message for each kind of
                // failure.
                Error(50000, 16, ex.Message);
                Done(0xFD, 0x02, 0);
            }
        }

        /// <summary>SQL を SQLite で実行し、結果を書きます。</summary>
        private void Execute(string argSql, List<SqliteParameter> argParameters, bool argRpc)
        {
            byte token = (byte)(argRpc ? 0xFF : 0xFD);
            ushort more = (ushort)(argRpc ? 0x01 : 0x00);
            try
            {
                using (SqliteCommand cmd = new SqliteCommand(Translate(argSql), _Db, _Tran))
                {
                    if (argParameters != null)
                    {
                        argParameters.ForEach(p => cmd.Parameters.Add(p));
                    }
                    SqliteDataReader reader = cmd.ExecuteReader();
                    if (reader.FieldCount == 0)
                    {
                        reader.Close();
                        Done(token, (ushort)(0x10 | more), reader.RecordsAffected);
                    }
                    else
                    {
                        string[] names = new string[reader.FieldCount];
                        for (int i = 0; i < names.Length; i++)
                        {
                            names[i] = reader.GetName(i);
                        }
                        List<object[]> rows = new List<object[]>();
                        while (reader.Read())
                        {
                            object[] values = new object[names.Length];
                            reader.GetValues(values);
                            rows.Add(values);
                        }
                        reader.Close();
                        WriteResult(names, rows);
                        Done(token, (ushort)(0x10 | more), rows.Count);
                    }
                }
            }
            catch (Exception ex)
            {
                Error(50000, 16, ex.Message);
                Done(token, (ushort)(0x02 | more), 0);
            }
            if (argRpc)
            {
                W.Write((byte)0x79);
                W.Write(0);
                Done(0xFE, 0, 0);
            }
        }

        /// <summary>T-SQL を SQLite の SQL にします。</summary>
        private static string Translate(string argSql)
        {
            // Only these forms are rewritten: the three catalog procedures with one quoted
            // argument, bracketed names, sys.tables, sys.triggers, sys.check_constraints, N''
            // literals, and a TOP at the very start of a SELECT. Any other T-SQL reaches SQLite
            // unchanged, so syntax SQLite lacks fails instead of running as it would on SQL
            // Server.
            Match exec = Regex.Match(argSql, @"^\s*exec\s+(sp_pkeys|sp_statistics|sp_fkeys)\s+(?:@\w+\s*=\s*)?N?'((?:[^']|'')*)'\s*;?\s*$", RegexOptions.IgnoreCase);
            if (exec.Success)
            {
                string proc = exec.Groups[1].Value.ToUpper();
                return string.Format("SELECT * FROM {0} WHERE {1} = '{2}' COLLATE NOCASE", proc, proc == "SP_FKEYS" ? "PKTABLE_NAME" : "TABLE_NAME", exec.Groups[2].Value);
            }
            string sql = Regex.Replace(argSql, @"\[((?:[^\]]|\]\])*)\]", m => "\"" + m.Groups[1].Value.Replace("]]", "]").Replace("\"", "\"\"") + "\"");
            sql = Regex.Replace(sql, @"\bsys\.(tables|triggers|check_constraints)\b", "sys_$1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(?<![\w'])N'", "'");
            Match top = Regex.Match(sql, @"^\s*SELECT\s+TOP\s+(\d+)", RegexOptions.IgnoreCase);
            if (top.Success)
            {
                sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            }
            return sql;
        }

        #endregion

        #region 値

        /// <summary>RPC パラメータの TYPE_INFO と値を読みます。</summary>
        private static object ReadValue(byte[] m, ref int pos)
        {
            byte type = m[pos++];
            int len;
            object value;
            switch (type)
            {
                case 0x26: // INTN
                case 0x68: // BITN
                case 0x6D: // FLTN
                case 0x6E: // MONEYN
                case 0x6F: // DATETIMN
                    len = m[pos + 1];
                    pos += 2;
                    value = len == 0 ? DBNull.Value : FixedValue(type, m, pos, len);
                    pos += len;
                    return value;
                case 0x6A: // DECIMALN
                case 0x6C: // NUMERICN
                    byte scale = m[pos + 2];
                    len = m[pos + 3];
                    pos += 4;
                    value = len == 0 ? (object)DBNull.Value
                        : new decimal(ReadInt(m, pos + 1), len > 5 ? ReadInt(m, pos + 5) : 0, len > 9 ? ReadInt(m, pos + 9) : 0, m[pos] == 0, scale);
                    pos += len;
                    return value;
                case 0x28: // DATEN
                    len = m[pos++];
                    value = len == 0 ? (object)DBNull.Value : new DateTime(1, 1, 1).AddDays(Read3(m, pos)).ToString("yyyy-MM-dd");
                    pos += len;
                    return value;
                case 0x2A: // DATETIME2N
                case 0x2B: // DATETIMEOFFSETN
                    int timeScale = m[pos];
                    len = m[pos + 1];
                    pos += 2;
                    value = DBNull.Value;
                    if (len > 0)
                    {
                        int timeLen = len - 3 - (type == 0x2B ? 2 : 0);
                        long time = 0;
                        for (int i = timeLen - 1; i >= 0; i--)
                        {
                            time = time << 8 | m[pos + i];
                        }
                        DateTime d = new DateTime(1, 1, 1).AddDays(Read3(m, pos + timeLen)).AddTicks(time * (long)Math.Pow(10, 7 - timeScale));
                        if (type == 0x2B)
                        {
                            d = d.AddMinutes((short)ReadUShort(m, pos + timeLen + 3));
                        }
                        value = DateText(d);
                    }
                    pos += len;
                    return value;
                case 0xA7: // BIGVARCHR
                case 0xAF: // BIGCHAR
                case 0xE7: // NVARCHAR
                case 0xEF: // NCHAR
                    int max = ReadUShort(m, pos);
                    pos += 2 + 5;
                    byte[] bytes = null;
                    if (max == 0xFFFF)
                    {
                        bytes = ReadPlp(m, ref pos);
                    }
                    else if ((len = ReadUShort(m, pos)) != 0xFFFF)
                    {
                        bytes = new byte[len];
                        Array.Copy(m, pos + 2, bytes, 0, len);
                        pos += 2 + len;
                    }
                    else
                    {
                        pos += 2;
                    }
                    return bytes == null ? (object)DBNull.Value : (type == 0xE7 || type == 0xEF ? Encoding.Unicode : Ansi).GetString(bytes);
                case 0x63: // NTEXT
                case 0x23: // TEXT
                    len = ReadInt(m, pos + 9);
                    pos += 13;
                    if (len == -1)
                    {
                        return DBNull.Value;
                    }
                    value = (type == 0x63 ? Encoding.Unicode : Ansi).GetString(m, pos, len);
                    pos += len;
                    return value;
                default:
                    throw new NotSupportedException("型 0x" + type.ToString("X2") + " には対応していません。");
            }
        }

        private static object FixedValue(byte argType, byte[] m, int pos, int len)
        {
            switch (argType)
            {
                case 0x26:
                    return len == 1 ? m[pos] : len == 2 ? BitConverter.ToInt16(m, pos) : len == 4 ? BitConverter.ToInt32(m, pos) : BitConverter.ToInt64(m, pos);
                case 0x68:
                    return m[pos] != 0 ? 1 : 0;
                case 0x6D:
                    return len == 4 ? BitConverter.ToSingle(m, pos) : BitConverter.ToDouble(m, pos);
                case 0x6E:
                    return (len == 4 ? ReadInt(m, pos) : ((long)ReadInt(m, pos) << 32 | (uint)ReadInt(m, pos + 4))) / 10000m;
                default:
                    // DATETIMN: 4 バイトは日と分、8 バイトは日と 1/300 秒
                    return DateText(len == 4
                        ? Base1900.AddDays(ReadUShort(m, pos)).AddMinutes(ReadUShort(m, pos + 2))
                        : Base1900.AddDays(ReadInt(m, pos)).AddMilliseconds(Math.Round((uint)ReadInt(m, pos + 4) * 10 / 3.0)));
            }
        }

        private static byte[] ReadPlp(byte[] m, ref int pos)
        {
            ulong total = BitConverter.ToUInt64(m, pos);
            pos += 8;
            if (total == ulong.MaxValue)
            {
                return null;
            }
            MemoryStream ms = new MemoryStream();
            int n;
            while ((n = ReadInt(m, pos)) != 0)
            {
                ms.Write(m, pos + 4, n);
                pos += 4 + n;
            }
            pos += 4;
            return ms.ToArray();
        }

        private static string DateText(DateTime argDate)
        {
            return argDate.ToString(argDate.Millisecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }

        /// <summary>COLMETADATA と ROW を書きます。列の型は値から決めます。</summary>
        private void WriteResult(string[] argNames, List<object[]> argRows)
        {
            // Column types come from the values that were read, not from declared types as in SQL
            // Server. Integers and bools become an 8-byte INTN, float, double and decimal become
            // an 8-byte FLTN, DateTime becomes an 8-byte DATETIMN, and anything else becomes
            // NVARCHAR. For example, a column holding 1 and 2.5 is sent as FLTN, and a column
            // holding 1 and 'a' is sent as NVARCHAR.
            byte[] types = new byte[argNames.Length];
            for (int c = 0; c < types.Length; c++)
            {
                foreach (object[] row in argRows)
                {
                    object v = row[c];
                    byte t = v is DBNull ? types[c]
                        : v is long || v is int || v is short || v is byte || v is bool ? (byte)0x26
                        : v is double || v is float || v is decimal ? (byte)0x6D
                        : v is DateTime ? (byte)0x6F : (byte)0xE7;
                    // 整数と実数は実数に、その他の混在は文字列にする
                    types[c] = types[c] == 0 || types[c] == t ? t
                        : (types[c] == 0x26 || types[c] == 0x6D) && (t == 0x26 || t == 0x6D) ? (byte)0x6D : (byte)0xE7;
                }
                // A column that is NULL in every row, or a result with no rows, is described as
                // NVARCHAR.
                if (types[c] == 0)
                {
                    types[c] = 0xE7;
                }
            }

            W.Write((byte)0x81);
            W.Write((ushort)argNames.Length);
            for (int c = 0; c < types.Length; c++)
            {
                W.Write(0);
                W.Write((ushort)0x0001);
                W.Write(types[c]);
                if (types[c] == 0xE7)
                {
                    // Every NVARCHAR column is announced with a maximum of 8000 bytes and the
                    // fixed Japanese_CI_AS collation, whatever the stored text is. SQL Server
                    // announces the column's declared length and collation instead.
                    W.Write((ushort)8000);
                    W.Write(Collation);
                }
                else
                {
                    W.Write((byte)8);
                }
                W.Write(BVarChar(argNames[c]));
            }
            foreach (object[] row in argRows)
            {
                W.Write((byte)0xD1);
                for (int c = 0; c < types.Length; c++)
                {
                    object v = row[c];
                    if (types[c] == 0xE7)
                    {
                        byte[] b = v is DBNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, CultureInfo.InvariantCulture));
                        W.Write((ushort)(b == null ? 0xFFFF : b.Length));
                        W.Write(b ?? new byte[0]);
                    }
                    else if (v is DBNull)
                    {
                        W.Write((byte)0);
                    }
                    else
                    {
                        W.Write((byte)8);
                        if (types[c] == 0x26)
                        {
                            W.Write(Convert.ToInt64(v));
                        }
                        else if (types[c] == 0x6D)
                        {
                            W.Write(Convert.ToDouble(v));
                        }
                        else
                        {
                            DateTime d = (DateTime)v;
                            // The date goes out as days since 1900-01-01 and the time as
                            // 1/300-second ticks, so milliseconds are rounded. For example,
                            // 12:00:00.005 gives 43200 × 300 + 1.5, which rounds to 12960002
                            // ticks.
                            W.Write((int)(d.Date - Base1900).TotalDays);
                            W.Write((uint)Math.Round(d.TimeOfDay.Ticks * 300.0 / TimeSpan.TicksPerSecond));
                        }
                    }
                }
            }
        }

        #endregion

        #region トークン

        private void Done(byte argToken, ushort argStatus, long argCount)
        {
            W.Write(argToken);
            W.Write(argStatus);
            W.Write((ushort)0);
            W.Write(argCount);
        }

        private void Error(int argNumber, byte argClass, string argMessage)
        {
            byte[] server = BVarChar("DBMASK-STUB");
            W.Write((byte)0xAA);
            W.Write((ushort)(4 + 1 + 1 + 2 + argMessage.Length * 2 + server.Length + 1 + 4));
            W.Write(argNumber);
            // The state byte and the line number are always 1, unlike SQL Server, which reports
            // the actual state and the line in the batch where the error happened.
            W.Write((byte)1);
            W.Write(argClass);
            W.Write((ushort)argMessage.Length);
            W.Write(Encoding.Unicode.GetBytes(argMessage));
            W.Write(server);
            W.Write((byte)0);
            W.Write(1);
        }

        private void EnvChange(byte argType, byte[] argNew, byte[] argOld)
        {
            W.Write((byte)0xE3);
            W.Write((ushort)(1 + argNew.Length + argOld.Length));
            W.Write(argType);
            W.Write(argNew);
            W.Write(argOld);
        }

        private static byte[] BVarChar(string argText)
        {
            return BVarByte(Encoding.Unicode.GetBytes(argText), argText.Length);
        }

        private static byte[] BVarByte(byte[] argBytes, int argLength = -1)
        {
            byte[] b = new byte[argBytes.Length + 1];
            b[0] = (byte)(argLength < 0 ? argBytes.Length : argLength);
            argBytes.CopyTo(b, 1);
            return b;
        }

        private static int ReadInt(byte[] m, int pos)
        {
            return BitConverter.ToInt32(m, pos);
        }

        private static int ReadUShort(byte[] m, int pos)
        {
            return BitConverter.ToUInt16(m, pos);
        }

        private static int Read3(byte[] m, int pos)
        {
            return m[pos] | m[pos + 1] << 8 | m[pos + 2] << 16;
        }

        #endregion
    }
}
