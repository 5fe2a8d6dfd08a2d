/*
 * Table-picker dialog that lists the names in MaskCommon.LstAllTable, narrowed by a
 * case-insensitive prefix typed into the name box. The OK button and a double-click on the list
 * both append the currently selected rows to the public LstAddTable and close with
 * DialogResult.OK. The caller is expected to read LstAddTable after the dialog returns; Load
 * empties it, so each showing starts with a fresh selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DBMask.common;
using DBMaskCommon;

namespace DBMask
{
    public partial class FrmSelTable : Form
    {
        /// <summary>
        /// 追加テーブル
        /// </summary>
        public List<string> LstAddTable;


        public FrmSelTable()
        {
            this.InitializeComponent();
            this.LstAddTable = new List<string>();
        }


        private void FrmSelTable_Load(object sender, EventArgs e)
        {
            // Clearing on every Load rather than only in the constructor lets one instance be
            // shown again without carrying over earlier picks.
            this.LstAddTable.Clear();
            // The box is empty at this point, so the first filter pass lists every table.
            this.EdtTableNameChange();

            this.BtnOk.Focus();
        }


        private void BtnOk_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem lvi in this.LvwTable.SelectedItems)
            {
                this.LstAddTable.Add(lvi.Text);
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void LvwTable_DoubleClick(object sender, EventArgs e)
        {
            if (this.LvwTable.SelectedItems != null)
            {
                // Double-click reuses the OK path, appending the selected rows and closing the
                // dialog.
                this.BtnOk_Click(sender, e);
            }
        }


        private void LvwTable_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+A selects only the rows currently listed, that is, those passing the filter.
            if (e.KeyCode == Keys.A && e.Control)
            {
                foreach (ListViewItem lvi in this.LvwTable.Items)
                {
                    lvi.Selected = true;
                }
            }
        }

        private void EdtTableName_TextChanged(object sender, EventArgs e)
        {
            EdtTableNameChange();
        }

        /// <summary>
        /// テーブル名絞込を行います。
        /// </summary>
        private void EdtTableNameChange()
        {
            this.LvwTable.Items.Clear();
            // Both sides are upper-cased so the match ignores case. For example, "emp" gives pos 3
            // and keeps "Employee" because "EMPLOYEE".Substring(0,3) is "EMP".
            string strEdt = this.EdtTableName.Text.ToUpper();
            int pos = strEdt.Length;

            for (int i = 0; i < MaskCommon.LstAllTable.Count; i++)
            {
                string strTable = MaskCommon.LstAllTable[i].ToUpper();

                // Names shorter than the typed text are skipped before Substring, which would
                // throw on them.
                if (strTable.Length >= pos)
                {
                    if (strTable.Substring(0, pos) == strEdt)
                    {
                        ListViewItem lvi = new ListViewItem();
                        // The item shows the name in its original casing, and that is the text
                        // BtnOk_Click returns.
                        lvi.Text = MaskCommon.LstAllTable[i];
                        this.LvwTable.Items.Add(lvi);
                    }
                }
            }
        }
    }
}
