/*
 * Groups what one table needs for masking: its MaskTable, the columns to mask, the primary key
 * columns as DataColumn objects, and whether the primary key is used.
 */
using System.Collections.Generic;
using System.Data;

namespace DBMaskCommon
{
    /// <summary>
    /// 一つのテーブルにおける情報のクラス
    /// </summary>
    public class MaskTableInfo
    {
        /// <summary>
        /// Unlike MaskTable, this constructor creates nothing: MaskTable and both lists stay null
        /// and IsUsePK stays false until a caller sets them.
        /// </summary>
        public MaskTableInfo()
        {
        }


        private MaskTable _MaskTable;
        /// <summary>
        /// マスキングの対象になるテーブル
        /// </summary>
        public MaskTable MaskTable
        {
            get { return _MaskTable; }
            set { _MaskTable = value; }
        }

        private List<MaskColumn> _MaskColumnList;
        /// <summary>
        /// マスキングの対象になるカラムのリスト
        /// </summary>
        public List<MaskColumn> MaskColumnList
        {
            get { return _MaskColumnList; }
            set { _MaskColumnList = value; }
        }

        private List<DataColumn> _PkColumnList;
        /// <summary>
        /// テーブルの主キー情報
        /// </summary>
        public List<DataColumn> PkColumnList
        {
            get { return _PkColumnList; }
            set { _PkColumnList = value; }
        }

        private bool _IsUsePK;
        /// <summary>
        /// 主キーを使用した作りにするかとうか
        /// </summary>
        public bool IsUsePK
        {
            get { return _IsUsePK; }
            set { _IsUsePK = value; }
        }
    }
}
