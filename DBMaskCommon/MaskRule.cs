/*
 * Carries the settings of one masking rule: a title and data kind, a pattern with two arguments
 * and a string for the field rule, and separate mode, range, fixed value and null flags for
 * numbers and dates. Copy builds a new instance and assigns every backing field to it. Every field
 * is a string, number, DateTime or bool, so this field-by-field assignment yields a copy that can
 * change without touching the source.
 */
using System;

namespace DBMaskCommon
{
    /// <summary>
    /// ルールで設定された項目
    /// </summary>
    public class MaskRule
    {
        /// <summary>
        /// Sets nothing, so a new rule has null strings, zero numbers, false flags and
        /// DateTime.MinValue dates; unlike MaskColumn, it has no -1 marker for unset values.
        /// </summary>
        public MaskRule()
        {
        }

        /// <summary>
        /// コピー
        /// </summary>
        /// <returns></returns>
        public MaskRule Copy()
        {
            // Any field added to this class must also be assigned here, or copies drop it and keep
            // the default value.
            MaskRule objRuleNew = new MaskRule();
            objRuleNew.RuleTitle = _RuleTitle;
            objRuleNew.DataType = _DataType;
            objRuleNew.FusejiMode = _FusejiMode;
            objRuleNew.StrFuseji1 = _StrFuseji1;
            objRuleNew.StrFuseji2 = _StrFuseji2;
            objRuleNew.StrFuseStr = _StrFuseStr;
            // Each of the three null flags is copied on its own: blnIncludeNull for the field
            // rule, blnNumIncludeNull for numbers and blnDateIncludeNull for dates.
            objRuleNew.blnIncludeNull = _blnIncludeNull;
            objRuleNew.NumberMode = _NumberMode;
            objRuleNew.NumRandumFrom = _NumRandumFrom;
            objRuleNew.NumRandumTo = _NumRandumTo;
            objRuleNew.NumFixValue = _NumFixValue;
            objRuleNew.blnNumIncludeNull = _blnNumIncludeNull;
            objRuleNew.NumMultiValue = _NumMultiValue;
            objRuleNew.DateMode = _DateMode;
            objRuleNew.DateRandumFrom = _DateRandumFrom;
            objRuleNew.DateRandumTo = _DateRandumTo;
            objRuleNew.DateFixDate = _DateFixDate;
            objRuleNew.blnDateIncludeNull = _blnDateIncludeNull;

            // Strings are shared between the source and the copy, which is harmless because
            // strings are immutable; decimals and DateTime values are copied by value.
            return objRuleNew;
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

        private string _DataType;
        /// <summary>
        /// データ区分(CHAR NUMBER)
        /// </summary>
        public string DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }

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

        private string _StrFuseStr;
        /// <summary>
        /// フィールド規約のキャラクタータイプの文字列
        /// </summary>
        public string StrFuseStr
        {
            get { return _StrFuseStr; }
            set { _StrFuseStr = value; }
        }

        private bool _blnIncludeNull;
        /// <summary>
        /// フィールド規約でNULLであればそのままとするフラグ
        /// </summary>
        public bool blnIncludeNull
        {
            get { return _blnIncludeNull; }
            set { _blnIncludeNull = value; }
        }

        /// <summary>
        /// Without a setter call the mode is 0, so a freshly created rule falls into the first
        /// listed mode.
        /// </summary>
        private int _NumberMode;
        /// <summary>
        /// 数値ルールのモード(0:DB属性の範囲全域 1:指定範囲 2:固定値 3:バリュー乗)
        /// </summary>
        public int NumberMode
        {
            get { return _NumberMode; }
            set { _NumberMode = value; }
        }

        /// <summary>
        /// Nothing here keeps NumRandumFrom at or below NumRandumTo, and both start at 0.
        /// </summary>
        private decimal _NumRandumFrom;
        /// <summary>
        /// 数値ルールの指定範囲FROM
        /// </summary>
        public decimal NumRandumFrom
        {
            get { return _NumRandumFrom; }
            set { _NumRandumFrom = value; }
        }

        private decimal _NumRandumTo;
        /// <summary>
        /// 数値ルールの指定範囲TO
        /// </summary>
        public decimal NumRandumTo
        {
            get { return _NumRandumTo; }
            set { _NumRandumTo = value; }
        }

        private decimal _NumFixValue;
        /// <summary>
        /// 数値ルールの固定値
        /// </summary>
        public decimal NumFixValue
        {
            get { return _NumFixValue; }
            set { _NumFixValue = value; }
        }

        private bool _blnNumIncludeNull;
        /// <summary>
        /// 数値ルールのNULL保存フラグ
        /// </summary>
        public bool blnNumIncludeNull
        {
            get { return _blnNumIncludeNull; }
            set { _blnNumIncludeNull = value; }
        }

        private decimal _NumMultiValue;
        /// <summary>
        /// 乗数変動の乗数
        /// </summary>
        public decimal NumMultiValue
        {
            get { return _NumMultiValue; }
            set { _NumMultiValue = value; }
        }

        /// <summary>
        /// Like NumberMode, this defaults to 0 on a new rule; only modes 0 to 2 exist for dates,
        /// with no multiplier mode.
        /// </summary>
        private int _DateMode;
        /// <summary>
        /// 日時ルールのモード(0:DB属性の範囲全域 1:指定範囲 2:固定値 )
        /// </summary>
        public int DateMode
        {
            get { return _DateMode; }
            set { _DateMode = value; }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, as do DateRandumTo and DateFixDate, and nothing here orders
        /// From before To.
        /// </summary>
        private DateTime _DateRandumFrom;
        /// <summary>
        /// 日時ルールの指定範囲ＦＲＯＭ
        /// </summary>
        public DateTime DateRandumFrom
        {
            get { return _DateRandumFrom; }
            set { _DateRandumFrom = value; }
        }

        private DateTime _DateRandumTo;
        /// <summary>
        /// 日時ルールの指定範囲ＴＯ
        /// </summary>
        public DateTime DateRandumTo
        {
            get { return _DateRandumTo; }
            set { _DateRandumTo = value; }
        }

        private DateTime _DateFixDate;
        /// <summary>
        /// 日時ルールの固定値
        /// </summary>
        public DateTime DateFixDate
        {
            get { return _DateFixDate; }
            set { _DateFixDate = value; }
        }

        private bool _blnDateIncludeNull;
        /// <summary>
        /// 日時ルールのNULL保存フラグ
        /// </summary>
        public bool blnDateIncludeNull
        {
            get { return _blnDateIncludeNull; }
            set { _blnDateIncludeNull = value; }
        }
    }
}
