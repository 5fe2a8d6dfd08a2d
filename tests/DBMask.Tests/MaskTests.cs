/*
 * Masks real sample data end to end, then reads the SQLite file with Db.Query to check the stored
 * values. Each test builds its own database, either the SQL Server stub or the Oracle sample. It
 * masks one field at a time, either through the main window or by calling DataController directly.
 * Fields start null and are set only by the tests that need them, so Dispose closes or kills only
 * what exists but always resets the launch count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using DBMask.common;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class MaskTests : IDisposable
    {
        private Process _Server;
        private string _Db;
        private FrmMain _Main;

        public void Dispose()
        {
            if (_Main != null)
            {
                _Main.Close();
            }
            if (_Server != null)
            {
                _Server.Kill();
            }
            Ui.SetLaunchCount(-1);
        }

        /// <summary>
        /// Returns the first column of every row as text, read straight from the SQLite file.
        /// </summary>
        private List<string> Column(string argSql)
        {
            List<string> values = new List<string>();
            foreach (DataRow dr in Db.Query(_Db, argSql).Rows)
            {
                values.Add(dr[0].ToString());
            }
            return values;
        }

        /// <summary>argTable の argField を FrmMain から選んでマスキングします。</summary>
        private void MaskThroughMain(string argTable, string argField)
        {
            // Reuses one connected window within a test. Only the selected tables are cleared
            // between maskings, so each call masks just the named field.
            _Main = _Main ?? Ui.StartConnected();
            MaskCommon.CurrentRule.ClearTable();
            Ui.AddField(_Main, argTable, argField);
            Ui.Execute(_Main, Ui.Ok);
            // Because Seen holds only the completion message, no other dialog, such as the trigger
            // question, appeared.
            Assert.Equal(new[] { "マスキングが終了しました。" }, Ui.Seen);
        }

        [Fact]
        public void StandardRulesMaskTextNumbersAndDatesOnSqlServerByPrimaryKey()
        {
            _Server = Db.StartSqlServer(out _Db);
            MaskThroughMain("CUSTOMER", "NAME");
            // The standard character rule replaces every other character, starting with the first,
            // and full-width characters get a full-width X. KANA is untouched because only NAME
            // was chosen.
            Assert.Equal(new[] { "Ｘ田Ｘ郎", "Ｘ藤Ｘ子", "Ｘ木Ｘ郎", "Ｘ橋Ｘ紀", "XeX XtX" }, Column("SELECT NAME FROM CUSTOMER ORDER BY ID"));
            Assert.Equal("ヤマダタロウ", Column("SELECT KANA FROM CUSTOMER WHERE ID = 1")[0]);

            // With the range set from 1000 to 1003, every value lies between 1000 and 1002, so the
            // upper end itself is never produced.
            MaskCommon.RuleList["標準ルール(数値)"].NumRandumFrom = 1000;
            MaskCommon.RuleList["標準ルール(数値)"].NumRandumTo = 1003;
            MaskThroughMain("CUSTOMER", "AGE");
            Assert.All(Column("SELECT AGE FROM CUSTOMER"), v => Assert.InRange(int.Parse(v), 1000, 1002));

            MaskThroughMain("CUSTOMER", "BIRTHDAY");
            // Dates fall between the first and last day of the current month; a run in June, for
            // example, gives 1 to 30 June.
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            Assert.All(Column("SELECT BIRTHDAY FROM CUSTOMER"), v => Assert.InRange(DateTime.Parse(v), first, first.AddMonths(1).AddDays(-1)));

            // numeric のキーも文字列に切り詰めずに渡して、その行を見つける
            Db.Query(_Db, "CREATE TABLE ITEM (CODE numeric(18,0) PRIMARY KEY, NAME nvarchar(20))");
            // The key 1234567890123 lies beyond the int maximum of 2147483647.
            Db.Query(_Db, "INSERT INTO ITEM VALUES (1234567890123, '山田太郎')");
            MaskThroughMain("ITEM", "NAME");
            Assert.Equal(new[] { "Ｘ田Ｘ郎" }, Column("SELECT NAME FROM ITEM"));
        }

        [Fact]
        public void TableWithoutPrimaryKeyIsMatchedByItsValues()
        {
            _Server = Db.StartSqlServer(out _Db);
            MaskThroughMain("ACCESS_LOG", "USER_NAME");
            // ACCESS_LOG has no primary key, so ordering by SQLite's rowid fixes the order of the
            // expected values.
            Assert.Equal(new[] { "Ｘ田Ｘ郎", "Ｘ藤Ｘ子", "Ｘ田Ｘ郎" }, Column("SELECT USER_NAME FROM ACCESS_LOG ORDER BY rowid"));

            // NULL の行も同じ値（NULL）の行として書き換える
            Db.Query(_Db, "INSERT INTO ACCESS_LOG VALUES (NULL, '192.0.2.12', NULL)");
            MaskThroughMain("ACCESS_LOG", "ACCESS_DATE");
            // No NULL ACCESS_DATE remains, so rows matched by their NULL value were rewritten too,
            // including the row just inserted.
            Assert.Equal("0", Column("SELECT COUNT(*) FROM ACCESS_LOG WHERE ACCESS_DATE IS NULL")[0]);
        }

        [Fact]
        public void OracleRowsAreMatchedByRowidWithTheFieldsOwnRule()
        {
            // The Oracle path starts no process, so _Server stays null and Dispose skips the kill.
            _Db = Db.MakeOracle();
            MaskRule rule = new MaskRule();
            rule.RuleTitle = "非公開";
            rule.DataType = MaskCommon.RULE_DATATYPE_KIND_CHAR;
            rule.FusejiMode = 4;
            rule.StrFuseStr = "非公開";
            // Opening the window leaves only the standard rules loaded, as StartTests asserts, so
            // the custom rule is added after the window opens.
            _Main = Ui.StartConnected();
            MaskCommon.RuleList.AddRule(rule);
            Ui.AddField(_Main, "ACCESS_LOG", "USER_NAME");
            // The title and DefaultRule false are both needed for the field to use the custom
            // rule. Mode 4 then writes the fixed string into every row.
            MaskCommon.CurrentRule.LstSelTable[0].Columns[0].RuleTitle = "非公開";
            MaskCommon.CurrentRule.LstSelTable[0].Columns[0].DefaultRule = false;
            Ui.Execute(_Main, Ui.Ok);
            Assert.Equal(new[] { "非公開", "非公開", "非公開" }, Column("SELECT USER_NAME FROM ACCESS_LOG"));

            MaskThroughMain("CUSTOMER", "NAME");
            Assert.Equal(new[] { "Ｘ田Ｘ郎", "Ｘ藤Ｘ子", "Ｘ木Ｘ郎", "Ｘ橋Ｘ紀", "XeX XtX" }, Column("SELECT NAME FROM CUSTOMER ORDER BY ID"));
        }

        [Fact]
        public void AStopLeavesTheRowsSinceTheLastCommitUnchanged()
        {
            _Server = Db.StartSqlServer(out _Db);
            string msg;
            DataController.DbConnect(out msg);
            Ui.DeleteRuleFile();
            MaskCommon.RuleList.LoadFromFile();
            // Commits every two rows. The progress callback records the row number, and the stop
            // callback returns 1 from the third row on. Rows 1 and 2 are committed, the stop comes
            // before the next commit, and rows 3 to 5 keep their original names.
            MaskConfig.IntCommit = 2;
            MaskColumn col = new MaskColumn();
            col.ColName = "NAME";
            col.ColType = "nvarchar";
            col.RuleTitle = "標準ルール(文字)";
            MaskTable table = new MaskTable();
            table.TabName = "CUSTOMER";
            try
            {
                int rows = 0;
                DataController.ExecuteMask(table, new List<MaskColumn> { col }, (t, c, n, total) => rows = n, () => rows >= 3 ? 1 : 0);
            }
            finally
            {
                // Disconnects even when ExecuteMask throws, so the shared connection does not
                // carry over into the next test.
                DataController.DbDisConnect();
            }
            Assert.Equal(new[] { "Ｘ田Ｘ郎", "Ｘ藤Ｘ子", "鈴木次郎", "高橋由紀", "Ken Ito" }, Column("SELECT NAME FROM CUSTOMER ORDER BY ID"));
        }

        [Fact]
        public void NoToTheTriggerQuestionChangesNothing()
        {
            _Server = Db.StartSqlServer(out _Db);
            _Main = Ui.StartConnected();
            Ui.AddField(_Main, "MEMBER", "NAME");
            // MEMBER carries a trigger, and answering No to the question about it ends the run
            // before any row changes. Seen has a single entry, no completion message appears, and
            // MEMBER_LOG stays empty.
            Ui.Execute(_Main, Ui.No);
            Assert.Contains("トリガー", Ui.Seen[0]);
            Assert.Single(Ui.Seen);
            Assert.Equal(new[] { "田中一郎", "中村美咲" }, Column("SELECT NAME FROM MEMBER ORDER BY MEMBER_ID"));
            Assert.Equal("0", Column("SELECT COUNT(*) FROM MEMBER_LOG")[0]);
        }
    }
}
