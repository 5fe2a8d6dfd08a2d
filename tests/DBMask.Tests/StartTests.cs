/*
 * Checks what happens when the main window and licence dialog start, with the launch count and
 * free-edition marker set in the registry. Dispose deletes both registry entries so each test
 * starts from nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DBMaskCommon;
using Xunit;

namespace DBMask.Tests
{
    public class StartTests : IDisposable
    {
        public void Dispose()
        {
            Ui.SetLaunchCount(-1);
            Ui.SetFreeEdition(false);
        }

        [Fact]
        public void MainWindowLoadsStandardRulesShowsFreeEditionAndCountsLaunch()
        {
            // StartMain clears the rule file and sets the count to 0. The window then loads the
            // three standard rules and raises the count to 1.
            FrmMain frm = Ui.StartMain();
            try
            {
                Assert.Equal(new[] { "標準ルール(文字)", "標準ルール(日付)", "標準ルール(数値)" },
                    MaskCommon.RuleList.LstRule.ConvertAll(r => r.RuleTitle));
                Assert.Contains("フリー版", frm.Text);
                Assert.Equal("1", MaskCommon.GetStringRegistry("CNT"));
            }
            finally
            {
                frm.Close();
            }
        }

        [Fact]
        public void UsedUpLaunchesEndTheStart()
        {
            // At a count of 5 the launch is refused. Ui.Ok answers the message and Ui.Cancel the
            // dialog after it; the window ends up closed or hidden, and the count stays 5.
            Ui.SetLaunchCount(5);
            Ui.Dialogs(Ui.Ok, Ui.Cancel);
            FrmMain frm = new FrmMain();
            frm.Show();
            Application.DoEvents();
            Assert.Equal(2, Ui.Seen.Count);
            Assert.Contains("起動回数", Ui.Seen[0]);
            Assert.True(frm.IsDisposed || !frm.Visible);
            Assert.Equal("5", MaskCommon.GetStringRegistry("CNT"));
        }

        [Fact]
        public void FreeEditionLicenseRefusesEmptyAndWrongKeys()
        {
            // An empty key and a malformed key are both refused while the dialog stays open.
            // Neither changes the stored licence value or MaskConfig.StrLicenceKey.
            Ui.SetFreeEdition(true);
            string strKeyBefore = MaskConfig.StrLicenceKey;
            using (FrmLicense frm = new FrmLicense())
            {
                frm.Show();
                Ui.Dialogs(Ui.Ok);
                Ui.Click(frm, "BtnOk");
                Assert.Equal("ライセンス番号を入力して下さい。", Ui.Seen[0]);

                Ui.Find<TextBox>(frm, "EdtLicenceKey").Text = "A1234-567";
                Ui.Dialogs(Ui.Ok);
                Ui.Click(frm, "BtnOk");
                Assert.StartsWith("ライセンスが不正です", Ui.Seen[0]);
                Assert.True(frm.Visible);
            }
            Assert.Equal(1, MaskCommon.GetLicRegistry());
            Assert.Equal(strKeyBefore, MaskConfig.StrLicenceKey);
        }
    }
}
