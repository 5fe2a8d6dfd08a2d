namespace DBMask
{
    partial class FrmProgress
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
            this.LblTable = new System.Windows.Forms.Label();
            this.PrgMask = new System.Windows.Forms.ProgressBar();
            this.LblInfo = new System.Windows.Forms.Label();
            this.BtnStop = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // LblTable
            // 
            this.LblTable.AutoSize = true;
            this.LblTable.Location = new System.Drawing.Point(12, 9);
            this.LblTable.Name = "LblTable";
            this.LblTable.Size = new System.Drawing.Size(61, 12);
            this.LblTable.TabIndex = 0;
            this.LblTable.Text = "テーブル：";
            // 
            // PrgMask
            // 
            this.PrgMask.Location = new System.Drawing.Point(12, 30);
            this.PrgMask.Name = "PrgMask";
            this.PrgMask.Size = new System.Drawing.Size(320, 20);
            this.PrgMask.TabIndex = 1;
            // 
            // LblInfo
            // 
            this.LblInfo.AutoSize = true;
            this.LblInfo.Location = new System.Drawing.Point(12, 60);
            this.LblInfo.Name = "LblInfo";
            this.LblInfo.Size = new System.Drawing.Size(0, 12);
            this.LblInfo.TabIndex = 2;
            // 
            // BtnStop
            // 
            this.BtnStop.Location = new System.Drawing.Point(257, 56);
            this.BtnStop.Name = "BtnStop";
            this.BtnStop.Size = new System.Drawing.Size(75, 23);
            this.BtnStop.TabIndex = 3;
            this.BtnStop.Text = "中止";
            this.BtnStop.UseVisualStyleBackColor = true;
            this.BtnStop.Click += new System.EventHandler(this.BtnStop_Click);
            // 
            // FrmProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 104);
            this.ControlBox = false;
            this.Controls.Add(this.BtnStop);
            this.Controls.Add(this.LblInfo);
            this.Controls.Add(this.PrgMask);
            this.Controls.Add(this.LblTable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FrmProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "マスキング実行中";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LblTable;
        private System.Windows.Forms.ProgressBar PrgMask;
        private System.Windows.Forms.Label LblInfo;
        private System.Windows.Forms.Button BtnStop;
    }
}
