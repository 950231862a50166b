/*
 * Draws the table dt under the title formName as a grid split over pages, and one PrintPage
 * handler serves both the preview and the printer. Load calls that handler on bitmaps to build
 * preview pages in a scrolling panel, and the print button runs it again through PrintDocument.
 * printRow carries the next row from page to page, so each pass must reset it to 0 first. Callers
 * set formName and dt before the form loads.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 打印：打印预览（标题 formName 下是表 dt，一页放不下时分页），打印按钮把它送到打印机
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

        /// <summary>
        /// 预览：用打印时的同一画法把每页画成 A4 大小（百分之一英寸为一像素）的图
        /// </summary>
        private void frmPrint_Load(object sender, EventArgs e)
        {
            this.Text = formName;
            printDocument1.DocumentName = formName;
            Rectangle page = new Rectangle(0, 0, 827, 1169);
            // The margins are 60 on each side: 827 − 120 = 707 wide and 1169 − 120 = 1049 high.
            Rectangle margin = new Rectangle(60, 60, 707, 1049);
            // Clearing printRow makes the first preview page start at row 0.
            printRow = 0;
            bool more = true;
            int top = 10;
            // The loop stops once the handler reports no more pages. An empty table still gives
            // one page with the title and header.
            while (more)
            {
                Bitmap bmp = new Bitmap(page.Width, page.Height);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    // The handler reads only Graphics and MarginBounds, so no page settings are
                    // passed.
                    PrintPageEventArgs args = new PrintPageEventArgs(g, margin, page, null);
                    printDocument1_PrintPage(this, args);
                    more = args.HasMorePages;
                }
                PictureBox pb = new PictureBox { Image = bmp, SizeMode = PictureBoxSizeMode.AutoSize, BorderStyle = BorderStyle.FixedSingle, Location = new Point(10, top) };
                panel_pages.Controls.Add(pb);
                // Pages stack downward with a 10-pixel gap, so their tops are 10, 1189, 2368 and
                // so on.
                top += page.Height + 10;
            }
        }

        private void btn_print_Click(object sender, EventArgs e)
        {
            try
            {
                printDocument1.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            // The preview leaves printRow at Rows.Count. Without this reset, the first printed
            // page would have no rows and no pages would follow.
            printRow = 0;
        }

        /// <summary>
        /// 每页：标题，表头，再逐行画到页边距为止，余下的行留给下一页
        /// </summary>
        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle m = e.MarginBounds;
            using (Font titleFont = new Font(this.Font.FontFamily, 16F, FontStyle.Bold))
            using (Font font = new Font(this.Font.FontFamily, 9F))
            using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
            {
                float y = m.Top;
                e.Graphics.DrawString(formName, titleFont, Brushes.Black, new RectangleF(m.Left, y, m.Width, titleFont.GetHeight(e.Graphics) + 4), center);
                y += titleFont.GetHeight(e.Graphics) + 14;

                // The columns share the width equally, for example 707 / 7 ≈ 101 each. Max(1, …)
                // avoids dividing by zero when there are no columns.
                float w = m.Width / (float)Math.Max(1, dt.Columns.Count);
                float h = font.GetHeight(e.Graphics) + 8;
                for (int c = 0; c < dt.Columns.Count; c++)
                    DrawCell(e.Graphics, dt.Columns[c].ColumnName, font, center, m.Left + c * w, y, w, h);
                y += h;

                // A row is drawn only if it fits whole above the bottom margin. Otherwise it waits
                // for the next page.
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
