/*
 * A pie-chart dialog: the caller sets the five public counters before showing it, and Load turns
 * them into one point per status, always in the same fixed order.
 */
using System;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 图表统计：把五种状态的条数画成饼图。
    /// </summary>
    public partial class frm数据报表_图表 : Form
    {
        public int zaodao = 0;
        public int zhunshi = 0;
        public int wandao = 0;
        public int weidao = 0;
        public int shunxucuo = 0;

        public frm数据报表_图表()
        {
            InitializeComponent();
        }

        private void frm数据报表_图表_Load(object sender, EventArgs e)
        {
            // Clearing first keeps a second load from adding five more points to the old ones.
            chart1.Series[0].Points.Clear();
            chart1.Series[0].Points.AddXY("早到", zaodao);
            chart1.Series[0].Points.AddXY("准时", zhunshi);
            chart1.Series[0].Points.AddXY("晚到", wandao);
            chart1.Series[0].Points.AddXY("未到", weidao);
            chart1.Series[0].Points.AddXY("顺序错", shunxucuo);
        }
    }
}
