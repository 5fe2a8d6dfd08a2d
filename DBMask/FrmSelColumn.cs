/*
 * Shows a dialog that lists the columns of MaskCommon.LstAllColumn for one table, filtered by the
 * check boxes and the minimum-size spinner, and returns the rows the user picked as new MaskColumn
 * objects. The caller sets TableName before showing the form, and Load writes it into the label
 * and builds the list. Every filter control's change handler rebuilds the whole list through
 * FrmSelColumn_DrawList, so the rows always match the current control state. OK refills
 * LstAddColumn from the selected rows and sets DialogResult to OK, while Cancel empties it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DBMaskCommon;

namespace DBMask
{
	public class FrmSelColumn : System.Windows.Forms.Form
	{
		public FrmSelColumn()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

            // Created once here so the list exists before Load, and Load, OK and Cancel clear and
            // refill this same instance rather than replacing it.
            LstAddColumn = new System.Collections.Generic.List<MaskColumn>();
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelColumn));
            this.LblTableName = new System.Windows.Forms.Label();
            this.CbxNoChar = new System.Windows.Forms.CheckBox();
            this.CbxMinByte = new System.Windows.Forms.CheckBox();
            this.SedMinByte = new System.Windows.Forms.NumericUpDown();
            this.LvwColumn = new System.Windows.Forms.ListView();
            this.colField = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colSize = new System.Windows.Forms.ColumnHeader();
            this.BtnOk = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.CbxNoInt = new System.Windows.Forms.CheckBox();
            this.CbxNoDate = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.SedMinByte)).BeginInit();
            this.SuspendLayout();
            // 
            // LblTableName
            // 
            this.LblTableName.AutoSize = true;
            this.LblTableName.Location = new System.Drawing.Point(9, 7);
            this.LblTableName.Name = "LblTableName";
            this.LblTableName.Size = new System.Drawing.Size(91, 12);
            this.LblTableName.TabIndex = 0;
            this.LblTableName.Text = "テーブル名：xxxxx";
            // 
            // CbxNoChar
            // 
            this.CbxNoChar.AutoSize = true;
            this.CbxNoChar.Location = new System.Drawing.Point(12, 24);
            this.CbxNoChar.Name = "CbxNoChar";
            this.CbxNoChar.Size = new System.Drawing.Size(123, 16);
            this.CbxNoChar.TabIndex = 1;
            this.CbxNoChar.Text = "文字型は表示しない";
            this.CbxNoChar.UseVisualStyleBackColor = true;
            this.CbxNoChar.CheckedChanged += new System.EventHandler(this.CbxNoChar_CheckedChanged);
            // 
            // CbxMinByte
            // 
            this.CbxMinByte.AutoSize = true;
            this.CbxMinByte.Location = new System.Drawing.Point(149, 24);
            this.CbxMinByte.Name = "CbxMinByte";
            this.CbxMinByte.Size = new System.Drawing.Size(144, 16);
            this.CbxMinByte.TabIndex = 2;
            this.CbxMinByte.Text = "指定バイト以上のみ表示";
            this.CbxMinByte.UseVisualStyleBackColor = true;
            this.CbxMinByte.CheckedChanged += new System.EventHandler(this.CbxMinByte_CheckedChanged);
            // 
            // SedMinByte
            // 
            this.SedMinByte.Enabled = false;
            this.SedMinByte.Location = new System.Drawing.Point(292, 21);
            this.SedMinByte.Name = "SedMinByte";
            this.SedMinByte.Size = new System.Drawing.Size(48, 19);
            this.SedMinByte.TabIndex = 3;
            this.SedMinByte.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.SedMinByte.ValueChanged += new System.EventHandler(this.SedMinByte_ValueChanged);
            // 
            // LvwColumn
            // 
            this.LvwColumn.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colField,
            this.colType,
            this.colSize});
            this.LvwColumn.FullRowSelect = true;
            this.LvwColumn.Location = new System.Drawing.Point(5, 81);
            this.LvwColumn.Name = "LvwColumn";
            this.LvwColumn.Size = new System.Drawing.Size(462, 348);
            this.LvwColumn.TabIndex = 4;
            this.LvwColumn.UseCompatibleStateImageBehavior = false;
            this.LvwColumn.View = System.Windows.Forms.View.Details;
            this.LvwColumn.DoubleClick += new System.EventHandler(this.LvwColumn_DoubleClick);
            this.LvwColumn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LvwColumn_KeyDown);
            // 
            // colField
            // 
            this.colField.Text = "フィールド名";
            this.colField.Width = 240;
            // 
            // colType
            // 
            this.colType.Text = "型";
            this.colType.Width = 100;
            // 
            // colSize
            // 
            this.colSize.Text = "サイズ";
            this.colSize.Width = 100;
            // 
            // BtnOk
            // 
            this.BtnOk.Location = new System.Drawing.Point(128, 438);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 5;
            this.BtnOk.Text = "OK";
            this.BtnOk.UseVisualStyleBackColor = true;
            this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(270, 438);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 6;
            this.BtnCancel.Text = "キャンセル";
            this.BtnCancel.UseVisualStyleBackColor = true;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // CbxNoInt
            // 
            this.CbxNoInt.AutoSize = true;
            this.CbxNoInt.Location = new System.Drawing.Point(12, 46);
            this.CbxNoInt.Name = "CbxNoInt";
            this.CbxNoInt.Size = new System.Drawing.Size(123, 16);
            this.CbxNoInt.TabIndex = 7;
            this.CbxNoInt.Text = "数値型は表示しない";
            this.CbxNoInt.UseVisualStyleBackColor = true;
            this.CbxNoInt.CheckedChanged += new System.EventHandler(this.CbxNoInt_CheckedChanged);
            // 
            // CbxNoDate
            // 
            this.CbxNoDate.AutoSize = true;
            this.CbxNoDate.Location = new System.Drawing.Point(149, 46);
            this.CbxNoDate.Name = "CbxNoDate";
            this.CbxNoDate.Size = new System.Drawing.Size(123, 16);
            this.CbxNoDate.TabIndex = 8;
            this.CbxNoDate.Text = "日付型は表示しない";
            this.CbxNoDate.UseVisualStyleBackColor = true;
            this.CbxNoDate.CheckedChanged += new System.EventHandler(this.CbxNoDate_CheckedChanged);
            // 
            // FrmSelColumn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(473, 471);
            this.Controls.Add(this.CbxNoDate);
            this.Controls.Add(this.CbxNoInt);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.LvwColumn);
            this.Controls.Add(this.SedMinByte);
            this.Controls.Add(this.CbxMinByte);
            this.Controls.Add(this.CbxNoChar);
            this.Controls.Add(this.LblTableName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSelColumn";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "フィールド選択";
            this.Load += new System.EventHandler(this.FrmSelColumn_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SedMinByte)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
		#endregion

        private void FrmSelColumn_Load(object sender, EventArgs e)
        {
            // Starts each load with an empty result, so a caller never reads rows from before this
            // load.
            LstAddColumn.Clear();
            this.LblTableName.Text = "テーブル名：" + TableName;

            // The first build uses the designer's initial state: all boxes unchecked and the
            // spinner disabled at 10.
            FrmSelColumn_DrawList();

            // Gives OK the focus, so pressing Enter at once confirms, which with no row selected
            // returns an empty list.
            this.BtnOk.Select();
        }

        /// <summary>
        /// Rebuilds LstAddColumn from the selected rows only, reading each back from the list
        /// view's three columns. A double-click also reaches this handler and passes its own event
        /// arguments through.
        /// </summary>
        private void BtnOk_Click(object sender, EventArgs e)
        {
            LstAddColumn.Clear();
            MaskColumn tmpMaskColumn;

            foreach (System.Windows.Forms.ListViewItem oLvw in LvwColumn.Items)
            {
                if (oLvw.Selected)
                {
                    tmpMaskColumn = new MaskColumn();
                    tmpMaskColumn.ColName = oLvw.Text;
                    tmpMaskColumn.ColType = oLvw.SubItems[1].Text;
                    // "MAX" is the text DrawList writes for length -1, so it maps back to -1. Any
                    // other size is an int's text written by DrawList, so int.Parse returns the
                    // same number, e.g. "255" gives 255.
                    if (oLvw.SubItems[2].Text == "MAX")
                    {
                        tmpMaskColumn.ColLength = -1;
                    }
                    else
                    {
                        tmpMaskColumn.ColLength = int.Parse(oLvw.SubItems[2].Text);
                    }
                    // Each added column starts with the default rule and the default rule title
                    // from MaskCommon.
                    tmpMaskColumn.DefaultRule = true;
                    tmpMaskColumn.RuleTitle = MaskCommon.RULE_DEFAULT_STR;
                    LstAddColumn.Add(tmpMaskColumn);
                }
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, System.EventArgs e)
        {
            LstAddColumn.Clear();
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The spinner can be edited only while its box is checked.
        /// </summary>
        private void CbxMinByte_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxMinByte.Checked)
            {
                SedMinByte.Enabled = true;
            }
            else
            {
                SedMinByte.Enabled = false;
            }

            FrmSelColumn_DrawList();
        }

        private void LvwColumn_DoubleClick(object sender, EventArgs e)
        {
            // Acts only when at least one row is selected, so a double-click on empty space does
            // not close the dialog.
            if (LvwColumn.SelectedItems.Count > 0)
            {
                BtnOk_Click(sender, e);
            }
        }

        /// <summary>
        /// Hiding char types makes the minimum-size filter pointless, so both of its controls are
        /// disabled. Unchecking enables the spinner again only if CbxMinByte is still checked,
        /// because its checked state is kept and DrawList ignores it while CbxNoChar is checked.
        /// </summary>
        private void CbxNoChar_CheckedChanged(object sender, EventArgs e)
        {
            if (CbxNoChar.Checked)
            {
                CbxMinByte.Enabled = false;
                SedMinByte.Enabled = false;
            }
            else
            {
                CbxMinByte.Enabled = true;
                SedMinByte.Enabled = CbxMinByte.Checked;
            }

            FrmSelColumn_DrawList();
        }

        private void SedMinByte_ValueChanged(object sender, EventArgs e)
        {
            FrmSelColumn_DrawList();
        }

        private void CbxNoInt_CheckedChanged(object sender, EventArgs e)
        {
            FrmSelColumn_DrawList();
        }

        private void CbxNoDate_CheckedChanged(object sender, EventArgs e)
        {
            FrmSelColumn_DrawList();
        }

        private void LvwColumn_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects every row in the list.
            if (e.KeyCode == Keys.A && e.Control) 
            {
                //全選択
                foreach (System.Windows.Forms.ListViewItem oLvwItem in LvwColumn.Items)
                {
                    oLvwItem.Selected = true;
                }
            }
        }

        #region private関数

        /// <summary>
        /// Rebuilds the list view from MaskCommon.LstAllColumn and keeps that list's order. For
        /// each column a flag starts true when ColTypeKind is non-empty, and then the filters run
        /// in order. The later checks (number, date, BINARY_DOUBLE/BINARY_FLOAT, INTERVAL types)
        /// can only set the flag false, so they override anything decided before them.
        /// </summary>
        private void FrmSelColumn_DrawList()
        {
            LvwColumn.Items.Clear();

            bool TargetCol;

            string WkLen;
            string[] ArrWk;

            foreach (MaskColumn oMaskColumn in MaskCommon.LstAllColumn)
            {
                TargetCol = false;

                //文字カラムはマスキング可能
                if (oMaskColumn.ColTypeKind != "") 
                {
                    TargetCol = true;
                }

                //文字型は表示しない
                if (CbxNoChar.Checked) 
                {
                    //キャラクタは不可
                    if (oMaskColumn.ColType.ToUpper().IndexOf("CHAR") >= 0)
                    {
                        TargetCol = false;
                    }
                }
                else if (CbxMinByte.Checked && oMaskColumn.ColTypeKind == MaskCommon.RULE_DATATYPE_KIND_CHAR)
                {
                    //指定バイト以上のみ
                    if (oMaskColumn.ColLength == -1) 
                    {
                        TargetCol = true;
                    }
                    else if (oMaskColumn.ColLength < SedMinByte.Value) 
                    {
                        TargetCol = false;
                    }
                }

                if (CbxNoInt.Checked && oMaskColumn.ColTypeKind == MaskCommon.RULE_DATATYPE_KIND_NUMBER)
                {
                    //数値型は表示しない
                    TargetCol = false;
                }

                if (CbxNoDate.Checked && oMaskColumn.ColTypeKind == MaskCommon.RULE_DATATYPE_KIND_DATE)
                {
                    //日付型は表示しない
                    TargetCol = false;
                }

                // These types are excluded whatever the check boxes say.
                switch (oMaskColumn.ColType.ToUpper())
                {
                    case "BINARY_DOUBLE":
                    case "BINARY_FLOAT":
                        TargetCol = false;
                        break;
                }

                if (oMaskColumn.ColType.ToUpper().IndexOf("INTERVAL DAY") >= 0)
                {
                    TargetCol = false;
                }

                if (oMaskColumn.ColType.ToUpper().IndexOf("INTERVAL YEAR") >= 0)
                {
                    TargetCol = false;
                }


                if (TargetCol)
                {
                    //リスト表示
                    WkLen = "";

                    // Length -1 is shown as MAX, and BtnOk_Click turns it back into -1.
                    if (oMaskColumn.ColLength == -1) //MaxByte
                    {
                        WkLen = "MAX";
                    }
                    else
                    {
                        WkLen = oMaskColumn.ColLength.ToString();
                    }

                    ArrWk = new string[] { oMaskColumn.ColName, oMaskColumn.ColType, WkLen };
                    LvwColumn.Items.Add(new System.Windows.Forms.ListViewItem(ArrWk));
                }
            }
        }
        #endregion

        /// <summary>
        /// The result that the caller reads after the dialog closes.
        /// </summary>
        public System.Collections.Generic.List<MaskColumn> LstAddColumn;
        /// <summary>
        /// Set by the caller before the form is shown. It is used only for the label text.
        /// </summary>
        public string TableName;
        private System.ComponentModel.IContainer components;
        private Label LblTableName;
        private CheckBox CbxNoChar;
        private CheckBox CbxMinByte;
        private NumericUpDown SedMinByte;
        private ListView LvwColumn;
        private ColumnHeader colField;
        private ColumnHeader colType;
        private ColumnHeader colSize;
        private Button BtnOk;
        private Button BtnCancel;
        private CheckBox CbxNoInt;
        private CheckBox CbxNoDate;
	}
}
