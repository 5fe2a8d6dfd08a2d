/*
 * Pairs a table name with the list of columns chosen for masking; the constructor creates an empty
 * list, so Columns is null only if a caller assigns null.
 */
using System.Collections.Generic;

namespace DBMaskCommon
{
    /// <summary>
    /// マスキング対象のテーブル情報
    /// </summary>
    public class MaskTable
    {
        public MaskTable()
        {
            _TabName = "";
            _Columns = new List<MaskColumn>();
        }

        private string _TabName;
        /// <summary>
        /// テーブル名
        /// </summary>
        public string TabName
        {
            get { return _TabName; }
            set { _TabName = value; }
        }

        private List<MaskColumn> _Columns;
        /// <summary>
        /// マスキング対象のカラム情報リスト
        /// </summary>
        public List<MaskColumn> Columns
        {
            get { return _Columns; }
            set { _Columns = value; }
        }
    }
}
