/*
 * Edits the shared mask rule list in a dialog. On load it opens an edit session on
 * MaskCommon.RuleList, and FormClosing rolls that session back unless OK has finished it first.
 * Selecting a row copies that rule into _EditRule and fills the inputs. ApplyEdit reads the inputs
 * back into the copy and stores it at _EditIndex; it runs before a selection change, an add and OK
 * so typed values are kept. CmbDataType and CmbMode decide which inputs are shown, and
 * DrawDefaults rebuilds the three per-type default-rule combos from the list after each change.
 */
using System;
using System.Windows.Forms;
using DBMaskCommon;

namespace DBMask
{
    public partial class FrmRule : Form
    {
        /// <summary>
        /// 編集中のルール（RuleListのルールのコピー）
        /// </summary>
        private MaskRule _EditRule = null;
        /// <summary>
        /// Position of the edited rule in both RuleList and LvwRule; it is read only while
        /// _EditRule is non-null, which ApplyEdit and BtnDelete check first.
        /// </summary>
        private int _EditIndex = -1;
        /// <summary>
        /// Set only in BtnOk_Click after FinishEdit; FormClosing cancels the edit session whenever
        /// this is still false, so closing by any other path discards all changes.
        /// </summary>
        private bool _IsOk = false;
        /// <summary>
        /// True only when GetLicRegistry returns 2; otherwise BtnAdd_Click refuses to add rules
        /// beyond FREE_MODELIMIT_MASK.
        /// </summary>
        private bool _IsPro = false;

        public FrmRule()
        {
            InitializeComponent();
        }

        private void FrmRule_Load(object sender, EventArgs e)
        {
            _IsPro = MaskCommon.GetLicRegistry() == 2;
            // Opens the edit session that FormClosing ends with CancelEdit or BtnOk_Click ends
            // with FinishEdit.
            MaskCommon.RuleList.BeginEdit();
            // A negative stored commit count is shown as 0, e.g. IntCommit -5 gives 0.
            this.SedCommit.Value = Math.Max(0, MaskConfig.IntCommit);
            // Also runs the selection handler with nothing selected, which hides the inputs and
            // disables GrpRule.
            this.DrawRuleList();
        }

        private void FrmRule_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_IsOk)
            {
                MaskCommon.RuleList.CancelEdit();
            }
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // A failed ApplyEdit (a number box that does not parse) keeps the dialog open with the
            // session still open.
            if (!this.ApplyEdit())
            {
                return;
            }
            MaskCommon.RuleList.FinishEdit();
            // Must be set before Close below, because FormClosing cancels the session whenever
            // this flag is false.
            _IsOk = true;
            MaskCommon.RuleList.SaveToFile();
            MaskConfig.DefaultRuleChar = this.CmbDefaultChar.Text;
            MaskConfig.DefaultRuleNumber = this.CmbDefaultNumber.Text;
            MaskConfig.DefaultRuleDate = this.CmbDefaultDate.Text;
            MaskConfig.IntCommit = (int)this.SedCommit.Value;
            MaskCommon.WriteSettingFile();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // フリー版はルール数を制限する
            if (!_IsPro && MaskCommon.RuleList.Count >= MaskCommon.FREE_MODELIMIT_MASK)
            {
                // The limit is checked before ApplyEdit, so pending edits stay unsaved in the
                // inputs when the add is refused.
                MessageBox.Show(string.Format("フリー版で登録できるルールは{0}件までです。", MaskCommon.FREE_MODELIMIT_MASK), "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Stores the current rule's edits before the list is redrawn; if that fails, no rule
            // is added.
            if (!this.ApplyEdit())
            {
                return;
            }
            // Cleared so that the ApplyEdit call made through the selection handler while
            // DrawRuleList rebuilds the rows does not write this copy back or touch rows being
            // replaced.
            _EditRule = null;

            MaskRule newRule = new MaskRule();
            // Finds the lowest unused number: if 新規ルール1 and 新規ルール2 exist, i ends at 3.
            int i = 1;
            while (MaskCommon.RuleList.TitleToNo("新規ルール" + i) >= 0)
            {
                i++;
            }
            newRule.RuleTitle = "新規ルール" + i;
            newRule.DataType = MaskCommon.RULE_DATATYPE_KIND_CHAR;
            newRule.StrFuseji1 = "X";
            newRule.StrFuseji2 = "Ｘ";
            newRule.StrFuseStr = "";
            // Today's date keeps the new rule's dates inside the pickers' range when SetDate shows
            // them.
            newRule.DateRandumFrom = DateTime.Today;
            newRule.DateRandumTo = DateTime.Today;
            newRule.DateFixDate = DateTime.Today;
            MaskCommon.RuleList.AddRule(newRule);

            this.DrawRuleList();
            // Selects the last row, where the new rule is expected after AddRule; the selection
            // event then loads it into the inputs.
            this.LvwRule.Items[this.LvwRule.Items.Count - 1].Selected = true;
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            if (_EditRule == null)
            {
                return;
            }
            // The title comes from RuleList, not from EdtTitle, so an unsaved title edit does not
            // change which rule is deleted.
            string strTitle = MaskCommon.RuleList[_EditIndex].RuleTitle;
            // Dropped before the redraw so the edits of the deleted rule are not written back by
            // ApplyEdit.
            _EditRule = null;
            MaskCommon.RuleList.DeleteRule(strTitle);
            this.DrawRuleList();
        }

        private void BtnUpdate_Click(object sender, EventArgs e)
        {
            // The result is not needed here; on a bad number ApplyEdit has already shown its
            // message.
            this.ApplyEdit();
        }

        private void LvwRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the previous rule before switching; the switch goes ahead whatever ApplyEdit
            // returns.
            this.ApplyEdit();
            _EditRule = null;
            if (this.LvwRule.SelectedIndices.Count > 0)
            {
                // Only the first selected row is edited when several are selected.
                _EditIndex = this.LvwRule.SelectedIndices[0];
                // A copy, so edits stay out of RuleList until ApplyEdit stores them.
                _EditRule = MaskCommon.RuleList[_EditIndex].Copy();
                this.EdtTitle.Text = _EditRule.RuleTitle;
                this.EdtFuseji1.Text = _EditRule.StrFuseji1;
                this.EdtFuseji2.Text = _EditRule.StrFuseji2;
                this.EdtFuseStr.Text = _EditRule.StrFuseStr;
                this.EdtNumFrom.Text = _EditRule.NumRandumFrom.ToString();
                this.EdtNumTo.Text = _EditRule.NumRandumTo.ToString();
                this.EdtNumFix.Text = _EditRule.NumFixValue.ToString();
                this.EdtNumMulti.Text = _EditRule.NumMultiValue.ToString();
                this.SetDate(this.DtpDateFrom, _EditRule.DateRandumFrom);
                this.SetDate(this.DtpDateTo, _EditRule.DateRandumTo);
                this.SetDate(this.DtpDateFix, _EditRule.DateFixDate);
                // Resetting to -1 first makes the next assignment change the index even when the
                // new rule has the previous rule's type, so CmbMode is rebuilt with this rule's
                // mode.
                this.CmbDataType.SelectedIndex = -1;
                this.CmbDataType.SelectedItem = _EditRule.DataType;
            }
            else
            {
                // 選択が無い時は項目をすべて隠す
                this.EdtTitle.Text = "";
                this.CmbDataType.SelectedIndex = -1;
                this.CmbMode.Items.Clear();
                // With no type and no mode, the direct call hides every type-specific input.
                this.CmbMode_SelectedIndexChanged(sender, e);
            }
            this.GrpRule.Enabled = _EditRule != null;
        }

        private void CmbDataType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_EditRule == null)
            {
                return;
            }
            // Clearing and refilling, then setting SelectedIndex from -1, raises
            // CmbMode_SelectedIndexChanged, which updates which inputs are visible.
            this.CmbMode.Items.Clear();
            switch (this.CmbDataType.Text)
            {
                case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                    this.CmbMode.Items.AddRange(new object[] { "0:奇数文字目を伏字", "1:偶数文字目を伏字", "2:全文字を伏字", "3:桁数分の伏字", "4:固定文字列" });
                    // Clamps the stored mode into the list's range: FusejiMode 7 gives 4, -1 gives
                    // 0.
                    this.CmbMode.SelectedIndex = Math.Min(Math.Max(_EditRule.FusejiMode, 0), 4);
                    this.CbxIncludeNull.Checked = _EditRule.blnIncludeNull;
                    break;
                case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                    this.CmbMode.Items.AddRange(new object[] { "0:ランダム", "1:固定値", "2:乗算" });
                    this.CmbMode.SelectedIndex = Math.Min(Math.Max(_EditRule.NumberMode, 0), 2);
                    this.CbxIncludeNull.Checked = _EditRule.blnNumIncludeNull;
                    break;
                case MaskCommon.RULE_DATATYPE_KIND_DATE:
                    this.CmbMode.Items.AddRange(new object[] { "0:ランダム", "1:固定値" });
                    this.CmbMode.SelectedIndex = Math.Min(Math.Max(_EditRule.DateMode, 0), 1);
                    this.CbxIncludeNull.Checked = _EditRule.blnDateIncludeNull;
                    break;
            }
        }

        /// <summary>
        /// 型とモードに使う項目だけを表示します。
        /// </summary>
        private void CmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index equals the mode number because the items are listed in order 0 to n.
            int intMode = this.CmbMode.SelectedIndex;
            bool blnChar = this.CmbDataType.Text == MaskCommon.RULE_DATATYPE_KIND_CHAR;
            bool blnNumber = this.CmbDataType.Text == MaskCommon.RULE_DATATYPE_KIND_NUMBER;
            bool blnDate = this.CmbDataType.Text == MaskCommon.RULE_DATATYPE_KIND_DATE;

            // Character modes 0–3 use the first mask character and 0–2 the second; mode 4 shows
            // only the fixed string, e.g. mode 3 shows EdtFuseji1 alone.
            this.lblFuseji1.Visible = this.EdtFuseji1.Visible = blnChar && intMode <= 3;
            this.lblFuseji2.Visible = this.EdtFuseji2.Visible = blnChar && intMode <= 2;
            this.lblFuseStr.Visible = this.EdtFuseStr.Visible = blnChar && intMode == 4;
            this.lblFrom.Visible = this.lblTo.Visible = (blnNumber || blnDate) && intMode == 0;
            this.EdtNumFrom.Visible = this.EdtNumTo.Visible = blnNumber && intMode == 0;
            this.DtpDateFrom.Visible = this.DtpDateTo.Visible = blnDate && intMode == 0;
            this.lblFix.Visible = (blnNumber || blnDate) && intMode == 1;
            this.EdtNumFix.Visible = blnNumber && intMode == 1;
            this.DtpDateFix.Visible = blnDate && intMode == 1;
            this.lblMulti.Visible = this.EdtNumMulti.Visible = blnNumber && intMode == 2;
            // The include-null box appears only for the fixed-value modes: character 4, number 1
            // and date 1.
            this.CbxIncludeNull.Visible = (blnChar && intMode == 4) || ((blnNumber || blnDate) && intMode == 1);
        }

        /// <summary>
        /// 編集中のルールを画面の値で更新し、RuleListに戻します。
        /// </summary>
        private bool ApplyEdit()
        {
            // Nothing selected counts as success, so callers continue.
            if (_EditRule == null)
            {
                return true;
            }
            _EditRule.RuleTitle = this.EdtTitle.Text;
            _EditRule.DataType = this.CmbDataType.Text;
            // Only the fields of the chosen type are read back; fields of the other types keep the
            // values copied from the list.
            switch (_EditRule.DataType)
            {
                case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                    _EditRule.FusejiMode = this.CmbMode.SelectedIndex;
                    _EditRule.StrFuseji1 = this.EdtFuseji1.Text;
                    _EditRule.StrFuseji2 = this.EdtFuseji2.Text;
                    _EditRule.StrFuseStr = this.EdtFuseStr.Text;
                    _EditRule.blnIncludeNull = this.CbxIncludeNull.Checked;
                    break;
                case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                    // All four number boxes are parsed whatever the mode, so hidden boxes must
                    // hold numbers too; on the first failure nothing reaches RuleList.
                    try
                    {
                        _EditRule.NumRandumFrom = decimal.Parse(this.EdtNumFrom.Text);
                        _EditRule.NumRandumTo = decimal.Parse(this.EdtNumTo.Text);
                        _EditRule.NumFixValue = decimal.Parse(this.EdtNumFix.Text);
                        _EditRule.NumMultiValue = decimal.Parse(this.EdtNumMulti.Text);
                    }
                    catch (FormatException)
                    {
                        MessageBox.Show("数値を入力して下さい。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    _EditRule.NumberMode = this.CmbMode.SelectedIndex;
                    _EditRule.blnNumIncludeNull = this.CbxIncludeNull.Checked;
                    break;
                case MaskCommon.RULE_DATATYPE_KIND_DATE:
                    _EditRule.DateMode = this.CmbMode.SelectedIndex;
                    // .Date drops the time part the picker may hold.
                    _EditRule.DateRandumFrom = this.DtpDateFrom.Value.Date;
                    _EditRule.DateRandumTo = this.DtpDateTo.Value.Date;
                    _EditRule.DateFixDate = this.DtpDateFix.Value.Date;
                    _EditRule.blnDateIncludeNull = this.CbxIncludeNull.Checked;
                    break;
            }
            // Stores the copy in the list, then keeps a fresh copy so later edits do not alter the
            // stored rule.
            MaskCommon.RuleList[_EditIndex] = _EditRule;
            _EditRule = _EditRule.Copy();
            // Updates the row text in place instead of redrawing, which would run the selection
            // handler again.
            this.LvwRule.Items[_EditIndex].SubItems[0].Text = _EditRule.RuleTitle;
            this.LvwRule.Items[_EditIndex].SubItems[1].Text = _EditRule.DataType;
            // A changed title or type adds or removes entries in the default combos.
            this.DrawDefaults();
            return true;
        }

        private void DrawRuleList()
        {
            this.LvwRule.Items.Clear();
            foreach (MaskRule tmpRule in MaskCommon.RuleList.LstRule)
            {
                this.LvwRule.Items.Add(new ListViewItem(new string[] { tmpRule.RuleTitle, tmpRule.DataType }));
            }
            // Called directly so the inputs and GrpRule match the rebuilt list with no row
            // selected.
            this.LvwRule_SelectedIndexChanged(this, EventArgs.Empty);
            this.DrawDefaults();
        }

        /// <summary>
        /// 型ごとのデフォルトルールの選択肢を作ります。
        /// </summary>
        private void DrawDefaults()
        {
            this.FillDefault(this.CmbDefaultChar, MaskCommon.RULE_DATATYPE_KIND_CHAR, MaskConfig.DefaultRuleChar);
            this.FillDefault(this.CmbDefaultNumber, MaskCommon.RULE_DATATYPE_KIND_NUMBER, MaskConfig.DefaultRuleNumber);
            this.FillDefault(this.CmbDefaultDate, MaskCommon.RULE_DATATYPE_KIND_DATE, MaskConfig.DefaultRuleDate);
        }

        private void FillDefault(ComboBox argCombo, string argDataType, string argDefault)
        {
            // Keeps the user's current choice if one is selected; otherwise, as on first load,
            // uses the configured default.
            string strSelected = argCombo.SelectedIndex >= 0 ? argCombo.Text : argDefault;
            argCombo.Items.Clear();
            foreach (MaskRule tmpRule in MaskCommon.RuleList.LstRule)
            {
                if (tmpRule.DataType == argDataType)
                {
                    argCombo.Items.Add(tmpRule.RuleTitle);
                }
            }
            // A title no longer in the list (renamed, deleted or retyped rule) leaves no entry
            // selected.
            argCombo.SelectedItem = strSelected;
        }

        private void SetDate(DateTimePicker argPicker, DateTime argDate)
        {
            // A date before the picker's MinDate, such as DateTime.MinValue, is replaced by today
            // because the picker rejects values below MinDate.
            argPicker.Value = argDate < argPicker.MinDate ? DateTime.Today : argDate;
        }
    }
}
