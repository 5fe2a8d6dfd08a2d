/*
 * Keeps the tables and columns chosen for masking, and reads and writes them as a Shift_JIS
 * field-list file. AddTable and AddColumn skip names already present, and the Clear methods remove
 * by position. The file has a header line with the version, then a "T:" line per table followed by
 * "C:" lines holding the column name, a tab and the rule title. LoadFromFile checks each title
 * against MaskCommon.RuleList, so the rule list has to be loaded first, or every named rule is
 * reported as unknown and replaced by the default.
 */
using System;
using System.Collections.Generic;

using System.Text;
using System.IO;

namespace DBMaskCommon
{
    public class Rule             // ルールクラス
    {
        private List<MaskTable> _LstSelTable; //選択したテーブルをもとにスキーマーよりカラム情報を
                                             //取得して、本データに格納する
        //選択テーブルプロパティ
        public List<MaskTable> LstSelTable
        {
            get { return _LstSelTable; }
            set { _LstSelTable = value; }
        }
        //コンストラクタ
        public Rule()
        {
            _LstSelTable = new List<MaskTable>();
        }

        //デストラクタ
        ~Rule()
        {
            _LstSelTable.Clear();
            _LstSelTable = null;
        }

        //テーブルをクリア
        public void ClearTable()
        {
            // -1 is the index value that means all tables.
            ClearTable(-1);
        }
        //テーブルをクリア
        public void ClearTable(int argTargetTabIndex)
        {
            // Any index other than -1 must be in range, or the list throws
            // ArgumentOutOfRangeException.
            if (argTargetTabIndex == -1)
            {
                foreach(MaskTable tmpMaskTable in _LstSelTable)
                {
                    tmpMaskTable.Columns.Clear();//テーブル用カラムクリアー
                }
                _LstSelTable.Clear();//全てクリア
            }
            else
            {
                MaskTable tmpMaskTable = _LstSelTable[argTargetTabIndex];
                tmpMaskTable.Columns.Clear();//テーブル用カラムクリアー
                _LstSelTable.RemoveAt(argTargetTabIndex);
            }
        }
        //個別カラムをクリア
        public void ClearColumn(int argTabIndex, int argColIndex)
        {
            // Removes by position, so both indexes must be in range.
            _LstSelTable[argTabIndex].Columns.RemoveAt(argColIndex);
        }

        //テーブル追加
        public void AddTable(string argTableName)
        {
            bool blnInTab = false;
            // Names compare with ordinal, case-sensitive equality, so "Emp" and "EMP" become two
            // tables.
            foreach(MaskTable tmpMaskTable in _LstSelTable)
            {
                if (tmpMaskTable.TabName == argTableName)
                {
                    blnInTab = true;
                    break;
                }
            }
            if (!blnInTab)
            {
                MaskTable tmpTableNew = new MaskTable();
                tmpTableNew.TabName = argTableName;
                tmpTableNew.Columns = new List<MaskColumn>();
                // New tables start with an empty column list, so AddColumn can be called on them
                // at once.
                _LstSelTable.Add( tmpTableNew );
            }
        }

        //カラム追加
        public void AddColumn(int argTabIndex, MaskColumn argAddColumn)
        {
            MaskTable tmpTable = _LstSelTable[argTabIndex];
            bool blnInCol = false;
            foreach (MaskColumn tmpMaskClumn in tmpTable.Columns)
            {
                // A column whose name is already in the table is dropped, which keeps the first
                // one and its rule.
                if (tmpMaskClumn.ColName == argAddColumn.ColName)
                {
                    blnInCol = true;
                    break;
                }
            }
            if (!blnInCol)
            {
                tmpTable.Columns.Add(argAddColumn);
            }
        }

        /// <summary>
        /// ファイル情報保存メソッド
        /// </summary>
        /// <param name="strFileName">保存するファイル名</param>
        public void SaveToFile(string strFileName)
        {
            List<string> lstFileContents = new List<string>();

            //タイトル
            lstFileContents.Add( string.Format( "DBMask Field List:Ver.{0}", MaskCommon.VERSION ) );
            //列
            foreach (MaskTable tmpTable in MaskCommon.CurrentRule.LstSelTable)
            {
                // The tables listed come from the shared MaskCommon.CurrentRule, not from this
                // instance's own list.
                lstFileContents.Add(string.Format("T:{0}", tmpTable.TabName));
                foreach (MaskColumn tmpColumn in tmpTable.Columns)
                {
                    // The rule title follows a tab. An empty title leaves nothing after the tab,
                    // which LoadFromFile reads back as the default rule.
                    lstFileContents.Add(string.Format("C:{0}\t{1}", tmpColumn.ColName, tmpColumn.RuleTitle));
                }
            }

            //保存
            StreamWriter sw = null;
            try
            {
                // false overwrites any existing file.
                sw = new StreamWriter(strFileName, false, Encoding.GetEncoding("SHIFT_JIS"));

                foreach (string tmpLine in lstFileContents)
                {
                    sw.WriteLine(tmpLine);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        /// <summary>
        /// ファイル情報読込メソッド
        /// </summary>
        /// <param name="strFileName">読み込むファイル</param>    
        /// <returns>int:戻り値 0…問題なし、ファイルインポート成功 -1…ヘッダーが認識出来ない
        /// -2…ファイルが存在しない 1…ルール未登録のカラムあり（デフォルトルールを設定）</returns>
        public int LoadFromFile(string strFileName)
        {
            //ファイルの存在確認
            int rtnInt = 0;
            if (!File.Exists(strFileName))
            {
                return -2;
            }

            StreamReader sr = new StreamReader(strFileName, Encoding.GetEncoding("SHIFT_JIS"));
            
            //ファイル内容のチェック
            if (sr.EndOfStream)
            {
                sr.Close();
                return -1;
            }
            string strLine = sr.ReadLine();
            // The header starts the line, and the version is read from characters 22 to 24. For
            // example, "DBMask Field List:Ver.4.0" gives 4.0.
            if (!strLine.StartsWith("DBMask Field List:Ver.") || strLine.Length < 25)
            {
                sr.Close();
                return -1;
            }
            float iVer;
            // A version below 1 or above VERSION, or one that does not parse, returns -1 while the
            // current selection is still intact.
            if (!float.TryParse(strLine.Substring(22, 3), out iVer) || iVer < 1 || iVer > float.Parse(MaskCommon.VERSION))
            {
                sr.Close();
                return -1;
            }

            //インポート開始
            ClearTable();//ルール全体をクリア
            // The old selection is already cleared at this point, and parsed tables are added to
            // MaskCommon.CurrentRule.
            MaskTable currentTable = null;
            MaskColumn currentColumn = null;
            // Lines that start with neither "T:" nor "C:", and "C:" lines that come before the
            // first "T:", are skipped.
            while ((strLine = sr.ReadLine()) != null)
            {
                //FIRSTLAYER
                if (strLine.StartsWith("T:"))//FIRSTLAYER
                {
                    //テーブル定義
                    currentTable = new MaskTable();
                    // Table names are not checked for duplicates here, unlike in AddTable.
                    currentTable.TabName = strLine.Substring(2, strLine.Length - 2);
                    currentTable.Columns = new List<MaskColumn>();
                    MaskCommon.CurrentRule.LstSelTable.Add(currentTable);
                }
                //SECONDLAYER
                else if (strLine.StartsWith("C:") && currentTable != null)//SECONDLAYER
                {
                    //カラム定義
                    currentColumn = new MaskColumn();
                    // A tab can only sit at index 2 or later, since the line starts with "C:", so
                    // this test means a tab is present. For example, "C:ID\tRuleA" gives the name
                    // "ID" and the title "RuleA".
                    if (strLine.IndexOf("\t") > 0)
                    {
                        currentColumn.ColName = strLine.Substring(2, strLine.IndexOf("\t") - 2);
                        currentColumn.FusejiMode = 0;
                        currentColumn.StrFuseji1 = "@";
                        currentColumn.StrFuseji2 = "＠";
                        currentColumn.RuleTitle = strLine.Substring(strLine.IndexOf("\t") + 1, strLine.Length - (strLine.IndexOf("\t") + 1));
                        if (currentColumn.RuleTitle != "")
                        {
                            //存在チェック
                            if (MaskCommon.RuleList.TitleToNo(currentColumn.RuleTitle) == -1 && currentColumn.RuleTitle != MaskCommon.RULE_DEFAULT_STR)
                            {
                                // A title not in RuleList, other than the "(デフォルト)" marker, is
                                // reset to the default rule and makes the whole load return 1.
                                currentColumn.DefaultRule = true;
                                currentColumn.RuleTitle = "";
                                rtnInt = 1;
                            }
                            else
                            {
                                // The marker title is kept as the title, with DefaultRule false.
                                currentColumn.DefaultRule = false;
                            }
                        }
                        else
                        {
                            // An empty title after the tab means the default rule.
                            currentColumn.DefaultRule = true;
                        }
                    }
                    else
                    {
                        // Without a tab, the rest of the line is the column name and the default
                        // rule applies.
                        currentColumn.ColName = strLine.Substring(2, strLine.Length - 2);
                        currentColumn.DefaultRule = true;
                        currentColumn.FusejiMode = 0;
                        currentColumn.StrFuseji1 = "@";
                        currentColumn.StrFuseji2 = "＠"; 
                    }
                    /*---------------------------------------------------------*/
                    //未使用 暫定値を入れておく
                    currentColumn.ColType = "";
                    // With ColLength 0, a FusejiMode 3 rule in MaskCommon.ConvertString returns ""
                    // for this column.
                    currentColumn.ColLength = 0;
                    currentColumn.RecCount = 0;
                    currentColumn.RecIndex = 0;
                    /*---------------------------------------------------------*/
                    currentTable.Columns.Add(currentColumn);
                }
            }

            sr.Close();
            // Returns 0 when every title was found, and 1 when at least one was reset.
            return rtnInt;
        }

        public void InitTableRule(int argTabIndex)
        {

        }
        public void InitColumnRule(int argTabIndex, int argColIndex)
        {

        }

        public void SetTableRule(int argTabIndex)
        {

        }
        public void SetColumnRule(int argTabIndex, int argColIndex)
        {

        }

        public void InitAllRule()
        {

        }
    }
}
