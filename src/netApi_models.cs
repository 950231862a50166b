/*
 * Plain property bags that Json.NET turns into and out of the cloud platform's request and
 * response bodies; each property name is used as its JSON key exactly as written, so renaming one
 * changes what goes over the wire. Root_login is the request: client info, a token, an action name
 * and a params block. Root_reslogin and Root_res_API_org_onfig are read back from the replies, and
 * the second one wraps an API_org_onfig in its data member.
 */
using Newtonsoft.Json;

namespace xungeng
{
    // 云平台请求与应答的数据结构（netApi 序列化/反序列化用）

    public class ClientInfo
    {
        public string uniPlatform { get; set; }
        public string appId { get; set; }
        public string deviceId { get; set; }
    }

    /// <summary>
    /// ItemNullValueHandling.Ignore leaves every null property out of the JSON, so a request
    /// carries only the fields its caller set; the @ lets the C# keyword params serve as the class
    /// name and as the JSON key.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class @params
    {
        public string username { get; set; }
        public string password { get; set; }
        public string nickname { get; set; }
        public string captcha { get; set; }
        public string scene { get; set; }
        public string role { get; set; }
        public string groupname { get; set; }
        public string devid { get; set; }
        public string devname { get; set; }
        public string config_all { get; set; }
    }

    public class Root_login
    {
        public ClientInfo clientInfo { get; set; }
        public string uniIdToken { get; set; }
        public string action { get; set; }
        public @params @params { get; set; }
    }

    public class NewToken
    {
        public string token { get; set; }
        public long tokenExpired { get; set; }
    }

    public class Xgb
    {
        public string org_name { get; set; }
        public string[] org_role { get; set; }
        public long org_date { get; set; }
    }

    public class Root_reslogin
    {
        public string errCode { get; set; }
        public string errMsg { get; set; }
        public NewToken newToken { get; set; }
        public Xgb xgb { get; set; }
        public string captchaBase64 { get; set; }
    }

    public class API_org_onfig
    {
        public string config_all { get; set; }
        public string group_name { get; set; }
        public long last_update_date { get; set; }
        public string[] dev_id { get; set; }
        public string uploadbin_url { get; set; }
    }

    public class Root_res_API_org_onfig
    {
        public string err { get; set; }
        public string code { get; set; }
        public string msg { get; set; }
        public API_org_onfig data { get; set; }
    }
}
