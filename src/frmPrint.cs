using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 打印预览：以 formName 为标题列出 dt，打印按钮按页打印
    /// </summary>
    public partial class frmPrint : Form
    {
        public string formName = "";
        public DataTable dt = new DataTable();
        private int printRow = 0;

        public frmPrint()
        {
            InitializeComponent();
        }

        private void frmPrint_Load(object sender, EventArgs e)
        {
            this.Text = formName;
            this.lbl_title.Text = formName;
            this.dataGridView1.DataSource = dt;
        }

        private void btn_print_Click(object sender, EventArgs e)
        {
            printRow = 0;
            printDocument1.DocumentName = formName;
            printDocument1.Print();
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Font font = this.Font;
            float x = e.MarginBounds.Left, y = e.MarginBounds.Top;
            float h = font.GetHeight(e.Graphics) + 4;
            float w = e.MarginBounds.Width / Math.Max(1, dt.Columns.Count);
            if (printRow == 0)
            {
                e.Graphics.DrawString(formName, new Font(font.FontFamily, font.Size * 1.5f), Brushes.Black, x, y);
                y += h * 2;
            }
            for (int c = 0; c < dt.Columns.Count; c++)
                e.Graphics.DrawString(dt.Columns[c].ColumnName, font, Brushes.Black, x + c * w, y);
            y += h;
            while (printRow < dt.Rows.Count && y + h <= e.MarginBounds.Bottom)
            {
                for (int c = 0; c < dt.Columns.Count; c++)
                    e.Graphics.DrawString(dt.Rows[printRow][c].ToString(), font, Brushes.Black, x + c * w, y);
                y += h;
                printRow++;
            }
            e.HasMorePages = printRow < dt.Rows.Count;
        }

        private void InitializeComponent()
        {
            this.lbl_title = new System.Windows.Forms.Label();
            this.btn_print = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_title
            // 
            this.lbl_title.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_title.Font = new System.Drawing.Font("宋体", 16F);
            this.lbl_title.Name = "lbl_title";
            this.lbl_title.Size = new System.Drawing.Size(800, 40);
            this.lbl_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btn_print
            // 
            this.btn_print.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btn_print.Name = "btn_print";
            this.btn_print.Size = new System.Drawing.Size(800, 35);
            this.btn_print.Text = "打印";
            this.btn_print.Click += new System.EventHandler(this.btn_print_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // frmPrint
            // 
            this.ClientSize = new System.Drawing.Size(800, 500);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.btn_print);
            this.Controls.Add(this.lbl_title);
            this.Font = new System.Drawing.Font("宋体", 12F);
            this.Name = "frmPrint";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmPrint_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lbl_title;
        private System.Windows.Forms.Button btn_print;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Drawing.Printing.PrintDocument printDocument1;
    }
}
