/*
 * Holds process-wide cloud session state in static fields, along with the two service base URLs.
 * The URLs are fixed once, when the class is first used. The other fields are plain statics that
 * login code sets and other code reads. Flush_local_last_update_date keeps local_last_update_date
 * in step with update_date_local in xungeng.ini.
 */
using System;
using System.IO;
using System.Text;
using SharpConfig;

namespace xungeng
{
    /// <summary>
    /// 云平台会话状态（登录令牌、单位、角色、配置日期）及两个服务地址设置
    /// </summary>
    class csGlobal_4G
    {
        // 云服务地址与物联网平台地址：启动时读取一次，环境变量可改指本机的替代服务
        public static readonly string cloud_url = Setting("XUNGENG_CLOUD_URL", "https://cloud-api.example");
        public static readonly string iot_url = Setting("XUNGENG_IOT_URL", "https://iot-api.heclouds.com");

        public static string token = "";
        public static long tokenExpired = 0;
        public static string org_name = "";
        public static string org_role = "";
        public static long last_update_date = 0;        // 云端配置的更新时间（unix 毫秒）
        public static long local_last_update_date = 0;  // 本地配置的更新时间（unix 毫秒）

        /// <summary>
        /// An empty variable counts as unset. Trailing slashes are stripped so callers can append
        /// paths that begin with "/"; for example, "a/" becomes "a".
        /// </summary>
        static string Setting(string name, string value)
        {
            string s = Environment.GetEnvironmentVariable(name);
            return (string.IsNullOrEmpty(s) ? value : s).TrimEnd('/');
        }

        /// <summary>
        /// 本地数据改动后调用：记下当前时间，ini 存在时写入 update_date_local。不弹窗，不抛异常。
        /// </summary>
        public static void Flush_local_last_update_date()
        {
            // Set before any file work, so the in-memory date changes even when the ini is missing
            // or cannot be written.
            local_last_update_date = DateTimeOffset.Now.ToUnixTimeMilliseconds();
            try
            {
                if (!File.Exists("xungeng.ini"))
                    return;
                Configuration cfg = Configuration.LoadFromFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
                cfg["General"]["update_date_local"].SetValue(local_last_update_date);
                cfg.SaveToFile("xungeng.ini", Encoding.GetEncoding("utf-8"));
            }
            catch
            {
            }
        }
    }
}
