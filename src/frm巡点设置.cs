/*
 * Keeps the CARD table and the grid in step: sqlRefresh loads every row when the form opens, and
 * later changes run their SQL and patch the affected grid row by hand instead of reloading, except
 * button1_Click, which reloads. Card ids come in over csGlobal.port in readCardThread, or from
 * cloud history through onenet_read_property2 and dealCloudData2 in readCloudCardOnedayThread.
 * Both importers run on a worker thread, insert unknown ids as location cards and reach the
 * controls only through Invoke. writeDataThread sends the lists built by DataTableToJson_card over
 * the port, using testCMD and cmd_data_send, while setCloudDataThread sends a cloud command
 * instead. Each button picks the port or the cloud by whether csGlobal.port is open after Open,
 * and csGlobal.g_isCodec10 decides whether ids are converted on import and on push.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Diagnostics;
using iTextSharp.text.pdf;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;


namespace xungeng
{
    /// <summary>
    /// Card setup form for the guard-patrol system. It lists the checkpoint and staff cards stored
    /// in CARD, lets them be added, edited, deleted and exported, imports card ids from a wand over
    /// USB or from cloud records, and pushes the person and location lists to the wand.
    /// </summary>
    public class frm巡点设置 : Form
    {
        /// <summary>
        /// Holds the worker that btn_addFromDev_Click starts, running either readCardThread or
        /// readCloudCardOnedayThread. Each click that gets that far replaces the reference with a
        /// new thread.
        /// </summary>
        public Thread cardReadingThread;
        /// <summary>
        /// Holds the port push worker that button2_Click starts for writeDataThread after the user
        /// confirms the port route.
        /// </summary>
        public Thread setWritingThread;
        public Thread dataSettingThread;

        /// <summary>
        /// The one database helper for this form. It is used on the UI thread by the handlers and
        /// on worker threads by readCardThread and dealCloudData2.
        /// </summary>
        private csSQLite sql = new csSQLite();


        #region 读取参数


        /// <summary>
        /// 4500 polling passes of up to 200 ms each while waiting for records.
        /// </summary>
        public int readdata_timeout = 45 * 100;
        /// <summary>
        /// Public, so it can be changed before a read starts. readCardThread reads it once, right
        /// after the announced length word is parsed.
        /// </summary>
        public int MAX_RECORD_COUNT = 100132;
        #endregion

        #region 窗口标准
        /// <summary>
        /// Holds designer components such as imageList1, so that Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components;       
        private DataGridView dataGridView1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton7;
        private Panel panel1;
        private ToolStripButton toolStripButton10;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button btn_modify;
        private ComboBox cmb_type_m;
        private TextBox txt_name_m;
        private RichTextBox txt_comment_m;
        private Label label9;
        private Label label10;
        private Label label11;
        private TextBox txt_cardId_m;
        private Label label12;
        private SaveFileDialog saveFileDialog1;
        private SaveFileDialog saveFileDialog2;
        private ImageList imageList1;
        private Button btn_addFromDev;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private Label lbl_readCount;
        private CheckBox chk_onlyNew;
        private Label label7;
        private Label label6;
        private Label lbl_newCount;
        private Button button1;
        private DataGridViewTextBoxColumn index;
        private DataGridViewTextBoxColumn CARDID;
        private DataGridViewTextBoxColumn TYPE;
        private DataGridViewTextBoxColumn NAME;
        private DataGridViewTextBoxColumn COMMENT;
        private DataGridViewTextBoxColumn ROUTEID;
        private DataGridViewTextBoxColumn ROUTEIDX;
        private Button button2;

        private TabPage tabPage3;
        private Button btn_add;
        private ComboBox cmb_type;
        private TextBox txt_name;
        private RichTextBox txt_comment;
        private Label label3;
        private Label label4;
        private Label label2;
        private TextBox txt_cardId;
        private Label label1;
        private Label label5;
        private Label label_readme;
        #endregion



        /// <summary>
        /// Builds the controls only. The grid stays empty until frmCardManage_Load calls
        /// sqlRefresh.
        /// </summary>
        public frm巡点设置()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles single quotes for use inside a quoted SQL literal. For example, it's becomes
        /// it''s. Null passes through as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reloads the grid from CARD. The index column is the position from 1, not the database
        /// ID.
        /// </summary>
        private void sqlRefresh()
        {
            // Clearing first makes the grid row index match the DataTable row index, which the
            // loop below uses to address cells.
            dataGridView1.Rows.Clear();

            // 获取表中所有内容
            string sqlQuery = "SELECT * FROM CARD";
            // SELECT * returns the rows in whatever order the database gives, and only the six
            // named columns below are copied into the grid.
            DataTable dt = sql.get_table(sqlQuery);

            // With an empty table the grid stays empty after the Clear above.
            if (dt.Rows.Count <= 0)
                return;

            // 遍历查询到的每一行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // 先让DataGridView增加一个新行
                dataGridView1.Rows.Add();

                DataRow row = dt.Rows[i];

                dataGridView1["index", i].Value = i + 1; // 序号由程序自动计算

                dataGridView1["CARDID", i].Value = row["CARDID"];// 卡号
                dataGridView1["TYPE", i].Value = row["TYPE"];    // 类型
                dataGridView1["NAME", i].Value = row["NAME"];    // 名称
                dataGridView1["COMMENT", i].Value = row["COMMENT"];  // 备注
                dataGridView1["ROUTEID", i].Value = row["ROUTEID"];   // 对应的路线ID
                dataGridView1["ROUTEIDX", i].Value = row["ROUTEIDX"];   // 路线内顺序
            }
        }


        /// <summary>
        /// Runs for every Rows.Add made by sqlRefresh, btn_add_Click, button1_Click and both
        /// importers, because AllowUserToAddRows is false and rows come only from code.
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            //给当前新增加的行列表头赋值
            for (int i = 0; i < e.RowCount; i++)
            {
                // Row headers show a 1-based number.
                this.dataGridView1.Rows[e.RowIndex].HeaderCell.Value = (e.RowIndex + 1).ToString();
            }
        }

        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on a column header report row -1, and clicks on a row header report column
            // -1. Neither points at a card.
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex < 0)
                return;

            // Fills the modify tab from the clicked row. A type not found in the list leaves the
            // combo with no selection (-1).
            txt_cardId_m.Text = dataGridView1["CARDID", e.RowIndex].Value.ToString();
            txt_name_m.Text = dataGridView1["NAME", e.RowIndex].Value.ToString();

            // Items.IndexOf compares with Equals, so the stored TYPE must match a list entry
            // exactly, 地点卡 or 人员卡.
            cmb_type_m.SelectedIndex = cmb_type_m.Items.IndexOf(dataGridView1["TYPE", e.RowIndex].Value);

            if (dataGridView1["COMMENT", e.RowIndex].Value != null)
                txt_comment_m.Text = dataGridView1["COMMENT", e.RowIndex].Value.ToString();
        }

        /// <summary>
        /// Runs once, when the form is first shown. The manual-add combo gets its default before
        /// the grid loads.
        /// </summary>
        private void frmCardManage_Load(object sender, EventArgs e)
        {
            // New cards default to the first type, location card.
            cmb_type.SelectedIndex = 0;
            sqlRefresh();
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        /// <summary>
        /// Renumbers ROUTEIDX within one route as 0..n-1 in its current order, closing the gap left
        /// by a deletion. For example, remaining 0, 2, 3 become 0, 1, 2. Rows with an empty
        /// ROUTEIDX are not updated but still take up a position.
        /// </summary>
        private void Resort_ROUTEIDX_afterDEL(string mROUTEID)
        {

            // The cast makes ROUTEIDX sort as a number, so 10 comes after 2 rather than before it
            // as in a text sort.
            string sqlQuery = "SELECT ID,NAME,ROUTEIDX FROM CARD WHERE ROUTEID='" + SqlText(mROUTEID) + "' ORDER BY CAST(ROUTEIDX AS UNSIGNED)";

            DataTable dt = sql.get_table(sqlQuery);

            // No rows means the route has no cards left after the deletion, so there is nothing to
            // renumber.
            if (dt.Rows.Count <= 0)
                return;



            // 遍历查询到的每一行数据


            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row = dt.Rows[i];
                if (row["ROUTEIDX"].ToString() != "")
                {
                    // Convert.ToInt32 accepts the index whether the column holds it as text or as
                    // an integer.
                    Int32 LIDX = Convert.ToInt32(row["ROUTEIDX"]);

                    // Only rows whose index differs from their position are written, so a route
                    // that is already compact needs no updates.
                    if (LIDX != i)
                    {
                        LIDX = i;

                        // Rows are matched by the ID read in the SELECT above, not by card id.
                        sql.execute("UPDATE CARD SET ROUTEIDX='" + LIDX.ToString() + "' WHERE ID='" + SqlText(Convert.ToString(row["ID"])) + "'");

                    }


                }

            }

        }


        /// <summary>
        /// Removes every selected card from CARD and from the grid. Each card that belonged to a
        /// route triggers a renumbering of that route.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {

            // This only checks that the grid has rows. The rows actually deleted are the selected
            // ones.
            if (dataGridView1.Rows.Count < 1)
            {
                MessageBox.Show("未选中要删除的数据！");
                return;
            }
            // Declining the confirmation leaves both the table and the grid unchanged.
            if (DialogResult.No == MessageBox.Show("删除该卡的同时会自动在路线中移除该卡\n你确定要永久删除吗？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;
           
            foreach (DataGridViewRow row in dataGridView1.SelectedRows)
            {

                // ROUTEID is read before the row is removed from the grid, because the renumbering
                // below needs it.
                string ROUTEID = "";
                if (row.Cells["ROUTEID"].Value!=null)
                    ROUTEID=row.Cells["ROUTEID"].Value.ToString();
                // 根据卡号删除
                sql.execute("DELETE FROM CARD WHERE CARDID='" + SqlText(Convert.ToString(row.Cells["CARDID"].Value)) + "'");

                // 从DataGridView中移除
                dataGridView1.Rows.Remove(row);

                // Renumbering changes CARD only. The hidden ROUTEIDX cells of other grid rows keep
                // their old values until the grid is next reloaded.
                if(ROUTEID!=string.Empty)
                    Resort_ROUTEIDX_afterDEL(ROUTEID);

            }

        }

        private void txt_cardId_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Validates the manual-add fields, inserts one card and appends it to the grid without
        /// reloading.
        /// </summary>
        private void btn_add_Click(object sender, EventArgs e)
        {
            // A manually added card must be exactly 10 characters, all decimal digits, and not
            // already present in CARD.
            if(txt_cardId.Text.Length!=10)
            {
                MessageBox.Show("请正确填写10位卡号！");
                return;
            }

            // This runs after the length check, so a 10-character id containing anything other
            // than 0 to 9 is refused here.
            if (!csGlobal.IsNum(txt_cardId.Text))
            {
                MessageBox.Show("卡号只能输入0-9的十进制字符");
                return;
            }
            // Name and type are required. The comment may be empty and is stored as an empty
            // string.
            if (txt_cardId.Text == "" || txt_name.Text == "" || cmb_type.SelectedIndex == -1)
            {
                MessageBox.Show("请正确填写选择，不能为空");
                return;
            }

            // exitTableField is given the exact typed text, so it looks for that same id in the
            // CARDID column of CARD.
            if (sql.exitTableField("CARD", "CARDID", txt_cardId.Text))
            {
                MessageBox.Show("卡号已存在！");
                return;
            }

            // ROUTEID and ROUTEIDX are not in the column list, so a new card belongs to no route
            // until one is assigned elsewhere.
            string query = "INSERT INTO CARD (CARDID,TYPE,NAME, COMMENT) VALUES('";
            query += SqlText(txt_cardId.Text);
            query += "','";
            query += SqlText(cmb_type.Text);
            query += "','";
            query += SqlText(txt_name.Text);
            query += "','";
            query += SqlText(txt_comment.Text);
            query += "')";
            sql.execute(query);

            // The row is appended by hand instead of reloading, so the new card shows last
            // whatever order SELECT * would return.
            dataGridView1.Rows.Add();

            // The new row is last, so its index is the row count. ROUTEID and ROUTEIDX stay empty.
            int i = dataGridView1.Rows.Count - 1;// 新增行的索引
            dataGridView1["index", i].Value = i + 1; // 自动设置序号
            dataGridView1["CARDID", i].Value = txt_cardId.Text; // 卡号
            dataGridView1["TYPE", i].Value = cmb_type.Text; // 类型
            dataGridView1["NAME", i].Value = txt_name.Text; // 名称
            dataGridView1["COMMENT", i].Value = txt_comment.Text; // 备注

            MessageBox.Show("录入巡点信息成功！");

        }

        private void btn_readDevice_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Updates by the card id shown in the disabled field, and changes the grid row of that
        /// card (the row clicked when the field was filled), wherever the current row has moved
        /// since. With no row clicked yet there is no card to change.
        /// </summary>
        private void btn_modify_Click(object sender, EventArgs e)
        {
            // Name is checked before the row lookup, so an empty name is reported even when no row
            // was clicked.
            if (txt_name_m.Text == "")
            {
                MessageBox.Show("名称不能为空");
                return;
            }
            // Finds the grid row by card id text. With two rows holding the same id, the first one
            // is changed.
            DataGridViewRow row = dataGridView1.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells["CARDID"].Value) == txt_cardId_m.Text);
            if (txt_cardId_m.Text == "" || row == null)
            {
                MessageBox.Show("未选中要修改的数据！");
                return;
            }

            // CARDID is only in the WHERE clause, so this tab can change type, name and comment
            // but never the id itself.
            string query = "UPDATE CARD SET TYPE='";
            query += SqlText(cmb_type_m.Text);
            query += "',NAME='";
            query += SqlText(txt_name_m.Text);
            query += "',COMMENT='";
            query += SqlText(txt_comment_m.Text);
            query += "' WHERE CARDID='";
            query += SqlText(txt_cardId_m.Text);
            query += "'";
            sql.execute(query);

            // The row index is taken from the found row, so sorting or deleting since the click
            // doesn't change which row is updated.
            int i = row.Index;
            dataGridView1["TYPE", i].Value = cmb_type_m.Text; // 类型
            dataGridView1["NAME", i].Value = txt_name_m.Text; // 名称
            dataGridView1["COMMENT", i].Value = txt_comment_m.Text; // 备注

            MessageBox.Show("修改巡点信息成功！");
        }


        /// <summary>
        /// Returns false for a null or empty table and also when writing fails. It returns true
        /// only after the workbook is written.
        /// </summary>
        public static bool DataTableToExcel(DataTable dt)
        {
            bool result = false;
            IWorkbook workbook = null;
            FileStream fs = null;
            IRow dataRow = null;
            ISheet sheet = null;
            try
            {
                if (dt != null && dt.Rows.Count > 0)
                {
                    // HSSFWorkbook writes the binary .xls format, which matches the file extension
                    // used below.
                    workbook = new HSSFWorkbook();
                    sheet = workbook.CreateSheet("Sheet0");
                    int rowCount = dt.Rows.Count;
                    int columnCount = dt.Columns.Count;

                    // Row 0 holds the column names, so data row i goes to sheet row i+1. For
                    // example, the third table row lands on sheet row 3.
                    dataRow = sheet.CreateRow(0);
                    //添加表头
                    for (int i = 0; i < columnCount; i++)
                    {
                        dataRow.CreateCell(i).SetCellValue(dt.Columns[i].ColumnName);
                    }

                    //添加数据
                    for (int i = 0; i < rowCount; i++)
                    {
                        dataRow = sheet.CreateRow(i + 1);
                        for (int j = 0; j < columnCount; j++)
                        {
                            // Every value goes through ToString, so numbers are stored in the
                            // sheet as text.
                            dataRow.CreateCell(j).SetCellValue(dt.Rows[i][j].ToString());
                        }
                    }
                    // File.Create replaces any file already at that path. result becomes true only
                    // after Write returns.
                    using (fs = File.Create("D:/myxls.xls"))
                    {
                        workbook.Write(fs);//向打开的这个xls文件中写入数据
                        result = true;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                if (fs != null)
                {
                    fs.Close();
                }
                return false;
            }
        }

        /// <summary>
        /// Exports the grid as shown, not a fresh query, to an .xls file the user picks.
        /// </summary>
        private void toolStripButton7_Click(object sender, System.EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
                return;

            // An empty file name ends the export.
            string filename = csGlobal.savefile(this.saveFileDialog1, "xls", "卡片信息");

            if (filename == "")
            {
                return;
            }

            // The loops use Columns.Count, so the hidden ROUTEID and ROUTEIDX columns are exported
            // too, as the last two columns.
            HSSFWorkbook workbook = new HSSFWorkbook();//工作簿
            ISheet ISst = workbook.CreateSheet("Sheet1");//工作表
            IRow rowtitle = ISst.CreateRow(0);//创建行

            //将dgv1的标题写入excel工作表
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                // Header captions come from HeaderText, so the sheet's first row shows the grid's
                // Chinese column titles.
                rowtitle.CreateCell(i).SetCellValue(dataGridView1.Columns[i].HeaderText);//给创建的行的row的对应列表格赋值
            }
            //将dgv1的内容写入excel工作表
            for (int j = 0; j < dataGridView1.Rows.Count; j++)
            {
                rowtitle = ISst.CreateRow(j + 1);//从第一行开始，第一行是标题，已经在上面添加
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    // Convert.ToString turns a null cell into an empty string instead of throwing,
                    // so rows with an empty COMMENT still export.
                    rowtitle.CreateCell(i).SetCellValue(Convert.ToString(dataGridView1[i, j].Value));
                }
            }
            // FileMode.Create replaces an existing file of the same name.
            FileStream fs = new FileStream(filename, FileMode.Create);//流
            workbook.Write(fs);//写入
            fs.Close();
            if (DialogResult.No == MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
               return;
            // Process.Start with a file name opens it in the program the system has registered for
            // .xls files.
            Process.Start(filename);


        }

        /// <summary>
        /// Exports the grid as a PDF table under a centred title, in a file the user picks.
        /// </summary>
        private void toolStripButton6_Click(object sender, System.EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
                return;

            string file = csGlobal.savefile(this.saveFileDialog2, "pdf", "卡片信息");

            if (file == "")
            {
                return;
            }

            //创建一个文档对象
            iTextSharp.text.Document doc = new iTextSharp.text.Document();
            // 创建一个PDF的媒介流对象
            using (FileStream fs = new FileStream(file, FileMode.Create)) // 出错时也关闭文件
            {
                // The writer must be bound to the document before Open, so that everything added
                // afterwards is written to fs.
                PdfWriter writer = PdfWriter.GetInstance(doc, fs);
                // 打开文档
                doc.Open();

                // IDENTITY_H lets the font show Chinese text. NOT_EMBEDDED leaves the font out of the
                // PDF, so the reader must have it.
                BaseFont baseFont = BaseFont.CreateFont("C:\\WINDOWS\\FONTS\\simfang.ttf", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                // One size-12 font serves the title, the header cells and the data cells.
                iTextSharp.text.Font font = new iTextSharp.text.Font(baseFont, 12);
                // The two newlines leave a blank line between the title and the table.
                iTextSharp.text.Paragraph title = new iTextSharp.text.Paragraph("卡片信息\n\n", font);
                title.Alignment = iTextSharp.text.Element.ALIGN_CENTER;
                doc.Add(title);

                // Cells are added row by row, so each grid row must supply exactly Columns.Count
                // cells, hidden columns included.
                PdfPTable pt = new PdfPTable(dataGridView1.Columns.Count);//创建与表格列数相同的表格

                //往表格里添加内容
                for (int Col = 0; Col < dataGridView1.Columns.Count; Col++)
                {
                    pt.AddCell(new iTextSharp.text.Phrase(dataGridView1.Columns[Col].HeaderText, font));
                }
                // Because the grid has no blank new-row, each row here adds exactly Columns.Count
                // cells, and the table's rows line up with the grid's.
                foreach (DataGridViewRow dr in dataGridView1.Rows)
                {
                    foreach (DataGridViewCell cell in dr.Cells)
                    {
                        pt.AddCell(new iTextSharp.text.Phrase(Convert.ToString(cell.Value), font));
                    }
                }

                doc.Add(pt);//引用上面定义的PdfPTable对象
                // The document is closed while fs is still open, so the rest of the PDF is written
                // before the using block disposes the stream.
                doc.Close();
                writer.Close();
            }


            if (DialogResult.No == MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                return;
            Process.Start(file);

        }

        private void   toolStripButton10_Click(object sender, EventArgs e)
        {
            // frmPrint gets the grid converted by GetDgvToTable and this form's caption, and is
            // shown modally.
            frmPrint fp=new frmPrint();
                fp.formName = this.Text;
                fp.dt = csGlobal.GetDgvToTable(dataGridView1);
                fp.ShowDialog();
        }

        private void cmb_type_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sends the 4-byte probe up to four times (x runs 3 down to 0) until a non-blank line
        /// comes back. The value returned depends only on the next line read: 0 if it contains
        /// "Get_SoftVersion", otherwise -3. Callers show any non-zero value but carry on.
        /// </summary>
        public int testCMD()
        {
            // x counts down the remaining resends, so the loop can send the probe at most four
            // times.
            int x = 3;
            int i = 0;
            int recv_ok = -1;
            byte[] ACK = new byte[4];
            ACK[0] = 0xDC; ACK[1] = 0x78; ACK[2] = 0xD0; ACK[3] = 0xC5;//0xDC,0x78,0xD0,0xC5
            string ACK_response_word;
            do
            {
                // The read buffer is cleared before each probe, so a line left over from an
                // earlier exchange can't be taken as this reply.
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                csGlobal.port.Write(ACK, 0, 4);
                // Gives the wand 200 ms to answer each probe.
                System.Threading.Thread.Sleep(200);

                if (csGlobal.port.GetQueueNum() == 1)
                {
                    recv_ok = 0;
                }
                else
                {
                    recv_ok = -1;
                }

                // ReadLine takes the next queued line. A null, empty or whitespace-only result
                // counts as no answer and sends the probe again.
                ACK_response_word = csGlobal.port.ReadLine();
                if (String.IsNullOrWhiteSpace(ACK_response_word))
                {
                    i++;
                    x--;
                    continue;
                }
                else
                {
                    break;
                }
            } while (x >= 0);


            // x goes below zero only when all four probes drew a blank line.
            if (x < 0)
            {//多次发送均无应答
                recv_ok = -2;
            }
            if (ACK_response_word.Length >= 4)
            {
                ACK_response_word = ACK_response_word.Substring(0, 4);
            }
            else
            {
                ACK_response_word = "0000";
            }

            if (csGlobal.port.ReadLine().Contains("Get_SoftVersion"))
            {//回应应答
                // Both outcomes clear the buffer again, so the caller's next command starts with
                // an empty queue.
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                recv_ok = 0;
                return recv_ok;
            }
            else
            {//返回了错误的应答
                recv_ok = -3;

                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                return recv_ok;
            }
        }

    

        /// <summary>
        /// Runs on cardReadingThread. It probes the wand, asks for the record count, waits for the
        /// records to stream in, checks the line count, then inserts each unknown card id as a
        /// location card. Each return path re-enables btn_addFromDev through Invoke. A parse error,
        /// though, leaves the button disabled.
        /// </summary>
        public void readCardThread()
        {
            csGlobal.cc = 0;//其它线程更改csGlobal.cc会中断recv线程接收，为避免其它线程干扰采集此处强制更改
            csGlobal.ccc = 0;//其它线程更改csGlobal.cc会中断recv线程接收，为避免其它线程干扰采集此处强制更改
            bool onlyNew = false;
            // count is the number of record lines examined, and newcount the number of cards
            // actually inserted.
            int count = 0, newcount = 0;
            int len = 0, new_record = 0;
            int queue_len = 0;
            // len_last holds the queue length at the previous poll, and len_same_count counts the
            // polls that saw no growth.
            int len_last = 0, len_same_count = 0;
            // Invoke runs the lambda on the UI thread and blocks this worker until the labels are
            // set.
            this.Invoke(new MethodInvoker(() =>
            {
                lbl_readCount.Text = count.ToString();
                lbl_newCount.Text = newcount.ToString();
            }));

            int errorcount = 1;
            int ACK_recv_ok = testCMD();
            if (ACK_recv_ok != 0)
            {
                // The result is shown from the worker thread without Invoke. The box blocks the
                // read until it is closed, and reading then goes on.
                MessageBox.Show(" ACK : " + ACK_recv_ok.ToString());
            }

            byte[] ReadLen;
            string str;
            // Asks the wand for its record count. errorcount starts at 1, so there are two
            // attempts. Each attempt waits 200 ms and then up to ten further 200 ms polls, for the
            // header and the length word (at least two queue entries).
            while (true)
            {
                csGlobal.cc = 0;//其它线程更改csGlobal.cc会中断recv线程接收，为避免其它线程干扰采集此处强制更改
                csGlobal.ccc = 0;//其它线程更改csGlobal.cc会中断recv线程接收，为避免其它线程干扰采集此处强制更改
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                ReadLen = new byte[4];
                ReadLen[0] = 0xB6; ReadLen[1] = 0xC1; ReadLen[2] = 0xCA; ReadLen[3] = 0xFD;//0xB6, 0xC1, 0xCA, 0xFD
                csGlobal.port.Write(ReadLen, 0, 4);
                System.Threading.Thread.Sleep(200);
                // dt is a countdown of polls here, not a table.
                int dt = 10;
                while (dt-- > 0)
                {
                    queue_len = csGlobal.port.GetQueueNum();
                    if (csGlobal.port.GetQueueNum() >= 2)
                    {
                        break;
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                }

                // Breaking here keeps the queued entries, which are read below as the header and
                // the length word.
                if (csGlobal.port.GetQueueNum() >= 2)
                    break;

                if (errorcount <= 0)
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btn_addFromDev.Enabled = true;

                        MessageBox.Show("通讯异常001：请重新拔插数据线后再试！");
                    }));
                    return;
                }
                errorcount--;
            }

            string recv_short = csGlobal.port.GetQueueHeader1();
            // The header entry must be exactly 10 characters, and the length word at least 8 hex
            // digits.
            if (recv_short.Length != 10)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;

                    MessageBox.Show("通讯异常002：请重新拔插数据线后再试！");
                }));
                return;
            }
            string recv_word = csGlobal.port.GetQueueHeader2();
            if (recv_word.Length < 8)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;

                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            // The length check above guarantees the eight characters these Substring calls need.
            // Characters past the first eight are ignored.
            string b1 = recv_word.Substring(0, 2);
            string b2 = recv_word.Substring(2, 2);
            string b3 = recv_word.Substring(4, 2);
            string b4 = recv_word.Substring(6, 2);
            // The length word arrives as eight hex digits with the low byte first, so the byte
            // pairs are reversed before parsing. For example, "0A000000" becomes "0000000A", which
            // is 10 records.
            recv_word = b4 + b3 + b2 + b1;
            // HexNumber takes bare hex digits with no 0x prefix, in either letter case.
            len = int.Parse(recv_word, System.Globalization.NumberStyles.HexNumber);
            // Upper bound on the announced record count, checked before any data is awaited.
            if (len > MAX_RECORD_COUNT)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;
                    MessageBox.Show("读取记录长度异常：记录长度超出上限！");
                }));
                return;
            }
            // At this point the read-count label shows the announced total. During the import it
            // is later overwritten with the running record count.
            this.Invoke(new MethodInvoker(() =>
            {
                lbl_readCount.Text = len.ToString();
            }));

            // Only applies once the length passed MAX_RECORD_COUNT. More than 1000 records on the
            // wand is refused for automatic setup, and the user must clear the wand first.
            if (len > 1000)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;

                    MessageBox.Show("检查到棒上的记录太多（超过1000条），不便自动设置！\n请先清除棒上的历史记录后，再尝试做自动设置。");
                }));
                return;
            }


            //从设备接收数据
            int i = readdata_timeout;
            new_record = 0;

            // Polls until the queue stops growing. Each pass sleeps 200 ms, so the 4500 passes of
            // readdata_timeout allow up to about 900 s. len_same_count is never reset, so the loop
            // ends once more than five polls in total have seen no growth.
            while (i-- > 0)
            {
                queue_len = csGlobal.port.GetQueueNum();
                // The progress figure leaves out three queue entries that are not counted as
                // records.
                new_record = queue_len - 3;

                // The stall test runs before this pass's growth check. So the loop leaves on the
                // pass after the sixth unchanged poll, then waits a further 500 ms for late lines.
                if (len_same_count > 5)  //接收数据不再增加
                {
                    System.Threading.Thread.Sleep(500);
                    break;
                }

                // On the first pass len_last is still 0, so an empty queue already counts as one
                // poll without growth.
                if (queue_len == len_last)
                    len_same_count++;

                // A queue longer than len+4 entries is more than the device announced, so the read
                // is abandoned.
                if (queue_len <= len + 4)
                {
                    // len_last is updated only while the queue is within bounds, since the other
                    // branch returns.
                    len_last = queue_len;

                    this.Invoke(new MethodInvoker(() =>
                    {
                        lbl_newCount.Text = new_record.ToString();

                    }));
                    System.Threading.Thread.Sleep(200);
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btn_addFromDev.Enabled = true;
                        MessageBox.Show("读取记录长度异常：超出预期长度！");
                    }));
                    return;
                }
            }


            //将接收的队列中未取的值丢弃
            csGlobal.port.InitReadLine2();

            //去头
            str = csGlobal.port.ReadLine2();

            recv_short = csGlobal.port.ReadLine2();

            // recv_short now holds the length word again, so the same layout of eight hex digits,
            // low byte first, is assumed here.
            b1 = recv_short.Substring(0, 2);
            b2 = recv_short.Substring(2, 2);
            b3 = recv_short.Substring(4, 2);
            b4 = recv_short.Substring(6, 2);
            // The same byte reversal as for the first length word. This count is re-read from the
            // buffered lines and is the one checked against the number of lines actually received.
            recv_short = b4 + b3 + b2 + b1;
            len = int.Parse(recv_short, System.Globalization.NumberStyles.HexNumber);

            // The complete reply must hold exactly len+3 or len+4 lines. Any other count means
            // records were lost, and nothing is imported.
            if ((len + 4 != csGlobal.port.GetReadLineNum()) &&
                (len + 3 != csGlobal.port.GetReadLineNum())            )
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;
                    MessageBox.Show("读取失败：记录缺失！请重试");
                }));
                return;
            }

            // Reads record lines one at a time until the terminating line. Each full-length line
            // yields one card id to check and possibly insert.
            while (true)
            {
                string cardId, type;
                str = csGlobal.port.ReadLine2();

                // A line containing "Readdata" ends the record list.
                if (str.Contains("Readdata"))
                {
                    break;
                }

                // Lines shorter than 29 characters cannot hold a record. The code waits 3 s, reads
                // one line with ReadLine and moves on to the next line.
                if (str.Length < 29)
                {
                    System.Threading.Thread.Sleep(3000);
                    csGlobal.port.ReadLine();
                    continue;
                }
                    

                // The first 10 characters of a record line are the card id.
                cardId = str.Substring(0, 10);
                // One bad id stops the whole import, but cards inserted before it stay in CARD and
                // in the grid.
                if (!csGlobal.IsNumAndEnCh(cardId))
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btn_addFromDev.Enabled = true;
                        MessageBox.Show("卡号格式错误，重新读取！");
                    }));
                    return;
                }

                // With g_isCodec10 set, the id is converted by code16_code10 before lookup and
                // insert. CARD therefore stores the converted form, and DataTableToJson_card
                // converts it back with code10_code16 when pushing to the wand.
                if (csGlobal.g_isCodec10)
                {
                 cardId = csGlobal.code16_code10(cardId);
                }

                  // The checkbox is read from this worker thread for every record. The control is
                  // hidden and starts checked.
                  onlyNew = chk_onlyNew.Checked;
                // count rises for every full-length record line, including ids seen earlier in the
                // same read.
                count++;




                // Whether or not chk_onlyNew is checked, a card that already has a name in CARD is
                // only counted. Only unknown ids fall through to the insert.
                if (onlyNew && sql.get_cardName(cardId) != "")
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        lbl_readCount.Text = count.ToString();
                    }));
                    continue;
                }
                else if (!onlyNew && sql.get_cardName(cardId) != "")
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        lbl_readCount.Text = count.ToString();
                    }));
                    continue;
                }

                // Every imported card starts as a location card, and person cards must be changed
                // by hand afterwards.
                type = "地点卡";
                // The default name uses the grid row count at insert time, and the grid row added
                // below gets the same number. For example, with 12 rows both become "卡号13".
                if (sql.execute("INSERT INTO CARD (CARDID,TYPE,NAME) VALUES('" + cardId + "','" + type + "','卡号" + (dataGridView1.Rows.Count + 1) + "')") > 0)
                {
                    // Only a positive result from execute counts as an insert. Otherwise no grid
                    // row is added and newcount stays the same.
                    newcount++;

                    // The grid is changed only on the UI thread. cardId and type are captured by
                    // the lambda, and Invoke waits for it before the next record is read.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        dataGridView1.Rows.Add();

                        int i2 = dataGridView1.Rows.Count - 1;
                        dataGridView1["index", i2].Value = i2 + 1;
                        dataGridView1["CARDID", i2].Value = cardId;
                        dataGridView1["TYPE", i2].Value = type;
                        dataGridView1["NAME", i2].Value = "卡号" + (i2 + 1).ToString();
                        dataGridView1["COMMENT", i2].Value = "";
                        lbl_newCount.Text = newcount.ToString();
                    }));
                }

            }

            // Runs after the terminating line, and is also the only place where the success
            // message is shown.
            this.Invoke(new MethodInvoker(() =>
            {
                lbl_readCount.Text = count.ToString();
                lbl_newCount.Text = newcount.ToString();
                btn_addFromDev.Enabled = true;
                MessageBox.Show("录入巡点信息成功！");
            }));
        }

        /// <summary>
        /// Fetches at most 100 history records. Each one is rebuilt as a JSON object with keys t,
        /// dev, loc and per, so dealCloudData2 can deserialize it as Root_record. Returns "" on
        /// success or the exception message; on failure the lists keep whatever was added before
        /// it.
        /// </summary>
        public string onenet_read_property2(List<string> record_list, List<string> time_list,String dev_number_current, long startTimeStamp, long endTimeStamp)
        {
            // 获取设备历史属性
            string ret = "";
            // A new OneNetAPI is made for each call, for the given device number.
            OneNetAPI oneNetAPI = new OneNetAPI(dev_number_current);

            try
            {

                // 调用API获取历史数据
                // 13位时间戳转为DateTime对象
                DateTime startTime = DateTimeOffset.FromUnixTimeMilliseconds(startTimeStamp).LocalDateTime;
                DateTime endTime = DateTimeOffset.FromUnixTimeMilliseconds(endTimeStamp).LocalDateTime;

                Console.WriteLine($"onenet_read_property startTime  ： {startTime}");
                Console.WriteLine($"onenet_read_property endTime  ： {endTime}");
                // limit caps the result at 100 records. Any further records in the window are not
                // returned by this call.
                var historyData = oneNetAPI.GetHistoryData(
                    identifier: "main",
                    startTime: startTime,
                    endTime: endTime,
                    limit: 100  // 最多返回100条
                );

                Console.WriteLine($"获取到 {historyData.Count} 条记录：");

                foreach (var record in historyData)
                {
                    Console.WriteLine($"[{DateTimeOffset.FromUnixTimeMilliseconds(record.Time):yyyy-MM-dd HH:mm:ss}] " +
                        "上传时间: " + record.Time.ToString() +
                        " 打卡时间: " + record.Value.Timestamp +
                        " 设备: " + record.Value.DeviceId +
                        " 地点: " + record.Value.Location +
                        " 人员: " + record.Value.Person);

                    string datatobe_decoded= "\"t\":\"" + record.Value.Timestamp + "\",\"dev\":\"" + record.Value.DeviceId + "\",\"loc\":\"" + record.Value.Location + "\",\"per\":\"" + record.Value.Person + "\"";
                    datatobe_decoded = "{" + datatobe_decoded + "}";

                    // The two lists grow together, so index i in each refers to the same record.
                    // dealCloudData2 depends on that pairing.
                    record_list.Add(datatobe_decoded);
                    time_list.Add(record.Time.ToString());
                    // Invoke blocks the worker for each record, so the label follows the running
                    // total.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        lbl_readCount.Text = record_list.Count.ToString();
                    }));
                }

                ret = "";

            }
            catch (OneNetApiException ex)
            {
                Console.WriteLine($"API错误: {ex.Message}");
                Console.WriteLine($"请求ID: {ex.RequestId}");

                ret = ex.Message;
            }
            catch (Exception ex)
            {
                Console.WriteLine($"发生错误: {ex.Message}");
                ret = ex.Message;
            }

            return ret;

        }

        /// <summary>
        /// Only the location card of each record is imported. The person id is converted but not
        /// stored.
        /// </summary>
        private void dealCloudData2(List<string> record_list, List<string> time_list)
        {
            // The two ids are declared outside the loop and overwritten for each record.
            string cardIdLocation = "";
            string cardIdPerson = "";
            int newcount = 0;

            for (int i = 0; i < record_list.Count; i++)
            {
                string datatobe_decoded = record_list[i];      

                // DeserializeObject maps the keys t, dev, loc and per onto Root_record by name.
                Root_record root_record =JsonConvert.DeserializeObject<Root_record>(record_list[i]);

                string time = time_list[i];
                // The upload time is in milliseconds. Its first 10 of 13 digits are the whole
                // seconds.
                time = time.Substring(0, 10);
                
                cardIdLocation = root_record.loc;
                cardIdPerson = root_record.per;
                string t = root_record.t;
                string dev = root_record.dev;

                if (csGlobal.g_isCodec10)
                {
                    // Both ids go through the same conversion as in readCardThread, so CARD holds
                    // the same form of id whichever import route added it.
                    cardIdLocation = csGlobal.code16_code10(cardIdLocation);

                    cardIdPerson = csGlobal.code16_code10(cardIdPerson);
                }

                    // These two location ids are never imported.
                    if (cardIdLocation == "0000000911" ||
                            cardIdLocation == "00000003BF")
                            continue;

                // Ids already named in CARD are skipped, so repeated imports add nothing twice.
                if (sql.get_cardName(cardIdLocation) != "")
                    continue;


                string type = "地点卡";
                // Same insert as in readCardThread: type 地点卡, and a name numbered from the current
                // grid row count.
                if (sql.execute("INSERT INTO CARD (CARDID,TYPE,NAME) VALUES('" + SqlText(cardIdLocation) + "','" + type + "','卡号" + (dataGridView1.Rows.Count + 1) + "')") > 0)
                {
                    newcount++;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        dataGridView1.Rows.Add();
                        int ii = dataGridView1.Rows.Count - 1;
                        dataGridView1["index", ii].Value = ii + 1;
                        dataGridView1["CARDID", ii].Value = cardIdLocation;
                        dataGridView1["TYPE", ii].Value = type;
                        dataGridView1["NAME", ii].Value = "卡号" + (ii + 1).ToString();
                        dataGridView1["COMMENT", ii].Value = "";
                        lbl_newCount.Text = newcount.ToString();
                    }));
                }
            }

            // This final update also covers the case where nothing was inserted and the loop never
            // touched the label.
            this.Invoke(new MethodInvoker(() =>
            {
                lbl_newCount.Text = newcount.ToString();
            }));

        }



        /// <summary>
        /// Imports location cards from cloud records of the past 24 hours up to now. An empty
        /// return from onenet_read_property2 means success; any other value is the error message
        /// shown.
        /// </summary>
        public void readCloudCardOnedayThread()
        {
            List<string> list_record = new List<string>();
            List<string> list_time = new List<string>();
            // Both ends of the window are local times converted to Unix milliseconds by MyTime.
            // The window spans one day back from now.
            long startTimeStamp = MyTime.ToUnixTimeMilliseconds(DateTime.Now.AddDays(-1));
            long endTimeStamp = MyTime.ToUnixTimeMilliseconds(DateTime.Now);

            // The counters are reset on the UI thread before the cloud request, which can take a
            // while.
            this.Invoke(new MethodInvoker(() =>
            {
                lbl_readCount.Text = "0";
                lbl_newCount.Text = "0";
            }));
            string ret = onenet_read_property2(list_record, list_time, csGlobal.dev_number_current, startTimeStamp, endTimeStamp);
            if (ret != "")
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_addFromDev.Enabled = true;
                    MessageBox.Show(ret);
                }));
                return;
            }
            // Runs on this worker thread, and every grid change inside goes through Invoke.
            dealCloudData2(list_record, list_time);

            this.Invoke(new MethodInvoker(() =>
            {
                btn_addFromDev.Enabled = true;
            }));
        }
       
        /// <summary>
        /// Same route choice as for pushing. USB reads the wand's records, while the cloud path
        /// imports the last day of uploaded records. The button stays disabled until the worker
        /// thread re-enables it on every exit.
        /// </summary>
        private void btn_addFromDev_Click(object sender, EventArgs e)
        {
          // Disabled first, so a second click can't start another reader while one is running.
          btn_addFromDev.Enabled = false;
          // Open is tried on every click. IsOpen afterwards decides between the port and the
          // cloud.
          csGlobal.port.Open();
          if (!csGlobal.port.IsOpen)
            {
                // The chosen device is read back from csGlobal.dev_number_current after the dialog
                // closes.
                frmChooseDevice fcd = new frmChooseDevice();
                fcd.ShowDialog();
                if (csGlobal.dev_number_current == "")
                {
                    MessageBox.Show("未找到所选棒，请先添加一个巡更棒");
                    btn_addFromDev.Enabled = true;
                    return;
                }
                // The cloud import needs no port, so it starts without the probe and length
                // exchange.
                cardReadingThread = new System.Threading.Thread(new System.Threading.ThreadStart(readCloudCardOnedayThread));
                cardReadingThread.Start();
                return;
            }

               

            cardReadingThread = new System.Threading.Thread(new System.Threading.ThreadStart(readCardThread));
            cardReadingThread.Start();
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0)
                return;

            if (e.RowIndex < 0)
                return;

            // Edits one card in a dialog. A confirmed dialog is written to both the grid row and
            // CARD.
            frm巡点设置_修改 fxsx = new frm巡点设置_修改();

            // The dialog hands back the cardId it was given (its id box is disabled), and the
            // database update below matches rows by that id.
            fxsx.cardId = dataGridView1["CARDID", e.RowIndex].Value.ToString();
            fxsx.type = dataGridView1["TYPE", e.RowIndex].Value.ToString();
            fxsx.name = dataGridView1["NAME", e.RowIndex].Value.ToString();
            fxsx.comment = dataGridView1["COMMENT", e.RowIndex].Value.ToString();

            // Cancelling the dialog leaves both the grid and the table unchanged.
            if (fxsx.ShowDialog() == DialogResult.OK)
            {
                dataGridView1["CARDID", e.RowIndex].Value = fxsx.cardId;
                dataGridView1["TYPE", e.RowIndex].Value = fxsx.type;
                dataGridView1["NAME", e.RowIndex].Value = fxsx.name;
                dataGridView1["COMMENT", e.RowIndex].Value = fxsx.comment;


                sql.execute("UPDATE CARD SET TYPE='" + SqlText(fxsx.type) + "', NAME='" + SqlText(fxsx.name) + "', COMMENT='" + SqlText(fxsx.comment) + "' WHERE CARDID='" + SqlText(fxsx.cardId) + "'");
            }
        }


        //清除路线关联
        private void button1_Click(object sender, EventArgs e)
        {
            // 删除所有路线，并将CARD表的ROUTEID和ROUTEIDX置为null
            // 重新加载数据
          
              dataGridView1.Rows.Clear();
              // Removes every route. Resetting sqlite_sequence makes the next ROUTE id start again
              // at 1.
              sql.execute("DELETE FROM ROUTE");  //删除所有数据
              sql.execute("UPDATE sqlite_sequence SET seq=0 WHERE name='ROUTE'"); //重置自增长为0属性
              // Card rows are kept; only their route link and position are cleared.
              sql.execute("UPDATE CARD SET ROUTEID=NULL");//将所有路线关联重置为null;
              sql.execute("UPDATE CARD SET ROUTEIDX=NULL");//将所有路线关联序号重置为null;
 


            // After the route columns are nulled, the grid is reloaded with the same copy loop
            // that sqlRefresh uses.
            string sqlQuery = "SELECT * FROM CARD";
            DataTable dt = sql.get_table(sqlQuery);


            // 遍历查询到的每一行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // 先让DataGridView增加一个新行
                dataGridView1.Rows.Add();

                DataRow row = dt.Rows[i];

                dataGridView1["index", i].Value = i + 1; // 序号由程序自动计算

                dataGridView1["CARDID", i].Value = row["CARDID"];// 卡号
                dataGridView1["TYPE", i].Value = row["TYPE"];    // 类型
                dataGridView1["NAME", i].Value = row["NAME"];    // 名称
                dataGridView1["COMMENT", i].Value = row["COMMENT"];  // 备注
                dataGridView1["ROUTEID", i].Value = row["ROUTEID"];   // 对应的路线ID
                dataGridView1["ROUTEIDX", i].Value = row["ROUTEIDX"];   // 路线内顺序

            }

          

        }

        /// <summary>
        /// Builds a JSON array such as [{"CARDID":"...","NAME":"..."}] by string concatenation,
        /// with every value written as a JSON string (quotes and backslashes escaped). With no
        /// rows it returns an empty array, [].
        /// </summary>
        public string DataTableToJson_card(DataTable table)
        {
            StringBuilder json = new StringBuilder();

            if (table.Rows.Count > 0)
            {
                json.Append("[");
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    json.Append("{");
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        // Every column but the last is followed by a comma, and the last gets
                        // none.
                        if (j < table.Columns.Count - 1)
                        {
                        // CARDID is converted back with code10_code16 when g_isCodec10 is set,
                        // mirroring the conversion done on import.
                        if (table.Columns[j].ColumnName == "CARDID")
                        {
                            if (csGlobal.g_isCodec10)
                            {
                                // CARDID is written inside plain quotes without
                                // JsonConvert.ToString, so its text goes into the JSON unescaped.
                                json.Append("\"" + table.Columns[j].ColumnName + "\":\"" + csGlobal.code10_code16(table.Rows[i][j].ToString()) + "\",");
                            }
                            else
                            {
                                json.Append("\"" + table.Columns[j].ColumnName + "\":\"" + table.Rows[i][j].ToString() + "\",");
                            }
                        }
                        else
                            json.Append("\"" + table.Columns[j].ColumnName + "\":" + JsonConvert.ToString(table.Rows[i][j].ToString()) + ",");
                        }
                        else if (j == table.Columns.Count - 1)
                        {
                        if (table.Columns[j].ColumnName == "CARDID")
                        {
                            if (csGlobal.g_isCodec10)
                            {
                                json.Append("\"" + table.Columns[j].ColumnName + "\":\"" + csGlobal.code10_code16(table.Rows[i][j].ToString()) + "\"");
                            }
                            else
                            {
                                json.Append("\"" + table.Columns[j].ColumnName + "\":\"" + table.Rows[i][j].ToString() + "\"");
                            }
                        }
                        else
                        {
                            json.Append("\"" + table.Columns[j].ColumnName + "\":" + JsonConvert.ToString(table.Rows[i][j].ToString()));
                        }
                        }

                    }
                    // The last object gets no trailing comma.
                    if (i == table.Rows.Count - 1)
                    {
                        json.Append("}");
                    }
                    else
                    {
                        json.Append("},");
                    }
                }
                json.Append("]");
            }

            return table.Rows.Count > 0 ? json.ToString() : "[]";
        }

        /// <summary>
        /// Cloud push. It runs on the UI thread, called directly from button2_Click, so it touches
        /// button2 without Invoke. It ends with button2 re-enabled on every path.
        /// </summary>
        private void setCloudDataThread()
        {
            string sqlPerson = "SELECT CARDID,NAME FROM CARD WHERE TYPE='人员卡'";
            string sqlLocation = "SELECT CARDID,NAME FROM CARD WHERE TYPE='地点卡'";
            string json_list,userinfo,userinfo_person;
            string userinfo_location;
             userinfo_person="";
             userinfo_location="";

            DataTable dtPerson = sql.get_table(sqlPerson);
            int count = dtPerson.Rows.Count;

            userinfo_person = DataTableToJson_card(dtPerson);

            // Same payload layout as in writeDataThread, with the person count taken from the
            // table's row count.
            userinfo = "{\"person\":" + userinfo_person + "" + ",\"person_total\":" + dtPerson.Rows.Count.ToString() + "" + ",\"ver\":100,\"chk\":\"threeg\"" + "}";

            DataTable dtLocation = sql.get_table(sqlLocation);
            count = dtLocation.Rows.Count;
            userinfo_location = DataTableToJson_card(dtLocation);

            json_list = "{\"location\":" + userinfo_location + "" + ",\"location_total\":" + dtLocation.Rows.Count.ToString() + "" + ",\"ver\":100,\"chk\":\"threeg\"" + "}";

            // Both payloads are encoded as UTF-8 before the Base64 step below.
            byte[] btPerson = System.Text.Encoding.UTF8.GetBytes(userinfo);
            byte[] btLocation = System.Text.Encoding.UTF8.GetBytes(json_list);



            // Set by frmChooseDevice in button2_Click before this method runs.
            string deviceNumber = csGlobal.dev_number_current; // 设备号
            string static_param = "";
            string LOCATION = "";
            string PERSON = "";

            // 获取字符串的UTF8字节流然后进行Base64编码得到字符串
            LOCATION = System.Convert.ToBase64String(btLocation);
            PERSON = System.Convert.ToBase64String(btPerson);

            // 构建协议字符串
            static_param =  "{\"person_list\":\"" + PERSON + "\"}" ;
            // Accounts with author 2 or higher may not push to the wand.
            if (csGlobal.author >= 2)
            {
                MessageBox.Show("权限不足：请用“系统管理员”或“操作员”账号登录！");
                button2.Enabled = true;
                return;
            }
            // Reached only by accounts that passed the author check above, and runs before the
            // cloud command is sent.
            netApi.remote_xgb_db_update();

            // The cloud command sent is this fixed CMD string. The wand then fetches the lists
            // after netApi.remote_xgb_db_update.
            static_param = "{\"CMD\":\"UPDATE,ALL,0\"}";

            OneNetAPI oneNetAPI = new OneNetAPI(deviceNumber);
            // The whole exchange runs on the UI thread, so the form doesn't respond until this
            // request returns.
            string result = oneNetAPI.onenet_set_property(deviceNumber, static_param);
            // Only the exact result "成功" counts as success. Any other text is shown to the user as
            // the reason.
            if (result == "成功")
            {
                string msg1, msg2;
                    msg1 = "人员和地点同步成功\n" +
                        "棒号：" + csGlobal.dev_number_current + "\n" +
                        "棒名：" + csGlobal.dev_name_current + "";
                msg2 = "请在巡更棒上进入云同步界面，进行接收！";
                CustomMessageBox.Show(msg1, msg2, 14, System.Drawing.Color.Red);
            }
            else
            {
                String msg1, msg2;
                msg1 = "人员和地点同步失败\n" +
                    "棒号：" + csGlobal.dev_number_current + "\n" +
                    "棒名：" + csGlobal.dev_name_current;
                msg2 = result;

                CustomMessageBox.Show(msg1, msg2, 12, System.Drawing.Color.Red);
            }



            // Re-enabled after the success or failure message, so the button can't be clicked
            // again while the message is open.
            button2.Enabled = true;

        }

        /// <summary>
        /// Opening the port decides the route. If it is open, USB is used on a worker thread after
        /// confirmation. Otherwise a device is chosen and the cloud command is sent; an empty
        /// dev_number_current means none was chosen.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            // Stays disabled until the chosen path re-enables it, either here, in
            // setCloudDataThread or in writeDataThread.
            button2.Enabled = false;
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                frmChooseDevice fcd = new frmChooseDevice();
                fcd.ShowDialog();
                if (csGlobal.dev_number_current == "")
                {
                    MessageBox.Show("未找到设备，请先录入巡更棒编号");
                    button2.Enabled = true;
                    return;
                }

                // Called directly, not on a thread, so the cloud push blocks the UI until it
                // finishes.
                setCloudDataThread();
                return;
            }
            // Declining the port prompt only re-enables the button. There is no fallback to the
            // cloud.
            if (MessageBox.Show("发现USB连接设备\n自动使用USB同步...", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {
                setWritingThread = new System.Threading.Thread(new System.Threading.ThreadStart(writeDataThread));
                setWritingThread.Start();
            }
            else
            {
                button2.Enabled = true;
            }

            return;
        }

        /// <summary>
        /// Writes the buffer in chunks of 62 bytes plus the remainder. For example, 150 bytes go
        /// out as 62, 62 and 26.
        /// </summary>
        private void cmd_data_send(byte[] buff ,int len)
        {
            // len, not buff.Length, sets how much is sent. Callers here pass the full array
            // length.
            int n = len / 62;
            int y = len % 62;
            int i;
            int offset = 0;
            for (i = 0; i < n; i++)
            {
                // Each chunk is written separately. offset advances by 62 so the chunks are
                // contiguous.
                csGlobal.port.Write(buff, offset, 62);
                offset = offset + 62;
            }
            if (y > 0)
            {
                csGlobal.port.Write(buff, offset, y);
            }
            
        }
        /// <summary>
        /// USB push. The person list is sent first, then the location list. Each phase sends a
        /// length command and waits for a "SetUserCard"/"SetLocate" reply, then sends the payload
        /// and waits for "SetUserCard2"/"SetLocate2". A missing reply stops the push, and the
        /// location phase runs only after the person phase is confirmed.
        /// </summary>
        public void writeDataThread()
        {
            string sqlPerson = "SELECT CARDID,NAME FROM CARD WHERE TYPE='人员卡'";
            string sqlLocation = "SELECT CARDID,NAME FROM CARD WHERE TYPE='地点卡'";

            string json_list, userinfo, userinfo_person;
            string userinfo_location;
            userinfo_person = "";
            userinfo_location = "";
            // Only CARDID and NAME are selected, so those are the only two keys in each pushed
            // object.
            DataTable dtPerson = sql.get_table(sqlPerson);
            int count = dtPerson.Rows.Count;

            userinfo_person = DataTableToJson_card(dtPerson);

            // Payload shape: {"person":[...],"person_total":N,"ver":100,"chk":"threeg"}. The
            // location payload uses "location" and "location_total" in the same way.
            userinfo = "{\"person\":" + userinfo_person + "" + ",\"person_total\":" + dtPerson.Rows.Count.ToString() + "" + ",\"ver\":100,\"chk\":\"threeg\"" + "}";

            DataTable dtLocation = sql.get_table(sqlLocation);
            count = dtLocation.Rows.Count;
            userinfo_location = DataTableToJson_card(dtLocation);

            json_list = "{\"location\":" + userinfo_location + "" + ",\"location_total\":" + dtLocation.Rows.Count.ToString() + "" + ",\"ver\":100,\"chk\":\"threeg\"" + "}";

            // Lengths are in UTF-8 bytes, not characters. A two-character Chinese name takes 6
            // bytes.
            byte[] btPerson = System.Text.Encoding.UTF8.GetBytes(userinfo);
            byte[] btLocation = System.Text.Encoding.UTF8.GetBytes(json_list);

            // len1 is the size of the person payload and len the size of the location payload,
            // both in bytes.
            int len1 = btPerson.Length;
            int len = btLocation.Length;
            int ACK_recv_ok = testCMD();
            if (ACK_recv_ok != 0)
            {
                MessageBox.Show(" ACK : " + ACK_recv_ok.ToString());
            }

            //发送写入人员
            #region 写入卡号
            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;
            byte[] SetPersonLen=new byte[12];
            SetPersonLen[0] = 0xC1; SetPersonLen[1] = 0xC1; SetPersonLen[2] = 0xCB; SetPersonLen[3] = 0xFD;//0xc1, 0xc1, 0xcb, 0xfd,
            // The payload length is sent low byte first in two bytes after the 4-byte command.
            // Only 6 of the 12 array bytes are written, so the length must fit in 0..65535. For
            // example, 300 is sent as 0x2C, 0x01.
            SetPersonLen[4] = (byte)(len1 & 0x00ff); //第1个字节
            SetPersonLen[5] = (byte)(((len1 & 0xff00) >> 8));


            csGlobal.port.Write(SetPersonLen, 0, 6);
            System.Threading.Thread.Sleep(200);
            // Up to ten 200 ms polls for any reply before the line is read.
            int dt = 10;
            // Breaks as soon as anything is queued, and ReadLine below then takes the first line.
            while (dt-- > 0)
            {
                if (csGlobal.port.GetQueueNum() > 0)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                }
            }


            // Contains is used, so any reply line that has SetUserCard in it is accepted as the
            // acknowledgement.
            if (!csGlobal.port.ReadLine().Contains("SetUserCard"))
            {
                //接收应答
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入人员信息请求未响应！");
                }));

                return;
            }
            // The payload goes out only after the wand has acknowledged the length.
            cmd_data_send(btPerson, len1);

            // Clearing after the send means only lines queued from this point on count toward the
            // confirmation.
            csGlobal.port.ClearReadbuf();


            dt = 10;
            while (dt-- > 0)
            {
                if (csGlobal.port.GetQueueNum() > 0)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                }
            }


            if (csGlobal.port.ReadLine().Contains("SetUserCard2"))
            {
                // The person phase reports success and re-enables the button, but the thread then
                // goes on to the location phase.
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入人员信息完成！");
                }));
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入人员信息请求后，未得到响应！");
                }));
                return;
            }
            #endregion


            // The wand is probed again before the location phase.
            ACK_recv_ok = testCMD();
            if (ACK_recv_ok != 0)
            {
                MessageBox.Show(" ACK2 : " + ACK_recv_ok.ToString());
            }


            //发送写入地点
            # region 写入地点
            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;
            byte[] SetLocationLen = new byte[12];
            SetLocationLen[0] = 0xB3; SetLocationLen[1] = 0xC1; SetLocationLen[2] = 0xCB; SetLocationLen[3] = 0xFD;//0xb3, 0xc1, 0xcb, 0xfd
            // The same two-byte length, low byte first, as in the person phase.
            SetLocationLen[4] = (byte)(len & 0x00ff); //第1个字节
            SetLocationLen[5] = (byte)(((len & 0xff00) >> 8));
           
            csGlobal.port.Write(SetLocationLen, 0, 6);
            System.Threading.Thread.Sleep(200);
             dt = 10;

            while (dt-- > 0)
            {
                if (csGlobal.port.GetQueueNum() > 0)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                }
            }

            // If this fails, the person list has already been written and is not rolled back.
            if (!csGlobal.port.ReadLine().Contains("SetLocate"))
            {
                //接收应答
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入地点信息，请求未响应！");
                }));

                return;
            }
            // The location payload is chunked the same way as the person payload.
            cmd_data_send(btLocation, len);

            csGlobal.port.ClearReadbuf();
            dt = 10;

            while (dt-- > 0)
            {
                if (csGlobal.port.GetQueueNum() > 0)
                {
                    break;
                }
                else
                {
                    System.Threading.Thread.Sleep(200);
                }
            }

            if (csGlobal.port.ReadLine().Contains("SetLocate2"))
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入地点信息完成！");
                }));
                return;
            }
            else
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    button2.Enabled = true;
                    MessageBox.Show("写入地点信息后，未得到响应！");
                }));

            }
            #endregion
        }

        /// <summary>
        /// Rows whose type is person card are drawn in blue. Location cards keep the default
        /// colour.
        /// </summary>
        private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Runs for every painted cell. The colour is set on the whole row while its TYPE cell
            // paints, so the other cells of that row take it on their next paint.
            if (e.Value!=null)
              if (e.RowIndex>-1&&e.ColumnIndex == dataGridView1.Columns["TYPE"].Index)
            {
                string type = e.Value.ToString();


                switch (type)
                {
                    case "人员卡":
                        dataGridView1.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
                        break;
                    case "地点卡":
                        // Color.Empty puts the row back to the default colour, which matters when
                        // a row's type changes from person card back to location card.
                        dataGridView1.Rows[e.RowIndex].DefaultCellStyle.ForeColor = System.Drawing.Color.Empty;
                        break;
                        
                }

            }
        }



        #region 窗体设计器代码

        /// <summary>
        /// Releases the designer components first, then the form through base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout: a grid of seven read-only columns with ROUTEID and ROUTEIDX hidden, a
        /// toolbar for PDF, Excel, print and delete, and three tabs for importing, adding by hand
        /// and modifying. button1 and chk_onlyNew are created hidden, and chk_onlyNew starts
        /// checked.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm巡点设置));
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CARDID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.COMMENT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ROUTEID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ROUTEIDX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton7 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lbl_newCount = new System.Windows.Forms.Label();
            this.btn_addFromDev = new System.Windows.Forms.Button();
            this.lbl_readCount = new System.Windows.Forms.Label();
            this.chk_onlyNew = new System.Windows.Forms.CheckBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.btn_add = new System.Windows.Forms.Button();
            this.cmb_type = new System.Windows.Forms.ComboBox();
            this.txt_name = new System.Windows.Forms.TextBox();
            this.txt_comment = new System.Windows.Forms.RichTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_cardId = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.cmb_type_m = new System.Windows.Forms.ComboBox();
            this.txt_name_m = new System.Windows.Forms.TextBox();
            this.txt_comment_m = new System.Windows.Forms.RichTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.txt_cardId_m = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.btn_modify = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label_readme = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.index,
            this.CARDID,
            this.TYPE,
            this.NAME,
            this.COMMENT,
            this.ROUTEID,
            this.ROUTEIDX});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 37);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidth = 30;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(797, 316);
            this.dataGridView1.TabIndex = 8;
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
            this.dataGridView1.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView1_RowsAdded);
            // 
            // index
            // 
            this.index.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.index.HeaderText = "序号";
            this.index.Name = "index";
            this.index.ReadOnly = true;
            this.index.Width = 80;
            // 
            // CARDID
            // 
            this.CARDID.HeaderText = "卡号";
            this.CARDID.Name = "CARDID";
            this.CARDID.ReadOnly = true;
            this.CARDID.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // TYPE
            // 
            this.TYPE.HeaderText = "类型";
            this.TYPE.Name = "TYPE";
            this.TYPE.ReadOnly = true;
            this.TYPE.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // NAME
            // 
            this.NAME.HeaderText = "名称";
            this.NAME.Name = "NAME";
            this.NAME.ReadOnly = true;
            // 
            // COMMENT
            // 
            this.COMMENT.HeaderText = "备注";
            this.COMMENT.Name = "COMMENT";
            this.COMMENT.ReadOnly = true;
            this.COMMENT.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // ROUTEID
            // 
            this.ROUTEID.HeaderText = "路线编号";
            this.ROUTEID.Name = "ROUTEID";
            this.ROUTEID.ReadOnly = true;
            this.ROUTEID.Visible = false;
            // 
            // ROUTEIDX
            // 
            this.ROUTEIDX.HeaderText = "路线内顺序";
            this.ROUTEIDX.Name = "ROUTEIDX";
            this.ROUTEIDX.ReadOnly = true;
            this.ROUTEIDX.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton6,
            this.toolStripSeparator1,
            this.toolStripButton7,
            this.toolStripSeparator3,
            this.toolStripButton10,
            this.toolStripSeparator4,
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(797, 37);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(143, 34);
            this.toolStripButton6.Text = "导出PDF";
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton7
            // 
            this.toolStripButton7.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton7.Image")));
            this.toolStripButton7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton7.Name = "toolStripButton7";
            this.toolStripButton7.Size = new System.Drawing.Size(154, 34);
            this.toolStripButton7.Text = "导出Excel";
            this.toolStripButton7.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton10.Image")));
            this.toolStripButton10.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(95, 34);
            this.toolStripButton10.Text = "打印";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(95, 34);
            this.toolStripButton5.Text = "删除";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 353);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(797, 170);
            this.panel1.TabIndex = 10;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(797, 170);
            this.tabControl1.TabIndex = 10;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label_readme);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.lbl_newCount);
            this.tabPage1.Controls.Add(this.btn_addFromDev);
            this.tabPage1.Controls.Add(this.lbl_readCount);
            this.tabPage1.Controls.Add(this.chk_onlyNew);
            this.tabPage1.ImageIndex = 0;
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(789, 140);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "自动添加卡号";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(207, 46);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(103, 16);
            this.label7.TabIndex = 14;
            this.label7.Text = "发现新卡数量";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(207, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(103, 16);
            this.label6.TabIndex = 13;
            this.label6.Text = "读取记录总数";
            // 
            // lbl_newCount
            // 
            this.lbl_newCount.AutoSize = true;
            this.lbl_newCount.Location = new System.Drawing.Point(334, 47);
            this.lbl_newCount.Name = "lbl_newCount";
            this.lbl_newCount.Size = new System.Drawing.Size(15, 16);
            this.lbl_newCount.TabIndex = 12;
            this.lbl_newCount.Text = "0";
            // 
            // btn_addFromDev
            // 
            this.btn_addFromDev.BackColor = System.Drawing.Color.Transparent;
            this.btn_addFromDev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_addFromDev.Image = ((System.Drawing.Image)(resources.GetObject("btn_addFromDev.Image")));
            this.btn_addFromDev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_addFromDev.Location = new System.Drawing.Point(423, 23);
            this.btn_addFromDev.Name = "btn_addFromDev";
            this.btn_addFromDev.Size = new System.Drawing.Size(158, 44);
            this.btn_addFromDev.TabIndex = 7;
            this.btn_addFromDev.Text = "自动添加点卡";
            this.btn_addFromDev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_addFromDev.UseVisualStyleBackColor = false;
            this.btn_addFromDev.Click += new System.EventHandler(this.btn_addFromDev_Click);
            // 
            // lbl_readCount
            // 
            this.lbl_readCount.AutoSize = true;
            this.lbl_readCount.Location = new System.Drawing.Point(334, 28);
            this.lbl_readCount.Name = "lbl_readCount";
            this.lbl_readCount.Size = new System.Drawing.Size(15, 16);
            this.lbl_readCount.TabIndex = 11;
            this.lbl_readCount.Text = "0";
            // 
            // chk_onlyNew
            // 
            this.chk_onlyNew.AutoSize = true;
            this.chk_onlyNew.Checked = true;
            this.chk_onlyNew.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_onlyNew.Location = new System.Drawing.Point(18, 47);
            this.chk_onlyNew.Name = "chk_onlyNew";
            this.chk_onlyNew.Size = new System.Drawing.Size(106, 20);
            this.chk_onlyNew.TabIndex = 10;
            this.chk_onlyNew.Text = "只读新记录";
            this.chk_onlyNew.UseVisualStyleBackColor = true;
            this.chk_onlyNew.Visible = false;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.btn_add);
            this.tabPage3.Controls.Add(this.cmb_type);
            this.tabPage3.Controls.Add(this.txt_name);
            this.tabPage3.Controls.Add(this.txt_comment);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label2);
            this.tabPage3.Controls.Add(this.txt_cardId);
            this.tabPage3.Controls.Add(this.label1);
            this.tabPage3.ImageIndex = 0;
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(789, 140);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "手动添加卡号";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // btn_add
            // 
            this.btn_add.BackColor = System.Drawing.Color.Transparent;
            this.btn_add.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_add.Image = ((System.Drawing.Image)(resources.GetObject("btn_add.Image")));
            this.btn_add.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_add.Location = new System.Drawing.Point(472, 46);
            this.btn_add.Name = "btn_add";
            this.btn_add.Size = new System.Drawing.Size(150, 44);
            this.btn_add.TabIndex = 16;
            this.btn_add.Text = "手动添加点卡";
            this.btn_add.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_add.UseVisualStyleBackColor = false;
            this.btn_add.Click += new System.EventHandler(this.btn_add_Click);
            // 
            // cmb_type
            // 
            this.cmb_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_type.FormattingEnabled = true;
            this.cmb_type.Items.AddRange(new object[] {
            "地点卡",
            "人员卡"});
            this.cmb_type.Location = new System.Drawing.Point(242, 8);
            this.cmb_type.Name = "cmb_type";
            this.cmb_type.Size = new System.Drawing.Size(144, 24);
            this.cmb_type.TabIndex = 15;
            // 
            // txt_name
            // 
            this.txt_name.Location = new System.Drawing.Point(242, 73);
            this.txt_name.Name = "txt_name";
            this.txt_name.Size = new System.Drawing.Size(144, 26);
            this.txt_name.TabIndex = 14;
            // 
            // txt_comment
            // 
            this.txt_comment.Location = new System.Drawing.Point(242, 105);
            this.txt_comment.Multiline = false;
            this.txt_comment.Name = "txt_comment";
            this.txt_comment.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.txt_comment.Size = new System.Drawing.Size(144, 28);
            this.txt_comment.TabIndex = 18;
            this.txt_comment.Text = "";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(194, 12);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(55, 16);
            this.label3.TabIndex = 12;
            this.label3.Text = "类型：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(195, 110);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 16);
            this.label4.TabIndex = 17;
            this.label4.Text = "备注：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(194, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 16);
            this.label2.TabIndex = 11;
            this.label2.Text = "名称：";
            // 
            // txt_cardId
            // 
            this.txt_cardId.Location = new System.Drawing.Point(242, 41);
            this.txt_cardId.MaxLength = 10;
            this.txt_cardId.Name = "txt_cardId";
            this.txt_cardId.Size = new System.Drawing.Size(144, 26);
            this.txt_cardId.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(194, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 16);
            this.label1.TabIndex = 10;
            this.label1.Text = "卡号：";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cmb_type_m);
            this.tabPage2.Controls.Add(this.txt_name_m);
            this.tabPage2.Controls.Add(this.txt_comment_m);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.txt_cardId_m);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.btn_modify);
            this.tabPage2.ImageIndex = 1;
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(789, 140);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "修改卡号的类型/名称";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // cmb_type_m
            // 
            this.cmb_type_m.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_type_m.FormattingEnabled = true;
            this.cmb_type_m.Items.AddRange(new object[] {
            "地点卡",
            "人员卡"});
            this.cmb_type_m.Location = new System.Drawing.Point(248, 6);
            this.cmb_type_m.Name = "cmb_type_m";
            this.cmb_type_m.Size = new System.Drawing.Size(144, 24);
            this.cmb_type_m.TabIndex = 24;
            // 
            // txt_name_m
            // 
            this.txt_name_m.Location = new System.Drawing.Point(248, 72);
            this.txt_name_m.Name = "txt_name_m";
            this.txt_name_m.Size = new System.Drawing.Size(144, 26);
            this.txt_name_m.TabIndex = 23;
            // 
            // txt_comment_m
            // 
            this.txt_comment_m.Location = new System.Drawing.Point(248, 105);
            this.txt_comment_m.Name = "txt_comment_m";
            this.txt_comment_m.Size = new System.Drawing.Size(144, 30);
            this.txt_comment_m.TabIndex = 27;
            this.txt_comment_m.Text = "";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(200, 10);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 16);
            this.label9.TabIndex = 21;
            this.label9.Text = "类型：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Location = new System.Drawing.Point(199, 112);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(55, 16);
            this.label10.TabIndex = 26;
            this.label10.Text = "备注：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Location = new System.Drawing.Point(199, 77);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 16);
            this.label11.TabIndex = 20;
            this.label11.Text = "名称：";
            // 
            // txt_cardId_m
            // 
            this.txt_cardId_m.Enabled = false;
            this.txt_cardId_m.Location = new System.Drawing.Point(248, 40);
            this.txt_cardId_m.Name = "txt_cardId_m";
            this.txt_cardId_m.Size = new System.Drawing.Size(144, 26);
            this.txt_cardId_m.TabIndex = 22;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Location = new System.Drawing.Point(200, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(55, 16);
            this.label12.TabIndex = 19;
            this.label12.Text = "卡号：";
            // 
            // btn_modify
            // 
            this.btn_modify.BackColor = System.Drawing.Color.Transparent;
            this.btn_modify.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_modify.Image = ((System.Drawing.Image)(resources.GetObject("btn_modify.Image")));
            this.btn_modify.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_modify.Location = new System.Drawing.Point(539, 42);
            this.btn_modify.Name = "btn_modify";
            this.btn_modify.Size = new System.Drawing.Size(133, 51);
            this.btn_modify.TabIndex = 16;
            this.btn_modify.Text = "修改保存";
            this.btn_modify.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btn_modify.UseVisualStyleBackColor = false;
            this.btn_modify.Click += new System.EventHandler(this.btn_modify_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "增加.png");
            this.imageList1.Images.SetKeyName(1, "修改.png");
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(674, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(116, 31);
            this.button1.TabIndex = 11;
            this.button1.Text = "清除路线关联";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.Location = new System.Drawing.Point(518, 0);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(220, 37);
            this.button2.TabIndex = 12;
            this.button2.Text = "同步人员和地点到设备";
            this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 95);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(0, 16);
            this.label5.TabIndex = 15;
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_readme
            // 
            this.label_readme.AllowDrop = true;
            this.label_readme.AutoEllipsis = true;
            this.label_readme.AutoSize = true;
            this.label_readme.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_readme.Location = new System.Drawing.Point(213, 77);
            this.label_readme.MaximumSize = new System.Drawing.Size(360, 0);
            this.label_readme.Name = "label_readme";
            this.label_readme.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label_readme.Size = new System.Drawing.Size(359, 60);
            this.label_readme.TabIndex = 21;
            this.label_readme.Text = "说明：自动读取棒上已记录过的卡号，并把新卡号默认设为新地点卡，免去手工输入卡号的麻烦，但注意如果是人员卡请用户手工修改类型为人员卡。";
            // 
            // frm巡点设置
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(797, 523);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm巡点设置";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "巡点设置 （步骤二：设置人员卡和地点卡）";
            this.Load += new System.EventHandler(this.frmCardManage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
