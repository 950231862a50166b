/*
 * Runs the program as a single instance, using a named mutex, and opens the main window only after
 * the login dialog returns OK.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;

namespace xungeng
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // createdNew is false when another running copy already owns a mutex with this assembly name.
            Mutex mutex = new Mutex(false, System.Reflection.Assembly.GetExecutingAssembly().FullName, out createdNew);
            if (!createdNew)
            {
                MessageBox.Show("巡更系统已经运行，不能重复打开！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            frmLogin f = new frmLogin();
            // Any other login result skips the main form and ends the process.
            if(f.ShowDialog()==DialogResult.OK)
                Application.Run(new frmMain());
            // Keeps the mutex alive through Application.Run so it cannot be collected while the
            // program runs.
            GC.KeepAlive(mutex);
        }
    }
}
