namespace DBMask
{
    partial class FrmMain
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
            this.BtnConnect = new System.Windows.Forms.Button();
            this.BtnDisConnect = new System.Windows.Forms.Button();
            this.BtnAddTable = new System.Windows.Forms.Button();
            this.BtnAddColumn = new System.Windows.Forms.Button();
            this.BtnDelete = new System.Windows.Forms.Button();
            this.BtnLoad = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.BtnRule = new System.Windows.Forms.Button();
            this.BtnExecute = new System.Windows.Forms.Button();
            this.BtnLicense = new System.Windows.Forms.Button();
            this.LvwTable = new System.Windows.Forms.ListView();
            this.colTableName = new System.Windows.Forms.ColumnHeader();
            this.LvwColumn = new System.Windows.Forms.ListView();
            this.colField = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.colRule = new System.Windows.Forms.ColumnHeader();
            this.lblRule = new System.Windows.Forms.Label();
            this.CmbRule = new System.Windows.Forms.ComboBox();
            this.DgvSample = new System.Windows.Forms.DataGridView();
            this.StsMain = new System.Windows.Forms.StatusStrip();
            this.LblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.OfdFieldList = new System.Windows.Forms.OpenFileDialog();
            this.SfdFieldList = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSample)).BeginInit();
            this.StsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnConnect
            // 
            this.BtnConnect.Location = new System.Drawing.Point(8, 8);
            this.BtnConnect.Name = "BtnConnect";
            this.BtnConnect.Size = new System.Drawing.Size(75, 23);
            this.BtnConnect.TabIndex = 0;
            this.BtnConnect.Text = "接続";
            this.BtnConnect.UseVisualStyleBackColor = true;
            this.BtnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // BtnDisConnect
            // 
            this.BtnDisConnect.Location = new System.Drawing.Point(88, 8);
            this.BtnDisConnect.Name = "BtnDisConnect";
            this.BtnDisConnect.Size = new System.Drawing.Size(75, 23);
            this.BtnDisConnect.TabIndex = 1;
            this.BtnDisConnect.Text = "切断";
            this.BtnDisConnect.UseVisualStyleBackColor = true;
            this.BtnDisConnect.Click += new System.EventHandler(this.BtnDisConnect_Click);
            // 
            // BtnAddTable
            // 
            this.BtnAddTable.Location = new System.Drawing.Point(168, 8);
            this.BtnAddTable.Name = "BtnAddTable";
            this.BtnAddTable.Size = new System.Drawing.Size(75, 23);
            this.BtnAddTable.TabIndex = 2;
            this.BtnAddTable.Text = "テーブル追加";
            this.BtnAddTable.UseVisualStyleBackColor = true;
            this.BtnAddTable.Click += new System.EventHandler(this.BtnAddTable_Click);
            // 
            // BtnAddColumn
            // 
            this.BtnAddColumn.Location = new System.Drawing.Point(248, 8);
            this.BtnAddColumn.Name = "BtnAddColumn";
            this.BtnAddColumn.Size = new System.Drawing.Size(75, 23);
            this.BtnAddColumn.TabIndex = 3;
            this.BtnAddColumn.Text = "フィールド追加";
            this.BtnAddColumn.UseVisualStyleBackColor = true;
            this.BtnAddColumn.Click += new System.EventHandler(this.BtnAddColumn_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.Location = new System.Drawing.Point(328, 8);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(75, 23);
            this.BtnDelete.TabIndex = 4;
            this.BtnDelete.Text = "削除";
            this.BtnDelete.UseVisualStyleBackColor = true;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // BtnLoad
            // 
            this.BtnLoad.Location = new System.Drawing.Point(408, 8);
            this.BtnLoad.Name = "BtnLoad";
            this.BtnLoad.Size = new System.Drawing.Size(75, 23);
            this.BtnLoad.TabIndex = 5;
            this.BtnLoad.Text = "読込";
            this.BtnLoad.UseVisualStyleBackColor = true;
            this.BtnLoad.Click += new System.EventHandler(this.BtnLoad_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(488, 8);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 6;
            this.BtnSave.Text = "保存";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // BtnRule
            // 
            this.BtnRule.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRule.Location = new System.Drawing.Point(457, 265);
            this.BtnRule.Name = "BtnRule";
            this.BtnRule.Size = new System.Drawing.Size(75, 23);
            this.BtnRule.TabIndex = 7;
            this.BtnRule.Text = "ルール設定";
            this.BtnRule.UseVisualStyleBackColor = true;
            this.BtnRule.Click += new System.EventHandler(this.BtnRule_Click);
            // 
            // BtnExecute
            // 
            this.BtnExecute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnExecute.Location = new System.Drawing.Point(537, 265);
            this.BtnExecute.Name = "BtnExecute";
            this.BtnExecute.Size = new System.Drawing.Size(75, 23);
            this.BtnExecute.TabIndex = 8;
            this.BtnExecute.Text = "マスキング実行";
            this.BtnExecute.UseVisualStyleBackColor = true;
            this.BtnExecute.Click += new System.EventHandler(this.BtnExecute_Click);
            // 
            // BtnLicense
            // 
            this.BtnLicense.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnLicense.Location = new System.Drawing.Point(617, 265);
            this.BtnLicense.Name = "BtnLicense";
            this.BtnLicense.Size = new System.Drawing.Size(75, 23);
            this.BtnLicense.TabIndex = 9;
            this.BtnLicense.Text = "ライセンス";
            this.BtnLicense.UseVisualStyleBackColor = true;
            this.BtnLicense.Click += new System.EventHandler(this.BtnLicense_Click);

            // 
            // LvwTable
            // 
            this.LvwTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTableName});
            this.LvwTable.FullRowSelect = true;
            this.LvwTable.HideSelection = false;
            this.LvwTable.Location = new System.Drawing.Point(8, 40);
            this.LvwTable.MultiSelect = false;
            this.LvwTable.Name = "LvwTable";
            this.LvwTable.Size = new System.Drawing.Size(180, 220);
            this.LvwTable.TabIndex = 10;
            this.LvwTable.UseCompatibleStateImageBehavior = false;
            this.LvwTable.View = System.Windows.Forms.View.Details;
            this.LvwTable.SelectedIndexChanged += new System.EventHandler(this.LvwTable_SelectedIndexChanged);
            // 
            // colTableName
            // 
            this.colTableName.Text = "テーブル名";
            this.colTableName.Width = 160;
            // 
            // LvwColumn
            // 
            this.LvwColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvwColumn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colField,
            this.colType,
            this.colSize,
            this.colRule});
            this.LvwColumn.FullRowSelect = true;
            this.LvwColumn.HideSelection = false;
            this.LvwColumn.Location = new System.Drawing.Point(196, 40);
            this.LvwColumn.MultiSelect = false;
            this.LvwColumn.Name = "LvwColumn";
            this.LvwColumn.Size = new System.Drawing.Size(496, 220);
            this.LvwColumn.TabIndex = 11;
            this.LvwColumn.UseCompatibleStateImageBehavior = false;
            this.LvwColumn.View = System.Windows.Forms.View.Details;
            this.LvwColumn.SelectedIndexChanged += new System.EventHandler(this.LvwColumn_SelectedIndexChanged);
            // 
            // colField
            // 
            this.colField.Text = "フィールド名";
            this.colField.Width = 170;
            // 
            // colType
            // 
            this.colType.Text = "型";
            this.colType.Width = 90;
            // 
            // colSize
            // 
            this.colSize.Text = "サイズ";
            this.colSize.Width = 60;
            // 
            // colRule
            // 
            this.colRule.Text = "ルール";
            this.colRule.Width = 160;
            // 
            // lblRule
            // 
            this.lblRule.AutoSize = true;
            this.lblRule.Location = new System.Drawing.Point(196, 270);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new System.Drawing.Size(41, 12);
            this.lblRule.TabIndex = 12;
            this.lblRule.Text = "ルール：";
            // 
            // CmbRule
            // 
            this.CmbRule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbRule.Enabled = false;
            this.CmbRule.Location = new System.Drawing.Point(240, 266);
            this.CmbRule.Name = "CmbRule";
            this.CmbRule.Size = new System.Drawing.Size(180, 20);
            this.CmbRule.TabIndex = 13;
            this.CmbRule.SelectedIndexChanged += new System.EventHandler(this.CmbRule_SelectedIndexChanged);
            // 
            // DgvSample
            // 
            this.DgvSample.AllowUserToAddRows = false;
            this.DgvSample.AllowUserToDeleteRows = false;
            this.DgvSample.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvSample.Location = new System.Drawing.Point(8, 296);
            this.DgvSample.Name = "DgvSample";
            this.DgvSample.ReadOnly = true;
            this.DgvSample.Size = new System.Drawing.Size(684, 160);
            this.DgvSample.TabIndex = 14;
            // 
            // StsMain
            // 
            this.StsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LblStatus});
            this.StsMain.Location = new System.Drawing.Point(0, 458);
            this.StsMain.Name = "StsMain";
            this.StsMain.Size = new System.Drawing.Size(700, 22);
            this.StsMain.TabIndex = 15;
            // 
            // LblStatus
            // 
            this.LblStatus.Name = "LblStatus";
            this.LblStatus.Size = new System.Drawing.Size(41, 17);
            this.LblStatus.Text = "未接続";
            // 
            // OfdFieldList
            // 
            this.OfdFieldList.Filter = "フィールドリスト(*.txt)|*.txt|すべてのファイル(*.*)|*.*";
            // 
            // SfdFieldList
            // 
            this.SfdFieldList.Filter = "フィールドリスト(*.txt)|*.txt|すべてのファイル(*.*)|*.*";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 480);
            this.Controls.Add(this.StsMain);
            this.Controls.Add(this.DgvSample);
            this.Controls.Add(this.CmbRule);
            this.Controls.Add(this.lblRule);
            this.Controls.Add(this.LvwColumn);
            this.Controls.Add(this.LvwTable);
            this.Controls.Add(this.BtnConnect);
            this.Controls.Add(this.BtnDisConnect);
            this.Controls.Add(this.BtnAddTable);
            this.Controls.Add(this.BtnAddColumn);
            this.Controls.Add(this.BtnDelete);
            this.Controls.Add(this.BtnLoad);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.BtnRule);
            this.Controls.Add(this.BtnExecute);
            this.Controls.Add(this.BtnLicense);
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DBmask";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.Load += new System.EventHandler(this.FrmMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgvSample)).EndInit();
            this.StsMain.ResumeLayout(false);
            this.StsMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtnConnect;
        private System.Windows.Forms.Button BtnDisConnect;
        private System.Windows.Forms.Button BtnAddTable;
        private System.Windows.Forms.Button BtnAddColumn;
        private System.Windows.Forms.Button BtnDelete;
        private System.Windows.Forms.Button BtnLoad;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Button BtnRule;
        private System.Windows.Forms.Button BtnExecute;
        private System.Windows.Forms.Button BtnLicense;
        private System.Windows.Forms.ListView LvwTable;
        private System.Windows.Forms.ColumnHeader colTableName;
        private System.Windows.Forms.ListView LvwColumn;
        private System.Windows.Forms.ColumnHeader colField;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colSize;
        private System.Windows.Forms.ColumnHeader colRule;
        private System.Windows.Forms.Label lblRule;
        private System.Windows.Forms.ComboBox CmbRule;
        private System.Windows.Forms.DataGridView DgvSample;
        private System.Windows.Forms.StatusStrip StsMain;
        private System.Windows.Forms.ToolStripStatusLabel LblStatus;
        private System.Windows.Forms.OpenFileDialog OfdFieldList;
        private System.Windows.Forms.SaveFileDialog SfdFieldList;
    }
}
