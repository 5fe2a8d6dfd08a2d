namespace DBMask
{
    partial class FrmSelTable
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelTable));
            this.label1 = new System.Windows.Forms.Label();
            this.EdtTableName = new System.Windows.Forms.TextBox();
            this.LvwTable = new System.Windows.Forms.ListView();
            this.colTableName = new System.Windows.Forms.ColumnHeader();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "テーブル名：";
            // 
            // EdtTableName
            // 
            this.EdtTableName.Location = new System.Drawing.Point(62, 3);
            this.EdtTableName.Name = "EdtTableName";
            this.EdtTableName.Size = new System.Drawing.Size(249, 19);
            this.EdtTableName.TabIndex = 1;
            this.EdtTableName.TextChanged += new System.EventHandler(this.EdtTableName_TextChanged);
            // 
            // LvwTable
            // 
            this.LvwTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTableName});
            this.LvwTable.FullRowSelect = true;
            this.LvwTable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.LvwTable.Location = new System.Drawing.Point(4, 28);
            this.LvwTable.Name = "LvwTable";
            this.LvwTable.Size = new System.Drawing.Size(307, 400);
            this.LvwTable.TabIndex = 2;
            this.LvwTable.UseCompatibleStateImageBehavior = false;
            this.LvwTable.View = System.Windows.Forms.View.Details;
            this.LvwTable.DoubleClick += new System.EventHandler(this.LvwTable_DoubleClick);
            this.LvwTable.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LvwTable_KeyDown);
            // 
            // colTableName
            // 
            this.colTableName.Width = 270;
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(49, 439);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 3;
            this.BtnOk.Text = "OK";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(185, 439);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 4;
            this.BtnCancel.Text = "キャンセル";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // FrmSelTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(315, 474);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.LvwTable);
            this.Controls.Add(this.EdtTableName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "テーブル選択";
            this.Load += new System.EventHandler(this.FrmSelTable_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox EdtTableName;
        private System.Windows.Forms.ListView LvwTable;
        private System.Windows.Forms.Button BtnOk;
        private System.Windows.Forms.Button BtnCancel;
        private System.Windows.Forms.ColumnHeader colTableName;
    }
}
