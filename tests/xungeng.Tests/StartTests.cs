/*
 * Checks start-up and sign-in: logging in through the login form with given answers, the session
 * values and ini file a login leaves, the tables both databases get, the local update date stamped
 * on a change, and the waiting popup's thread. Login fills and clicks the form from inside the
 * dialog callback and returns the form's result along with the texts of the other dialogs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace xungeng.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly AppFixture app;
        public StartTests(AppFixture app) { this.app = app; }

        DialogResult Login(string account, string password, out string[] texts)
        {
            DialogResult result = DialogResult.None;
            using (frmLogin f = new frmLogin())
            {
                texts = Ui.Run(() => result = f.ShowDialog(), dlg =>
                {
                    if (dlg != f)
                        return DialogResult.OK;
                    Ui.Find<TextBox>(f, "txt_account").Text = account;
                    Ui.Find<TextBox>(f, "txt_password").Text = password;
                    Ui.Find<Button>(f, "btn_login").PerformClick();
                    // A refused login leaves the form visible, so it is answered Cancel; once the
                    // form is hidden, its own DialogResult is passed on.
                    return f.Visible ? DialogResult.Cancel : f.DialogResult;
                }).ToArray();
            }
            return result;
        }

        [Fact]
        public void SignIn_opens_the_main_window_and_keeps_the_session()
        {
            app.SeedState();
            // Deleting the ini means the group_name line checked below can only have been written
            // by this login.
            File.Delete("xungeng.ini");
            string[] texts;
            Assert.Equal(DialogResult.OK, Login("admin", "123456", out texts));
            Assert.Equal("admin", csGlobal.account);
            Assert.Equal("示例单位", csGlobal_4G.org_name);
            Assert.Equal(0, csGlobal.author);
            Assert.Contains("group_name = 示例单位", File.ReadAllText("xungeng.ini"));
            using (frmMain main = new frmMain())
                Assert.Equal("巡更系统", main.Text);
        }

        [Fact]
        public void Wrong_password_shows_the_failure_and_stays()
        {
            app.SeedState();
            string[] texts;
            Assert.Equal(DialogResult.Cancel, Login("admin", "wrong", out texts));
            Assert.Contains(texts, t => t.StartsWith("登录失败"));
            // A refused login leaves the token empty.
            Assert.Equal("", csGlobal_4G.token);
        }

        [Fact]
        public void Start_up_creates_both_databases_with_their_tables()
        {
            // Showing and cancelling the login form is enough to create both database files and
            // their tables.
            using (frmLogin f = new frmLogin())
                Ui.Run(() => f.ShowDialog(), dlg => DialogResult.Cancel);
            csSQLite sql = new csSQLite();
            foreach (string t in new[] { "USER", "CARD", "DEVICE", "ROUTE", "CLOCK", "CLOCK2", "PLAN", "ROUTECARD", "CARDTYPE" })
                Assert.True(sql.CheckExistsTable(t), t);
            csSQLite_Record rec = new csSQLite_Record();
            Assert.True(rec.CheckExistsTable("READDAT"));
            Assert.True(rec.CheckExistsTable("FALLRECORD"));
            // READDAT lives only in the record database, not the main one.
            Assert.False(sql.CheckExistsTable("READDAT"));
            Assert.True(File.Exists(csSQLiteHelper.filename) && File.Exists(csSQLiteHelper2.filename));
        }

        [Fact]
        public void A_local_change_is_kept_as_the_local_update_date()
        {
            // The ini is preset to 5, so a value above it proves that execute stamped a new date
            // and wrote it back.
            File.WriteAllText("xungeng.ini", "[General]\r\nupdate_date_local = 5\r\n");
            new csSQLite().execute("DELETE FROM ROUTE WHERE ID=-1");
            Assert.True(csGlobal_4G.local_last_update_date > 5);
            Assert.Contains("update_date_local = " + csGlobal_4G.local_last_update_date, File.ReadAllText("xungeng.ini"));
        }

        [Fact]
        public void The_waiting_popup_handles_its_messages_and_does_not_hold_the_program()
        {
            ShowProgress.show_circle_dialog();
            try
            {
                Form popup = null;
                // Waits up to five seconds for an open form that holds a marquee progress bar,
                // which is the popup.
                SpinWait.SpinUntil(() => (popup = Application.OpenForms.Cast<Form>().FirstOrDefault(f => Ui.All(f).OfType<ProgressBar>().Any(p => p.Style == ProgressBarStyle.Marquee))) != null, 5000);
                Assert.NotNull(popup);
                // BeginInvoke completing within five seconds shows that the popup's thread is
                // handling messages.
                Assert.True(popup.BeginInvoke(new Action(() => { })).AsyncWaitHandle.WaitOne(5000), "the popup's thread handles no messages");
                Assert.True(ShowProgress.thread.IsBackground, "the popup's thread keeps the program from exiting");
            }
            finally
            {
                // Closing the popup in finally keeps a failed assertion from leaving it open for
                // later tests.
                ShowProgress.close_circle_dialog();
            }
        }
    }
}
