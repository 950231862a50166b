/*
 * Exercises netApi's cloud calls end to end against the service state kept as JSON at
 * app.StatePath. Each test reseeds that state with app.SeedState, often signs in, and runs the
 * calls inside Ui.Run, which returns the message texts shown meanwhile. It then checks the return
 * codes, those texts, the state re-read through State(), and local effects such as data.db,
 * xungeng.ini and csGlobal_4G. Register and Captcha chain FirstShowCaptcha before UniID_register,
 * so the answer the service stored for the current captcha is read back and sent. All tests share
 * process-wide globals and files, so they run in the "app" collection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace xungeng.Tests
{
    // netApi's calls that no screen makes yet, against the cloud stand-in.
    [Collection("app")]
    public class CloudTests
    {
        readonly AppFixture app;
        public CloudTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Re-reads the file on every call rather than caching, so a call made in between is always
        /// seen.
        /// </summary>
        JObject State() { return JObject.Parse(File.ReadAllText(app.StatePath)); }

        // The person reading the captcha image: the text the stand-in keeps for this client.
        string Captcha() { return (string)State()["captchas"]["aaaaaaaaaaaaaabbbbbccc|register"]; }

        // A new account as the registration screen would make it (the creator's takes the session).
        int Register(string account, bool creator)
        {
            // The captcha must be shown first: Captcha() returns the answer stored for the latest
            // one, and only then can the registration pass it. The return code is 0 on success;
            // the last test shows -2 and -3 for a taken account.
            netApi.FirstShowCaptcha();
            return netApi.UniID_register(account, "pw", Captcha(), account, creator);
        }

        [Fact]
        public void Register_with_a_captcha()
        {
            app.SeedState();
            Image img = null;
            // The codes start at 1 so that if the closure never assigns them, the later check for
            // zeros fails.
            int rc = 1, rc2 = 1;
            bool kept = false, simple = false;
            string token = null;
            var texts = Ui.Run(() =>
            {
                // Both captcha calls return the local file name, which ConvertSvgToImage then
                // renders at 300 by 100.
                Assert.Equal("tmp.svg", netApi.FirstShowCaptcha());
                Assert.Equal("tmp.svg", netApi.RefreshShowCaptcha());
                img = netApi.ConvertSvgToImage("tmp.svg", 300, 100);
                // Registering with creator true makes this account's token the session in
                // csGlobal_4G.token. It is saved here to prove that the non-creator registration
                // below leaves it in place.
                rc = netApi.UniID_register("boss", "pw1", Captcha(), "老板", true);
                token = csGlobal_4G.token;
                // Each registration needs a fresh captcha, just as the Register helper shows one
                // before it registers.
                netApi.FirstShowCaptcha();
                rc2 = netApi.UniID_register("guard", "pw2", Captcha(), "巡检员", false);
                kept = csGlobal_4G.token == token;
                simple = netApi.UniID_login_simple("guard", "pw2");
            });
            Assert.Empty(texts);
            // The captcha drawn at twice its size: white ground, dark text across the middle.
            Assert.Equal(new Size(300, 100), img.Size);
            Bitmap bmp = new Bitmap(img);
            Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(5, 5).ToArgb());
            // Some pixel along row 60 must be darker than half brightness, which shows that text
            // was drawn across the middle.
            Assert.Contains(Enumerable.Range(0, 300), x => bmp.GetPixel(x, 60).GetBrightness() < 0.5f);
            Assert.Equal(new[] { 0, 0 }, new[] { rc, rc2 });
            Assert.True(kept && simple);
            JObject st = State();
            // Accounts are kept under an "m" prefix: "boss" is stored as "mboss", and the saved
            // token maps to it.
            Assert.Equal("mboss", (string)st["tokens"][token]["username"]);
            Assert.Equal("老板", (string)st["accounts"]["mboss"]["nickname"]);
            Assert.Equal("pw2", (string)st["accounts"]["mguard"]["password"]);
        }

        [Fact]
        public void A_creator_makes_the_group_and_binds_its_wands()
        {
            app.SeedState();
            int[] rc = null;
            var texts = Ui.Run(() =>
            {
                // Registering as creator gives boss the session, so the group calls below act as
                // boss.
                Register("boss", true);
                rc = new[] {
                    netApi.remote_xgb_register("新单位", "0000000002"),
                    netApi.remote_xgb_bindDevToGroup("0000000003", "巡更棒3"),
                    netApi.remote_xgb_bindDevToGroup("0000000001", "别家的"),
                    netApi.remote_xgb_unbindDevToGroup("0000000002"),
                    netApi.remote_xgb_unbindDevToGroup("0000000002"),
                };
            });
            // The codes trace as follows. Registering 新单位 with wand 0000000002 returns 0, and
            // binding 0000000003 returns 0. Binding 0000000001 returns -1, since the seeded state
            // has it in another group (service code 8). Unbinding 0000000002 returns 0. Unbinding
            // it again still returns 0, but shows "not bound to this unit". Only the bind calls
            // and the second unbind show texts.
            Assert.Equal(new[] { 0, 0, -1, 0, 0 }, rc);
            Assert.Equal(new[] { "云平台成功绑定新设备\n", "提示\n云平台绑定失败！\n棒号：0000000001\n\n8：该设备已绑定到其他单位", "该设备未绑定到本单位" }, texts);
            JObject g = (JObject)State()["groups"]["新单位"];
            // The creator becomes a member with role s1.
            Assert.Equal("s1", (string)g["members"]["mboss"]);
            // Only 0000000003 is left: 0000000002, added by the group registration, was unbound
            // again.
            Assert.Equal(new[] { "0000000003" }, ((JObject)g["devices"]).Properties().Select(p => p.Name));
            Assert.Equal("巡更棒3", (string)g["devices"]["0000000003"]);
        }

        [Fact]
        public void The_owner_adds_changes_and_removes_an_account()
        {
            app.SeedState();
            int[] rc = null;
            bool before = true, after = false;
            var texts = Ui.Run(() =>
            {
                Register("guard", false);
                // Guard is registered without taking the session, then SignIn makes the seeded
                // owner of 示例单位 the caller.
                app.SignIn();
                // Bare account names are passed; the failure text names "mnobody", so the call
                // adds the prefix itself.
                rc = new[] {
                    netApi.remote_xgb_bindUserToGroup("guard", "巡检员", "s3"),
                    netApi.remote_xgb_updateUser("guard", "巡检员甲", "pw2"),
                    netApi.remote_xgb_bindUserToGroup("nobody", "", "s3"),
                };
                // The role is read while the run is still going, before the unbinding removes the
                // member.
                before = (string)State()["groups"]["示例单位"]["members"]["mguard"] == "s3";
                rc = rc.Concat(new[] { netApi.remote_xgb_unbindUserToGroup("guard"), netApi.remote_xgb_unbindUserToGroup("guard") }).ToArray();
                // Unbinding removes only the membership. The account still signs in with the
                // password set by updateUser.
                after = netApi.UniID_login_simple("guard", "pw2");
            });
            // Binding and updating return 0 silently. Binding an unregistered account returns -1
            // (service code 9). The first unbind returns 0 with a success text, and the second
            // returns -4 with "not in this unit".
            Assert.Equal(new[] { 0, 0, -1, 0, -4 }, rc);
            Assert.True(before && after);
            Assert.Equal(new[] { "提示\n失败！\n用户名：mnobody\n\n9：账号不存在，请先注册", "云平台解绑用户成功\n", "该账号不属于本单位" }, texts);
            JObject st = State();
            Assert.Null(st["groups"]["示例单位"]["members"]["mguard"]);
            Assert.Equal("巡检员甲", (string)st["accounts"]["mguard"]["nickname"]);
        }

        [Fact]
        public void The_configuration_goes_up_and_comes_back_with_the_groups_wands()
        {
            app.SeedState();
            app.SignIn();
            // The ini is cut to a bare section, so any update_date line must come from the
            // download. The bak folder is removed, so exactly one backup can appear.
            File.WriteAllText("xungeng.ini", "[General]\r\n");
            if (Directory.Exists("bak"))
                Directory.Delete("bak", true);
            csSQLite sql = new csSQLite();
            sql.Init();
            // Locally, DEVICE holds only 0000000001, and one route exists before the upload.
            sql.execute("DELETE FROM DEVICE");
            sql.execute("INSERT INTO DEVICE (DEV_ID, DEV_NAME) VALUES ('0000000001','巡更棒1')");
            sql.execute("INSERT INTO ROUTE (NAME) VALUES ('上传的线路')");
            long date = 0;
            var texts = Ui.Run(() =>
            {
                netApi.remote_xgb_db_update();
                // The upload stamps the group with last_update_date. It is read now so it can be
                // compared with what the download writes locally.
                date = (long)State()["groups"]["示例单位"]["last_update_date"];
                // A route added after the upload and a wand bound in the cloud set up the
                // download. The local DB is replaced by the uploaded copy, with the group's wands
                // merged in.
                sql.execute("INSERT INTO ROUTE (NAME) VALUES ('后改的线路')");
                netApi.remote_xgb_bindDevToGroup("0000000005", "巡更棒5");
                netApi.remote_xgb_db_download();
            });
            Assert.Equal(new[] { "云平台成功绑定新设备\n", "已获取云端最新配置\n" }, texts);
            // The cloud-bound wand comes back under the name 未知设备, not the name given when
            // binding. The uploaded wand keeps its own name.
            Assert.Equal(new[] { "0000000001 巡更棒1", "0000000005 未知设备" },
                sql.get_table("SELECT * FROM DEVICE ORDER BY DEV_ID").Rows.Cast<System.Data.DataRow>().Select(r => r[0] + " " + r[1]));
            Assert.Equal("上传的线路", sql.search("ROUTE", "NAME", "NAME", "上传的线路"));
            Assert.Equal("", sql.search("ROUTE", "NAME", "NAME", "后改的线路"));
            // Before it is replaced, data.db is copied into bak under a timestamped name, and that
            // copy still holds the later route.
            string bak = Directory.GetFiles("bak").Single();
            Assert.Matches(@"bak_\d{8}_\d{6}_data\.db$", bak);
            Assert.Contains("后改的线路", System.Text.Encoding.UTF8.GetString(File.ReadAllBytes(bak)));
            // The download sets csGlobal_4G.last_update_date and writes update_date into the ini,
            // both to the cloud's value.
            Assert.True(date > 0 && csGlobal_4G.last_update_date == date);
            Assert.Contains("update_date = " + date, File.ReadAllText("xungeng.ini"));
            // The uploaded route is removed because data.db is shared with the tests that follow.
            sql.execute("DELETE FROM ROUTE WHERE NAME='上传的线路'");
        }

        [Fact]
        public void An_empty_cloud_configuration_leaves_data_db_alone()
        {
            app.SeedState();
            app.SignIn();
            // Init makes sure data.db exists before its bytes are taken for the comparison.
            new csSQLite().Init();
            byte[] db = File.ReadAllBytes("data.db");
            Assert.Equal(new[] { "云端配置为空，请先上传本地配置 \n" }, Ui.Run(netApi.remote_xgb_db_download));
            Assert.Equal(db, File.ReadAllBytes("data.db"));
        }

        [Fact]
        public void A_refused_upload_changes_neither_the_session_nor_the_ini()
        {
            app.SeedState();
            app.SignIn();
            // Reseeding drops the session SignIn created, while csGlobal_4G keeps its token, so
            // the service refuses the upload.
            app.SeedState(); // the service no longer knows the session
            new csSQLite().Init();
            string ini = "[General]\r\ngroup_name = 示例单位\r\nupdate_date = 5\r\n";
            File.WriteAllText("xungeng.ini", ini);
            Assert.Equal(new[] { "上传失败：\n登录已失效，请重新登录" }, Ui.Run(netApi.remote_xgb_db_update));
            Assert.Equal(ini, File.ReadAllText("xungeng.ini"));
            Assert.Equal("示例单位", csGlobal_4G.org_name);
        }

        [Fact]
        public void The_wands_record_file_is_downloaded_to_rec_dat()
        {
            app.SeedState();
            // Arbitrary bytes are zipped as the entry rec.dat and stored base64 in the group's
            // bins under the wand's id.
            byte[] rec = { 0x55, 0xAA, 0x00, 0x01, 0x02, 0xFF };
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true, so ms stays readable after disposing the archive writes its
            // directory.
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (Stream e = zip.CreateEntry("rec.dat").Open())
                e.Write(rec, 0, rec.Length);
            JObject st = State();
            st["groups"]["示例单位"]["bins"]["0000000001"] = Convert.ToBase64String(ms.ToArray());
            File.WriteAllText(app.StatePath, st.ToString());
            app.SignIn();
            // A different rec.dat already exists, so the check proves that the download overwrites
            // it.
            File.WriteAllText("rec.dat", "an older record file");
            // Called as a button would: from a form's handler on a UI thread with its message
            // loop running. That thread is abandoned if the call never returns.
            int rc = 1;
            List<string> texts = null;
            // A background thread, so a call that hangs cannot keep the test process alive.
            Thread ui = new Thread(() => texts = Ui.Run(() =>
            {
                using (Form f = new Form())
                {
                    f.Shown += (s, e) => { rc = netApi.remote_xgb_bin_download("0000000001"); f.Close(); };
                    Application.Run(f);
                }
            })) { IsBackground = true };
            // WinForms needs a single-threaded apartment for the form and its message loop.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(TimeSpan.FromSeconds(30)), "remote_xgb_bin_download did not return on the UI thread");
            Assert.Empty(texts);
            Assert.Equal(0, rc);
            Assert.Equal(rec, File.ReadAllBytes("rec.dat"));
        }

        [Fact]
        public void A_token_near_its_end_is_refused_before_any_request()
        {
            app.SeedState();
            app.SignIn();
            // A token that runs out in 9 minutes counts as near its end. Every call must refuse it
            // without sending, which the byte-identical state file then shows.
            csGlobal_4G.tokenExpired = DateTimeOffset.Now.AddMinutes(9).ToUnixTimeMilliseconds();
            string state = File.ReadAllText(app.StatePath);
            int[] rc = null;
            var texts = Ui.Run(() => rc = new[] {
                netApi.remote_xgb_bindDevToGroup("0000000009", "巡更棒9"),
                netApi.remote_xgb_unbindDevToGroup("0000000001"),
                netApi.remote_xgb_bindUserToGroup("madmin", "", "s2"),
                netApi.remote_xgb_unbindUserToGroup("admin"),
                netApi.remote_xgb_updateUser("admin", "新名", "pw"),
                netApi.remote_xgb_bin_download("0000000001"),
            });
            // The two configuration calls return nothing, so they run on their own. Their texts
            // are appended, giving eight warnings: six from the calls above and two from these.
            Ui.Run(netApi.remote_xgb_db_update).ForEach(texts.Add);
            Ui.Run(netApi.remote_xgb_db_download).ForEach(texts.Add);
            Assert.All(rc, r => Assert.Equal(-1, r));
            Assert.Equal(Enumerable.Repeat("警告：时间到期，请该用户重新登录\n账号：admin", 8), texts);
            Assert.Equal(state, File.ReadAllText(app.StatePath));
        }

        [Fact]
        public void Registration_tells_a_wrong_captcha_and_a_taken_account()
        {
            app.SeedState();
            // The seeded session token, which none of the registrations below may replace.
            string token = csGlobal_4G.token;
            int[] rc = null;
            var texts = Ui.Run(() =>
            {
                netApi.FirstShowCaptcha();
                rc = new[] {
                    netApi.UniID_register("guard", "pw", "WRONG", "", false),
                    Register("admin", false),
                    Register("admin", true),
                };
            });
            // A wrong captcha returns -1 with the service's text. A taken account returns -2 with
            // a notice when not the creator, and -3 with no dialog when the creator.
            Assert.Equal(new[] { -1, -2, -3 }, rc);
            Assert.Equal(new[] { "新账号注册失败：\n验证码错误", "账号已存在,无需再注册\n" }, texts);
            // The registration with a wrong captcha created no account.
            Assert.Null(State()["accounts"]["mguard"]);
            Assert.Equal(token, csGlobal_4G.token);
        }
    }
}
