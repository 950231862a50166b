using System;
using System.Windows.Forms.DataVisualization.Charting;

namespace xungeng
{
    partial class frm数据报表
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm数据报表));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.cmb_status = new System.Windows.Forms.ComboBox();
            this.chk_status = new System.Windows.Forms.CheckBox();
            this.cmb_person = new System.Windows.Forms.ComboBox();
            this.chk_person = new System.Windows.Forms.CheckBox();
            this.cmb_location = new System.Windows.Forms.ComboBox();
            this.chk_location = new System.Windows.Forms.CheckBox();
            this.cmb_stick = new System.Windows.Forms.ComboBox();
            this.cmb_route = new System.Windows.Forms.ComboBox();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.chk_stick = new System.Windows.Forms.CheckBox();
            this.chk_route = new System.Windows.Forms.CheckBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ROUTENAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLANDATE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PLANTIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CARDNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DEVNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PERSON = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ACTTIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.STATUS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dateTimePicker2);
            this.groupBox1.Controls.Add(this.cmb_status);
            this.groupBox1.Controls.Add(this.chk_status);
            this.groupBox1.Controls.Add(this.cmb_person);
            this.groupBox1.Controls.Add(this.chk_person);
            this.groupBox1.Controls.Add(this.cmb_location);
            this.groupBox1.Controls.Add(this.chk_location);
            this.groupBox1.Controls.Add(this.cmb_stick);
            this.groupBox1.Controls.Add(this.cmb_route);
            this.groupBox1.Controls.Add(this.dateTimePicker1);
            this.groupBox1.Controls.Add(this.chk_stick);
            this.groupBox1.Controls.Add(this.chk_route);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 37);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1237, 94);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "条件筛选";
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(269, 25);
            this.dateTimePicker2.MinDate = new System.DateTime(2020, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Size = new System.Drawing.Size(155, 26);
            this.dateTimePicker2.TabIndex = 14;
            // 
            // cmb_status
            // 
            this.cmb_status.Enabled = false;
            this.cmb_status.FormattingEnabled = true;
            this.cmb_status.Items.AddRange(new object[] {
            "未到",
            "准时",
            "早到",
            "晚到",
            "顺序错"});
            this.cmb_status.Location = new System.Drawing.Point(496, 59);
            this.cmb_status.Name = "cmb_status";
            this.cmb_status.Size = new System.Drawing.Size(121, 24);
            this.cmb_status.TabIndex = 13;
            this.cmb_status.TextUpdate += new System.EventHandler(this.cmb_status_TextUpdate);
            // 
            // chk_status
            // 
            this.chk_status.AutoSize = true;
            this.chk_status.Location = new System.Drawing.Point(435, 61);
            this.chk_status.Name = "chk_status";
            this.chk_status.Size = new System.Drawing.Size(74, 20);
            this.chk_status.TabIndex = 12;
            this.chk_status.Text = "状态：";
            this.chk_status.UseVisualStyleBackColor = true;
            this.chk_status.CheckedChanged += new System.EventHandler(this.chk_status_CheckedChanged);
            // 
            // cmb_person
            // 
            this.cmb_person.Enabled = false;
            this.cmb_person.FormattingEnabled = true;
            this.cmb_person.Location = new System.Drawing.Point(305, 59);
            this.cmb_person.Name = "cmb_person";
            this.cmb_person.Size = new System.Drawing.Size(121, 24);
            this.cmb_person.TabIndex = 11;
            this.cmb_person.TextUpdate += new System.EventHandler(this.cmb_person_TextUpdate);
            // 
            // chk_person
            // 
            this.chk_person.AutoSize = true;
            this.chk_person.Location = new System.Drawing.Point(244, 61);
            this.chk_person.Name = "chk_person";
            this.chk_person.Size = new System.Drawing.Size(74, 20);
            this.chk_person.TabIndex = 10;
            this.chk_person.Text = "人员：";
            this.chk_person.UseVisualStyleBackColor = true;
            this.chk_person.CheckedChanged += new System.EventHandler(this.chk_personnel_CheckedChanged);
            // 
            // cmb_location
            // 
            this.cmb_location.Enabled = false;
            this.cmb_location.FormattingEnabled = true;
            this.cmb_location.Location = new System.Drawing.Point(100, 57);
            this.cmb_location.Name = "cmb_location";
            this.cmb_location.Size = new System.Drawing.Size(121, 24);
            this.cmb_location.TabIndex = 9;
            this.cmb_location.TextUpdate += new System.EventHandler(this.cmb_location_TextUpdate);
            // 
            // chk_location
            // 
            this.chk_location.AutoSize = true;
            this.chk_location.Location = new System.Drawing.Point(6, 59);
            this.chk_location.Name = "chk_location";
            this.chk_location.Size = new System.Drawing.Size(90, 20);
            this.chk_location.TabIndex = 8;
            this.chk_location.Text = "巡更点：";
            this.chk_location.UseVisualStyleBackColor = true;
            this.chk_location.CheckedChanged += new System.EventHandler(this.chk_point_CheckedChanged);
            // 
            // cmb_stick
            // 
            this.cmb_stick.Enabled = false;
            this.cmb_stick.FormattingEnabled = true;
            this.cmb_stick.Location = new System.Drawing.Point(698, 26);
            this.cmb_stick.Name = "cmb_stick";
            this.cmb_stick.Size = new System.Drawing.Size(121, 24);
            this.cmb_stick.TabIndex = 7;
            this.cmb_stick.TextUpdate += new System.EventHandler(this.cmb_stick_TextUpdate);
            // 
            // cmb_route
            // 
            this.cmb_route.Enabled = false;
            this.cmb_route.FormattingEnabled = true;
            this.cmb_route.Location = new System.Drawing.Point(496, 26);
            this.cmb_route.Name = "cmb_route";
            this.cmb_route.Size = new System.Drawing.Size(121, 24);
            this.cmb_route.TabIndex = 6;
            this.cmb_route.TextUpdate += new System.EventHandler(this.cmb_route_TextUpdate);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy-MM-dd HH:mm";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(100, 25);
            this.dateTimePicker1.MinDate = new System.DateTime(2020, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowUpDown = true;
            this.dateTimePicker1.Size = new System.Drawing.Size(155, 26);
            this.dateTimePicker1.TabIndex = 4;
            // 
            // chk_stick
            // 
            this.chk_stick.AutoSize = true;
            this.chk_stick.Location = new System.Drawing.Point(623, 28);
            this.chk_stick.Name = "chk_stick";
            this.chk_stick.Size = new System.Drawing.Size(90, 20);
            this.chk_stick.TabIndex = 3;
            this.chk_stick.Text = "巡检器：";
            this.chk_stick.UseVisualStyleBackColor = true;
            this.chk_stick.CheckedChanged += new System.EventHandler(this.chk_stick_CheckedChanged);
            // 
            // chk_route
            // 
            this.chk_route.AutoSize = true;
            this.chk_route.Location = new System.Drawing.Point(435, 28);
            this.chk_route.Name = "chk_route";
            this.chk_route.Size = new System.Drawing.Size(74, 20);
            this.chk_route.TabIndex = 2;
            this.chk_route.Text = "路线：";
            this.chk_route.UseVisualStyleBackColor = true;
            this.chk_route.CheckedChanged += new System.EventHandler(this.chk_route_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Checked = true;
            this.checkBox1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new System.Drawing.Point(7, 28);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(106, 20);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "日期时间：";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripSeparator2,
            this.toolStripButton2,
            this.toolStripSeparator4,
            this.toolStripButton4,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripSeparator3,
            this.toolStripButton5});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(1237, 37);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(143, 34);
            this.toolStripButton1.Text = "数据查询";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(154, 34);
            this.toolStripButton2.Text = "导出Excel";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(143, 34);
            this.toolStripButton4.Text = "导出PDF";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(95, 34);
            this.toolStripButton3.Text = "打印";
            this.toolStripButton3.Visible = false;
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(129, 34);
            this.toolStripButton5.Text = "图表统计";
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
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
            this.ROUTENAME,
            this.PLANDATE,
            this.PLANTIME,
            this.CARDNAME,
            this.DEVNAME,
            this.PERSON,
            this.ACTTIME,
            this.STATUS});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dataGridView1.Location = new System.Drawing.Point(0, 131);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(819, 429);
            this.dataGridView1.TabIndex = 11;
            // 
            // ROUTENAME
            // 
            this.ROUTENAME.DataPropertyName = "ROUTENAME";
            this.ROUTENAME.HeaderText = "线路";
            this.ROUTENAME.Name = "ROUTENAME";
            this.ROUTENAME.ReadOnly = true;
            // 
            // PLANDATE
            // 
            this.PLANDATE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PLANDATE.DataPropertyName = "PLANDATE";
            this.PLANDATE.HeaderText = "计划日期";
            this.PLANDATE.Name = "PLANDATE";
            this.PLANDATE.ReadOnly = true;
            // 
            // PLANTIME
            // 
            this.PLANTIME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PLANTIME.DataPropertyName = "PLANTIME";
            this.PLANTIME.HeaderText = "计划时间";
            this.PLANTIME.Name = "PLANTIME";
            this.PLANTIME.ReadOnly = true;
            this.PLANTIME.Width = 120;
            // 
            // CARDNAME
            // 
            this.CARDNAME.DataPropertyName = "CARDNAME";
            this.CARDNAME.HeaderText = "巡更点";
            this.CARDNAME.Name = "CARDNAME";
            this.CARDNAME.ReadOnly = true;
            // 
            // DEVNAME
            // 
            this.DEVNAME.DataPropertyName = "DEVNAME";
            this.DEVNAME.HeaderText = "巡检器";
            this.DEVNAME.Name = "DEVNAME";
            this.DEVNAME.ReadOnly = true;
            // 
            // PERSON
            // 
            this.PERSON.DataPropertyName = "PERSON";
            this.PERSON.HeaderText = "人员";
            this.PERSON.Name = "PERSON";
            this.PERSON.ReadOnly = true;
            // 
            // ACTTIME
            // 
            this.ACTTIME.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ACTTIME.DataPropertyName = "ACTTIME";
            this.ACTTIME.HeaderText = "实际时间";
            this.ACTTIME.Name = "ACTTIME";
            this.ACTTIME.ReadOnly = true;
            this.ACTTIME.Width = 170;
            // 
            // STATUS
            // 
            this.STATUS.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.STATUS.DataPropertyName = "STATUS";
            this.STATUS.HeaderText = "状态";
            this.STATUS.Name = "STATUS";
            this.STATUS.ReadOnly = true;
            this.STATUS.Width = 70;
            // 
            // chart1
            // 
            chartArea1.Area3DStyle.Enable3D = true;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(819, 131);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(418, 429);
            this.chart1.TabIndex = 12;
            this.chart1.Text = "chart1";
            title1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            title1.Name = "Title1";
            title1.Text = "图表统计";
            this.chart1.Titles.Add(title1);
            // 
            // frm数据报表
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(1237, 560);
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm数据报表";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "数据报表";
            this.Load += new System.EventHandler(this.frm数据报表_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmb_status;
        private System.Windows.Forms.CheckBox chk_status;
        private System.Windows.Forms.ComboBox cmb_person;
        private System.Windows.Forms.CheckBox chk_person;
        private System.Windows.Forms.ComboBox cmb_location;
        private System.Windows.Forms.CheckBox chk_location;
        private System.Windows.Forms.ComboBox cmb_stick;
        private System.Windows.Forms.ComboBox cmb_route;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.CheckBox chk_stick;
        private System.Windows.Forms.CheckBox chk_route;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripButton5;
        //报表表头
        private System.Windows.Forms.DataGridViewTextBoxColumn ROUTENAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLANDATE;
        private System.Windows.Forms.DataGridViewTextBoxColumn PLANTIME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CARDNAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn DEVNAME;
        private System.Windows.Forms.DataGridViewTextBoxColumn PERSON;
        private System.Windows.Forms.DataGridViewTextBoxColumn ACTTIME;
        private System.Windows.Forms.DataGridViewTextBoxColumn STATUS;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
    }
}
