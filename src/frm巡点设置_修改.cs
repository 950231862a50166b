/*
 * Edits one card: the caller sets the public fields and shows the dialog, then reads type, name
 * and comment back after OK. Cancel leaves them as they were.
 */
using System;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 修改一张卡：卡号只显示不可改；确定时交回类型、名称、备注，取消时不动
    /// </summary>
    public partial class frm巡点设置_修改 : Form
    {
        public string cardId = "";
        public string type = "";
        public string name = "";
        public string comment = "";

        public frm巡点设置_修改()
        {
            InitializeComponent();
        }

        private void frm巡点设置_修改_Load(object sender, EventArgs e)
        {
            txt_cardId.Text = cardId;
            // IndexOf returns −1 when type matches no item, which leaves the list unselected.
            // Pressing OK then returns an empty type.
            cmb_type.SelectedIndex = cmb_type.Items.IndexOf(type);
            txt_name.Text = name;
            txt_comment.Text = comment;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // With a DropDownList, Text is the selected item's text.
            type = cmb_type.Text;
            name = txt_name.Text;
            comment = txt_comment.Text;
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
