/*
 * A dialog for picking one row from the DEVICE table. Loading the form clears the shared
 * current-device fields and binds the grid. OK copies the current row's id and name into those
 * fields, while Cancel leaves them empty. Callers read csGlobal after ShowDialog returns.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 从 DEVICE 表选一根巡更棒：选中的棒号、棒名记入 csGlobal.dev_number_current / dev_name_current，
    /// 未选或无棒时棒号为空
    /// </summary>
    public partial class frmChooseDevice : Form
    {
        private csSQLite sql = new csSQLite();

        public frmChooseDevice()
        {
            InitializeComponent();
        }

        private void frmChooseDevice_Load(object sender, EventArgs e)
        {
            // Cleared on every load, so a cancel or an empty grid leaves no stale choice from an
            // earlier opening.
            csGlobal.dev_number_current = "";
            csGlobal.dev_name_current = "";
            dataGridView1.DataSource = sql.get_table("SELECT DEV_ID,DEV_NAME FROM DEVICE");
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // The dialog still ends with OK when no row is current, so callers must check for an
            // empty id.
            if (dataGridView1.CurrentRow != null)
            {
                csGlobal.dev_number_current = Convert.ToString(dataGridView1.CurrentRow.Cells["DEV_ID"].Value);
                csGlobal.dev_name_current = Convert.ToString(dataGridView1.CurrentRow.Cells["DEV_NAME"].Value);
            }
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
