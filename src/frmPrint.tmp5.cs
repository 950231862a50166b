using System.Data;
using System.Windows.Forms;

namespace xungeng
{
    // Temporary, for the build of 数据报表 and 统计汇总 only: the real frmPrint comes with 巡点设置.
    public class frmPrint : Form
    {
        public string formName;
        public DataTable dt;
    }
}
