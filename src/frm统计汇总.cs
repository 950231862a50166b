/*
 * Builds a per-day summary of patrol attendance and shows it in a grid and a pie chart. On load it
 * fills the route, device, location and person filter boxes from ROUTE, DEVICE and CARD, and keeps
 * id arrays and full item lists in the same order as each box. Clicking start statistics stores
 * the picker range in timebegin0/timeend0, rebuilds dtSummary and runs CalculateSummaryData. For
 * each day, sql_planDate expands PLAN rows by weekday, sql_planDateRoute turns each into one
 * expected visit per card on its route, and sql_recordNew fetches READDAT reads; a visit with a
 * matching location read counts as on time, otherwise as absent. The finished table can be
 * exported to xls or pdf, printed, or summed into a separate chart form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace xungeng
{
    // 汇总统计窗体：
    // - 按 PLAN 表定义的每一天生成一行汇总数据
    //   字段：日期、总数、准时、未到、早到、晚到、完成率、缺勤率
    public partial class frm统计汇总 : Form
    {
        /// <summary>
        /// sql supplies ROUTE, DEVICE, CARD and PLAN; sql2 supplies only READDAT, the reads that
        /// plans are checked against.
        /// </summary>
        private csSQLite sql;
        private csSQLite_Record sql2;

        // 汇总统计所需的统计变量
        private int zaodao, zhunshi, wandao, weidao, shunxucuo;

        // 路线、巡检器、巡更点、人员的 ID 列表
        private string[] routeId;
        /// <summary>
        /// Each array is parallel to its combo box's full item list (listCombobox_*). Filtering
        /// leaves the box the matching items only, which are that list's own strings, so the
        /// selected one is found there by reference and its place there is the index of its id.
        /// </summary>
        private string[] stickId;
        /// <summary>
        /// locationId and personId are both filled from CARD, split by TYPE, so each needs its own
        /// fill counter (locationIndex, personIndex) instead of the CARD row number.
        /// </summary>
        private string[] locationId;
        private string[] personId;
        /// <summary>
        /// Both counters start at zero and are only ever incremented in frm统计汇总_Load; nothing
        /// resets them, so that method is expected to run once per form instance.
        /// </summary>
        private int locationIndex;
        private int personIndex;

        // 下拉框搜索项目列表
        private List<string> listCombobox_routeId;
        private List<string> listCombobox_stickId;
        private List<string> listCombobox_locationId;
        private List<string> listCombobox_personId;
        /// <summary>
        /// Comes from the five status items set in the designer, because no id array belongs to it.
        /// </summary>
        private List<string> listCombobox_status;

        // 统计范围（起始/结束时间）由界面上的 dateTimePicker1 / dateTimePicker2 指定
        private DateTime timebegin0;
        /// <summary>
        /// Set by toolStripButton1_Click right before each run; sql_recordNew reads them to bound
        /// the READDAT query, so they must be assigned before CalculateSummaryData is called.
        /// </summary>
        private DateTime timeend0;

        // 汇总统计结果表：一行一天
        private DataTable dtSummary;

        #region 构造函数

        public frm统计汇总()
        {
            sql = new csSQLite();
            sql2 = new csSQLite_Record();

            // Each id array has 1024 fixed slots and Load indexes them without a bound check, so
            // every table or card type may hold at most 1024 rows.
            routeId = new string[1024];
            stickId = new string[1024];
            locationId = new string[1024];
            personId = new string[1024];

            // Default range is today 00:00:00 to 23:59:59; Load sets the pickers to these same
            // values.
            timebegin0 = DateTime.Today;
            timeend0 = DateTime.Today.AddDays(1).AddSeconds(-1);
            dtSummary = new DataTable();

            InitializeComponent();
        }

        #endregion

        #region 条件筛选：下拉框搜索

        /// <summary>
        /// Each TextUpdate handler passes its box together with the matching full list, so the
        /// filtered items are always a subset of that list.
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
        /// Copies the current item texts in index order; this is how Load captures each list in the
        /// same order as its id array.
        /// </summary>
        public List<string> getComboboxItems(ComboBox cb)
        {
            List<string> lists = new List<string>();
            for (int index = 0; index < cb.Items.Count; index++)
            {
                lists.Add(cb.Items[index].ToString());
            }
            return lists;
        }

        /// <summary>
        /// Filters by plain substring with string.Contains, which compares ordinally and is
        /// case-sensitive. For example, typing "东" in a box whose list holds "东门" and "西门" leaves
        /// only "东门".
        /// </summary>
        public void selectCombobox(ComboBox cb, List<string> listOnit)
        {
            List<String> childStringArray = new List<String>();
            // Clearing Items first means the box never holds stale entries from an earlier
            // keystroke.
            cb.Items.Clear();
            childStringArray.Clear();
            foreach (String s in listOnit)
            {
                if (s.Contains(cb.Text))
                {
                    childStringArray.Add(s);
                }
            }
            // Empty text or no match restores the full list and clears the text, so typing "X"
            // with nothing containing it shows every entry again instead of an empty drop-down.
            if (cb.Text == "" || childStringArray.Count == 0)
            {
                // Uses the list itself as the source; AddRange only reads it, so the snapshot is
                // not changed.
                childStringArray = listOnit;
                cb.Text = "";
            }
            // The strings added here are the very objects held in listOnit, which the reference
            // comparison in CalculateSummaryData's FindIndex calls depends on.
            cb.Items.AddRange(childStringArray.ToArray());
            // Putting the caret at the end lets further typing append to the text after the items
            // are replaced.
            cb.SelectionStart = cb.Text.Length;
            this.Cursor = Cursors.Default;
            // Opening the drop-down shows the remaining candidates while the user types.
            cb.DroppedDown = true;
        }

        #endregion

        // 打开窗体：初始化起止时间、筛选列表
        private void frm统计汇总_Load(object sender, EventArgs e)
        {
            // Columns are generated from whatever DataTable is bound. This is why
            // toolStripButton1_Click clears them before each rebind.
            dataGridView1.AutoGenerateColumns = true;

            // The pickers are reset to today so the first run covers exactly one day.
            dateTimePicker1.Value = DateTime.Today;
            dateTimePicker2.Value = DateTime.Today.AddDays(1).AddSeconds(-1);

            // 初始化下拉框
            cmb_route.Items.Clear();
            // Row i of ROUTE puts its ID in routeId[i] and its NAME at combo index i, which is the
            // positional link the filters rely on.
            var dt = sql.get_table_all("ROUTE");
            for (int counti = 0; counti < dt.Rows.Count; counti++)
            {
                routeId[counti] = dt.Rows[counti]["ID"].ToString();
                cmb_route.Items.Add(dt.Rows[counti]["NAME"]);
            }

            cmb_stick.Items.Clear();
            // DEVICE is paired the same way: DEV_ID in stickId, DEV_NAME in the box.
            dt = sql.get_table_all("DEVICE");
            for (int counti = 0; counti < dt.Rows.Count; counti++)
            {
                stickId[counti] = dt.Rows[counti]["DEV_ID"].ToString();
                cmb_stick.Items.Add(dt.Rows[counti]["DEV_NAME"]);
            }

            cmb_location.Items.Clear();
            cmb_person.Items.Clear();
            // CARD rows of type 地点卡 feed the location filter and rows of type 人员卡 the person
            // filter; any other type is skipped, which is why the two counters differ from the row
            // index.
            dt = sql.get_table_all("CARD");
            for (int counti = 0; counti < dt.Rows.Count; counti++)
            {
                String type = dt.Rows[counti]["TYPE"].ToString();
                if (type == "地点卡")
                {
                    locationId[locationIndex++] = dt.Rows[counti]["CARDID"].ToString();
                    cmb_location.Items.Add(dt.Rows[counti]["NAME"]);
                }
                else if (type == "人员卡")
                {
                    personId[personIndex++] = dt.Rows[counti]["CARDID"].ToString();
                    cmb_person.Items.Add(dt.Rows[counti]["NAME"]);
                }
            }

            // The snapshots must be taken after every box is filled; taken earlier they would be
            // empty and searching would show nothing.
            listCombobox_routeId = getComboboxItems(cmb_route);
            listCombobox_stickId = getComboboxItems(cmb_stick);
            listCombobox_locationId = getComboboxItems(cmb_location);
            listCombobox_personId = getComboboxItems(cmb_person);
            listCombobox_status = getComboboxItems(cmb_status);
        }

        // 各筛选复选框
        private void chk_route_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking clears the selection, so CalculateSummaryData's SelectedIndex >= 0 test
            // fails and that filter falls back to "%".
            cmb_route.Enabled = chk_route.Checked;
            if (!chk_route.Checked)
            {
                cmb_route.SelectedIndex = -1;
            }
        }

        private void chk_stick_CheckedChanged(object sender, EventArgs e)
        {
            cmb_stick.Enabled = chk_stick.Checked;
            if (!chk_stick.Checked)
            {
                cmb_stick.SelectedIndex = -1;
            }
        }

        private void chk_point_CheckedChanged(object sender, EventArgs e)
        {
            cmb_location.Enabled = chk_location.Checked;
            if (!chk_location.Checked)
            {
                cmb_location.SelectedIndex = -1;
            }
        }

        private void chk_personnel_CheckedChanged(object sender, EventArgs e)
        {
            cmb_person.Enabled = chk_person.Checked;
            if (!chk_person.Checked)
            {
                cmb_person.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Same rule for the status box; its selection is not read anywhere in the calculation
        /// shown here.
        /// </summary>
        private void chk_status_CheckedChanged(object sender, System.EventArgs e)
        {
            cmb_status.Enabled = chk_status.Checked;
            if (!chk_status.Checked)
            {
                cmb_status.SelectedIndex = -1;
            }
        }

        #region 按时间区间统计的公共方法

        /// <summary>
        /// 从PLAN通过条件得到满足日期的计划
        /// </summary>
        /// <param name="timebegin">开始时间</param>
        /// <param name="timeend">结束时间</param>
        /// <param name="filterRoute">路线id</param>
        /// <returns>满足条件的PLAN表数据</returns>
        private DataTable sql_planDate(DateTime timebegin, DateTime timeend, String filterRoute)
        {
            //获得特定路线id的PLAN表中的计划信息
            DataTable dtPlan = sql.get_table_all("PLAN WHERE ROUTEID LIKE '" + filterRoute + "'");
            //路线计划表是否为空判断
            if (dtPlan.Rows.Count <= 0)
            {
                // Null means the route filter matched no plans; sql_planDateRoute passes it on and
                // CalculateSummaryData then records a total of 0.
                return null;
            }

            DataTable dtPlanNew = new DataTable("PlanNew");
            dtPlanNew.Columns.Add("ID");
            dtPlanNew.Columns.Add("ROUTEID");
            dtPlanNew.Columns.Add("PLANDATE");
            dtPlanNew.Columns.Add("STARTTIME");
            dtPlanNew.Columns.Add("ENDTIME");
            dtPlanNew.Columns.Add("NEXTDAY");
            dtPlanNew.Columns.Add("ERRORTIME");
            dtPlanNew.Columns.Add("ASKORDER");

            //获得开始时间与结束时间的天数
            TimeSpan ts = timeend - timebegin;
            // Days is truncated, so 00:00:00 to 23:59:59 on the same date gives 0 and the loop
            // below runs once; CalculateSummaryData always passes a single day, so it runs exactly
            // once there.
            int totalDays = ts.Days;

            //循环显示日期与计划执行的路线
            for (int counti = 0; counti < totalDays + 1; counti++)
            {
                DateTime date = timebegin.AddDays(counti);
                // DayOfWeek numbers Sunday as 0; turning it into 7 gives Monday 1 through Sunday
                // 7, the suffixes of the week1..week7 columns.
                int intWeek = Convert.ToInt32(date.DayOfWeek);
                if (intWeek == 0)
                {
                    intWeek = 7;
                }
                string strWeek = intWeek.ToString();
                //挑选不同类别为真的来存储
                var drs = dtPlan.Select("week" + strWeek + "='True'");
                for (int countj = 0; countj < drs.Length; countj++)
                {
                    DataRow dr = dtPlanNew.NewRow();
                    dr["ID"] = drs[countj]["ID"];
                    dr["ROUTEID"] = drs[countj]["ROUTEID"];
                    dr["PLANDATE"] = date.ToString("yyyy-MM-dd");
                    dr["STARTTIME"] = drs[countj]["STARTTIME"];
                    dr["ENDTIME"] = drs[countj]["ENDTIME"];
                    dr["NEXTDAY"] = drs[countj]["NEXTDAY"];
                    dr["ERRORTIME"] = drs[countj]["ERRORTIME"];
                    dr["ASKORDER"] = drs[countj]["ASKORDER"];
                    //检查是否符合第二天规则，如果成立，就改变日期
                    if (drs[countj]["NEXTDAY"].ToString() == "True")
                    {
                        DateTime startTime = Convert.ToDateTime(dr["STARTTIME"].ToString());
                        DateTime endTime = Convert.ToDateTime(dr["ENDTIME"].ToString());
                        //如果开始时间小于结束时间，则当日记录更改成第二日
                        if (startTime < endTime)
                        {
                            dr["PLANDATE"] = date.AddDays(1).ToString("yyyy-MM-dd");
                        }
                    }
                    dtPlanNew.Rows.Add(dr);
                }
            }
            return dtPlanNew;
        }

        /// <summary>
        /// 从PLAN通过条件得到满足日期的计划(路线信息分开)
        /// </summary>
        /// <param name="timebegin">开始时间</param>
        /// <param name="timeend">结束时间</param>
        /// <param name="filterRoute">路线id</param>
        /// <param name="filterLocation">地点卡号</param>
        /// <returns>满足条件的PLAN表数据</returns>
        private DataTable sql_planDateRoute(DateTime timebegin, DateTime timeend, String filterRoute, String filterLocation)
        {
            //获得PLAN表数据
            DataTable dtPlanNew = sql_planDate(timebegin, timeend, filterRoute);
            if (dtPlanNew == null)
            {
                return null;
            }

            // CARD and ROUTE are read once per call and searched in memory for every plan row.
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

            //添加PLANROUTE后的表格数据
            for (int counti = 0; counti < dtPlanNew.Rows.Count; counti++)
            {
                String routeid = dtPlanNew.Rows[counti]["ROUTEID"].ToString();
                // Every card on the plan's route becomes its own expected visit, so a plan whose
                // route has 5 cards adds 5 rows.
                DataRow[] drs = dtCard.Select("ROUTEID='" + routeid + "'");
                for (int countj = 0; countj < drs.Length; countj++)
                {
                    // The row is created before the filter test; rows for skipped cards are never
                    // added to the table.
                    DataRow dr = dtPlanRoute.NewRow();
                    //位置被筛选，则符合id的
                    if ((filterLocation != "%") && (filterLocation != drs[countj]["CARDID"].ToString()))
                    {
                        continue;
                    }
                    dr["ID"] = dtPlanNew.Rows[counti]["ID"];
                    dr["ROUTEID"] = dtPlanNew.Rows[counti]["ROUTEID"];
                    // Takes the first ROUTE row with this id; the route id must exist there or
                    // indexing [0] throws.
                    dr["ROUTENAME"] = dtRoute.Select("ID='" + routeid + "'")[0]["NAME"];
                    dr["PLANDATE"] = dtPlanNew.Rows[counti]["PLANDATE"];
                    dr["STARTTIME"] = dtPlanNew.Rows[counti]["STARTTIME"];
                    dr["ENDTIME"] = dtPlanNew.Rows[counti]["ENDTIME"];
                    dr["NEXTDAY"] = dtPlanNew.Rows[counti]["NEXTDAY"];
                    dr["ERRORTIME"] = dtPlanNew.Rows[counti]["ERRORTIME"];
                    dr["ASKORDER"] = dtPlanNew.Rows[counti]["ASKORDER"];
                    dr["CARDID"] = drs[countj]["CARDID"];
                    dr["CARDNAME"] = drs[countj]["NAME"];
                    dr["ROUTEIDX"] = drs[countj]["ROUTEIDX"];
                    dtPlanRoute.Rows.Add(dr);
                }
            }
            return dtPlanRoute;
        }

        /// <summary>
        /// 从READDAT得到满足条件的信息
        /// </summary>
        /// <param name="filterDev">巡检器编号</param>
        /// <param name="filterPerson">人员卡号</param>
        /// <returns>满足条件的READDAT表数据</returns>
        private DataTable sql_recordNew(String filterDev, String filterPerson)
        {
            // The bounds come from the whole user range, not from the current day, so with
            // unchanged filters every daily call returns the same rows.
            string timestr1 = this.timebegin0.ToString("yyyy-MM-dd HH:mm:00");
            // The upper bound is moved one day past the range end so reads for plans that run past
            // midnight on the last day are still included; seconds are forced to 00 in both
            // strings.
            string timestr2 = this.timeend0.AddDays(1).ToString("yyyy-MM-dd HH:mm:00");
            //获得READDAT表中的数据
            DataTable dtRecord = sql2.get_table_all("READDAT WHERE DEVID LIKE '" + filterDev + "' AND CARDID_PERSON LIKE '" + filterPerson + "' AND DATETIME(TIME) BETWEEN '" + timestr1 + "' AND '" + timestr2 + "'");
            //添加文本字段
            dtRecord.Columns.Add("DEVNAME");
            dtRecord.Columns.Add("CARDNAME_LOCATION");
            dtRecord.Columns.Add("CARDNAME_PERSON");

            DataTable dtDev = sql.get_table_all("DEVICE");
            DataTable dtCard = sql.get_table_all("CARD");

            // Device, location and person names are resolved by in-memory lookup; an id with no
            // match keeps an empty name instead of failing.
            for (int counti = 0; counti < dtRecord.Rows.Count; counti++)
            {
                String devid = dtRecord.Rows[counti]["DEVID"].ToString();
                String cardid_point = dtRecord.Rows[counti]["CARDID_LOCATION"].ToString();
                String cardid_personnel = dtRecord.Rows[counti]["CARDID_PERSON"].ToString();
                String devname = "";
                String cardname_point = "";
                String cardname_personnel = "";

                //获得巡检器名字
                DataRow[] drs = dtDev.Select("DEV_ID='" + devid + "'");
                if (drs.Length != 0)
                {
                    devname = drs[0]["DEV_NAME"].ToString();
                }
                //获取地点名字
                drs = dtCard.Select("CARDID='" + cardid_point + "'");
                if (drs.Length != 0)
                {
                    cardname_point = drs[0]["NAME"].ToString();
                }
                drs = dtCard.Select("CARDID='" + cardid_personnel + "'");
                if (drs.Length != 0)
                {
                    cardname_personnel = drs[0]["NAME"].ToString();
                }
                dtRecord.Rows[counti]["DEVNAME"] = devname;
                dtRecord.Rows[counti]["CARDNAME_LOCATION"] = cardname_point;
                dtRecord.Rows[counti]["CARDNAME_PERSON"] = cardname_personnel;
            }

            return dtRecord;
        }

        // 获取时间戳
        public long GetTimeStamp()
        {
            // Milliseconds from 1970-01-01 00:00 to the current local time.
            return Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalMilliseconds);
        }

        #endregion

        #region 统计核心（一天一行）

        /// <summary>
        /// 初始化统计结果表结构：
        /// 日期、总数、准时、未到、早到、晚到、完成率、缺勤率
        /// </summary>
        private void InitSummaryTable()
        {
            // A new table is created on every run, so the previous grid source is dropped instead
            // of reused; the count columns are int so they sort numerically and convert directly
            // in the chart sums.
            dtSummary = new DataTable();
            dtSummary.Columns.Add("日期", typeof(string));
            dtSummary.Columns.Add("总数", typeof(int));
            dtSummary.Columns.Add("准时", typeof(int));
            dtSummary.Columns.Add("未到", typeof(int));
            dtSummary.Columns.Add("早到", typeof(int));
            dtSummary.Columns.Add("晚到", typeof(int));
            dtSummary.Columns.Add("完成率", typeof(string));  // 完成率（保留两位小数 + %）
            dtSummary.Columns.Add("缺勤率", typeof(string));  // 缺勤率（未到计划条数/总数×100%）
        }

        /// <summary>
        /// 计算汇总数据：按“日期”分一行
        /// 一天的总数 = PLAN 表中每一天（按周几和跨日规则）命中的点数
        /// </summary>
        private void CalculateSummaryData(DateTime startDate, DateTime endDate)
        {
            // Both ends are counted: 1 Jan to 3 Jan gives 2 + 1 = 3 days, the same number the loop
            // below runs.
            int totalDays = (endDate.Date - startDate.Date).Days + 1;
            DateTime currentDate = startDate.Date;
            int dayIndex = 0;

            // 显示进度条窗体（提示用户当前日期进度）
            ShowProgress frmProgress = new ShowProgress(false);
            frmProgress.set(1, "正在按日计划进行统计...请等待");
            Application.DoEvents();

            try
            {
                dtSummary.Rows.Clear();

                for (; currentDate <= endDate.Date; currentDate = currentDate.AddDays(1))
                {
                    dayIndex++;
                    // Integer percentage of days started: day 2 of 4 gives 2 * 100 / 4 = 50.
                    int progress = dayIndex * 100 / totalDays;
                    string status = string.Format("正在统计：{0:yyyy-MM-dd}  (第{1}天/共{2}天)", currentDate, dayIndex, totalDays);
                    frmProgress.set(progress, status);
                    Application.DoEvents();

                    // 当前日期的时间范围（整天）
                    DateTime dayStart = currentDate;
                    // One calendar day from 00:00:00 to 23:59:59 is passed to sql_planDateRoute,
                    // which gives it one weekday.
                    DateTime dayEnd = currentDate.AddDays(1).AddSeconds(-1);

                    // 本天统计指标
                    int total = 0;       // 总数：PLAN 中该天命中的“日计划点”总数
                    int zhenshi = 0;     // 准时
                    int weida = 0;       // 未到：该天计划点但实际无打卡
                    int zaoda = 0;       // 早到（预留，暂时未计算）
                    int wanda = 0;       // 晚到（预留，暂时未计算）

                    // 应用界面上的筛选条件
                    string filterRoute = "%";
                    // "%" with LIKE matches every id. The selected item's place in the full list
                    // is the position in the id arrays, which were filled in the same order at load.
                    if (chk_route.Checked && cmb_route.SelectedIndex >= 0)
                    {
                        filterRoute = routeId[listCombobox_routeId.FindIndex(s => (object)s == cmb_route.SelectedItem)];
                    }
                    string filterLocation = "%";
                    if (chk_location.Checked && cmb_location.SelectedIndex >= 0)
                    {
                        // Location, device and person filters use the same lookup as routes: the
                        // selected item's place in the snapshot is the index into the matching id
                        // array.
                        filterLocation = locationId[listCombobox_locationId.FindIndex(s => (object)s == cmb_location.SelectedItem)];
                    }
                    string filterDev = "%";
                    if (chk_stick.Checked && cmb_stick.SelectedIndex >= 0)
                    {
                        filterDev = stickId[listCombobox_stickId.FindIndex(s => (object)s == cmb_stick.SelectedItem)];
                    }
                    string filterPerson = "%";
                    if (chk_person.Checked && cmb_person.SelectedIndex >= 0)
                    {
                        filterPerson = personId[listCombobox_personId.FindIndex(s => (object)s == cmb_person.SelectedItem)];
                    }

                    // 按“当前日期”从 PLAN 拿该天应巡点（固定这一天）
                    DataTable dtPlanDay = sql_planDateRoute(dayStart, dayEnd, filterRoute, filterLocation);
                    // 按同样的筛选条件拿巡检记录
                    DataTable dtRecordDay = sql_recordNew(filterDev, filterPerson);

                    // 匹配：有没有按点打卡
                    if (dtPlanDay != null && dtPlanDay.Rows.Count > 0)
                    {
                        // Each plan row is one expected visit, so the total is the row count,
                        // before any matching.
                        total = dtPlanDay.Rows.Count;

                        foreach (DataRow drPlan in dtPlanDay.Rows)
                        {
                            string cardid = drPlan["CARDID"].ToString();
                            string planDateStr = drPlan["PLANDATE"].ToString();
                            string startTimeStr = drPlan["STARTTIME"].ToString();
                            string endTimeStr = drPlan["ENDTIME"].ToString();
                            string nextDayFlag = drPlan["NEXTDAY"].ToString();

                            // The window runs from PLANDATE plus STARTTIME to PLANDATE plus
                            // ENDTIME. A NEXTDAY plan whose end is not after its start crosses
                            // midnight, so a plan dated D from 22:00 to 06:00 ends at 06:00 on D+1.
                            DateTime planStart = Convert.ToDateTime(planDateStr + " " + startTimeStr);
                            DateTime planEnd = Convert.ToDateTime(planDateStr + " " + endTimeStr);
                            // 跨日计划：结束时间取到次日
                            if (nextDayFlag == "True" && planEnd <= planStart)
                            {
                                planEnd = planEnd.AddDays(1);
                            }

                            // Both bounds use the same fixed-width text form, since the Select
                            // below compares TIME with them.
                            string startStr = planStart.ToString("yyyy-MM-dd HH:mm:ss");
                            string endStr = planEnd.ToString("yyyy-MM-dd HH:mm:ss");

                            // 在巡检记录中找：该地点在 startTime~endTime 之间的读卡
                            var drsRecord = dtRecordDay.Select("CARDID_LOCATION='" + cardid + "' AND TIME >= '" + startStr + "' AND TIME <= '" + endStr + "'");
                            if (drsRecord.Length == 0)
                            {
                                // PLAN 内，但 READDAT 无对应读卡记录 -> 未到
                                weida++;
                            }
                            else
                            {
                                // 有读卡记录即算准时（不区分早到/晚到）
                                zhenshi++;
                            }
                        }
                    }

                    // 完成率：（总数-未到）/总数×100%
                    double wanchengRate = total == 0 ? 0.0 : (double)(total - weida) / total * 100.0;
                    // 缺勤率：未到条数/总数×100%
                    double queqinRate = total == 0 ? 0.0 : (double)weida / total * 100.0;

                    DataRow dr = dtSummary.NewRow();
                    dr["日期"] = currentDate.ToString("yyyy-MM-dd");
                    dr["总数"] = total;
                    dr["准时"] = zhenshi;
                    dr["未到"] = weida;
                    dr["早到"] = zaoda;
                    dr["晚到"] = wanda;
                    // F2 rounds to two decimals before the percent sign is appended, so these
                    // columns hold text, not numbers.
                    dr["完成率"] = string.Format("{0:F2}%", wanchengRate);
                    dr["缺勤率"] = string.Format("{0:F2}%", queqinRate);

                    dtSummary.Rows.Add(dr);
                }
            }
            finally
            {
                // The progress form is closed even when a query or date conversion throws, so it
                // never stays open over the main form.
                frmProgress.close();
            }
        }

        #endregion

        // 仅格式化：完成率/缺勤率
        private void FormatRateColumns()
        {
            // Looks the columns up by name, so it only works after DataSource has been set and the
            // columns have been generated.
            dataGridView1.Columns["完成率"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns["缺勤率"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        }

        // 开始统计：清空表格，读取时间范围，生成汇总数据并显示
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // 清空之前生成的表格
            dataGridView1.DataSource = null;
            // With AutoGenerateColumns on, clearing here stops columns from an earlier binding
            // from staying in the grid.
            dataGridView1.Columns.Clear();

            DateTime startDate = dateTimePicker1.Value;
            DateTime endDate = dateTimePicker2.Value;

            // 记录范围，供数据库读数函数限定查询范围
            timebegin0 = startDate;
            timeend0 = endDate;

            // 初始化汇总表
            InitSummaryTable();

            // 按每一天生成一行汇总数据
            CalculateSummaryData(startDate, endDate);

            // 设置数据源
            dataGridView1.DataSource = dtSummary;
            // Formatting and the pie chart both depend on the new binding and on dtSummary being
            // filled, so they run last.
            FormatRateColumns();
            RefreshPieChart();
        }

        #region 导出 Excel / PDF（汇总表）

        // 导出 Excel：直接导出汇总表
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Before any statistics run the grid has no rows and the export does nothing.
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
            {
                return;
            }
            // An empty path means no file was chosen, as the check below shows, and then nothing
            // is written.
            string destFilePath = csGlobal.savefile(saveFileDialog1, "xls", "数据报表");
            if (destFilePath == "")
            {
                return;
            }

            //生成execl的对象
            HSSFWorkbook workbook = new HSSFWorkbook();
            // HSSFWorkbook writes the older binary .xls format, matching the "xls" extension
            // requested above.
            NPOI.SS.UserModel.ISheet sheet = workbook.CreateSheet("Sheet1");
            NPOI.SS.UserModel.IRow row = null;

            //设置列头
            row = sheet.CreateRow(0);
            for (int counti = 0; counti < dataGridView1.Columns.Count; counti++)
            {
                row.CreateCell(counti).SetCellValue(dataGridView1.Columns[counti].HeaderText);
            }
            //设置每行每列的单元格
            for (int counti = 0; counti < dataGridView1.Rows.Count; counti++)
            {
                row = sheet.CreateRow(counti + 1);
                for (int countj = 0; countj < dataGridView1.Columns.Count; countj++)
                {
                    // Every cell is written as text through ToString, so counts appear as text
                    // cells in the sheet.
                    row.CreateCell(countj).SetCellValue(dataGridView1[countj, counti].Value.ToString());
                }
            }

            //写入文件
            FileStream file = new FileStream(destFilePath, FileMode.Create);
            workbook.Write(file);
            file.Close();
            if (MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Process.Start with a file path opens it in whatever application is registered
                // for the extension.
                Process.Start(destFilePath);
            }
        }

        // 导出 PDF：直接导出汇总表
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            if (dataGridView1 == null || dataGridView1.Rows.Count <= 0)
            {
                return;
            }
            string destFilePath = csGlobal.savefile(saveFileDialog2, "pdf", "数据报表");
            if (destFilePath == "")
            {
                return;
            }

            //生成pdf的对象
            iTextSharp.text.Document document = new iTextSharp.text.Document();
            // 字体缺失或中途出错时也关闭文件
            using (FileStream fs = new FileStream(destFilePath, FileMode.Create))
            {
                PdfWriter writer = PdfWriter.GetInstance(document, fs);
                document.Open();

                //设置中文字体
                iTextSharp.text.Font fontchinese = new iTextSharp.text.Font(
                BaseFont.CreateFont("C:\\WINDOWS\\FONTS\\simfang.ttf", BaseFont.IDENTITY_H, false), 12);

                //添加部分
                var paragraph = new iTextSharp.text.Paragraph("数据报表\n\n", fontchinese);
                paragraph.Alignment = Element.ALIGN_CENTER;
                document.Add(paragraph);

                //body
                PdfPTable table = new PdfPTable(dataGridView1.Columns.Count);
                for (int counti = 0; counti < dataGridView1.Columns.Count; counti++)
                {
                    table.AddCell(new iTextSharp.text.Phrase(dataGridView1.Columns[counti].HeaderText, fontchinese));
                }
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    foreach (DataGridViewCell dc in row.Cells)
                    {
                        table.AddCell(new iTextSharp.text.Phrase(dc.Value.ToString(), fontchinese));
                    }
                }
                document.Add(table);

                //关闭文档
                document.Close();
                writer.Close();
            }
            if (MessageBox.Show("保存完成，是否立即打开？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Process.Start(destFilePath);
            }
        }

        #endregion

        #region 图表统计相关函数

        // 打印：直接打印汇总表
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // The print form gets the window title and a DataTable copied from the grid's current
            // contents.
            new frmPrint() { formName = this.Text, dt = csGlobal.GetDgvToTable(dataGridView1) }.ShowDialog();
        }

        // 图表统计
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            // These locals hide the fields of the same names; only the totals summed from
            // dtSummary reach the chart form.
            int zaodao = 0;
            int zhunshi = 0;
            int wandao = 0;
            int weidao = 0;
            // 汇总当前表格所有行
            if (dtSummary != null && dtSummary.Rows.Count > 0)
            {
                foreach (DataRow dr in dtSummary.Rows)
                {
                    zaodao += Convert.ToInt32(dr["早到"]);
                    zhunshi += Convert.ToInt32(dr["准时"]);
                    wandao += Convert.ToInt32(dr["晚到"]);
                    weidao += Convert.ToInt32(dr["未到"]);
                }
            }
            frm数据报表_图表 form = new frm数据报表_图表()
            {
                zaodao = zaodao,
                zhunshi = zhunshi,
                wandao = wandao,
                weidao = weidao,
                shunxucuo = shunxucuo
            };
            form.ShowDialog();
        }

        // 刷新饼图显示（基于汇总表统计数据）
        private void RefreshPieChart()
        {
            try
            {
                // With no summary rows the old slices are removed and the chart is hidden, for
                // example when a run produced no days.
                if (dtSummary == null || dtSummary.Rows.Count == 0)
                {
                    chart1.Series["Series1"].Points.Clear();
                    chart1.Visible = false;
                    return;
                }

                chart1.Visible = true;

                int zaodao = 0;
                int zhunshi = 0;
                int wandao = 0;
                int weidao = 0;
                foreach (DataRow dr in dtSummary.Rows)
                {
                    zaodao += Convert.ToInt32(dr["早到"]);
                    zhunshi += Convert.ToInt32(dr["准时"]);
                    wandao += Convert.ToInt32(dr["晚到"]);
                    weidao += Convert.ToInt32(dr["未到"]);
                }

                // Points are cleared before adding, so each run replaces the slices instead of
                // adding to them.
                chart1.Series["Series1"].Points.Clear();
                System.Windows.Forms.DataVisualization.Charting.Series series =
                    chart1.Series["Series1"];
                series.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
                series.IsValueShownAsLabel = true;
                series.LabelFormat = "P2";
                // Each slice label shows its category, its count and its share of the whole;
                // #PERCENT is computed by the chart from the point values.
                series.Label = "#VALX：#VALY\n#PERCENT";

                // Only categories with a count above zero get a slice, so a day set with no
                // absences shows no 未到 slice at all.
                if (zaodao > 0)
                {
                    series.Points.AddXY("早到", zaodao);
                }
                if (zhunshi > 0)
                {
                    series.Points.AddXY("准时", zhunshi);
                }
                if (wandao > 0)
                {
                    series.Points.AddXY("晚到", wandao);
                }
                if (weidao > 0)
                {
                    series.Points.AddXY("未到", weidao);
                }
            }
            catch
            {
                // 图表显示异常不影响报表正常使用
            }
        }

        #endregion
    }
}
