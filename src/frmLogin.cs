/*
 * A login dialog that initializes both local databases when it loads. On a successful login it
 * records the account and writes the org name and cloud update date to xungeng.ini. It then reads
 * back the local update date and downloads the cloud database when the cloud copy is newer.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SharpConfig;

namespace xungeng
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            new csSQLite().Init();
            new csSQLite_Record().Init();
        }

        private void btn_login_Click(object sender, EventArgs e)
        {
            string account = txt_account.Text.Trim();
            if (account == "" || txt_password.Text == "")
            {
                MessageBox.Show("请输入账号和密码");
                return;
            }
            // When login fails the dialog stays open and shows no message of its own here.
            if (!netApi.UniID_login(account, txt_password.Text))
                return;
            csGlobal.account = account;

            // 登录后记下单位与云端配置日期，取回本地配置日期
            Configuration cfg = File.Exists("xungeng.ini") ? Configuration.LoadFromFile("xungeng.ini", Encoding.GetEncoding("utf-8")) : new Configuration();
            Section sectionTree = cfg["General"];
            sectionTree["group_name"].SetValue(csGlobal_4G.org_name);
            sectionTree["update_date"].SetValue(csGlobal_4G.last_update_date);
            long local_date;
            // A missing or non-numeric value leaves local_date at 0, so any positive cloud date
            // then triggers a download.
            long.TryParse(sectionTree["update_date_local"].StringValue, out local_date);
            csGlobal_4G.local_last_update_date = local_date;
            cfg.SaveToFile("xungeng.ini", Encoding.GetEncoding("utf-8"));

            // 云端配置较新时先取回
            if (csGlobal_4G.last_update_date > csGlobal_4G.local_last_update_date)
                netApi.remote_xgb_db_download();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
