/*
 * Drives the 读取数据 form, opened from frmMain's menu, against a wand file at app.WandPath. Its first
 * line is the wand id, and each later line is a record: the card's hex code followed by the time.
 * A ".clock" file beside it holds the time last set. The constructor creates both databases,
 * clears leftovers through Dispose, and seeds the cards and the wand; xunit calls Dispose again
 * after each test. Screen runs a test's work inside the open form and answers every other dialog.
 * Click waits on the worker thread the form exposes. Results are checked in READDAT, the grid, the
 * wand files and the dialog texts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace xungeng.Tests
{
    // 读取数据 as the main window opens it, against the wand stand-in (a wand file of our own).
    [Collection("app")]
    public class ReadDataTests : IDisposable
    {
        /// <summary>
        /// The wand's id: the first line of the wand file, and registered in DEVICE as 测试棒.
        /// </summary>
        const string Wand = "7100000001";
        // Cards by their stored (decimal) code: two persons, two locations; 0071000013 is unknown.
        const string P1 = "0071000001", P2 = "0071000002", L1 = "0071000011", L2 = "0071000012", L3 = "0071000013";
        readonly AppFixture app;

        public ReadDataTests(AppFixture app)
        {
            this.app = app;
            // Init runs before the cleanup so that the tables it deletes from exist.
            new csSQLite().Init();
            new csSQLite_Record().Init();
            Dispose();
            csSQLite sql = new csSQLite();
            // INSERT OR REPLACE, so rows left by an aborted run cannot make the seeding fail.
            sql.execute("INSERT OR REPLACE INTO CARD(CARDID,TYPE,NAME) VALUES('" + P1 + "','人员卡','巡检员甲'),('" + P2 + "','人员卡','巡检员乙'),('" + L1 + "','地点卡','北门'),('" + L2 + "','地点卡','南门')");
            sql.execute("INSERT OR REPLACE INTO DEVICE(DEV_ID,DEV_NAME) VALUES('" + Wand + "','测试棒')");
        }

        // Leaves no wand, no records and none of our cards to the tests after.
        public void Dispose()
        {
            new csSQLite().execute("DELETE FROM CARD WHERE CARDID IN ('" + string.Join("','", P1, P2, L1, L2) + "'); DELETE FROM DEVICE WHERE DEV_ID='" + Wand + "'");
            // All of READDAT is emptied, not just this class's rows, so the tests count stored
            // rows from zero.
            new csSQLite_Record().execute("DELETE FROM READDAT");
            // The empty suffix deletes the wand file itself, and ".clock" deletes its clock;
            // File.Delete ignores a missing file.
            foreach (string f in new[] { "", ".clock" })
                File.Delete(app.WandPath + f);
        }

        // A wand record line: the card's hex code, then the time.
        static string Rec(string code10, int minute)
        {
            // The decimal card code becomes upper-case hex, followed by a time that many minutes
            // after 2024-05-01 00:00. For example, Rec(L1, 3) ends in "2024-05-01 00:03:00".
            return csGlobal.code10_code16(code10).ToUpper() + new DateTime(2024, 5, 1).AddMinutes(minute).ToString("yyyy-MM-dd HH:mm:ss");
        }

        void WandHolds(IEnumerable<string> records)
        {
            File.WriteAllLines(app.WandPath, new[] { Wand }.Concat(records));
        }

        /// <summary>
        /// The id line and blank lines are skipped, leaving only the records.
        /// </summary>
        string[] WandRecords() { return File.ReadAllLines(app.WandPath).Skip(1).Where(l => l.Trim() != "").ToArray(); }

        /// <summary>
        /// Ordered by ID, so rows come in the order they were stored.
        /// </summary>
        static DataTable Stored() { return new csSQLite_Record().get_table("SELECT * FROM READDAT ORDER BY ID"); }

        // Opens 读取数据 from the main window and runs work in it; other dialogs get answer (OK by
        // default). Returns the texts of the dialogs that opened, the screen's own left out.
        static List<string> Screen(Action<frm读取数据> work, Func<Form, DialogResult> answer = null)
        {
            using (frmMain main = new frmMain())
            {
                main.Show();
                // The handler is called for each dialog. The screen itself runs work and is then
                // cancelled, which closes it; any other form gets answer.
                List<string> texts = Ui.Run(() => Ui.Menu(main, "读取数据"), f =>
                {
                    frm读取数据 s = f as frm读取数据;
                    if (s == null)
                        return answer == null ? DialogResult.OK : answer(f);
                    work(s);
                    return DialogResult.Cancel;
                });
                // The first text is the screen's own and is dropped.
                texts.RemoveAt(0);
                return texts;
            }
        }

        // Clicks a button and lets the job's worker thread run to its end.
        static void Click(frm读取数据 s, string button, Func<Thread> worker = null)
        {
            Ui.Find<Button>(s, button).PerformClick();
            // The worker is fetched after the click, because the form starts it then. Messages are
            // pumped while waiting, because this method holds the UI thread the form runs on. With
            // no worker given, one final pump handles what the click queued.
            Thread t = worker == null ? null : worker();
            while (t != null && t.IsAlive)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Application.DoEvents();
        }

        static void Read(frm读取数据 s) { Click(s, "btn_read", () => s.dataReadingThread); }

        static string[][] Grid(frm读取数据 s, params string[] columns)
        {
            DataGridView g = Ui.Find<DataGridView>(s, "dataGridView1");
            // Each row's cells are taken by column name; Convert.ToString turns a null cell into
            // "".
            return g.Rows.Cast<DataGridViewRow>().Select(r => columns.Select(c => Convert.ToString(r.Cells[c].Value)).ToArray()).ToArray();
        }

        // n records: a location before any person card, then 甲's rounds, then 乙's from the middle.
        [Theory]
        [InlineData(7)]     // odd: the wand ends the last range with "Readdata"
        [InlineData(300)]   // even, in two ranges (0-255, 256-299): the form adds "Readdata"
        public void Read_stores_the_location_records_with_the_wand_and_the_person_then_sets_the_clock(int n)
        {
            // For n = 7, n/2 is 3. The records are L1, P1, L1, P2, L1, L3, L1. Records 0, 2, 4, 5
            // and 6 are locations: record 0 has no person yet, record 2 has P1, and records 4 to 6
            // have P2.
            List<string> lines = new List<string>();
            for (int i = 0; i < n; i++)
                lines.Add(Rec(i == 1 ? P1 : i == n / 2 ? P2 : i % 2 == 0 ? L1 : L3, i));
            WandHolds(lines);
            string[][] grid = null;
            List<string> texts = Screen(s =>
            {
                Read(s);
                grid = Grid(s, "index", "TIME", "DEV", "cardId", "PERSON", "CARD");
                Assert.Equal(Wand, Ui.Find<TextBox>(s, "txt_devId").Text);
            });

            Assert.Equal(new[] { "   更新数据库已完成！" }, texts);
            DataTable t = Stored();
            // Person records are not stored. Each location record is stored with the last person
            // read before it, so n - 2 rows remain.
            Assert.Equal(n - 2, t.Rows.Count);
            Assert.Equal(n - 2, grid.Length);
            for (int k = 0, i = 0; i < n; i++)
            {
                if (i == 1 || i == n / 2)
                    continue;
                string person = i == 0 ? "" : i < n / 2 ? P1 : P2;
                string loc = i % 2 == 0 ? L1 : L3;
                // Substring(10) drops the 10-character hex code and leaves the time.
                string time = lines[i].Substring(10);
                Assert.Equal(new object[] { time, Wand, loc, person }, new[] { "TIME", "DEVID", "CARDID_LOCATION", "CARDID_PERSON" }.Select(c => t.Rows[k][c]));
                // The grid numbers rows from 1. L3 has no CARD row, so its name shows as "".
                Assert.Equal(new[] { (k + 1).ToString(), time, "测试棒", loc, i == 0 ? "" : i < n / 2 ? "巡检员甲" : "巡检员乙", loc == L1 ? "北门" : "" }, grid[k]);
                k++;
            }
            // Not erased: the wand keeps its records and gets the PC's time.
            Assert.Equal(n, WandRecords().Length);
            // The clock file must hold a time within a minute of now.
            Assert.True(Math.Abs((DateTime.Parse(File.ReadAllText(app.WandPath + ".clock")) - DateTime.Now).TotalMinutes) < 1);
        }

        [Fact]
        public void Stored_records_are_skipped_and_shown_only_when_not_reading_just_new_ones()
        {
            // This stored record has the same time and location as the wand's second record, but a
            // different wand and person.
            new csSQLite_Record().execute("INSERT INTO READDAT(TIME,DEVID,CARDID_LOCATION,CARDID_PERSON) VALUES('2024-05-01 00:01:00','X','" + L1 + "','" + P2 + "')");
            WandHolds(new[] { Rec(P1, 0), Rec(L1, 1), Rec(L2, 2) });
            List<string[][]> grids = new List<string[][]>();
            List<string> texts = Screen(s =>
            {
                Read(s);
                grids.Add(Grid(s, "cardId", "PERSON"));
                Read(s);
                grids.Add(Grid(s, "cardId", "PERSON"));
                Ui.Find<CheckBox>(s, "chk_justNewData").Checked = false;
                Read(s);
                grids.Add(Grid(s, "cardId", "PERSON"));
            });

            Assert.Equal(new[] { "   更新数据库已完成！", "   更新完成，没有发现新记录！", "   更新数据库已完成！" }, texts);
            // With only new records shown, the first read lists just L2, because the L1 record
            // counts as already stored. The second read finds nothing new.
            Assert.Equal(new[] { new[] { L2, "巡检员甲" } }, grids[0]);
            Assert.Empty(grids[1]);
            Assert.Equal(new[] { new[] { L1, "巡检员甲" }, new[] { L2, "巡检员甲" } }, grids[2]);
            // Stored once each; the stored one keeps its own wand and person.
            DataTable t = Stored();
            // Turning off chk_justNewData lists both records but stores nothing more. The existing
            // row keeps X and P2.
            Assert.Equal(new[] { L1 + "X" + P2, L2 + Wand + P1 }, t.Rows.Cast<DataRow>().Select(r => "" + r["CARDID_LOCATION"] + r["DEVID"] + r["CARDID_PERSON"]));
        }

        [Fact]
        public void Clear_after_read_erases_the_wand_instead_of_setting_its_clock()
        {
            // Three location records after one person card, so three rows are stored.
            WandHolds(new[] { Rec(P1, 0), Rec(L1, 1), Rec(L2, 2), Rec(L1, 3) });
            List<string> texts = Screen(s =>
            {
                Ui.Find<CheckBox>(s, "chk_clearAfterRead").Checked = true;
                Read(s);
            });

            Assert.Equal(new[] { "读取完成，并清除记录成功！" }, texts);
            Assert.Equal(3, Stored().Rows.Count);
            Assert.Empty(WandRecords());
            Assert.False(File.Exists(app.WandPath + ".clock"));
        }

        [Fact]
        public void A_read_with_a_garbled_count_or_shorter_than_the_count_is_refused()
        {
            WandHolds(new[] { Rec(P1, 0), Rec(L1, 1), Rec(L2, 2), Rec(L1, 3), Rec(L2, 4) });
            bool enabled = false;
            List<string> texts = Screen(s =>
            {
                // Line noise garbles the count line of the first read once the wand's id is shown.
                TextBox dev = Ui.Find<TextBox>(s, "txt_devId");
                // Once the wand id appears, the port's read buffer is cleared and the wand id plus
                // a garbled count line are queued for the read to take.
                EventHandler noise = (o, e) => { csGlobal.port.ClearReadbuf(); csGlobal.myQ.Enqueue(Wand); csGlobal.myQ.Enqueue("0500Z000"); };
                dev.TextChanged += noise;
                Read(s);
                // The handler is removed, so the second read gets a clean count.
                dev.TextChanged -= noise;
                // Once the count (5) is shown, the wand loses its last two records before the ranges are asked.
                TextBox count = Ui.Find<TextBox>(s, "txt_countAll");
                // When the count shows 5, the wand file is cut to three records, so the ranges
                // return fewer than counted. Neither read stores anything, and the read button
                // ends enabled.
                count.TextChanged += (o, e) => { if (count.Text == "5") WandHolds(new[] { Rec(P1, 0), Rec(L1, 1), Rec(L2, 2) }); };
                Read(s);
                enabled = Ui.Find<Button>(s, "btn_read").Enabled;
            });

            Assert.Equal(new[] { "通讯异常003：请重新拔插数据线后再试！", "解析失败：记录缺失！请重试" }, texts);
            Assert.Equal(0, Stored().Rows.Count);
            Assert.True(enabled);
            Assert.False(File.Exists(app.WandPath + ".clock"));
        }

        [Fact]
        public void Delete_erases_the_wand_after_the_confirmation()
        {
            WandHolds(new[] { Rec(P1, 0), Rec(L1, 1) });
            // The first confirmation is answered No, which leaves both records. The second is
            // answered Yes.
            DialogResult confirm = DialogResult.No;
            List<string> texts = Screen(s =>
            {
                Click(s, "btn_del", () => s.dataDeletingThread);
                Assert.Equal(2, WandRecords().Length);
                confirm = DialogResult.Yes;
                Click(s, "btn_del", () => s.dataDeletingThread);
            }, f => confirm);

            Assert.Equal(new[] { "你确定要删除吗？", "你确定要删除吗？", "删除成功！" }, texts);
            Assert.Empty(WandRecords());
        }

        [Fact]
        public void Sync_time_sets_the_wand_clock_to_now()
        {
            WandHolds(new string[0]);
            List<string> texts = Screen(s => Click(s, "btn_timeSync", () => s.timeSyncingThread));

            Assert.Equal(new[] { "  同步设备时间-成功！" }, texts);
            Assert.True(Math.Abs((DateTime.Parse(File.ReadAllText(app.WandPath + ".clock")) - DateTime.Now).TotalMinutes) < 1);
        }

        [Fact]
        public void With_no_wand_each_job_says_so()
        {
            // No wand file exists, since Dispose deleted it. Reading warns without asking.
            // Deleting asks for confirmation first and then reports that no device is connected.
            // No worker is awaited.
            List<string> texts = Screen(s =>
            {
                Click(s, "btn_read");
                Click(s, "btn_timeSync");
                Click(s, "btn_del");
            }, f => DialogResult.Yes);

            Assert.Equal(new[] { "请连接设备！", "  未连接USB设备！", "你确定要删除吗？", "未连接USB设备！" }, texts);
        }

        void StoreHistory()
        {
            csSQLite_Record rec = new csSQLite_Record();
            // One record with a known wand and cards, and one with an unknown wand, the unknown
            // card L3 and no person, so its names show empty.
            rec.execute("INSERT INTO READDAT(TIME,DEVID,CARDID_LOCATION,CARDID_PERSON) VALUES('2024-05-02 08:00:00','" + Wand + "','" + L1 + "','" + P1 + "')");
            rec.execute("INSERT INTO READDAT(TIME,DEVID,CARDID_LOCATION,CARDID_PERSON) VALUES('2024-05-02 09:00:00','7199999999','" + L3 + "','')");
        }

        [Fact]
        public void Load_history_lists_every_stored_record_with_device_and_card_names()
        {
            StoreHistory();
            string[][] grid = null;
            Screen(s =>
            {
                // button1 loads every stored record into the grid.
                Click(s, "button1");
                grid = Grid(s, "index", "TIME", "DEV", "cardId", "PERSON", "CARD");
            });

            Assert.Equal(new[] {
                new[] { "1", "2024-05-02 08:00:00", "测试棒", L1, "巡检员甲", "北门" },
                new[] { "2", "2024-05-02 09:00:00", "", L3, "", "" } }, grid);
        }

        [Fact]
        public void Export_writes_the_grid_to_the_xls_chosen_in_the_save_dialog()
        {
            StoreHistory();
            string path = Path.Combine(app.Dir, "读取数据-test.xls");
            File.Delete(path);
            List<string> texts = Screen(s =>
            {
                Click(s, "button1");
                Click(s, "btn_toExcel");
            }, f => Ui.Text(f) == "保存完成，是否立即打开？" ? DialogResult.No : Ui.FileDialogAnswer(f, path) ? DialogResult.OK : DialogResult.Cancel);

            Assert.Equal("保存完成，是否立即打开？", texts.Last());
            using (FileStream fs = File.OpenRead(path))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // Seven cells per row. Column 0 is empty, then come the six grid columns.
                Func<int, string[]> row = r => Enumerable.Range(0, 7).Select(c => sheet.GetRow(r).GetCell(c).StringCellValue).ToArray();
                Assert.Equal(new[] { "", "序号", "巡检时间", "巡检器", "巡点编码", "人员", "巡更点" }, row(0));
                Assert.Equal(new[] { "", "1", "2024-05-02 08:00:00", "测试棒", L1, "巡检员甲", "北门" }, row(1));
                Assert.Equal(new[] { "", "2", "2024-05-02 09:00:00", "", L3, "", "" }, row(2));
                // LastRowNum counts from 0, so 2 means a header and two data rows.
                Assert.Equal(2, sheet.LastRowNum);
            }
        }
    }
}
