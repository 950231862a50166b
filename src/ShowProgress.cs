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

        private Label lbl;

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
                pf = new Form();
                pf.ControlBox = false;
                pf.ShowInTaskbar = false;
                pf.TopMost = true;
                pf.FormBorderStyle = FormBorderStyle.None;

                pf.Size = new Size(600, 60);


                pb = new ProgressBar();
                pb.Step = 1;
                pb.Maximum = 100;      //进度最大值    
                pb.Minimum = 1;        //进度最小值
                pf.Padding = new Padding(5);
                pb.Size = new Size(600, 40);      //进度条大小



                lbl = new Label();                     //创建一个label在进度条下方
                lbl.TextAlign = ContentAlignment.MiddleCenter;
                lbl.AutoSize = false;
                lbl.Size = new Size(600, 20);
                lbl.ForeColor = Color.Black;
                lbl.Font = new Font("宋体", 12);

                lbl.Location = new Point(0, 40);
                pf.Controls.Add(lbl);


                pf.Controls.Add(pb); //将进度条加入到窗体控件             
                pf.StartPosition = FormStartPosition.CenterScreen;    //定位在桌面中央
                pf.Show();        //显示窗体


            }
        }
        public delegate void Set(int value);
        public static Thread thread;
        public static void run(object sp)
        {

            Random r = new Random();
            ShowProgress s = sp as ShowProgress;
            while (true)
            {
                s.set(r.Next(100));
                Thread.Sleep(100);

            }

        }
        public static void show_circle_dialog()       //显示圆形进度条
        {
            if (thread != null && thread.IsAlive == true)
            {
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


            thread = new Thread(new ThreadStart(show));
            thread.Start();

            Thread.Sleep(200);//0.2秒等彻底加载后再返回

        }
        public static void close_circle_dialog()   //关闭圆形进度条
        {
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
        public static void show()
        {
            ShowProgress sp = new ShowProgress(true);
            ShowProgress.run(sp);
        }
        public delegate void deg_set();
        public void set(int value)
        {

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
        public void set(int value, string pro)
        {

            if (pb.InvokeRequired)//使线程安全，防止组件调用
            {
                Action<int, string> s = new Action<int, string>(set);

                pb.Invoke(s, new object[] { value, pro });//更新UI上的组件值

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
        public void close()
        {
            if (pf.InvokeRequired)//使线程安全，防止组件调用
            {
                deg_set s = new deg_set(close);
                pf.Invoke(s);

            }
            else
            {
                pf.Close();       //关闭窗体


                pf.Dispose();


            }
        }
    }
}
