/*
 * Wraps the cloud user-center and uni-id HTTP endpoints for a Windows Forms client. Each remote
 * call builds a Root_login envelope from fixed client info, the session token in csGlobal_4G and
 * an action or endpoint path, then posts it as JSON through PostResponse. The reply is read into
 * Root_res_API_org_onfig (err/code/msg) or Root_reslogin (errCode/errMsg). Login and register
 * store csGlobal_4G.token and tokenExpired and set csGlobal.author; CheckToken_Runtime_NeedLogin
 * later reads that expiry to block the bind, unbind, user-update and sync calls. Configuration
 * sync moves data.db as a Base64 zip: update zips, encodes and uploads it; download decodes,
 * unzips, backs up, reconciles the DEVICE table and records dates in xungeng.ini.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.Web;
using Svg;
using System.Drawing;
using SharpConfig;
using System.Drawing.Imaging;
using System.IO.Compression;

namespace xungeng
{
    /// <summary>
    /// Holds only static helpers and keeps no state of its own; every value shared between calls
    /// lives in csGlobal_4G and csGlobal.
    /// </summary>
    internal class netApi
    {
        /// <summary>
        /// Converts tokenExpired, read as Unix milliseconds, to local time and subtracts the
        /// current time. It returns true when fewer than 10 minutes remain, including a token that
        /// has already expired. After a failed login tokenExpired is 0, which maps to 1970, so the
        /// result is then always true.
        /// </summary>
        public static bool CheckToken_Runtime_NeedLogin()
        {
            DateTime expiryTime = DateTimeOffset.FromUnixTimeMilliseconds(csGlobal_4G.tokenExpired).LocalDateTime;
            // Formatting the current time to seconds and parsing it back drops the sub-second part
            // before the subtraction.
            DateTime nowTime = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            TimeSpan timeSpan = expiryTime - nowTime;
            // For example, 15 minutes left gives 15.0 >= 10.0 and false (the token is usable); 9.5
            // minutes left gives true.
            if (timeSpan.TotalMinutes >= 10.0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends action xgb_bindDevToGroup with devid and devname. It returns 0 after showing a
        /// success box, and -1 when the token is near expiry or the server reports any err other
        /// than "0".
        /// </summary>
        public static int remote_xgb_bindDevToGroup(string devid,string devname)
        {
            // No request is sent when the token is within 10 minutes of expiry; the user is only
            // told to log in again.
            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                System.Windows.Forms.MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            // The envelope is the same in every call here: uniIdToken carries the session token,
            // action picks the server operation and @params carries only the fields that operation
            // reads.
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_bindDevToGroup",
                @params = new @params
                {
                    devid = devid,
                    devname = devname
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            // Only "0" counts as success. A non-success HTTP reply from PostResponse puts the
            // status name in err, so a 404 fails here and shows "404：NotFound" as tip2.
            if (root.err != "0")
            {
                string tip1 = "云平台绑定失败！\n" + "棒号：" + devid + "\n";
                string tip2 = root.code+"："+root.msg;
                CustomMessageBox.Show(tip1, tip2, 14f, Color.Red);
                return -1;
            }

            MessageBox.Show("云平台成功绑定新设备\n");
            return 0;
        }

        /// <summary>
        /// Sends action xgb_unbindDevToGroup for one devid. It returns 0 on success without a
        /// message, -1 on expiry or error, and also 0 for err "5".
        /// </summary>
        public static int remote_xgb_unbindDevToGroup(string devid)
        {
            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                System.Windows.Forms.MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_unbindDevToGroup",
                @params = new @params
                {
                    devid = devid
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            // err "5" is handled before the general failure branch: its server message is shown as
            // a plain box and the call still returns 0, as on success.
            if (root.err == "5")
            {
                System.Windows.Forms.MessageBox.Show(root.msg);
                return 0;
            }
            if (root.err != "0")
            {
                string tip1 = "云平台解绑失败！\n" + "棒号：" + devid + "\n";
                string tip2 = root.code + "：" + root.msg;
                CustomMessageBox.Show(tip1, tip2, 14f, Color.Red);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sends action xgb_updateUser with the prefixed username, nickname and password. It
        /// returns 0 silently on success and -1 on expiry or error.
        /// </summary>
        public static int remote_xgb_updateUser(string username, string nickname,string password)
        {
            // The "m" prefix is added here exactly as in login and register, so for input "1001"
            // the server sees "m1001". Failure tips show the prefixed name.
            username = "m" + username;

            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                System.Windows.Forms.MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_updateUser",
                @params = new @params
                {
                    username = username,
                    nickname = nickname,
                    password = password,
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                string tip1 = "失败！\n" + "用户名：" + username + "\n";
                string tip2 = root.code + "：" + root.msg;
                CustomMessageBox.Show(tip1, tip2, 14f, Color.Red);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sends action xgb_unbindUserToGroup for the prefixed username. It returns 0 with a
        /// success box, -4 for err "4", and -1 for expiry or any other error.
        /// </summary>
        public static int remote_xgb_unbindUserToGroup(string username)
        {
            username = "m" + username;
            
            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                System.Windows.Forms.MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_unbindUserToGroup",
                @params = new @params
                {
                    username = username
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            // err "4" gets its own code, -4, and only the server message, so a caller can tell it
            // apart from the general -1 failure.
            if (root.err == "4")
            {
                System.Windows.Forms.MessageBox.Show(root.msg);
                return -4;
            }
            if (root.err != "0")
            {
                string tip1 = "失败！\n" + "用户名：" + username + "\n";
                string tip2 = root.code + "：" + root.msg;
                CustomMessageBox.Show(tip1, tip2, 14f, Color.Red);
                return -1;
            }

            MessageBox.Show("云平台解绑用户成功\n");
            return 0;
        }

        /// <summary>
        /// Sends action xgb_bindUserToGroup with the prefixed username, nickname and role as given.
        /// It returns 0 silently on success and -1 on expiry or error.
        /// </summary>
        public static int remote_xgb_bindUserToGroup(string username, string nickname,string role)
        {
            username = "m" + username;
            
            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                System.Windows.Forms.MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_bindUserToGroup",
                @params = new @params
                {
                    username = username,
                    nickname = nickname,
                    role = role
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                string tip1 = "失败！\n" + "用户名：" + username + "\n";
                string tip2 = root.code + "：" + root.msg;
                CustomMessageBox.Show(tip1, tip2, 14f, Color.Red);
                return -1;
            }

            return 0;
        }
        
        /// <summary>
        /// Sends action xgb_register with a group name and devid. Unlike the bind calls it has no
        /// expiry check. It shows the raw server message on failure and returns -1; success returns
        /// 0.
        /// </summary>
        public static int remote_xgb_register(string groupname,string devid)
        {
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_register",
                @params = new @params
                {
                    groupname = groupname,
                    devid= devid
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                MessageBox.Show(root.msg);
                return -1;
            }
            
            return 0;
        }

        /// <summary>
        /// Sends action xgb_getGroupConifgAll with csGlobal.account as it is; no prefix is added
        /// here. It returns root.data on success. On failure it shows the message and returns a
        /// placeholder whose config_all is empty and last_update_date is 0, which callers check
        /// for.
        /// </summary>
        public static API_org_onfig remote_xgb_getGroupConifgAll()
        {
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_getGroupConifgAll",
                @params = new @params
                {
                    username = csGlobal.account
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                MessageBox.Show("获取失败：\n" + root.msg);
                return new API_org_onfig { config_all = string.Empty, group_name = string.Empty, last_update_date = 0 };
            }

            return root.data;
        }

        /// <summary>
        /// Uploads db_string, the Base64 zip built by remote_xgb_db_update, under action
        /// xgb_updateGroupConifgAll. The returned data supplies the group name and update date that
        /// the caller writes to xungeng.ini. Failure returns the same empty placeholder as the
        /// download call.
        /// </summary>
        public static API_org_onfig remote_xgb_updateGroupConifgAll(string db_string)
        {
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_updateGroupConifgAll",
                @params = new @params
                {
                    config_all = db_string
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                MessageBox.Show("上传失败：\n" + root.msg);
                return new API_org_onfig { config_all = string.Empty, group_name = string.Empty, last_update_date = 0 };
            }

            return root.data;
        }

        /// <summary>
        /// Posts to the uni-id registerUser endpoint with an empty token. It returns 0 on success,
        /// -3 for an existing account when is_creater is set (without a message), -4 for other
        /// creator failures, -2 for an existing account otherwise, and -1 for other failures.
        /// </summary>
        public static int UniID_register(string username, string password, string captcha, string nickname, bool is_creater)
        {
            username = "m" + username;

            string url = csGlobal_4G.cloud_url + "/uni-id-co/registerUser";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = "",
                @params = new @params
                {
                    username = username,
                    password = password,
                    captcha = captcha,
                    nickname = nickname
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_reslogin root = JsonConvert.DeserializeObject<Root_reslogin>(responseBody);
            responseBody = responseBody_Formated;
            if (root.errCode != "0")
            {
                // The creator branch is tested first, so in that mode an existing account never
                // reaches the "already exists" box below.
                if (is_creater == true)
                {
                    if (root.errCode == "uni-id-account-exists")
                    {
                        return -3; // 账号已注册过
                    }
                    MessageBox.Show("主账号申请失败：\n" + root.errMsg);
                    return -4;
                }

                if (root.errCode == "uni-id-account-exists")
                {
                    MessageBox.Show("账号已存在,无需再注册\n");
                    return -2;
                }

                MessageBox.Show("新账号注册失败：\n" + root.errMsg);
                return -1;
            }

            // Only the creator flow adopts the token from the reply and sets author to 0; a plain
            // registration leaves the current session untouched.
            if (is_creater == true)
            {
                csGlobal_4G.token = root.newToken.token;
                csGlobal_4G.tokenExpired = root.newToken.tokenExpired;
                csGlobal.author = 0;
            }

            return 0;
        }

        /// <summary>
        /// Requests a new captcha and turns its data URI into an SVG file named tmp.svg in the
        /// working directory. It returns that name, or "" after showing the server error.
        /// </summary>
        public static string FirstShowCaptcha()
        {
            string captchaSvg = string.Empty;
            Root_reslogin proot = netApi.UniID_createCaptcha();
            if (proot.errCode != "0")
            {
                MessageBox.Show(proot.errMsg);
                return "";
            }
            captchaSvg = proot.captchaBase64;

            // 检查并保存 SVG 图像
            if (!string.IsNullOrEmpty(captchaSvg))
            {
                // Strips the data URI prefix, then swaps the percentage width and height for 150
                // and 50 so the saved SVG has an absolute size. These replacements run before URL
                // decoding, so they match the text as it arrives.
                captchaSvg = captchaSvg.Replace("data:image/svg+xml;utf8,", "");
                captchaSvg = captchaSvg.Replace("'100%'", "'150'");
                captchaSvg = captchaSvg.Replace("'50%'", "'50'");

                //替换转义符
                captchaSvg = System.Web.HttpUtility.UrlDecode(captchaSvg, Encoding.UTF8);

                //转换成二进制
                byte[] arr = Encoding.UTF8.GetBytes(captchaSvg);

                // FileMode.Create truncates any earlier tmp.svg, so each captcha replaces the
                // previous one.
                using (var stream = new System.IO.FileStream("tmp.svg", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    stream.Write(arr, 0, arr.Length);
                }
            }

            // The name is returned even when captchaBase64 was empty and nothing was written in
            // this call.
            return "tmp.svg";
        }

        /// <summary>
        /// Same processing as FirstShowCaptcha, but it asks refreshCaptcha for a new image and
        /// overwrites the same tmp.svg.
        /// </summary>
        public static string RefreshShowCaptcha()
        {
            string captchaSvg = string.Empty;
            Root_reslogin proot = netApi.UniID_refreshCaptcha();
            if (proot.errCode != "0")
            {
                MessageBox.Show(proot.errMsg);
                return "";
            }
            captchaSvg = proot.captchaBase64;

            // 检查并保存 SVG 图像
            if (!string.IsNullOrEmpty(captchaSvg))
            {
                captchaSvg = captchaSvg.Replace("data:image/svg+xml;utf8,", "");
                captchaSvg = captchaSvg.Replace("'100%'", "'150'");
                captchaSvg = captchaSvg.Replace("'50%'", "'50'");

                //替换转义符
                captchaSvg = System.Web.HttpUtility.UrlDecode(captchaSvg, Encoding.UTF8);

                //转换成二进制
                byte[] arr = Encoding.UTF8.GetBytes(captchaSvg);

                using (var stream = new System.IO.FileStream("tmp.svg", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    stream.Write(arr, 0, arr.Length);
                }
            }

            return "tmp.svg";
        }

        /// <summary>
        /// Posts to createCaptcha with scene "register" and an empty token, and returns the parsed
        /// reply unchecked. FirstShowCaptcha tests errCode itself.
        /// </summary>
        public static Root_reslogin UniID_createCaptcha()
        {
            string url = csGlobal_4G.cloud_url + "/uni-id-co/createCaptcha";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = "",
                @params = new @params
                {
                    scene = "register"
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_reslogin root = JsonConvert.DeserializeObject<Root_reslogin>(responseBody);

            return root;
        }

        /// <summary>
        /// Same request as UniID_createCaptcha, sent to the refreshCaptcha endpoint.
        /// </summary>
        public static Root_reslogin UniID_refreshCaptcha()
        {
            string url = csGlobal_4G.cloud_url + "/uni-id-co/refreshCaptcha";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = "",
                @params = new @params
                {
                    scene = "register"
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_reslogin root = JsonConvert.DeserializeObject<Root_reslogin>(responseBody);

            return root;
        }

        /// <summary>
        /// Logs in with the prefixed user name. On success it stores the token, its expiry,
        /// org_name, the first entry of org_role and org_date, then maps the role to
        /// csGlobal.author.
        /// </summary>
        public static bool UniID_login(string user,string passwd)
        {
            user = "m" + user;
            
            string url = csGlobal_4G.cloud_url + "/uni-id-co/login";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = "",
                @params = new @params
                {
                    username = user,
                    password = passwd
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_reslogin root = JsonConvert.DeserializeObject<Root_reslogin>(responseBody);
            responseBody = responseBody_Formated;
            // A failed login clears the token and sets tokenExpired to 0 and author to 3. From
            // then on CheckToken_Runtime_NeedLogin reports true.
            if (root.errCode != "0")
            {
                MessageBox.Show("登录失败：\n" + root.errMsg);
                csGlobal_4G.token = "";
                csGlobal_4G.tokenExpired = 0;
                csGlobal.author = 3; // 1=普通管理员，2=设备采集员，3=游客
                return false;
            }
            csGlobal_4G.token = root.newToken.token;
            csGlobal_4G.tokenExpired = root.newToken.tokenExpired;
            // Only org_role[0] is used, so an account with several roles is treated by its first
            // one.
            csGlobal_4G.org_name = root.xgb.org_name;
            
            // 解析角色
            // s0：控制台账号（超级管理员、代理商管理账号）
            // s1：机构主管理账号（amdin超级管理员）
            // s2：机构普通管理成员（一级维保）
            // s3: 机构设备采集员账号（二级维保）
            csGlobal_4G.org_role = root.xgb.org_role[0];
            
            csGlobal_4G.last_update_date = root.xgb.org_date;
            
            // 赋予角色
            if (csGlobal_4G.org_role == "s0")
            {
                // The mapping is s0 to -1, s1 to 0, s2 to 1 and s3 to 2.
                csGlobal.author = -1; // 1=普通管理员，2=设备采集员,>2=游客
            }
            else if (csGlobal_4G.org_role == "s1")
            {
                csGlobal.author = 0; // 1=普通管理员，2=设备采集员
            }
            else if (csGlobal_4G.org_role == "s2")
            {
                csGlobal.author = 1; // 1=普通管理员，2=设备采集员
            }
            else if (csGlobal_4G.org_role == "s3")
            {
                csGlobal.author = 2; // 1=普通管理员，2=设备采集员,>2=游客
            }
            else
            {
                // Any other role string gets 0, the same value as s1.
                csGlobal.author = 0;
            }

            return true;
        }

        /// <summary>
        /// Sends the same login request as UniID_login but reads only the token from the reply.
        /// Every successful login here sets author to 0, whatever role the server holds; org_name
        /// and org_role are not touched.
        /// </summary>
        public static bool UniID_login_simple(string user, string passwd)
        {
            user = "m" + user;
            
            string url = csGlobal_4G.cloud_url + "/uni-id-co/login";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = "",
                @params = new @params
                {
                    username = user,
                    password = passwd
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_reslogin root = JsonConvert.DeserializeObject<Root_reslogin>(responseBody);
            responseBody = responseBody_Formated;
            if (root.errCode != "0")
            {
                MessageBox.Show("登录失败：\n" + root.errMsg);
                csGlobal_4G.token = "";
                csGlobal_4G.tokenExpired = 0;
                csGlobal.author = 3; // 1=普通管理员，2=设备采集员，3=游客
                return false;
            }
            csGlobal_4G.token = root.newToken.token;
            csGlobal_4G.tokenExpired = root.newToken.tokenExpired;
            csGlobal.author = 0;

            return true;
        }

        /// <summary>
        /// Blocks on .Result, so a caller on the UI thread freezes until the reply arrives. Network
        /// failures surface as an AggregateException. No caller in this class catches these. A
        /// non-success status returns an error reply in both reply shapes (err/code/msg and
        /// errCode/errMsg) carrying the status, so every caller shows its failure and returns it;
        /// statusCode holds the enum name, for example "NotFound".
        /// </summary>
        public static string PostResponse(string url, string postData, out string statusCode)
        {
            string strResponse = string.Empty;

            HttpContent httpContent = new StringContent(postData);
            // The content type is set explicitly to application/json with a utf-8 charset,
            // replacing the default type of StringContent.
            httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            httpContent.Headers.ContentType.CharSet = "utf-8";
            // A new HttpClient is created and disposed on every call, so no connection or header
            // state carries over between requests.
            using (var httpClient = new HttpClient())
            {
                var response = httpClient.PostAsync(url, httpContent).Result;
                statusCode = response.StatusCode.ToString();
                if (response.IsSuccessStatusCode)
                {
                    strResponse = response.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    strResponse = JsonConvert.SerializeObject(new { err = statusCode, code = (int)response.StatusCode, msg = statusCode, errCode = statusCode, errMsg = (int)response.StatusCode + " " + statusCode });
                }
            }

            return strResponse;
        }

        /// <summary>
        /// Loads svgFile with the Svg library, copies its viewBox from the text into
        /// SvgDocument.ViewBox, renders at width by height and returns a PNG-backed Bitmap. It
        /// returns null when the file does not exist.
        /// </summary>
        public static Image ConvertSvgToImage(string svgFile, int width, int height)
        {
            System.Drawing.Image image = null;
            if (File.Exists(svgFile))
            {
                SvgDocument svgDocument = SvgDocument.Open(svgFile);
                string svgcontent = svgDocument.ToString();

                string subString1 = "viewBox=";
                string subString2 = "\" ";
                // The viewBox is cut out of the serialized text. For example, `viewBox="0 0 150
                // 50" ` yields `"0 0 150 50` up to the closing quote and space, then "0 0 150 50"
                // once quotes are removed.
                int index = svgcontent.IndexOf(subString1);
                // index > 0 rather than >= 0: a match at position 0 is not expected, because the
                // text begins with the element tag.
                if (index > 0)
                {
                    index += subString1.Length;
                    int lastIndex = svgcontent.IndexOf(subString2, index);
                    string viewbox = svgcontent.Substring(index, lastIndex - index);

                    viewbox = viewbox.Replace("\"", string.Empty).Replace("'", string.Empty);
                    if (!string.IsNullOrEmpty(viewbox))
                    {
                        string[] boxs = viewbox.Split(' ');
                        // Only a four-part value separated by single spaces is applied: minimum X,
                        // minimum Y, width, height. Any other shape keeps the document's own
                        // viewBox.
                        if (boxs.Length == 4)
                        {
                            //最小 X 坐标、最小Y坐标、宽度和高度

                            float min_x = 0f;
                            float min_y = 0f;
                            float w = 0f;
                            float h = 0f;
                            // A part that fails to parse stays 0f, so "0 0 abc 50" becomes a
                            // viewBox of width 0.
                            float.TryParse(boxs[0], out min_x);
                            float.TryParse(boxs[1], out min_y);
                            float.TryParse(boxs[2], out w);
                            float.TryParse(boxs[3], out h);

                            svgDocument.ViewBox = new SvgViewBox(min_x, min_y, w, h);
                        }
                    }
                }


                // The requested pixel size overrides any width and height in the file, including
                // the 150 by 50 written by the captcha helpers.
                svgDocument.Width = width;
                svgDocument.Height = height;

                Bitmap bitmap = svgDocument.Draw();
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    // A copy, so the image does not need the stream that is disposed below.
                    image = new Bitmap(System.Drawing.Image.FromStream(stream));
                    // Each call also writes the render to test.png in the working directory.
                    bitmap.Save("test.png", ImageFormat.Png);
                }
            }
            return image;
        }


        /// <summary>
        /// Fetches the group configuration and rebuilds data.db from it. Current data.db goes to
        /// bak/ first; then data.zip is decoded and extracted, the new dates and group name are
        /// written to xungeng.ini, and the DEVICE table is aligned with the reply's dev_id list.
        /// </summary>
        public static void remote_xgb_db_download()
        {
            string str_zip = ".\\data.zip";
            string strPath_to_ext = ".\\";
            string strPath = ".\\bak";

            string db_name = "data.db";

            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return;
            }
            
            API_org_onfig pConfig = netApi.remote_xgb_getGroupConifgAll();
            string db_string = pConfig.config_all;
            // A null config_all means the cloud holds nothing yet. An empty string is the failure
            // placeholder, whose message was already shown, so that case returns silently.
            if (db_string == null)
            {
                MessageBox.Show("云端配置为空，请先上传本地配置 \n");
                return;
            }
            if (db_string == String.Empty)
                return;

            // 检查目标目录是否存在，如果不存在则创建它
            FileInfo fi = new FileInfo(strPath);
            // The FileInfo for ".\\bak" is used only for its DirectoryName, the working directory,
            // so backups go to <working dir>/bak/.
            var path = fi.DirectoryName?.Replace("\\", "/") + "/" + "bak" + "/";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // The existing data.db is moved, not copied, to bak_yyyyMMdd_HHmmss_data.db. This
            // clears the way for extraction, because ZipFile.ExtractToDirectory without an
            // overwrite flag throws when a target file already exists.
            if (File.Exists(db_name))
            {
                FileInfo fi2 = new System.IO.FileInfo(db_name);

                String postfix_rename = System.DateTime.Now.ToString("yyyyMMdd_HHmmss");
                fi2.MoveTo(path + "bak_" + postfix_rename + "_" + db_name);
            }

            // FileInfo.Delete does not throw for a missing file. A stale data.zip must go, because
            // Base64StringToFile below writes it under Application.StartupPath while DecompressZip
            // reads .\\data.zip from the working directory. These are the same file only when the
            // two directories match.
            FileInfo fi3 = new System.IO.FileInfo(str_zip);
            fi3.Delete();

            // base转二进制
            Base64StringToFile(db_string, str_zip);

            // 解压zip档
            DecompressZip(str_zip, strPath_to_ext);
            MessageBox.Show("已获取云端最新配置\n");

            // Without xungeng.ini the method stops here, after the new data.db is in place but
            // before the dates are saved and the DEVICE table is synced.
            if (File.Exists("xungeng.ini") == false)
            {
                MessageBox.Show("提醒：未更新ini\n");
                return;
            }
            #region 保存配置
            Configuration cfg;
            try
            {
                // An ini that fails to load also ends the method silently, and the DEVICE sync is
                // skipped.
                cfg = Configuration.LoadFromFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
            }
            catch
            {
                return;
            }

            Section sectionTree = cfg["General"];
            // Remote and local update dates get the same value, so right after a download both
            // read the same date.
            csGlobal_4G.last_update_date = pConfig.last_update_date;
            csGlobal_4G.org_name = pConfig.group_name;
            csGlobal_4G.local_last_update_date = pConfig.last_update_date; // 更新后也同时刷新本地时间
            sectionTree["group_name"].SetValue(csGlobal_4G.org_name);
            sectionTree["update_date"].SetValue(csGlobal_4G.last_update_date);
            sectionTree["update_date_local"].SetValue(csGlobal_4G.local_last_update_date);

            cfg.SaveToFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
            #endregion
            
            // A reply without a dev_id list (null) leaves the DEVICE table of the downloaded data.db
            // as it is.
            if (pConfig.dev_id == null)
                return;
            // Each received id is written to the console before the table sync.
            foreach (string dev_id in pConfig.dev_id)
            {
                Console.WriteLine(dev_id);
            }
            SyncDeviceTable(new csSQLite(), pConfig.dev_id);
        }
        /// <summary>
        /// Reconciles the DEVICE table with data_dev_id by trimmed DEV_ID. Rows whose id is not in
        /// the list are deleted, and listed ids with no row are inserted with a placeholder name.
        /// For example, rows A and B with list [B, C] deletes A, keeps B and inserts C. Any
        /// exception ends the sync at that point with no message, leaving earlier statements
        /// applied.
        /// </summary>
        public static void SyncDeviceTable(csSQLite sql, string[] data_dev_id)
        {
            try
            {
                // 1. 查询当前 DEVICE 表所有数据
                DataTable dbDevices = sql.get_table("SELECT * FROM DEVICE");

                // 2. 删除数据库中存在但data.db中不存在的记录
                foreach (DataRow dbRow in dbDevices.Rows)
                {
                    string dbDevId = dbRow["DEV_ID"].ToString().Trim();
                    // Both sides are trimmed before comparing, so " B" in the list matches a
                    // stored "B".
                    bool existsInData = data_dev_id.Any(id => id.Trim() == dbDevId);

                    if (!existsInData)
                    {
                        // Single quotes are doubled because the id is placed inside a SQL string
                        // literal.
                        sql.execute($"DELETE FROM DEVICE WHERE DEV_ID = '{dbDevId.Replace("'", "''")}'");
                    }
                }

                // 3. 添加data.db中存在但数据库中不存在的记录
                foreach (string dataId in data_dev_id)
                {
                    string trimmedId = dataId.Trim();
                    bool exists = false;

                    // dbDevices is the snapshot read before the deletes. Deleted ids are never in
                    // the list, so the stale rows do not change this check.
                    foreach (DataRow row in dbDevices.Rows)
                    {
                        if (row["DEV_ID"].ToString().Trim() == trimmedId)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                    {
                        // New rows get DEV_NAME 未知设备; only the id comes from the cloud.
                        string insertSql = $"INSERT INTO DEVICE (DEV_ID, DEV_NAME) VALUES ('{trimmedId.Replace("'", "''")}','未知设备')";
                        sql.execute(insertSql);
                    }
                }

            }
            catch
            {
            }
        }


        /// <summary>
        /// Zips data.db into data.zip, uploads it as Base64 and, on success, writes the returned
        /// group name and dates to xungeng.ini.
        /// </summary>
        public static void remote_xgb_db_update()
        {
            string strPathname = ".\\data.db";
            string str_zip = ".\\data.zip";

            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return;
            }
            
            FileInfo fi2 = new System.IO.FileInfo(str_zip);
            // data.zip is removed first because ZipFile.CreateFromDirectory throws when the
            // destination archive already exists.
            fi2.Delete();

            CompressFileZip(strPathname, str_zip);

            // 上传新备份
            API_org_onfig pConfig = netApi.remote_xgb_updateGroupConifgAll(FileToBase64String("data.zip"));
            // An empty config_all is the placeholder of a failed upload, which has already shown its
            // message: nothing is written.
            if (pConfig.config_all == String.Empty)
                return;
            #region 保存配置
            // The ini is checked only after the upload has succeeded, so the cloud can already
            // hold the new data while the local dates stay unchanged.
            if (File.Exists("xungeng.ini") == false)
            {
                MessageBox.Show("提醒：未更新ini，请退出后重新登录\n");
                return;
            }

            Configuration cfg;
            try
            {
                cfg = Configuration.LoadFromFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
            }
            catch
            {
                return;
            }

            Section sectionTree = cfg["General"];
            csGlobal_4G.last_update_date = pConfig.last_update_date;
            csGlobal_4G.org_name = pConfig.group_name;
            csGlobal_4G.local_last_update_date = pConfig.last_update_date; // 更新后也同时刷新本地时间
            sectionTree["group_name"].SetValue(csGlobal_4G.org_name);
            sectionTree["update_date"].SetValue(csGlobal_4G.last_update_date);
            sectionTree["update_date_local"].SetValue(csGlobal_4G.local_last_update_date);

            cfg.SaveToFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
            #endregion
            return;
        }

        /// <summary>
        /// Creates the folder that contains zipPath, then archives every file in folderPath at the
        /// root of the zip, because includeBaseDirectory is false.
        /// </summary>
        public static void CompressDirectoryZip(string folderPath, string zipPath)
        {
            // The DirectoryInfo is built from the zip file path only to reach its parent, the
            // folder that must exist before the archive can be written.
            DirectoryInfo di = new DirectoryInfo(zipPath);
            if (di.Parent != null)
            {
                di = di.Parent;
            }
            if (di.Exists == false)
            {
                di.Create();
            }
            System.IO.Compression.ZipFile.CreateFromDirectory(folderPath, zipPath, CompressionLevel.Optimal, false);
        }

        /// <summary>
        /// Builds a single-file zip by copying the file into a fresh temporary folder beside it,
        /// zipping that folder and then deleting it.
        /// </summary>
        public static void CompressFileZip(string filePath, string zipPath)
        {
            FileInfo fi = new FileInfo(filePath);
            // For .\data.db the copy goes to <dir>/<guid>_temp/data.db. The new GUID keeps the
            // folder unique per call, and the zip ends up with a single entry, data.db.
            var path = fi.DirectoryName?.Replace("\\", "/") + "/" + System.Guid.NewGuid().ToString() + "_temp" + "/";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            fi.CopyTo(path + fi.Name);

            CompressDirectoryZip(path, zipPath);

            DirectoryInfo di = new DirectoryInfo(path);
            if (di.Exists)
            {
                // Attributes are reset before the recursive delete, which removes the folder and
                // the copied file.
                di.Attributes = FileAttributes.Normal;
                di.Delete(true);
            }
        }

        /// <summary>
        /// Creates folderPath if needed and extracts every entry into it; an entry whose file
        /// already exists there makes the extraction throw.
        /// </summary>
        public static void DecompressZip(string zipPath, string folderPath)
        {
            //解压文件夹的方法也是在System.IO.Compression命名空间中的ZipFile类中
            DirectoryInfo di = new DirectoryInfo(folderPath);
            if (di.Exists == false)
            {
                di.Create();
            }
            ZipFile.ExtractToDirectory(zipPath, folderPath);
        }

        #region 读取文档
        /// <summary>
        /// Reads a file under Application.StartupPath in one piece and returns it as Base64. It
        /// returns "" when the file is missing or reading fails.
        /// </summary>
        public static string FileToBase64String(string fileName)
        {
            fileName = Application.StartupPath + "\\" + fileName;
            if (!File.Exists(fileName))
            {
                return "";
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open);

            string strbaser64 = "";
            try
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                // The buffer is sized from Length and filled by one Read call, so the whole file
                // is held in memory at once.
                byte[] bt = new byte[fileStream.Length];
                // 调用 Read 读取方法
                int bytesToRead = Convert.ToInt32(fileStream.Length);
                fileStream.Read(bt, 0, bytesToRead);
                strbaser64 = Convert.ToBase64String(bt);
                return strbaser64;
            }
            catch (Exception ex)
            {
                Console.Write(ex.Message);
                Console.ReadLine();
                return strbaser64;
            }
            finally
            {
                // The stream is closed on both the return path and the exception path.
                fileStream.Close();
            }
        }
        /// <summary>
        /// 二进制转文档
        /// </summary>
        /// <param name="base64String">二进制字符串</param>
        /// <param name="fileName">原文件名</param>
        public static bool Base64StringToFile(string base64String, string fileName)
        {
            // Decodes a Base64 string, optionally behind a data URI prefix, and writes the bytes
            // to fileName under Application.StartupPath. It returns true on success; on failure it
            // shows the exception message and returns false.
            bool bConverted = false;
            try
            {
                // 文件保存目录路径
                string savePath = Application.StartupPath + "\\";
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }
                // Everything up to the first comma is dropped, so "data:x;base64,QUJD" decodes
                // only "QUJD". With no comma IndexOf gives -1 and the whole string is decoded.
                MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(base64String.Trim().Substring(base64String.IndexOf(",") + 1)));
                FileStream fileStream = new FileStream(savePath + @"\" + fileName,
                    FileMode.OpenOrCreate, FileAccess.Write);
                byte[] bt = memoryStream.ToArray();

                fileStream.Write(bt, 0, bt.Length);
                fileStream.Close();
                bConverted = true;
            }
            catch (Exception exml)
            {
                MessageBox.Show(exml.Message);
            }
            return bConverted;
        }
        #endregion

        /// <summary>
        /// Sends action xgb_getDevBin with the account and device id and returns
        /// data.uploadbin_url. Failure shows the message and returns "".
        /// </summary>
        public static string remote_xgb_getDevBinUrl(string deviceID)
        {
            string url = csGlobal_4G.cloud_url + "/user-center";

            string statusCode = string.Empty;
            string responseBody = string.Empty;
            var p = new Root_login
            {
                clientInfo = new ClientInfo
                {
                    uniPlatform = "web",
                    appId = "YOUR_UNI_APP_ID",
                    deviceId = "aaaaaaaaaaaaaabbbbbccc"
                },
                uniIdToken = csGlobal_4G.token,
                action = "xgb_getDevBin",
                @params = new @params
                {
                    username = csGlobal.account,
                    devid = deviceID
                }
            };

            var jsonRequest = JsonConvert.SerializeObject(p);
            responseBody = netApi.PostResponse(url, jsonRequest, out statusCode);
            string responseBody_Formated = JsonConvert.DeserializeObject(responseBody).ToString();

            Root_res_API_org_onfig root = JsonConvert.DeserializeObject<Root_res_API_org_onfig>(responseBody);
            responseBody = responseBody_Formated;
            if (root.err != "0")
            {
                MessageBox.Show("获取失败：\n" + root.msg);
                return "";
            }

            return root.data.uploadbin_url;
        }

        /// <summary>
        /// Downloads a device's bin as Base64 from the URL the server gives, writes it to rec.zip
        /// and extracts it into the working directory. It returns 0 on success, -1 on token expiry,
        /// -2 for a null URL, -3 for null content and -4 for empty content.
        /// </summary>
        public static int remote_xgb_bin_download(string deviceID)
        {
            string str_dat = ".\\rec.dat";
            string str_zip = ".\\rec.zip";
            string strPath_to_ext = ".\\";
            String Base64String_ = "";

            if (netApi.CheckToken_Runtime_NeedLogin())
            {
                MessageBox.Show("警告：时间到期，请该用户重新登录\n账号：" + csGlobal.account);
                return -1;
            }
            
            string url = netApi.remote_xgb_getDevBinUrl(deviceID);
            Console.WriteLine(url);
            if (url == null)
            {
                return -2;
            }

            // 创建BinaryDownloader实例
            using (BinaryDownloader downloader = new BinaryDownloader(null))
            {
                // A download exception is only logged, and Base64String_ stays "", so the method
                // then returns -4.
                try
                {
                    Base64String_ = downloader.DownloadBase64Content(url);
                    Console.WriteLine("已成功获取Base64内容:");
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"发生错误: {ex.Message}");
                }
            }

            if (Base64String_ == null)
            {
                MessageBox.Show("云端配置为空，请先上传本地配置 \n");
                return -3;
            }
            if (Base64String_ == String.Empty)
                return -4;

            // Both rec.zip and rec.dat are removed first; extraction does not overwrite, so an
            // existing rec.dat would make it throw if the archive holds one.
            FileInfo fi3 = new System.IO.FileInfo(str_zip);
            fi3.Delete();
            FileInfo fi4 = new System.IO.FileInfo(str_dat);
            fi4.Delete();

            // base转二进制
            Base64StringToFile(Base64String_, str_zip);

            // 解压zip档
            DecompressZip(str_zip, strPath_to_ext);

            return 0;
        }
    }
}
