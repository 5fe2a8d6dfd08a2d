/*
 * Lets tests run modal dialogs from the UI thread itself and prepares the registry, rule file and
 * main window each test expects. A test queues actions with Dialogs and then clicks a button that
 * opens a modal form. While ShowDialog blocks, a WinForms timer ticking in its loop finds the new
 * form, records its text in Seen and runs the next action. StartConnected, AddField and Execute
 * chain such calls. Test parallelization is disabled because this static state, the registry and
 * the rule file are shared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using DBMaskCommon;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DBMask.Tests
{
    /// <summary>
    /// テストの補助：開いたモーダル画面を順に操作し、レジストリと画面の部品を扱う
    /// </summary>
    internal static class Ui
    {
        /// <summary>操作した画面の文言（メッセージボックスは本文、その他はタイトル）</summary>
        public static List<string> Seen = new List<string>();
        /// <summary>
        /// Only one timer lives at a time. A new Dialogs call disposes it, dropping any actions the
        /// previous call had not used.
        /// </summary>
        private static Timer _Timer;

        /// <summary>
        /// 次に開くモーダル画面に、順に argActions を行います。
        /// </summary>
        public static void Dialogs(params Action<Form>[] argActions)
        {
            if (_Timer != null)
            {
                _Timer.Dispose();
            }
            Seen.Clear();
            Queue<Action<Form>> queue = new Queue<Action<Form>>(argActions);
            HashSet<Form> done = new HashSet<Form>();
            _Timer = new Timer();
            // Every 50 ms the open forms are scanned on the UI thread, and only modal, visible
            // forms not already handled count.
            _Timer.Interval = 50;
            _Timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Modal && f.Visible && !done.Contains(f))
                    {
                        done.Add(f);
                        // A message box's body is read from its private msgbox_text field by
                        // reflection. Any form without that field is recorded by its title.
                        FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Seen.Add((queue.Count > 0 ? "" : "予期しない画面: ") + (fi != null ? (string)fi.GetValue(f) : f.Text));
                        // 予期しない画面はキャンセルで閉じ、テストを止めない。操作中に開く画面も扱えるよう、Tick の外で行う
                        Action<Form> act = queue.Count > 0 ? queue.Dequeue() : Cancel;
                        Form target = f;
                        target.BeginInvoke((MethodInvoker)(() => act(target)));
                        // Only one form is handled per tick, so a dialog opened by an action is
                        // picked up on a later tick.
                        break;
                    }
                }
            };
            _Timer.Start();
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and ends its ShowDialog with that result.
        /// </summary>
        public static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
        public static readonly Action<Form> No = f => f.DialogResult = DialogResult.No;
        public static readonly Action<Form> Cancel = f => f.DialogResult = DialogResult.Cancel;

        public static T Find<T>(Control argParent, string argName) where T : Control
        {
            // Searches nested controls too. A missing name throws at [0], and a control of the
            // wrong type throws at the cast.
            return (T)argParent.Controls.Find(argName, true)[0];
        }

        public static void Click(Control argParent, string argName)
        {
            Find<Button>(argParent, argName).PerformClick();
        }

        public static object Call(object argTarget, string argMethod, params object[] argArgs)
        {
            // Reaches private instance methods; any exception thrown inside them arrives wrapped
            // in TargetInvocationException.
            return argTarget.GetType().GetMethod(argMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(argTarget, argArgs);
        }

        /// <summary>起動回数を書きます（argCount &lt; 0 で削除）。</summary>
        public static void SetLaunchCount(int argCount)
        {
            // Passing false keeps the delete quiet when the key is absent. The count is stored
            // encrypted as its decimal text, and a negative count only deletes.
            Registry.ClassesRoot.DeleteSubKeyTree(MaskCommon.REG_ROOT_KEY_NAME, false);
            if (argCount >= 0)
            {
                RegistryKey rk = Registry.ClassesRoot.CreateSubKey(MaskCommon.REG_ROOT_KEY_NAME);
                rk.SetValue(MaskCommon.REG_ROOT_KEY_VALUE, StringEncryption.EncryptString(argCount.ToString()));
                rk.Close();
            }
        }

        /// <summary>フリー版の登録値を書きます（false で削除）。</summary>
        public static void SetFreeEdition(bool argFree)
        {
            // Uses the same delete-then-write pattern under the machine key and stores a fixed
            // ASCII byte value named SQLAPI.
            Registry.LocalMachine.DeleteSubKeyTree(MaskCommon.REG_MACHINE_KEY_NAME, false);
            if (argFree)
            {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(MaskCommon.REG_MACHINE_KEY_NAME);
                rk.SetValue("SQLAPI", System.Text.Encoding.ASCII.GetBytes("000000000000000"));
                rk.Close();
            }
        }

        /// <summary>ルールのファイル DBMask.dat（実行ファイルの横）</summary>
        public static readonly string RuleFile = System.IO.Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + "\\DBMask.dat";

        /// <summary>ルールのファイル DBMask.dat を消します。</summary>
        public static void DeleteRuleFile()
        {
            System.IO.File.Delete(RuleFile);
        }

        /// <summary>
        /// DBMask.dat の無い状態（標準ルール）、起動回数 0 で FrmMain を開きます。
        /// </summary>
        public static FrmMain StartMain()
        {
            // The rule file and launch count are reset before the form is built, because opening
            // the form reads them.
            DeleteRuleFile();
            SetLaunchCount(0);
            MaskCommon.CurrentRule.ClearTable();
            FrmMain frm = new FrmMain();
            frm.Show();
            return frm;
        }

        /// <summary>
        /// FrmMain を開き、今の MaskConfig の接続先に FrmConnect で接続します。
        /// </summary>
        public static FrmMain StartConnected()
        {
            string dbms = MaskConfig.DBMS_Name;
            // The values are read before StartMain and match the five text boxes below by index.
            // User and password come from the Oracle or the SQL Server settings, depending on the
            // DBMS.
            string[] values = { MaskConfig.SS_Server, MaskConfig.SS_Database, MaskConfig.OR_Tns,
                dbms == "Oracle" ? MaskConfig.OR_UserID : MaskConfig.SS_UserID,
                dbms == "Oracle" ? MaskConfig.OR_Password : MaskConfig.SS_Password };
            FrmMain frm = StartMain();
            Dialogs(f =>
            {
                Find<ComboBox>(f, "CmbDbms").SelectedItem = dbms;
                string[] names = { "EdtServer", "EdtDatabase", "EdtTns", "EdtUserID", "EdtPassword" };
                for (int i = 0; i < names.Length; i++)
                {
                    Find<TextBox>(f, names[i]).Text = values[i];
                }
                Click(f, "BtnOk");
            });
            // BtnConnect opens the connect dialog modally, which is why its actions were queued
            // first.
            Click(frm, "BtnConnect");
            return frm;
        }

        /// <summary>
        /// テーブル追加とフィールド追加で argTable の argField を選びます。
        /// </summary>
        public static void AddField(FrmMain argMain, string argTable, string argField, params Action<Form>[] argMore)
        {
            Dialogs(f => Choose(f, "LvwTable", argTable));
            Click(argMain, "BtnAddTable");
            List<Action<Form>> actions = new List<Action<Form>> { f => Choose(f, "LvwColumn", argField) };
            actions.AddRange(argMore);
            // This second Dialogs call replaces the first once the table dialog has closed.
            // argMore answers whatever opens after the field dialog, such as a refusal.
            Dialogs(actions.ToArray());
            Click(argMain, "BtnAddColumn");
        }

        /// <summary>一覧 argList で argText の行を選び、OK を押します。</summary>
        public static void Choose(Form argForm, string argList, string argText)
        {
            foreach (ListViewItem lvi in Find<ListView>(argForm, argList).Items)
            {
                // Every item is assigned, so exactly the rows with that text end up selected, or
                // none if nothing matches.
                lvi.Selected = lvi.Text == argText;
            }
            Click(argForm, "BtnOk");
        }

        /// <summary>マスキング実行を押し、確認とメッセージに argAnswers で答えます。</summary>
        public static void Execute(FrmMain argMain, params Action<Form>[] argAnswers)
        {
            // Answers are used in the order dialogs open. Any dialog beyond the given answers is
            // cancelled and marked as unexpected.
            Dialogs(argAnswers);
            Click(argMain, "BtnExecute");
        }
    }
}
