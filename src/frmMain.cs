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

        private void 读取数据ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frm读取数据().ShowDialog(this);
        }
    }
}
