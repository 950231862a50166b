using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace xungeng.Tests
{
    // The program keeps its state in statics, so every test class joins this one collection and
    // the tests run one after another in the program's folder.
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    public class AppFixture : IDisposable
    {
        public static readonly string Root = FindRoot();
        public const string Font = "/usr/share/fonts/truetype/arphic-gbsn00lp/gbsn00lp.ttf";
        public readonly string Dir = Application.StartupPath;
        public readonly string StatePath;
        public readonly string WandPath;
        public readonly string Url;
        readonly Process server;

        public AppFixture()
        {
            Environment.CurrentDirectory = Dir;
            StatePath = Path.Combine(Dir, "cloud-state.json");
            WandPath = Path.Combine(Dir, "wand.txt");
            File.Delete(WandPath);
            // The PDF exports load C:\WINDOWS\FONTS\simfang.ttf, a Debian GB TrueType font here: under
            // MONO_IOMAP=all that is C:/WINDOWS/FONTS/simfang.ttf below the working folder, and
            // iTextSharp first asks File.Exists, which MONO_IOMAP leaves unmapped, so the name with
            // backslashes is linked too (outside Mono, which would map it).
            Directory.CreateDirectory("C:/WINDOWS/FONTS");
            foreach (string link in new[] { "C:/WINDOWS/FONTS/simfang.ttf", @"C:\WINDOWS\FONTS\simfang.ttf" })
                Process.Start(new ProcessStartInfo("ln", "-sf " + Font + " \"" + link + "\"") { UseShellExecute = false }).WaitForExit();
            SeedState();
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs/cloud/server.py") + "\" --state \"" + StatePath + "\" --port 0")
            { UseShellExecute = false, RedirectStandardOutput = true });
            string line = server.StandardOutput.ReadLine() ?? "";
            Url = "http://127.0.0.1:" + line.Split(' ').Last();
            // Read once, at the first use of csGlobal_4G.
            Environment.SetEnvironmentVariable("XUNGENG_CLOUD_URL", Url);
            Environment.SetEnvironmentVariable("XUNGENG_IOT_URL", Url);
            Environment.SetEnvironmentVariable("XUNGENG_WAND", WandPath);
        }

        // The cloud stand-in reads its state file at every request.
        public void SeedState()
        {
            File.Copy(Path.Combine(Root, "stubs/cloud/sample-state.json"), StatePath, true);
        }

        // Signs in as the sample account the way frmLogin does.
        public void SignIn()
        {
            Assert.True(netApi.UniID_login("admin", "123456"));
            csGlobal.account = "admin";
        }

        static string FindRoot()
        {
            string d = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(d, "xungeng.csproj")))
                d = Path.GetDirectoryName(d);
            return d;
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
        }
    }

    public static class Ui
    {
        /// <summary>
        /// Runs action on this thread. Each modal dialog that opens meanwhile is handed to answer,
        /// which may work in it and returns the result it closes with (default OK); the dialogs'
        /// texts are returned in the order they opened.
        /// </summary>
        public static List<string> Run(Action action, Func<Form, DialogResult> answer = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            Exception error = null;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!f.Modal || !f.Visible || !seen.Add(f))
                            continue;
                        texts.Add(Text(f));
                        // Posted, not run in the tick: a timer does not tick again inside its own
                        // handler, so dialogs that the answer opens would never be seen.
                        // A failed assertion in an answer closes that dialog (and every later one)
                        // and fails the test once the action has returned, instead of hanging it.
                        f.BeginInvoke(new Action(() =>
                        {
                            DialogResult r = DialogResult.Cancel;
                            try
                            {
                                if (error == null)
                                    r = answer == null ? DialogResult.OK : answer(f);
                            }
                            catch (Exception ex)
                            {
                                error = ex;
                            }
                            if (!f.IsDisposed && f.Visible)
                                f.DialogResult = r;
                        }));
                    }
                };
                timer.Start();
                action();
            }
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return texts;
        }

        // A message box's text (Mono keeps it in a field), else the form's title and labels.
        public static string Text(Form f)
        {
            FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fi != null)
                return (string)fi.GetValue(f);
            return f.Text + "\n" + string.Join("\n", All(f).OfType<Label>().Select(l => l.Text));
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x))
                    yield return y;
            }
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Clicks the main window's menu entry of that text.
        public static void Menu(Form main, string text)
        {
            main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        // Answers a file dialog (Mono shows it as a form owned by the FileDialog) as a user would:
        // types path as the file name and clicks Save/Open. False when f is no file dialog.
        public static bool FileDialogAnswer(Form f, string path)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            FileDialog d = f.GetType().GetField("owner", flags)?.GetValue(f) as FileDialog;
            if (d == null)
                return false;
            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(d)).Text = path;
            ((Button)typeof(FileDialog).GetField("openSaveButton", flags).GetValue(d)).PerformClick();
            return true;
        }
    }
}
