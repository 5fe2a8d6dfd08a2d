/*
 * Shows masking progress as a bar plus an optional text readout chosen by DispInfoType, while the
 * caller polls IsStop to learn that the stop button was pressed. Setting TableName updates the
 * heading and resets the bar to zero through SetProgress.
 */
using System;
using System.Windows.Forms;
using DBMask.common;

namespace DBMask
{
    public partial class FrmProgress : Form
    {
        /// <summary>
        /// 進捗表示形式
        /// </summary>
        public EnumDispInfoType DispInfoType = EnumDispInfoType.None;

        /// <summary>
        /// 中止ボタンが押されたかどうか
        /// </summary>
        public bool IsStop
        {
            get { return _IsStop; }
        }
        /// <summary>
        /// Only BtnStop_Click sets this, and nothing in the class resets it to false.
        /// </summary>
        private bool _IsStop = false;

        /// <summary>
        /// マスキング中のテーブル名
        /// </summary>
        public string TableName
        {
            set
            {
                this.LblTable.Text = "テーブル：" + value;
                this.SetProgress(0, 0);
            }
        }

        public FrmProgress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 進捗を表示します。
        /// </summary>
        public void SetProgress(int argCount, int argTotal)
        {
            // Maximum is floored at 1 so a total of 0 still gives a valid bar; Value is capped at
            // Maximum, so count 5 of total 3 shows a full bar.
            this.PrgMask.Maximum = Math.Max(argTotal, 1);
            this.PrgMask.Value = Math.Min(argCount, this.PrgMask.Maximum);
            switch (this.DispInfoType)
            {
                case EnumDispInfoType.Percent:
                    // Integer division truncates, so 7 of 9 shows 77%; a total of 0 shows 0%
                    // instead of dividing by zero.
                    this.LblInfo.Text = string.Format("{0}%", argTotal > 0 ? argCount * 100 / argTotal : 0);
                    break;
                case EnumDispInfoType.Total:
                    this.LblInfo.Text = string.Format("{0} / {1}", argCount, argTotal);
                    break;
                default:
                    this.LblInfo.Text = "";
                    break;
            }
        }

        private void BtnStop_Click(object sender, EventArgs e)
        {
            _IsStop = true;
            // Disabling the button blocks further clicks once a stop has been requested.
            this.BtnStop.Enabled = false;
        }
    }
}
