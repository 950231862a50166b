namespace xungeng
{
    partial class frm读取数据
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox txt_countNew;
        private System.Windows.Forms.TextBox txt_countAll;
        private System.Windows.Forms.TextBox txt_devId;

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

        private System.Windows.Forms.CheckBox chk_justNewData;
        private System.Windows.Forms.Button btn_del;
        private System.Windows.Forms.Button btn_print;
        private System.Windows.Forms.CheckBox chk_clearAfterRead;
        private System.Windows.Forms.Button btn_toExcel;
        private System.Windows.Forms.Button btn_read;
        private System.Windows.Forms.Button btn_timeSync;
        private System.Windows.Forms.GroupBox groupBox1;

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.BindingSource 读取数据BindingSource;
        private DataSet1 dataSet1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn index;
        private System.Windows.Forms.DataGridViewTextBoxColumn TIME;
        private System.Windows.Forms.DataGridViewTextBoxColumn DEV;
        private System.Windows.Forms.DataGridViewTextBoxColumn cardId;
        private System.Windows.Forms.DataGridViewTextBoxColumn PERSON;
        private System.Windows.Forms.DataGridViewTextBoxColumn CARD;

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

            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DEV = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cardId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PERSON = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CARD = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.button1 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.dataSet1 = new xungeng.DataSet1();
            this.读取数据BindingSource = new System.Windows.Forms.BindingSource(this.components);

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
            this.chk_clearAfterRead.Size = new System.Drawing.Size(162, 20);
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
            this.label3.Size = new System.Drawing.Size(71, 16);
            this.label3.TabIndex = 6;
            this.label3.Text = "新记录：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 377);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "总记录：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 348);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 16);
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
            this.chk_justNewData.Size = new System.Drawing.Size(106, 20);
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
            this.btn_print.Visible = false;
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
            this.groupBox1.Text = "通过usb连接读取记录";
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
            this.Text = "USB读取";
            this.Load += new System.EventHandler(this.frmReadData_Load);

            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.读取数据BindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        private void delete_refresh()
        {
            progressBar1.Value = 0;
            System.Windows.Forms.MessageBox.Show("删除失败！");
        }
        #endregion
    }
}
