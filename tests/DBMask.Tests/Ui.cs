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
            _Timer.Interval = 50;
            _Timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (queue.Count > 0 && f.Modal && f.Visible && !done.Contains(f))
                    {
                        done.Add(f);
                        FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        Seen.Add(fi != null ? (string)fi.GetValue(f) : f.Text);
                        queue.Dequeue()(f);
                        break;
                    }
                }
                if (queue.Count == 0)
                {
                    _Timer.Stop();
                }
            };
            _Timer.Start();
        }

        public static readonly Action<Form> Ok = f => f.DialogResult = DialogResult.OK;
        public static readonly Action<Form> Yes = f => f.DialogResult = DialogResult.Yes;
        public static readonly Action<Form> No = f => f.DialogResult = DialogResult.No;
        public static readonly Action<Form> Cancel = f => f.DialogResult = DialogResult.Cancel;

        public static T Find<T>(Control argParent, string argName) where T : Control
        {
            return (T)argParent.Controls.Find(argName, true)[0];
        }

        public static void Click(Control argParent, string argName)
        {
            Find<Button>(argParent, argName).PerformClick();
        }

        public static object Call(object argTarget, string argMethod, params object[] argArgs)
        {
            return argTarget.GetType().GetMethod(argMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(argTarget, argArgs);
        }

        /// <summary>起動回数を書きます（argCount &lt; 0 で削除）。</summary>
        public static void SetLaunchCount(int argCount)
        {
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
            Registry.LocalMachine.DeleteSubKeyTree(MaskCommon.REG_MACHINE_KEY_NAME, false);
            if (argFree)
            {
                RegistryKey rk = Registry.LocalMachine.CreateSubKey(MaskCommon.REG_MACHINE_KEY_NAME);
                rk.SetValue("SQLAPI", System.Text.Encoding.ASCII.GetBytes("000000000000000"));
                rk.Close();
            }
        }

        /// <summary>
        /// 起動回数 0 で FrmMain を開きます。
        /// </summary>
        public static FrmMain StartMain()
        {
            SetLaunchCount(0);
            FrmMain frm = new FrmMain();
            frm.Show();
            return frm;
        }
    }
}
