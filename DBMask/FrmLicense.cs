/*
 * Dialog where the user enters a license number. On load, MaskCommon.GetLicRegistry decides which
 * state to show: a return of 1 means no license has been applied, so the key box stays editable
 * and the link is shown. Otherwise the box shows a fixed read-only text. When the OK button is
 * pressed in the unlicensed state, CheckLicence tests the typed key using only format and digit
 * arithmetic. If it passes, SetRegistry writes a fixed value under HKEY_LOCAL_MACHINE, and only
 * after that succeeds is the key copied into MaskConfig.StrLicenceKey. In the licensed state the
 * OK button just closes the dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Cryptography;
using DBMaskCommon;


namespace DBMask
{
    public partial class FrmLicense : Form
    {
        //-------------------------------------------------
        // 内部メソッドの定義
        //-------------------------------------------------
        #region 内部メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        //===============================================
        public FrmLicense()
        {
            InitializeComponent();
        }

        private void FrmLicence_Load(object sender, EventArgs e)
        {
            // A return of 1 is read as "not yet licensed"; every other value is treated as already
            // authenticated.
            if( MaskCommon.GetLicRegistry() == 1)
            {
                this.EdtLicenceKey.ReadOnly = false;
                this.EdtLicenceKey.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);   //ライセンス未登録時には通常の枠に
                this.lblLicense.Visible = true;
                // Select puts the caret in the key box so the user can type at once without
                // clicking.
                this.EdtLicenceKey.Select();
            }
            else
            {                
                // The box is filled with display text, not a real key, so it is made read-only and
                // the link is hidden to keep it from being edited or resubmitted.
                this.EdtLicenceKey.Text = "認証済み";
                this.EdtLicenceKey.ReadOnly = true;
                this.lblLicense.Visible = false;
                this.EdtLicenceKey.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ButtonFace);   //認証に入った場合には読み取り専用
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start hands the URL to the shell, which opens it with the default browser.
            Process.Start("http://www.vendor.example/manual_dbmask.html#upgrade");
        }


        private void BtnOk_Click(object sender, EventArgs e)
        {
            // The license state is re-read here rather than taken from Load, so the dialog acts on
            // the current registry value.
            if (MaskCommon.GetLicRegistry() == 1)
            {
                // Empty input returns early and leaves the dialog open, so the user can retry.
                if (this.EdtLicenceKey.Text == "")
                {
                    MessageBox.Show("ライセンス番号を入力して下さい。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                
                if (this.EdtLicenceKey.Text != "")
                {
                    if (this.CheckLicence(this.EdtLicenceKey.Text))
                    {
                        // When SetRegistry returns false it has already shown and logged the
                        // error; execution still reaches the OK close below, but
                        // MaskConfig.StrLicenceKey is left unchanged.
                        if (this.SetRegistry())
                        {
                            MessageBox.Show("ライセンスが正常に適用されました。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // The key reaches MaskConfig only after the registry write has
                            // succeeded.
                            MaskConfig.StrLicenceKey = this.EdtLicenceKey.Text;
                        }
                    }
                    else
                    {
                        MessageBox.Show("ライセンスが不正です。ライセンス番号を確認して下さい。", "入力項目エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.EdtLicenceKey.Focus();
                        // Returning here skips the close, so the dialog stays open with focus back
                        // in the key box.
                        return;
                    }                    
                }
            }

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }


        //*******************************************************
        /// <summary>
        /// ライセンスキーをチェックする
        /// </summary>
        /// <remarks>
        /// 9桁で、1桁目は半角アルファベット大文字、5桁目は"-"、それ以外は数字
        /// </remarks>

        private bool CheckLicence(string strLicenceKey)
        {
            // Required layout by index: 0 is an uppercase ASCII letter, 4 is '-', and the other
            // seven are digits. The length test runs first so the fixed indexes below can never be
            // out of range.
            if (strLicenceKey.Length != 9)
            {
                return false;
            }

            if (strLicenceKey[0] < 'A' || strLicenceKey[0] > 'Z')
            {
                return false;
            }

            // 【5桁目は"-"固定】
            if (strLicenceKey[4] != '-')
            {
                return false;
            }

            // 【数字部分チェック】
            if (!Char.IsNumber(strLicenceKey[1]) ||
                !Char.IsNumber(strLicenceKey[2]) ||
                !Char.IsNumber(strLicenceKey[3]) ||
                 !Char.IsNumber(strLicenceKey[5]) ||
                  !Char.IsNumber(strLicenceKey[6]) ||
                   !Char.IsNumber(strLicenceKey[7]) ||
                    !Char.IsNumber(strLicenceKey[8])
                   )
            {
                return false;
            }

            // 26 - (1桁目のアルファベットの文字コード値 - 65) = 7桁目〜8桁目の数字
            if ((26 - ((int)strLicenceKey[0] - 65)) != (int.Parse(strLicenceKey[6].ToString()) * 10 + int.Parse(strLicenceKey[7].ToString()))
               )
            {
                // Rejects when characters 7–8 (1-based) do not equal 26 minus the letter's offset
                // from 'A'. For example, 'C' (code 67) gives 26-(67-65)=24, so they must read
                // "24"; 'A' needs "26" and 'Z' needs "01".
                return false;
            }

            // 3桁目 + 4桁目 + 6桁目 = 14
            if ((int.Parse(strLicenceKey[2].ToString()) + 
                 int.Parse(strLicenceKey[3].ToString()) + 
                 int.Parse(strLicenceKey[5].ToString()) ) != 14)
            {
                // Rejects unless the digits at 1-based positions 3, 4 and 6 add up to 14, for
                // example 5+5+4.
                return false;
            }

            // 9 - 2桁目 = 9桁目
            if (9 - int.Parse(strLicenceKey[1].ToString()) != int.Parse(strLicenceKey[8].ToString()))
            {
                // Rejects unless the last digit and the second digit sum to 9, so a second digit
                // of 3 needs a last digit of 6.
                return false;
            }



            // All rules passed. The key is judged only by this arithmetic and is not looked up
            // anywhere.
            return true;

        }

        //*******************************************************
        /// <summary>
        /// ライセンスキーをレジストリに登録する
        /// </summary>
        private bool SetRegistry()
        {
            // Creating a key under HKEY_LOCAL_MACHINE needs write rights there; without them the
            // registry call throws and the catch below handles it.
            try
            {
                //指定したレジストリキーが存在するか調べ、存在しない時は作成する
                //HKEY_LOCAL_MACHINE\\SOFTWARE\\～
                String strName = "SQLAPI";
                String strKey  = "dxb019vpnc92sg1ovtdu";

                //ライセンス情報を登録する
                RegistryKey rkSub = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GalteTra\DBMask");

                byte[] info = System.Text.Encoding.ASCII.GetBytes(strKey);
                // A byte[] is stored as a binary registry value. What gets written is the fixed
                // string as ASCII bytes, not the key the user typed.
                rkSub.SetValue(strName, info);
                rkSub.Close();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("適用時にエラーが発生しました。\nイベントログの確認をしてください。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Error);

                //イベントログに記入
                string machine = ".";
                string log = "Application";
                string source = "DBmask";

                // Logs to the local machine's Application log ('.') under the source name given,
                // with the full exception text and event id 1.
                EventLog el = new EventLog(log, machine, source);
                el.WriteEntry("ライセンス適用時にエラーが発生しました。" + "\n\n" + ex.ToString(), EventLogEntryType.Error, 1);
                // false tells BtnOk_Click not to store the key in MaskConfig.
                return false;
            }
        }

        #endregion

    }
}
