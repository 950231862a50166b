/*
 * Main window that shows the signed-in account and organisation, and opens each tool from its menu
 * as a modal dialog.
 */
using System;
using System.Windows.Forms;

namespace xungeng
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            // The label is built once in the constructor, so later changes to these values do not
            // show until the form is created again.
            this.lbl_account.Text = "账号：" + csGlobal.account + "    单位：" + csGlobal_4G.org_name;
        }

        private void 读取数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog does not dispose a modal form, so the using block frees it when it
            // closes. Passing this as owner keeps it above the main window.
            using (frm读取数据 f = new frm读取数据())
                f.ShowDialog(this);
        }

        private void 巡点设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frm巡点设置 f = new frm巡点设置())
                f.ShowDialog(this);
        }

        private void 数据报表ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frm数据报表 f = new frm数据报表())
                f.ShowDialog(this);
        }

        private void 统计汇总ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frm统计汇总 f = new frm统计汇总())
                f.ShowDialog(this);
        }
    }
}
