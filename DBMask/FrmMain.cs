/*
 * Main window for choosing the tables and fields of MaskCommon.CurrentRule, giving each field a
 * masking rule, and running the masking through DataController. Load reads settings, rules and the
 * edition, enforces a start-count check for the free edition, and starts disconnected; closing
 * disconnects and saves the window bounds. Connecting through FrmConnect enables the
 * CTRL_CONNECTED controls and pulls field types and sizes from the database. DrawTableList,
 * DrawColumnList and DrawSample redraw the views and chain into each other through selection
 * events. The free edition caps tables and fields both when adding them and again before
 * execution.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using DBMask.common;
using DBMaskCommon;

namespace DBMask
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// サンプルデータの表示件数
        /// </summary>
        private const int SAMPLE_RECORD_COUNT = 100;
        /// <summary>
        /// 接続中のみ使用できるコントロールのグループ名
        /// </summary>
        private const string CTRL_CONNECTED = "CONNECTED";

        /// <summary>
        /// Groups controls by name so SetConnectState can set Enabled on the whole CTRL_CONNECTED
        /// group with one call.
        /// </summary>
        private MaskControlManager _CtrlManager = new MaskControlManager();
        /// <summary>
        /// Guards SetColumnInfo and DrawSample so they make no database calls while disconnected.
        /// </summary>
        private bool _IsConnected = false;
        /// <summary>
        /// 製品版かどうか（GetLicRegistry() == 2）
        /// </summary>
        private bool _IsPro = false;
        /// <summary>
        /// マスキング実行中の進捗画面
        /// </summary>
        private FrmProgress _FrmProgress = null;

        public FrmMain()
        {
            InitializeComponent();

            // BtnConnect is left out of the group because its Enabled is always the inverse, set
            // separately in SetConnectState.
            _CtrlManager.AddControl(CTRL_CONNECTED, this.BtnDisConnect);
            _CtrlManager.AddControl(CTRL_CONNECTED, this.BtnAddTable);
            _CtrlManager.AddControl(CTRL_CONNECTED, this.BtnAddColumn);
            _CtrlManager.AddControl(CTRL_CONNECTED, this.BtnExecute);
        }

        #region 起動・終了

        private void FrmMain_Load(object sender, EventArgs e)
        {
            MaskCommon.ReadSettingFile();
            // The window bounds come from the settings file read on the previous line.
            this.Top = MaskConfig.Top;
            this.Left = MaskConfig.Left;
            this.Width = MaskConfig.Width;
            this.Height = MaskConfig.Height;
            // ReadSettingFileの後で読む（標準ルール生成時にデフォルトルール名を設定するため）
            MaskCommon.RuleList.LoadFromFile();

            // _IsPro must be known before the free-edition start-count check below.
            this.SetEdition();
            if (!_IsPro)
            {
                // フリー版は起動回数をチェックする
                if (MaskCommon.CheckLicCnt(MaskCommon.GetStringRegistry("CNT")) == 0)
                {
                    // Reached when CheckLicCnt returns 0 for the stored count; the license dialog
                    // gives one chance to register before the form closes.
                    MessageBox.Show("フリー版の起動回数の上限に達しました。\r\nライセンスを登録して下さい。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.ShowLicense();
                    // ShowLicense calls SetEdition again, so registering in the dialog lets
                    // startup continue.
                    if (!_IsPro)
                    {
                        this.Close();
                        return;
                    }
                }
                else
                {
                    int intCnt;
                    // If the stored count cannot be parsed, intCnt stays 0 and 1 is written. For
                    // example, a stored 4 is written back encrypted as 5.
                    int.TryParse(MaskCommon.GetStringRegistry("CNT"), out intCnt);
                    // CreateSubKey opens the key if it already exists, so the count value is
                    // overwritten in place.
                    RegistryKey rk = Registry.ClassesRoot.CreateSubKey(MaskCommon.REG_ROOT_KEY_NAME);
                    rk.SetValue(MaskCommon.REG_ROOT_KEY_VALUE, StringEncryption.EncryptString((intCnt + 1).ToString()));
                    rk.Close();
                }
            }

            // Runs in both editions, so the connected-only controls start disabled and the sample
            // grid starts empty.
            this.SetConnectState(false);
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_IsConnected)
            {
                // Disconnects only when a connection is open.
                DataController.DbDisConnect();
                _IsConnected = false;
            }
            // These bounds are restored by FrmMain_Load on the next start.
            MaskConfig.Top = this.Top;
            MaskConfig.Left = this.Left;
            MaskConfig.Width = this.Width;
            MaskConfig.Height = this.Height;
            MaskCommon.WriteSettingFile();
        }

        private void BtnLicense_Click(object sender, EventArgs e)
        {
            this.ShowLicense();
        }

        /// <summary>
        /// ライセンス画面を表示し、版を読み直します。
        /// </summary>
        private void ShowLicense()
        {
            using (FrmLicense frm = new FrmLicense())
            {
                frm.ShowDialog(this);
            }
            // Reads the edition again whatever the dialog returned.
            this.SetEdition();
        }

        /// <summary>
        /// 版を読み、タイトルに表示します。
        /// </summary>
        private void SetEdition()
        {
            // Only a value of 2 counts as the product edition; any other value means the free
            // edition.
            _IsPro = MaskCommon.GetLicRegistry() == 2;
            this.Text = string.Format("DBmask Ver.{0} {1}", MaskCommon.VERSION, _IsPro ? "製品版" : "フリー版");
        }

        #endregion

        #region 接続

        private void BtnConnect_Click(object sender, EventArgs e)
        {
            using (FrmConnect frm = new FrmConnect())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    // A cancelled dialog leaves the connection state unchanged.
                    return;
                }
                // SysMessage was filled by DbConnect inside the dialog.
                this.LblStatus.Text = frm.SysMessage;
            }
            // Must come before SetColumnInfo, which does nothing while _IsConnected is false.
            this.SetConnectState(true);
            this.SetColumnInfo();
            this.DrawColumnList();
        }

        private void BtnDisConnect_Click(object sender, EventArgs e)
        {
            DataController.DbDisConnect();
            this.LblStatus.Text = "未接続";
            this.SetConnectState(false);
        }

        /// <summary>
        /// 接続状態に合わせてコントロールを切り替えます。
        /// </summary>
        private void SetConnectState(bool argConnected)
        {
            _IsConnected = argConnected;
            // Applies Enabled to each control registered under CTRL_CONNECTED in the constructor.
            _CtrlManager.SetProperty(this, CTRL_CONNECTED, "Enabled", argConnected);
            this.BtnConnect.Enabled = !argConnected;
            // DrawSample clears the grid when disconnected and queries sample rows when connected.
            this.DrawSample();
        }

        #endregion

        #region テーブル・フィールド

        private void BtnAddTable_Click(object sender, EventArgs e)
        {
            // The table list is refreshed from the database before FrmSelTable opens.
            MaskCommon.LstAllTable = DataController.GetAllTableName();
            using (FrmSelTable frm = new FrmSelTable())
            {
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (string strTable in frm.LstAddTable)
                {
                    // フリー版はテーブル数を制限する
                    if (!_IsPro && MaskCommon.CurrentRule.LstSelTable.Count >= MaskCommon.FREE_MODELIMIT_TABLE
                        && MaskCommon.CurrentRule.LstSelTable.Find(t => t.TabName == strTable) == null)
                    {
                        // Only tables not yet selected count against the limit. With the limit
                        // reached, re-adding an existing name passes, but the first new name ends
                        // the loop and any later names in LstAddTable are skipped.
                        MessageBox.Show(string.Format("フリー版で選択できるテーブルは{0}件までです。", MaskCommon.FREE_MODELIMIT_TABLE), "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    MaskCommon.CurrentRule.AddTable(strTable);
                }
            }
            // DrawTableList selects the last table, which also redraws its fields and sample.
            this.DrawTableList();
        }

        private void BtnAddColumn_Click(object sender, EventArgs e)
        {
            int intTab = this.SelectedTableIndex();
            if (intTab < 0)
            {
                MessageBox.Show("テーブルを選択して下さい。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // LvwTable rows follow LstSelTable order, so the selected row index also indexes the
            // rule set's table list.
            MaskTable tmpTable = MaskCommon.CurrentRule.LstSelTable[intTab];
            MaskCommon.LstAllColumn = DataController.GetAllColumn(tmpTable.TabName);
            using (FrmSelColumn frm = new FrmSelColumn())
            {
                // Set before ShowDialog so the dialog knows which table it lists.
                frm.TableName = tmpTable.TabName;
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (MaskColumn tmpColumn in frm.LstAddColumn)
                {
                    // フリー版はテーブルあたりのフィールド数を制限する
                    if (!_IsPro && tmpTable.Columns.Count >= MaskCommon.FREE_MODELIMIT_COLUMN
                        && tmpTable.Columns.Find(c => c.ColName == tmpColumn.ColName) == null)
                    {
                        // The same rule applies per table: existing field names pass, and the
                        // first new field over the limit ends the loop.
                        MessageBox.Show(string.Format("フリー版で選択できるフィールドは1テーブルあたり{0}件までです。", MaskCommon.FREE_MODELIMIT_COLUMN), "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        break;
                    }
                    MaskCommon.CurrentRule.AddColumn(intTab, tmpColumn);
                }
            }
            this.DrawColumnList();
            this.DrawSample();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            int intTab = this.SelectedTableIndex();
            if (intTab < 0)
            {
                return;
            }
            // With a field selected, only that field is removed; otherwise the whole selected
            // table is removed.
            if (this.LvwColumn.SelectedIndices.Count > 0)
            {
                MaskCommon.CurrentRule.ClearColumn(intTab, this.LvwColumn.SelectedIndices[0]);
                this.DrawColumnList();
                this.DrawSample();
            }
            else
            {
                MaskCommon.CurrentRule.ClearTable(intTab);
                // DrawTableList reselects the last remaining table, or clears the fields and
                // sample when none are left.
                this.DrawTableList();
            }
        }

        private void LvwTable_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.DrawColumnList();
            this.DrawSample();
        }

        private void LvwColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The choices are rebuilt on each selection change, and the combo is disabled when no
            // field is selected.
            this.CmbRule.Items.Clear();
            MaskColumn tmpColumn = this.SelectedColumn();
            this.CmbRule.Enabled = tmpColumn != null;
            if (tmpColumn == null)
            {
                return;
            }
            // デフォルトとフィールドの型に合うルールを選択肢にする
            this.CmbRule.Items.Add(MaskCommon.RULE_DEFAULT_STR);
            // Only rules whose DataType equals the field's ColTypeKind are offered, after the
            // default entry.
            foreach (MaskRule tmpRule in MaskCommon.RuleList.LstRule)
            {
                if (tmpRule.DataType == tmpColumn.ColTypeKind)
                {
                    this.CmbRule.Items.Add(tmpRule.RuleTitle);
                }
            }
            // A current rule not in the filtered list, such as one loaded from a file, is appended
            // so it can still be shown as selected.
            string strTitle = this.RuleTitleText(tmpColumn);
            if (!this.CmbRule.Items.Contains(strTitle))
            {
                this.CmbRule.Items.Add(strTitle);
            }
            // Setting SelectedItem raises CmbRule_SelectedIndexChanged, which writes the same
            // title back into the field.
            this.CmbRule.SelectedItem = strTitle;
        }

        private void CmbRule_SelectedIndexChanged(object sender, EventArgs e)
        {
            MaskColumn tmpColumn = this.SelectedColumn();
            if (tmpColumn == null || this.CmbRule.SelectedIndex < 0)
            {
                return;
            }
            tmpColumn.RuleTitle = this.CmbRule.SelectedItem.ToString();
            // Choosing the default entry sets DefaultRule; GetExecuteColumns later swaps it for
            // the type's default rule name.
            tmpColumn.DefaultRule = tmpColumn.RuleTitle == MaskCommon.RULE_DEFAULT_STR;
            // SubItems[3] is the rule column, the fourth column of LvwColumn.
            this.LvwColumn.SelectedItems[0].SubItems[3].Text = tmpColumn.RuleTitle;
        }

        #endregion

        #region フィールドリストファイル

        private void BtnLoad_Click(object sender, EventArgs e)
        {
            if (this.OfdFieldList.ShowDialog(this) == DialogResult.OK)
            {
                this.LoadFieldList(this.OfdFieldList.FileName);
            }
        }

        private void BtnSave_Click(object sender, EventArgs e)
        {
            if (this.SfdFieldList.ShowDialog(this) == DialogResult.OK)
            {
                MaskCommon.CurrentRule.SaveToFile(this.SfdFieldList.FileName);
            }
        }

        /// <summary>
        /// フィールドリストを読み込みます。
        /// </summary>
        private void LoadFieldList(string argFileName)
        {
            // -2 and -1 return without redrawing. A result of 1 still loads, with default rules
            // set. Any other result redraws silently.
            switch (MaskCommon.CurrentRule.LoadFromFile(argFileName))
            {
                case -2:
                    MessageBox.Show("ファイルが存在しません。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                case -1:
                    MessageBox.Show("フィールドリストのファイルではありません。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                case 1:
                    MessageBox.Show("登録されていないルールのフィールドがあります。\r\nデフォルトルールを設定しました。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
            // When connected, loaded fields take the database's current type and size.
            this.SetColumnInfo();
            this.DrawTableList();
        }

        /// <summary>
        /// 接続中であれば、選択中の全フィールドの型とサイズをDBから設定します。
        /// </summary>
        private void SetColumnInfo()
        {
            if (!_IsConnected)
            {
                return;
            }
            // Makes one GetAllColumn query per selected table. Fields not found in the database
            // keep their stored type and length.
            foreach (MaskTable tmpTable in MaskCommon.CurrentRule.LstSelTable)
            {
                List<MaskColumn> lstDbColumn = DataController.GetAllColumn(tmpTable.TabName);
                foreach (MaskColumn tmpColumn in tmpTable.Columns)
                {
                    MaskColumn dbColumn = lstDbColumn.Find(c => c.ColName == tmpColumn.ColName);
                    if (dbColumn != null)
                    {
                        tmpColumn.ColType = dbColumn.ColType;
                        tmpColumn.ColLength = dbColumn.ColLength;
                    }
                }
            }
        }

        #endregion

        #region マスキング

        private void BtnRule_Click(object sender, EventArgs e)
        {
            using (FrmRule frm = new FrmRule())
            {
                frm.ShowDialog(this);
            }
            this.DrawColumnList();
        }

        private void BtnExecute_Click(object sender, EventArgs e)
        {
            // Tables with no fields are skipped entirely.
            List<MaskTable> lstTable = MaskCommon.CurrentRule.LstSelTable.FindAll(t => t.Columns.Count > 0);
            if (lstTable.Count == 0)
            {
                MessageBox.Show("マスキングするフィールドがありません。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // フリー版の制限（読み込んだフィールドリストは制限を超えることがある）
            if (!_IsPro && (lstTable.Count > MaskCommon.FREE_MODELIMIT_TABLE
                || lstTable.Exists(t => t.Columns.Count > MaskCommon.FREE_MODELIMIT_COLUMN)))
            {
                MessageBox.Show(string.Format("フリー版でマスキングできるのは{0}テーブル、1テーブルあたり{1}フィールドまでです。", MaskCommon.FREE_MODELIMIT_TABLE, MaskCommon.FREE_MODELIMIT_COLUMN), "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Tells the final message whether the run was stopped from the progress screen.
            bool blnStop = false;
            try
            {
                foreach (MaskTable tmpTable in lstTable)
                {
                    // Checks trigger, foreign key and check constraint in that order, and ||
                    // short-circuits. Answering No returns before any table is masked, and finally
                    // still runs.
                    if ((DataController.IsUsedTrigger(tmpTable.TabName) && !this.ConfirmContinue(tmpTable.TabName, "トリガー"))
                        || (DataController.IsUsedForeignKey(tmpTable.TabName) && !this.ConfirmContinue(tmpTable.TabName, "外部キー"))
                        || (DataController.IsUsedCheckConstraints(tmpTable.TabName) && !this.ConfirmContinue(tmpTable.TabName, "チェック制約")))
                    {
                        return;
                    }
                }
                // Refreshes types and sizes just before the execution columns are built from them.
                this.SetColumnInfo();

                _FrmProgress = new FrmProgress();
                _FrmProgress.DispInfoType = EnumDispInfoType.Total;
                _FrmProgress.Show(this);
                // The main form stays disabled during the run; finally re-enables it on
                // completion, stop, error or early return.
                this.Enabled = false;
                foreach (MaskTable tmpTable in lstTable)
                {
                    _FrmProgress.TableName = tmpTable.TabName;
                    if (MaskCommon.IS_USE_BENCHMARK)
                    {
                        MaskCommon.WriteBenchmarkLog("ExecuteMask", tmpTable.TabName + " 開始");
                    }
                    // Passes resolved copies of the fields, plus ExecuteMaskRecord for progress
                    // and GetStopMaskFlg to poll for a stop request.
                    DataController.ExecuteMask(tmpTable, this.GetExecuteColumns(tmpTable), this.ExecuteMaskRecord, this.GetStopMaskFlg);
                    if (MaskCommon.IS_USE_BENCHMARK)
                    {
                        MaskCommon.WriteBenchmarkLog("ExecuteMask", tmpTable.TabName + " 終了");
                    }
                    // Once a stop is seen, the remaining tables are not masked.
                    if (_FrmProgress.IsStop)
                    {
                        blnStop = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The full exception goes to the log and only its message is shown; returning
                // skips the completion message.
                MaskCommon.WriteLog(ex.ToString());
                MessageBox.Show(ex.Message, "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                this.Enabled = true;
                if (_FrmProgress != null)
                {
                    _FrmProgress.Close();
                    // Reset so the next run creates a new progress form.
                    _FrmProgress = null;
                }
                this.DrawSample();
            }
            MessageBox.Show(blnStop ? "マスキングを中止しました。" : "マスキングが終了しました。", "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// 続行するかを確認します。
        /// </summary>
        private bool ConfirmContinue(string argTableName, string argKind)
        {
            // True only when the user answers Yes.
            return MessageBox.Show(string.Format("テーブル[{0}]には{1}が設定されています。\r\nマスキングを続行しますか？", argTableName, argKind),
                "DBmask", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// マスキングに渡すフィールドを作ります。デフォルトルールのフィールドは、型のデフォルトルール名にします。
        /// </summary>
        private List<MaskColumn> GetExecuteColumns(MaskTable argTable)
        {
            List<MaskColumn> lstColumn = new List<MaskColumn>();
            foreach (MaskColumn tmpColumn in argTable.Columns)
            {
                // New objects are built so resolving default rules never changes the rule set's
                // own fields.
                MaskColumn execColumn = new MaskColumn();
                execColumn.ColName = tmpColumn.ColName;
                execColumn.ColType = tmpColumn.ColType;
                execColumn.ColLength = tmpColumn.ColLength;
                execColumn.RuleTitle = tmpColumn.RuleTitle;
                execColumn.DefaultRule = false;
                // A field uses the default when it is flagged, titled RULE_DEFAULT_STR, or
                // untitled; its title becomes the configured default for its type kind. A kind
                // matching none of the three cases keeps its title but still has DefaultRule true.
                if (tmpColumn.DefaultRule || tmpColumn.RuleTitle == MaskCommon.RULE_DEFAULT_STR || tmpColumn.RuleTitle == "")
                {
                    execColumn.DefaultRule = true;
                    switch (tmpColumn.ColTypeKind)
                    {
                        case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                            execColumn.RuleTitle = MaskConfig.DefaultRuleChar;
                            break;
                        case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                            execColumn.RuleTitle = MaskConfig.DefaultRuleNumber;
                            break;
                        case MaskCommon.RULE_DATATYPE_KIND_DATE:
                            execColumn.RuleTitle = MaskConfig.DefaultRuleDate;
                            break;
                    }
                }
                lstColumn.Add(execColumn);
            }
            return lstColumn;
        }

        private void ExecuteMaskRecord(MaskTable argTable, List<MaskColumn> argColumnList, int argMaskCount, int argTotalMaskCount)
        {
            // Only called during ExecuteMask, while _FrmProgress is set.
            _FrmProgress.SetProgress(argMaskCount, argTotalMaskCount);
        }

        private int GetStopMaskFlg()
        {
            // 1 asks ExecuteMask to stop; 0 lets it continue.
            return _FrmProgress.IsStop ? 1 : 0;
        }

        #endregion

        #region 表示

        private int SelectedTableIndex()
        {
            // Returns -1 when nothing is selected; MultiSelect is off, so there is at most one
            // index.
            return this.LvwTable.SelectedIndices.Count > 0 ? this.LvwTable.SelectedIndices[0] : -1;
        }

        private MaskColumn SelectedColumn()
        {
            int intTab = this.SelectedTableIndex();
            if (intTab < 0 || this.LvwColumn.SelectedIndices.Count == 0)
            {
                return null;
            }
            // Both list views are drawn in list order, so their row indexes map directly into
            // LstSelTable and Columns.
            return MaskCommon.CurrentRule.LstSelTable[intTab].Columns[this.LvwColumn.SelectedIndices[0]];
        }

        /// <summary>
        /// 画面に表示するルール名
        /// </summary>
        private string RuleTitleText(MaskColumn argColumn)
        {
            // A DefaultRule flag or an empty title both display as the default entry.
            return argColumn.DefaultRule || argColumn.RuleTitle == "" ? MaskCommon.RULE_DEFAULT_STR : argColumn.RuleTitle;
        }

        private void DrawTableList()
        {
            this.LvwTable.Items.Clear();
            foreach (MaskTable tmpTable in MaskCommon.CurrentRule.LstSelTable)
            {
                this.LvwTable.Items.Add(tmpTable.TabName);
            }
            // 選択すると LvwTable_SelectedIndexChanged がフィールドとサンプルを描く
            if (this.LvwTable.Items.Count > 0)
            {
                // Selecting the last item raises LvwTable_SelectedIndexChanged, which redraws the
                // fields and sample.
                this.LvwTable.Items[this.LvwTable.Items.Count - 1].Selected = true;
            }
            else
            {
                this.LvwTable_SelectedIndexChanged(this, EventArgs.Empty);
            }
        }

        private void DrawColumnList()
        {
            this.LvwColumn.Items.Clear();
            int intTab = this.SelectedTableIndex();
            if (intTab >= 0)
            {
                foreach (MaskColumn tmpColumn in MaskCommon.CurrentRule.LstSelTable[intTab].Columns)
                {
                    // A length of -1 displays as "MAX"; for example, 50 shows as "50".
                    this.LvwColumn.Items.Add(new ListViewItem(new string[] {
                        tmpColumn.ColName,
                        tmpColumn.ColType,
                        tmpColumn.ColLength == -1 ? "MAX" : tmpColumn.ColLength.ToString(),
                        this.RuleTitleText(tmpColumn) }));
                }
            }
            // Called directly so the rule combo always matches the rebuilt list, and is disabled
            // when no field is selected.
            this.LvwColumn_SelectedIndexChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// 選択中のテーブルのサンプルデータを表示します。
        /// </summary>
        private void DrawSample()
        {
            int intTab = this.SelectedTableIndex();
            // The grid is emptied when disconnected, when no table is selected, or when the table
            // has no fields.
            if (!_IsConnected || intTab < 0 || MaskCommon.CurrentRule.LstSelTable[intTab].Columns.Count == 0)
            {
                this.DgvSample.DataSource = null;
                return;
            }
            MaskTable tmpTable = MaskCommon.CurrentRule.LstSelTable[intTab];
            try
            {
                // Requests at most SAMPLE_RECORD_COUNT (100) rows, and only the selected fields.
                this.DgvSample.DataSource = DataController.GetSampleRecords(tmpTable.TabName,
                    tmpTable.Columns.ConvertAll(c => c.ColName), SAMPLE_RECORD_COUNT);
            }
            catch (Exception ex)
            {
                // 接続先に無いテーブルなど
                this.DgvSample.DataSource = null;
                MessageBox.Show(ex.Message, "DBmask", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion
    }
}
