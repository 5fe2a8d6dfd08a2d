/*
 * Holds the masking rules as an ordered list of MaskRule and finds them by title, with the first
 * match winning when titles repeat. BeginEdit takes a snapshot of copies, after which CancelEdit
 * swaps the snapshot back in or FinishEdit drops it. SaveToFile and LoadFromFile keep the rules in
 * DBMask.dat, in the executable's folder, through WsCsv. The file holds a header row, then one row
 * per rule whose first cell is the data type and whose other cells depend on that type and its
 * mode. When the file does not exist, LoadFromFile builds three standard rules and points
 * MaskConfig's default titles at them.
 */
using System;
using System.Collections.Generic;

using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace DBMaskCommon
{
    /// <summary>
    /// コンフィグ情報取り扱いクラス
    /// 独自のcsvを取り扱う
    /// </summary>
    public class RuleConfig
    {
        private List<MaskRule> _LstRule;
        /// <summary>
        /// Snapshot taken by BeginEdit; null when no edit is open.
        /// </summary>
        private List<MaskRule> _LstOrgRule;

        //インデクサ
        public MaskRule this[int index]
        {
            get
            {
                // Position-based access, so an out-of-range index throws.
                return _LstRule[index];
            }
            set
            {
                _LstRule[index] = value;
            }
        }
        //インデクサ
        public MaskRule this[string argTitle]
        {
            get
            {
                // An unknown title gets a new MaskRule that is not stored in the list, so changes
                // made to it are lost. The setter ignores unknown titles in the same way.
                int tmpIndex = TitleToNo(argTitle);
                if (tmpIndex < 0)
                {
                    return new MaskRule();
                }
                return _LstRule[tmpIndex];
            }
            set
            {
                int tmpIndex = TitleToNo(argTitle);
                if (tmpIndex < 0)
                {
                    return;
                }
                _LstRule[tmpIndex] = value;
            }
        }
        //アイテム数
        public int Count
        {
            get
            {
                return _LstRule.Count;
            }
        }
        //ルールリスト
        public List<MaskRule> LstRule
        {
            get { return _LstRule; }
            set { _LstRule = value; }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RuleConfig()
        {
            _LstRule = new List<MaskRule>();
        }

        /// <summary>
        /// タイトルよりアイテム番号を返す
        /// </summary>
        /// <param name="argTitle">ルールタイトル</param>
        /// <returns>アイテム番号 / ー1</returns>
        public int TitleToNo(string argTitle)
        {
            int i = 0;
            foreach (MaskRule tmpRule in _LstRule)
            {
                // Titles compare case-sensitively and in full, and the first match is returned.
                if (tmpRule.RuleTitle == argTitle)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// 編集開始
        /// </summary>
        public void BeginEdit()
        {
            // Calling BeginEdit again replaces the snapshot, so CancelEdit returns to the state at
            // the latest BeginEdit.
            _LstOrgRule = new List<MaskRule>();
            foreach (MaskRule tmpRule in _LstRule)
            {
                // The snapshot holds copies, so changes made to the live entries are undone too.
                _LstOrgRule.Add(tmpRule.Copy());
            }
        }

        /// <summary>
        /// 編集キャンセルする
        /// </summary>
        public void CancelEdit()
        {
            // Without an open edit, nothing changes.
            if (_LstOrgRule == null) return;
            // The old list is emptied before the swap, so any reference to it taken earlier, for
            // example through LstRule, is left empty.
            _LstRule.Clear();
            _LstRule = _LstOrgRule;
            _LstOrgRule = null;
        }

        /// <summary>
        /// 編集終了メソッド
        /// </summary>
        public void FinishEdit()
        {
            // Keeps the current rules and discards the snapshot; nothing happens without an open
            // edit.
            if (_LstOrgRule == null) return;
            _LstOrgRule.Clear();
            _LstOrgRule = null;
        }

        /// <summary>
        /// ルール追加メソッド
        /// </summary>
        /// <param name="argRule">ルール</param>
        /// <returns>True:処理成功 False:処理失敗</returns>
        public bool AddRule(MaskRule argRule)
        {
            try
            {
                // No title check is made, so a duplicate title is stored but TitleToNo keeps
                // finding the earlier rule.
                _LstRule.Add(argRule);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// ルール削除メソッド
        /// </summary>
        /// <param name="argTitle">ルールタイトル</param>
        /// <returns>True:処理成功 False:処理失敗</returns>
        public bool DeleteRule(string argTitle)
        {
            try
            {
                int index = TitleToNo(argTitle);
                // Only the first rule with the title is removed, and a title that is not found
                // still returns true.
                if (index >= 0)
                {
                    _LstRule.RemoveAt(index);
                }
            }
            catch
            {
                return false;
            }
            return true;
        }


        /// <summary>
        ///  CSVファイル保存メソッド
        /// </summary>
        public void SaveToFile()
        {
            WsCsv ws = new WsCsv();
            ws.Delimit = MaskCommon.RULE_CSV_DELIMIT;
            ws.Quart = "\"";

            int intRow = 0;
            // Row 0 is the header that LoadFromFile uses to tell this layout from the older one,
            // which has no type column.
            ws[intRow, 0] = "DBMask Rule List:Ver." + MaskCommon.VERSION;
            intRow++;

            foreach (MaskRule tmpRule in _LstRule)
            {
                // A rule whose DataType is none of the three tags writes no cells. Its row is
                // saved as a blank line, which WsCsv.Load skips, so that rule is gone after a
                // reload.
                switch (tmpRule.DataType)
                {
                    //文字型
                    case MaskCommon.RULE_DATATYPE_KIND_CHAR:
                        ws[intRow, 0] = tmpRule.DataType;
                        ws[intRow, 1] = tmpRule.RuleTitle;
                        // Char rows hold the mode, the two mask characters, the fixed string and
                        // the include-null flag as "1" or "0", in cells 2 to 6.
                        ws[intRow, 2] = tmpRule.FusejiMode.ToString();
                        ws[intRow, 3] = tmpRule.StrFuseji1;
                        ws[intRow, 4] = tmpRule.StrFuseji2;
                        ws[intRow, 5] = tmpRule.StrFuseStr;
                        ws[intRow, 6] = tmpRule.blnIncludeNull ? "1" : "0";
                        break;
                    //数値型
                    case MaskCommon.RULE_DATATYPE_KIND_NUMBER:
                        ws[intRow, 0] = tmpRule.DataType;
                        ws[intRow, 1] = tmpRule.RuleTitle;
                        ws[intRow, 2] = tmpRule.NumberMode.ToString();
                        // Number rows always have eight cells, with the cells of unused modes left
                        // blank. This lets LoadFromFile read cells 3 to 7 by position and turn
                        // blanks into 0. A NumberMode outside 0 to 2 writes only three cells.
                        switch (tmpRule.NumberMode)
                        {
                            //ランダム
                            case 0:
                                ws[intRow, 3] = tmpRule.NumRandumFrom.ToString();
                                ws[intRow, 4] = tmpRule.NumRandumTo.ToString();
                                ws[intRow, 5] = "";
                                ws[intRow, 6] = "";
                                ws[intRow, 7] = "";
                                break;
                            //固定値
                            case 1:
                                ws[intRow, 3] = "";
                                ws[intRow, 4] = "";
                                ws[intRow, 5] = tmpRule.NumFixValue.ToString();
                                ws[intRow, 6] = tmpRule.blnNumIncludeNull ? "1" : "0";
                                ws[intRow, 7] = "";
                                break;
                            //演算
                            case 2:
                                ws[intRow, 3] = "";
                                ws[intRow, 4] = "";
                                ws[intRow, 5] = "";
                                ws[intRow, 6] = "";
                                ws[intRow, 7] = tmpRule.NumMultiValue.ToString();
                                break;
                        }
                        break;
                    //日付型
                    case MaskCommon.RULE_DATATYPE_KIND_DATE:
                        ws[intRow, 0] = tmpRule.DataType;
                        ws[intRow, 1] = tmpRule.RuleTitle;
                        ws[intRow, 2] = tmpRule.DateMode.ToString();
                        // Date rows have seven cells. Dates are written with ToShortDateString in
                        // the current culture's short format and read back with DateTime.Parse, so
                        // both steps depend on that culture.
                        switch (tmpRule.DateMode)
                        {
                            //ランダム
                            case 0:
                                ws[intRow, 3] = tmpRule.DateRandumFrom.ToShortDateString();
                                ws[intRow, 4] = tmpRule.DateRandumTo.ToShortDateString();
                                ws[intRow, 5] = "";
                                ws[intRow, 6] = "";
                                break;
                            //固定値
                            case 1:
                                ws[intRow, 3] = "";
                                ws[intRow, 4] = "";
                                ws[intRow, 5] = tmpRule.DateFixDate.ToShortDateString();
                                ws[intRow, 6] = tmpRule.blnDateIncludeNull ? "1" : "0";
                                break;
                        }
                        break;
                }
                intRow++;
            }

            // The first command-line argument is taken as the program path, so the file sits
            // beside the executable rather than in the working directory.
            string fileName = Environment.GetCommandLineArgs()[0];
            string dir = Path.GetDirectoryName(fileName);
            string strFileName = dir + "\\DBMask.dat";
            ws.Save(strFileName);
        }

        /// <summary>
        /// CSVファイル読込メソッド
        /// </summary>
        /// <returns>True:処理成功 False:処理失敗</returns>
        public bool LoadFromFile()
        {
            // The rules held so far are put back when the load fails.
            List<MaskRule> lstOrgRule = _LstRule;
            // Rows are parsed into a new list, so a partly read file never mixes with the old
            // rules.
            _LstRule = new List<MaskRule>();

            //DBMask.datがない場合（旧バージョンに無い場合があるため）
            if (!File.Exists(Path.GetDirectoryName(Environment.GetCommandLineArgs()[0]) + "\\DBMask.dat"))
            {
                MaskRule ruleTemp = null;
                //標準ルール文字 生成
                ruleTemp = new MaskRule();
                // Standard char rule: in mode 0 it masks every other character from the first,
                // with X for single-byte characters and the full-width Ｘ for double-byte ones.
                ruleTemp.DataType = MaskCommon.RULE_DATATYPE_KIND_CHAR;
                ruleTemp.RuleTitle = "標準ルール(文字)";
                ruleTemp.FusejiMode = 0;
                ruleTemp.StrFuseji1 = "X";
                ruleTemp.StrFuseji2 = "Ｘ";
                ruleTemp.StrFuseStr = "";
                ruleTemp.blnIncludeNull = false;
                _LstRule.Add(ruleTemp);
                MaskConfig.DefaultRuleChar = "標準ルール(文字)";

                //標準ルール日付 生成
                ruleTemp = new MaskRule();
                ruleTemp.DataType = MaskCommon.RULE_DATATYPE_KIND_DATE;
                ruleTemp.RuleTitle = "標準ルール(日付)";
                ruleTemp.DateMode = 0;
                // Random dates span the first to the last day of the current month, where the last
                // day is the first of next month minus one day. In a 30-day month that gives the
                // 1st to the 30th.
                ruleTemp.DateRandumFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                ruleTemp.DateRandumTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
                _LstRule.Add(ruleTemp);
                MaskConfig.DefaultRuleDate = "標準ルール(日付)";

                //標準ルール数値 生成
                ruleTemp = new MaskRule();
                ruleTemp.DataType = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                ruleTemp.RuleTitle = "標準ルール(数値)";
                ruleTemp.NumberMode = 0;
                ruleTemp.NumRandumFrom = 0;
                // Because Random.Next excludes the upper bound, this rule yields 0 to 254 in
                // ConvertNumber.
                ruleTemp.NumRandumTo = 255;
                _LstRule.Add(ruleTemp);
                MaskConfig.DefaultRuleNumber = "標準ルール(数値)";

                // The list held before the call is dropped in this case, and nothing is written to
                // disk.
                return true;

            }

            TextFieldParser tf = null;
            try
            {
                //CSV読替え
                WsCsv ws = new WsCsv();
                ws.Delimit = MaskCommon.RULE_CSV_DELIMIT;
                ws.Quart = "\"";

                string fileName = Environment.GetCommandLineArgs()[0];
                string dir = Path.GetDirectoryName(fileName);
                string strFileName = dir + "\\DBMask.dat";
                ws.Load(strFileName);

                bool isName = false;
                int offset = 0;
                // WsCsv returns "" for a missing cell, so a missing, empty or blank file lands
                // here and restores the old list.
                string strCheck = ws[0,0].ToString();
                if( strCheck == "" )
                {
                    _LstRule = lstOrgRule;
                    return false;
                }
                // Files that start with "DBMask Rule List" use the typed layout and skip the
                // header row. Any other first cell means the older layout, where every row is a
                // char rule that starts with its title. The version after the header is not
                // checked.
                if (strCheck.Length > 16)
                {
                    if (strCheck.Substring(0, 16) == "DBMask Rule List")
                    {
                        isName = true;
                        offset = 1;
                    }
                }
                //ルールに登録
                for (int i = offset; i < ws.Count; i++)
                {
                    MaskRule tmpRule = new MaskRule();
                    if (isName)
                    {
                        if (ws[i][0] == MaskCommon.RULE_DATATYPE_KIND_CHAR)
                        {
                            tmpRule.DataType = ws[i][0];
                            tmpRule.RuleTitle = ws[i][1];
                            // Convert.ToInt32 throws on a non-numeric cell, and a row with too few
                            // cells throws on indexing. Both reach the catch.
                            tmpRule.FusejiMode = Convert.ToInt32(ws[i][2]);
                            tmpRule.StrFuseji1 = ws[i][3];
                            tmpRule.StrFuseji2 = ws[i][4];
                            tmpRule.StrFuseStr = ws[i][5];
                            tmpRule.blnIncludeNull = ws[i][6] == "1" ? true : false;

                        }
                        else if (ws[i][0] == MaskCommon.RULE_DATATYPE_KIND_NUMBER)
                        {
                            tmpRule.DataType = ws[i][0];
                            tmpRule.RuleTitle = ws[i][1];
                            tmpRule.NumberMode = Convert.ToInt32(ws[i][2]);
                            // Blank number cells become 0.
                            tmpRule.NumRandumFrom = ws[i][3] != "" ? decimal.Parse(ws[i][3]) : 0;
                            tmpRule.NumRandumTo = ws[i][4] != "" ? decimal.Parse(ws[i][4]) : 0;
                            tmpRule.NumFixValue = ws[i][5] != "" ? decimal.Parse(ws[i][5]) : 0;
                            tmpRule.blnNumIncludeNull = ws[i][6] == "1" ? true : false;
                            tmpRule.NumMultiValue = ws[i][7] != "" ? decimal.Parse(ws[i][7]) : 0;
                        }
                        else
                        {
                            // Any type other than CHAR or NUMBER is read as a date rule.
                            tmpRule.DataType = ws[i][0];
                            tmpRule.RuleTitle = ws[i][1];
                            tmpRule.DateMode = Convert.ToInt32(ws[i][2]);
                            // A DateMode other than 0 or 1 reads no dates and leaves the
                            // MaskRule's own defaults.
                            switch (tmpRule.DateMode)
                            {
                                case 0:
                                    tmpRule.DateRandumFrom = System.DateTime.Parse(ws[i][3]);
                                    tmpRule.DateRandumTo = System.DateTime.Parse(ws[i][4]);
                                    break;
                                case 1:
                                    tmpRule.DateFixDate = System.DateTime.Parse(ws[i][5]);
                                    tmpRule.blnDateIncludeNull = ws[i][6] == "1" ? true : false;
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Older layout: title, mode, the two mask characters, the fixed string and
                        // the include-null flag, in cells 0 to 5.
                        tmpRule.DataType = MaskCommon.RULE_DATATYPE_KIND_CHAR;
                        tmpRule.RuleTitle = ws[i][0];
                        tmpRule.FusejiMode = Convert.ToInt32(ws[i][1]);
                        tmpRule.StrFuseji1 = ws[i][2];
                        tmpRule.StrFuseji2 = ws[i][3];
                        tmpRule.StrFuseStr = ws[i][4];
                        tmpRule.blnIncludeNull = ws[i][5] == "1" ? true : false;
                    }
                    _LstRule.Add(tmpRule);

                }
                return true;
            }
            catch (Exception e)
            {
                // On any parse error, the rules held before the call come back and the error
                // message is shown to the user.
                _LstRule = lstOrgRule;
                System.Windows.Forms.MessageBox.Show(e.Message);
                return false;
            }
            finally
            {
                if (tf != null) tf.Close();
            }
        }
    }
}
