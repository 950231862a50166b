/*
 * Reads patrol records from a device on csGlobal.port, stores the new ones in the READDAT table
 * and shows them in dataGridView1. The read, delete and time-sync jobs each run on a worker thread
 * that writes byte commands, polls the port's line queue and hands every UI change to the form
 * thread through Invoke. readDataThread probes the device with testCMD, reads a header with the
 * device id and record count, asks for the records in 256-record blocks and then parses each line,
 * checking READDAT for the same TIME and location card before inserting. Card and device names
 * come from the DEVICE and CARD tables in sql; records are stored through sql2. The same grid is
 * also filled from stored history by sqlRefresh and exported to .xls with NPOI.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using NPOI.HSSF.UserModel;

namespace xungeng
{
    public partial class frm读取数据 : Form
    {
        /// <summary>
        /// Checked by the delete and time-sync buttons, which do nothing while this thread is
        /// alive, so a read never shares the port with another command.
        /// </summary>
        public Thread dataReadingThread;
        public Thread dataDeletingThread;
        public Thread timeSyncingThread;
        public DataTable myDT;
        /// <summary>
        /// Holds the DEVICE and CARD tables used to turn device ids and card codes into names and
        /// card types.
        /// </summary>
        private csSQLite sql = new csSQLite();
        /// <summary>
        /// Holds the READDAT table, where read records are looked up for duplicates and inserted.
        /// </summary>
        private csSQLite_Record sql2 = new csSQLite_Record();

        /// <summary>
        /// Number of times a "deletedata" reply is polled for; it is also the progress bar maximum
        /// during deletion. In the clear-after-read path each poll sleeps 200 ms, so that wait is
        /// about 5 seconds.
        /// </summary>
        private int deletedata_timeout = 25;
        /// <summary>
        /// Poll count for readDataThread_0 only; with a 200 ms sleep per poll that is up to 900
        /// seconds.
        /// </summary>
        private int readdata_timeout = 4500;

        /// <summary>
        /// Upper bound for the record count in the device header; a larger count ends the read
        /// before any records are requested.
        /// </summary>
        private int MAX_RECORD_COUNT = 100132;

        public frm读取数据()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' literal in a
        /// DataTable.Select filter or a SQLite statement; for example O'Neil becomes O''Neil. A
        /// null input is returned as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Rebuilds the grid from every stored READDAT row, resolving device and card names from
        /// the tables in sql. It runs on the UI thread, so it calls Application.DoEvents after each
        /// progress update to let the window repaint.
        /// </summary>
        private void sqlRefresh()
        {
            // The grid is emptied first, so an empty READDAT leaves an empty grid instead of the
            // previous rows.
            dataGridView1.Rows.Clear();

            DataTable records = this.sql2.get_table_all("READDAT");
            if (records.Rows.Count <= 0) return;

            // The progress window is created only after the empty check, so nothing appears when
            // there is no history.
            ShowProgress myP = new ShowProgress(false);
            myP.set(1, "正在加载数据库中所有的打卡记录...请等待");
            Application.DoEvents();

            // Both lookup tables are loaded once and then searched in memory for each record,
            // instead of one query per record.
            DataTable devices = this.sql.get_table_all("DEVICE");
            DataTable cards = this.sql.get_table_all("CARD");

            int count = records.Rows.Count;
            int percent = 0;
            for (int i = 0; i < records.Rows.Count; i++) 
            {
                // Integer percent of rows already handled; with 400 rows the last pass gives 399 *
                // 100 / 400 = 99, so 100 is never shown before the window closes.
                percent = i * 100 / count;
                myP.set(percent, "当前进度 " + percent.ToString() + "%");
                Application.DoEvents();

                dataGridView1.Rows.Add();
                DataRow row = records.Rows[i];
                dataGridView1["ID", i].Value = row["ID"];
                dataGridView1["index", i].Value = i+1;
                dataGridView1["TIME", i].Value = row["TIME"];
                string devId = "";
                string devName = "";
                devId = row["DEVID"].ToString();
                // A device id with no DEVICE row leaves the DEV cell as an empty string.
                DataRow[] drs = devices.Select("DEV_ID='" + SqlText(devId) + "'");
                if (drs.Length > 0) 
                {
                    devName = drs[0]["DEV_NAME"].ToString();
                }
                dataGridView1["DEV", i].Value = devName;

                string cardId = "";
                string cardName = "";
                string personId = "";
                string personName = "";
                personId = row["CARDID_PERSON"].ToString();
                cardId = row["CARDID_LOCATION"].ToString();
                // Location and person codes are both looked up in the CARD table; each name stays
                // empty when no row matches.
                drs = cards.Select("CARDID='" + SqlText(cardId) + "'");
                if(drs.Length>0)
                {
                    cardName = drs[0]["NAME"].ToString();
                }
                drs = cards.Select("CARDID='" + SqlText(personId) + "'");
                if (drs.Length > 0)
                {
                    personName = drs[0]["NAME"].ToString();
                }
                dataGridView1["cardId", i].Value = cardId;
                dataGridView1["PERSON", i].Value = personName;
                dataGridView1["CARD", i].Value = cardName;
            }

            myP.close();
        }
        private void frmReadData_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on a worker thread: sends the 4-byte delete command and then waits for a reply line
        /// containing "deletedata". On success the grid and the count boxes are cleared; if no pass
        /// sees the reply, a timeout message is shown and the bar is reset.
        /// </summary>
        public void deleteDataThread()
        {
            csGlobal.cc = 0;
            csGlobal.ccc = 0;

            byte[] b = new byte[4] { 0xb2, 0xc1, 0xb3, 0xfd };
            csGlobal.port.Write(b, 0, 4);
            System.Threading.Thread.Sleep(200);
            // Each pass waits only as long as port.ReadLine takes; there is no sleep inside the
            // loop, so the 25 passes are not a fixed length of time.
            for (int i = 0; i < deletedata_timeout; i++)
            {
                // Invoke blocks until the UI thread has run the delegate, so the captured loop
                // variable i is read before the loop moves on; i + 1 goes from 1 to 25 and fits
                // the maximum set in btn_del_Click.
                this.Invoke(new MethodInvoker(() =>
                {
                    this.progressBar1.Value = (i + 1);
                }));

                if (csGlobal.port.ReadLine().Contains("deletedata"))
                {
                    this.Invoke(new MethodInvoker(() => 
                    {
                        this.dataGridView1.Rows.Clear();
                        this.txt_countAll.Text = "";
                        this.txt_countNew.Text = "";
                        this.progressBar1.Value = deletedata_timeout;
                        System.Windows.Forms.MessageBox.Show("删除成功！");
                        this.progressBar1.Value = 0;
                    }));
                    return;
                }
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.progressBar1.Value = 0;
                System.Windows.Forms.MessageBox.Show("删除失败！@超时");
            }));
        }

        /// <summary>
        /// Starts deleteDataThread after the user confirms and the port opens.
        /// </summary>
        private void btn_del_Click(object sender, EventArgs e)
        {
            // Not while a read still uses the port.
            if (dataReadingThread != null && dataReadingThread.IsAlive)
                return;
            // Set before the thread starts, so progress values 1 to deletedata_timeout are in
            // range.
            this.progressBar1.Maximum = deletedata_timeout;
            if (DialogResult.No == MessageBox.Show("你确定要删除吗？", "警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            // Open is called first and IsOpen decides whether a device is there; the worker only
            // starts when the port reports open.
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                System.Windows.Forms.MessageBox.Show("未连接USB设备！");
                return;
            }

            dataDeletingThread = new Thread(deleteDataThread);
            dataDeletingThread.Start();
        }

        /// <summary>
        /// Same time-sync command as syncTimeThread, preceded by a testCMD probe, and called at the
        /// end of readDataThread. A nonzero probe status is shown but the command is still sent.
        /// </summary>
        private void syncTime_manual()
        {
            // testCMD clears the read buffer and consumes its own reply lines, so the time-sync
            // reply read below is not mixed with the probe's.
            int status = testCMD();
            if (status != 0)
            {
                MessageBox.Show(" ACK : " + status.ToString());
            }

            csGlobal.cc = 0;
            csGlobal.ccc = 0;

            byte[] b = new byte[11];
            b[0] = 0xd0;
            b[1] = 0xa3;
            b[2] = 0xd7;
            b[3] = 0xbc;
            DateTime dt = DateTime.Now;
            // Each date field is sent as two-digit BCD, one decimal digit per nibble: minute 59
            // gives (5 << 4) + 9 = 0x59. The year is sent as its offset from 2000; a year before
            // 2000 makes the value negative and Convert.ToByte throws OverflowException.
            b[4] = Convert.ToByte(((dt.Year - 2000) / 10 << 4) + ((dt.Year - 2000) % 10));
            b[5] = Convert.ToByte(dt.DayOfWeek);
            b[6] = Convert.ToByte(((dt.Month) / 10 << 4) + ((dt.Month) % 10));
            b[7] = Convert.ToByte(((dt.Day) / 10 << 4) + ((dt.Day) % 10));
            b[8] = Convert.ToByte(((dt.Hour) / 10 << 4) + ((dt.Hour) % 10));
            b[9] = Convert.ToByte(((dt.Minute) / 10 << 4) + ((dt.Minute) % 10));
            b[10] = Convert.ToByte(((dt.Second) / 10 << 4) + ((dt.Second) % 10));

            csGlobal.port.Write(b, 0, 11);
            System.Threading.Thread.Sleep(200);

            // Reading the line consumes the device's reply; no message is shown for it here.
            csGlobal.port.ReadLine().Contains("Time_Calib");
        }
        /// <summary>
        /// Worker-thread version of the time sync started by btn_timeSync_Click: four fixed command
        /// bytes, then year, weekday, month, day, hour, minute and second from the local clock.
        /// </summary>
        public void syncTimeThread()
        {
            csGlobal.cc = 0;
            csGlobal.ccc = 0;

            byte[] b = new byte[11];
            b[0] = 0xd0;
            b[1] = 0xa3;
            b[2] = 0xd7;
            b[3] = 0xbc;
            DateTime dt = DateTime.Now;
            b[4] = Convert.ToByte(((dt.Year - 2000) / 10 << 4) + ((dt.Year - 2000) % 10));
            // DayOfWeek is converted to its enum number, 0 for Sunday through 6 for Saturday, and
            // is not BCD-encoded.
            b[5] = Convert.ToByte(dt.DayOfWeek);
            b[6] = Convert.ToByte(((dt.Month) / 10 << 4) + ((dt.Month) % 10));
            b[7] = Convert.ToByte(((dt.Day) / 10 << 4) + ((dt.Day) % 10));
            b[8] = Convert.ToByte(((dt.Hour) / 10 << 4) + ((dt.Hour) % 10));
            b[9] = Convert.ToByte(((dt.Minute) / 10 << 4) + ((dt.Minute) % 10));
            b[10] = Convert.ToByte(((dt.Second) / 10 << 4) + ((dt.Second) % 10));

            csGlobal.port.Write(b, 0, 11);
            System.Threading.Thread.Sleep(200);

            // Success depends only on the first line read after the 200 ms wait containing
            // "Time_Calib"; the message box is shown from the worker thread.
            if (csGlobal.port.ReadLine().Contains("Time_Calib"))
            {
                System.Windows.Forms.MessageBox.Show("  同步设备时间-成功！");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("  同步设备时间-失败！");
            }
        }
        /// <summary>
        /// Starts syncTimeThread once the port opens; like the delete button it refuses to run
        /// while a read thread is alive.
        /// </summary>
        private void btn_timeSync_Click(object sender, EventArgs e)
        {
            // Not while a read still uses the port.
            if (dataReadingThread != null && dataReadingThread.IsAlive)
                return;
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                System.Windows.Forms.MessageBox.Show("  未连接USB设备！");
                return;
            }

            timeSyncingThread = new Thread(syncTimeThread);
            timeSyncingThread.Start();
        }

        /// <summary>
        /// Copies the grid into a table with csGlobal.GetDgvToTable and shows it in a modal
        /// frmPrint that gets this form's title.
        /// </summary>
        private void btn_print_Click(object sender, EventArgs e)
        {
            frmPrint frm = new frmPrint();
            frm.formName = this.Text;
            frm.dt = csGlobal.GetDgvToTable(this.dataGridView1);

            frm.ShowDialog();
        }

        /// <summary>
        /// Writes the grid to an .xls workbook (NPOI HSSF) with one header row and one row per grid
        /// row, then offers to open the file.
        /// </summary>
        private void btn_toExcel_Click(object sender, EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0) return;
            string filePath = csGlobal.savefile(saveFileDialog1,"xls", "读取数据");
            // An empty path from csGlobal.savefile ends the export before any file is created.
            if (filePath == "") return;

            HSSFWorkbook workbook = new HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet1 = workbook.CreateSheet("Sheet1");

            NPOI.SS.UserModel.IRow row1 = null;
            NPOI.SS.UserModel.ICell cell = null;

            //设置表头
            row1 = sheet1.CreateRow(0);
            // Cells are made for every column, hidden ones included, but only visible columns get
            // text. Sheet columns follow the grid's Columns index, not the order the user may have
            // dragged them into, so the hidden ID column becomes an empty first column.
            for (int i = 0; i < this.dataGridView1.Columns.Count; i++)
            {
                cell = row1.CreateCell(i);
                if (this.dataGridView1.Columns[i].Visible == true)
                {
                    cell.SetCellValue(this.dataGridView1.Columns[i].HeaderText);
                }
            }
            //填充内容
            for (int i = 0; i < this.dataGridView1.Rows.Count; i++)
            {
                row1 = sheet1.CreateRow(i+1);
                for (int j = 0; j < this.dataGridView1.Columns.Count; j++)
                {
                    cell = row1.CreateCell(j);
                    if (this.dataGridView1.Columns[j].Visible == true)
                    {
                        // Hidden cells are never read, which matters for rows added by
                        // readDataThread: their ID cell is never set.
                        cell.SetCellValue(this.dataGridView1[j, i].Value.ToString());
                    }
                }
            }

            //保存Excel文件
            FileStream file = new FileStream(filePath, FileMode.Create);
            workbook.Write(file);
            file.Close();

            if (DialogResult.No == MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }
            // The file path is passed to Process.Start only after the user answers Yes.
            System.Diagnostics.Process.Start(filePath);
        }

        /// <summary>
        /// Builds only a schema: a table named PlanNew with six string columns and no rows. The
        /// grid argument is not read.
        /// </summary>
        public DataTable DataGridViewToTable(DataGridView dgv)
        {
            DataTable dt = new DataTable("PlanNew");
            dt.Columns.Add("index");
            dt.Columns.Add("time");
            dt.Columns.Add("dev");
            dt.Columns.Add("cardId");
            dt.Columns.Add("CARD");
            dt.Columns.Add("person");
            return dt;
        }

        /// <summary>
        /// Seconds between local DateTime.Now and the 1970 epoch, as a decimal string. The
        /// difference is built from local time, so it is not a UTC Unix time.
        /// </summary>
        public string GetTimeStamp()
        {
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            // Convert.ToInt64 rounds to the nearest whole second, ties to even: 90.6 seconds gives
            // "91".
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        /// <summary>
        /// Probes the device before a read or time sync. It sends a 4-byte test command up to four
        /// times until a non-blank reply line arrives, then reads one more line. The method returns
        /// only 0 or -3: 0 when that second line contains "Get_SoftVersion", -3 otherwise; the
        /// values set in the loop are replaced by this final check.
        /// </summary>
        public int testCMD()
        {
            int cnt_test = 3;
            int len_queue = 0;
            int status = -1;
            byte[] dataCMD_test = new byte[4] { 0xdc, 0x78, 0xd0, 0xc5 };
            string ack_test;

            // cnt_test starts at 3 and the loop runs while it is at least 0, so the command is
            // written at most 4 times with a 200 ms wait each.
            do
            {
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                csGlobal.port.Write(dataCMD_test, 0, 4);
                System.Threading.Thread.Sleep(200);

                // A queue holding exactly one line right after the wait sets 0; any other count
                // sets -1.
                if (csGlobal.port.GetQueueNum() == 1)
                {
                    status = 0;
                }
                else
                {
                    status = -1;
                }
                // A non-blank reply ends the retries early; a blank one counts as a failed try.
                ack_test = csGlobal.port.ReadLine();
                if (!string.IsNullOrWhiteSpace(ack_test))
                {
                    break;
                }
                len_queue++;
                cnt_test--;
            } while (cnt_test >= 0);

            if (string.IsNullOrWhiteSpace(ack_test))
            {
                status = -2;
            }

            // The first four characters of the reply, or "0000" when it is shorter, are taken into
            // productId_test.
            string productId_test = ack_test;
            if (productId_test.Length >= 4)
            {
                productId_test = productId_test.Substring(0, 4);
            }
            else
            {
                productId_test = "0000";
            }

            // Both exits clear the read buffer and csGlobal.ccc, so the caller's next command
            // starts with an empty queue.
            if (csGlobal.port.ReadLine().Contains("Get_SoftVersion"))
            {
                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                status = 0;
                return status;
            }

            status = -3;

            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;

            return status;
        }

        /// <summary>
        /// Main read, started by btn_read_Click on its own thread. Steps: probe with testCMD;
        /// request the header until at least two queued lines appear; check the device id and
        /// record count; request the records in 256-record blocks; check the number of lines; parse
        /// and store them; then finish with a time sync or a device clear. Each failure path shows
        /// a message and re-enables btn_read before returning.
        /// </summary>
        public void readDataThread()
        {
            int len;
            int len_queue = 0;
            int waitCount;
            string lenStr, byte0, byte1, byte2;
            int lastQueue = 0;
            int stallCount = 0;
            int retry = 1;
            bool ready = false;

            // A nonzero probe status is only shown; the read continues.
            int status = testCMD();
            if (status != 0)
            {
                MessageBox.Show(" ACK : " + status.ToString());
            }

            byte[] cmd;
            // The header request is written at most twice: retry starts at 1, so the loop ends
            // after the second failed attempt.
            while (true)
            {
                csGlobal.cc = 0;
                csGlobal.ccc = 0;

                csGlobal.port.ClearReadbuf();
                csGlobal.ccc = 0;
                cmd = new byte[12];
                cmd[0] = 0xb7;
                cmd[1] = 0xc1;
                cmd[2] = 0xca;
                cmd[3] = 0xfd;
                csGlobal.port.Write(cmd, 0, 4);
                System.Threading.Thread.Sleep(200);

                // Each attempt polls the queue up to 10 times, 200 ms apart, after the first 200
                // ms wait, which gives about 2.2 seconds per attempt.
                waitCount = 10;
                while (waitCount-- > 0)
                {
                    len_queue = csGlobal.port.GetQueueNum();
                    if (csGlobal.port.GetQueueNum() >= 2)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(200);
                }

                // The queue is checked again after the polls because the inner loop can end on its
                // counter as well as on success.
                if (csGlobal.port.GetQueueNum() >= 2)
                {
                    ready = true;
                    break;
                }
                if (retry <= 0)
                {
                    break;
                }
                retry--;
            }

            if (!ready)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常001：请重新拔插数据线后再试！");
                }));
                return;
            }

            // The first queued line must be exactly 10 characters; it is used as the device id for
            // every stored record.
            string devId_test = csGlobal.port.GetQueueHeader1();
            if (devId_test.Length != 10)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常002：请重新拔插数据线后再试！");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.txt_devId.Text = devId_test;
            }));

            // The second line holds the record count as at least 8 hex digits.
            lenStr = csGlobal.port.GetQueueHeader2();
            if (lenStr.Length < 8)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            byte0 = lenStr.Substring(0, 2);
            byte1 = lenStr.Substring(2, 2);
            byte2 = lenStr.Substring(4, 2);
            // The count arrives as four bytes with the low byte first, so the hex pairs are
            // reversed: "2C010000" becomes "0000012C", which is 300.
            lenStr = lenStr.Substring(6, 2) + byte2 + byte1 + byte0;
            // A count that is not hex (line noise) is refused like a short one.
            if (!Int32.TryParse(lenStr, System.Globalization.NumberStyles.HexNumber, null, out len))
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }

            // The count is checked before any record request, so an oversized header never starts
            // the block loop.
            if (len > MAX_RECORD_COUNT)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("读取记录长度异常：记录长度超出上限！");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.txt_devId.Text = devId_test;
                this.txt_countAll.Text = len.ToString();
            }));

            // The header lines are cleared from the queue, so queue counts from here on come only
            // from record lines.
            csGlobal.port.ClearReadbuf();
            csGlobal.ccc = 0;
            // The 12-byte block request is four fixed bytes, then the start index in bytes 4 to 7
            // and the end index in bytes 8 to 11, both inclusive. The ff in byte 8 is overwritten
            // by the first block's end index.
            cmd[0] = 0xb8;
            cmd[1] = 0xc1;
            cmd[2] = 0xca;
            cmd[3] = 0xfd;
            cmd[4] = 0x00;
            cmd[5] = 0x00;
            cmd[6] = 0x00;
            cmd[7] = 0x00;
            cmd[8] = 0xff;
            cmd[9] = 0x00;
            cmd[10] = 0x00;
            cmd[11] = 0x00;

            // With len = 300: blockCount = 1 and remainder = 44, so block 0 asks for records 0 to
            // 255 and block 1 for 256 to 299.
            int new_record = 0;
            int blockSize = 256;
            int blockCount = len / blockSize;
            int remainder = len % blockSize;
            int startIndex = 0;
            int endIndex = 255;
            // The loop runs one pass past the full blocks to fetch the remainder; when len is a
            // multiple of 256 that extra pass breaks at once, and len = 0 sends no request at all.
            for (int block = 0; block <= blockCount; block++)
            {
                int queueStart = csGlobal.port.GetQueueNum();
                waitCount = 20;
                stallCount = 0;
                lastQueue = 0;
                // On the last pass endIndex is pulled back from start + 255 to start + remainder -
                // 1: with len = 300 it goes from 511 to 255 and then to 299.
                if (block == blockCount)
                {
                    if (remainder == 0)
                    {
                        break;
                    }
                    endIndex -= blockSize;
                    endIndex += remainder;
                }

                // BitConverter writes the indexes in the machine's byte order, little-endian on
                // usual Windows hardware, into the command array in place.
                byte[] startBytes = BitConverter.GetBytes(startIndex);
                byte[] endBytes = BitConverter.GetBytes(endIndex);
                Array.Copy(startBytes, 0, cmd, 4, 4);
                Array.Copy(endBytes, 0, cmd, 8, 4);
                startIndex += blockSize;
                endIndex += blockSize;
                csGlobal.port.Write(cmd, 0, 12);

                // Each block is waited for over up to 20 polls 200 ms apart. A full block ends
                // when the queue has grown by exactly 256 since the request. A partial last block
                // never reaches 256, so it ends on the stall limit or after 20 polls.
                while (waitCount-- > 0)
                {
                    len_queue = csGlobal.port.GetQueueNum();
                    new_record = len_queue;
                    // stallCount counts the polls in which the queue length did not change since
                    // the last poll.
                    if (stallCount > 3)
                    {
                        // After more than three stalled polls the block is taken as finished.
                        break;
                    }
                    if (len_queue == lastQueue)
                    {
                        stallCount++;
                    }
                    // The growth is measured against queueStart, the queue length before this
                    // block's request, so earlier blocks are not counted.
                    if (len_queue - queueStart == blockSize)
                    {
                        break;
                    }
                    if (len_queue - queueStart < blockSize)
                    {
                        lastQueue = len_queue;
                        this.Invoke(new MethodInvoker(() =>
                        {
                            // Percent is the queue length over len, clamped to 100 because the
                            // queue can hold more lines than len.
                            int percent = len_queue * 100 / len;
                            if (percent > 100)
                            {
                                percent = 100;
                            }
                            progressBar1.Value = percent;
                            txt_countNew.Text = new_record.ToString();
                        }));
                        System.Threading.Thread.Sleep(200);
                    }
                    else
                    {
                        // Growth beyond one block means the device sent more than was asked for;
                        // the read stops here without storing anything.
                        this.Invoke(new MethodInvoker(() =>
                        {
                            progressBar1.Value = 99;
                            btn_read.Enabled = true;
                            MessageBox.Show("读取记录长度异常：超出预期长度！");
                        }));
                        return;
                    }
                }
            }

            // A "Readdata" line pushed onto csGlobal.myQ here is what ends the parse loop below,
            // which stops at the first line containing that text.
            if (remainder % 2 == 0)
            {
                csGlobal.myQ.Enqueue("Readdata");
            }
            // InitReadLine2 sets up the ReadLine2 cursor that the parse loop walks.
            csGlobal.port.InitReadLine2();
            string devId = devId_test;

            // The read is accepted only when exactly len + 1 lines are counted; with len = 300
            // that is 301.
            if ((len + 1) != csGlobal.port.GetReadLineNum())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("解析失败：记录缺失！请重试");
                }));
                return;
            }

            // The grid is cleared and the bar reset to 0..100 before parsing, because rows are
            // then addressed by countNew - 1 from zero.
            this.Invoke(new MethodInvoker(() =>
            {
                this.textBox1.Text = "读取记录已完成，  正在更新数据库...";
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                this.txt_devId.Text = devId;
                this.txt_countNew.Text = "0";
                this.dataGridView1.Rows.Clear();
            }));

            // The device name is looked up once and used on every row of this read.
            string devName = this.sql.get_devName(devId);
            string cardIdLocation = "";
            string cardIdLocationName = "";
            string cardIdPerson = "";
            string cardIdPersonName = "";
            int countNew = 0;
            int countAll = 0;
            string timeFirst = GetTimeStamp();
            int totalCount = len;
            int currentCount = 0;
            int percentCount = 0;
            // Each record line holds a 10-character card code followed by a 19-character time. A
            // person card only sets the person used by later location records; each location
            // record is counted, checked for a duplicate and, if new, shown and inserted.
            while (true)
            {
                string info = csGlobal.port.ReadLine2();
                if (info.Contains("Readdata"))
                {
                    break;
                }
                // Lines shorter than 10 + 19 characters are skipped so the Substring calls below
                // cannot throw.
                if (info.Length < 29)
                {
                    continue;
                }

                string cardCode = info.Substring(0, 10);
                if (string.IsNullOrWhiteSpace(cardCode))
                {
                    continue;
                }
                // When csGlobal.g_isCodec10 is set, the code is converted with
                // csGlobal.code16_code10 before lookup and storage, so stored codes follow that
                // setting.
                if (csGlobal.g_isCodec10)
                {
                    cardCode = csGlobal.code16_code10(cardCode);
                }

                string time = info.Substring(10, 19);
                if (string.IsNullOrWhiteSpace(time))
                {
                    continue;
                }

                // A card of type 1 is remembered as the current person, and its code and name go
                // with every later location record until another person card is read. Person lines
                // are not counted in countAll.
                if (this.sql.get_cardType(cardCode) == 1)
                {
                    cardIdPerson = cardCode;
                    cardIdPersonName = this.sql.get_cardName(cardCode);
                    System.Threading.Thread.Sleep(20);
                    continue;
                }

                cardIdLocation = cardCode;
                // Invoke waits for the UI thread, so countAll, currentCount and percentCount are
                // updated there before the worker continues and reads them.
                this.Invoke(new MethodInvoker(() =>
                {
                    countAll++;
                    this.txt_countAll.Text = countAll.ToString();
                    currentCount = countAll;
                    percentCount = currentCount * 100 / totalCount;
                    this.progressBar1.Value = percentCount;
                }));

                // A record is a duplicate when READDAT already has a row with the same TIME and
                // location card code; the device and person are not compared.
                if (sql2.exitTableField("READDAT", "TIME='" + SqlText(time) + "' AND CARDID_LOCATION='" + SqlText(cardIdLocation) + "'"))
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // Duplicates are shown and counted in countNew only when "只读新记录" is
                        // unchecked; they are never inserted again.
                        if (this.chk_justNewData.Checked == false)
                        {
                            this.txt_countNew.Text = (++countNew).ToString();
                            cardIdLocationName = this.sql.search("CARD", "NAME", cardIdLocation);

                            this.dataGridView1.Rows.Add();
                            this.dataGridView1["index", countNew - 1].Value = countNew;
                            this.dataGridView1["TIME", countNew - 1].Value = time;
                            this.dataGridView1["DEV", countNew - 1].Value = devName;
                            this.dataGridView1["cardId", countNew - 1].Value = cardIdLocation;
                            this.dataGridView1["CARD", countNew - 1].Value = cardIdLocationName;
                            this.dataGridView1["PERSON", countNew - 1].Value = cardIdPersonName;
                        }
                    }
                    ));
                }
                else
                {
                    // The counter is raised before the row is added, so the row index countNew - 1
                    // matches the grid row just appended.
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.txt_countNew.Text = (++countNew).ToString();
                    }
                    ));
                    cardIdLocationName = this.sql.search("CARD", "NAME", cardIdLocation);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.dataGridView1.Rows.Add();
                        this.dataGridView1["index", countNew - 1].Value = countNew;
                        this.dataGridView1["TIME", countNew - 1].Value = time;
                        this.dataGridView1["DEV", countNew - 1].Value = devName;
                        this.dataGridView1["cardId", countNew - 1].Value = cardIdLocation;
                        this.dataGridView1["CARD", countNew - 1].Value = cardIdLocationName;
                        this.dataGridView1["PERSON", countNew - 1].Value = cardIdPersonName;
                    }));
                    sql2.execute("PRAGMA synchronous = OFF;" + "INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + SqlText(time) + "','" + SqlText(devId) + "','" + SqlText(cardIdLocation) + "','" + SqlText(cardIdPerson) + "')");
                }
            }
            string timeLast = GetTimeStamp();
            // countNew is 0 when no row was shown, so with "只读新记录" checked this means every record
            // was already stored.
            if (countNew == 0)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    this.textBox1.Text = "更新完成，没有发现新记录";
                }));
                MessageBox.Show("   更新完成，没有发现新记录！");
                // The device clock is synced after a read that does not clear the device; the
                // clear path below does not call syncTime_manual.
                syncTime_manual();
                return;
            }

            // The checkbox is read directly from this worker thread rather than through Invoke.
            if (chk_clearAfterRead.Checked == false)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    this.textBox1.Text = "更新数据库已完成";
                }));
                MessageBox.Show("   更新数据库已完成！");
                syncTime_manual();
                return;
            }

            // Clearing sends the 4-byte delete command and polls up to deletedata_timeout times,
            // 200 ms apart, for a "deletedata" reply.
            if (chk_clearAfterRead.Checked == true)
            {
                try
                {
                    cmd[0] = 0xb2;
                    cmd[1] = 0xc1;
                    cmd[2] = 0xb3;
                    cmd[3] = 0xfd;
                    csGlobal.port.Write(cmd, 0, 4);
                    for (int j = 0; j < deletedata_timeout; j++)
                    {
                        System.Threading.Thread.Sleep(200);
                        // An exception on a single read is ignored and the next poll still runs;
                        // only an exception outside this inner try shows "清除记录失败！".
                        try
                        {
                            if (csGlobal.port.ReadLine().Contains("deletedata"))
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    btn_read.Enabled = true;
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
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btn_read.Enabled = true;
                        this.textBox1.Text = "读取完成！\n@清除超时！";
                    }));
                    MessageBox.Show("读取完成！\n@清除超时");
                }
                catch (Exception)
                {
                    this.Invoke(new MethodInvoker(() => btn_read.Enabled = true));
                    MessageBox.Show("清除记录失败！");
                }
            }
        }

        /// <summary>
        /// Single-request read: the device is asked for all records at once and the queue is polled
        /// until it stops growing. The header is then read a second time through ReadLine2 and the
        /// records are parsed and stored as in readDataThread, without the line-length checks and
        /// without a final time sync.
        /// </summary>
        public void readDataThread_0()
        {
            int len;
            int len_queue = 0;
            int waitCount;
            string lenStr, byte0, byte1, byte2;
            int lastQueue = 0;
            int stallCount = 0;
            csGlobal.cc = 0;
            csGlobal.ccc = 0;

            csGlobal.port.ClearReadbuf();
            // Only these four bytes are sent; there is no testCMD probe, header retry or block
            // request.
            byte[] cmd = new byte[4] { 0xb6, 0xc1, 0xca, 0xfd };
            csGlobal.port.Write(cmd, 0, 4);
            System.Threading.Thread.Sleep(200);

            waitCount = 10;
            while (waitCount-- > 0)
            {
                len_queue = csGlobal.port.GetQueueNum();
                if (csGlobal.port.GetQueueNum() >= 2)
                {
                    break;
                }
                System.Threading.Thread.Sleep(200);
            }

            // A single attempt: if two lines are not queued after the polls, the read ends.
            if (csGlobal.port.GetQueueNum() < 2)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常001：请重新拔插数据线后再试！");
                }));
                return;
            }

            string devId_test = csGlobal.port.GetQueueHeader1();
            if (devId_test.Length != 10)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常002：请重新拔插数据线后再试！");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.txt_devId.Text = devId_test;
            }));

            lenStr = csGlobal.port.GetQueueHeader2();
            if (lenStr.Length < 8)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }
            byte0 = lenStr.Substring(0, 2);
            byte1 = lenStr.Substring(2, 2);
            byte2 = lenStr.Substring(4, 2);
            lenStr = lenStr.Substring(6, 2) + byte2 + byte1 + byte0;
            // A count that is not hex (line noise) is refused like a short one.
            if (!Int32.TryParse(lenStr, System.Globalization.NumberStyles.HexNumber, null, out len))
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("通讯异常003：请重新拔插数据线后再试！");
                }));
                return;
            }

            if (len > MAX_RECORD_COUNT)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("读取记录长度异常：记录长度超出上限！");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.txt_devId.Text = devId_test;
                this.txt_countAll.Text = len.ToString();
            }));

            // Up to 4500 polls 200 ms apart; the loop ends early when the queue stalls or grows
            // too long.
            waitCount = readdata_timeout;
            int new_record = 0;
            while (waitCount-- > 0)
            {
                len_queue = csGlobal.port.GetQueueNum();
                // Shown as the new-record count while waiting: the queue length minus 3.
                new_record = len_queue - 3;
                // stallCount is never reset when the queue grows, so this counts all unchanged
                // polls in the wait, not only consecutive ones; the 500 ms sleep lets late lines
                // arrive before parsing.
                if (stallCount > 5)
                {
                    System.Threading.Thread.Sleep(500);
                    break;
                }
                if (len_queue == lastQueue) 
                {
                    stallCount++;
                }
                // Up to len + 4 queued lines are accepted; one more ends the read with a length
                // error.
                if (len_queue <= len + 4)
                {
                    lastQueue = len_queue;
                    this.Invoke(new MethodInvoker(() =>
                    {
                        // The queue may hold len + 4 lines, so the percent is clamped at 100.
                        progressBar1.Value = Math.Min(len_queue * 100 / (len + 3), 100);
                        txt_countNew.Text = new_record.ToString();
                    }));
                    System.Threading.Thread.Sleep(200);
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        progressBar1.Value = 99;
                        btn_read.Enabled = true;
                        MessageBox.Show("读取记录长度异常：超出预期长度！");
                    }));
                    return;
                }
            }

            // The header lines are still in the queue here, so the first two ReadLine2 calls
            // return them again.
            csGlobal.port.InitReadLine2();
            // The device id is taken from the first 10 characters of the header line; a shorter
            // line makes Substring throw.
            string header = csGlobal.port.ReadLine2();
            string devId = header.Substring(0, 10);
            lenStr = csGlobal.port.ReadLine2();
            byte0 = lenStr.Substring(0, 2);
            byte1 = lenStr.Substring(2, 2);
            byte2 = lenStr.Substring(4, 2);
            lenStr = lenStr.Substring(6, 2) + byte2 + byte1 + byte0;
            // Int32.Parse throws on non-hex text here.
            len = Int32.Parse(lenStr, System.Globalization.NumberStyles.HexNumber);

            // Either len + 4 or len + 3 lines are accepted; with len = 300, 304 or 303.
            if ((len + 4) != csGlobal.port.GetReadLineNum() && (len + 3) != csGlobal.port.GetReadLineNum())
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    MessageBox.Show("解析失败：记录缺失！请重试");
                }));
                return;
            }

            this.Invoke(new MethodInvoker(() =>
            {
                this.textBox1.Text = "读取记录已完成，  正在更新数据库...";
                progressBar1.Value = 0;
                progressBar1.Maximum = 100;
                this.txt_devId.Text = devId;
                this.txt_countNew.Text = "0";
                this.dataGridView1.Rows.Clear();
            }));

            string devName = this.sql.get_devName(devId);
            string cardIdLocation = "";
            string cardIdLocationName = "";
            string cardIdPerson = "";
            string cardIdPersonName = "";
            int countNew = 0;
            int countAll = 0;
            string timeFirst = GetTimeStamp();
            int totalCount = len;
            int currentCount = 0;
            int percentCount = 0;
            // Unlike readDataThread, lines are not length-checked, so a line shorter than 29
            // characters makes Substring throw.
            while (true)
            {
                string info = csGlobal.port.ReadLine2();
                if (info.Contains("Readdata"))
                {
                    break;
                }

                string cardCode = info.Substring(0, 10);
                if (csGlobal.g_isCodec10)
                {
                    cardCode = csGlobal.code16_code10(cardCode);
                }

                string time = info.Substring(10, 19);

                if (this.sql.get_cardType(cardCode) == 1)
                {
                    cardIdPerson = cardCode;
                    cardIdPersonName = this.sql.get_cardName(cardCode);
                    System.Threading.Thread.Sleep(20);
                    continue;
                }

                cardIdLocation = cardCode;
                this.Invoke(new MethodInvoker(() =>
                {
                    countAll++;
                    this.txt_countAll.Text = countAll.ToString();
                    currentCount = countAll;
                    percentCount = currentCount * 100 / totalCount;
                    this.progressBar1.Value = percentCount;
                }));

                if (sql2.exitTableField("READDAT", "TIME='" + SqlText(time) + "' AND CARDID_LOCATION='" + SqlText(cardIdLocation) + "'"))
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        if (this.chk_justNewData.Checked == false)
                        {
                            this.txt_countNew.Text = (++countNew).ToString();
                            cardIdLocationName = this.sql.search("CARD", "NAME", cardIdLocation);

                            this.dataGridView1.Rows.Add();
                            this.dataGridView1["index", countNew - 1].Value = countNew;
                            this.dataGridView1["TIME", countNew - 1].Value = time;
                            this.dataGridView1["DEV", countNew - 1].Value = devName;
                            this.dataGridView1["cardId", countNew - 1].Value = cardIdLocation;
                            this.dataGridView1["CARD", countNew - 1].Value = cardIdLocationName;
                            this.dataGridView1["PERSON", countNew - 1].Value = cardIdPersonName;
                        }
                    }
                    ));
                }
                else
                {
                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.txt_countNew.Text = (++countNew).ToString();
                    }
                    ));
                    cardIdLocationName = this.sql.search("CARD", "NAME", cardIdLocation);

                    this.Invoke(new MethodInvoker(() =>
                    {
                        this.dataGridView1.Rows.Add();
                        this.dataGridView1["index", countNew - 1].Value = countNew;
                        this.dataGridView1["TIME", countNew - 1].Value = time;
                        this.dataGridView1["DEV", countNew - 1].Value = devName;
                        this.dataGridView1["cardId", countNew - 1].Value = cardIdLocation;
                        this.dataGridView1["CARD", countNew - 1].Value = cardIdLocationName;
                        this.dataGridView1["PERSON", countNew - 1].Value = cardIdPersonName;
                    }));
                    sql2.execute("PRAGMA synchronous = OFF;" + "INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + SqlText(time) + "','" + SqlText(devId) + "','" + SqlText(cardIdLocation) + "','" + SqlText(cardIdPerson) + "')");
                }
            }
            string timeLast = GetTimeStamp();
            // The completion paths here return without a time sync.
            if (countNew == 0)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    this.textBox1.Text = "更新完成，没有发现新记录";
                }));
                MessageBox.Show("   更新完成，没有发现新记录！");
                return;
            }

            if (chk_clearAfterRead.Checked == false)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    btn_read.Enabled = true;
                    this.textBox1.Text = "更新数据库已完成";
                }));
                MessageBox.Show("   更新数据库已完成！");
                return;
            }

            if (chk_clearAfterRead.Checked == true)
            {
                try
                {
                    cmd[0] = 0xb2;
                    cmd[1] = 0xc1;
                    cmd[2] = 0xb3;
                    cmd[3] = 0xfd;
                    csGlobal.port.Write(cmd, 0, 4);
                    for (int j = 0; j < deletedata_timeout; j++)
                    {
                        System.Threading.Thread.Sleep(200);
                        try
                        {
                            if (csGlobal.port.ReadLine().Contains("deletedata"))
                            {
                                this.Invoke(new MethodInvoker(() =>
                                {
                                    btn_read.Enabled = true;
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
                    this.Invoke(new MethodInvoker(() =>
                    {
                        btn_read.Enabled = true;
                        this.textBox1.Text = "读取完成！\n@清除超时！";
                    }));
                    MessageBox.Show("读取完成！\n@清除超时");
                }
                catch (Exception)
                {
                    this.Invoke(new MethodInvoker(() => btn_read.Enabled = true));
                    MessageBox.Show("清除记录失败！");
                }
            }
        }

        /// <summary>
        /// Inserts eleven fixed READDAT rows through sql2, all with the same device and card codes
        /// and differing only in TIME.
        /// </summary>
        private void fake_record()
        {
            string time, devId, cardId_location, cardId_person;
            time = "2022-09-14 01:30:55";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 02:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 04:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 07:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 09:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 12:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 16:22:44";
            devId = "FFFFFFFFFF";
            cardId_location = "0003975350";
            cardId_person = "0002381915";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-14 23:22:44";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-15 00:22:44";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-15 02:22:44";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
            time = "2022-09-15 10:22:44";
            sql2.execute("INSERT INTO READDAT(TIME, DEVID, CARDID_LOCATION, CARDID_PERSON) VALUES('" + time + "','" + devId + "','" + cardId_location + "','" + cardId_person + "')");
        }
        /// <summary>
        /// Resets the counters and progress display, then starts readDataThread once the port is
        /// open. The button stays disabled until the worker's exit paths enable it again, which
        /// also prevents a second read from starting.
        /// </summary>
        private void btn_read_Click(object sender, EventArgs e)
        {
            btn_read.Enabled = false;
            this.txt_countAll.Text = "0";
            this.txt_countNew.Text = "0";
            this.progressBar1.Value = 0;
            this.progressBar1.Maximum = 100;
            this.textBox1.Text = "正在读取记录...";

            // When the port does not open, the button is enabled again here because no worker will
            // run.
            csGlobal.port.Open();
            if (!csGlobal.port.IsOpen)
            {
                btn_read.Enabled = true;
                System.Windows.Forms.MessageBox.Show("请连接设备！");
                return;
            }

            // The thread is stored in dataReadingThread, which the delete and time-sync handlers
            // check before using the port.
            dataReadingThread = new Thread(readDataThread);
            dataReadingThread.Start();
        }

        /// <summary>
        /// Loads the stored history into the grid on the UI thread, replacing whatever the last
        /// read showed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            sqlRefresh();
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
    }
}
