namespace DBMask
{
    partial class FrmRule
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
            this.colTitle = new System.Windows.Forms.ColumnHeader();
            this.colDataType = new System.Windows.Forms.ColumnHeader();
            this.GrpRule = new System.Windows.Forms.GroupBox();
            this.LvwRule = new System.Windows.Forms.ListView();
            this.BtnAdd = new System.Windows.Forms.Button();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.lblTitle = new System.Windows.Forms.Label();
            this.EdtTitle = new System.Windows.Forms.TextBox();
            this.lblDataType = new System.Windows.Forms.Label();
            this.CmbDataType = new System.Windows.Forms.ComboBox();
            this.lblMode = new System.Windows.Forms.Label();
            this.CmbMode = new System.Windows.Forms.ComboBox();
            this.lblFuseji1 = new System.Windows.Forms.Label();
            this.EdtFuseji1 = new System.Windows.Forms.TextBox();
            this.lblFuseji2 = new System.Windows.Forms.Label();
            this.EdtFuseji2 = new System.Windows.Forms.TextBox();
            this.lblFuseStr = new System.Windows.Forms.Label();
            this.EdtFuseStr = new System.Windows.Forms.TextBox();
            this.lblFrom = new System.Windows.Forms.Label();
            this.EdtNumFrom = new System.Windows.Forms.TextBox();
            this.DtpDateFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.EdtNumTo = new System.Windows.Forms.TextBox();
            this.DtpDateTo = new System.Windows.Forms.DateTimePicker();
            this.lblFix = new System.Windows.Forms.Label();
            this.EdtNumFix = new System.Windows.Forms.TextBox();
            this.DtpDateFix = new System.Windows.Forms.DateTimePicker();
            this.lblMulti = new System.Windows.Forms.Label();
            this.EdtNumMulti = new System.Windows.Forms.TextBox();
            this.CbxIncludeNull = new System.Windows.Forms.CheckBox();
            this.BtnUpdate = new System.Windows.Forms.Button();
            this.lblDefaultChar = new System.Windows.Forms.Label();
            this.CmbDefaultChar = new System.Windows.Forms.ComboBox();
            this.lblDefaultNumber = new System.Windows.Forms.Label();
            this.CmbDefaultNumber = new System.Windows.Forms.ComboBox();
            this.lblDefaultDate = new System.Windows.Forms.Label();
            this.CmbDefaultDate = new System.Windows.Forms.ComboBox();
            this.lblCommit = new System.Windows.Forms.Label();
            this.SedCommit = new System.Windows.Forms.NumericUpDown();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.GrpRule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SedCommit)).BeginInit();
            this.SuspendLayout();
            // 
            // colTitle
            // 
            this.colTitle.Text = "タイトル";
            this.colTitle.Width = 140;
            // 
            // colDataType
            // 
            this.colDataType.Text = "型";
            this.colDataType.Width = 60;
            // 
            // GrpRule
            // 
            this.GrpRule.Controls.Add(this.BtnUpdate);
            this.GrpRule.Controls.Add(this.CbxIncludeNull);
            this.GrpRule.Controls.Add(this.EdtNumMulti);
            this.GrpRule.Controls.Add(this.lblMulti);
            this.GrpRule.Controls.Add(this.DtpDateFix);
            this.GrpRule.Controls.Add(this.EdtNumFix);
            this.GrpRule.Controls.Add(this.lblFix);
            this.GrpRule.Controls.Add(this.DtpDateTo);
            this.GrpRule.Controls.Add(this.EdtNumTo);
            this.GrpRule.Controls.Add(this.lblTo);
            this.GrpRule.Controls.Add(this.DtpDateFrom);
            this.GrpRule.Controls.Add(this.EdtNumFrom);
            this.GrpRule.Controls.Add(this.lblFrom);
            this.GrpRule.Controls.Add(this.EdtFuseStr);
            this.GrpRule.Controls.Add(this.lblFuseStr);
            this.GrpRule.Controls.Add(this.EdtFuseji2);
            this.GrpRule.Controls.Add(this.lblFuseji2);
            this.GrpRule.Controls.Add(this.EdtFuseji1);
            this.GrpRule.Controls.Add(this.lblFuseji1);
            this.GrpRule.Controls.Add(this.CmbMode);
            this.GrpRule.Controls.Add(this.lblMode);
            this.GrpRule.Controls.Add(this.CmbDataType);
            this.GrpRule.Controls.Add(this.lblDataType);
            this.GrpRule.Controls.Add(this.EdtTitle);
            this.GrpRule.Controls.Add(this.lblTitle);
            this.GrpRule.Enabled = false;
            this.GrpRule.Location = new System.Drawing.Point(245, 8);
            this.GrpRule.Name = "GrpRule";
            this.GrpRule.Size = new System.Drawing.Size(300, 228);
            this.GrpRule.TabIndex = 38;
            this.GrpRule.TabStop = false;
            this.GrpRule.Text = "ルール";
            // 
            // LvwRule
            // 
            this.LvwRule.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTitle,
            this.colDataType});
            this.LvwRule.FullRowSelect = true;
            this.LvwRule.HideSelection = false;
            this.LvwRule.MultiSelect = false;
            this.LvwRule.UseCompatibleStateImageBehavior = false;
            this.LvwRule.View = System.Windows.Forms.View.Details;
            this.LvwRule.Location = new System.Drawing.Point(12, 12);
            this.LvwRule.Name = "LvwRule";
            this.LvwRule.Size = new System.Drawing.Size(220, 300);
            this.LvwRule.TabIndex = 0;
            this.LvwRule.SelectedIndexChanged += new System.EventHandler(this.LvwRule_SelectedIndexChanged);
            // 
            // BtnAdd
            // 
            this.BtnAdd.UseVisualStyleBackColor = true;
            this.BtnAdd.Location = new System.Drawing.Point(12, 318);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(75, 23);
            this.BtnAdd.TabIndex = 1;
            this.BtnAdd.Text = "追加";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.UseVisualStyleBackColor = true;
            this.BtnDelete.Location = new System.Drawing.Point(93, 318);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(75, 23);
            this.BtnDelete.TabIndex = 2;
            this.BtnDelete.Text = "削除";
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(8, 21);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(80, 12);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "タイトル";
            // 
            // EdtTitle
            // 
            this.EdtTitle.Location = new System.Drawing.Point(90, 18);
            this.EdtTitle.Name = "EdtTitle";
            this.EdtTitle.Size = new System.Drawing.Size(200, 19);
            this.EdtTitle.TabIndex = 4;
            // 
            // lblDataType
            // 
            this.lblDataType.AutoSize = true;
            this.lblDataType.Location = new System.Drawing.Point(8, 47);
            this.lblDataType.Name = "lblDataType";
            this.lblDataType.Size = new System.Drawing.Size(80, 12);
            this.lblDataType.TabIndex = 5;
            this.lblDataType.Text = "型";
            // 
            // CmbDataType
            // 
            this.CmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDataType.Items.AddRange(new object[] {
            "CHAR",
            "NUMBER",
            "DATE"});
            this.CmbDataType.Location = new System.Drawing.Point(90, 44);
            this.CmbDataType.Name = "CmbDataType";
            this.CmbDataType.Size = new System.Drawing.Size(100, 20);
            this.CmbDataType.TabIndex = 6;
            this.CmbDataType.SelectedIndexChanged += new System.EventHandler(this.CmbDataType_SelectedIndexChanged);
            // 
            // lblMode
            // 
            this.lblMode.AutoSize = true;
            this.lblMode.Location = new System.Drawing.Point(8, 73);
            this.lblMode.Name = "lblMode";
            this.lblMode.Size = new System.Drawing.Size(80, 12);
            this.lblMode.TabIndex = 7;
            this.lblMode.Text = "モード";
            // 
            // CmbMode
            // 
            this.CmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbMode.Location = new System.Drawing.Point(90, 70);
            this.CmbMode.Name = "CmbMode";
            this.CmbMode.Size = new System.Drawing.Size(200, 20);
            this.CmbMode.TabIndex = 8;
            this.CmbMode.SelectedIndexChanged += new System.EventHandler(this.CmbMode_SelectedIndexChanged);
            // 
            // lblFuseji1
            // 
            this.lblFuseji1.AutoSize = true;
            this.lblFuseji1.Location = new System.Drawing.Point(8, 99);
            this.lblFuseji1.Name = "lblFuseji1";
            this.lblFuseji1.Size = new System.Drawing.Size(80, 12);
            this.lblFuseji1.TabIndex = 9;
            this.lblFuseji1.Text = "伏字(半角)";
            // 
            // EdtFuseji1
            // 
            this.EdtFuseji1.Location = new System.Drawing.Point(90, 96);
            this.EdtFuseji1.Name = "EdtFuseji1";
            this.EdtFuseji1.Size = new System.Drawing.Size(60, 19);
            this.EdtFuseji1.TabIndex = 10;
            // 
            // lblFuseji2
            // 
            this.lblFuseji2.AutoSize = true;
            this.lblFuseji2.Location = new System.Drawing.Point(8, 125);
            this.lblFuseji2.Name = "lblFuseji2";
            this.lblFuseji2.Size = new System.Drawing.Size(80, 12);
            this.lblFuseji2.TabIndex = 11;
            this.lblFuseji2.Text = "伏字(全角)";
            // 
            // EdtFuseji2
            // 
            this.EdtFuseji2.Location = new System.Drawing.Point(90, 122);
            this.EdtFuseji2.Name = "EdtFuseji2";
            this.EdtFuseji2.Size = new System.Drawing.Size(60, 19);
            this.EdtFuseji2.TabIndex = 12;
            // 
            // lblFuseStr
            // 
            this.lblFuseStr.AutoSize = true;
            this.lblFuseStr.Location = new System.Drawing.Point(8, 151);
            this.lblFuseStr.Name = "lblFuseStr";
            this.lblFuseStr.Size = new System.Drawing.Size(80, 12);
            this.lblFuseStr.TabIndex = 13;
            this.lblFuseStr.Text = "固定文字列";
            // 
            // EdtFuseStr
            // 
            this.EdtFuseStr.Location = new System.Drawing.Point(90, 148);
            this.EdtFuseStr.Name = "EdtFuseStr";
            this.EdtFuseStr.Size = new System.Drawing.Size(200, 19);
            this.EdtFuseStr.TabIndex = 14;
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(8, 99);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(80, 12);
            this.lblFrom.TabIndex = 15;
            this.lblFrom.Text = "範囲(開始)";
            // 
            // EdtNumFrom
            // 
            this.EdtNumFrom.Location = new System.Drawing.Point(90, 96);
            this.EdtNumFrom.Name = "EdtNumFrom";
            this.EdtNumFrom.Size = new System.Drawing.Size(120, 19);
            this.EdtNumFrom.TabIndex = 16;
            // 
            // DtpDateFrom
            // 
            this.DtpDateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDateFrom.Location = new System.Drawing.Point(90, 96);
            this.DtpDateFrom.Name = "DtpDateFrom";
            this.DtpDateFrom.Size = new System.Drawing.Size(120, 19);
            this.DtpDateFrom.TabIndex = 17;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(8, 125);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(80, 12);
            this.lblTo.TabIndex = 18;
            this.lblTo.Text = "範囲(終了)";
            // 
            // EdtNumTo
            // 
            this.EdtNumTo.Location = new System.Drawing.Point(90, 122);
            this.EdtNumTo.Name = "EdtNumTo";
            this.EdtNumTo.Size = new System.Drawing.Size(120, 19);
            this.EdtNumTo.TabIndex = 19;
            // 
            // DtpDateTo
            // 
            this.DtpDateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDateTo.Location = new System.Drawing.Point(90, 122);
            this.DtpDateTo.Name = "DtpDateTo";
            this.DtpDateTo.Size = new System.Drawing.Size(120, 19);
            this.DtpDateTo.TabIndex = 20;
            // 
            // lblFix
            // 
            this.lblFix.AutoSize = true;
            this.lblFix.Location = new System.Drawing.Point(8, 151);
            this.lblFix.Name = "lblFix";
            this.lblFix.Size = new System.Drawing.Size(80, 12);
            this.lblFix.TabIndex = 21;
            this.lblFix.Text = "固定値";
            // 
            // EdtNumFix
            // 
            this.EdtNumFix.Location = new System.Drawing.Point(90, 148);
            this.EdtNumFix.Name = "EdtNumFix";
            this.EdtNumFix.Size = new System.Drawing.Size(120, 19);
            this.EdtNumFix.TabIndex = 22;
            // 
            // DtpDateFix
            // 
            this.DtpDateFix.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDateFix.Location = new System.Drawing.Point(90, 148);
            this.DtpDateFix.Name = "DtpDateFix";
            this.DtpDateFix.Size = new System.Drawing.Size(120, 19);
            this.DtpDateFix.TabIndex = 23;
            // 
            // lblMulti
            // 
            this.lblMulti.AutoSize = true;
            this.lblMulti.Location = new System.Drawing.Point(8, 99);
            this.lblMulti.Name = "lblMulti";
            this.lblMulti.Size = new System.Drawing.Size(80, 12);
            this.lblMulti.TabIndex = 24;
            this.lblMulti.Text = "乗数";
            // 
            // EdtNumMulti
            // 
            this.EdtNumMulti.Location = new System.Drawing.Point(90, 96);
            this.EdtNumMulti.Name = "EdtNumMulti";
            this.EdtNumMulti.Size = new System.Drawing.Size(120, 19);
            this.EdtNumMulti.TabIndex = 25;
            // 
            // CbxIncludeNull
            // 
            this.CbxIncludeNull.AutoSize = true;
            this.CbxIncludeNull.UseVisualStyleBackColor = true;
            this.CbxIncludeNull.Location = new System.Drawing.Point(90, 174);
            this.CbxIncludeNull.Name = "CbxIncludeNull";
            this.CbxIncludeNull.Size = new System.Drawing.Size(200, 16);
            this.CbxIncludeNull.TabIndex = 26;
            this.CbxIncludeNull.Text = "空データもマスキングする";
            // 
            // BtnUpdate
            // 
            this.BtnUpdate.UseVisualStyleBackColor = true;
            this.BtnUpdate.Location = new System.Drawing.Point(215, 196);
            this.BtnUpdate.Name = "BtnUpdate";
            this.BtnUpdate.Size = new System.Drawing.Size(75, 23);
            this.BtnUpdate.TabIndex = 27;
            this.BtnUpdate.Text = "更新";
            this.BtnUpdate.Click += new System.EventHandler(this.BtnUpdate_Click);
            // 
            // lblDefaultChar
            // 
            this.lblDefaultChar.AutoSize = true;
            this.lblDefaultChar.Location = new System.Drawing.Point(245, 253);
            this.lblDefaultChar.Name = "lblDefaultChar";
            this.lblDefaultChar.Size = new System.Drawing.Size(80, 12);
            this.lblDefaultChar.TabIndex = 28;
            this.lblDefaultChar.Text = "デフォルト(文字)";
            // 
            // CmbDefaultChar
            // 
            this.CmbDefaultChar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDefaultChar.Location = new System.Drawing.Point(350, 250);
            this.CmbDefaultChar.Name = "CmbDefaultChar";
            this.CmbDefaultChar.Size = new System.Drawing.Size(195, 20);
            this.CmbDefaultChar.TabIndex = 29;
            // 
            // lblDefaultNumber
            // 
            this.lblDefaultNumber.AutoSize = true;
            this.lblDefaultNumber.Location = new System.Drawing.Point(245, 279);
            this.lblDefaultNumber.Name = "lblDefaultNumber";
            this.lblDefaultNumber.Size = new System.Drawing.Size(80, 12);
            this.lblDefaultNumber.TabIndex = 30;
            this.lblDefaultNumber.Text = "デフォルト(数値)";
            // 
            // CmbDefaultNumber
            // 
            this.CmbDefaultNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDefaultNumber.Location = new System.Drawing.Point(350, 276);
            this.CmbDefaultNumber.Name = "CmbDefaultNumber";
            this.CmbDefaultNumber.Size = new System.Drawing.Size(195, 20);
            this.CmbDefaultNumber.TabIndex = 31;
            // 
            // lblDefaultDate
            // 
            this.lblDefaultDate.AutoSize = true;
            this.lblDefaultDate.Location = new System.Drawing.Point(245, 305);
            this.lblDefaultDate.Name = "lblDefaultDate";
            this.lblDefaultDate.Size = new System.Drawing.Size(80, 12);
            this.lblDefaultDate.TabIndex = 32;
            this.lblDefaultDate.Text = "デフォルト(日付)";
            // 
            // CmbDefaultDate
            // 
            this.CmbDefaultDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbDefaultDate.Location = new System.Drawing.Point(350, 302);
            this.CmbDefaultDate.Name = "CmbDefaultDate";
            this.CmbDefaultDate.Size = new System.Drawing.Size(195, 20);
            this.CmbDefaultDate.TabIndex = 33;
            // 
            // lblCommit
            // 
            this.lblCommit.AutoSize = true;
            this.lblCommit.Location = new System.Drawing.Point(245, 331);
            this.lblCommit.Name = "lblCommit";
            this.lblCommit.Size = new System.Drawing.Size(80, 12);
            this.lblCommit.TabIndex = 34;
            this.lblCommit.Text = "コミット件数";
            // 
            // SedCommit
            // 
            this.SedCommit.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.SedCommit.Location = new System.Drawing.Point(350, 328);
            this.SedCommit.Name = "SedCommit";
            this.SedCommit.Size = new System.Drawing.Size(80, 19);
            this.SedCommit.TabIndex = 35;
            // 
            // BtnOk
            // 
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Location = new System.Drawing.Point(389, 360);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 36;
            this.BtnOk.Text = "OK";
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Location = new System.Drawing.Point(470, 360);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 37;
            this.BtnCancel.Text = "キャンセル";
            // 
            // FrmRule
            // 
            this.AcceptButton = this.BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(557, 395);
            this.Controls.Add(this.GrpRule);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.SedCommit);
            this.Controls.Add(this.lblCommit);
            this.Controls.Add(this.CmbDefaultDate);
            this.Controls.Add(this.lblDefaultDate);
            this.Controls.Add(this.CmbDefaultNumber);
            this.Controls.Add(this.lblDefaultNumber);
            this.Controls.Add(this.CmbDefaultChar);
            this.Controls.Add(this.lblDefaultChar);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.LvwRule);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRule";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ルール設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmRule_FormClosing);
            this.Load += new System.EventHandler(this.FrmRule_Load);
            this.GrpRule.ResumeLayout(false);
            this.GrpRule.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SedCommit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ColumnHeader colTitle;
        private System.Windows.Forms.ColumnHeader colDataType;
        private System.Windows.Forms.GroupBox GrpRule;
        private System.Windows.Forms.ListView LvwRule;
        private System.Windows.Forms.Button BtnAdd;
        private System.Windows.Forms.Button BtnDelete;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox EdtTitle;
        private System.Windows.Forms.Label lblDataType;
        private System.Windows.Forms.ComboBox CmbDataType;
        private System.Windows.Forms.Label lblMode;
        private System.Windows.Forms.ComboBox CmbMode;
        private System.Windows.Forms.Label lblFuseji1;
        private System.Windows.Forms.TextBox EdtFuseji1;
        private System.Windows.Forms.Label lblFuseji2;
        private System.Windows.Forms.TextBox EdtFuseji2;
        private System.Windows.Forms.Label lblFuseStr;
        private System.Windows.Forms.TextBox EdtFuseStr;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.TextBox EdtNumFrom;
        private System.Windows.Forms.DateTimePicker DtpDateFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.TextBox EdtNumTo;
        private System.Windows.Forms.DateTimePicker DtpDateTo;
        private System.Windows.Forms.Label lblFix;
        private System.Windows.Forms.TextBox EdtNumFix;
        private System.Windows.Forms.DateTimePicker DtpDateFix;
        private System.Windows.Forms.Label lblMulti;
        private System.Windows.Forms.TextBox EdtNumMulti;
        private System.Windows.Forms.CheckBox CbxIncludeNull;
        private System.Windows.Forms.Button BtnUpdate;
        private System.Windows.Forms.Label lblDefaultChar;
        private System.Windows.Forms.ComboBox CmbDefaultChar;
        private System.Windows.Forms.Label lblDefaultNumber;
        private System.Windows.Forms.ComboBox CmbDefaultNumber;
        private System.Windows.Forms.Label lblDefaultDate;
        private System.Windows.Forms.ComboBox CmbDefaultDate;
        private System.Windows.Forms.Label lblCommit;
        private System.Windows.Forms.NumericUpDown SedCommit;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
    }
}
