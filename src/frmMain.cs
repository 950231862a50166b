using System;
using System.Windows.Forms;

namespace xungeng
{
    public partial class frmMain : Form
    {
        public frmMain()
        {
            InitializeComponent();
            this.lbl_account.Text = "账号：" + csGlobal.account + "    单位：" + csGlobal_4G.org_name;
        }

        private void 巡点设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frm巡点设置 f = new frm巡点设置())
                f.ShowDialog(this);
        }
    }
}
