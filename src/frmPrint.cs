using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 打印：在标题 formName 下列出 dt，打印按钮打开打印预览（可从中打印）
    /// </summary>
    public partial class frmPrint : Form
    {
        public string formName = "";
        public DataTable dt = new DataTable();

        private int printRow = 0;   // 下一页从这一行起

        public frmPrint()
        {
            InitializeComponent();
        }

        private void frmPrint_Load(object sender, EventArgs e)
        {
            lbl_title.Text = formName;
            dataGridView1.DataSource = dt;
        }

        private void btn_print_Click(object sender, EventArgs e)
        {
            printDocument1.DocumentName = formName;
            printPreviewDialog1.ShowDialog(this);
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            printRow = 0;
        }

        /// <summary>
        /// 每页：标题，表头，再逐行画到页边距为止，余下的行留给下一页
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle m = e.MarginBounds;
            using (Font titleFont = new Font(this.Font.FontFamily, 16F, FontStyle.Bold))
            using (Font font = new Font(this.Font.FontFamily, 10F))
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                float y = m.Top;
                e.Graphics.DrawString(formName, titleFont, Brushes.Black, new RectangleF(m.Left, y, m.Width, titleFont.GetHeight(e.Graphics)), center);
                y += titleFont.GetHeight(e.Graphics) + 10;

                int cols = Math.Max(1, dt.Columns.Count);
                float w = m.Width / (float)cols;
                float h = font.GetHeight(e.Graphics) + 8;
                for (int c = 0; c < dt.Columns.Count; c++)
                    DrawCell(e.Graphics, dt.Columns[c].ColumnName, font, center, m.Left + c * w, y, w, h);
                y += h;

                while (printRow < dt.Rows.Count && y + h <= m.Bottom)
                {
                    for (int c = 0; c < dt.Columns.Count; c++)
                        DrawCell(e.Graphics, Convert.ToString(dt.Rows[printRow][c]), font, center, m.Left + c * w, y, w, h);
                    y += h;
                    printRow++;
                }
                e.HasMorePages = printRow < dt.Rows.Count;
            }
        }

        private static void DrawCell(Graphics g, string text, Font font, StringFormat format, float x, float y, float w, float h)
        {
            g.DrawRectangle(Pens.Black, x, y, w, h);
            g.DrawString(text, font, Brushes.Black, new RectangleF(x, y, w, h), format);
        }
    }
}
