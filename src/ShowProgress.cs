/*
 * Shows a borderless, always-on-top progress popup that is either an endless marquee or a
 * percentage bar with a caption. The static helpers run a marquee popup on its own background
 * thread. show_circle_dialog starts a thread that builds the form and pumps its messages in run,
 * and close_circle_dialog aborts that thread so that show's finally block closes and disposes the
 * form. The instance methods set and close go through Invoke when they are called from a thread
 * other than the one that owns the form.
 */
using Svg;
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace xungeng
{
    class ShowProgress
    {
        private Form pf;
        private ProgressBar pb;

        /// <summary>
        /// lbl stays null in marquee mode, so the two-argument set then fails on lbl.Text inside
        /// its try and silently changes nothing.
        /// </summary>
        private Label lbl;

        /// <summary>
        /// isCircle true builds a 600x100 endless marquee popup; false builds a 600x60 popup with a
        /// percentage bar and a caption. Either way the form is shown at once on the calling
        /// thread.
        /// </summary>
        public ShowProgress(bool isCircle)           //只显示进度是否是环形进度
        {

            if (isCircle == true)
            {
                pf = new Form();
                pf.ControlBox = false;
                pf.ShowInTaskbar = false;
                pf.TopMost = true;
                pf.FormBorderStyle = FormBorderStyle.None;

                pf.Size = new Size(600, 100);
                pb = new ProgressBar();
                // This property is static, so once a marquee popup has been built the cross-thread
                // check is off for every control in the process, not just this one.
                Control.CheckForIllegalCrossThreadCalls = false;//不进行非法线程检查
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

                pf.Size = new Size(600, 60);


                //创建自定义窗体的进度条对象
                pb = new ProgressBar();
                pb.Step = 1;
                pb.Maximum = 100;      //进度最大值    
                // With Minimum 1 and Maximum 100, a value of 0 or above 100 makes the Value
                // assignment throw, and set() drops that exception, so the bar keeps its previous
                // value (the caption is still set).
                pb.Minimum = 1;        //进度最小值
                pf.Padding = new Padding(5);
                pb.Size = new Size(600, 40);      //进度条大小



                lbl = new Label();                     //创建一个label在进度条下方
                //标签文字居中显示
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.AutoSize = false;
                lbl.Size = new Size(600, 20);
                lbl.ForeColor = Color.Black;
                lbl.Font = new Font("宋体", 12);

                // The caption sits at y=40, just under the 40px bar, filling the 60px form.
                lbl.Location = new Point(0, 40);
                //将进度条对象和标签添加到对话框中
                pf.Controls.Add(lbl);


                pf.Controls.Add(pb); //将进度条加入到窗体控件             
                pf.StartPosition = FormStartPosition.CenterScreen;    //定位在桌面中央
                pf.Show();        //显示窗体


            }
        }
        //设置进度条值的委托对象
        public delegate void Set(int value);
        /// <summary>
        /// Static, so only one popup thread is tracked at a time.
        /// </summary>
        public static Thread thread;
        //进度对话框在线程中运行
        public static void run(object sp)
        {

            Random r = new Random();
            ShowProgress s = sp as ShowProgress;
            // This loop never ends by itself; the thread stops when it is aborted or the program exits.
            while (true)
            {
                // In Marquee style the bar ignores Value, so these random numbers from 0 to 99
                // only keep the loop busy. Since set runs on the owning thread here, it never
                // needs Invoke.
                s.set(r.Next(100));
                // This thread has no message loop of its own, so without DoEvents the popup would
                // never paint or animate.
                Application.DoEvents();//处理弹窗的消息，使其绘制并滚动
                Thread.Sleep(100);

            }

        }
        public static void show_circle_dialog()       //显示圆形进度条
        {
            //以线程的方式显示自定义的进度对话框
            if (thread != null && thread.IsAlive == true)
            {
                // Only one popup runs at a time, so a live one is aborted before a new one starts.
                MessageBox.Show("已经打开了一个进度，现在立即将其退出");
                try
                {
                    // Abort raises ThreadAbortException inside run's loop, which unwinds into
                    // show's finally and closes the form. Any error from Abort is ignored.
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


            // The form is created inside show on the new thread, so that thread owns it and all
            // later updates must be marshalled to it.
            thread = new Thread(new ThreadStart(show));
            thread.IsBackground = true;//程序退出时不等待此线程
            thread.Start();

            // The pause gives the new thread time to create and show the form before the caller
            // goes on.
            Thread.Sleep(200);//0.2秒等彻底加载后再返回

        }
        public static void close_circle_dialog()   //关闭圆形进度条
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
            try
            {
                ShowProgress.run(sp);
            }
            finally
            {
                // The finally block also runs on ThreadAbortException, which is the only way run's
                // endless loop is left.
                sp.close();//线程被中止时关闭并释放弹窗
            }
        }
        public delegate void deg_close();
        //指定给进度条的值
        public void set(int value)
        {

            // Invoke runs the update on the thread that owns the bar and blocks until it finishes.
            if (pb.InvokeRequired)//使线程安全，防止组件调用
            {
                Set s = new Set(set);

                pb.Invoke(s, new object[] { value });//更新UI上的组件值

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

            if (pb.InvokeRequired)//使线程安全，防止组件调用
            {
                // The Action is bound to the set(int, string) overload by its signature, so the
                // marshalled call re-enters this same method on the owning thread.
                Action<int, string> s = new Action<int, string>(set);

                pb.Invoke(s, new object[] { value, pro });//更新UI上的组件值

            }
            else
            {
                try
                {
                    lbl.Text = pro;
                    pb.Value = value;
                }
                catch
                {

                }
            }

        }
        //关闭进度对话框
        public void close()
        {
            // When called from another thread, this blocks until the owning thread has closed and
            // disposed the form.
            if (pf.InvokeRequired)//使线程安全，防止组件调用
            {
                deg_close s = new deg_close(close);
                pf.Invoke(s);

            }
            else
            {
                // The form is disposed after closing, so this instance cannot be shown again.
                pf.Close();       //关闭窗体


                pf.Dispose();


            }
        }
    }
}
