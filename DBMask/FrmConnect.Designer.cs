namespace DBMask
{
    partial class FrmConnect
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.lblDbms = new System.Windows.Forms.Label();
            this.CmbDbms = new System.Windows.Forms.ComboBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.EdtServer = new System.Windows.Forms.TextBox();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.EdtDatabase = new System.Windows.Forms.TextBox();
            this.lblTns = new System.Windows.Forms.Label();
            this.EdtTns = new System.Windows.Forms.TextBox();
            this.lblUserID = new System.Windows.Forms.Label();
            this.EdtUserID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.EdtPassword = new System.Windows.Forms.TextBox();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDbms
            // 
            this.lblDbms.AutoSize = true;
            this.lblDbms.Location = new System.Drawing.Point(12, 15);
            this.lblDbms.Name = "lblDbms";
            this.lblDbms.Size = new System.Drawing.Size(70, 12);
            this.lblDbms.TabIndex = 0;
            this.lblDbms.Text = "DBMS";
            // 
            // CmbDbms
            // 
            this.CmbDbms.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDbms.Items.AddRange(new object[] {
            "SQL Server",
            "Oracle"});
            this.CmbDbms.Location = new System.Drawing.Point(96, 12);
            this.CmbDbms.Name = "CmbDbms";
            this.CmbDbms.Size = new System.Drawing.Size(220, 19);
            this.CmbDbms.TabIndex = 1;
            this.CmbDbms.SelectedIndexChanged += new System.EventHandler(this.CmbDbms_SelectedIndexChanged);
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(12, 41);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(70, 12);
            this.lblServer.TabIndex = 2;
            this.lblServer.Text = "サーバー";
            // 
            // EdtServer
            // 
            this.EdtServer.Location = new System.Drawing.Point(96, 38);
            this.EdtServer.Name = "EdtServer";
            this.EdtServer.Size = new System.Drawing.Size(220, 19);
            this.EdtServer.TabIndex = 3;
            // 
            // lblDatabase
            // 
            this.lblDatabase.AutoSize = true;
            this.lblDatabase.Location = new System.Drawing.Point(12, 67);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(70, 12);
            this.lblDatabase.TabIndex = 4;
            this.lblDatabase.Text = "データベース";
            // 
            // EdtDatabase
            // 
            this.EdtDatabase.Location = new System.Drawing.Point(96, 64);
            this.EdtDatabase.Name = "EdtDatabase";
            this.EdtDatabase.Size = new System.Drawing.Size(220, 19);
            this.EdtDatabase.TabIndex = 5;
            // 
            // lblTns
            // 
            this.lblTns.AutoSize = true;
            this.lblTns.Location = new System.Drawing.Point(12, 93);
            this.lblTns.Name = "lblTns";
            this.lblTns.Size = new System.Drawing.Size(70, 12);
            this.lblTns.TabIndex = 6;
            this.lblTns.Text = "TNS名";
            // 
            // EdtTns
            // 
            this.EdtTns.Location = new System.Drawing.Point(96, 90);
            this.EdtTns.Name = "EdtTns";
            this.EdtTns.Size = new System.Drawing.Size(220, 19);
            this.EdtTns.TabIndex = 7;
            // 
            // lblUserID
            // 
            this.lblUserID.AutoSize = true;
            this.lblUserID.Location = new System.Drawing.Point(12, 119);
            this.lblUserID.Name = "lblUserID";
            this.lblUserID.Size = new System.Drawing.Size(70, 12);
            this.lblUserID.TabIndex = 8;
            this.lblUserID.Text = "ユーザーID";
            // 
            // EdtUserID
            // 
            this.EdtUserID.Location = new System.Drawing.Point(96, 116);
            this.EdtUserID.Name = "EdtUserID";
            this.EdtUserID.Size = new System.Drawing.Size(220, 19);
            this.EdtUserID.TabIndex = 9;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 145);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(70, 12);
            this.lblPassword.TabIndex = 10;
            this.lblPassword.Text = "パスワード";
            // 
            // EdtPassword
            // 
            this.EdtPassword.PasswordChar = '*';
            this.EdtPassword.Location = new System.Drawing.Point(96, 142);
            this.EdtPassword.Name = "EdtPassword";
            this.EdtPassword.Size = new System.Drawing.Size(220, 19);
            this.EdtPassword.TabIndex = 11;
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(160, 170);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 12;
            this.BtnOk.Text = "OK";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(241, 170);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 13;
            this.BtnCancel.Text = "キャンセル";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // FrmConnect
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(328, 205);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.CmbDbms);
            this.Controls.Add(this.lblDbms);
            this.Controls.Add(this.EdtServer);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.EdtDatabase);
            this.Controls.Add(this.lblDatabase);
            this.Controls.Add(this.EdtTns);
            this.Controls.Add(this.lblTns);
            this.Controls.Add(this.EdtUserID);
            this.Controls.Add(this.lblUserID);
            this.Controls.Add(this.EdtPassword);
            this.Controls.Add(this.lblPassword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConnect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "接続";
            this.Load += new System.EventHandler(this.FrmConnect_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDbms;
        private System.Windows.Forms.ComboBox CmbDbms;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox EdtServer;
        private System.Windows.Forms.Label lblDatabase;
        private System.Windows.Forms.TextBox EdtDatabase;
        private System.Windows.Forms.Label lblTns;
        private System.Windows.Forms.TextBox EdtTns;
        private System.Windows.Forms.Label lblUserID;
        private System.Windows.Forms.TextBox EdtUserID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox EdtPassword;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
    }
}
