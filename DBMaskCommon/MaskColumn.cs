/*
 * Holds one column chosen for masking: its name, declared database type, length, record count,
 * list position and the rule settings attached to it. ColTypeKind is recomputed from the type text
 * on every read. It sorts the type into the character, number or date kind constants of
 * MaskCommon, or returns an empty string when none applies. Numbers start at -1 and strings at
 * empty text, so -1 marks a value not yet set.
 */
using System;

namespace DBMaskCommon
{
    /// <summary>
    /// マスキング対象のカラム情報
    /// </summary>
    public class MaskColumn
    {
        /// <summary>
        /// Empty strings rather than null keep ColTypeKind from throwing, because it calls ToUpper
        /// on _ColType; assigning null to ColType later makes that getter throw
        /// NullReferenceException.
        /// </summary>
        public MaskColumn()
        {
            _ColName = "";
            _ColType = "";
            _ColTypeKind = "";
            _ColLength = -1;
            _RecCount = -1;
            _RecIndex = -1;
            _DefaultRule = true;
            _FusejiMode = -1;
            _StrFuseji1 = "";
            _StrFuseji2 = "";
            _RuleTitle = "";
        }

        private string _ColName;
        /// <summary>
        /// カラム名
        /// </summary>
        public string ColName
        {
            get { return _ColName; }
            set { _ColName = value; }
        }

        private string _ColType;
        /// <summary>
        /// データ型
        /// </summary>
        public string ColType
        {
            get { return _ColType; }
            set { _ColType = value; }
        }

        private string _ColTypeKind;
        /// <summary>
        /// データ型の種類(CHAR NUMBER DATE)
        /// </summary>
        public string ColTypeKind
        {
            get
            {
                // The backing field is cleared and recalculated on each read, so a change to
                // ColType shows up on the next read.
                _ColTypeKind = "";
                // Matching is by substring on the upper-cased type, and the first test that hits
                // wins. VARCHAR2(20) or NVARCHAR becomes the character kind, and BIGINT or
                // NUMBER(10,2) becomes the number kind. Because the character test comes first,
                // type text containing both CHAR and DATE is treated as character.
                if (_ColType.ToUpper().IndexOf("CHAR") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_CHAR;
                }
                else if (_ColType.ToUpper().IndexOf("INT") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("NUMERIC") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("NUMBER") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("DECIMAL") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("FLOAT") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("REAL") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("DOUBLE") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("MONEY") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }
                else if (_ColType.ToUpper().IndexOf("SMALLMONEY") >= 0)
                {
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_NUMBER;
                }else if (_ColType.ToUpper().IndexOf("DATE") >= 0)
                {
                    // Date is tested last, so DATE, DATETIME and DATETIME2 land here only after no
                    // earlier word matched. Types such as TEXT, BIT or TIMESTAMP match nothing and
                    // leave the kind empty.
                    _ColTypeKind = MaskCommon.RULE_DATATYPE_KIND_DATE;
                }
                return _ColTypeKind;
            }
        }

        private int _ColLength;
        /// <summary>
        /// データレングス
        /// </summary>
        public int ColLength
        {
            get { return _ColLength; }
            set { _ColLength = value; }
        }

        private int _RecCount;
        /// <summary>
        /// データの件数
        /// </summary>
        public int RecCount
        {
            get { return _RecCount; }
            set { _RecCount = value; }
        }

        /// <summary>
        /// Starts at -1, which is outside the 0-based row range, until the column is given a
        /// position.
        /// </summary>
        private int _RecIndex;
        /// <summary>
        /// リストの何行目かを表す(ヘッダー含まずが0スタート)
        /// </summary>
        public int RecIndex
        {
            get { return _RecIndex; }
            set { _RecIndex = value; }
        }

        /// <summary>
        /// Starts true from the constructor, while the rule fields below start unset at -1 or empty
        /// text.
        /// </summary>
        private bool _DefaultRule;
        public bool DefaultRule
        {
            get { return _DefaultRule; }
            set { _DefaultRule = value; }
        }

        /// <summary>
        /// The constructor's -1 means no number pattern has been chosen for this column yet.
        /// </summary>
        private int _FusejiMode;
        /// <summary>
        /// フィールド規約の数値データタイプの数値パターン
        /// </summary>
        public int FusejiMode
        {
            get { return _FusejiMode; }
            set { _FusejiMode = value; }
        }

        private string _StrFuseji1;
        /// <summary>
        /// フィールド規約の数値データタイプの一つ目の引数
        /// </summary>
        public string StrFuseji1
        {
            get { return _StrFuseji1; }
            set { _StrFuseji1 = value; }
        }

        private string _StrFuseji2;
        /// <summary>
        /// フィールド規約の数値データタイプの二つ目の引数
        /// </summary>
        public string StrFuseji2
        {
            get { return _StrFuseji2; }
            set { _StrFuseji2 = value; }
        }

        private string _RuleTitle;
        /// <summary>
        /// ルール名称
        /// </summary>
        public string RuleTitle
        {
            get { return _RuleTitle; }
            set { _RuleTitle = value; }
        }

    }
}
