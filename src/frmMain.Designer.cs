namespace xungeng
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.读取数据ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.巡点设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lbl_account = new System.Windows.Forms.ToolStripStatusLabel();
            this.数据报表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.统计汇总ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("宋体", 12F);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.读取数据ToolStripMenuItem,
            this.巡点设置ToolStripMenuItem,
            this.数据报表ToolStripMenuItem,
            this.统计汇总ToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 28);
            this.menuStrip1.TabIndex = 0;
            // 
            // 读取数据ToolStripMenuItem
            // 
            this.读取数据ToolStripMenuItem.Name = "读取数据ToolStripMenuItem";
            this.读取数据ToolStripMenuItem.Size = new System.Drawing.Size(86, 24);
            this.读取数据ToolStripMenuItem.Text = "读取数据";
            this.读取数据ToolStripMenuItem.Click += new System.EventHandler(this.读取数据ToolStripMenuItem_Click);
            // 
            // 巡点设置ToolStripMenuItem
            // 
            this.巡点设置ToolStripMenuItem.Name = "巡点设置ToolStripMenuItem";
            this.巡点设置ToolStripMenuItem.Size = new System.Drawing.Size(86, 24);
            this.巡点设置ToolStripMenuItem.Text = "巡点设置";
            this.巡点设置ToolStripMenuItem.Click += new System.EventHandler(this.巡点设置ToolStripMenuItem_Click);
            // 
            // 数据报表ToolStripMenuItem
            // 
            this.数据报表ToolStripMenuItem.Name = "数据报表ToolStripMenuItem";
            this.数据报表ToolStripMenuItem.Size = new System.Drawing.Size(86, 24);
            this.数据报表ToolStripMenuItem.Text = "数据报表";
            this.数据报表ToolStripMenuItem.Click += new System.EventHandler(this.数据报表ToolStripMenuItem_Click);
            // 
            // 统计汇总ToolStripMenuItem
            // 
            this.统计汇总ToolStripMenuItem.Name = "统计汇总ToolStripMenuItem";
            this.统计汇总ToolStripMenuItem.Size = new System.Drawing.Size(86, 24);
            this.统计汇总ToolStripMenuItem.Text = "统计汇总";
            this.统计汇总ToolStripMenuItem.Click += new System.EventHandler(this.统计汇总ToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lbl_account});
            this.statusStrip1.Location = new System.Drawing.Point(0, 428);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(800, 22);
            this.statusStrip1.TabIndex = 1;
            // 
            // lbl_account
            // 
            this.lbl_account.Name = "lbl_account";
            this.lbl_account.Size = new System.Drawing.Size(0, 17);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "巡更系统";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 读取数据ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 巡点设置ToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lbl_account;
        private System.Windows.Forms.ToolStripMenuItem 数据报表ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 统计汇总ToolStripMenuItem;
    }
}
