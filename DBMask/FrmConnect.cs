/*
 * Shows a connection dialog that fills its fields from MaskConfig, writes the entered values back
 * into MaskConfig when OK is pressed, and then calls DataController.DbConnect. If the call
 * succeeds, its message is kept in SysMessage and the dialog closes with DialogResult.OK. If it
 * throws, the error is shown and the dialog stays open. The chosen DBMS decides which input fields
 * are enabled.
 */
using System;
using System.Windows.Forms;
using DBMask.common;
using DBMaskCommon;

namespace DBMask
{
    public partial class FrmConnect : Form
    {
        /// <summary>
        /// 接続に成功した時のメッセージ
        /// </summary>
        public string SysMessage = "";

        public FrmConnect()
        {
            InitializeComponent();
        }

        private void FrmConnect_Load(object sender, EventArgs e)
        {
            // パスワードは保存しないので、それ以外を前回の値で埋める
            this.EdtServer.Text = MaskConfig.SS_Server;
            this.EdtDatabase.Text = MaskConfig.SS_Database;
            this.EdtTns.Text = MaskConfig.OR_Tns;
            // Setting SelectedIndex raises CmbDbms_SelectedIndexChanged, which enables fields and
            // fills the user ID. Any DBMS_Name other than "Oracle" selects SQL Server at index 0.
            this.CmbDbms.SelectedIndex = MaskConfig.DBMS_Name == "Oracle" ? 1 : 0;
        }

        private void CmbDbms_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool blnSqlServer = this.IsSqlServer();
            this.EdtServer.Enabled = blnSqlServer;
            this.EdtDatabase.Enabled = blnSqlServer;
            this.EdtTns.Enabled = !blnSqlServer;
            this.EdtUserID.Text = blnSqlServer ? MaskConfig.SS_UserID : MaskConfig.OR_UserID;
            // Cleared on every switch, so a password typed for one DBMS is never kept for the
            // other.
            this.EdtPassword.Text = "";
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // Text is the item text ("SQL Server" or "Oracle"), the same string FrmConnect_Load
            // compares against.
            MaskConfig.DBMS_Name = this.CmbDbms.Text;
            if (this.IsSqlServer())
            {
                MaskConfig.SS_Server = this.EdtServer.Text;
                MaskConfig.SS_Database = this.EdtDatabase.Text;
                MaskConfig.SS_UserID = this.EdtUserID.Text;
                MaskConfig.SS_Password = this.EdtPassword.Text;
            }
            else
            {
                MaskConfig.OR_Tns = this.EdtTns.Text;
                MaskConfig.OR_UserID = this.EdtUserID.Text;
                MaskConfig.OR_Password = this.EdtPassword.Text;
            }

            // The settings are stored before the attempt, so they remain set even if connecting
            // fails.
            try
            {
                DataController.DbConnect(out this.SysMessage);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning leaves the dialog open with the entered values so they can be
                // corrected.
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool IsSqlServer()
        {
            // Index 0 is "SQL Server", the first item in CmbDbms.
            return this.CmbDbms.SelectedIndex == 0;
        }
    }
}
