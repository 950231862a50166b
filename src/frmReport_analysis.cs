/*
 * Builds a patrol-inspection report from the SQLite tables ROUTE, DEVICE, CARD, PLAN and READDAT.
 * Load fills the filter comboboxes and ID arrays, and the query button turns the chosen choices
 * into IDs or the match-all pattern "%". sql_planDate expands each weekly plan into dated time
 * slots inside the picked window, and sql_planDateRoute turns each slot into one row per
 * checkpoint card of its route. The query button then checks each row against READDAT reads to set
 * an arrival status, marks reads taken out of route order, and shows the filtered rows in the grid
 * and pie chart. The export, print and chart buttons work from the grid or from the counts that
 * query left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;

using System.Data;
using System.IO;
using System.Diagnostics;

namespace xungeng
{
    public partial class frm数据报表 : Form
    {
        /// <summary>
        /// Database helper for this form; every call passes a table name to get_table_all,
        /// sometimes followed by a WHERE clause.
        /// </summary>
        csSQLite sql = new csSQLite();
        /// <summary>
        /// Status counts of the rows the last query showed; they label the pie chart and are passed
        /// to the chart dialog, and stay 0 until a query has run.
        /// </summary>
        private int zaodao = 0, zhunshi = 0, wandao = 0, weidao = 0, shunxucuo = 0;
        /// <summary>
        /// Slot n holds the ID for item n of the combobox's full list (listCombobox_*) as loaded.
        /// Type-ahead filtering leaves the combobox only the matching items, which are that list's
        /// own strings, so the selected one is found there by reference and its place there is the
        /// slot. A table with more than 1024 matching rows makes Load throw.
        /// </summary>
        private string[] routeId = new string[1024];
        /// <summary>
        /// Filled like routeId, from each DEVICE row's DEV_ID, in the same order as cmb_stick's
        /// items.
        /// </summary>
        private string[] stickId = new string[1024];
        /// <summary>
        /// Filled only from CARD rows whose TYPE is "地点卡", at slot locationIndex, so its slots
        /// follow cmb_location's items and not CARD row numbers.
        /// </summary>
        private string[] locationId = new string[1024];
        /// <summary>
        /// Filled only from CARD rows whose TYPE is "人员卡", at slot personIndex, in step with
        /// cmb_person's items.
        /// </summary>
        private string[] personId = new string[1024];
        /// <summary>
        /// Next free slot in locationId, which is also the count of location cards loaded; only
        /// Load increases it.
        /// </summary>
        private int locationIndex = 0;//用于个数计数
        private int personIndex = 0;
        /// <summary>
        /// Snapshot of the route item strings taken at the end of Load; selectCombobox refills the
        /// combobox from it, and the query maps a selection back to routeId through a position in
        /// it.
        /// </summary>
        private List<string> listCombobox_routeId; //路线组合框中的ID集合
        private List<string> listCombobox_stickId; //巡检器组合框中的ID集合
        private List<string> listCombobox_locationId; //巡更点组合框中的ID集合
        private List<string> listCombobox_personId; //人员组合框中的ID集合
        /// <summary>
        /// Holds the five status texts set in the designer; the status filter uses the combobox
        /// text itself, so no ID array goes with it.
        /// </summary>
        private List<string> listCombobox_status; //状态组合框中的ID集合
        /// <summary>
        /// Query window set by the query button, with timeend0 cut to a whole minute; sql_planDate
        /// and sql_recordNew read these fields, so they must be set before either runs.
        /// </summary>
        public DateTime timeend0, timebegin0;
        //构造
        public frm数据报表()
        {
            InitializeComponent();
        }
        //SQL字符串中的单引号转义
        private static string sqlText(string s)
        {
            // Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
            // becomes a''b; null gives an empty string.
            return s == null ? "" : s.Replace("'", "''");
        }
        //下拉框文本变化事件（模糊查询）《路线》
        private void cmb_route_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_route, listCombobox_routeId);
        }
        //下拉框文本变化事件（模糊查询）《巡检器》
        private void cmb_stick_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_stick, listCombobox_stickId);
        }
        //下拉框文本变化事件（模糊查询）<<巡更点>>
        private void cmb_location_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_location, listCombobox_locationId);
        }
        //下拉框文本变化事件（模糊查询）《人员》
        private void cmb_person_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_person, listCombobox_personId);
        }
        //下拉框文本变化事件（模糊查询）《状态》
        private void cmb_status_TextUpdate(object sender, EventArgs e)
        {
            // The status list holds the designer's five texts, so typing filters among them like
            // the other comboboxes.
            selectCombobox(cmb_status, listCombobox_status);
        }
        //从组合框里面获取里面所有字符串的列表
        public List<string> getComboboxItems(ComboBox cb)
        {
            // Returns each item's ToString() in item order; for string items that is the same
            // string object, which the query's lookup by reference relies on.
            List<string> l = new List<string>();
            for (int n = 0; n < cb.Items.Count; n++) //把combobox的所有值读出都出来
            {
                l.Add(cb.Items[n].ToString());
            }
            return l;
        }

        //筛选下拉列表项函数
        public void selectCombobox(ComboBox cb, List<string> listOnit)
        {
            // listOnit is only read here; the combobox's items are replaced by the entries of it
            // that match the typed text.
            List<string> listDispaly = new List<string>();
            cb.Items.Clear(); //清空combobox
            listDispaly.Clear();
            foreach (string s in listOnit)//遍历onit链表的所有项
            {
                // String.Contains is an ordinal, case-sensitive substring test: typing "B" keeps
                // "B1" and "AB" but not "b2".
                if (s.Contains(cb.Text)) //把与combobox相关的字符串重新存入combobox
                {
                    listDispaly.Add(s);
                }
            }
            // With empty text the whole list is shown.
            if (cb.Text == "") { listDispaly = listOnit; }
            if (cb.Text.Length == 0) { listDispaly = listOnit; }
            // When nothing matches, the text is cleared and the full list comes back, so an
            // unknown entry is dropped and not kept as a filter.
            if (listDispaly.Count == 0) //如果链表里面找不到匹配的字符串
            {
                listDispaly = listOnit;//显示全部item项
                cb.Text = "";//文本框内容清空
            }
            cb.Items.AddRange(listDispaly.ToArray());

            // Keeps the caret after the typed text so further typing continues at its end.
            cb.SelectionStart = cb.Text.Length;//让字符在文本框的最后一位
            this.Cursor = Cursors.Default;//光标形状
            // Opens the dropdown so the matches are visible while typing.
            cb.DroppedDown = true;//下拉组合框
        }
        //加载事件
        private void frm数据报表_Load(object sender, EventArgs e)
        {
            // Only the eight designer columns, bound by DataPropertyName, are shown; the many
            // extra columns of the result table stay hidden.
            dataGridView1.AutoGenerateColumns = false;
            // These four steps move the start picker back to the first of its month at 00:00:00;
            // e.g. day 17 at 14:35:20 goes back 16 days, 14 hours, 35 minutes and 20 seconds. The
            // end picker keeps the time the form was created.
            dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-1 * dateTimePicker1.Value.Day + 1);
            dateTimePicker1.Value = dateTimePicker1.Value.AddHours(-1 * dateTimePicker1.Value.Hour);
            dateTimePicker1.Value = dateTimePicker1.Value.AddMinutes(-1 * dateTimePicker1.Value.Minute);
            dateTimePicker1.Value = dateTimePicker1.Value.AddSeconds(-1 * dateTimePicker1.Value.Second);
            cmb_route.Items.Clear();
            // ROUTE row i gives its ID to routeId[i] and its NAME to item i, so a slot and an item
            // index always match.
            DataTable dt = sql.get_table_all("ROUTE");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                routeId[i] = dt.Rows[i]["ID"].ToString();
                cmb_route.Items.Add(dt.Rows[i]["NAME"]);
            }
            cmb_stick.Items.Clear();
            dt = sql.get_table_all("DEVICE");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                stickId[i] = dt.Rows[i]["DEV_ID"].ToString();
                cmb_stick.Items.Add(dt.Rows[i]["DEV_NAME"]);
            }
            cmb_location.Items.Clear();
            cmb_person.Items.Clear();
            // A single pass over CARD fills two comboboxes; each kind has its own counter so its
            // slots follow its own items, and rows of any other TYPE are skipped.
            dt = sql.get_table_all("CARD");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string type = dt.Rows[i]["TYPE"].ToString();
                if (type == "地点卡")
                {
                    locationId[locationIndex++] = dt.Rows[i]["CARDID"].ToString();
                    cmb_location.Items.Add(dt.Rows[i]["NAME"]);
                }
                else if (type == "人员卡")
                {
                    personId[personIndex++] = dt.Rows[i]["CARDID"].ToString();
                    cmb_person.Items.Add(dt.Rows[i]["NAME"]);
                }
            }

            //更新list链表
            listCombobox_routeId = getComboboxItems(cmb_route);
            listCombobox_stickId = getComboboxItems(cmb_stick);
            listCombobox_locationId = getComboboxItems(cmb_location);
            listCombobox_personId = getComboboxItems(cmb_person);
            listCombobox_status = getComboboxItems(cmb_status);
        }
        //路线
        private void chk_route_CheckedChanged(object sender, EventArgs e)
        {
            // Each checkbox enables its combobox; unchecking sets SelectedIndex to -1, which the
            // query reads as "%", no filter.
            cmb_route.Enabled = chk_route.Checked;
            if (!chk_route.Checked) cmb_route.SelectedIndex = -1;
        }
        //巡检器
        private void chk_stick_CheckedChanged(object sender, EventArgs e)
        {
            cmb_stick.Enabled = chk_stick.Checked;
            if (!chk_stick.Checked) cmb_stick.SelectedIndex = -1;
        }
        private void chk_point_CheckedChanged(object sender, EventArgs e)
        {
            cmb_location.Enabled = chk_location.Checked;
            if (!chk_location.Checked) cmb_location.SelectedIndex = -1;
        }
        private void chk_personnel_CheckedChanged(object sender, EventArgs e)
        {
            cmb_person.Enabled = chk_person.Checked;
            if (!chk_person.Checked) cmb_person.SelectedIndex = -1;
        }
        private void chk_status_CheckedChanged(object sender, EventArgs e)
        {
            cmb_status.Enabled = chk_status.Checked;
            if (!chk_status.Checked) cmb_status.SelectedIndex = -1;
        }
        //================筛选=================
        //1.根据plan日期{开始时间->结束时间}《计划》
        private DataTable sql_planDate(DateTime timebegin, DateTime timeend, string filterRoute)
        {
            // Returns null, not an empty table, when no PLAN row matches the route filter; "%"
            // matches every route.
            DataTable dtSource = sql.get_table_all("PLAN WHERE ROUTEID LIKE '" + sqlText(filterRoute) + "'");
            if (dtSource.Rows.Count <= 0) return null;
            // Mirrors the PLAN columns used, with PLANDATE added; columns added without a type
            // hold strings.
            DataTable dt = new DataTable("PlanNew"); //计划_自用
            dt.Columns.Add("ID");
            dt.Columns.Add("ROUTEID");
            dt.Columns.Add("PLANDATE");
            dt.Columns.Add("STARTTIME");
            dt.Columns.Add("ENDTIME");
            dt.Columns.Add("NEXTDAY");
            dt.Columns.Add("ERRORTIME");
            dt.Columns.Add("ASKORDER");
            // span.Days counts the days between the two dates, and one more is added so the start
            // day is included. For example, from the 1st 22:00 to the 3rd 06:00 gives Days 2, so
            // three days are built. The day before comes first (i = -1), because a NEXTDAY plan of
            // that day can fall on the start day.
            TimeSpan span = timeend.Date - timebegin.Date; //日期差
            for (int i = -1; i < span.Days + 1; i++)
            {
                //下部用开始时间和结束时间重新计算判断nextday是否真正是次日
                DateTime d = timebegin.AddDays(i);
                // DayOfWeek gives Sunday 0 and Monday 1; mapping Sunday to 7 makes week1 Monday
                // through week7 Sunday, and only plans with 'True' in that day's column are copied
                // for d.
                int dayOfWeek = Convert.ToInt32(d.DayOfWeek);
                if (dayOfWeek == 0) { dayOfWeek = 7; }
                string dayOfWeek2 = dayOfWeek.ToString();
                DataRow[] drs = dtSource.Select("week" + dayOfWeek2 + "='True'");
                for (int j = 0; j < drs.Length; j++)
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = drs[j]["ID"];
                    dr["ROUTEID"] = drs[j]["ROUTEID"];
                    dr["PLANDATE"] = d.ToString("yyyy-MM-dd");
                    dr["STARTTIME"] = drs[j]["STARTTIME"];
                    dr["ENDTIME"] = drs[j]["ENDTIME"];
                    dr["NEXTDAY"] = drs[j]["NEXTDAY"];
                    dr["ERRORTIME"] = drs[j]["ERRORTIME"];
                    dr["ASKORDER"] = drs[j]["ASKORDER"];

                    //重新计算是否真次日
                    string st = dr["STARTTIME"].ToString();
                    string et = dr["ENDTIME"].ToString();
                    string st2str = drs[j]["NEXTDAY"].ToString();
                    bool isNextday = false; //判断真次日
                    // A NEXTDAY plan whose start is at or after its end, e.g. 22:00-02:00, crosses
                    // midnight and keeps d as PLANDATE; one with start before end, e.g.
                    // 01:00-03:00, lies wholly on the next day, so PLANDATE becomes d+1.
                    if (st2str == "True")
                    {
                        // Convert.ToDateTime on a bare time string fills in today's date, so only
                        // the times of day are compared.
                        DateTime stTime = Convert.ToDateTime(st);
                        DateTime etTime = Convert.ToDateTime(et);
                        if (stTime >= etTime)
                        {
                            isNextday = true;
                        }
                        else
                        {
                            isNextday = false;
                            DateTime dt1 = d;
                            dt1 = dt1.AddDays(1);
                            dr["PLANDATE"] = dt1.ToString("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        isNextday = false;
                    }
                    // The day before gives only the plans moved onto the start day.
                    if (i < 0 && dr["PLANDATE"].ToString() == d.ToString("yyyy-MM-dd")) continue;
                    // The row is added first so the checks below can detach it with Rows.Remove;
                    // RowState then reads Detached.
                    dt.Rows.Add(dr);



                    //开始移除在统计周期内不包含的时段
                    if (i <= 0)
                    {
                        // Only the day before and the start day can end before timebegin0. For
                        // example, with the window starting at 22:00 on the 1st, an 08:00-09:00
                        // slot that day ends at 09:00, not after 22:00, and is removed; a crossing
                        // slot such as 22:00-02:00 is kept, because isNextday exempts it.
                        string pd = dr["PLANDATE"].ToString();//日期
                        string st1 = drs[j]["STARTTIME"].ToString();
                        string et1 = drs[j]["ENDTIME"].ToString();
                        string ST = pd + " " + st1 + ":00";
                        string ET = pd + " " + et1 + ":00";
                        DateTime stTime = Convert.ToDateTime(ST);
                        DateTime etTime = Convert.ToDateTime(ET);
                        if ((DateTime.Compare(etTime, timebegin0) <= 0 && !isNextday))
                        {
                            dt.Rows.Remove(dr);
                        }
                    }
                    // Any plan starting at or after timeend0 is removed: only the last day's can, or
                    // one moved onto it, so every row is checked, also when begin and end share a
                    // day, unless the check above removed it already.
                    if (dr.RowState != DataRowState.Detached)
                    {
                        string pd = dr["PLANDATE"].ToString();//日期
                        string st1 = drs[j]["STARTTIME"].ToString();
                        string et1 = drs[j]["ENDTIME"].ToString();
                        string ST = pd + " " + st1 + ":00";
                        string ET = pd + " " + et1 + ":00";
                        DateTime stTime = Convert.ToDateTime(ST);
                        DateTime etTime = Convert.ToDateTime(ET);
                        // For example, with the window ending at 06:00 on the 3rd, an 08:00 slot
                        // that day is removed, while one starting at 05:30 is kept though it ends
                        // later.
                        if ((DateTime.Compare(stTime, timeend0) >= 0))
                        {
                            dt.Rows.Remove(dr);
                        }
                    }
                }
            }
            // One row per plan per day it runs, dates as yyyy-MM-dd strings; the table can be
            // empty but not null when every slot fell outside the window.
            return dt;
        }
        //2.根据plan日期,route,baskpoint筛选（查出每条路线的计划数量对饮的巡更点集合）
        private DataTable sql_planDateRoute(DateTime timebegin, DateTime timeend, string filterRoute, string filterLocation)
        {
            DataTable dtPlanNew = sql_planDate(timebegin, timeend, filterRoute);
            // Null passes straight up so the caller can show its message.
            if (dtPlanNew == null) return null;
            DataTable dtCard = sql.get_table_all("CARD");
            DataTable dtRoute = sql.get_table_all("ROUTE"); //获取路线列表
            DataTable dt = new DataTable("PlanNew"); //计划_自用
            dt.Columns.Add("ID");
            dt.Columns.Add("ROUTEID");
            dt.Columns.Add("ROUTENAME");
            dt.Columns.Add("PLANDATE");
            dt.Columns.Add("STARTTIME");
            dt.Columns.Add("ENDTIME");
            dt.Columns.Add("NEXTDAY");
            dt.Columns.Add("ERRORTIME");
            dt.Columns.Add("ASKORDER");
            dt.Columns.Add("CARDID");
            dt.Columns.Add("CARDNAME");
            dt.Columns.Add("ROUTEIDX");//新增加序列号值，因为业务需要进行，巡更点的次序，从路线中某条记录中带出
            for (int i = 0; i < dtPlanNew.Rows.Count; i++)
            {
                string routeID = dtPlanNew.Rows[i]["ROUTEID"].ToString();
                // Each plan-day row becomes one row per card whose ROUTEID is the plan's route,
                // giving plan days times cards rows; a location filter keeps only the card with
                // that exact CARDID.
                DataRow[] drs = dtCard.Select("ROUTEID='" + routeID + "'");
                for (int j = 0; j < drs.Length; j++)
                {
                    DataRow dr = dt.NewRow();
                    if (filterLocation == "%" || filterLocation == drs[j]["CARDID"].ToString())
                    {
                        dr["ID"] = dtPlanNew.Rows[i]["ID"];
                        dr["ROUTEID"] = dtPlanNew.Rows[i]["ROUTEID"];
                        // Takes the first ROUTE row with this ID, so the plan's route must exist
                        // in ROUTE.
                        dr["ROUTENAME"] = dtRoute.Select("ID='" + routeID + "'")[0]["NAME"];
                        dr["PLANDATE"] = dtPlanNew.Rows[i]["PLANDATE"];
                        dr["STARTTIME"] = dtPlanNew.Rows[i]["STARTTIME"];
                        dr["ENDTIME"] = dtPlanNew.Rows[i]["ENDTIME"];
                        dr["NEXTDAY"] = dtPlanNew.Rows[i]["NEXTDAY"];
                        dr["ERRORTIME"] = dtPlanNew.Rows[i]["ERRORTIME"];
                        dr["ASKORDER"] = dtPlanNew.Rows[i]["ASKORDER"];
                        dr["CARDID"] = drs[j]["CARDID"];
                        dr["CARDNAME"] = drs[j]["NAME"];

                        // ROUTEIDX is later parsed with int.Parse to order a route's cards, so it
                        // must hold a whole number.
                        dr["ROUTEIDX"] = drs[j]["ROUTEIDX"];//（路线对应在idx值，反映着路线中的某个记录的位置信息）
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }
        //3.根据readdat记录对路线计划表进行填充
        private DataTable sql_recordNew(string filterDev, string filterPerson)
        {
            string strBegin, strEnd;
            DateTime end;

            strBegin = timebegin0.ToString("yyyy-MM-dd HH:mm:00");
            strEnd = timeend0.ToString("yyyy-MM-dd HH:mm:00");
            end = Convert.ToDateTime(strEnd);
            // The upper bound is one day after timeend0, e.g. an end of 06:00 on the 3rd reads up
            // to 06:00 on the 4th.
            end = end.AddDays(1);//在日期的基础上加1天
            strEnd = end.ToString("yyyy-MM-dd HH:mm:00");
            // DATETIME(TIME) is SQLite's function that rewrites TIME as 'YYYY-MM-DD HH:MM:SS'
            // before the BETWEEN compares the text, both ends included.
            DataTable dt = sql.get_table_all("READDAT WHERE DEVID LIKE '" + sqlText(filterDev) + "' AND CARDID_PERSON LIKE '" + sqlText(filterPerson) +
                "'  AND DATETIME(TIME) BETWEEN '" + strBegin + "' AND '" + strEnd + "'");
            //++++++补充设备和巡更点名称
            dt.Columns.Add("DEVNAME");
            dt.Columns.Add("CARDNAME_LOCATION");
            dt.Columns.Add("CARDNAME_PERSON");
            DataTable dtDev = sql.get_table_all("DEVICE");
            DataTable dtCard = sql.get_table_all("CARD");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string dev = dt.Rows[i]["DEVID"].ToString();
                string locationId = dt.Rows[i]["CARDID_LOCATION"].ToString();
                string personId = dt.Rows[i]["CARDID_PERSON"].ToString();
                string devName = "";
                string locationName = "";
                string personName = "";
                // Names come from the first matching row of the cached DEVICE and CARD tables; an
                // ID with no match leaves its name empty.
                DataRow[] drs = dtDev.Select("DEV_ID='" + dev + "'");
                if (drs.Length > 0) devName = drs[0]["DEV_NAME"].ToString();
                drs = dtCard.Select("CARDID='" + locationId + "'");
                if (drs.Length > 0) locationName = drs[0]["NAME"].ToString();
                drs = dtCard.Select("CARDID='" + personId + "'");
                if (drs.Length > 0) personName = drs[0]["NAME"].ToString();

                dt.Rows[i]["DEVNAME"] = devName;
                dt.Rows[i]["CARDNAME_LOCATION"] = locationName;
                dt.Rows[i]["CARDNAME_PERSON"] = personName;
            }
            return dt;

        }
        //获取时间戳
        public long GetTimeStamp()
        {
            // Milliseconds since the Unix epoch measured from DateTime.Now, which is local time,
            // so it differs from a UTC Unix time by the local zone offset.
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Unbinding first means the grid is left empty, not stale, when the date check or the
            // plan check below stops the query.
            dataGridView1.DataSource = null;
            // Tells SQLite not to wait for writes to be synced to disk.
            sql.execute("PRAGMA synchronous = OFF");
            chk_location.Focus();
            // The end is cut to the whole minute by formatting with ":00" seconds and parsing
            // back, e.g. 18:45:37 becomes 18:45:00; the start is used as picked.
            timeend0 = dateTimePicker2.Value;
            string strTime = timeend0.ToString("yyyy-MM-dd HH:mm:00");
            timeend0 = Convert.ToDateTime(strTime);
            timebegin0 = dateTimePicker1.Value;
            // Only an end before the start is rejected; equal times run the query.
            if (DateTime.Compare(timeend0, timebegin0) < 0)
            {
                MessageBox.Show("日期设置错误！");
                return;
            }
            //=1.处理plan计划
            string filterRoute = cmb_route.SelectedIndex < 0 ? "%" : routeId[listCombobox_routeId.FindIndex(s => (object)s == cmb_route.SelectedItem)]; //路线
            string filterLocation = cmb_location.SelectedIndex < 0 ? "%" : locationId[listCombobox_locationId.FindIndex(s => (object)s == cmb_location.SelectedItem)];  //巡更点
            // The plan-table message also appears when a chosen route simply has no PLAN row.
            DataTable dt_planDate = sql_planDateRoute(timebegin0, timeend0, filterRoute, filterLocation);
            if (dt_planDate == null)
            {
                MessageBox.Show("计划表不存在，请先做时间设置!");
                return;
            }
            //=2.处理readdat
            ShowProgress pg = new ShowProgress(false);
            pg.set(1, "正在按日计划建立统计时段，查询数据库表项，计算合并报表...请等待");
            Application.DoEvents();
            // Loaded once here and reused to name every read fetched in the loop.
            DataTable dt_device = sql.get_table_all("DEVICE");
            DataTable dt_card = sql.get_table_all("CARD");
            string filterDev = cmb_stick.SelectedIndex < 0 ? "%" : stickId[listCombobox_stickId.FindIndex(s => (object)s == cmb_stick.SelectedItem)];
            string filterPerson = cmb_person.SelectedIndex < 0 ? "%" : personId[listCombobox_personId.FindIndex(s => (object)s == cmb_person.SelectedItem)];
            DataTable dt_record = sql_recordNew(filterDev, filterPerson);
            //3.日期处理(统计合并)
            DataTable dt_planDateDetial = dt_planDate.Copy();
            dt_planDateDetial.Columns.Add("DEVID");
            dt_planDateDetial.Columns.Add("DEVNAME");
            dt_planDateDetial.Columns.Add("PERSONID");
            dt_planDateDetial.Columns.Add("PERSON");
            dt_planDateDetial.Columns.Add("ACTTIME");
            dt_planDateDetial.Columns.Add("STATUS");
            dt_planDateDetial.Columns.Add("PLANTIME");
            dt_planDateDetial.Columns.Add("RECORDID");//新加readdat记录的ID

            //变量 声明
            long st1, et1;
            int count, i, count2, j;
            DataRow dr;
            string plandate, starttime, endtime, nextday;
            int errortime;
            bool askorder;
            string cardid;
            st1 = GetTimeStamp();
            count = dt_planDateDetial.Rows.Count;
            // Each row costs one READDAT query for the on-time window and, when that finds nothing
            // and errortime is not 0, two more for the early and late windows.
            for (i = 0; i < dt_planDateDetial.Rows.Count; i++)
            {
                //1.
                dr = dt_planDateDetial.Rows[i];
                plandate = dr["PLANDATE"].ToString();
                starttime = dr["STARTTIME"].ToString();
                endtime = dr["ENDTIME"].ToString();
                nextday = dr["NEXTDAY"].ToString();
                errortime = Convert.ToInt32(dr["ERRORTIME"]);
                askorder = Convert.ToBoolean(dr["ASKORDER"]);
                cardid = dr["CARDID"].ToString();
                //2.
                count2 = i;
                // Integer division: row 37 of 150 gives 3700 / 150 = 24; count is above 0 whenever
                // the loop body runs.
                long p = count2 * 100 / count; //计算进度比
                pg.set((int)p, "当前进度" + p.ToString() + "%,已完成第" + count2.ToString() + "个时段的统计");
                Application.DoEvents();
                //3.
                string ST, ET;
                System.DateTime st, et;
                // A crossing NEXTDAY slot ends on the next day, e.g. PLANDATE D with 22:00-02:00
                // gives "D 22:00:00" to "D+1 02:00:00". NEXTDAY slots with start before end were
                // already moved to the next day by sql_planDate, so both bounds use PLANDATE.
                if (nextday == "True")
                {
                    st = Convert.ToDateTime(starttime);
                    et = Convert.ToDateTime(endtime);
                    if (st >= et)
                    {
                        System.DateTime dt1 = Convert.ToDateTime(plandate);
                        dt1 = dt1.AddDays(1);
                        string plandate2 = dt1.ToString("yyyy-MM-dd");//次日
                        ST = plandate + " " + starttime + ":00";
                        ET = plandate2 + " " + endtime + ":00";
                    }
                    else
                    {
                        ST = plandate + " " + starttime + ":00";
                        ET = plandate + " " + endtime + ":00";
                    }
                }
                else
                {
                    ST = plandate + " " + starttime + ":00";
                    ET = plandate + " " + endtime + ":00";
                }
                //4.
                string status;
                DataTable table1;
                int index;
                System.DateTime edge;
                string edgeTime;
                // Starts as missed and is overwritten by each window in which a read is found.
                status = "未到";
                // On-time window: reads of this card from ST to ET, both ends included, under the
                // same device and person filters as the display.
                table1 = sql.get_table_all("READDAT WHERE TIME >='" + ST + "' AND TIME<='" + ET + "' AND CARDID_LOCATION='" + sqlText(cardid) + "' AND DEVID LIKE '" + sqlText(filterDev) + "' AND CARDID_PERSON LIKE '" + sqlText(filterPerson) + "'");
                table1.Columns.Add("DEVNAME");
                table1.Columns.Add("CARDNAME_LOCATION");
                table1.Columns.Add("CARDNAME_PERSON");
                // Names are filled for every read fetched, though only the last row's values are
                // copied to the slot.
                for (j = 0; j < table1.Rows.Count; j++)
                {
                    string dev = table1.Rows[j]["DEVID"].ToString();
                    string locationId = table1.Rows[j]["CARDID_LOCATION"].ToString();
                    string personId = table1.Rows[j]["CARDID_PERSON"].ToString();
                    string devName = "";
                    string locationName = "";
                    string personName = "";
                    DataRow[] drs = dt_device.Select("DEV_ID='" + dev + "'");
                    if (drs.Length > 0) devName = drs[0]["DEV_NAME"].ToString();
                    drs = dt_card.Select("CARDID='" + locationId + "'");
                    if (drs.Length > 0) locationName = drs[0]["NAME"].ToString();
                    drs = dt_card.Select("CARDID='" + personId + "'");
                    if (drs.Length > 0) personName = drs[0]["NAME"].ToString();

                    table1.Rows[j]["DEVNAME"] = devName;
                    table1.Rows[j]["CARDNAME_LOCATION"] = locationName;
                    table1.Rows[j]["CARDNAME_PERSON"] = personName;
                }
                if (table1.Select().Length > 0)
                {
                    // The last row in the order the query returned gives the slot its record ID,
                    // device, person and actual time.
                    index = table1.Select().Length - 1;
                    dt_planDateDetial.Rows[i]["RECORDID"] = table1.Select()[index]["ID"];
                    dt_planDateDetial.Rows[i]["DEVID"] = table1.Select()[index]["DEVID"];
                    dt_planDateDetial.Rows[i]["DEVNAME"] = table1.Select()[index]["DEVNAME"];
                    dt_planDateDetial.Rows[i]["PERSONID"] = table1.Select()[index]["CARDID_PERSON"];
                    dt_planDateDetial.Rows[i]["PERSON"] = table1.Select()[index]["CARDNAME_PERSON"];
                    dt_planDateDetial.Rows[i]["ACTTIME"] = table1.Select()[index]["TIME"];
                    dt_planDateDetial.Rows[i]["STATUS"] = "准时";
                    status = "准时";
                }
                // With errortime 0 there are no tolerance windows, and a slot with no on-time read
                // stays missed.
                if ((status == "未到") && (errortime != 0))
                {
                    bool iszaodao = false;
                    // Early window runs from ST minus errortime to ST, e.g. ST 08:00 and errortime
                    // 10 give 07:50 to 08:00; a read at exactly ST was already counted as on time.
                    edge = Convert.ToDateTime(ST);
                    edge = edge.AddMinutes(errortime * (-1));
                    edgeTime = edge.ToString("yyyy-MM-dd HH:mm:ss");
                    table1 = sql.get_table_all("READDAT WHERE TIME >='" + edgeTime + "' AND TIME<='" + ST + "' AND CARDID_LOCATION='" + sqlText(cardid) + "' AND DEVID LIKE '" + sqlText(filterDev) + "' AND CARDID_PERSON LIKE '" + sqlText(filterPerson) + "'");
                    table1.Columns.Add("DEVNAME");
                    table1.Columns.Add("CARDNAME_LOCATION");
                    table1.Columns.Add("CARDNAME_PERSON");
                    for (j = 0; j < table1.Rows.Count; j++)
                    {
                        string dev = table1.Rows[j]["DEVID"].ToString();
                        string locationId = table1.Rows[j]["CARDID_LOCATION"].ToString();
                        string personId = table1.Rows[j]["CARDID_PERSON"].ToString();
                        string devName = "";
                        string locationName = "";
                        string personName = "";
                        DataRow[] drs = dt_device.Select("DEV_ID='" + dev + "'");
                        if (drs.Length > 0) devName = drs[0]["DEV_NAME"].ToString();
                        drs = dt_card.Select("CARDID='" + locationId + "'");
                        if (drs.Length > 0) locationName = drs[0]["NAME"].ToString();
                        drs = dt_card.Select("CARDID='" + personId + "'");
                        if (drs.Length > 0) personName = drs[0]["NAME"].ToString();

                        table1.Rows[j]["DEVNAME"] = devName;
                        table1.Rows[j]["CARDNAME_LOCATION"] = locationName;
                        table1.Rows[j]["CARDNAME_PERSON"] = personName;
                    }
                    if (table1.Select().Length > 0)
                    {
                        index = table1.Select().Length - 1;
                        dt_planDateDetial.Rows[i]["RECORDID"] = table1.Select()[index]["ID"];
                        dt_planDateDetial.Rows[i]["DEVID"] = table1.Select()[index]["DEVID"];
                        dt_planDateDetial.Rows[i]["DEVNAME"] = table1.Select()[index]["DEVNAME"];
                        dt_planDateDetial.Rows[i]["PERSONID"] = table1.Select()[index]["CARDID_PERSON"];
                        dt_planDateDetial.Rows[i]["PERSON"] = table1.Select()[index]["CARDNAME_PERSON"];
                        dt_planDateDetial.Rows[i]["ACTTIME"] = table1.Select()[index]["TIME"];
                        dt_planDateDetial.Rows[i]["STATUS"] = "早到";
                        status = "早到";
                        iszaodao = true;
                    }
                    // Late window runs from ET to ET plus errortime, e.g. 09:00 to 09:10. It is
                    // checked even after an early read was found, and a late match then replaces
                    // the early one.
                    edge = Convert.ToDateTime(ET);
                    edge = edge.AddMinutes(errortime);
                    edgeTime = edge.ToString("yyyy-MM-dd HH:mm:ss");
                    table1 = sql.get_table_all("READDAT WHERE TIME >='" + ET + "' AND TIME<='" + edgeTime + "' AND CARDID_LOCATION='" + sqlText(cardid) + "' AND DEVID LIKE '" + sqlText(filterDev) + "' AND CARDID_PERSON LIKE '" + sqlText(filterPerson) + "'");
                    table1.Columns.Add("DEVNAME");
                    table1.Columns.Add("CARDNAME_LOCATION");
                    table1.Columns.Add("CARDNAME_PERSON");
                    for (j = 0; j < table1.Rows.Count; j++)
                    {
                        string dev = table1.Rows[j]["DEVID"].ToString();
                        string locationId = table1.Rows[j]["CARDID_LOCATION"].ToString();
                        string personId = table1.Rows[j]["CARDID_PERSON"].ToString();
                        string devName = "";
                        string locationName = "";
                        string personName = "";
                        DataRow[] drs = dt_device.Select("DEV_ID='" + dev + "'");
                        if (drs.Length > 0) devName = drs[0]["DEV_NAME"].ToString();
                        drs = dt_card.Select("CARDID='" + locationId + "'");
                        if (drs.Length > 0) locationName = drs[0]["NAME"].ToString();
                        drs = dt_card.Select("CARDID='" + personId + "'");
                        if (drs.Length > 0) personName = drs[0]["NAME"].ToString();

                        table1.Rows[j]["DEVNAME"] = devName;
                        table1.Rows[j]["CARDNAME_LOCATION"] = locationName;
                        table1.Rows[j]["CARDNAME_PERSON"] = personName;
                    }
                    if (table1.Select().Length > 0)
                    {
                        index = table1.Select().Length - 1;
                        dt_planDateDetial.Rows[i]["RECORDID"] = table1.Select()[index]["ID"];
                        dt_planDateDetial.Rows[i]["DEVID"] = table1.Select()[index]["DEVID"];
                        dt_planDateDetial.Rows[i]["DEVNAME"] = table1.Select()[index]["DEVNAME"];
                        dt_planDateDetial.Rows[i]["PERSONID"] = table1.Select()[index]["CARDID_PERSON"];
                        dt_planDateDetial.Rows[i]["PERSON"] = table1.Select()[index]["CARDNAME_PERSON"];
                        dt_planDateDetial.Rows[i]["ACTTIME"] = table1.Select()[index]["TIME"];
                        dt_planDateDetial.Rows[i]["STATUS"] = "晚到";
                        status = "晚到";
                    }
                }

                //5.
                if (status == "未到")
                {
                    dt_planDateDetial.Rows[i]["RECORDID"] = "";
                    dt_planDateDetial.Rows[i]["DEVID"] = "";
                    dt_planDateDetial.Rows[i]["DEVNAME"] = "";
                    dt_planDateDetial.Rows[i]["PERSONID"] = "";
                    dt_planDateDetial.Rows[i]["PERSON"] = "";
                    dt_planDateDetial.Rows[i]["ACTTIME"] = "";
                    dt_planDateDetial.Rows[i]["STATUS"] = "未到";
                }
                // "#" marks the end time of every NEXTDAY plan, e.g. "22:00-#02:00", including
                // plans moved whole to the next day.
                if (nextday == "True")
                {
                    endtime = "#" + endtime;
                }
                dt_planDateDetial.Rows[i]["PLANTIME"] = starttime + "-" + endtime;
            }
            et1 = GetTimeStamp();
            pg.close();

            //4.显示筛选
            dt_planDateDetial.Columns.Add("INDEX");
            // INDEX stores each row's position so rows found in the copy below can be traced back
            // to dt_planDateDetial.
            for (i = 0; i < dt_planDateDetial.Rows.Count; i++)
            {
                dt_planDateDetial.Rows[i]["INDEX"] = i;
            }
            dt_planDateDetial.Columns.Add("LUANXU");
            // The order check runs on a copy without missed slots, from which rows are removed one
            // plan occurrence at a time until it is empty.
            DataTable dt_planDateDetialTemp = dt_planDateDetial.Copy();
            DataRow[] drs_del = dt_planDateDetialTemp.Select("STATUS='未到'");
            foreach (DataRow dr3 in drs_del) { dt_planDateDetialTemp.Rows.Remove(dr3); }
            // Each pass selects every row sharing the first row's plan ID, date, start and end,
            // which always includes that row, and then removes them, so the loop ends.
            while (dt_planDateDetialTemp.Rows.Count > 0)
            {
                DataRow drFirst = dt_planDateDetialTemp.Rows[0];
                string ID = drFirst["ID"].ToString();
                string PLANDATE = drFirst["PLANDATE"].ToString();
                string STARTTIME = drFirst["STARTTIME"].ToString();
                string ENDTIME = drFirst["ENDTIME"].ToString();
                DataRow[] drs = dt_planDateDetialTemp.Select("ID='" + ID + "' AND PLANDATE='" + PLANDATE + "' AND STARTTIME='" + STARTTIME + "' AND ENDTIME='" + ENDTIME + "'");
                //这个地方进行排序操作
                drs = drs.OrderBy(x => int.Parse(x["ROUTEIDX"].ToString())).ToArray(); //转化为数组，排序数组（OrderBy(x => int.Parse(x["ROUTEIDX"]))）

                // RECORDID is read as a string and parsed, so every non-missed row must hold a
                // numeric READDAT ID.
                string[] recordid_str = drs.Select(t => t.Field<string>("RECORDID")).ToArray();//string型
                int[] recordid_int = new int[recordid_str.Length];

                for (int i1 = 0; i1 < recordid_int.Length; i1++)
                {
                    recordid_int[i1] = Convert.ToInt32(recordid_str[i1]);
                }
                // recordid keeps the IDs in route order while recordid_int is sorted, so the copy
                // must come before the sort. With IDs 5, 9, 7 in ROUTEIDX order the sorted 5, 7, 9
                // differs at the second and third places, and those two rows are flagged; IDs
                // already ascending flag none.
                int[] recordid = new int[recordid_str.Length];//声明新数组对象
                Array.Copy(recordid_int, recordid, recordid.Length);
                Array.Sort(recordid_int); //进行排序操作

                for (int i1 = 0; i1 < drs.Length; i1++)
                {
                    if (recordid_int[i1] != recordid[i1])
                    {
                        int index_temp = Convert.ToInt32(drs[i1]["INDEX"]);
                        dt_planDateDetial.Rows[index_temp]["LUANXU"] = "True";
                    }
                }
                foreach (DataRow dr1 in drs)
                {
                    dt_planDateDetialTemp.Rows.Remove(dr1);
                }

            }




            //循环
            for (int i1 = 0; i1 < dt_planDateDetial.Rows.Count; i1++)
            {
                DataRow dr1 = dt_planDateDetial.Rows[i1];
                // Only plans with ASKORDER True become 顺序错, replacing 准时, 早到 or 晚到.
                if (dr1["ASKORDER"].ToString() == "True" && dr1["LUANXU"].ToString() == "True")
                {
                    dt_planDateDetial.Rows[i1]["STATUS"] = "顺序错";
                }
            }

            //5.按条件筛选显示
            filterRoute = cmb_route.SelectedIndex < 0 ? "%" : routeId[listCombobox_routeId.FindIndex(s => (object)s == cmb_route.SelectedItem)];
            filterLocation = cmb_location.SelectedIndex < 0 ? "%" : locationId[listCombobox_locationId.FindIndex(s => (object)s == cmb_location.SelectedItem)];
            filterDev = cmb_stick.SelectedIndex < 0 ? "%" : stickId[listCombobox_stickId.FindIndex(s => (object)s == cmb_stick.SelectedItem)];
            filterPerson = cmb_person.SelectedIndex < 0 ? "%" : personId[listCombobox_personId.FindIndex(s => (object)s == cmb_person.SelectedItem)];
            // The status filter is the displayed text, matched against STATUS with LIKE.
            string filterStatus = cmb_status.SelectedIndex < 0 ? "%" : cmb_status.Text;
            DataTable dt_show = dt_planDateDetial.Clone();
            // Missed rows hold empty strings for DEVID and PERSONID; LIKE '%' still matches them,
            // but a device or person filter leaves them out.
            DataRow[] drs_show = dt_planDateDetial.Select("ROUTEID LIKE '" + filterRoute + "' AND DEVID LIKE '" + filterDev + "' AND CARDID LIKE '" + filterLocation + "' AND PERSONID LIKE '" + filterPerson + "' AND STATUS LIKE '" + filterStatus + "'");
            // The type can change because the clone has no rows yet; ImportRow then converts, so
            // ROUTEIDX sorts as a number, 2 before 10, where text would put 10 first.
            dt_show.Columns["ROUTEIDX"].DataType = typeof(int);
            foreach (DataRow drShow in drs_show)
            {
                dt_show.ImportRow(drShow);
            }
            DataView dv = dt_show.DefaultView;
            // PLANDATE as yyyy-MM-dd sorts in date order; PLANTIME sorts as text, which follows
            // start time while times share the HH:mm width.
            dv.Sort = "PLANDATE asc ,PLANTIME asc, ROUTEID asc, ROUTEIDX asc ";
            dataGridView1.DataSource = dv;
            //6.统计各状态数量并绘制饼图
            weidao = dt_show.Select("STATUS='未到'").Length;
            zaodao = dt_show.Select("STATUS='早到'").Length;
            zhunshi = dt_show.Select("STATUS='准时'").Length;
            wandao = dt_show.Select("STATUS='晚到'").Length;
            shunxucuo = dt_show.Select("STATUS='顺序错'").Length;
            List<int> yValues = new List<int>() { zaodao, zhunshi, wandao, weidao, shunxucuo };
            // Labels carry the count, e.g. "准时12"; they pair with yValues by position in the same
            // five-status order.
            List<string> xValues = new List<string>() { "早到" + zaodao.ToString(), "准时" + zhunshi.ToString(), "晚到" + wandao.ToString(), "未到" + weidao.ToString(), "顺序错" + shunxucuo.ToString() };
            // Chart custom properties that put the pie labels outside the slices with black
            // connector lines.
            chart1.Series[0]["PieLabelStyle"] = "Outside";
            chart1.Series[0]["PieLineColor"] = "Black";
            chart1.Series[0].Points.DataBindXY(xValues, yValues);
        }
        //导出execl
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Nothing is exported when the grid has no rows.
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
            {
                return;
            }
            // An empty name from savefile ends the export without writing.
            string filename = csGlobal.savefile(saveFileDialog1, "xls", "数据报表");
            if (filename == "") { return; }
            // HSSFWorkbook writes the .xls format the dialog asks for, in a single sheet.
            HSSFWorkbook workbook = new HSSFWorkbook();
            Sheet sheet = workbook.CreateSheet("Sheet1");
            Row row = null;
            Cell cell = null;
            row = sheet.CreateRow(0);
            // Columns are taken by index, i.e. designer order, not the display order a user gets
            // by dragging headers; every cell is written as text.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                cell = row.CreateCell(i);
                cell.SetCellValue(dataGridView1.Columns[i].HeaderText);
            }
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                // Grid row i goes to sheet row i + 1 because the header holds row 0.
                row = sheet.CreateRow(i + 1);
                for (int j = 0; j < dataGridView1.Columns.Count; j++)
                {
                    cell = row.CreateCell(j);
                    cell.SetCellValue(dataGridView1[j, i].Value.ToString());
                }
            }
            // FileMode.Create replaces any existing file with the same name.
            FileStream fs = new FileStream(filename, FileMode.Create);
            workbook.Write(fs);
            fs.Close();
            if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show("保存完成，是否立即打开？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
            {
                return;
            }
            // Opens the file with the program registered for its extension.
            Process.Start(filename);
        }
        //导出到pdf
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0) { return; }
            string filename = csGlobal.savefile(saveFileDialog2, "pdf", "数据报表");
            if (filename == "") { return; }
            iTextSharp.text.Document document = new iTextSharp.text.Document(); //要写PDF文件，首先要创建一份文档

            // The file is closed also when the font is missing or a step below throws.
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                // The writer ties the document to the file stream; content added after Open is
                // written there.
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, fs); //创建一个书写器,参数文档和文件流
                document.Open();
                //要往文档里添加内容了
                iTextSharp.text.pdf.BaseFont basefont = iTextSharp.text.pdf.BaseFont.CreateFont("C:\\WINDOWS\\FONTS\\simfang.ttf", iTextSharp.text.pdf.BaseFont.IDENTITY_H, false); //通过实例化字体类来添加字体，这样才能正常显示中文。
                iTextSharp.text.Font font = new iTextSharp.text.Font(basefont, 12, iTextSharp.text.Font.NORMAL); //设置字体的参数，字体格式，字体大小，对齐方式等。
                iTextSharp.text.Paragraph pra = new iTextSharp.text.Paragraph("数据报表\n\n", font);
                pra.Alignment = iTextSharp.text.Element.ALIGN_CENTER;//居中对齐
                document.Add(pra);
                //添加表格，列数与表格控件一致
                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(dataGridView1.Columns.Count);

                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    table.AddCell(new iTextSharp.text.Phrase(dataGridView1.Columns[i].HeaderText, font));
                }
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        table.AddCell(new iTextSharp.text.Phrase(cell.Value.ToString(), font));
                    }
                }
                document.Add(table);
                // The document is closed before the writer so the PDF is complete before the using
                // block closes the stream.
                document.Close();
                writer.Close();
            }
            if (System.Windows.Forms.DialogResult.No == System.Windows.Forms.MessageBox.Show("保存完成，是否立即打开？", "提示", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
            {
                return;
            }
            Process.Start(filename);
        }
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The print form gets the window title and a table copy of the grid from
            // csGlobal.GetDgvToTable.
            frmPrint pt = new frmPrint();
            pt.formName = this.Text;
            pt.dt = csGlobal.GetDgvToTable(dataGridView1);
            pt.ShowDialog();
        }
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // Passes the five counts from the last query; before any query they are all 0.
            frm数据报表_图表 ft = new frm数据报表_图表();
            ft.zaodao = zaodao;
            ft.zhunshi = zhunshi;
            ft.wandao = wandao;
            ft.weidao = weidao;
            ft.shunxucuo = shunxucuo;
            ft.ShowDialog();
        }
    }
}
