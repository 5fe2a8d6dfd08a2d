/*
 * Checks rule editing in FrmRule and the rule file behind it. The constructor deletes the file and
 * loads, which leaves the three standard rules, and Dispose deletes the file again. OpenRules
 * queues actions before showing FrmRule modally, so the Ui timer operates the form while
 * ShowDialog blocks. After the form closes, each test inspects RuleList, MaskConfig or the rule
 * file.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class RuleTests : IDisposable
    {
        public RuleTests()
        {
            Ui.DeleteRuleFile();
            MaskCommon.RuleList.LoadFromFile();
        }

        public void Dispose()
        {
            Ui.DeleteRuleFile();
        }

        /// <summary>FrmRule をメイン画面と同じくモーダルで開き、argActions を行います。</summary>
        private static void OpenRules(params Action<Form>[] argActions)
        {
            Ui.Dialogs(argActions);
            using (FrmRule frm = new FrmRule())
            {
                frm.ShowDialog();
            }
        }

        /// <summary>追加を押し、新しいルールにタイトル、型、モードを入れます。</summary>
        private static void AddRule(Form argForm, string argTitle, string argDataType, int argMode)
        {
            Ui.Click(argForm, "BtnAdd");
            Ui.Find<TextBox>(argForm, "EdtTitle").Text = argTitle;
            Ui.Find<ComboBox>(argForm, "CmbDataType").SelectedItem = argDataType;
            Ui.Find<ComboBox>(argForm, "CmbMode").SelectedIndex = argMode;
        }

        [Fact]
        public void RulesOfEachTypeAreSavedAndLoadBackWithTheirFields()
        {
            // Emptying the list leaves only the three new rules, so the reload count of 3 excludes
            // the standard ones.
            MaskCommon.RuleList.LstRule = new List<MaskRule>();
            OpenRules(f =>
            {
                AddRule(f, "文字ルール", "CHAR", 4);
                Ui.Find<TextBox>(f, "EdtFuseStr").Text = "非公開";
                Ui.Find<CheckBox>(f, "CbxIncludeNull").Checked = true;
                AddRule(f, "数値ルール", "NUMBER", 2);
                Ui.Find<TextBox>(f, "EdtNumMulti").Text = "1.5";
                AddRule(f, "日付ルール", "DATE", 0);
                Ui.Find<DateTimePicker>(f, "DtpDateFrom").Value = new DateTime(2020, 2, 3);
                Ui.Find<DateTimePicker>(f, "DtpDateTo").Value = new DateTime(2020, 3, 4);
                // The commit interval is part of the same dialog and is stored in
                // MaskConfig.IntCommit on OK.
                Ui.Find<NumericUpDown>(f, "SedCommit").Value = 50;
                Ui.Click(f, "BtnOk");
            });
            Assert.Equal(50, MaskConfig.IntCommit);

            MaskCommon.RuleList.LstRule = new List<MaskRule>();
            // The list is cleared again before loading, so every asserted field comes from the
            // saved file.
            MaskCommon.RuleList.LoadFromFile();
            MaskRule charRule = MaskCommon.RuleList["文字ルール"];
            MaskRule numberRule = MaskCommon.RuleList["数値ルール"];
            MaskRule dateRule = MaskCommon.RuleList["日付ルール"];
            Assert.Equal(3, MaskCommon.RuleList.Count);
            Assert.Equal(new object[] { "CHAR", 4, "非公開", true }, new object[] { charRule.DataType, charRule.FusejiMode, charRule.StrFuseStr, charRule.blnIncludeNull });
            Assert.Equal(new object[] { "NUMBER", 2, 1.5m }, new object[] { numberRule.DataType, numberRule.NumberMode, numberRule.NumMultiValue });
            Assert.Equal(new object[] { "DATE", 0, new DateTime(2020, 2, 3), new DateTime(2020, 3, 4) },
                new object[] { dateRule.DataType, dateRule.DateMode, dateRule.DateRandumFrom, dateRule.DateRandumTo });
        }

        [Fact]
        public void AnEditThenCancelLeavesTheRuleAsItWas()
        {
            // The title is captured inside the action because BtnUpdate applies the edit to
            // RuleList at once. BtnCancel then restores the old title and X, and no rule file is
            // written.
            string applied = null;
            OpenRules(f =>
            {
                Ui.Find<ListView>(f, "LvwRule").Items[0].Selected = true;
                Ui.Find<TextBox>(f, "EdtTitle").Text = "変更";
                Ui.Find<TextBox>(f, "EdtFuseji1").Text = "#";
                Ui.Click(f, "BtnUpdate");
                applied = MaskCommon.RuleList[0].RuleTitle;
                Ui.Click(f, "BtnCancel");
            });
            Assert.Equal("変更", applied);
            Assert.Equal(new[] { "標準ルール(文字)", "X" }, new[] { MaskCommon.RuleList[0].RuleTitle, MaskCommon.RuleList[0].StrFuseji1 });
            Assert.False(System.IO.File.Exists(Ui.RuleFile));

            // インデクサから直接変えた値もキャンセルで戻る
            MaskCommon.RuleList.BeginEdit();
            MaskCommon.RuleList[0].StrFuseji1 = "#";
            MaskCommon.RuleList.CancelEdit();
            Assert.Equal("X", MaskCommon.RuleList[0].StrFuseji1);
        }

        [Fact]
        public void AFailedLoadKeepsTheRulesAndLeavesTheFileFreeToSave()
        {
            // The file has a header, a CHAR line and a NUMBER line holding abc. Loading fails with
            // a message, and the three standard rules stay in RuleList.
            System.IO.File.WriteAllText(Ui.RuleFile, "\"DBMask Rule List:Ver.4.0\"\r\n\"CHAR\",\"A\",\"0\",\"X\",\"X\",\"\",\"0\"\r\n\"NUMBER\",\"B\",\"0\",\"abc\",\"1\",\"\",\"\",\"\"\r\n");
            Ui.Dialogs(Ui.Ok);
            Assert.False(MaskCommon.RuleList.LoadFromFile());
            Assert.Equal(3, MaskCommon.RuleList.Count);

            // An empty file also fails to load, yet SaveToFile can still write the file afterwards
            // and a fresh load succeeds.
            System.IO.File.WriteAllText(Ui.RuleFile, "");
            Assert.False(MaskCommon.RuleList.LoadFromFile());
            MaskCommon.RuleList.SaveToFile();
            Assert.True(MaskCommon.RuleList.LoadFromFile());
            Assert.Equal(3, MaskCommon.RuleList.Count);
        }

        [Fact]
        public void AFixedStringWithALineBreakComesBackAsOneRule()
        {
            // An Environment.NewLine inside the fixed string must survive saving and loading. It
            // comes back inside one rule of three rather than splitting the line.
            string text = "1行目" + Environment.NewLine + "2行目";
            MaskCommon.RuleList[0].StrFuseStr = text;
            MaskCommon.RuleList.SaveToFile();
            MaskCommon.RuleList.LoadFromFile();
            Assert.Equal(3, MaskCommon.RuleList.Count);
            Assert.Equal(text, MaskCommon.RuleList[0].StrFuseStr);
        }

        [Fact]
        public void FreeEditionRefusesARulePastItsLimit()
        {
            OpenRules(f =>
            {
                Ui.Click(f, "BtnAdd");
                Ui.Click(f, "BtnAdd");
                Ui.Click(f, "BtnAdd");
                Ui.Click(f, "BtnOk");
            }, Ui.Ok);
            Assert.Contains("5件", Ui.Seen[1]);
            Assert.Equal(5, MaskCommon.RuleList.Count);
        }

        [Fact]
        public void ADefaultRuleChosenHereIsTheOneConvertStringApplies()
        {
            OpenRules(f =>
            {
                // Mode 2 with * for half-width and ＊ for full-width characters replaces every
                // character, so 山田ab becomes ＊＊**.
                AddRule(f, "全伏字", "CHAR", 2);
                Ui.Find<TextBox>(f, "EdtFuseji1").Text = "*";
                Ui.Find<TextBox>(f, "EdtFuseji2").Text = "＊";
                Ui.Click(f, "BtnUpdate");
                // Choosing the rule here as the default character rule stores it in
                // MaskConfig.DefaultRuleChar, which ConvertString then applies to a new
                // MaskColumn.
                Ui.Find<ComboBox>(f, "CmbDefaultChar").SelectedItem = "全伏字";
                Ui.Click(f, "BtnOk");
            });
            Assert.Equal("全伏字", MaskConfig.DefaultRuleChar);
            Assert.Equal("＊＊**", MaskCommon.ConvertString("山田ab", new MaskColumn()));
        }
    }
}
