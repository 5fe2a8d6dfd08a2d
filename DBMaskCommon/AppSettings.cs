/*
 * Declares the settings that ApplicationSettingsBase loads and stores for each user: main window
 * position and size, default masking rule values, a commit count, a licence key and connection
 * fields. Each property reads and writes the base class indexer under a key equal to its own name,
 * then converts the result to int or string. Values set here stay in memory until Save, inherited
 * from ApplicationSettingsBase, is called. The property names match static fields of the same
 * names in MaskConfig.
 */
using System;
using System.Configuration;

namespace DBMaskCommon
{
    /// <summary>
    /// ApplicationSettingsBase finds settings by reflecting over properties marked
    /// UserScopedSetting. A new setting therefore needs both a property with that attribute and an
    /// indexer key equal to its name, or the lookup fails.
    /// </summary>
    public class AppSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// メイン画面のLeft
        /// </summary>
        [UserScopedSetting()]
        public int Left
        {
            get
            {
                // The indexer key must match the property name exactly, because a misspelled key
                // throws SettingsPropertyNotFoundException. Convert.ToInt32 turns a null stored
                // value into 0.
                return Convert.ToInt32(this["Left"]);
            }
            set
            {
                // The boxed int replaces the in-memory value only; nothing reaches the user
                // configuration file until Save is called.
                this["Left"] = value;
            }
        }
        /// <summary>
        /// メイン画面のTop
        /// </summary>
        [UserScopedSetting()]
        public int Top
        {
            get
            {
                return Convert.ToInt32(this["Top"]);
            }
            set
            {
                this["Top"] = value;
            }
        }
        /// <summary>
        /// メイン画面の高さ
        /// </summary>
        [UserScopedSetting()]
        public int Height
        {
            get
            {
                return Convert.ToInt32(this["Height"]);
            }
            set
            {
                this["Height"] = value;
            }
        }
        /// <summary>
        /// メイン画面の幅
        /// </summary>
        [UserScopedSetting()]
        public int Width
        {
            get
            {
                return Convert.ToInt32(this["Width"]);
            }
            set
            {
                this["Width"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールのデータ区分
        /// </summary>
        [UserScopedSetting()]
        public string DefaultRule
        {
            get
            {
                // Convert.ToString maps a null stored value to an empty string, so this getter and
                // the other string getters return empty text rather than null in that case.
                return Convert.ToString(this["DefaultRule"]);
            }
            set
            {
                this["DefaultRule"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの文字列タイプ時の名称
        /// </summary>
        [UserScopedSetting()]
        public string DefaultRuleChar
        {
            get
            {
                return Convert.ToString(this["DefaultRuleChar"]);
            }
            set
            {
                this["DefaultRuleChar"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの数値タイプ時の名称
        /// </summary>
        [UserScopedSetting()]
        public string DefaultRuleNumber
        {
            get
            {
                return Convert.ToString(this["DefaultRuleNumber"]);
            }
            set
            {
                this["DefaultRuleNumber"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの日時タイプ時の名称
        /// </summary>
        [UserScopedSetting()]
        public string DefaultRuleDate
        {
            get
            {
                return Convert.ToString(this["DefaultRuleDate"]);
            }
            set
            {
                this["DefaultRuleDate"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの数値データタイプの数値パターン
        /// </summary>
        [UserScopedSetting()]
        public int IntFusejiMode
        {
            get
            {
                return Convert.ToInt32(this["IntFusejiMode"]);
            }
            set
            {
                this["IntFusejiMode"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの数値データタイプの一つ目の引数
        /// </summary>
        [UserScopedSetting()]
        public string StrFuseji1
        {
            get
            {
                return Convert.ToString(this["StrFuseji1"]);
            }
            set
            {
                this["StrFuseji1"] = value;
            }
        }
        /// <summary>
        /// デフォルトルールの数値データタイプの二つ目の引数
        /// </summary>
        [UserScopedSetting()]
        public string StrFuseji2
        {
            get
            {
                return Convert.ToString(this["StrFuseji2"]);
            }
            set
            {
                this["StrFuseji2"] = value;
            }
        }
        /// <summary>
        /// エラー回避のコミット数
        /// </summary>
        [UserScopedSetting()]
        public int IntCommit
        {
            get
            {
                return Convert.ToInt32(this["IntCommit"]);
            }
            set
            {
                this["IntCommit"] = value;
            }
        }
        /// <summary>
        /// ライセンスキー
        /// </summary>
        [UserScopedSetting()]
        public string StrLicenceKey
        {
            get
            {
                // The value is stored and returned exactly as given; this class makes no
                // StringEncryption call.
                return Convert.ToString(this["StrLicenceKey"]);
            }
            set
            {
                this["StrLicenceKey"] = value;
            }
        }
        /// <summary>
        /// The properties from here on have no doc comments but follow the same pattern: a string
        /// setting read through Convert.ToString under a key equal to the property name.
        /// </summary>
        [UserScopedSetting()]
        public string DBMS_Name
        {
            get
            {
                return Convert.ToString(this["DBMS_Name"]);
            }
            set
            {
                this["DBMS_Name"] = value;
            }
        }
        [UserScopedSetting()]
        public string SS_Server
        {
            get
            {
                return Convert.ToString(this["SS_Server"]);
            }
            set
            {
                this["SS_Server"] = value;
            }
        }
        [UserScopedSetting()]
        public string SS_UserID
        {
            get
            {
                return Convert.ToString(this["SS_UserID"]);
            }
            set
            {
                this["SS_UserID"] = value;
            }
        }
        [UserScopedSetting()]
        public string SS_Database
        {
            get
            {
                return Convert.ToString(this["SS_Database"]);
            }
            set
            {
                this["SS_Database"] = value;
            }
        }
        [UserScopedSetting()]
        public string OR_Tns
        {
            get
            {
                return Convert.ToString(this["OR_Tns"]);
            }
            set
            {
                this["OR_Tns"] = value;
            }
        }
        /// <summary>
        /// No password setting sits beside the user IDs in this class, while MaskConfig holds a
        /// password field next to each user ID field.
        /// </summary>
        [UserScopedSetting()]
        public string OR_UserID
        {
            get
            {
                return Convert.ToString(this["OR_UserID"]);
            }
            set
            {
                this["OR_UserID"] = value;
            }
        }
        [UserScopedSetting()]
        public string OD_Ds
        {
            get
            {
                return Convert.ToString(this["OD_Ds"]);
            }
            set
            {
                this["OD_Ds"] = value;
            }
        }
        [UserScopedSetting()]
        public string OD_UserID
        {
            get
            {
                return Convert.ToString(this["OD_UserID"]);
            }
            set
            {
                // This is the last setting; any setting added below must keep its indexer key
                // equal to its property name, as every getter and setter above does.
                this["OD_UserID"] = value;
            }
        }
    }
}
