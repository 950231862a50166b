/*
 * Shows a modal prompt with two wrapped text blocks, the first in the form's font and the second
 * in a size and colour chosen by the caller, above an OK button. Show builds the box, shows it
 * modally and disposes it, returning the result. Enter also closes it with OK, because the button
 * is the form's AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 提示框：第一段文字用常规字体，第二段用指定字号和颜色
    /// </summary>
    public class CustomMessageBox : Form
    {
        private Label lbl_text1;
        private Label lbl_text2;
        private Button btn_ok;

        public CustomMessageBox(string text1, string text2, float size, Color color)
        {
            InitializeComponent();
            this.lbl_text1.Text = text1;
            this.lbl_text2.Text = text2;
            this.lbl_text2.Font = new Font(this.Font.FontFamily, size);
            this.lbl_text2.ForeColor = color;
        }

        public static DialogResult Show(string text1, string text2, float size, Color color)
        {
            using (CustomMessageBox box = new CustomMessageBox(text1, text2, size, color))
            {
                return box.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            this.lbl_text1 = new System.Windows.Forms.Label();
            this.lbl_text2 = new System.Windows.Forms.Label();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_text1
            // 
            this.lbl_text1.AutoSize = true;
            this.lbl_text1.Location = new System.Drawing.Point(20, 20);
            this.lbl_text1.MaximumSize = new System.Drawing.Size(400, 0);
            this.lbl_text1.Name = "lbl_text1";
            // 
            // lbl_text2
            // 
            this.lbl_text2.AutoSize = true;
            this.lbl_text2.Location = new System.Drawing.Point(20, 90);
            this.lbl_text2.MaximumSize = new System.Drawing.Size(400, 0);
            this.lbl_text2.Name = "lbl_text2";
            // 
            // btn_ok
            // 
            this.btn_ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_ok.Location = new System.Drawing.Point(170, 170);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(100, 30);
            this.btn_ok.Text = "确定";
            // 
            // CustomMessageBox
            // 
            this.AcceptButton = this.btn_ok;
            this.ClientSize = new System.Drawing.Size(440, 215);
            this.Controls.Add(this.lbl_text1);
            this.Controls.Add(this.lbl_text2);
            this.Controls.Add(this.btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomMessageBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "提示";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
