using System;
using System.Collections.Generic;

using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DBMaskCommon
{
    /// <summary>
    /// CSVを取り扱うための自作クラス
    /// </summary>
    internal class  WsCsv
    {
        /// <summary>
        /// Separator written between cells and matched one character at a time when reading; only
        /// its first character can ever match in Load.
        /// </summary>
        private string                              _Delimit; // 区切り文字
        private string                              _Quart;   // 引用文字
        /// <summary>
        /// Rows may have different lengths; the two-index getter reads a missing cell as an empty
        /// string instead of throwing.
        /// </summary>
        private List<List<String>>                  _Data;    // 本体
        
        /// <summary>
        /// 区切り文字
        /// </summary>
        public String Delimit 
        {
            get { return _Delimit; }
            set { _Delimit = value; }
        }
        /// <summary>
        /// 引用文字
        /// </summary>
        public String Quart 
        {
            get { return _Quart; }
            set { _Quart = value; }
        }
        /// <summary>
        /// 行:intRow, 列:intColの取得/設定
        /// </summary>
        /// <param name="idxRow">行のインデックス</param>
        /// <param name="idxCol">列のインデックス</param>
        public String this[int idxRow, int idxCol]
        {
            // Indices past the end give "" rather than an exception; negative indices still throw.
            get {
                //該当情報が無い場合、空文字を返す
                if(idxRow >= _Data.Count) return "";
                if(idxCol >= _Data[idxRow].Count) return "";
                return _Data[idxRow][idxCol];
            }
            set {
                // The setter grows the grid so that any non-negative index can be written. For
                // example, writing [2,3] on an empty grid adds rows 0 to 2 and pads row 2 to "",
                // "", "", value.
                if (idxRow >= _Data.Count)
                {
                    //行数＋１まで行があるか？
                    for (int i = _Data.Count; i <= idxRow; i++)
                    {
                        List<String> lstDat = new List<String>();
                        _Data.Add(lstDat);
                    }
                }
                
                //列数＋１までデータがあるか
                if (idxCol >= _Data[idxRow].Count)
                {
                    //未データ（空文字）埋め
                    List<string> ls = _Data[idxRow];
                    for( int i = ls.Count; i <= idxCol; i++)
                    {
                        ls.Add("");
                    }
                }

                _Data[idxRow][idxCol] = value;
            }
        }
        /// <summary>
        /// _Dataの行数を返す
        /// </summary>
        public int Count
        {
            get { return _Data.Count; }
        }
        /// <summary>
        /// 行:intRowの取得
        /// </summary>
        public List<String> this[int intRow]
        {
            get
            {
                // Gives the row's own list, so callers can change the stored data through it, and
                // an index past the end throws.
                return _Data[intRow];
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WsCsv()
        {
            _Delimit                = ",";
            _Quart                  = "";

            _Data                   = new List<List<string>>();
        }

        /// <summary>
        /// 後始末
        /// </summary>
        public void Destroy()
        { 
            Clear();
        }

        /// <summary>
        /// 後始末
        /// </summary>
        public void Clear()
        {
            _Data.Clear();
            foreach (List<String> lstDat in _Data)
            {
                lstDat.Clear();
            }
            _Data.Clear();
        }

        /// <summary>
        /// CSVファイルの読込メソッド
        /// </summary>
        public int Load(String FileName)
        {
            //指定したファイルが存在するかどうかのチェック
            if (File.Exists(FileName) == false)
            {
                // Returns -2 when the file is missing; the data already held stays untouched.
                return (-2);
            }

            //ファイルストリーム
            StreamReader sr    = new StreamReader(FileName, Encoding.GetEncoding("SHIFT_JIS"));

            //ファイルが空かどうかのチェック
            if (sr.EndOfStream)
            {
                // An empty file returns 0 and keeps the previous rows, because the data is only
                // cleared after this check.
                sr.Close();
                return (0);
            }

            //ここに来たということはロードで読み込むべきデータが存在する
            //ここで初めて消す
            _Data.Clear();

            // The in-quote state carries over from one line to the next, so a quoted cell that
            // spans a line break goes on filling the same cell of the same row.
            bool blnquart = false;
            List<string> lstString = null;
            string value = "";

            string strLine;
            while ((strLine = sr.ReadLine()) != null)
            {
                // Blank or all-space lines are skipped outside a quoted cell; inside one they are
                // kept in the value.
                if (blnquart == false && strLine.Trim().Length == 0)
                {
                    continue;
                }
                if(blnquart == false)
                {
                    lstString = new List<string>();
                    value = "";
                }
                else
                {
                    //引用符の中の改行は値に残す
                    value = value + Environment.NewLine;
                }

                //全体ループのポインタ
                int pos = 0;
                string s = "";
                // pos counts characters already used by doubled quotes, so i + pos is the true
                // position in the line.
                for(int i = 0; i + pos < strLine.Length; i++)
                {
                    char c = strLine[i + pos];
                    s = c.ToString();
                    if (blnquart == false)
                    {
                        //引用符列の開始かどうか
                        if ((_Quart != "") && (s == _Quart))
                        {
                            blnquart = true;
                            // An opening quote drops any text gathered for the same cell before
                            // it.
                            value = "";
                        }
                        else if (s == _Delimit)
                        {
                            lstString.Add(value);
                            value = "";
                        }
                        else
                        {
                            value = value + s;
                        }
                    }
                    else
                    {
                        if (s == _Quart)
                        {
                            if (strLine.Length > i + pos + 1)
                            {
                                // Inside quotes, a doubled quote gives one literal quote. For
                                // example, "a""b" reads as a"b.
                                if (strLine[i + pos + 1].ToString() == _Quart)
                                {
                                    value = value + s;
                                    pos++;
                                    continue;
                                }
                            }
                            // A single quote closes the cell; anything after it up to the next
                            // separator is still added to the value.
                            blnquart = false;
                        }
                        else
                        {
                            value = value + s;
                        }
                    }
                }
                // A quoted cell still open at the line end goes on in the next line. Otherwise the
                // cell after the last separator is added, so a line with n separators gives n+1
                // cells.
                if (blnquart && !sr.EndOfStream)
                {
                    continue;
                }
                lstString.Add(value);
                _Data.Add(lstString);

            }

            sr.Close();
            
            return (0); 
        }

        /// <summary>
        /// CSVファイルの保存メソッド
        /// </summary>
        public void Save(String FileName)
        {
            StreamWriter sw = null;
            try
            {
                //ファイルのストリームを取得
                sw = new StreamWriter(FileName, false, Encoding.GetEncoding("SHIFT_JIS"));
                // Every cell is written quoted with its quotes doubled, the form Load reads back.
                // For example, a"b is written as "a""b". With no quote character, cells are
                // written as they are.
                string strNGStr = _Quart;
                string strOKStr = _Quart + _Quart;
                foreach (List<String> lstDat in _Data)
                {
                    string strTempString = "";
                    foreach (string strDat in lstDat)
                    {
                        string strQuartDat = _Quart == "" ? strDat : strDat.Replace(strNGStr, strOKStr);

                        if (strTempString == "")
                        {
                            strTempString = _Quart + strQuartDat + _Quart;
                        }
                        else
                        {
                            strTempString = strTempString + _Delimit + _Quart + strQuartDat + _Quart;
                        }
                    }
                    sw.WriteLine(strTempString);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // ストリームを閉じる
                if (sw != null) sw.Close();
            }
        }
    } 
}
