/*
 * Builds a patrol report for the range in the two pickers. The weekly plans become dated shifts,
 * and each shift becomes one row per checkpoint card on its route. Each row is matched to reads in
 * the record database and marked 准时, 早到, 晚到, 未到 or 顺序错. Load fills the filter comboboxes from the
 * ROUTE, DEVICE and CARD tables, keeping each name list and its id array at the same positions,
 * and the CheckedChanged handlers switch a filter on or back to the wildcard "%". The query button
 * sets timebegin0 and timeend0 first, which sql_planDate and sql_recordNew read, then classifies
 * every row and binds the filtered rows to the grid. The status counts it keeps feed the pie chart
 * and the chart window, and the export and print buttons take what the grid then shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace xungeng
{
    public partial class frm数据报表 : Form
    {
        /// <summary>
        /// Counts of each status among the filtered rows of the last query; they start at 0 and go
        /// to the chart window, so before any query it shows zeros.
        /// </summary>
        int zaodao = 0;
        int zhunshi = 0;
        int wandao = 0;
        int weidao = 0;
        int shunxucuo = 0;
        /// <summary>
        /// Next free slot in locationId and in personId while Load splits the CARD rows by type, so
        /// each array stays aligned with the items of its own combobox although one loop fills
        /// both.
        /// </summary>
        int locationIndex = 0;
        int personIndex = 0;

        /// <summary>
        /// Full item lists of the filter comboboxes, captured at the end of Load; selectCombobox
        /// rebuilds a combobox from them, and the query finds a selected string's position in them
        /// by reference.
        /// </summary>
        private List<string> listCombobox_routeId;
        private List<string> listCombobox_stickId;
        private List<string> listCombobox_locationId;
        private List<string> listCombobox_personId;
        private List<string> listCombobox_status;
        /// <summary>
        /// Range of the current query, set by the query button before any plan or record lookup;
        /// sql_planDate uses them, not its parameters, to drop shifts at the edges, and
        /// sql_recordNew reads only them.
        /// </summary>
        public DateTime timeend0;
        public DateTime timebegin0;

        /// <summary>
        /// sql serves the PLAN, ROUTE, DEVICE and CARD tables; sql2 serves the READDAT records.
        /// </summary>
        csSQLite sql = new csSQLite();
        csSQLite_Record sql2 = new csSQLite_Record();

        /// <summary>
        /// Each array runs parallel to its combobox's full item list (listCombobox_*). Type-ahead
        /// filtering leaves the combobox only the matching items, but they are the saved list's own
        /// strings, so the selected one is found there by reference (also among equal names) and
        /// its place there indexes the array. It holds up to 1024 entries.
        /// </summary>
        private String[] routeId = new String[1024];
        private String[] stickId = new String[1024];
        private String[] locationId = new String[1024];
        private String[] personId = new String[1024];

        public frm数据报表()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each TextUpdate handler narrows its own combobox against the list saved at Load while
        /// the user types.
        /// </summary>
        private void cmb_route_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_route, listCombobox_routeId);
        }

        private void cmb_stick_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_stick, listCombobox_stickId);
        }

        private void cmb_location_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_location, listCombobox_locationId);
        }

        private void cmb_person_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_person, listCombobox_personId);
        }

        private void cmb_status_TextUpdate(object sender, EventArgs e)
        {
            selectCombobox(cmb_status, listCombobox_status);
        }

        /// <summary>
        /// Copies the text of every item into a new list. For a string item ToString returns the
        /// same instance, so the list holds the very objects in the combobox, which the reference
        /// lookup in the query depends on.
        /// </summary>
        public List<string> getComboboxItems(ComboBox cb)
        {
            List<string> list = new List<string>();
            for (int i = 0; i < cb.Items.Count; i++)
            {
                list.Add(cb.Items[i].ToString());
            }
            return list;
        }

        /// <summary>
        /// Replaces the items of cb with the entries of listOnit that contain the typed text,
        /// compared as an ordinal, case-sensitive substring, then opens the dropdown. Example:
        /// saved 东门, 西门, 南楼 and text "门" leave 东门 and 西门; text "北" matches none, so the text is
        /// cleared and all three come back. listOnit itself is not changed, as only an array copy
        /// of it goes into Items.
        /// </summary>
        public void selectCombobox(ComboBox cb, List<string> listOnit)
        {
            List<string> temp = new List<string>();

            cb.Items.Clear();
            temp.Clear();

            //从源输入的字符中一位一位提高从源集合中筛选、添加  --- 类似算法找出两个字符串相同的字符，依此完成数组子集合的创建
            foreach (string str in listOnit)
            {
                if (str.Contains(cb.Text))
                {
                    temp.Add(str);
                }
            }
            // With no text the whole saved list is shown.
            if (cb.Text == "")
            {
                temp = listOnit;
            }
            if (cb.Text.Length == 0)
            {
                temp = listOnit;
            }
            // When nothing matches, the typed text is dropped and the full list returns, so the
            // dropdown is not left empty.
            if (temp.Count == 0)
            {
                temp = listOnit;
                cb.Text = "";
            }
            cb.Items.AddRange(temp.ToArray());//重建数组子集
            // The items were just replaced, so the caret is put back at the end of the text for
            // typing to go on there.
            cb.SelectionStart = cb.Text.Length;//将光标定位至文字最后
            Cursor = Cursors.Default;//恢复鼠标指针
            // Opening the list shows the narrowed choices without a click.
            cb.DroppedDown = true;//弹出下拉框
        }

        /// <summary>
        /// Runs when the form loads: moves the start picker and fills the route, device, location
        /// and person comboboxes, keeping every id array index equal to its combobox item index.
        /// </summary>
        private void frm数据报表_Load(object sender, EventArgs e)
        {
            // Only the designer columns are shown, bound by DataPropertyName; other columns of the
            // bound table, such as ID, CARDID or ROUTEIDX, stay hidden.
            dataGridView1.AutoGenerateColumns  = false;

            // These four steps move the start picker to midnight on the first day of its month.
            // Example: the 17th at 14:35:22 becomes the 1st at 14:35:22, then 00:35:22, 00:00:22
            // and 00:00:00.
            dateTimePicker1.Value = dateTimePicker1.Value.AddDays(-1 * dateTimePicker1.Value.Day + 1);
            dateTimePicker1.Value = dateTimePicker1.Value.AddHours(-1 * dateTimePicker1.Value.Hour);
            dateTimePicker1.Value = dateTimePicker1.Value.AddMinutes(-1 * dateTimePicker1.Value.Minute);
            dateTimePicker1.Value = dateTimePicker1.Value.AddSeconds(-1 * dateTimePicker1.Value.Second);

            // Item i of cmb_route and routeId[i] come from the same ROUTE row; the NAME value
            // itself is added, and that object is what the query later finds by reference.
            cmb_route.Items.Clear();
            DataTable dt;
            dt = sql.get_table_all("ROUTE");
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
            // One pass over CARD feeds two comboboxes: 地点卡 rows go to the location filter and 人员卡
            // rows to the person filter; cards of any other type are skipped.
            cmb_location.Items.Clear();
            cmb_person.Items.Clear();
            dt = sql.get_table_all("CARD");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                String type = dt.Rows[i]["TYPE"].ToString();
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
            //保存combox原始列表
            listCombobox_routeId = getComboboxItems(cmb_route);
            listCombobox_stickId = getComboboxItems(cmb_stick);
            listCombobox_locationId = getComboboxItems(cmb_location);
            listCombobox_personId = getComboboxItems(cmb_person);
            // cmb_status holds the five fixed designer items, so its saved list is those status
            // texts.
            listCombobox_status = getComboboxItems(cmb_status);
        }

        /// <summary>
        /// Ticking a filter box enables its combobox; unticking clears the selection, and
        /// SelectedIndex -1 makes the query use "%" for that filter. The handlers for device,
        /// location, person and status below keep the same rule.
        /// </summary>
        private void chk_route_CheckedChanged(object sender, EventArgs e)
        {
            cmb_route.Enabled = chk_route.Checked;
            if (chk_route.Checked == false)
                cmb_route.SelectedIndex = -1;
        }

        private void chk_stick_CheckedChanged(object sender, EventArgs e)
        {
            cmb_stick.Enabled = chk_stick.Checked;
            if (chk_stick.Checked == false)
                cmb_stick.SelectedIndex = -1;
        }

        private void chk_point_CheckedChanged(object sender, EventArgs e)
        {
            cmb_location.Enabled = chk_location.Checked;
            if (chk_location.Checked == false)
                cmb_location.SelectedIndex = -1;
        }

        private void chk_personnel_CheckedChanged(object sender, EventArgs e)
        {
            cmb_person.Enabled = chk_person.Checked;
            if (chk_person.Checked == false)
                cmb_person.SelectedIndex = -1;
        }

        /// <summary>
        /// For status, -1 also makes the final filter "%" instead of the combobox text.
        /// </summary>
        private void chk_status_CheckedChanged(object sender, EventArgs e)
        {
            cmb_status.Enabled = chk_status.Checked;
            if (chk_status.Checked == false)
                cmb_status.SelectedIndex = -1;
        }

        /// <summary>
        /// Expands the weekly plans matching filterRoute into dated shift rows over the query
        /// range. filterRoute goes through LIKE, so "%" takes all routes. It returns null only when
        /// PLAN has no matching row; otherwise a table that the weekday and range checks may leave
        /// empty.
        /// </summary>
        private DataTable sql_planDate(DateTime timebegin, DateTime timeend, string filterRoute)
        {
            DataTable dtPlan = sql.get_table_all("PLAN WHERE ROUTEID LIKE '" + EscapeLiteral(filterRoute) + "'");
            if (dtPlan.Rows.Count <= 0)
                return null;
            DataTable dtPlanNew = new DataTable("PlanNew");
            dtPlanNew.Columns.Add("ID");
            dtPlanNew.Columns.Add("ROUTEID");
            dtPlanNew.Columns.Add("PLANDATE");
            dtPlanNew.Columns.Add("STARTTIME");
            dtPlanNew.Columns.Add("ENDTIME");
            dtPlanNew.Columns.Add("NEXTDAY");
            dtPlanNew.Columns.Add("ERRORTIME");
            dtPlanNew.Columns.Add("ASKORDER");

            // ts counts the days between the two dates, so the loop covers every calendar day from
            // the start date through the end date, also when the span is under 24 hours. Example:
            // 2023-09-01 22:00 to 2023-09-02 07:00 gives Days = 1 and two planned days. It starts
            // one day early, because a NEXTDAY shift of the day before can fall on the start date.
            TimeSpan ts = timeend.Date - timebegin.Date;
            for (int i = -1; i < (ts.Days + 1); i++)
            {
                DateTime dateTmp = timebegin.AddDays(i);
                // DayOfWeek counts Sunday as 0; moving it to 7 makes Monday read column week1 and
                // Sunday week7.
                int weekIndex = Convert.ToInt32(dateTmp.DayOfWeek);
                if (weekIndex == 0)
                    weekIndex = 7;
                string weekSel = "week" + weekIndex;
                // Keeps the plans whose column for this weekday holds True.
                DataRow[] drArr = dtPlan.Select(weekSel + "='True'");
                for (int j = 0; j < drArr.Length; j++)
                {
                    DataRow dr = dtPlanNew.NewRow();
                    dr["ID"] = drArr[j]["ID"];
                    dr["ROUTEID"] = drArr[j]["ROUTEID"];
                    dr["PLANDATE"] = dateTmp.ToString( "yyyy-MM-dd");
                    dr["STARTTIME"] = drArr[j]["STARTTIME"];
                    dr["ENDTIME"] = drArr[j]["ENDTIME"];
                    dr["NEXTDAY"] = drArr[j]["NEXTDAY"];
                    dr["ERRORTIME"] = drArr[j]["ERRORTIME"];
                    dr["ASKORDER"] = drArr[j]["ASKORDER"];
                    String begin = dr["STARTTIME"].ToString();
                    String end = dr["ENDTIME"].ToString();
                    String nextday = drArr[j]["NEXTDAY"].ToString();
                    bool isNextday = false;
                    // A NEXTDAY plan whose start is not before its end crosses midnight, e.g.
                    // 22:00–06:00, and stays on dateTmp with isNextday set. One whose start is
                    // before its end, e.g. 01:00–05:00, lies wholly on the following day, so its
                    // PLANDATE moves on by one. Parsing a bare time serves only this comparison.
                    if (nextday == "True")
                    {
                        DateTime begind = Convert.ToDateTime(begin);
                        DateTime endd = Convert.ToDateTime(end);
                        if (begind >= endd)
                        {
                            isNextday = true;
                        }
                        else
                        {
                            isNextday = false;
                            DateTime dt = dateTmp;
                            dt = dt.AddDays(1);
                            dr["PLANDATE"] = dt.ToString("yyyy-MM-dd");
                        }
                    }
                    else
                    {
                        isNextday = false;
                    }
                    // The day before the start gives only the shifts moved onto the start date.
                    if (i < 0 && dr["PLANDATE"].ToString() == dateTmp.ToString("yyyy-MM-dd"))
                        continue;
                    dtPlanNew.Rows.Add(dr);

                    // On the first day, a shift that has already ended by timebegin0 is dropped (also
                    // one moved onto it). A shift that crosses midnight is kept, because its real
                    // end is on the next day.
                    if (i <= 0)
                    {
                        String planDate = dr["PLANDATE"].ToString();
                        String beginTime = drArr[j]["STARTTIME"].ToString();
                        String endTime = drArr[j]["ENDTIME"].ToString();

                        // The HH:mm texts are joined to the plan date with ":00" to give a full
                        // date and time, e.g. "D 06:00:00".
                        string tmBegin = planDate + " " + beginTime + ":00";
                        DateTime dtBegin = Convert.ToDateTime(tmBegin);
                        string tmEnd = planDate + " " + endTime + ":00";
                        // The test is "<=", so with timebegin0 at 08:00 a shift of 06:00–07:30, or
                        // one ending right at 08:00, is dropped.
                        if ((DateTime.Compare(Convert.ToDateTime(tmEnd), timebegin0) <= 0) && !isNextday)
                        {
                            dtPlanNew.Rows.Remove(dr);
                        }
                    }
                    // A shift that starts at or after timeend0 is dropped. Only the last day's can,
                    // or one moved onto it from the day before, so every row is checked, also on a
                    // range of one day, unless the check above has dropped it already.
                    if (dr.RowState != DataRowState.Detached)
                    {
                        String planDate = dr["PLANDATE"].ToString();
                        String beginTime = drArr[j]["STARTTIME"].ToString();
                        String endTime = drArr[j]["ENDTIME"].ToString();

                        string tmBegin = planDate + " " + beginTime + ":00";
                        DateTime dtBegin = Convert.ToDateTime(tmBegin);
                        string tmEnd = planDate + " " + endTime + ":00";
                        DateTime dtEnd = Convert.ToDateTime(tmEnd);
                        // Example: timeend0 at 18:00 on the last day drops a shift starting at
                        // 18:00 that day and keeps one starting at 17:30.
                        if (DateTime.Compare(dtBegin, timeend0) >= 0)
                        {
                            dtPlanNew.Rows.Remove(dr);
                        }
                    }
                }
            }
            return dtPlanNew;
        }

        /// <summary>
        /// Turns each shift into one row per card whose ROUTEID is the shift's route, copying the
        /// card's ROUTEIDX, which the order check later sorts by. filterLocation "%" keeps all
        /// cards; any other value keeps only the card with exactly that CARDID. Returns null when
        /// sql_planDate does.
        /// </summary>
        private DataTable sql_planDateRoute(DateTime timebegin, DateTime timeend, string filterRoute, string filterLocation)
        {
            DataTable dtPlanNew = sql_planDate(timebegin, timeend, filterRoute);
            if (dtPlanNew == null)
                return null;
            DataTable dtCard = sql.get_table_all("CARD");
            DataTable dtRoute = sql.get_table_all("ROUTE");
            DataTable dtPlanRoute = new DataTable("PlanNew");
            dtPlanRoute.Columns.Add("ID");
            dtPlanRoute.Columns.Add("ROUTEID");
            dtPlanRoute.Columns.Add("ROUTENAME");
            dtPlanRoute.Columns.Add("PLANDATE");
            dtPlanRoute.Columns.Add("STARTTIME");
            dtPlanRoute.Columns.Add("ENDTIME");
            dtPlanRoute.Columns.Add("NEXTDAY");
            dtPlanRoute.Columns.Add("ERRORTIME");
            dtPlanRoute.Columns.Add("ASKORDER");
            dtPlanRoute.Columns.Add("CARDID");
            dtPlanRoute.Columns.Add("CARDNAME");
            dtPlanRoute.Columns.Add("ROUTEIDX");
            for (int i = 0; i < dtPlanNew.Rows.Count; i++)
            {
                string routeid = dtPlanNew.Rows[i]["ROUTEID"].ToString();
                DataRow[] drArr = dtCard.Select("ROUTEID='" + routeid + "'");
                for (int j = 0; j < drArr.Length; j++)
                {
                    // The new row is added only after the location test passes, so a skipped card
                    // leaves nothing in the table.
                    DataRow dr = dtPlanRoute.NewRow();
                    if ((filterLocation != "%") && (filterLocation != drArr[j]["CARDID"].ToString()))
                    {
                        continue;
                    }
                    dr["ID"] = dtPlanNew.Rows[i]["ID"];
                    dr["ROUTEID"] = dtPlanNew.Rows[i]["ROUTEID"];
                    // The route name comes from the ROUTE row whose ID equals the shift's ROUTEID.
                    dr["ROUTENAME"] = dtRoute.Select("ID='" + routeid + "'")[0]["NAME"];
                    dr["PLANDATE"] = dtPlanNew.Rows[i]["PLANDATE"];
                    dr["STARTTIME"] = dtPlanNew.Rows[i]["STARTTIME"];
                    dr["ENDTIME"] = dtPlanNew.Rows[i]["ENDTIME"];
                    dr["NEXTDAY"] = dtPlanNew.Rows[i]["NEXTDAY"];
                    dr["ERRORTIME"] = dtPlanNew.Rows[i]["ERRORTIME"];
                    dr["ASKORDER"] = dtPlanNew.Rows[i]["ASKORDER"];
                    dr["CARDID"] = drArr[j]["CARDID"];
                    dr["CARDNAME"] = drArr[j]["NAME"];
                    dr["ROUTEIDX"] = drArr[j]["ROUTEIDX"];
                    dtPlanRoute.Rows.Add(dr);
                }
            }
            return dtPlanRoute;
        }

        /// <summary>
        /// Reads the READDAT records from timebegin0 up to one day past timeend0 under the device
        /// and person filters, and adds device, location and person names from DEVICE and CARD; an
        /// unknown id leaves its name empty.
        /// </summary>
        private DataTable sql_recordNew(string filterDev,string filterPerson) 
        {
            // Both bounds are cut to the whole minute; e.g. timeend0 at 18:00 on day D gives an
            // upper bound of "D+1 18:00:00".
            string dateBegin = timebegin0.ToString("yyyy-MM-dd HH:mm:00");
            string dateEnd = timeend0.ToString("yyyy-MM-dd HH:mm:00");
            DateTime tmp = Convert.ToDateTime(dateEnd);
            tmp = tmp.AddDays(1);
            dateEnd = tmp.ToString("yyyy-MM-dd HH:mm:00");
            // The device and person filters go through LIKE, so "%" matches any id.
            DataTable dtRecord = sql2.get_table_all("READDAT WHERE DEVID LIKE '" + EscapeLiteral(filterDev) + "' AND CARDID_PERSON LIKE '" + EscapeLiteral(filterPerson) + "'  AND DATETIME(TIME) BETWEEN '" + dateBegin + "' AND '" + dateEnd + "'");
            dtRecord.Columns.Add("DEVNAME");
            dtRecord.Columns.Add("CARDNAME_LOCATION");
            dtRecord.Columns.Add("CARDNAME_PERSON");
            DataTable dtDevice = sql.get_table_all("DEVICE");
            DataTable dtCard = sql.get_table_all("CARD");
            for (int i = 0; i < dtRecord.Rows.Count; i++)
            {
                string devId = dtRecord.Rows[i]["DEVID"].ToString();
                string locationId = dtRecord.Rows[i]["CARDID_LOCATION"].ToString();
                string personId = dtRecord.Rows[i]["CARDID_PERSON"].ToString();
                string devName="",locationName="",personName="";
                DataRow[] drArr = dtDevice.Select("DEV_ID='" + devId + "'");
                if (drArr.Length != 0)
                {
                    devName = drArr[0]["DEV_NAME"].ToString();
                }
                drArr = dtCard.Select("CARDID='" + locationId + "'");
                if (drArr.Length != 0)
                {
                    locationName = drArr[0]["NAME"].ToString();
                }
                drArr = dtCard.Select("CARDID='" + personId + "'");
                if (drArr.Length != 0)
                {
                    personName = drArr[0]["NAME"].ToString();
                }
                dtRecord.Rows[i]["DEVNAME"] = devName;
                dtRecord.Rows[i]["CARDNAME_LOCATION"] = locationName;
                dtRecord.Rows[i]["CARDNAME_PERSON"] = personName;
            }
            return dtRecord;
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Milliseconds since the Unix epoch counted from the local DateTime.Now, so the value
        /// includes the local offset from UTC.
        /// </summary>
        public Int64 GetTimeStamp()
        {
            TimeSpan ts = DateTime.Now - new DateTime(1970, 01, 01, 00, 00, 00, 000);
            return Convert.ToInt64(ts.TotalMilliseconds);
        }

        /// <summary>
        /// Runs the report: reads the range, builds one row per planned point, looks up its reads
        /// and sets a status, flags points read out of route order, then applies all filters and
        /// fills the grid and the pie chart. timebegin0 and timeend0 must be set before
        /// sql_planDateRoute runs, as the plan and record queries read them.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            dataGridView1.DataSource = null;

            sql.execute("PRAGMA synchronous = OFF");

            chk_location.Focus();
            DateTime timeend = dateTimePicker2.Value;
            // The end is cut to the whole minute, e.g. 18:05:42 becomes 18:05:00; the start is
            // taken as the picker holds it.
            string dateend = timeend.ToString("yyyy-MM-dd HH:mm:00");
            timeend0 = Convert.ToDateTime(dateend);

            timebegin0 = dateTimePicker1.Value;

            // An end before the start stops the query here; equal times pass.
            if (DateTime.Compare(timeend0, timebegin0) < 0)
            {
                MessageBox.Show("日期设置错误！");
                return;
            }

            string filterRoute, filterLocation;
            // "%" without a selection; otherwise the id at the selected string's position in the
            // saved list.
            filterRoute = cmb_route.SelectedIndex < 0 ? "%" : routeId[listCombobox_routeId.FindIndex(s => (object)s == cmb_route.SelectedItem)];
            filterLocation = cmb_location.SelectedIndex < 0 ? "%" : locationId[listCombobox_locationId.FindIndex(s => (object)s == cmb_location.SelectedItem)];
            DataTable dtPlanNew = sql_planDateRoute(timebegin0, timeend0, filterRoute, filterLocation);
            // null means PLAN has no row for the route filter.
            if (dtPlanNew == null)
            {
                MessageBox.Show("计划表不存在，请先做时间设置!");
                return;
            }
            //进度条
            ShowProgress sp = new ShowProgress(false);
            sp.set(1, "正在按日计划建立统计时段，查询数据库表项，计算合并报表...请等待");
            // DoEvents lets the progress window paint, since the whole run happens on the UI
            // thread.
            Application.DoEvents();

            // Loaded once here and reused for the name lookups of every read below.
            DataTable dtDevice = sql.get_table_all("DEVICE");
            DataTable dtCard = sql.get_table_all("CARD");

            string filterDev, filterPerson;
            filterDev = cmb_stick.SelectedIndex < 0 ? "%" : stickId[listCombobox_stickId.FindIndex(s => (object)s == cmb_stick.SelectedItem)];
            filterPerson = cmb_person.SelectedIndex < 0 ? "%" : personId[listCombobox_personId.FindIndex(s => (object)s == cmb_person.SelectedItem)];

            DataTable dtRecord = sql_recordNew(filterDev, filterPerson);

            DataTable dt;
            // dt starts as a copy of the plan-point rows; the columns added here receive each
            // point's match result.
            dt = dtPlanNew.Copy();
            dt.Columns.Add("DEVID");
            dt.Columns.Add("DEVNAME");
            dt.Columns.Add("PERSONID");
            dt.Columns.Add("PERSON");
            dt.Columns.Add("ACTTIME");
            dt.Columns.Add("STATUS");
            dt.Columns.Add("PLANTIME");
            dt.Columns.Add("RECORDID");

            Int64 stamp1 = GetTimeStamp();

            int rTotal = dt.Rows.Count;
            int rIndex = 0;
            int rProg = 0;

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                string planDate = dr["PLANDATE"].ToString();
                string beginTime = dr["STARTTIME"].ToString();
                string endTime = dr["ENDTIME"].ToString();
                string nextDay = dr["NEXTDAY"].ToString();
                // ERRORTIME serves below as the tolerance in minutes, and ASKORDER decides later
                // whether an order fault changes the status.
                int errorMin = Convert.ToInt32(dr["ERRORTIME"]);
                bool askOrder = Convert.ToBoolean(dr["ASKORDER"]);
                string cardId = dr["CARDID"].ToString();

                rIndex = i;
                // rTotal is at least 1 whenever the loop runs, so it never divides by zero; e.g.
                // row 50 of 200 shows 25%.
                rProg = rIndex * 100 / rTotal;
                sp.set(rProg, "当前进度" + rProg.ToString() + "%,已完成第" + rIndex.ToString() + "个时段的统计");
                Application.DoEvents();

                string begintm, endtm,nextDate;
                // Builds the shift window. Example: PLANDATE D with 22:00–06:00 and NEXTDAY gives
                // "D 22:00:00" to "D+1 06:00:00". Any other row keeps both ends on PLANDATE, which
                // sql_planDate has already moved for a shift lying wholly on the next day.
                if (nextDay == "True")
                {
                    DateTime begind = Convert.ToDateTime(beginTime);
                    DateTime endd = Convert.ToDateTime(endTime);
                    if (begind >= endd)
                    {
                        DateTime begin2 = Convert.ToDateTime(planDate);
                        begin2 = begin2.AddDays(1);
                        nextDate = begin2.ToString("yyyy-MM-dd");
                        begintm = planDate + " " + beginTime + ":00";
                        endtm = nextDate + " " + endTime + ":00";
                    }
                    else
                    {
                        begintm = planDate + " " + beginTime + ":00";
                        endtm = planDate + " " + endTime + ":00";
                    }
                }
                else
                {
                    begintm = planDate + " " + beginTime + ":00";
                    endtm = planDate + " " + endTime + ":00";
                }

                //先签到
                String status = "未到";
                // Reads at this point's card inside the window, both ends included, under the same
                // device and person filters.
                DataTable dtOnTime = sql2.get_table_all("READDAT WHERE TIME >='" + EscapeLiteral(begintm) + "' AND TIME<='" + EscapeLiteral(endtm) + "' AND CARDID_LOCATION='" + EscapeLiteral(cardId) + "' AND DEVID LIKE '" + EscapeLiteral(filterDev) + "' AND CARDID_PERSON LIKE '" + EscapeLiteral(filterPerson) + "'");
                dtOnTime.Columns.Add("DEVNAME");
                dtOnTime.Columns.Add("CARDNAME_LOCATION");
                dtOnTime.Columns.Add("CARDNAME_PERSON");
                // Fills the three name columns of each read from DEVICE and CARD, empty when an id
                // is unknown; the early and late lookups below do the same.
                for (int j = 0; j < dtOnTime.Rows.Count; j++)
                {
                    string devId = dtOnTime.Rows[j]["DEVID"].ToString();
                    string locationId = dtOnTime.Rows[j]["CARDID_LOCATION"].ToString();
                    string personId = dtOnTime.Rows[j]["CARDID_PERSON"].ToString();
                    string devName = "", locationName = "", personName = "";
                    DataRow[] drArr = dtDevice.Select("DEV_ID='" + devId + "'");
                    if (drArr.Length != 0)
                    {
                        devName = drArr[0]["DEV_NAME"].ToString();
                    }
                    drArr = dtCard.Select("CARDID='" + locationId + "'");
                    if (drArr.Length != 0)
                    {
                        locationName = drArr[0]["NAME"].ToString();
                    }
                    drArr = dtCard.Select("CARDID='" + personId + "'");
                    if (drArr.Length != 0)
                    {
                        personName = drArr[0]["NAME"].ToString();
                    }
                    dtOnTime.Rows[j]["DEVNAME"] = devName;
                    dtOnTime.Rows[j]["CARDNAME_LOCATION"] = locationName;
                    dtOnTime.Rows[j]["CARDNAME_PERSON"] = personName;
                }
                // When several reads fall in the window, the last one in the returned order gives
                // the row's record ID, device, person and time.
                DataRow[] drs = dtOnTime.Select();
                if (drs.Length != 0)
                {
                    int drsIndex = drs.Length - 1;
                    dt.Rows[i]["RECORDID"] = drs[drsIndex]["ID"];
                    dt.Rows[i]["DEVID"] = drs[drsIndex]["DEVID"];
                    dt.Rows[i]["DEVNAME"] = drs[drsIndex]["DEVNAME"];
                    dt.Rows[i]["PERSONID"] = drs[drsIndex]["CARDID_PERSON"];
                    dt.Rows[i]["PERSON"] = drs[drsIndex]["CARDNAME_PERSON"];
                    dt.Rows[i]["ACTTIME"] = drs[drsIndex]["TIME"];
                    dt.Rows[i]["STATUS"] = "准时";
                    status = "准时";
                }

                //再补签
                if ((status == "未到") && (errorMin != 0))
                {
                    // Only a point with no read in its window and a nonzero ERRORTIME gets the
                    // tolerance windows: errorMin minutes before the start and after the end.
                    // Example: 08:00–09:00 with 10 gives 07:50–08:00 and 09:00–09:10.
                    DateTime dtt = Convert.ToDateTime(begintm);
                    dtt = dtt.AddMinutes(-1 * errorMin);
                    string begintm2 = dtt.ToString("yyyy-MM-dd HH:mm:ss");
                    DataTable dtEarly = sql2.get_table_all("READDAT WHERE TIME >='" + EscapeLiteral(begintm2) + "' AND TIME<='" + EscapeLiteral(begintm) + "' AND CARDID_LOCATION='" + EscapeLiteral(cardId) + "' AND DEVID LIKE '" + EscapeLiteral(filterDev) + "' AND CARDID_PERSON LIKE '" + EscapeLiteral(filterPerson) + "'");
                    dtEarly.Columns.Add("DEVNAME");
                    dtEarly.Columns.Add("CARDNAME_LOCATION");
                    dtEarly.Columns.Add("CARDNAME_PERSON");
                    for (int j = 0; j < dtEarly.Rows.Count; j++)
                    {
                        string devId = dtEarly.Rows[j]["DEVID"].ToString();
                        string locationId = dtEarly.Rows[j]["CARDID_LOCATION"].ToString();
                        string personId = dtEarly.Rows[j]["CARDID_PERSON"].ToString();
                        string devName = "", locationName = "", personName = "";
                        DataRow[] drArr = dtDevice.Select("DEV_ID='" + devId + "'");
                        if (drArr.Length != 0)
                        {
                            devName = drArr[0]["DEV_NAME"].ToString();
                        }
                        drArr = dtCard.Select("CARDID='" + locationId + "'");
                        if (drArr.Length != 0)
                        {
                            locationName = drArr[0]["NAME"].ToString();
                        }
                        drArr = dtCard.Select("CARDID='" + personId + "'");
                        if (drArr.Length != 0)
                        {
                            personName = drArr[0]["NAME"].ToString();
                        }
                        dtEarly.Rows[j]["DEVNAME"] = devName;
                        dtEarly.Rows[j]["CARDNAME_LOCATION"] = locationName;
                        dtEarly.Rows[j]["CARDNAME_PERSON"] = personName;
                    }
                    DataRow[] drs2 = dtEarly.Select();
                    if (drs2.Length != 0)
                    {
                        int drsIndex2 = drs2.Length - 1;
                        dt.Rows[i]["RECORDID"] = drs2[drsIndex2]["ID"];
                        dt.Rows[i]["DEVID"] = drs2[drsIndex2]["DEVID"];
                        dt.Rows[i]["DEVNAME"] = drs2[drsIndex2]["DEVNAME"];
                        dt.Rows[i]["PERSONID"] = drs2[drsIndex2]["CARDID_PERSON"];
                        dt.Rows[i]["PERSON"] = drs2[drsIndex2]["CARDNAME_PERSON"];
                        dt.Rows[i]["ACTTIME"] = drs2[drsIndex2]["TIME"];
                        dt.Rows[i]["STATUS"] = "早到";
                        status = "早到";
                    }

                    // The late window is searched even after an early read was found, and a late
                    // read overwrites it, so 晚到 wins over 早到.
                    dtt = Convert.ToDateTime(endtm);
                    dtt = dtt.AddMinutes(errorMin);
                    string endtm2 = dtt.ToString("yyyy-MM-dd HH:mm:ss");
                    DataTable dtLate = sql2.get_table_all("READDAT WHERE TIME >='" + EscapeLiteral(endtm) + "' AND TIME<='" + EscapeLiteral(endtm2) + "' AND CARDID_LOCATION='" + EscapeLiteral(cardId) + "' AND DEVID LIKE '" + EscapeLiteral(filterDev) + "' AND CARDID_PERSON LIKE '" + EscapeLiteral(filterPerson) + "'");
                    dtLate.Columns.Add("DEVNAME");
                    dtLate.Columns.Add("CARDNAME_LOCATION");
                    dtLate.Columns.Add("CARDNAME_PERSON");
                    for (int j = 0; j < dtLate.Rows.Count; j++)
                    {
                        string devId = dtLate.Rows[j]["DEVID"].ToString();
                        string locationId = dtLate.Rows[j]["CARDID_LOCATION"].ToString();
                        string personId = dtLate.Rows[j]["CARDID_PERSON"].ToString();
                        string devName = "", locationName = "", personName = "";
                        DataRow[] drArr = dtDevice.Select("DEV_ID='" + devId + "'");
                        if (drArr.Length != 0)
                        {
                            devName = drArr[0]["DEV_NAME"].ToString();
                        }
                        drArr = dtCard.Select("CARDID='" + locationId + "'");
                        if (drArr.Length != 0)
                        {
                            locationName = drArr[0]["NAME"].ToString();
                        }
                        drArr = dtCard.Select("CARDID='" + personId + "'");
                        if (drArr.Length != 0)
                        {
                            personName = drArr[0]["NAME"].ToString();
                        }
                        dtLate.Rows[j]["DEVNAME"] = devName;
                        dtLate.Rows[j]["CARDNAME_LOCATION"] = locationName;
                        dtLate.Rows[j]["CARDNAME_PERSON"] = personName;
                    }
                    DataRow[] drs3 = dtLate.Select();
                    if (drs3.Length != 0)
                    {
                        int drsIndex3 = drs3.Length - 1;
                        dt.Rows[i]["RECORDID"] = drs3[drsIndex3]["ID"];
                        dt.Rows[i]["DEVID"] = drs3[drsIndex3]["DEVID"];
                        dt.Rows[i]["DEVNAME"] = drs3[drsIndex3]["DEVNAME"];
                        dt.Rows[i]["PERSONID"] = drs3[drsIndex3]["CARDID_PERSON"];
                        dt.Rows[i]["PERSON"] = drs3[drsIndex3]["CARDNAME_PERSON"];
                        dt.Rows[i]["ACTTIME"] = drs3[drsIndex3]["TIME"];
                        dt.Rows[i]["STATUS"] = "晚到";
                        status = "晚到";
                    }
                }
                // A missed point gets empty strings in every result column; these rows leave the
                // order check before RECORDID is parsed as a number.
                if (status == "未到")
                {
                    dt.Rows[i]["RECORDID"] = "";
                    dt.Rows[i]["DEVID"] = "";
                    dt.Rows[i]["DEVNAME"] = "";
                    dt.Rows[i]["PERSONID"] = "";
                    dt.Rows[i]["PERSON"] = "";
                    dt.Rows[i]["ACTTIME"] = "";
                    dt.Rows[i]["STATUS"] = "未到";
                }
                //载入计划时间
                if (nextDay == "True")
                {
                    // A NEXTDAY plan shows its end with "#", e.g. "22:00-#06:00", also when the
                    // shift lies wholly on the next day.
                    endTime = "#" + endTime;
                }
                dt.Rows[i]["PLANTIME"] = beginTime + "-" + endTime;
            }
            Int64 stamp2 = GetTimeStamp();
            // The progress window closes once every row has a status.
            sp.close();

            //进行时序号判断

            dt.Columns.Add("INDEX");
            // INDEX keeps each row's position in dt, so a row found in the copy below can be
            // traced back to the row to flag.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["INDEX"] = i;
            }
            // LUANXU stays empty unless the order check sets it to True.
            dt.Columns.Add("LUANXU");
            // dt2N holds only points with a read. Each pass takes the group of its first row, the
            // points sharing one plan ID, date and shift times, and removes the whole group, the
            // first row included, so the loop ends when every group is done.
            DataTable dt2N = dt.Copy();
            DataRow[] deleteRows = dt2N.Select("STATUS='未到'");
            foreach (DataRow row1 in deleteRows)
            {
                dt2N.Rows.Remove(row1);
            }
            while (dt2N.Rows.Count > 0)
            {
                DataRow first = dt2N.Rows[0];
                string id = first["ID"].ToString();
                string planDate = first["PLANDATE"].ToString();
                string beginTime = first["STARTTIME"].ToString();
                string endTime = first["ENDTIME"].ToString();
                DataRow[] rows = dt2N.Select("ID='" + id + "' AND PLANDATE='" + planDate + "' AND STARTTIME='" + beginTime + "' AND ENDTIME='" + endTime + "'");

                // Sorted by ROUTEIDX as numbers, the record IDs rise along the route when the
                // points were read in order, a larger ID counting as a later read. Each position
                // whose ID differs from the sorted list is flagged. Example: IDs 10, 12, 11
                // against sorted 10, 11, 12 flag the second and third points.
                rows = rows.OrderBy(x => int.Parse(x["ROUTEIDX"].ToString())).ToArray();
                string[] recordIdArr = rows.Select(t => t.Field<string>("RECORDID")).ToArray();
                int[] intRecordIdArr = new int[recordIdArr.Length];
                for (int i = 0; i < intRecordIdArr.Length; i++)
                {
                    intRecordIdArr[i] = Convert.ToInt32(recordIdArr[i]);
                }

                int[] intRecordIdArrTmp = new int[recordIdArr.Length];
                Array.Copy(intRecordIdArr, intRecordIdArrTmp, intRecordIdArrTmp.Length);
                Array.Sort(intRecordIdArr);
                for (int i = 0; i < rows.Length; i++)
                {
                    if (intRecordIdArr[i] != intRecordIdArrTmp[i])
                    {
                        int dtIndex = Convert.ToInt32(rows[i]["INDEX"]);
                        dt.Rows[dtIndex]["LUANXU"] = "True";
                    }
                }
                foreach (DataRow row2 in rows)
                {
                    dt2N.Rows.Remove(row2);
                }
            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow row3 = dt.Rows[i];
                // An order fault changes the status only when ASKORDER is True, and then it
                // replaces 准时, 早到 and 晚到 alike.
                if ((row3["ASKORDER"].ToString() == "True") && (row3["LUANXU"].ToString() == "True"))
                {
                    dt.Rows[i]["STATUS"] = "顺序错";
                }
            }

            string route, point, device, personnel;
            string filterStatus;
            // The filters are read again, now with status, where "%" means any. A missed row has
            // empty DEVID and PERSONID, so choosing a device or person drops it from the result.
            route = cmb_route.SelectedIndex < 0 ? "%" : routeId[listCombobox_routeId.FindIndex(s => (object)s == cmb_route.SelectedItem)];
            point = cmb_location.SelectedIndex < 0 ? "%" : locationId[listCombobox_locationId.FindIndex(s => (object)s == cmb_location.SelectedItem)];
            device = cmb_stick.SelectedIndex < 0 ? "%" : stickId[listCombobox_stickId.FindIndex(s => (object)s == cmb_stick.SelectedItem)];
            personnel = cmb_person.SelectedIndex < 0 ? "%" : personId[listCombobox_personId.FindIndex(s => (object)s == cmb_person.SelectedItem)];
            // filterStatus is the text of the chosen one of the five designer items.
            filterStatus = cmb_status.SelectedIndex < 0 ? "%" : cmb_status.Text;
            // dt2 gets dt's columns without rows; ROUTEIDX turns int while dt2 is still empty, and
            // ImportRow converts each value, so point 10 sorts after point 2 rather than before it
            // as text would.
            DataTable dt2 = dt.Clone();
            DataRow[] drArr2 = dt.Select("ROUTEID LIKE '" + route + "' AND DEVID LIKE '" + device + "' AND CARDID LIKE '" + point + "' AND PERSONID LIKE '" + personnel + "' AND STATUS LIKE '" + filterStatus + "'");
            dt2.Columns["ROUTEIDX"].DataType = typeof(int);  //--------------------------------关键处理，避免0x7-排序隐患
            foreach (DataRow dr in drArr2)
            {
                dt2.ImportRow(dr);
            }

            DataView dv = dt2.DefaultView;
            // PLANTIME sorts as text, which orders shifts of a date by start time.
            dv.Sort = "PLANDATE asc ,PLANTIME asc, ROUTEID asc, ROUTEIDX asc ";
            dataGridView1.DataSource = dv;

            // Counts come from the filtered rows, so the pie chart and the chart window match the
            // grid.
            DataRow[] arr1 = dt2.Select("STATUS='未到'");
            DataRow[] arr2 = dt2.Select("STATUS='早到'");
            DataRow[] arr3 = dt2.Select("STATUS='准时'");
            DataRow[] arr4 = dt2.Select("STATUS='晚到'");
            DataRow[] arr5 = dt2.Select("STATUS='顺序错'");
            zaodao = arr2.Length;
            zhunshi = arr3.Length;
            wandao = arr4.Length;
            weidao = arr1.Length;
            shunxucuo = arr5.Length;

            // data and data_sum share one order, so each label such as "早到3" goes with its own
            // count.
            List<int> data = new List<int> { zaodao, zhunshi, wandao, weidao, shunxucuo };
            List<string> data_sum = new List<string> { "早到" + zaodao.ToString(), "准时" + zhunshi.ToString(), "晚到" + wandao.ToString(), "未到" + weidao.ToString(), "顺序错" + shunxucuo.ToString() };

            // Custom chart properties put the pie labels outside the slices with black leader
            // lines.
            chart1.Series[0]["PieLabelStyle"] = "Outside";
            chart1.Series[0]["PieLineColor"] = "Black";
            chart1.Series[0].Points.DataBindXY(data_sum, data);
        }

        /// <summary>
        /// Writes the grid to an .xls file with NPOI: header texts in row 0, then one row per grid
        /// row in the grid's current sort, every value as text. Nothing is written for an empty
        /// grid or when savefile returns an empty name.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
                return;
            string fileName = csGlobal.savefile(saveFileDialog1, "xls", "数据报表");
            if (fileName == "")
                return;
            NPOI.HSSF.UserModel.HSSFWorkbook wk = new NPOI.HSSF.UserModel.HSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wk.CreateSheet("Sheet1");
            NPOI.SS.UserModel.IRow row = null;

            row = sheet.CreateRow(0);
            // Columns are taken by collection index, not display order, so a column the user
            // dragged keeps its designer place in the file.
            for (int i = 0; i < dataGridView1.Columns.Count; i++)
            {
                row.CreateCell(i).SetCellValue(dataGridView1.Columns[i].HeaderText);
            }
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                row = sheet.CreateRow(i + 1);
                for (int j = 0; j < dataGridView1.Columns.Count; j++)
                {
                    row.CreateCell(j).SetCellValue(dataGridView1[j, i].Value.ToString());
                }
            }
            FileStream writefile;
            writefile = new FileStream(fileName, FileMode.Create);
            wk.Write(writefile);
            writefile.Close();
            if (MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            // Process.Start on the file name opens it with the program the system has for that
            // file type.
            System.Diagnostics.Process.Start(fileName);
        }       

        /// <summary>
        /// Writes the grid to a PDF with iTextSharp: a centred title, then a table of the header
        /// texts followed by every grid cell, filled row by row; an empty grid or an empty file
        /// name writes nothing.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
                return;
            string fileName = csGlobal.savefile(saveFileDialog2, "pdf", "数据报表");
            if (fileName == "")
                return;
            iTextSharp.text.Document pdfDoc = new iTextSharp.text.Document();
            // The file is closed also when the font is missing or a step below throws.
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create))
            {
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDoc, fs);
                // The font below is read from the Windows fonts folder with Identity-H encoding so
                // the Chinese texts render, and it is not embedded in the file.
                pdfDoc.Open();

                //编辑字体
                iTextSharp.text.Font font = new iTextSharp.text.Font(iTextSharp.text.pdf.BaseFont.CreateFont("C:\\WINDOWS\\FONTS\\simfang.ttf", "Identity-H", false), 12, iTextSharp.text.Font.NORMAL);
                //编辑标题
                iTextSharp.text.Paragraph pg = new iTextSharp.text.Paragraph("数据报表" + "\n\n", font);
                pg.Alignment = iTextSharp.text.Element.ALIGN_CENTER;//居中
                pdfDoc.Add(pg);
                //编辑表格
                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(dataGridView1.Columns.Count);
                //添加表头
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    // The table was made with the grid's column count, so it starts a new row
                    // after that many cells; the headers fill the first one.
                    table.AddCell(new iTextSharp.text.Phrase(dataGridView1.Columns[i].HeaderText,font));
                }

                //添加表格数据
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        table.AddCell(new iTextSharp.text.Phrase(cell.Value.ToString(), font));
                    }
                }
                //把表格放到文档里
                pdfDoc.Add(table);
                // The document is closed before the writer, which finishes the file before the
                // using block closes the stream.
                pdfDoc.Close();
                writer.Close();
            }
            if (MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }
            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// The designer hides this print button; it hands the form title and a table made from the
        /// grid to frmPrint and shows it modally.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            frmPrint fpd = new frmPrint();
            fpd.formName = this.Text;
            fpd.dt = csGlobal.GetDgvToTable(dataGridView1);
            fpd.ShowDialog();
        }

        /// <summary>
        /// Opens the chart window with the counts of the last query, all zero when none has run.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            frm数据报表_图表 fra = new frm数据报表_图表();
            fra.zaodao = zaodao;
            fra.zhunshi = zhunshi;
            fra.wandao = wandao;
            fra.weidao = weidao;
            fra.shunxucuo = shunxucuo;
            fra.ShowDialog();
        }
    }
}
