/*
 * Reads card-scan records from a serial device, stores the new ones in the SQLite tables behind
 * csSQLite, and shows them in a grid. The form also deletes the device's records, sets its clock,
 * reloads every stored record, prints, and exports the grid to Excel. Button handlers open
 * csGlobal.port on the UI thread and start a worker thread. The worker writes command bytes, polls
 * the port queue, reads reply lines, and sends grid and text-box changes back through Invoke. A
 * read runs in this order: a testCMD handshake, a header giving the device ID and record count,
 * range requests of 256 records each, then parsing. Parsing skips records already in READDAT,
 * inserts the rest, and may clear the device or set its clock. The worker and its UI callbacks
 * share state through ReadContext, ReadSession and RecordRow objects.
 */
namespace xungeng
{
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using System.Diagnostics;

    /// <summary>
    /// Every worker here uses the one shared csGlobal.port. The delete and clock buttons check only
    /// dataReadingThread before starting their own thread.
    /// </summary>
    public class frm读取数据 : Form
    {
        private IContainer components = null;
        private TextBox txt_countNew;
        private TextBox txt_countAll;
        private TextBox txt_devId;
        private Label label3;
        private Label label2;
        private Label label1;
        private CheckBox chk_justNewData;
        private Button btn_del;
        private Button btn_print;
        private CheckBox chk_clearAfterRead;
        private Button btn_toExcel;
        private Button btn_read;
        private Button btn_timeSync;
        private GroupBox groupBox1;
        private DataGridView dataGridView1;
        private SaveFileDialog saveFileDialog1;
        private Button button1;
        private BindingSource 读取数据BindingSource;
        /// <summary>
        /// Database helper used by the grid reload on the UI thread, by the read workers directly,
        /// and by the row callbacks that run through Invoke.
        /// </summary>
        private csSQLite sql = new csSQLite();
        private DataSet1 dataSet1;
        private DataGridViewTextBoxColumn ID;
        private DataGridViewTextBoxColumn index;
        private DataGridViewTextBoxColumn TIME;
        private DataGridViewTextBoxColumn DEV;
        private DataGridViewTextBoxColumn cardId;
        private DataGridViewTextBoxColumn PERSON;
        private DataGridViewTextBoxColumn CARD;
        private ProgressBar progressBar1;
        private TextBox textBox1;
        /// <summary>
        /// Number of reply polls allowed for a delete, both in deleteDataThread and in the clear
        /// step after a read. btn_del_Click also makes it the progress bar's maximum, so each poll
        /// fills one step.
        /// </summary>
        private int deletedata_timeout = 25;
        /// <summary>
        /// Kept so that btn_del_Click and btn_timeSync_Click can refuse to start while a read
        /// thread is still alive.
        /// </summary>
        public System.Threading.Thread dataReadingThread;
        public System.Threading.Thread dataDeletingThread;
        public System.Threading.Thread timeSyncingThread;
        /// <summary>
        /// Poll limit for readDataThread_0's single wait. At 200 ms per poll, 4500 polls allow up
        /// to 900 seconds.
        /// </summary>
        private int readdata_timeout = 4500;
        /// <summary>
        /// Upper bound on the record count the device may announce. A larger header count aborts
        /// the read before any range request is sent.
        /// </summary>
        private int MAX_RECORD_COUNT = 100132;
        public DataTable myDT;

        public frm读取数据()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Prepares a value for a single-quoted SQL literal by doubling each quote, so it's becomes
        /// it''s. Null becomes an empty literal. The read workers pass every value through this
        /// before it goes into a READDAT query or insert.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Fills the grid on the UI thread from every READDAT row and resolves device and card
        /// names from the DEVICE and CARD tables. Nothing outside button1 calls it.
        /// </summary>
        private void sqlRefresh()
        {
            // Cleared first, so an empty READDAT leaves an empty grid rather than stale rows.
            this.dataGridView1.Rows.Clear();
            DataTable records = this.sql.get_table_all("READDAT");
            if (records.Rows.Count <= 0)
            {
                return;
            }
            // The progress window opens only when there are records. DoEvents lets it repaint,
            // because this whole loop runs on the UI thread.
            ShowProgress progress = new ShowProgress(false);
            progress.set(1, "正在加载数据库中所有的打卡记录...请等待");
            Application.DoEvents();
            // Device and card tables are loaded once and searched in memory for each record,
            // instead of sending one query per record.
            DataTable devices = this.sql.get_table_all("DEVICE");
            DataTable cards = this.sql.get_table_all("CARD");
            int rowCount = records.Rows.Count;
            int percent = 0;
            for (int i = 0; i < records.Rows.Count; i++)
            {
                // Integer percent of rows done: row 50 of 200 gives 25. Because i stops at
                // rowCount - 1, the value shown never reaches 100.
                percent = (i * 100) / rowCount;
                progress.set(percent, "当前进度 " + percent.ToString() + "%");
                Application.DoEvents();
                // Grid rows are added in step with i, so grid row i holds record i. ID keeps the
                // database key, and index is the 1-based position.
                this.dataGridView1.Rows.Add();
                DataRow row = records.Rows[i];
                this.dataGridView1["ID", i].Value = row["ID"];
                this.dataGridView1["index", i].Value = i + 1;
                this.dataGridView1["TIME", i].Value = row["TIME"];
                string devId = "";
                string devName = "";
                devId = row["DEVID"].ToString();
                
                // An unknown device ID leaves the name empty. If several rows share an ID, the
                // first match is used.
                DataRow[] matches = devices.Select("DEV_ID='" + devId + "'");
                if (matches.Length > 0)
                {
                    devName = matches[0]["DEV_NAME"].ToString();
                }
                this.dataGridView1["DEV", i].Value = devName;
                string cardIdLocation = "";
                string cardIdPerson = "";
                string locationName = "";
                string personName = "";
                cardIdPerson = row["CARDID_PERSON"].ToString();
                cardIdLocation = row["CARDID_LOCATION"].ToString();
                
                // Both the location card and the person card are looked up in CARD. The grid shows
                // the location's card ID next to both names.
                matches = cards.Select("CARDID='" + cardIdLocation + "'");
                if (matches.Length > 0)
                {
                    locationName = matches[0]["NAME"].ToString();
                }
                matches = cards.Select("CARDID='" + cardIdPerson + "'");
                if (matches.Length > 0)
                {
                    personName = matches[0]["NAME"].ToString();
                }
                this.dataGridView1["cardId", i].Value = cardIdLocation;
                this.dataGridView1["PERSON", i].Value = personName;
                this.dataGridView1["CARD", i].Value = locationName;
            }
            progress.close();
        }

        private void frmReadData_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on dataDeletingThread. It sends the delete command, then reads up to
        /// deletedata_timeout reply lines and advances the bar once per line. A line containing
        /// deletedata clears the grid and both counters, and reports success.
        /// </summary>
        public void deleteDataThread()
        {
            // The shared csGlobal counters are set to 0 before the command, as every exchange in
            // this form does.
            csGlobal.cc = 0;
            csGlobal.ccc = 0;
            // Four-byte delete command. The device's reply line must contain deletedata for the
            // delete to count as done.
            byte[] buffer = new byte[] { 0xb2, 0xc1, 0xb3, 0xfd };
            csGlobal.port.Write(buffer, 0, 4);
            // Gives the device 200 ms before the first reply read.
            System.Threading.Thread.Sleep(200);
            // One delegate over the shared DeleteProgress object is built on the first pass and
            // then reused. Invoke waits for the UI, so the bar shows progress.i before the worker
            // increments it.
            MethodInvoker showStep = null;
            DeleteProgress progress = new DeleteProgress {
                form = this,
                i = 0
            };
            while (progress.i < this.deletedata_timeout)
            {
                if (showStep == null)
                {
                    showStep = new MethodInvoker(progress.ShowStep);
                }
                base.Invoke(showStep);
                // Each pass blocks on one reply line. A line without the marker uses up one of the
                // allowed attempts.
                string reply = csGlobal.port.ReadLine();
                if (reply.Contains("deletedata"))
                {
                    base.Invoke(new MethodInvoker(delegate {
                        this.dataGridView1.Rows.Clear();
                        this.txt_countAll.Text = "";
                        this.txt_countNew.Text = "";
                        // The bar is filled to its maximum before the box appears, and set back to
                        // 0 once the box is closed.
                        this.progressBar1.Value = this.deletedata_timeout;
                        MessageBox.Show("删除成功！");
                        this.progressBar1.Value = 0;
                    }));
                    return;
                }
                progress.i++;
            }
            // Reached after deletedata_timeout lines without the marker.
            base.Invoke(new MethodInvoker(delegate {
                this.progressBar1.Value = 0;
                MessageBox.Show("删除失败！@超时");
            }));
        }

        /// <summary>
        /// Asks for confirmation, opens the shared port and starts deleteDataThread. The bar's
        /// maximum is set to the poll limit first, so the step values the worker writes stay within
        /// range.
        /// </summary>
        private void btn_del_Click(object sender, EventArgs e)
        {
            // Not while a read still uses the port.
            if (this.dataReadingThread != null && this.dataReadingThread.IsAlive)
            {
                return;
            }
            this.progressBar1.Maximum = this.deletedata_timeout;
            if (DialogResult.No == MessageBox.Show("你确定要删除吗？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            // IsOpen is checked after Open, and the thread starts only when it reports true.
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                MessageBox.Show("未连接设备！");
                return;
            }
            // The thread is kept in dataDeletingThread, and nothing here waits for it to finish.
            this.dataDeletingThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.deleteDataThread));
            this.dataDeletingThread.Start();
        }

        /// <summary>
        /// Sends the clock command on the calling thread after a testCMD handshake. A nonzero
        /// handshake code is shown, but the command is still sent. Success and a missing reply
        /// marker look the same here. readDataThread calls it when a read ends without the clear
        /// step.
        /// </summary>
        private void syncTime_manual()
        {
            int ack = this.testCMD();
            if (0 != ack)
            {
                MessageBox.Show(" ACK : " + ack.ToString());
            }
            csGlobal.cc = 0;
            csGlobal.ccc = 0;
            // Eleven-byte clock command: four fixed bytes, then year, weekday, month, day, hour,
            // minute and second.
            byte[] buffer = new byte[] { 0xd0, 0xa3, 0xd7, 0xbc, 0, 0, 0, 0, 0, 0, 0 };
            DateTime now = DateTime.Now;
            // Each field is packed as two decimal digits, tens in the high nibble and units in the
            // low one. Year 2024 becomes 24 and then 0x24; minute 9 gives 0x09; second 45 gives
            // 0x45. The weekday byte is the plain DayOfWeek value, 0 for Sunday up to 6.
            buffer[4] = Convert.ToByte((byte)(((((now.Year - 2000) / 10) << 4) + ((now.Year - 2000) % 10))));
            buffer[5] = Convert.ToByte(now.DayOfWeek);
            buffer[6] = Convert.ToByte((byte)((((now.Month / 10) << 4) + (now.Month % 10))));
            buffer[7] = Convert.ToByte((byte)((((now.Day / 10) << 4) + (now.Day % 10))));
            buffer[8] = Convert.ToByte((byte)((((now.Hour / 10) << 4) + (now.Hour % 10))));
            buffer[9] = Convert.ToByte((byte)((((now.Minute / 10) << 4) + (now.Minute % 10))));
            buffer[10] = Convert.ToByte((byte)((((now.Second / 10) << 4) + (now.Second % 10))));
            csGlobal.port.Write(buffer, 0, 11);
            System.Threading.Thread.Sleep(200);
            string reply = csGlobal.port.ReadLine();
            if (reply.Contains("Time_Calib"))
            {
            }
        }

        /// <summary>
        /// Sends the same clock command as syncTime_manual, but with no handshake first, and runs
        /// on timeSyncingThread. One reply line is read after 200 ms, and it must contain
        /// Time_Calib for the success box to appear.
        /// </summary>
        public void syncTimeThread()
        {
            csGlobal.cc = 0;
            csGlobal.ccc = 0;
            byte[] buffer = new byte[] { 0xd0, 0xa3, 0xd7, 0xbc, 0, 0, 0, 0, 0, 0, 0 };
            DateTime now = DateTime.Now;
            buffer[4] = Convert.ToByte((byte)(((((now.Year - 2000) / 10) << 4) + ((now.Year - 2000) % 10))));
            buffer[5] = Convert.ToByte(now.DayOfWeek);
            buffer[6] = Convert.ToByte((byte)((((now.Month / 10) << 4) + (now.Month % 10))));
            buffer[7] = Convert.ToByte((byte)((((now.Day / 10) << 4) + (now.Day % 10))));
            buffer[8] = Convert.ToByte((byte)((((now.Hour / 10) << 4) + (now.Hour % 10))));
            buffer[9] = Convert.ToByte((byte)((((now.Minute / 10) << 4) + (now.Minute % 10))));
            buffer[10] = Convert.ToByte((byte)((((now.Second / 10) << 4) + (now.Second % 10))));
            csGlobal.port.Write(buffer, 0, 11);
            System.Threading.Thread.Sleep(200);
            string reply = csGlobal.port.ReadLine();
            if (reply.Contains("Time_Calib"))
            {
                MessageBox.Show("  同步设备时间-成功！");
            }
            else
            {
                MessageBox.Show("  同步设备时间-失败！");
            }
        }

        /// <summary>
        /// Starts syncTimeThread on an opened port, unless a read thread is still alive.
        /// </summary>
        private void btn_timeSync_Click(object sender, EventArgs e)
        {
            // Not while a read still uses the port.
            if (this.dataReadingThread != null && this.dataReadingThread.IsAlive)
            {
                return;
            }
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                MessageBox.Show("  未连接设备！");
                return;
            }
            this.timeSyncingThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.syncTimeThread));
            this.timeSyncingThread.Start();
        }

        /// <summary>
        /// Opens a modal print form with the form title and the grid converted to a table by
        /// csGlobal.GetDgvToTable.
        /// </summary>
        private void btn_print_Click(object sender, EventArgs e)
        {
            frmPrint print = new frmPrint {
                formName = this.Text,
                dt = csGlobal.GetDgvToTable(this.dataGridView1)
            };
            print.ShowDialog();
        }

        /// <summary>
        /// Writes the grid to an .xls workbook with NPOI: row 0 holds the headers, and each grid
        /// row follows. It then offers to open the file.
        /// </summary>
        private void btn_toExcel_Click(object sender, EventArgs e)
        {
            if ((this.dataGridView1 == null) || (this.dataGridView1.Rows.Count <= 0))
            {
                return;
            }
            // An empty path from csGlobal.savefile ends the export without writing anything.
            string filePath = csGlobal.savefile(this.saveFileDialog1, "xls", "读取数据");
            if (filePath == "")
            {
                return;
            }
            HSSFWorkbook workbook = new HSSFWorkbook();
            Sheet sheet = workbook.CreateSheet("Sheet1");
            NPOI.SS.UserModel.Row row = null;
            NPOI.SS.UserModel.Cell cell = null;
            row = sheet.CreateRow(0);
            // Every grid column gets a cell and hidden ones are left blank, so spreadsheet columns
            // line up with grid columns. The hidden ID column leaves column A empty.
            for (int j = 0; j < this.dataGridView1.Columns.Count; j++)
            {
                cell = row.CreateCell(j);
                if (this.dataGridView1.Columns[j].Visible)
                {
                    cell.SetCellValue(this.dataGridView1.Columns[j].HeaderText);
                }
            }
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                // Data starts at sheet row 1, because row 0 holds the headers.
                row = sheet.CreateRow(i + 1);
                for (int k = 0; k < this.dataGridView1.Columns.Count; k++)
                {
                    cell = row.CreateCell(k);
                    if (this.dataGridView1.Columns[k].Visible)
                    {
                        cell.SetCellValue(this.dataGridView1[k, i].Value.ToString());
                    }
                }
            }
            // FileMode.Create creates the file or overwrites it. The stream is closed before the
            // question, so the file is complete when the user opens it.
            FileStream stream = new FileStream(filePath, FileMode.Create);
            workbook.Write(stream);
            stream.Close();
            if (DialogResult.No == MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            // Opens the saved file with the program the system associates with it.
            Process.Start(filePath);
        }

        /// <summary>
        /// Returns a new table named PlanNew with six string columns and no rows.
        /// </summary>
        public DataTable DataGridViewToTable(DataGridView dgv)
        {
            return new DataTable("PlanNew") { 
                Columns = { "index", "time", "dev", "cardId", "CARD", "person" }
            };
        }

        /// <summary>
        /// Whole seconds from 1970-01-01 00:00 to DateTime.Now, rounded by Convert.ToInt64 and
        /// returned as decimal text. The start is compared with local time, not UTC.
        /// </summary>
        public string GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        /// <summary>
        /// Handshake with the device. It returns 0 only when exactly two lines come back, the first
        /// is non-blank, and the next line read carries Get_SoftVersion. Otherwise it returns -1
        /// for no reply, the line count for 1 or more than 2 lines, -2 for a blank first line, or
        /// -3 for a missing marker.
        /// </summary>
        public int testCMD()
        {
            int cnt = 0;
            int ackCount = 0;
            int waitCount = 10;
            int ret = 0;
            int timeout = 0;
            bool acknowledged = false;
            // Four-byte handshake command.
            byte[] buffer = new byte[] { 0xdc, 0x78, 0xd0, 0xc5 };

            // cnt starts at 0 and is decremented after any attempt that does not get exactly two
            // lines. The loop therefore always makes one attempt.
            while(true)
            {
                // The read buffer is emptied before sending, so the queue counts below reflect
                // only this reply.
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                csGlobal.port.Write(buffer, 0, 4);
                System.Threading.Thread.Sleep(200);
                waitCount = 10;
                // Waits up to 10 further polls of 200 ms for at least two queued lines, about 2.2
                // s including the first sleep.
                while(waitCount-- > 0)
                {
                    if (csGlobal.port.GetQueueNum() >= 2) break;
                    System.Threading.Thread.Sleep(200);
                    timeout++;
                }

                ackCount = csGlobal.port.GetQueueNum();

                if(ackCount == 2)
                {
                    ret = ackCount;
                    acknowledged = true;
                    break;
                }
                else if(ackCount == 0)
                {
                    ret = -1;
                }
                else if(ackCount == 1)
                {
                    // Exactly one line: it is read and shown, and its count becomes the result.
                    MessageBox.Show("ACK len:" + ackCount.ToString() + "[" + csGlobal.port.ReadLine() + "]");
                    ret = ackCount;
                }
                else if(ackCount > 2)
                {
                    // More than two lines: three lines are read into the box, and the count
                    // becomes the result.
                    MessageBox.Show("ACK len:" + ackCount.ToString() + "[" +
                        csGlobal.port.ReadLine() + "][" +
                        csGlobal.port.ReadLine() + "][" +
                        csGlobal.port.ReadLine() + "]");
                    ret = ackCount;
                }

                cnt--;
                if (cnt < 0) break;
            }

            if (acknowledged)
            {
                // After an exact two-line reply, the first line is taken as a version. Text longer
                // than 4 characters keeps its first 4 and shows them; 4 or fewer becomes 0000. A
                // blank line gives -2.
                string pcver = csGlobal.port.ReadLine();
                string versionReply;
                if (string.IsNullOrWhiteSpace(pcver))
                {
                    ret = -2;
                }
                else
                {
                    if (pcver.Length > 4)
                    {
                        pcver = pcver.Substring(0, 4);
                        MessageBox.Show("ACK version?:" + pcver);
                    }
                    else pcver = "0000";

                    // The next line must contain Get_SoftVersion. Then the buffer is cleared and 0
                    // is returned; otherwise the result is -3.
                    versionReply = csGlobal.port.ReadLine();
                    if (versionReply.Contains("Get_SoftVersion"))
                    {
                        csGlobal.port.ClearReadbuf();
                        csGlobal.ccc = 0;
                        ret = 0;
                        return ret;
                    }
                    else
                    {
                        ret = -3;
                    }
                }
            }
            // Every path except success ends here. It also clears the buffer and resets the
            // counter before returning the code.
            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;
            return ret;
        }

        /// <summary>
        /// Runs on dataReadingThread. It performs the handshake, reads the header, fetches records
        /// in 256-line ranges, and checks the total line count. It then parses the lines, stores
        /// each new location record and fills the grid. Finally it clears the device or sets its
        /// clock. Each failure path re-enables the read button through Invoke and shows a message.
        /// </summary>
        public void readDataThread()
        {
            int queueBefore = 0;
            int waitCount = 10;
            string line = "";
            int ret = 0;
            int lastQueue = 0;
            int len_queue;
            int stallCount = 0;
            int retries = 1;
            // A nonzero handshake code is only shown; the read goes on.
            ret = testCMD();
            if ( 0 != ret)
            {
                MessageBox.Show(" ACK : " + ret.ToString());
            }

            MethodInvoker showReadProgress = null;
            MethodInvoker countRecord = null;
            MethodInvoker countNewRecord = null;
            ReadSession session;
            byte[] buffer;
            // The context is shared with each ReadSession and RecordRow, so the UI callbacks see
            // the current count and queue length.
            ReadContext context = new ReadContext
            {
                form = this,
                len_queue = 0
            };

            // Header request loop. With retries at 1 it sends the request at most twice, and it
            // builds a fresh session on each pass.
            while (true)
            {
                csGlobal.cc = 0;
                csGlobal.ccc = 0;
                showReadProgress = null;
                countRecord = null;
                countNewRecord = null;
                session = new ReadSession();
                session.context = context;

                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;

                // Only the first four bytes are sent here. The 12-byte array is reused for the
                // range requests below.
                buffer = new byte[] { 0xb7, 0xc1, 0xca, 0xfd, 0x0, 0x0, 0x0, 0x0, 0xff, 0x0, 0x0, 0x0 };
                csGlobal.port.Write(buffer, 0, 4);
                System.Threading.Thread.Sleep(200);
                waitCount = 10;
                // Up to 10 polls of 200 ms, until at least the two header lines read below are
                // queued.
                while (waitCount-- > 0)
                {
                    context.len_queue = csGlobal.port.GetQueueNum();
                    if (csGlobal.port.GetQueueNum() >= 2) break;

                    System.Threading.Thread.Sleep(200);
                }

                if (csGlobal.port.GetQueueNum() >= 2)
                {
                    break;
                }
                if (retries <= 0)
                {
                    base.Invoke(new MethodInvoker(delegate {
                        this.btn_read.Enabled = true;
                        MessageBox.Show("通讯异常001：请重新拔插数据线后再试！");
                    }));
                    return;
                }
                retries--;
            }

            // The first header line must be exactly 10 characters long. It becomes the device ID
            // that is shown and later stored with each record.
            session.devId_test = csGlobal.port.GetQueueHeader1();
            if (session.devId_test.Length != 10)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常002：请重新拔插数据线后再试！");
                }));
                return;
            }
            base.Invoke(new MethodInvoker(session.ShowDevId));
            // The second header line must have at least 8 characters, because the record count is
            // cut from it.
            line = csGlobal.port.GetQueueHeader2();
            if (line.Length < 8)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            // The count arrives as 8 hex digits, lowest byte first, so the pairs are reversed
            // before parsing. "2C010000" becomes "0000012C", which is 300. Non-hex text is
            // refused like a short line.
            string byte0 = line.Substring(0, 2);
            string byte1 = line.Substring(2, 2);
            string byte2 = line.Substring(4, 2);
            string byte3 = line.Substring(6, 2);
            line = byte3 + byte2 + byte1 + byte0;
            if (!int.TryParse(line, System.Globalization.NumberStyles.HexNumber, null, out context.len))
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            if (context.len > this.MAX_RECORD_COUNT)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("读取记录长度异常：记录长度超出上限！");
                }));
                return;
            }
            base.Invoke(new MethodInvoker(session.ShowDevIdAndCount));
            // Cleared again, so from here on the queue counts only the lines sent for range
            // requests.
            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;
            // Range command: four fixed bytes, then a 4-byte start index and a 4-byte end index
            // that are filled in for each chunk below.
            buffer[0] = 0xb8;
            buffer[1] = 0xc1;
            buffer[2] = 0xca;
            buffer[3] = 0xfd;
            buffer[4] = 0x0;
            buffer[5] = 0x0;
            buffer[6] = 0x0;
            buffer[7] = 0x0;
            buffer[8] = 0xff;
            buffer[9] = 0x0;
            buffer[10] = 0x0;
            buffer[11] = 0x0;
            session.new_record = 0;

            // optimize transmission ways, do transmit 256 bytes per time
            int trans_size = 256;    // bytes per transmission
            // For len 300: trans_num is 1 and trans_diff is 44, giving one full range 0..255 and a
            // last range 256..299. For len 512 there are two full ranges and no remainder.
            int trans_num = context.len / trans_size; // transmission nums
            int trans_diff = context.len % trans_size; // residual redundancy bytes
            int start_index = 0;  // start position of reading
            int crest = trans_size - 1; // end position of reading
            // idx runs up to trans_num inclusive, so a remainder gets its own last request. With
            // no remainder, the last pass breaks before sending.
            for (int idx = 0; idx <= trans_num; idx++)
            {
                queueBefore = csGlobal.port.GetQueueNum();
                waitCount = 20;
                lastQueue = 0;
                stallCount = 0;
                //decide trans_start and trans_end
                if(idx == trans_num)
                {
                    if (trans_diff == 0)
                        break;
                    // The last end index is pulled back to start + trans_diff - 1. For len 300,
                    // crest moves from 511 to 255 and then to 299, giving the range 256..299.
                    crest -= trans_size;
                    crest += trans_diff;
                }
                // BitConverter returns the bytes in machine order, lowest first on little-endian
                // machines, and they go into the command in that order.
                byte[] trans_start = BitConverter.GetBytes(start_index);
                byte[] trans_end = BitConverter.GetBytes(crest);

                buffer[4] = trans_start[0];
                buffer[5] = trans_start[1];
                buffer[6] = trans_start[2];
                buffer[7] = trans_start[3];

                buffer[8] = trans_end[0];
                buffer[9] = trans_end[1];
                buffer[10] = trans_end[2];
                buffer[11] = trans_end[3];

                // Both bounds move forward by 256 before sending, ready for the next chunk.
                start_index += trans_size;
                crest += trans_size;
                csGlobal.port.Write(buffer, 0, 12);

                // Polls up to 20 times. It stops when exactly 256 new lines have arrived since the
                // chunk began, after more than 3 polls with no growth, or when the polls run out.
                // A shorter last chunk never reaches the 256 mark, so it ends by stall or poll
                // limit.
                while (waitCount-- > 0)
                {
                    len_queue = csGlobal.port.GetQueueNum();
                    context.len_queue = len_queue;
                    // new_record holds the raw queue length here, and the new-record box shows it
                    // during the transfer.
                    session.new_record = len_queue;
                    if (stallCount > 3)
                    {
                        break;
                    }
                    // lastQueue holds the queue size from the previous poll of this range, so
                    // stallCount counts polls on which nothing new arrived.
                    if (len_queue == lastQueue)
                    {
                        stallCount++;
                    }

                    if (len_queue - queueBefore == trans_size) break;

                    if (len_queue - queueBefore < trans_size)
                    {
                        lastQueue = len_queue;
                        if (showReadProgress == null)
                        {
                            showReadProgress = new MethodInvoker(session.ShowReadProgress);
                        }
                        base.Invoke(showReadProgress);
                        System.Threading.Thread.Sleep(200);
                    }
                    else
                    {
                        // More lines than this chunk asked for aborts the read.
                        base.Invoke(new MethodInvoker(delegate {
                            this.progressBar1.Value = 99;
                            this.btn_read.Enabled = true;
                            MessageBox.Show("读取记录长度异常：超出预期长度！");
                        }));
                        return;
                    }
                }
            }

            // For an even count, a Readdata line is put into csGlobal.myQ. The parse loop below
            // stops at the first line containing Readdata.
            if (context.len % 2 == 0)
            {
                csGlobal.myQ.Enqueue("Readdata");
            }

            // After InitReadLine2, GetReadLineNum must equal len + 1. Any other count aborts with
            // a missing-records message.
            csGlobal.port.InitReadLine2();
            session.devId = session.devId_test;
            if (context.len + 1 != csGlobal.port.GetReadLineNum())
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("解析失败：记录缺失！请重试");
                }));
                return;
            }
            // From here on, the progress bar counts parsed location records against totalCount.
            base.Invoke(new MethodInvoker(session.BeginDatabaseUpdate));
            session.devName = this.sql.get_devName(session.devId);
            session.cardIdLocation = "";
            session.cardIdLocationName = "";
            string cardIdPerson = "";
            session.cardIdPersonName = "";
            session.countNew = 0;
            session.countAll = 0;
            string timeStamp = this.GetTimeStamp();
            session.totalCount = context.len;
            session.currentCount = 0;
            session.percentCount = 0;

            // Parse loop: one ReadLine2 line per pass, each wrapped in a fresh RecordRow that is
            // handed to the UI delegates.
            while (true)
            {
                RecordRow row = new RecordRow();
                row.session = session;
                row.context = context;
                line = csGlobal.port.ReadLine2();
                if (line.Contains("Readdata"))
                {
                    break;
                }
                // A usable line holds a 10-character card code followed by a 19-character time,
                // 29 characters in all. Shorter lines are skipped.
                if (line.Length < 29)
                {
                    continue;
                }
                string cardCode = line.Substring(0, 10);
                if (string.IsNullOrWhiteSpace(cardCode))
                {
                    continue;
                }
                // When csGlobal.g_isCodec10 is set, the 10-character code goes through
                // csGlobal.code16_code10 before any lookup or insert.
                if(csGlobal.g_isCodec10)
                {
                    cardCode = csGlobal.code16_code10(cardCode);
                }

                row.time = line.Substring(10, 19);
                if (string.IsNullOrWhiteSpace(row.time))
                {
                    continue;
                }
                // Type 1 cards only set the current person. Every other type is a location scan,
                // tied to the latest person seen, or to an empty person before the first one.
                int cardType = this.sql.get_cardType(cardCode);
                if (cardType == 1)
                {
                    cardIdPerson = cardCode;
                    session.cardIdPersonName = this.sql.get_cardName(cardCode);
                    System.Threading.Thread.Sleep(20);
                }
                else
                {
                    session.cardIdLocation = cardCode;
                    // CountRecord advances countAll and the progress bar for every location line,
                    // whether old or new.
                    if (countRecord == null)
                    {
                        countRecord = new MethodInvoker(session.CountRecord);
                    }
                    base.Invoke(countRecord);
     
                    // A record counts as already stored when READDAT holds the same time and
                    // location card. Device and person are not compared.
                    if (this.sql.exitTableField("READDAT", "TIME='" + SqlText(row.time) + "' AND CARDID_LOCATION='" + SqlText(session.cardIdLocation) + "'"))
                    {
                        // Existing records reach the grid only when the only-new box is unchecked.
                        base.Invoke(new MethodInvoker(row.AddExistingRecord));
                    }
                    else
                    {
                        if (countNewRecord == null)
                        {
                            countNewRecord = new MethodInvoker(session.CountNewRecord);
                        }
                        // CountNewRecord runs before AddNewRecord, so countNew already gives the
                        // new row's 1-based number.
                        base.Invoke(countNewRecord);
                        session.cardIdLocationName = this.sql.search("CARD", "NAME", session.cardIdLocation);
                        base.Invoke(new MethodInvoker(row.AddNewRecord));
                        this.sql.execute("PRAGMA synchronous = OFF;INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + SqlText(row.time) + "','" + SqlText(session.devId) + "','" + SqlText(session.cardIdLocation) + "','" + SqlText(cardIdPerson) + "')");
                    }
                }
            }
            timeStamp = this.GetTimeStamp();
            // countNew also rises for existing records shown while only-new is off. Zero therefore
            // means nothing was added to the grid; the device is left as it is, and only the clock
            // is set.
            if (session.countNew == 0)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    this.textBox1.Text = "更新完成，没有发现新记录";
                }));
                MessageBox.Show("   更新完成，没有发现新记录！");
                this.syncTime_manual();
                return;
            }
            // Without the clear option, the read ends by setting the clock.
            if (!this.chk_clearAfterRead.Checked)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    this.textBox1.Text = "更新数据库已完成";
                }));
                MessageBox.Show("   更新数据库已完成！");
                this.syncTime_manual();
                return;
            }
            if (this.chk_clearAfterRead.Checked)
            {
                try
                {
                    // Same four-byte delete command as deleteDataThread, written over the first
                    // bytes of the reused buffer.
                    buffer[0] = 0xb2;
                    buffer[1] = 0xc1;
                    buffer[2] = 0xb3;
                    buffer[3] = 0xfd;
                    csGlobal.port.Write(buffer, 0, 4);
                    // Up to deletedata_timeout polls of 200 ms each. An exception inside a poll is
                    // swallowed, and that poll counts as a miss.
                    for (int i = 0; i < this.deletedata_timeout; i++)
                    {
                        System.Threading.Thread.Sleep(200);
                        try
                        {
                            string reply = csGlobal.port.ReadLine();

                            if (reply.Contains("deletedata"))
                            {
                                base.Invoke(new MethodInvoker(delegate {
                                    this.btn_read.Enabled = true;
                                    this.textBox1.Text = "读取完成，并清除记录成功！";
                                }));
                                MessageBox.Show("读取完成，并清除记录成功！");
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    base.Invoke(new MethodInvoker(delegate {
                        this.btn_read.Enabled = true;
                        this.textBox1.Text = "读取完成！\n@清除超时！";
                    }));
                    MessageBox.Show("读取完成！\n@清除超时");
                }
                catch (Exception)
                {
                    base.Invoke(new MethodInvoker(delegate { this.btn_read.Enabled = true; }));
                    MessageBox.Show("清除记录失败！");
                }
            }
        }

        /// <summary>
        /// Single-request read. It asks for all records at once, waits for the queue to fill, then
        /// reparses the header from the buffered lines and stores records the way readDataThread
        /// does. It differs in three ways: no handshake, no per-line blank or length checks, and no
        /// clock step at the end.
        /// </summary>
        public void readDataThread_0()
        {
            int lastQueue = 0;
            int waitCount = 10;
            string line = "";
            int stallCount = 0;

            MethodInvoker showReadProgress = null;
            MethodInvoker countRecord = null;
            MethodInvoker countNewRecord = null;
            LegacyReadContext context = new LegacyReadContext
            {
                form = this,
                len_queue = 0
            };
            csGlobal.cc = 0;
            csGlobal.ccc = 0;
            LegacyReadSession session = new LegacyReadSession();
            session.context = context;
            csGlobal.port.ClearReadbuf();
            // One four-byte request with no range asks for every record.
            byte[] buffer = new byte[] { 0xb6, 0xc1, 0xca, 0xfd };
            csGlobal.port.Write(buffer, 0, 4);
            System.Threading.Thread.Sleep(200);
            waitCount = 10;
            while (waitCount-- > 0)
            {
                context.len_queue = csGlobal.port.GetQueueNum();
                if (csGlobal.port.GetQueueNum() >= 2) break;
                System.Threading.Thread.Sleep(200);
            }
            // Fails at once if fewer than two header lines arrived within the 10 polls.
            if (csGlobal.port.GetQueueNum() < 2)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常001：请重新拔插数据线后再试！");
                }));
                return;
            }
            session.devId_test = csGlobal.port.GetQueueHeader1();
            if (session.devId_test.Length != 10)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常002：请重新拔插数据线后再试！");
                }));
                return;
            }
            base.Invoke(new MethodInvoker(session.ShowDevId));
            line = csGlobal.port.GetQueueHeader2();
            if (line.Length < 8)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            string byte0 = line.Substring(0, 2);
            string byte1 = line.Substring(2, 2);
            string byte2 = line.Substring(4, 2);
            string byte3 = line.Substring(6, 2);
            line = byte3 + byte2 + byte1 + byte0;
            // Non-hex text is refused like a short line.
            if (!int.TryParse(line, System.Globalization.NumberStyles.HexNumber, null, out context.len))
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            if (context.len > this.MAX_RECORD_COUNT)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("读取记录长度异常：记录长度超出上限！");
                }));
                return;
            }
            base.Invoke(new MethodInvoker(session.ShowDevIdAndCount));
            // Waits up to readdata_timeout polls of 200 ms. It stops after more than 5 polls
            // without growth, allowing 500 ms more for late lines, and aborts if the queue grows
            // past len + 4 lines.
            waitCount = this.readdata_timeout;
            session.new_record = 0;
            while (waitCount-- > 0)
            {
                context.len_queue = csGlobal.port.GetQueueNum();
                // The first three queued lines are not counted as records in the number shown.
                session.new_record = context.len_queue - 3;
                if (stallCount > 5)
                {
                    System.Threading.Thread.Sleep(500);
                    break;
                }
                if (context.len_queue == lastQueue)
                {
                    stallCount++;
                }
                if (context.len_queue <= (context.len + 4))
                {
                    lastQueue = context.len_queue;
                    if (showReadProgress == null)
                    {
                        showReadProgress = new MethodInvoker(session.ShowReadProgress);
                    }
                    base.Invoke(showReadProgress);
                    System.Threading.Thread.Sleep(200);
                }
                else
                {
                    base.Invoke(new MethodInvoker(delegate {
                        this.progressBar1.Value = 99;
                        this.btn_read.Enabled = true;
                        MessageBox.Show("读取记录长度异常：超出预期长度！");
                    }));
                    return;
                }
            }
            // The header is read again through ReadLine2, so devId and len come from the buffered
            // lines. Here the count goes through int.Parse and must be valid hex.
            csGlobal.port.InitReadLine2();
            string header = csGlobal.port.ReadLine2();
            session.devId = header.Substring(0, 10);
            line = csGlobal.port.ReadLine2();
            byte0 = line.Substring(0, 2);
            byte1 = line.Substring(2, 2);
            byte2 = line.Substring(4, 2);
            byte3 = line.Substring(6, 2);
            line = byte3 + byte2 + byte1 + byte0;
            context.len = int.Parse(line, System.Globalization.NumberStyles.HexNumber);
            // Either len + 4 or len + 3 lines are accepted; any other count aborts.
            if ((context.len + 4) != csGlobal.port.GetReadLineNum() && (context.len + 3) != csGlobal.port.GetReadLineNum())
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    MessageBox.Show("解析失败：记录缺失！请重试");
                }));
                return;
            }
            base.Invoke(new MethodInvoker(session.BeginDatabaseUpdate));
            session.devName = this.sql.get_devName(session.devId);
            session.cardIdLocation = "";
            session.cardIdLocationName = "";
            string cardIdPerson = "";
            session.cardIdPersonName = "";
            session.countNew = 0;
            session.countAll = 0;
            string timeStamp = this.GetTimeStamp();
            session.totalCount = context.len;
            session.currentCount = 0;
            session.percentCount = 0;
            
            while (true)
            {
                LegacyRecordRow row = new LegacyRecordRow();
                row.session = session;
                row.context = context;
                line = csGlobal.port.ReadLine2();

                if (line.Contains("Readdata"))
                {
                    break;
                }
                // As in readDataThread, the card code is the first 10 characters and the time the
                // next 19.
                string cardCode = line.Substring(0, 10);

                if(csGlobal.g_isCodec10)
                {
                    cardCode = csGlobal.code16_code10(cardCode);
                }

                row.time = line.Substring(10, 19);
                int cardType = this.sql.get_cardType(cardCode);
                if (cardType == 1)
                {
                    cardIdPerson = cardCode;
                    session.cardIdPersonName = this.sql.get_cardName(cardCode);
                    System.Threading.Thread.Sleep(20);
                }
                else
                {
                    session.cardIdLocation = cardCode;
                    if (countRecord == null)
                    {
                        countRecord = new MethodInvoker(session.CountRecord);
                    }
                    base.Invoke(countRecord);
                    if (this.sql.exitTableField("READDAT", "TIME='" + SqlText(row.time) + "' AND CARDID_LOCATION='" + SqlText(session.cardIdLocation) + "'"))
                    {
                        base.Invoke(new MethodInvoker(row.AddExistingRecord));
                    }
                    else
                    {
                        if (countNewRecord == null)
                        {
                            countNewRecord = new MethodInvoker(session.CountNewRecord);
                        }
                        base.Invoke(countNewRecord);
                        session.cardIdLocationName = this.sql.search("CARD", "NAME", session.cardIdLocation);
                        base.Invoke(new MethodInvoker(row.AddNewRecord));
                        this.sql.execute("PRAGMA synchronous = OFF;INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + SqlText(row.time) + "','" + SqlText(session.devId) + "','" + SqlText(session.cardIdLocation) + "','" + SqlText(cardIdPerson) + "')");
                    }
                }
            }
            timeStamp = this.GetTimeStamp();
            // Unlike readDataThread, none of these endings sets the device clock.
            if (session.countNew == 0)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    this.textBox1.Text = "更新完成，没有发现新记录";
                }));
                MessageBox.Show("   更新完成，没有发现新记录！");
                return;
            }
            if (!this.chk_clearAfterRead.Checked)
            {
                base.Invoke(new MethodInvoker(delegate {
                    this.btn_read.Enabled = true;
                    this.textBox1.Text = "更新数据库已完成";
                }));
                MessageBox.Show("   更新数据库已完成！");
                return;
            }
            else
            {
                try
                {
                    buffer[0] = 0xb2;
                    buffer[1] = 0xc1;
                    buffer[2] = 0xb3;
                    buffer[3] = 0xfd;
                    csGlobal.port.Write(buffer, 0, 4);
                    for (int i = 0; i < this.deletedata_timeout; i++)
                    {
                        System.Threading.Thread.Sleep(200);
                        try
                        {
                            string reply = csGlobal.port.ReadLine();
                            if (reply.Contains("deletedata"))
                            {
                                base.Invoke(new MethodInvoker(delegate {
                                    this.btn_read.Enabled = true;
                                    this.textBox1.Text = "读取完成，并清除记录成功！";
                                }));
                                MessageBox.Show("读取完成，并清除记录成功！");
                                return;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    base.Invoke(new MethodInvoker(delegate {
                        this.btn_read.Enabled = true;
                        this.textBox1.Text = "读取完成！\n@清除超时！";
                    }));
                    MessageBox.Show("读取完成！\n@清除超时");
                }
                catch (Exception)
                {
                    base.Invoke(new MethodInvoker(delegate { this.btn_read.Enabled = true; }));
                    MessageBox.Show("清除记录失败！");
                }
            }
        }

        /// <summary>
        /// Resets the counters and bar to 0..100, opens the port and starts readDataThread.
        /// </summary>
        private void btn_read_Click(object sender, EventArgs e)
        {
            // The button stays disabled until the worker re-enables it through Invoke in its
            // ending or error messages.
            this.btn_read.Enabled = false;
            this.txt_countAll.Text = "0";
            this.txt_countNew.Text = "0";
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = 100;
            this.textBox1.Text = "正在读取记录...";
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                this.btn_read.Enabled = true;
                MessageBox.Show("请连接设备！");
                return;
            }

            // This starts readDataThread, not readDataThread_0.
            this.dataReadingThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.readDataThread));
            this.dataReadingThread.Start();

        }

        /// <summary>
        /// Reloads every stored record into the grid.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.sqlRefresh();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the components container only when disposing is true, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The grid column names set here are ID, index, TIME, DEV, cardId,
        /// PERSON and CARD, the keys used to set cells. progressBar1 starts with a maximum of 25,
        /// the same as deletedata_timeout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm读取数据));
            this.chk_clearAfterRead = new System.Windows.Forms.CheckBox();
            this.btn_toExcel = new System.Windows.Forms.Button();
            this.btn_read = new System.Windows.Forms.Button();
            this.txt_countNew = new System.Windows.Forms.TextBox();
            this.txt_countAll = new System.Windows.Forms.TextBox();
            this.txt_devId = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chk_justNewData = new System.Windows.Forms.CheckBox();
            this.btn_del = new System.Windows.Forms.Button();
            this.btn_timeSync = new System.Windows.Forms.Button();
            this.btn_print = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dataSet1 = new xungeng.DataSet1();
            this.读取数据BindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DEV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PERSON = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CARD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.读取数据BindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // chk_clearAfterRead
            // 
            this.chk_clearAfterRead.AutoSize = true;
            this.chk_clearAfterRead.Location = new System.Drawing.Point(12, 471);
            this.chk_clearAfterRead.Name = "chk_clearAfterRead";
            this.chk_clearAfterRead.Size = new System.Drawing.Size(126, 16);
            this.chk_clearAfterRead.TabIndex = 12;
            this.chk_clearAfterRead.Text = "上传完成 清除数据";
            this.chk_clearAfterRead.UseVisualStyleBackColor = true;
            // 
            // btn_toExcel
            // 
            this.btn_toExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_toExcel.Image = ((System.Drawing.Image)(resources.GetObject("btn_toExcel.Image")));
            this.btn_toExcel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_toExcel.Location = new System.Drawing.Point(15, 85);
            this.btn_toExcel.Name = "btn_toExcel";
            this.btn_toExcel.Size = new System.Drawing.Size(160, 39);
            this.btn_toExcel.TabIndex = 11;
            this.btn_toExcel.Text = "    导出Excel";
            this.btn_toExcel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_toExcel.UseVisualStyleBackColor = true;
            this.btn_toExcel.Click += new System.EventHandler(this.btn_toExcel_Click);
            // 
            // btn_read
            // 
            this.btn_read.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_read.Image = ((System.Drawing.Image)(resources.GetObject("btn_read.Image")));
            this.btn_read.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_read.Location = new System.Drawing.Point(15, 40);
            this.btn_read.Name = "btn_read";
            this.btn_read.Size = new System.Drawing.Size(160, 39);
            this.btn_read.TabIndex = 10;
            this.btn_read.Text = "    读取巡检记录";
            this.btn_read.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_read.UseVisualStyleBackColor = true;
            this.btn_read.Click += new System.EventHandler(this.btn_read_Click);
            // 
            // txt_countNew
            // 
            this.txt_countNew.Location = new System.Drawing.Point(75, 404);
            this.txt_countNew.Name = "txt_countNew";
            this.txt_countNew.Size = new System.Drawing.Size(100, 26);
            this.txt_countNew.TabIndex = 9;
            // 
            // txt_countAll
            // 
            this.txt_countAll.Location = new System.Drawing.Point(75, 374);
            this.txt_countAll.Name = "txt_countAll";
            this.txt_countAll.Size = new System.Drawing.Size(100, 26);
            this.txt_countAll.TabIndex = 8;
            // 
            // txt_devId
            // 
            this.txt_devId.Location = new System.Drawing.Point(75, 345);
            this.txt_devId.Name = "txt_devId";
            this.txt_devId.Size = new System.Drawing.Size(100, 26);
            this.txt_devId.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 407);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "新记录：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 377);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "总记录：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 348);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "机器号：";
            // 
            // chk_justNewData
            // 
            this.chk_justNewData.AutoSize = true;
            this.chk_justNewData.Checked = true;
            this.chk_justNewData.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chk_justNewData.Location = new System.Drawing.Point(12, 445);
            this.chk_justNewData.Name = "chk_justNewData";
            this.chk_justNewData.Size = new System.Drawing.Size(84, 16);
            this.chk_justNewData.TabIndex = 3;
            this.chk_justNewData.Text = "只读新记录";
            this.chk_justNewData.UseVisualStyleBackColor = true;
            // 
            // btn_del
            // 
            this.btn_del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_del.Image = ((System.Drawing.Image)(resources.GetObject("btn_del.Image")));
            this.btn_del.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_del.Location = new System.Drawing.Point(15, 220);
            this.btn_del.Name = "btn_del";
            this.btn_del.Size = new System.Drawing.Size(160, 39);
            this.btn_del.TabIndex = 1;
            this.btn_del.Text = "    删除设备记录";
            this.btn_del.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_del.UseVisualStyleBackColor = true;
            this.btn_del.Click += new System.EventHandler(this.btn_del_Click);
            // 
            // btn_timeSync
            // 
            this.btn_timeSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_timeSync.Image = ((System.Drawing.Image)(resources.GetObject("btn_timeSync.Image")));
            this.btn_timeSync.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_timeSync.Location = new System.Drawing.Point(15, 175);
            this.btn_timeSync.Name = "btn_timeSync";
            this.btn_timeSync.Size = new System.Drawing.Size(160, 39);
            this.btn_timeSync.TabIndex = 0;
            this.btn_timeSync.Text = "    同步设备时间";
            this.btn_timeSync.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_timeSync.UseVisualStyleBackColor = true;
            this.btn_timeSync.Click += new System.EventHandler(this.btn_timeSync_Click);
            // 
            // btn_print
            // 
            this.btn_print.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_print.Image = ((System.Drawing.Image)(resources.GetObject("btn_print.Image")));
            this.btn_print.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_print.Location = new System.Drawing.Point(15, 130);
            this.btn_print.Name = "btn_print";
            this.btn_print.Size = new System.Drawing.Size(160, 39);
            this.btn_print.TabIndex = 0;
            this.btn_print.Text = "    打印";
            this.btn_print.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btn_print.UseVisualStyleBackColor = true;
            this.btn_print.Click += new System.EventHandler(this.btn_print_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.index,
            this.TIME,
            this.DEV,
            this.cardId,
            this.PERSON,
            this.CARD});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(201, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(752, 568);
            this.dataGridView1.TabIndex = 10;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Controls.Add(this.progressBar1);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.chk_clearAfterRead);
            this.groupBox1.Controls.Add(this.btn_toExcel);
            this.groupBox1.Controls.Add(this.btn_print);
            this.groupBox1.Controls.Add(this.btn_read);
            this.groupBox1.Controls.Add(this.btn_timeSync);
            this.groupBox1.Controls.Add(this.txt_countNew);
            this.groupBox1.Controls.Add(this.btn_del);
            this.groupBox1.Controls.Add(this.txt_countAll);
            this.groupBox1.Controls.Add(this.chk_justNewData);
            this.groupBox1.Controls.Add(this.txt_devId);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(201, 568);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "功能表";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox1.Location = new System.Drawing.Point(15, 296);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(160, 45);
            this.textBox1.TabIndex = 15;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(15, 272);
            this.progressBar1.Maximum = 25;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(160, 18);
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 14;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(75, 521);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(118, 35);
            this.button1.TabIndex = 13;
            this.button1.Text = "加载历史数据";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "DataSet1";
            this.dataSet1.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // 读取数据BindingSource
            // 
            this.读取数据BindingSource.DataMember = "读取数据";
            this.读取数据BindingSource.DataSource = this.dataSet1;
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.ReadOnly = true;
            this.ID.Visible = false;
            // 
            // index
            // 
            this.index.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.index.DataPropertyName = "index";
            this.index.HeaderText = "序号";
            this.index.Name = "index";
            this.index.ReadOnly = true;
            this.index.Width = 65;
            // 
            // TIME
            // 
            this.TIME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TIME.DataPropertyName = "TIME";
            this.TIME.HeaderText = "巡检时间";
            this.TIME.Name = "TIME";
            this.TIME.ReadOnly = true;
            this.TIME.Width = 170;
            // 
            // DEV
            // 
            this.DEV.DataPropertyName = "DEV";
            this.DEV.HeaderText = "巡检器";
            this.DEV.Name = "DEV";
            this.DEV.ReadOnly = true;
            // 
            // cardId
            // 
            this.cardId.DataPropertyName = "cardId";
            this.cardId.HeaderText = "巡点编码";
            this.cardId.Name = "cardId";
            this.cardId.ReadOnly = true;
            // 
            // PERSON
            // 
            this.PERSON.DataPropertyName = "PERSON";
            this.PERSON.HeaderText = "人员";
            this.PERSON.Name = "PERSON";
            this.PERSON.ReadOnly = true;
            // 
            // CARD
            // 
            this.CARD.DataPropertyName = "CARD";
            this.CARD.HeaderText = "巡更点";
            this.CARD.Name = "CARD";
            this.CARD.ReadOnly = true;
            // 
            // frm读取数据
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(953, 568);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm读取数据";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "读取数据";
            this.Load += new System.EventHandler(this.frmReadData_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.读取数据BindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Shared between deleteDataThread and its UI delegate. i is the attempt count, and
        /// ShowStep sets the bar to i + 1, from 1 up to 25 against a maximum of 25.
        /// </summary>
        private sealed class DeleteProgress
        {
            public int i;
            public frm读取数据 form;

            public void ShowStep()
            {
                this.form.progressBar1.Value = this.i + 1;
            }
        }

        /// <summary>
        /// len is the record count from the header, and len_queue the latest queue length. The
        /// worker writes both, and ReadSession's UI methods read them.
        /// </summary>
        private sealed class ReadContext
        {
            public int len;
            public int len_queue;
            public frm读取数据 form;
        }

        /// <summary>
        /// Per-read state that the worker fills and the UI methods display. Every method here is
        /// run through Invoke, so it reads values the worker set just before the call.
        /// </summary>
        private sealed class ReadSession
        {
            public frm读取数据.ReadContext context;
            public string devId_test;
            public int new_record;
            public string devId;
            public string devName;
            public string cardIdLocation;
            public string cardIdLocationName;
            public string cardIdPersonName;
            public int countNew;
            public int countAll;
            public int totalCount;
            public int currentCount;
            public int percentCount;

            public void ShowDevId()
            {
                this.context.form.txt_devId.Text = this.devId_test;
            }

            public void ShowDevIdAndCount()
            {
                this.context.form.txt_devId.Text = this.devId_test;
                this.context.form.txt_countAll.Text = this.context.len.ToString();
            }

            /// <summary>
            /// Percent of queued lines against len, capped at 100: 150 queued lines out of 300
            /// gives 50.
            /// </summary>
            public void ShowReadProgress()
            {
                int percent = (this.context.len_queue * 100) / this.context.len;
                if (percent > 100)
                {
                    percent = 100;
                }
                this.context.form.progressBar1.Value = percent;
                this.context.form.txt_countNew.Text = this.new_record.ToString();
            }

            /// <summary>
            /// Resets the bar to 0..100 and clears the grid before record rows are added. This lets
            /// grid row indices follow countNew from 1.
            /// </summary>
            public void BeginDatabaseUpdate()
            {
                this.context.form.textBox1.Text = "读取记录已完成，  正在更新数据库...";
                this.context.form.progressBar1.Value = 0;
                this.context.form.progressBar1.Maximum = 100;
                this.context.form.txt_devId.Text = this.devId;
                this.context.form.txt_countNew.Text = "0";
                this.context.form.dataGridView1.Rows.Clear();
            }

            /// <summary>
            /// Percent is countAll * 100 / totalCount: the 30th of 300 records gives 10.
            /// </summary>
            public void CountRecord()
            {
                this.countAll++;
                this.context.form.txt_countAll.Text = this.countAll.ToString();
                this.currentCount = this.countAll;
                this.percentCount = (this.currentCount * 100) / this.totalCount;
                this.context.form.progressBar1.Value = this.percentCount;
            }

            public void CountNewRecord()
            {
                this.countNew++;
                this.context.form.txt_countNew.Text = this.countNew.ToString();
            }
        }

        /// <summary>
        /// Holds one parsed line. Its time is its own field, while device, card and person names
        /// come from the shared session. Invoke waits, so these are the values the worker just set.
        /// </summary>
        private sealed class RecordRow
        {
            public frm读取数据.ReadSession session;
            public frm读取数据.ReadContext context;
            public string time;

            /// <summary>
            /// Runs only when the only-new box is unchecked. It raises countNew, looks up the
            /// location name, and writes the row at index countNew - 1, so existing and new records
            /// share one numbering.
            /// </summary>
            public void AddExistingRecord()
            {
                if (!this.context.form.chk_justNewData.Checked)
                {
                    this.session.countNew++;
                    this.context.form.txt_countNew.Text = this.session.countNew.ToString();
                    this.session.cardIdLocationName = this.context.form.sql.search("CARD", "NAME", this.session.cardIdLocation);
                    this.context.form.dataGridView1.Rows.Add();
                    this.context.form.dataGridView1["index", this.session.countNew - 1].Value = this.session.countNew;
                    this.context.form.dataGridView1["time", this.session.countNew - 1].Value = this.time;
                    this.context.form.dataGridView1["dev", this.session.countNew - 1].Value = this.session.devName;
                    this.context.form.dataGridView1["cardId", this.session.countNew - 1].Value = this.session.cardIdLocation;
                    this.context.form.dataGridView1["CARD", this.session.countNew - 1].Value = this.session.cardIdLocationName;
                    this.context.form.dataGridView1["person", this.session.countNew - 1].Value = this.session.cardIdPersonName;
                }
            }

            /// <summary>
            /// Relies on CountNewRecord having raised countNew first. The row goes to index
            /// countNew - 1, with countNew as its 1-based number.
            /// </summary>
            public void AddNewRecord()
            {
                this.context.form.dataGridView1.Rows.Add();
                this.context.form.dataGridView1["index", this.session.countNew - 1].Value = this.session.countNew;
                this.context.form.dataGridView1["time", this.session.countNew - 1].Value = this.time;
                this.context.form.dataGridView1["dev", this.session.countNew - 1].Value = this.session.devName;
                this.context.form.dataGridView1["cardId", this.session.countNew - 1].Value = this.session.cardIdLocation;
                this.context.form.dataGridView1["CARD", this.session.countNew - 1].Value = this.session.cardIdLocationName;
                this.context.form.dataGridView1["person", this.session.countNew - 1].Value = this.session.cardIdPersonName;
            }
        }


        /// <summary>
        /// Same fields as ReadContext, used by readDataThread_0.
        /// </summary>
        private sealed class LegacyReadContext
        {
            public int len;
            public int len_queue;
            public frm读取数据 form;
        }

        /// <summary>
        /// Same fields and methods as ReadSession, except that ShowReadProgress divides by len + 3.
        /// </summary>
        private sealed class LegacyReadSession
        {
            public frm读取数据.LegacyReadContext context;
            public string devId_test;
            public int new_record;
            public string devId;
            public string devName;
            public string cardIdLocation;
            public string cardIdLocationName;
            public string cardIdPersonName;
            public int countNew;
            public int countAll;
            public int totalCount;
            public int currentCount;
            public int percentCount;

            public void ShowDevId()
            {
                this.context.form.txt_devId.Text = this.devId_test;
            }

            public void ShowDevIdAndCount()
            {
                this.context.form.txt_devId.Text = this.devId_test;
                this.context.form.txt_countAll.Text = this.context.len.ToString();
            }

            /// <summary>
            /// Divides by len + 3, counting the header lines: for len 97, 50 queued lines give 5000
            /// / 100 = 50.
            /// </summary>
            public void ShowReadProgress()
            {
                // The queue may hold len + 4 lines, so the percent is capped at 100.
                this.context.form.progressBar1.Value = Math.Min((this.context.len_queue * 100) / (this.context.len + 3), 100);
                this.context.form.txt_countNew.Text = this.new_record.ToString();
            }

            public void BeginDatabaseUpdate()
            {
                this.context.form.textBox1.Text = "读取记录已完成，  正在更新数据库...";
                this.context.form.progressBar1.Value = 0;
                this.context.form.progressBar1.Maximum = 100;
                this.context.form.txt_devId.Text = this.devId;
                this.context.form.txt_countNew.Text = "0";
                this.context.form.dataGridView1.Rows.Clear();
            }

            public void CountRecord()
            {
                this.countAll++;
                this.context.form.txt_countAll.Text = this.countAll.ToString();
                this.currentCount = this.countAll;
                this.percentCount = (this.currentCount * 100) / this.totalCount;
                this.context.form.progressBar1.Value = this.percentCount;
            }

            public void CountNewRecord()
            {
                this.countNew++;
                this.context.form.txt_countNew.Text = this.countNew.ToString();
            }
        }

        /// <summary>
        /// Same as RecordRow, but tied to LegacyReadSession and LegacyReadContext.
        /// </summary>
        private sealed class LegacyRecordRow
        {
            public frm读取数据.LegacyReadSession session;
            public frm读取数据.LegacyReadContext context;
            public string time;

            public void AddExistingRecord()
            {
                if (!this.context.form.chk_justNewData.Checked)
                {
                    this.session.countNew++;
                    this.context.form.txt_countNew.Text = this.session.countNew.ToString();
                    this.session.cardIdLocationName = this.context.form.sql.search("CARD", "NAME", this.session.cardIdLocation);
                    this.context.form.dataGridView1.Rows.Add();
                    this.context.form.dataGridView1["index", this.session.countNew - 1].Value = this.session.countNew;
                    this.context.form.dataGridView1["time", this.session.countNew - 1].Value = this.time;
                    this.context.form.dataGridView1["dev", this.session.countNew - 1].Value = this.session.devName;
                    this.context.form.dataGridView1["cardId", this.session.countNew - 1].Value = this.session.cardIdLocation;
                    this.context.form.dataGridView1["CARD", this.session.countNew - 1].Value = this.session.cardIdLocationName;
                    this.context.form.dataGridView1["person", this.session.countNew - 1].Value = this.session.cardIdPersonName;
                }
            }

            public void AddNewRecord()
            {
                this.context.form.dataGridView1.Rows.Add();
                this.context.form.dataGridView1["index", this.session.countNew - 1].Value = this.session.countNew;
                this.context.form.dataGridView1["time", this.session.countNew - 1].Value = this.time;
                this.context.form.dataGridView1["dev", this.session.countNew - 1].Value = this.session.devName;
                this.context.form.dataGridView1["cardId", this.session.countNew - 1].Value = this.session.cardIdLocation;
                this.context.form.dataGridView1["CARD", this.session.countNew - 1].Value = this.session.cardIdLocationName;
                this.context.form.dataGridView1["person", this.session.countNew - 1].Value = this.session.cardIdPersonName;
            }
        }
    }
}
