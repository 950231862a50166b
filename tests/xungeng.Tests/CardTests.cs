/*
 * UI tests for the 巡点设置 card screen, reached through the main window's menu. Each test seeds the
 * CARD and DEVICE tables and the fixture's state file, drives the screen inside Open, and answers
 * every dialog the screen raises. It then checks the grid, CARD, the files written and the texts
 * of the dialogs. When a file exists at the fixture's WandPath, the screen reports a USB wand and
 * reads or writes that file; without it, the screen works through the platform data held in the
 * state file. The tests share statics such as csGlobal.author and the fixture's files, so they sit
 * in the app collection, whose tests xUnit runs one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.UserModel;
using Xunit;

namespace xungeng.Tests
{
    [Collection("app")]
    public class CardTests
    {
        readonly AppFixture app;
        /// <summary>
        /// Used both to seed and to check the database; Seed calls Init on it before any query.
        /// </summary>
        readonly csSQLite sql = new csSQLite();
        public CardTests(AppFixture app) { this.app = app; }

        // CARD: route 1 holds 大门, 仓库, 后门 (ROUTEIDX 0..2), route 2 holds 车库, and one person
        // card 张三; DEVICE: the given wands (the sample group's wand is 0000000001).
        void Seed(params string[] wands)
        {
            app.SeedState();
            // File.Delete does nothing when the file is absent, so every test starts with no wand
            // file; tests that need one write it after Seed.
            File.Delete(app.WandPath);
            sql.Init();
            // Both tables are emptied, so the rows below are the only ones, and the tests expect
            // the grid to list them in this insertion order.
            sql.execute("DELETE FROM CARD");
            sql.execute("DELETE FROM DEVICE");
            Card("0003975350", "地点卡", "大门", "东侧", "1", "0");
            Card("0000000101", "地点卡", "仓库", "", "1", "1");
            Card("0000000103", "地点卡", "后门", "", "1", "2");
            Card("0000000201", "地点卡", "车库", "", "2", "0");
            Card("0000000102", "人员卡", "张三", "保安", null, null);
            foreach (string w in wands)
                csSQLiteHelper.ExecuteNonQuery("INSERT INTO DEVICE (DEV_ID,DEV_NAME) VALUES (@i,@n)", new SQLiteParameter("@i", w), new SQLiteParameter("@n", "巡更棒1"));
        }

        static void Card(string id, string type, string name, string comment, string route, string idx)
        {
            // Null route and index are passed for cards outside every route, such as the person
            // card and the export test's sixty cards.
            csSQLiteHelper.ExecuteNonQuery("INSERT INTO CARD (CARDID,TYPE,NAME,COMMENT,ROUTEID,ROUTEIDX) VALUES (@i,@t,@n,@c,@r,@x)",
                new SQLiteParameter("@i", id), new SQLiteParameter("@t", type), new SQLiteParameter("@n", name),
                new SQLiteParameter("@c", comment), new SQLiteParameter("@r", route), new SQLiteParameter("@x", idx));
        }

        // Platform history of the wand: (hours ago, identifier, location code) each.
        void SeedHistory(string wand, params object[] entries)
        {
            JObject state = JObject.Parse(File.ReadAllText(app.StatePath));
            JArray list = new JArray();
            // Entries are read in threes. For example, the entries 2, "main", "00003CA8B6" give
            // one record under identifier main, two hours old in Unix milliseconds, reading
            // location 00003CA8B6.
            for (int i = 0; i < entries.Length; i += 3)
                list.Add(new JObject
                {
                    ["identifier"] = (string)entries[i + 1],
                    ["time"] = DateTimeOffset.Now.AddHours(-(int)entries[i]).ToUnixTimeMilliseconds(),
                    ["value"] = new JObject { ["t"] = "2024-05-01 08:00:00", ["dev"] = wand, ["loc"] = (string)entries[i + 2], ["per"] = "0000000066" }
                });
            // The whole iot object is replaced, so only this wand's history remains, and any
            // properties set there before are gone.
            state["iot"] = new JObject { ["history"] = new JObject { [wand] = list } };
            File.WriteAllText(app.StatePath, state.ToString());
        }

        /// <summary>
        /// Rereads the file on every call, so it sees whatever the screen has written to the
        /// platform state.
        /// </summary>
        JObject State() { return JObject.Parse(File.ReadAllText(app.StatePath)); }

        // Opens 巡点设置 from the main window; work drives it, dialogs go to answer (default: the
        // first wand in frmChooseDevice, Yes/OK to everything else). Returns the texts of the
        // dialogs it opened.
        List<string> Open(Action<frm巡点设置> work, Func<Form, DialogResult> answer = null)
        {
            Exception error = null;
            List<string> texts;
            using (frmMain main = new frmMain())
            {
                main.Show();
                texts = Ui.Run(() => Ui.Menu(main, "巡点设置"), f =>
                {
                    // An exception here, such as a failed Assert, is caught, the first one is
                    // kept, and Cancel is returned so the form closes and the run can end. After
                    // the main window is disposed, ExceptionDispatchInfo rethrows it with its
                    // original stack trace.
                    try
                    {
                        // The screen is handed to work and closed with Cancel as soon as work
                        // returns, which ends the run.
                        if (f is frm巡点设置)
                        {
                            work((frm巡点设置)f);
                            return DialogResult.Cancel;
                        }
                        // answer gets the first say; if it returns None, the form is left to the
                        // defaults below.
                        DialogResult r = answer == null ? DialogResult.None : answer(f);
                        if (r != DialogResult.None)
                            return r;
                        // The chooser is confirmed through its own btn_ok so its click handler
                        // runs; every other form, message boxes included, is answered Yes.
                        if (f is frmChooseDevice)
                            Ui.Find<Button>(f, "btn_ok").PerformClick();
                        return DialogResult.Yes;
                    }
                    catch (Exception e)
                    {
                        error = error ?? e;
                        return DialogResult.Cancel;
                    }
                });
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            // The first text is skipped, so the list starts with the first dialog after it; the
            // tests' Take, Single and Last checks count from there.
            return texts.Skip(1).ToList();
        }

        // Clicks a button on its tab of the lower panel, as a user would.
        static void Click(Form f, string tab, string button)
        {
            // Button.PerformClick raises Click only when the button can be selected, which needs
            // it to be visible, so a button on an unselected tab page would ignore the click.
            Ui.Find<TabControl>(f, "tabControl1").SelectedTab = Ui.Find<TabPage>(f, tab);
            Ui.Find<Button>(f, button).PerformClick();
        }

        static DataGridView Grid(Form f) { return Ui.Find<DataGridView>(f, "dataGridView1"); }

        static void Tool(Form f, string text)
        {
            // Single throws unless exactly one tool strip item carries this text.
            Ui.Find<ToolStrip>(f, "toolStrip1").Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        // A click / double-click on a grid cell, as the grid raises it.
        static void Cell(DataGridView grid, string what, int row)
        {
            // CurrentCell is set first, as a real click would set it. The protected OnCellClick or
            // OnCellDoubleClick named by what is then invoked by reflection, since the grid has no
            // public way to raise those events. Any other name makes GetMethod return null.
            grid.CurrentCell = grid[1, row];
            typeof(DataGridView).GetMethod(what, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(1, row) });
        }

        // Pumps messages until the form's worker thread has ended.
        static void Wait(Func<Thread> thread)
        {
            // The func is re-evaluated on every pass, so it follows whichever thread the form's
            // field holds. DoEvents lets any Invoke from the worker to the UI thread run, which
            // could not happen while this thread only sleeps. After 60 seconds the loop gives up
            // and the Assert fails if the worker is still alive.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (thread() != null && thread().IsAlive && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.False(thread().IsAlive);
        }

        static string[] Ids(Form f)
        {
            return Grid(f).Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["CARDID"].Value)).ToArray();
        }

        [Fact]
        public void The_list_shows_CARD_and_adds_modifies_and_deletes_cards()
        {
            Seed();
            List<string> texts = Open(f =>
            {
                DataGridView grid = Grid(f);
                Assert.Equal(new[] { "0003975350", "0000000101", "0000000103", "0000000201", "0000000102" }, Ids(f));

                Ui.Find<TextBox>(f, "txt_cardId").Text = "0000000300";
                Ui.Find<TextBox>(f, "txt_name").Text = "值班室";
                // Index 1 of cmb_type is 人员卡, as the TYPE check below confirms.
                Ui.Find<ComboBox>(f, "cmb_type").SelectedIndex = 1;
                Ui.Find<RichTextBox>(f, "txt_comment").Text = "三楼";
                Click(f, "tabPage3", "btn_add");
                Assert.Equal("人员卡|值班室|三楼", string.Join("|", sql.search("CARD", "TYPE", "0000000300"), sql.get_cardName("0000000300"), sql.search("CARD", "COMMENT", "0000000300")));
                Assert.Equal("0000000300", Ids(f)[5]);

                // Clicking row 1 loads 0000000101 into the _m fields of tabPage2; btn_modify then
                // writes them to both CARD and the grid row.
                Cell(grid, "OnCellClick", 1);
                Assert.Equal("0000000101", Ui.Find<TextBox>(f, "txt_cardId_m").Text);
                Ui.Find<ComboBox>(f, "cmb_type_m").SelectedIndex = 1;
                Ui.Find<TextBox>(f, "txt_name_m").Text = "仓库值班";
                Click(f, "tabPage2", "btn_modify");
                Assert.Equal("人员卡仓库值班", sql.search("CARD", "TYPE", "0000000101") + sql.get_cardName("0000000101"));
                Assert.Equal("仓库值班", grid["NAME", 1].Value);
                // The arrow keys move the current row without a click: the card shown is the one changed.
                grid.CurrentCell = grid[1, 2];
                Ui.Find<TextBox>(f, "txt_name_m").Text = "仓库二";
                Click(f, "tabPage2", "btn_modify");
                Assert.Equal("仓库二|后门|仓库二", grid["NAME", 1].Value + "|" + grid["NAME", 2].Value + "|" + sql.get_cardName("0000000101"));

                // The double-click opens frm巡点设置_修改 for row 0; the answer handler below renames
                // the card to 正门, gives it the comment 北侧 and confirms.
                Cell(grid, "OnCellDoubleClick", 0);
                Assert.Equal("正门|北侧", sql.get_cardName("0003975350") + "|" + sql.search("CARD", "COMMENT", "0003975350"));
                Assert.Equal("正门", grid["NAME", 0].Value);

                // Only row 1 is selected, so 删除 removes 0000000101 alone; Open's default answers
                // its confirmation Yes.
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Tool(f, "删除");
                Assert.DoesNotContain("0000000101", Ids(f));
                Assert.False(sql.exitTableField("CARD", "CARDID", "0000000101"));
                // The query reads CARD by ID and skips cards whose ROUTEID is empty or null, since
                // null<>'' is not true in SQL. 0000000101 held index 1 on route 1, so 后门 moves
                // from 2 to 1, while 大门 and route 2's 车库 keep 0.
                Assert.Equal("0003975350:0 0000000103:1 0000000201:0", string.Join(" ", sql.get_table("SELECT CARDID,ROUTEIDX FROM CARD WHERE ROUTEID<>'' ORDER BY ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0] + ":" + r[1])));
            }, d =>
            {
                // Only the edit dialog is handled here; None leaves message boxes to Open's
                // default Yes.
                if (!(d is frm巡点设置_修改))
                    return DialogResult.None;
                // The edit dialog opens with row 0's number, type and name, and the number cannot
                // be changed.
                Assert.False(Ui.Find<TextBox>(d, "txt_cardId").Enabled);
                Assert.Equal("0003975350|地点卡|大门", Ui.Find<TextBox>(d, "txt_cardId").Text + "|" + Ui.Find<ComboBox>(d, "cmb_type").Text + "|" + Ui.Find<TextBox>(d, "txt_name").Text);
                Ui.Find<TextBox>(d, "txt_name").Text = "正门";
                Ui.Find<TextBox>(d, "txt_comment").Text = "北侧";
                Ui.Find<Button>(d, "btn_ok").PerformClick();
                return DialogResult.OK;
            });
            // Only the first two messages are pinned to a position; the delete prompt is only
            // required to appear somewhere in the list.
            Assert.Equal(new[] { "录入巡点信息成功！", "修改巡点信息成功！" }, texts.Take(2));
            Assert.Contains("删除该卡的同时会自动在路线中移除该卡\n你确定要永久删除吗？", texts);
        }

        [Fact]
        public void Bad_input_a_cancelled_edit_and_a_refused_delete_leave_CARD_as_it_was()
        {
            Seed();
            // Every CARD row is joined into one string, so the final Assert catches any change to
            // any column.
            string before = string.Join(",", sql.get_table("SELECT * FROM CARD").Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)));
            List<string> texts = Open(f =>
            {
                Ui.Find<TextBox>(f, "txt_name_m").Text = "甲";   // no row clicked yet
                Click(f, "tabPage2", "btn_modify");
                // Each pair provokes one refusal, in the order the texts check lists them: 9
                // digits, the letters A and B, an empty name, then 0000000101, which Seed already
                // inserted.
                foreach (string[] input in new[] { new[] { "000000030", "甲" }, new[] { "00000003AB", "甲" }, new[] { "0000000300", "" }, new[] { "0000000101", "甲" } })
                {
                    Ui.Find<TextBox>(f, "txt_cardId").Text = input[0];
                    Ui.Find<TextBox>(f, "txt_name").Text = input[1];
                    Click(f, "tabPage3", "btn_add");
                }
                // The edit dialog is cancelled after a change and the delete prompt is answered
                // No, so row 0 keeps 大门 and all 5 rows stay.
                Cell(Grid(f), "OnCellDoubleClick", 0);
                Grid(f).Rows[0].Selected = true;
                Tool(f, "删除");
                Assert.Equal(5, Grid(f).Rows.Count);
                Assert.Equal("大门", Grid(f)["NAME", 0].Value);
            }, d =>
            {
                if (d is frm巡点设置_修改)
                {
                    Ui.Find<TextBox>(d, "txt_name").Text = "正门";
                    Ui.Find<Button>(d, "btn_cancel").PerformClick();
                    return DialogResult.Cancel;
                }
                // Every other dialog is answered No: the error messages, which still appear in the
                // texts, and the delete confirmation, which is thereby refused.
                return DialogResult.No;
            });
            Assert.Equal(new[] { "未选中要修改的数据！", "请正确填写10位卡号！", "卡号只能输入0-9的十进制字符", "请正确填写选择，不能为空", "卡号已存在！" }, texts.Take(5));
            Assert.Equal(before, string.Join(",", sql.get_table("SELECT * FROM CARD").Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray))));
        }

        [Fact]
        public void Exports_write_the_list_to_Excel_and_PDF_and_print_previews_it_page_by_page()
        {
            Seed();
            // Sixty more cards, 0000001000 to 0000001059, bring CARD to 65 rows.
            for (int i = 0; i < 60; i++)
                Card((1000 + i).ToString("D10"), "地点卡", "点" + i, "", null, null);
            string xls = Path.Combine(app.Dir, "cards.xls"), pdf = Path.Combine(app.Dir, "cards.pdf");
            File.Delete(xls);
            File.Delete(pdf);
            string file = null;
            int pages = 0;
            Open(f =>
            {
                // file is set before each export, so the save dialog that export opens is answered
                // with the matching path.
                file = xls;
                Tool(f, "导出Excel");
                file = pdf;
                Tool(f, "导出PDF");
                Tool(f, "打印");
            }, d =>
            {
                if (d is frmPrint)
                {
                    Assert.Equal("巡点设置 （步骤二：设置人员卡和地点卡）", d.Text);
                    pages = Ui.Find<Panel>(d, "panel_pages").Controls.OfType<PictureBox>().Count();
                    return DialogResult.Cancel;
                }
                // Forms whose type name contains DialogForm go to Ui.FileDialogAnswer with the
                // current file, and its true result closes them with OK; every other dialog gets
                // No.
                if (d.GetType().FullName.Contains("DialogForm"))
                    return Ui.FileDialogAnswer(d, file) ? DialogResult.OK : DialogResult.Cancel;
                return DialogResult.No;
            });
            using (FileStream s = File.OpenRead(xls))
            {
                NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(s).GetSheetAt(0);
                // Row 0 holds the headers, with 卡号 in column 1, and data starts at row 1, so row 5
                // is the fifth card, 张三. LastRowNum is zero-based, so 65 means the header plus 65
                // cards.
                Assert.Equal("卡号", sheet.GetRow(0).GetCell(1).StringCellValue);
                Assert.Equal("0000000102|人员卡|张三", string.Join("|", Enumerable.Range(1, 3).Select(i => sheet.GetRow(5).GetCell(i).StringCellValue)));
                Assert.Equal(65, sheet.LastRowNum);
            }
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            Assert.True(new iTextSharp.text.pdf.PdfReader(pdf).NumberOfPages > 1);
            // The preview holds 2 page images for 65 cards, while the PDF only has to run past one
            // page.
            Assert.Equal(2, pages);
        }

        [Fact]
        public void Auto_add_with_a_wand_adds_the_cards_of_its_records_that_CARD_lacks()
        {
            Seed();
            // The wand file holds the wand id on its first line, then records of a 10-character
            // hex card code followed directly by a time. 0x3CA8B6 is 3975350 (大门), 0x12C is 300 (a
            // new card, read twice) and 0x66 is 102 (张三). That makes 4 records read and one new
            // card, 0000000300.
            File.WriteAllLines(app.WandPath, new[] { "0000000001", "00003CA8B62024-05-01 08:00:00", "000000012C2024-05-01 08:05:00", "000000012C2024-05-01 08:10:00", "00000000662024-05-01 08:15:00" });
            try
            {
                List<string> texts = Open(f =>
                {
                    Ui.Find<Button>(f, "btn_addFromDev").PerformClick();
                    Wait(() => f.cardReadingThread);
                    Assert.Equal("4/1", Ui.Find<Label>(f, "lbl_readCount").Text + "/" + Ui.Find<Label>(f, "lbl_newCount").Text);
                    Assert.Equal("0000000300", Ids(f).Last());
                });
                // The new card is stored with TYPE 地点卡 and NAME 卡号6.
                Assert.Equal("地点卡卡号6", sql.search("CARD", "TYPE", "0000000300") + sql.get_cardName("0000000300"));
                Assert.Equal(6, sql.get_table("SELECT * FROM CARD").Rows.Count);
                // With the wand file present, no chooser opens; the success message is the only
                // dialog.
                Assert.Equal(new[] { "录入巡点信息成功！" }, texts);
            }
            finally { File.Delete(app.WandPath); }
        }

        [Fact]
        public void Auto_add_without_a_wand_adds_the_new_location_cards_of_the_last_day_on_the_platform()
        {
            Seed("0000000001");
            // The records 2 and 1 hours old under main give 00003CA8B6 (大门, already known) and
            // 000000012C (300, new). The one under other (0x1F4, 500) and the 30-hour-old one
            // (0x190, 400) are expected to be left out, which gives 2 read and 1 new.
            SeedHistory("0000000001", 2, "main", "00003CA8B6", 1, "main", "000000012C", 1, "other", "00000001F4", 30, "main", "0000000190");
            List<string> texts = Open(f =>
            {
                Ui.Find<Button>(f, "btn_addFromDev").PerformClick();
                Wait(() => f.cardReadingThread);
                Assert.Equal("2/1", Ui.Find<Label>(f, "lbl_readCount").Text + "/" + Ui.Find<Label>(f, "lbl_newCount").Text);
                // Once the worker has ended, the button is enabled again.
                Assert.True(Ui.Find<Button>(f, "btn_addFromDev").Enabled);
            });
            Assert.Equal("地点卡卡号6", sql.search("CARD", "TYPE", "0000000300") + sql.get_cardName("0000000300"));
            Assert.Equal(6, sql.get_table("SELECT * FROM CARD").Rows.Count);
            // Open's default confirmed the chooser on its first wand, which becomes the current
            // wand; the chooser is the only dialog shown.
            Assert.Equal("0000000001", csGlobal.dev_number_current);
            Assert.StartsWith("选择巡更棒", texts.Single());
        }

        [Fact]
        public void Sync_with_a_wand_writes_the_person_and_location_lists_to_it()
        {
            Seed();
            File.WriteAllLines(app.WandPath, new[] { "0000000001" });
            try
            {
                JObject person = null, location = null;
                string none = null;
                List<string> texts = Open(f =>
                {
                    // Sync runs twice: the second time after every person card is deleted from
                    // CARD.
                    Ui.Find<Button>(f, "button2").PerformClick();
                    Wait(() => f.setWritingThread);
                    person = JObject.Parse(File.ReadAllText(app.WandPath + ".person"));
                    location = JObject.Parse(File.ReadAllText(app.WandPath + ".location"));
                    sql.execute("DELETE FROM CARD WHERE TYPE='人员卡'");
                    Ui.Find<Button>(f, "button2").PerformClick();
                    Wait(() => f.setWritingThread);
                    none = File.ReadAllText(app.WandPath + ".person");
                });
                // Both runs raise the same three messages, so the second three must equal the
                // first.
                Assert.Equal(new[] { "发现USB连接设备\n自动使用USB同步...", "写入人员信息完成！", "写入地点信息完成！" }, texts.Take(3));
                Assert.Equal(texts.Take(3), texts.Skip(3));
                // With no person card left, the person file still holds an empty list, a total of
                // 0, and the ver and chk fields.
                Assert.Equal("{\"person\":[],\"person_total\":0,\"ver\":100,\"chk\":\"threeg\"}", none);
                // Card numbers are written as 10-digit lowercase hex: 0000000102 becomes
                // 0000000066 and 0003975350 becomes 00003ca8b6. Person and location cards go to
                // separate files, in CARD order.
                Assert.Equal("1 0000000066:张三", person["person_total"] + " " + string.Join(",", person["person"].Select(p => p["CARDID"] + ":" + p["NAME"])));
                Assert.Equal("4 00003ca8b6:大门,0000000065:仓库,0000000067:后门,00000000c9:车库",
                    location["location_total"] + " " + string.Join(",", location["location"].Select(p => p["CARDID"] + ":" + p["NAME"])));
            }
            finally { File.Delete(app.WandPath); }
        }

        [Fact]
        public void Sync_without_a_wand_uploads_the_configuration_and_tells_the_wand_on_the_platform()
        {
            Seed("0000000001");
            csGlobal_4G.token = "";   // the seeded state has no sessions
            app.SignIn();
            // With one wand in DEVICE and no file at WandPath, sync goes through the platform; the
            // chooser is confirmed by default, and the last message names the wand's number and
            // name.
            List<string> texts = Open(f => Ui.Find<Button>(f, "button2").PerformClick());
            Assert.Contains("人员和地点同步成功\n棒号：0000000001\n棒名：巡更棒1\n请在巡更棒上进入云同步界面，进行接收！", texts.Last());
            JObject state = State();
            // The upload stores config_all under the sample group and sets the wand's CMD property
            // to UPDATE,ALL,0.
            Assert.NotNull((string)state["groups"]["示例单位"]["config_all"]);
            Assert.Equal("UPDATE,ALL,0", (string)state["iot"]["properties"]["0000000001"]["CMD"]);
        }

        [Fact]
        public void The_cloud_jobs_stop_when_no_wand_is_chosen_or_there_is_none()
        {
            Seed("0000000001");
            // The chooser is cancelled while it lists a wand; once DEVICE is emptied it lists none
            // and is left to Open's default click on its OK button.
            List<string> texts = Open(f =>
            {
                Ui.Find<Button>(f, "btn_addFromDev").PerformClick();
                Ui.Find<Button>(f, "button2").PerformClick();
                sql.execute("DELETE FROM DEVICE");
                Ui.Find<Button>(f, "btn_addFromDev").PerformClick();
                Assert.True(Ui.Find<Button>(f, "btn_addFromDev").Enabled && Ui.Find<Button>(f, "button2").Enabled);
            }, d => d is frmChooseDevice && Grid(d).Rows.Count > 0 ? DialogResult.Cancel : DialogResult.None);
            // Each of the three attempts ends in one 未找到 message, in click order.
            Assert.Equal(new[] { "未找到所选棒，请先添加一个巡更棒", "未找到设备，请先录入巡更棒编号", "未找到所选棒，请先添加一个巡更棒" }, texts.Where(t => t.StartsWith("未找到")));
            // No wand became current and nothing was sent to the platform.
            Assert.Equal("", csGlobal.dev_number_current);
            Assert.Null(State().SelectToken("iot.properties"));
        }

        [Fact]
        public void The_platform_refuses_an_unknown_wand_and_a_collector_may_not_sync()
        {
            // 0000000009 is in DEVICE, but the expected messages show the platform answering 设备不存在
            // to both the read and the sync.
            Seed("0000000009");
            csGlobal_4G.token = "";   // the seeded state has no sessions
            app.SignIn();
            List<string> texts = Open(f =>
            {
                Ui.Find<Button>(f, "btn_addFromDev").PerformClick();
                Wait(() => f.cardReadingThread);
                Ui.Find<Button>(f, "button2").PerformClick();
                // author 2 is the role the test name calls a collector; finally restores 0 so the
                // static does not carry over into later tests of the collection.
                csGlobal.author = 2;
                try { Ui.Find<Button>(f, "button2").PerformClick(); }
                finally { csGlobal.author = 0; }
            });
            Assert.Contains("设备不存在", texts);
            Assert.Contains(texts, t => t.Contains("人员和地点同步失败\n棒号：0000000009\n棒名：巡更棒1\n设备不存在"));
            Assert.Equal("权限不足：请用“系统管理员”或“操作员”账号登录！", texts.Last());
            // CARD keeps its 5 seeded rows, and no command reached the platform.
            Assert.Equal(5, sql.get_table("SELECT * FROM CARD").Rows.Count);
            Assert.Null(State().SelectToken("iot.properties"));
        }
    }
}
