/*
 * Drives the report and summary screens end to end against one fixed data set. The constructor
 * resets both databases and seeds routes, cards, devices, plans and scans. Each test then opens a
 * screen from the main window, sets the two date pickers, clicks toolbar buttons and reads back
 * the grid, the pie chart, the exported files or the texts of the dialogs that opened. Open hands
 * the wanted screen to a callback and routes every other dialog to a second one, and Exports
 * builds on Open to answer save dialogs and capture chart windows. Controls are looked up by their
 * designer names, so renaming one breaks every test that uses it.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NPOI.HSSF.UserModel;
using Xunit;

namespace xungeng.Tests
{
    // 数据报表 and 统计汇总 on one plan: 一号线 08:00-09:00 (ERRORTIME 10, order asked) over 东门, 西门,
    // 南门, 北门; 二号线 22:00-06:00 and 07:00-07:30 (both NEXTDAY) over 东仓; 三号线 has no plan.
    // Scans on D (a Monday) and the day after. The 07:00-07:30 of the day before D falls on D.
    [Collection("app")]
    public class ReportTests
    {
        /// <summary>
        /// Every expected plan date, query range and scan day is counted from D, and Scan
        /// hard-codes the same year, so the two must change together.
        /// </summary>
        static readonly DateTime D = new DateTime(2024, 3, 4);
        readonly AppFixture app;

        public ReportTests(AppFixture app)
        {
            this.app = app;
            new csSQLite().Init();
            new csSQLite_Record().Init();
            // Emptying every table the tests read means each test starts from the same rows,
            // whatever an earlier test in the collection left behind.
            foreach (string t in new[] { "PLAN", "ROUTE", "CARD", "DEVICE" })
                csSQLiteHelper.ExecuteNonQuery("DELETE FROM " + t);
            // Scans live in the record database, reached through csSQLiteHelper2 rather than the
            // main one.
            csSQLiteHelper2.ExecuteNonQuery("DELETE FROM READDAT");
            Insert("ROUTE", 1, "一号线"); Insert("ROUTE", 2, "二号线"); Insert("ROUTE", 3, "三号线");
            string[] names = { "东门", "西门", "南门", "北门" };
            for (int i = 0; i < 4; i++)
                Insert("CARD", i + 1, "L" + (i + 1), "地点卡", names[i], "", "1", (i + 1).ToString());
            Insert("CARD", 5, "L5", "地点卡", "东仓", "", "2", "1");
            Insert("CARD", 6, "P1", "人员卡", "张三", "", null, null);
            Insert("CARD", 7, "P2", "人员卡", "李四", "", null, null);
            Insert("DEVICE", "D1", "一号巡检器"); Insert("DEVICE", "D2", "二号巡检器");
            // Seven "True" flags are appended to each PLAN row, so every day of a queried range
            // gets that plan.
            string[] week = Enumerable.Repeat("True", 7).ToArray();
            Insert("PLAN", new object[] { 1, "1", "08:00", "09:00", "False", "", "10", "True" }.Concat(week).ToArray());
            // Plan 2 ends before it starts and its fifth value is "True", the NEXTDAY flag; the
            // grid marks such a time with "#" before the end, as in "22:00-#06:00".
            Insert("PLAN", new object[] { 2, "2", "22:00", "06:00", "True", "", "0", "False" }.Concat(week).ToArray());
            // Plan 3 carries the NEXTDAY flag too, although its end is after its start, and the
            // grid marks it with "#" all the same.
            Insert("PLAN", new object[] { 3, "2", "07:00", "07:30", "True", "", "0", "False" }.Concat(week).ToArray());
            // In scan order, which is the order the order check reads from the record ids.
            Scan("03-04 08:05", "D1", "L1", "P1"); // 准时
            Scan("03-04 07:52", "D1", "L2", "P1"); // 早到, 8 of 10 minutes early
            Scan("03-04 09:10", "D2", "L3", "P2"); // 晚到, on the window's edge
            Scan("03-04 07:49", "D1", "L4", "P1"); // 11 minutes early: 未到
            Scan("03-05 08:30", "D1", "L2", "P1"); // 西门 before 东门: both 顺序错
            Scan("03-05 08:40", "D1", "L1", "P1");
            Scan("03-05 08:50", "D2", "L3", "P2");
            Scan("03-05 05:00", "D2", "L5", "P2"); // ends D's 22:00-06:00
            Scan("03-05 07:10", "D1", "L5", "P1"); // the 07:00-07:30 shift planned on D falls on D+1
        }

        static void Insert(string table, params object[] values)
        {
            // The placeholders @p0, @p1 and so on follow the value order, so values must come in
            // the table's column order and match its column count; nulls are passed as parameters
            // too.
            csSQLiteHelper.ExecuteNonQuery("INSERT INTO " + table + " VALUES(" + string.Join(",", values.Select((v, i) => "@p" + i)) + ")",
                values.Select((v, i) => new SQLiteParameter("@p" + i, v)).ToArray());
        }

        static void Scan(string time, string dev, string location, string person)
        {
            // The year and ":00" seconds are added around the "MM-dd HH:mm" text to give a full
            // timestamp string.
            csSQLiteHelper2.ExecuteNonQuery("INSERT INTO READDAT (TIME,DEVID,CARDID_LOCATION,CARDID_PERSON) VALUES(@t,@d,@l,@p)",
                new SQLiteParameter("@t", "2024-" + time + ":00"), new SQLiteParameter("@d", dev), new SQLiteParameter("@l", location), new SQLiteParameter("@p", person));
        }

        // Opens the screen from the main window and hands it to work; every other dialog goes to
        // other (default OK). Returns the texts of the dialogs that opened.
        static List<string> Open<T>(string entry, Action<T> work, Func<Form, DialogResult> other = null) where T : Form
        {
            // An exception from work is caught inside the dialog callback and kept here, so the
            // dialog is still answered and the main window disposed before the exception surfaces.
            Exception failed = null;
            List<string> texts;
            using (frmMain main = new frmMain())
            {
                main.Show();
                texts = Ui.Run(() => Ui.Menu(main, entry), f =>
                {
                    if (!(f is T))
                        return other == null ? DialogResult.OK : other(f);
                    try { work((T)f); } catch (Exception e) { failed = e; }
                    // After work has run, T's screen is always answered Cancel, whatever work did
                    // to it.
                    return DialogResult.Cancel;
                });
            }
            if (failed != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failed).Throw();
            return texts;
        }

        static void Click(Form f, string text)
        {
            // Single throws if no toolbar item carries the text, or if more than one does, so a
            // renamed button fails loudly.
            Ui.Find<ToolStrip>(f, "toolStrip1").Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        static void Query(Form f, string button, DateTime from, DateTime to)
        {
            Ui.Find<DateTimePicker>(f, "dateTimePicker1").Value = from;
            Ui.Find<DateTimePicker>(f, "dateTimePicker2").Value = to;
            Click(f, button);
        }

        static string[] Rows(Form f, params string[] columns)
        {
            DataGridView g = Ui.Find<DataGridView>(f, "dataGridView1");
            // Each row becomes its cell values joined by single spaces, taken from the named
            // columns or from all columns by Name; an empty cell adds nothing between its spaces,
            // so "东仓   未到" has three spaces for an empty device and person.
            return g.Rows.Cast<DataGridViewRow>().Select(r => string.Join(" ", (columns.Length == 0 ? g.Columns.Cast<DataGridViewColumn>().Select(c => c.Name) : columns).Select(c => r.Cells[c].Value))).ToArray();
        }

        static string[] Pie(Form f)
        {
            // Each point reads as its axis label, "=", then its first Y value; on the report
            // screen the label carries the count as well, as in "早到1=1".
            return Ui.Find<Chart>(f, "chart1").Series[0].Points.Select(p => p.AxisLabel + "=" + p.YValues[0]).ToArray();
        }

        // Checks the filter's box and types text into it, as a user would, then picks the item.
        static void Choose(Form f, string filter, string text, string item)
        {
            Ui.Find<CheckBox>(f, "chk_" + filter).Checked = true;
            ComboBox cb = Ui.Find<ComboBox>(f, "cmb_" + filter);
            cb.Text = text;
            // OnTextUpdate is protected, so reflection calls it to raise TextUpdate just as typing
            // does; the screen then narrows the items to the typed text before the pick is made.
            typeof(ComboBox).GetMethod("OnTextUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cb, new object[] { EventArgs.Empty });
            cb.DroppedDown = false;
            cb.SelectedItem = item;
        }

        /// <summary>
        /// End is 23:59 on the day after D, so a query from D to End covers both scan days.
        /// </summary>
        static readonly DateTime End = D.AddDays(1).AddHours(23).AddMinutes(59);
        static readonly string[] Cols = { "PLANDATE", "PLANTIME", "CARDNAME", "DEVNAME", "PERSON", "STATUS" };

        [Fact]
        public void Query_gives_a_row_per_planned_day_and_card_with_its_status()
        {
            string[] rows = null, pie = null;
            Open<frm数据报表>("数据报表", f =>
            {
                Query(f, "数据查询", D, End);
                rows = Rows(f, Cols);
                pie = Pie(f);
            });
            Assert.Equal(new[] {
                "2024-03-04 07:00-#07:30 东仓   未到",
                "2024-03-04 08:00-09:00 东门 一号巡检器 张三 准时",
                "2024-03-04 08:00-09:00 西门 一号巡检器 张三 早到",
                "2024-03-04 08:00-09:00 南门 二号巡检器 李四 晚到",
                "2024-03-04 08:00-09:00 北门   未到",
                "2024-03-04 22:00-#06:00 东仓 二号巡检器 李四 准时",
                "2024-03-05 07:00-#07:30 东仓 一号巡检器 张三 准时",
                "2024-03-05 08:00-09:00 东门 一号巡检器 张三 顺序错",
                "2024-03-05 08:00-09:00 西门 一号巡检器 张三 顺序错",
                "2024-03-05 08:00-09:00 南门 二号巡检器 李四 准时",
                "2024-03-05 08:00-09:00 北门   未到",
                "2024-03-05 22:00-#06:00 东仓   未到" }, rows);
            // The 12 rows split into 1 早到, 4 准时 (D's 东门 and 22:00 shift, D+1's 07:00 shift and
            // 南门), 1 晚到, 4 未到 and 2 顺序错.
            Assert.Equal(new[] { "早到1=1", "准时4=4", "晚到1=1", "未到4=4", "顺序错2=2" }, pie);
        }

        [Fact]
        public void Query_filters_each_narrow_the_rows_also_after_type_ahead()
        {
            // Typing leaves the box only the matching items; the pick must still be that item.
            var cases = new[] {
                new { filter = "route", text = "一", item = "一号线", column = "ROUTENAME", rows = 8 },
                new { filter = "location", text = "东", item = "东仓", column = "CARDNAME", rows = 4 },
                new { filter = "stick", text = "二", item = "二号巡检器", column = "DEVNAME", rows = 3 },
                new { filter = "person", text = "李", item = "李四", column = "PERSON", rows = 3 },
                new { filter = "status", text = "未", item = "未到", column = "STATUS", rows = 4 } };
            Open<frm数据报表>("数据报表", f =>
            {
                // The row counts trace as follows: 一号线 has 4 cards over 2 days, giving 8; 东仓 has 2
                // plans over 2 days, giving 4; 二号巡检器 and 李四 each cover 南门 on both days plus D's
                // 22:00 shift, giving 3; 未到 is D's 07:00 shift, 北门 twice and D+1's 22:00 shift,
                // giving 4.
                foreach (var c in cases)
                {
                    Choose(f, c.filter, c.text, c.item);
                    Query(f, "数据查询", D, End);
                    Assert.Equal(Enumerable.Repeat(c.item, c.rows), Rows(f, c.column));
                    // Unchecking the box restores the unfiltered state, so the next case is
                    // narrowed by its own filter alone.
                    Ui.Find<CheckBox>(f, "chk_" + c.filter).Checked = false;
                }
            });
        }

        [Fact]
        public void Query_refuses_an_end_before_the_start_and_a_route_without_plan()
        {
            List<string> texts = Open<frm数据报表>("数据报表", f =>
            {
                // The reversed range is refused with a dialog; 三号线 then has no PLAN row, so the
                // second query is refused too and the grid ends empty.
                Query(f, "数据查询", End, D);
                Choose(f, "route", "三", "三号线");
                Query(f, "数据查询", D, End);
                Assert.Empty(Rows(f));
            });
            // Skip(1) drops the first dialog text; the two that follow must be the two refusals,
            // in this order.
            Assert.Equal(new[] { "日期设置错误！", "计划表不存在，请先做时间设置!" }, texts.Skip(1));
        }

        [Fact]
        public void Query_plans_each_calendar_day_of_a_short_range_and_trims_its_ends()
        {
            var cases = new[] {
                // Under 24 hours across midnight: the end date's shifts are planned too.
                new { from = D.AddHours(22), to = D.AddDays(1).AddHours(8.75), rows = new[] {
                    "2024-03-04 22:00-#06:00 东仓 准时", "2024-03-05 07:00-#07:30 东仓 准时",
                    "2024-03-05 08:00-09:00 东门 顺序错", "2024-03-05 08:00-09:00 西门 顺序错",
                    "2024-03-05 08:00-09:00 南门 准时", "2024-03-05 08:00-09:00 北门 未到" } },
                // Ending at 06:30: D's 07:00-07:30, which falls on the end date, starts after it.
                new { from = D.AddHours(22), to = D.AddDays(1).AddHours(6.5), rows = new[] { "2024-03-04 22:00-#06:00 东仓 准时" } },
                // One day ending at 08:30: the shifts starting later are left out.
                new { from = D, to = D.AddHours(8.5), rows = new[] {
                    "2024-03-04 07:00-#07:30 东仓 未到", "2024-03-04 08:00-09:00 东门 准时",
                    "2024-03-04 08:00-09:00 西门 早到", "2024-03-04 08:00-09:00 南门 晚到", "2024-03-04 08:00-09:00 北门 未到" } } };
            Open<frm数据报表>("数据报表", f =>
            {
                foreach (var c in cases)
                {
                    // All cases run on one open screen, so each query must replace the previous
                    // grid rather than add to it.
                    Query(f, "数据查询", c.from, c.to);
                    Assert.Equal(c.rows, Rows(f, "PLANDATE", "PLANTIME", "CARDNAME", "STATUS"));
                }
            });
        }

        // Runs work on the screen, answering file dialogs with path (set by work) and the chart
        // window by keeping its points in chart.
        static void Exports<T>(string entry, Action<T, Action<string>> work, List<string[]> charts) where T : Form
        {
            string path = null;
            // to deletes any file already at p before the export, so Sheet and AssertPdf read what
            // this run wrote, and it stores p for the save dialog to be given.
            Open<T>(entry, f => work(f, p => { File.Delete(p); path = p; }), dlg =>
            {
                if (dlg is frm数据报表_图表)
                    charts.Add(Pie(dlg));
                // Chart windows, and file dialogs answered with path, get OK; any other dialog
                // gets No.
                return dlg is frm数据报表_图表 || Ui.FileDialogAnswer(dlg, path) ? DialogResult.OK : DialogResult.No;
            });
        }

        static string[] Sheet(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                // LastRowNum is zero-based, hence the +1; each row's cells are joined by spaces as
                // in Rows, so both kinds of text compare the same way.
                return Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => string.Join(" ", sheet.GetRow(i).Cells)).ToArray();
            }
        }

        static void AssertPdf(string path)
        {
            // Only the "%PDF" header and a page count of at least one are checked, not the
            // content.
            Assert.Equal("%PDF", File.ReadAllText(path).Substring(0, 4));
            Assert.True(new iTextSharp.text.pdf.PdfReader(path).NumberOfPages >= 1);
        }

        [Fact]
        public void Report_exports_Excel_and_PDF_and_charts_the_counts()
        {
            string xls = Path.Combine(app.Dir, "report.xls"), pdf = Path.Combine(app.Dir, "report.pdf");
            List<string[]> charts = new List<string[]>();
            Exports<frm数据报表>("数据报表", (f, to) =>
            {
                // The chart is opened once before any query, to capture the all-zero counts, and
                // again after the exports.
                Click(f, "图表统计");
                Query(f, "数据查询", D, End);
                to(xls);
                Click(f, "导出Excel");
                to(pdf);
                Click(f, "导出PDF");
                Click(f, "图表统计");
            }, charts);
            string[] sheet = Sheet(xls);
            // 13 is the header row plus the 12 rows the grid shows.
            Assert.Equal(13, sheet.Length);
            Assert.Equal("线路 计划日期 计划时间 巡更点 巡检器 人员 实际时间 状态", sheet[0]);
            // sheet[3] is the third data row, D's 西门, after D's 07:00 东仓 and its 东门; unlike the
            // grid, it carries the route and the actual scan time.
            Assert.Equal("一号线 2024-03-04 08:00-09:00 西门 一号巡检器 张三 2024-03-04 07:52:00 早到", sheet[3]);
            AssertPdf(pdf);
            // Before any query all counts are zero.
            Assert.Equal(new[] { "早到=0", "准时=0", "晚到=0", "未到=0", "顺序错=0" }, charts[0]);
            Assert.Equal(new[] { "早到=1", "准时=4", "晚到=1", "未到=4", "顺序错=2" }, charts[1]);
        }

        [Fact]
        public void Summary_counts_a_row_a_day_and_its_filters_pick_the_chosen_card()
        {
            string[] all = null, pie = null, east = null;
            Open<frm统计汇总>("统计汇总", f =>
            {
                // Each day has 6 plan-card pairs, 4 gates plus 2 东仓 shifts. On D, 东门 and both 东仓
                // shifts are 准时, so 3 of 6 gives 50.00%. On D+1 the gate scans at 08:30-08:50 are
                // 准时, while 北门 and both 东仓 shifts are 未到.
                Query(f, "开始统计", D, End);
                all = Rows(f);
                pie = Pie(f);
                Choose(f, "location", "东", "东仓");
                Query(f, "开始统计", D, End);
                east = Rows(f);
            });
            // 准时 is any scan inside the plan's own window; one across midnight ends on the next
            // day, so D's 22:00-06:00 takes the 05:00 scan.
            Assert.Equal(new[] { "2024-03-04 6 3 3 0 0 50.00% 50.00%", "2024-03-05 6 3 3 0 0 50.00% 50.00%" }, all);
            // The summary's own pie has only 准时 and 未到, which together make the 12 rows of the two
            // days.
            Assert.Equal(new[] { "准时=6", "未到=6" }, pie);
            // With only 东仓 chosen, each day keeps 2 rows: both shifts planned on D are met, by the
            // 05:00 and 07:10 scans on D+1, and neither shift on D+1 has a scan, which gives
            // 100.00% and then 0.00%.
            Assert.Equal(new[] { "2024-03-04 2 2 0 0 0 100.00% 0.00%", "2024-03-05 2 0 2 0 0 0.00% 100.00%" }, east);
        }

        [Fact]
        public void Summary_exports_Excel_and_PDF_and_charts_the_totals()
        {
            string xls = Path.Combine(app.Dir, "summary.xls"), pdf = Path.Combine(app.Dir, "summary.pdf");
            List<string[]> charts = new List<string[]>();
            Exports<frm统计汇总>("统计汇总", (f, to) =>
            {
                Query(f, "开始统计", D, End);
                to(xls);
                Click(f, "导出Excel");
                to(pdf);
                Click(f, "导出PDF");
                Click(f, "图表统计");
            }, charts);
            // The sheet holds the grid's two day rows under a header row.
            Assert.Equal(new[] { "日期 总数 准时 未到 早到 晚到 完成率 缺勤率", "2024-03-04 6 3 3 0 0 50.00% 50.00%", "2024-03-05 6 3 3 0 0 50.00% 50.00%" }, Sheet(xls));
            AssertPdf(pdf);
            // The chart window lists all five categories, with early, late and out-of-order at
            // zero, and carries the same 6 and 6 as the summary pie.
            Assert.Equal(new[] { "早到=0", "准时=6", "晚到=0", "未到=6", "顺序错=0" }, charts.Single());
        }
    }
}
