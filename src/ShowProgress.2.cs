using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace xungeng
{
    class ShowProgress
    {
        private Form pf;
        private ProgressBar pb;
        private Label lbl;
        //设置进度条值的委托对象
        public delegate void Set(int value);
        /// <summary>
        /// Static, so only one popup thread is tracked at a time.
        /// </summary>
        public static Thread thread;

        /// <summary>
        /// isCircle true builds a 600x100 endless marquee popup; false builds a 600x60 popup with a
        /// percentage bar and a caption. Either way the form is shown at once on the calling
        /// thread.
        /// </summary>
        public ShowProgress(bool isCircle)
        {
            if (isCircle)
            {
                pf = new Form();
                pf.ControlBox = false;
                pf.ShowInTaskbar = false;
                pf.TopMost = true;
                pf.FormBorderStyle = FormBorderStyle.None;
                pf.Size = new Size(600, 100);

                pb = new ProgressBar();
                Control.CheckForIllegalCrossThreadCalls = false;
                pb.Style = ProgressBarStyle.Marquee;
                pf.Controls.Add(pb);
                pf.Padding = new Padding(5);
                pb.Dock = DockStyle.Fill;

                pf.StartPosition = FormStartPosition.CenterScreen;
                pf.Show();
            }
            else
            {

                //实例化自定义的进度对话框
                pf = new Form();
                pf.ControlBox = false;
                pf.ShowInTaskbar = false;
                pf.TopMost = true;
                pf.FormBorderStyle = FormBorderStyle.None;
                //创建自定义窗体的进度条对象
                pf.Size = new Size(600, 60);
                pb = new ProgressBar();
                
                pb.Step = 1;
                pb.Maximum = 100;//进度条的最大值
                // With Minimum 1 and Maximum 100, a value of 0 or above 100 makes the Value
                // assignment throw, and set() drops that exception, so the bar keeps its previous
                // value.
                pb.Minimum = 1;
                pf.Padding = new Padding(5);
                pb.Size = new Size(600, 40);
                //实例化标签
                lbl = new Label();
                lbl.TextAlign = ContentAlignment.MiddleCenter;//标签文字居中显示 
                lbl.AutoSize = false;
                lbl.Size = new Size(600, 20);
                lbl.ForeColor = Color.Black;
                lbl.Font = new Font("宋体", 12F);
                // The caption sits at y=40, just under the 40px bar, filling the 60px form.
                lbl.Location = new Point(0, 40);
                //将进度条对象和标签添加到对话框中
                pf.Controls.Add(lbl);
                pf.Controls.Add(pb);
                pf.StartPosition = FormStartPosition.CenterScreen;
                pf.Show();
            }
        }

        //进度对话框在线程中运行
        public static void run(object sp)
        {
            Random r = new Random();
            ShowProgress sp1 = sp as ShowProgress;
            // This loop never ends by itself; the thread stops only when it is aborted.
            while (true)
            {
                sp1.set(r.Next(100));
                Thread.Sleep(100);
            }
        }

        //显示圆圈进度
        public static void show_circle_dialog()
        {
            //以线程的方式显示自定义的进度对话框
            if (thread != null && thread.IsAlive)
            {
                // Only one popup runs at a time, so a live one is aborted before a new one starts.
                MessageBox.Show("已经打开了一个进度，现在立即将其退出");
                try
                {
                    thread.Abort();
                }
                catch
                {

                }
                finally
                {
                    thread = null;
                }
            }
            ThreadStart ts = new ThreadStart(show);
            thread = new Thread(ts);
            thread.Start();
            // Gives the new thread a head start to build and show its form before the caller goes
            // on.
            System.Threading.Thread.Sleep(200);
        }

        //关闭进度条
        public static void close_circle_dialog()
        {
            // thread is null when no popup is open, so calling this twice does nothing the second
            // time.
            if (thread != null)
            {
                try
                {
                    thread.Abort();
                }
                catch
                {

                }
                finally
                {
                    thread = null;
                }
            }
        }

        //显示自定义的进度窗体
        public static void show()
        {
            ShowProgress sp = new ShowProgress(true);
            run(sp);

        }

        //指定给进度条的值
        public void set(int value)
        {
            // Invoke runs the update on the thread that owns the bar and blocks until it finishes.
            if (pb.InvokeRequired)
            {
                Set setter = new Set(set);
                pb.Invoke(setter, value);
            }
            else
            {
                try
                {
                    pb.Value = value;
                }
                catch
                {
                }
            }

        }
        //指定给进度条的值和标签文字
        public void set(int value, string pro)
        {
            if (pb.InvokeRequired)
            {
                Action<int, string> setter = new Action<int, string>(set);
                pb.Invoke(setter, value, pro);
            }
            else
            {
                try
                {
                    pb.Value = value;
                    lbl.Text = pro;
                }
                catch
                {
                }
            }
        }

        //关闭进度对话框
        public delegate void deg_set();
        public void close()
        {
            if (pf.InvokeRequired)
            {
                deg_set set = new deg_set(close);
                pf.Invoke(set);
            }
            else
            {
                // The form is disposed after closing, so this instance cannot be shown again.
                pf.Close();
                pf.Dispose();
            }

        }
    }
}
