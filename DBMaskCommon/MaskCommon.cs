/*
 * Shared state and helpers for the masking tool. The static lists, RuleList and CurrentRule are
 * process-wide and read by the other classes. RuleList has to hold the rules before any Convert
 * method runs, or each lookup falls back to a fresh MaskRule. ConvertString, ConvertNumber and
 * ConvertDateTime each take one cell value as text, pick a MaskRule by the column's rule title or
 * by the matching default title in MaskConfig, and return the masked text. ReadSettingFile and
 * WriteSettingFile copy settings between AppSettings and MaskConfig, the log methods append
 * Shift_JIS lines to files in the working directory, and MaskControlManager sets one property on a
 * named group of objects by reflection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text;
using System.IO;


namespace DBMaskCommon
{
    public static class MaskCommon 
    {
        /// <summary>
        /// Written into both save-file headers; Rule.LoadFromFile parses it as a number to reject
        /// field lists from a higher version.
        /// </summary>
        public const string VERSION                 = "4.0";
        /// <summary>
        /// Cell separator for DBMask.dat, which RuleConfig passes to WsCsv.
        /// </summary>
        public const string RULE_CSV_DELIMIT        = ",";
        /// <summary>
        /// Rule title that Rule.LoadFromFile accepts for a column even when no rule with that title
        /// is registered.
        /// </summary>
        public const string RULE_DEFAULT_STR        = "(デフォルト)";
        public const bool IS_USE_BENCHMARK          = true;            // false ベンチマーク出力をしない / true ベンチマーク出力する

        //フリー版の使用制限
        //1 マスキング対象テーブル数。
        public const int FREE_MODELIMIT_TABLE       = 1;
        //2 マスキング対象テーブルあたりのマスキング対象列数。
        public const int FREE_MODELIMIT_COLUMN      = 1;
        //3 登録可能なマスキングルール数。
        public const int FREE_MODELIMIT_MASK        = 5;

        /// <summary>
        /// Data-type tags written as the first cell of each rule row in DBMask.dat.
        /// RuleConfig.SaveToFile writes cells only for rules tagged with one of these three.
        /// </summary>
        public const string RULE_DATATYPE_KIND_CHAR = "CHAR";
        public const string RULE_DATATYPE_KIND_NUMBER = "NUMBER";
        public const string RULE_DATATYPE_KIND_DATE = "DATE";

        //ルール保存場所（レジストリ）
        public const string REG_MACHINE_KEY_NAME    =   @"SOFTWARE\GalteTra\DBMask";
        /// <summary>
        /// The key under HKEY_CLASSES_ROOT and the value name in it that GetStringRegistry reads
        /// and decrypts for the "CNT" parameter.
        /// </summary>
        public const string REG_ROOT_KEY_NAME       =   ".dbm";
        public const string REG_ROOT_KEY_VALUE      =   "SQL API";

        //テーブルリスト
        public static List<string> LstAllTable = new List<string>();
        //カラムリスト
        public static List<MaskColumn> LstAllColumn = new List<MaskColumn>();
        //ルールリスト
        public static RuleConfig RuleList = new RuleConfig();
        //カレントルール
        public static Rule CurrentRule = new Rule();

        //コールバック
        public delegate void ExecuteMaskRecordCallback( MaskTable argTable, List<MaskColumn> argColumnList, int argMaskCount, int argTotalMaskCount );
        public delegate int GetStopMaskFlgCallback();
        
        /// <summary>
        /// Masks one character value by the rule's FusejiMode. The column's own FusejiMode and
        /// StrFuseji fields are not read here.
        /// </summary>
        public static string ConvertString(string argFrom, MaskColumn argColumn)
        {
            // DefaultRule picks the title stored in MaskConfig.DefaultRuleChar; otherwise the
            // column's own title is used. A title not in RuleList gives a new MaskRule from the
            // indexer, not an error.
            string strRuleTitle = argColumn.DefaultRule == true ? MaskConfig.DefaultRuleChar : argColumn.RuleTitle;
            MaskRule currentRule = RuleList[strRuleTitle];

            StringBuilder strResult = new StringBuilder();

            int i;
            //未入力マスキングの場合
            if (currentRule.FusejiMode == 3)
            {
                // Mode 3 ignores the input and writes ColLength copies of the first character of
                // StrFuseji1. ColLength 5 gives 5 characters, and 0 gives "".
                for (i = 0; i < argColumn.ColLength; i++)
                {
                    // StrFuseji1 must be non-empty whenever ColLength is above zero, or indexing
                    // [0] throws.
                    strResult.Append(currentRule.StrFuseji1[0].ToString());
                }
                return strResult.ToString();
            }
            //固定文字列マスキングの場合
            else if (currentRule.FusejiMode == 4)
            {
                //（NULLマスキング）or（通常マスキングかつ空データでない）場合
                if (currentRule.blnIncludeNull || argFrom != "")
                {
                    // With StrFuseStr "***", input "abc" gives "***", while "" gives "" unless
                    // blnIncludeNull is set.
                    strResult.Append(currentRule.StrFuseStr);
                }
                return strResult.ToString();
            }

            //マスキング文字制御用ポインタ
            int j = 0;
            //全角半角判定用ポインタ
            int k = 0;
            string strMask;
            System.Text.Encoding enc;
            // Walks the input one UTF-16 char at a time, with j as the position, and stops once j
            // passes the end, so an empty input returns "".
            while (true)
            {
                strMask = "";
                if (argFrom.Length >= j + 1)
                {
                    strMask = argFrom.Substring(j, 1);
                }

                if (strMask == "")
                {
                    break;
                }
                enc = Encoding.GetEncoding("Shift_JIS");
                // k is the Shift_JIS byte count of the char. A count of 1 means a single-byte
                // character, which takes StrFuseji1; larger counts take StrFuseji2.
                k = enc.GetByteCount(strMask);
                // Control characters and the ASCII space (0x20 and below) are copied unchanged, so
                // spacing and line breaks keep their places.
                if (strMask[0] > 0x20)
                {
                    // Modes 0 and 1 mask every other character: mode 0 hits positions 0, 2, 4… and
                    // mode 1 hits positions 1, 3, 5…. With StrFuseji1 "X", "abcd" gives "XbXd" in
                    // mode 0 and "aXcX" in mode 1.
                    if ((currentRule.FusejiMode == 0) || (currentRule.FusejiMode == 1))
                    {
                        //設定に従って全角マスキング文字配置
                        if ((j + 1) % 2 == 1 - currentRule.FusejiMode)
                        {
                            strMask = k == 1 ? currentRule.StrFuseji1 : currentRule.StrFuseji2;
                        }
                    }
                    //すべて配置の場合
                    else
                    {
                        // Any other mode, such as 2, replaces every character above 0x20.
                        strMask = k == 1 ? currentRule.StrFuseji1 : currentRule.StrFuseji2;
                    }
                }
                // The replacement is appended as a whole string, so a StrFuseji value longer than
                // one character makes the output longer than the input.
                strResult.Append(strMask);

                j++;
            }

            return strResult.ToString();
        }

        /// <summary>
        /// Produces a number for one cell by the rule's NumberMode. argExecCnt only varies the
        /// random seed.
        /// </summary>
        public static string ConvertNumber(string argFrom, MaskColumn argColumn, int argExecCnt)
        {
            string strRuleTitle = argColumn.DefaultRule == true ? MaskConfig.DefaultRuleNumber : argColumn.RuleTitle;
            MaskRule currentRule = RuleList[strRuleTitle];

            StringBuilder strResult = new StringBuilder();

            Random rnd;
            switch (currentRule.NumberMode)
            {
                //ランダム
                case 0:
                    // The seed adds argExecCnt to the tick count. Calls within the same tick get
                    // different seeds when argExecCnt differs, but equal counts within one tick
                    // repeat the same value.
                    rnd = new Random(Environment.TickCount + argExecCnt);
                    // The decimal bounds are rounded to int, and Random.Next excludes the upper
                    // bound, so From 0 and To 255 give 0 to 254. Equal bounds give From, and To
                    // below From throws ArgumentOutOfRangeException.
                    strResult.Append(rnd.Next(Convert.ToInt32(currentRule.NumRandumFrom), Convert.ToInt32(currentRule.NumRandumTo)).ToString());
                    break;
                //固定
                case 1:
                    // The fixed value is written for every input, empty ones included.
                    strResult.Append(currentRule.NumFixValue.ToString());
                    break;
                //演算
                case 2:
                    // argFrom must be integer text, since Convert.ToInt32 throws FormatException
                    // on "" or "1.5". The int is widened to decimal, so "12" with NumMultiValue 2
                    // gives "24".
                    strResult.Append(Convert.ToString(Convert.ToInt32(argFrom) * currentRule.NumMultiValue));
                    break;
            }
            // A NumberMode other than 0, 1 or 2 leaves the builder empty and returns "".
            return strResult.ToString();
        }

        /// <summary>
        /// Produces a date for one cell by the rule's DateMode, formatted as year/month/day.
        /// </summary>
        public static string ConvertDateTime(string argFrom, MaskColumn argColumn, int argExecCnt)
        {
            string strRuleTitle = argColumn.DefaultRule == true ? MaskConfig.DefaultRuleDate : argColumn.RuleTitle;
            MaskRule currentRule = RuleList[strRuleTitle];

            StringBuilder strResult = new StringBuilder();

            switch (currentRule.DateMode)
            {
                //ランダム
                case 0:
                    // Whole days between the two bounds, both included: from the 1st to the 30th,
                    // diffDay is 29 and the results run from the 1st to the 30th. Equal bounds
                    // always give From, and To more than a day before From makes Next throw.
                    int diffDay = (currentRule.DateRandumTo - currentRule.DateRandumFrom).Days;
                    // Seeded the same way as in ConvertNumber.
                    Random rnd = new Random(Environment.TickCount + argExecCnt);
                    strResult.Append(currentRule.DateRandumFrom.AddDays(rnd.Next(0, diffDay + 1)).ToString("yyyy/MM/dd"));
                    break;
                //固定
                case 1:
                    //（NULLマスキング）or（通常マスキングかつ空データでない）場合
                    if (currentRule.blnDateIncludeNull || argFrom != "")
                    {
                        // Empty input gives "" unless blnDateIncludeNull is set. Any DateMode
                        // other than 0 or 1 also returns "".
                        strResult.Append(currentRule.DateFixDate.ToString("yyyy/MM/dd"));
                    }
                    break;
            }

            return strResult.ToString();
        }

        /// <summary>
        /// Copies saved settings into MaskConfig. A stored Height or Width of 0 falls back to 600
        /// by 830.
        /// </summary>
        public static void ReadSettingFile()
        {
            AppSettings _AppSettings = new AppSettings();

            MaskConfig.Top = _AppSettings.Top;
            MaskConfig.Left = _AppSettings.Left;
            MaskConfig.Height = _AppSettings.Height == 0 ? 600 : _AppSettings.Height;
            MaskConfig.Width = _AppSettings.Width == 0 ? 830 : _AppSettings.Width;

            MaskConfig.DefaultRuleChar = _AppSettings.DefaultRuleChar;
            MaskConfig.DefaultRuleNumber = _AppSettings.DefaultRuleNumber;
            MaskConfig.DefaultRuleDate = _AppSettings.DefaultRuleDate;

            //空欄は規定値
            if (_AppSettings.IntFusejiMode.ToString() != "")
            {
                MaskConfig.IntFusejiMode = _AppSettings.IntFusejiMode;
            }
            MaskConfig.StrFuseji1 = _AppSettings.StrFuseji1;
            MaskConfig.StrFuseji2 = _AppSettings.StrFuseji2;
            //空欄は規定値
            if (_AppSettings.IntCommit.ToString() != "")
            {
                MaskConfig.IntCommit = _AppSettings.IntCommit;
            }
            MaskConfig.StrLicenceKey = _AppSettings.StrLicenceKey;
            MaskConfig.DBMS_Name = _AppSettings.DBMS_Name;
            MaskConfig.SS_Server = _AppSettings.SS_Server;
            MaskConfig.SS_UserID = _AppSettings.SS_UserID;
            MaskConfig.SS_Database = _AppSettings.SS_Database;
            MaskConfig.OR_Tns = _AppSettings.OR_Tns;
            MaskConfig.OR_UserID = _AppSettings.OR_UserID;
            MaskConfig.OD_Ds = _AppSettings.OD_Ds;
            MaskConfig.OD_UserID = _AppSettings.OD_UserID;
        }

        /// <summary>
        /// Reverse of ReadSettingFile: copies the same fields back from MaskConfig and saves them,
        /// so a field added to one method has to be added to the other.
        /// </summary>
        public static void WriteSettingFile()
        {
            //コンフィグファイル出力
            AppSettings _AppSettings = new AppSettings();

            _AppSettings.Top = MaskConfig.Top;
            _AppSettings.Left = MaskConfig.Left;
            _AppSettings.Height = MaskConfig.Height;
            _AppSettings.Width = MaskConfig.Width;
            _AppSettings.DefaultRuleChar = MaskConfig.DefaultRuleChar;
            _AppSettings.DefaultRuleNumber = MaskConfig.DefaultRuleNumber;
            _AppSettings.DefaultRuleDate = MaskConfig.DefaultRuleDate;
            _AppSettings.IntFusejiMode = MaskConfig.IntFusejiMode;
            _AppSettings.StrFuseji1 = MaskConfig.StrFuseji1;
            _AppSettings.StrFuseji2 = MaskConfig.StrFuseji2;
            _AppSettings.IntCommit = MaskConfig.IntCommit;
            _AppSettings.StrLicenceKey = MaskConfig.StrLicenceKey;
            _AppSettings.DBMS_Name = MaskConfig.DBMS_Name;
            _AppSettings.SS_Server = MaskConfig.SS_Server;
            _AppSettings.SS_UserID = MaskConfig.SS_UserID;
            _AppSettings.SS_Database = MaskConfig.SS_Database;
            _AppSettings.OR_Tns = MaskConfig.OR_Tns;
            _AppSettings.OR_UserID = MaskConfig.OR_UserID;
            _AppSettings.OD_Ds = MaskConfig.OD_Ds;
            _AppSettings.OD_UserID = MaskConfig.OD_UserID;
            _AppSettings.Save();
        }

        /// <summary>
        /// ベンチマークログファイル出力メソッド
        /// </summary>
        /// <param name="argMethodName">メソッド名</param>
        /// <param name="argWriteContents">書き込む内容</param>
        [Conditional("DEBUG")]
        public static void WriteBenchmarkLog(string argMethodName, string argWriteContents)
        {
            // Calls to this method are compiled only when DEBUG is defined, because of the
            // Conditional attribute. Each call appends one tab-separated line to a log file named
            // by the current day in the working directory, creating the file on first use.
            Encoding encoding = Encoding.GetEncoding("shift_jis");
            string writeString = string.Format("{0}\t{1}\t{2}\r\n",
                DateTime.Now.ToString( "yyyy/MM/dd HH:mm:ss.fff" ),
                argMethodName,
                argWriteContents);
            File.AppendAllText(string.Format("DBmaskBenchmark{0}.log",
                DateTime.Now.ToString("yyyyMMdd")), writeString, encoding);
        }

        /// <summary>
        /// ログファイル出力メソッド
        /// </summary>
        /// <param name="argWriteContents">書き込む内容</param>
        public static void WriteLog( string argWriteContents )
        {
            Encoding encoding = Encoding.GetEncoding("shift_jis");
            // Same line layout as the benchmark log but without the method name and with a
            // trailing tab. Lines are appended to one fixed file in the working directory.
            string writeString = string.Format("{0}\t{1}\t\r\n",
                DateTime.Now.ToString( "yyyy/MM/dd HH:mm:ss.fff" ),
                argWriteContents );
            File.AppendAllText("DBmask.log", writeString, encoding);
        }

        /// <summary>
        /// レジストリ値の取得
        /// </summary>
        public static int GetLicRegistry()
        {
            // Reads a byte value from the HKEY_LOCAL_MACHINE key. Returns 0 when the key or value
            // is missing, 2 when the ASCII text has '1' at index 14, and 1 otherwise.
            string KeyValue = "SQLAPI";
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(REG_MACHINE_KEY_NAME);
                byte[] val = (byte[])rk.GetValue(KeyValue);
                rk.Close();
                if(val == null)
                {
                    return 0; 
                }
                string Key = Encoding.ASCII.GetString(val);
                if (Key[14].ToString() == "1")
                {
                    return 2;     //Pro版
                }
                else
                {
                    return 1;     //Free版
                }
            }
            catch (NullReferenceException)
            {
                // Reached when OpenSubKey returns null and GetValue is then called on it.
                return 0; 
            }
        }

        public static string GetStringRegistry(string param)
        {
            string KeyValue = param;
            try
            {
                RegistryKey rk = null; 
                string Value = "";
                // "CNT" reads the encrypted value from HKEY_CLASSES_ROOT and decrypts it. Any
                // other parameter reads a plain string of that name from the HKEY_LOCAL_MACHINE
                // key.
                if (param == "CNT")
                {
                    rk = Registry.ClassesRoot.OpenSubKey(REG_ROOT_KEY_NAME);
                    Value = StringEncryption.DecryptString((string)rk.GetValue(REG_ROOT_KEY_VALUE));
                }
                else
                {
                    rk = Registry.LocalMachine.OpenSubKey(REG_MACHINE_KEY_NAME);
                    Value = (string)rk.GetValue(KeyValue);
                }
                rk.Close();
                // A missing key returns "" through the catch, but in the plain branch a missing
                // value under an existing key returns null.
                return Value;
                
            }
            catch (NullReferenceException)
            {
                return "";
            }
        }

        /// <summary>
        /// カウントチェック
        /// </summary>
        public static int CheckLicCnt(string cnt)
        {
            // Returns -1 for empty or non-integer text, 0 for a count of 5 or more, and 1 below
            // that. For example, "4" gives 1, "5" gives 0, and a negative count gives 1.
            if (cnt == "")
            {
                return -1;      //コンフィグ情報より取得出来ない
            }
            int i;
            bool TryNum = int.TryParse(cnt, out i);
            if (!TryNum)
            {
                return -1;      //コンフィグ情報より取得出来ない
            }
            if(i >= 5)
            {
                return 0;       //起動回数規定数
            }
            else
            {
                return 1;      //起動可能
            }
        }

    }

    //
    //コントロール一括属性変更用
    //
    public class MaskControlManager
    {
        /// <summary>
        /// Maps a group name to the objects added under it. Each group keeps insertion order and
        /// may hold the same object more than once.
        /// </summary>
        Dictionary<string, List<object>> _MaskControlManager;
        //コンストラクタ
        public MaskControlManager()
        {
            _MaskControlManager = new Dictionary<string, List<object>>();
        }
        //メソッド
        public void AddControl(string argCtrlType, object argCtrl)
        {
            // A new group name creates its list on first use.
            if (_MaskControlManager.ContainsKey(argCtrlType))
            {
                _MaskControlManager[argCtrlType].Add(argCtrl);
            }
            else
            {
                List<object> tmpList = new List<object>();
                _MaskControlManager.Add(argCtrlType, tmpList);
                _MaskControlManager[argCtrlType].Add(argCtrl);
            }
        }
        /// <summary>
        /// Sets the named property on every object in the group by reflection.
        /// </summary>
        public void SetProperty(Control argBaseCtrl, string argCtrlType, string argPropertyName, params object[] argParameter)
        {
            if (_MaskControlManager.ContainsKey(argCtrlType))
            {
                List<object> lstObjCtrl = _MaskControlManager[argCtrlType];
                foreach (object objCtrl in lstObjCtrl)
                {
                    System.Reflection.PropertyInfo objPropInfo = objCtrl.GetType().GetProperty(argPropertyName);
                    if (objPropInfo == null)
                    {
                        // Thrown at the first object that lacks the property, after earlier
                        // objects in the list have already been changed.
                        throw new System.ArgumentException(argPropertyName);
                    }
                    // Each parameter is assigned in turn, so the last one wins, and passing no
                    // parameters leaves the property unchanged. A value of the wrong type makes
                    // SetValue throw.
                    foreach (object value in argParameter)
                    {
                        objPropInfo.SetValue(objCtrl, value, null);
                    }
                }
            }
            else
            {
                // An unknown group name throws, with that name as the message.
                throw new System.ArgumentException(argCtrlType);
            }
        }


    }
}
