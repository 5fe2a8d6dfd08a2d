/*
 * Drives the main window against the SQL Server stub. The constructor gives each test a fresh
 * database, a stub process and a window that is already connected. Dispose closes the window,
 * kills the stub and removes the launch-count key. StartSqlServer must run first because it fills
 * MaskConfig, and StartConnected copies MaskConfig into the connect dialog. Tests act through Ui
 * and check both the window's controls and MaskCommon.CurrentRule, which the window edits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DBMask.common;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class MainWindowTests : IDisposable
    {
        private Process _Server;
        private string _Db;
        private FrmMain _Main;

        public MainWindowTests()
        {
            _Server = Db.StartSqlServer(out _Db);
            _Main = Ui.StartConnected();
        }

        public void Dispose()
        {
            _Main.Close();
            _Server.Kill();
            Ui.SetLaunchCount(-1);
        }

        [Fact]
        public void ConnectsDisconnectsAndKeepsTheDialogOpenOnAWrongPassword()
        {
            // Once connected, the status bar shows the server and database, table adding is
            // enabled and the connect button is disabled. Disconnecting swaps both buttons.
            Assert.Equal(string.Format("SQLServer: {0}[MASKDB]", MaskConfig.SS_Server), Ui.Find<StatusStrip>(_Main, "StsMain").Items[0].Text);
            Assert.True(Ui.Find<Button>(_Main, "BtnAddTable").Enabled);
            Assert.False(Ui.Find<Button>(_Main, "BtnConnect").Enabled);

            Ui.Click(_Main, "BtnDisConnect");
            Assert.False(Ui.Find<Button>(_Main, "BtnAddTable").Enabled);
            Assert.True(Ui.Find<Button>(_Main, "BtnConnect").Enabled);

            // The dialog is opened with Show, not modally, so the Ui timer skips it and only
            // answers the modal login-failure message, whose text lands in Seen[0]. The dialog
            // must stay open afterwards.
            using (FrmConnect frm = new FrmConnect())
            {
                frm.Show();
                Ui.Find<TextBox>(frm, "EdtPassword").Text = "wrong";
                Ui.Dialogs(Ui.Ok);
                Ui.Click(frm, "BtnOk");
                Assert.Contains("Login failed", Ui.Seen[0]);
                Assert.True(frm.Visible);
            }
        }

        [Fact]
        public void ChosenTableAndFieldAreListedOnTheDefaultRuleWithSampleRows()
        {
            // AddField goes through both the table dialog and the field dialog. The list row shows
            // name, type, length and rule title, and the grid shows sample rows.
            Ui.AddField(_Main, "CUSTOMER", "NAME");
            MaskColumn col = MaskCommon.CurrentRule.LstSelTable[0].Columns[0];
            Assert.Equal("CUSTOMER", MaskCommon.CurrentRule.LstSelTable[0].TabName);
            Assert.Equal("NAME", col.ColName);
            Assert.True(col.DefaultRule);
            Assert.Equal(MaskCommon.RULE_DEFAULT_STR, col.RuleTitle);
            ListViewItem lvi = Ui.Find<ListView>(_Main, "LvwColumn").Items[0];
            Assert.Equal(new[] { "NAME", "nvarchar", "80", MaskCommon.RULE_DEFAULT_STR },
                new[] { lvi.SubItems[0].Text, lvi.SubItems[1].Text, lvi.SubItems[2].Text, lvi.SubItems[3].Text });
            Assert.Equal(5, Ui.Find<DataGridView>(_Main, "DgvSample").Rows.Count);

            // ルールの選択肢は型の合うルールだけ
            lvi.Selected = true;
            ComboBox cmb = Ui.Find<ComboBox>(_Main, "CmbRule");
            Assert.Equal(new object[] { MaskCommon.RULE_DEFAULT_STR, "標準ルール(文字)" }, new System.Collections.ArrayList(cmb.Items).ToArray());
            cmb.SelectedItem = "標準ルール(文字)";
            Assert.Equal("標準ルール(文字)", col.RuleTitle);
            Assert.False(col.DefaultRule);
            Assert.Equal("標準ルール(文字)", lvi.SubItems[3].Text);
        }

        [Fact]
        public void FreeEditionRefusesAFieldAndATablePastItsLimits()
        {
            Ui.AddField(_Main, "CUSTOMER", "NAME");
            // Seen[0] is the field dialog's title and Seen[1] is the refusal message that Ui.Ok
            // answers. The second field is not added.
            Ui.AddField(_Main, "CUSTOMER", "KANA", Ui.Ok);
            Assert.Contains("1件", Ui.Seen[1]);
            Assert.Single(MaskCommon.CurrentRule.LstSelTable[0].Columns);

            // The same limit for a second table: SHOP is chosen, the refusal is answered, and only
            // CUSTOMER stays.
            Ui.Dialogs(f => Ui.Choose(f, "LvwTable", "SHOP"), Ui.Ok);
            Ui.Click(_Main, "BtnAddTable");
            Assert.Contains("1件", Ui.Seen[1]);
            Assert.Single(MaskCommon.CurrentRule.LstSelTable);
        }

        [Fact]
        public void FieldListIsSavedAndLoadedBackWithItsResults()
        {
            Ui.AddField(_Main, "CUSTOMER", "NAME");
            MaskCommon.CurrentRule.LstSelTable[0].Columns[0].RuleTitle = "標準ルール(文字)";
            MaskCommon.CurrentRule.LstSelTable[0].Columns[0].DefaultRule = false;
            string path = Path.Combine(Path.GetDirectoryName(_Db), "fields.txt");
            MaskCommon.CurrentRule.SaveToFile(path);
            // The list is emptied first, so everything the assertions see comes from
            // LoadFieldList, a private method reached by reflection.
            MaskCommon.CurrentRule.ClearTable();

            Ui.Call(_Main, "LoadFieldList", path);
            MaskColumn col = MaskCommon.CurrentRule.LstSelTable[0].Columns[0];
            Assert.Equal(new[] { "NAME", "標準ルール(文字)", "nvarchar", "80" }, new[] { col.ColName, col.RuleTitle, col.ColType, col.ColLength.ToString() });
            Assert.Equal("CUSTOMER", Ui.Find<ListView>(_Main, "LvwTable").Items[0].Text);

            Ui.Dialogs(Ui.Ok);
            // A missing file only shows a message.
            Ui.Call(_Main, "LoadFieldList", path + ".none");
            Assert.Equal("ファイルが存在しません。", Ui.Seen[0]);

            // A file without the header line is refused, and the list loaded before is kept.
            File.WriteAllText(path, "hello\r\n");
            Ui.Dialogs(Ui.Ok);
            Ui.Call(_Main, "LoadFieldList", path);
            Assert.Equal("フィールドリストのファイルではありません。", Ui.Seen[0]);
            Assert.Equal("NAME", MaskCommon.CurrentRule.LstSelTable[0].Columns[0].ColName);

            // A hand-written list with a header, a T: line for the table and a C: line giving
            // field and rule title separated by a tab. The unknown rule title triggers a message,
            // and the field falls back to the default rule while KANA takes the first place.
            File.WriteAllText(path, "DBMask Field List:Ver.4.0\r\nT:CUSTOMER\r\nC:KANA\t消えたルール\r\n");
            Ui.Dialogs(Ui.Ok);
            Ui.Call(_Main, "LoadFieldList", path);
            Assert.StartsWith("登録されていないルール", Ui.Seen[0]);
            col = MaskCommon.CurrentRule.LstSelTable[0].Columns[0];
            Assert.Equal("KANA", col.ColName);
            Assert.True(col.DefaultRule);
        }
    }
}
