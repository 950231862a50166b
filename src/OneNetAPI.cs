/*
 * Queries and sets thing-model properties of a device on the IoT platform over HTTP.
 * GetHistoryData and onenet_set_property each build a request against csGlobal_4G.iot_url and pass
 * it to Send. Send adds a newly signed authorization header from Token, sends the request
 * synchronously, and returns the reply's data object. It throws OneNetApiException if the reply is
 * not JSON or its code is not 0. Each history item becomes a OneNetHistoryRecord whose Value is
 * read through the short JSON names on OneNetHistoryValue. An instance holds only a device name;
 * the product id and key are shared constants.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace xungeng
{
    /// <summary>
    /// 巡更棒所在物联网平台的物模型 HTTP 接口：查询属性历史、设置属性。平台上的设备名即棒号。
    /// 每个请求带 authorization 头：version、res、et、method、sign（用 base64 解码后的产品密钥
    /// 对 et\nmethod\nres\nversion 做 HMAC，再 base64）
    /// </summary>
    public class OneNetAPI
    {
        // 产品 ID 与产品访问密钥（base64），如 netApi 的 appId，发布时换成平台分配的值
        private const string product_id = "YOUR_PRODUCT_ID";
        private const string access_key = "WU7EDc6VY1FHB3TdO5NE";

        /// <summary>
        /// Used only by GetHistoryData; onenet_set_property takes its target device as an argument
        /// instead.
        /// </summary>
        private string device_name;

        public OneNetAPI(string deviceName)
        {
            device_name = deviceName;
        }

        /// <summary>
        /// 属性 identifier 在 startTime..endTime（本地时间）内的历史，最多 limit 条，按时间先后。
        /// 平台返回错误时抛出 OneNetApiException
        /// </summary>
        public List<OneNetHistoryRecord> GetHistoryData(string identifier, DateTime startTime, DateTime endTime, int limit)
        {
            // Text parameters are percent-escaped, while the times are plain millisecond numbers.
            // For example, an endTime one second after startTime gives an end_time exactly 1000
            // larger.
            string url = csGlobal_4G.iot_url + "/thingmodel/query-device-property-history"
                + "?product_id=" + Uri.EscapeDataString(product_id)
                + "&device_name=" + Uri.EscapeDataString(device_name)
                + "&identifier=" + Uri.EscapeDataString(identifier)
                + "&start_time=" + MyTime.ToUnixTimeMilliseconds(startTime)
                + "&end_time=" + MyTime.ToUnixTimeMilliseconds(endTime)
                + "&sort=1&limit=" + limit;
            JToken data = Send(new HttpRequestMessage(HttpMethod.Get, url));

            List<OneNetHistoryRecord> list = new List<OneNetHistoryRecord>();
            // A data object without a "list" key yields an empty list rather than an exception.
            foreach (JToken item in data["list"] ?? new JArray())
            {
                // 结构体属性的值以 JSON 文本给出
                JToken value = item["value"];
                // A value that is already a JSON object is used as is. A string such as
                // "{\"dev\":\"5\"}" is parsed first and then mapped, giving DeviceId "5".
                if (value.Type == JTokenType.String)
                    value = JToken.Parse((string)value);
                list.Add(new OneNetHistoryRecord { Time = (long)item["time"], Value = value.ToObject<OneNetHistoryValue>() });
            }
            return list;
        }

        /// <summary>
        /// 设置设备 device 的属性（json 为属性对象，如 {"CMD":"UPDATE,ALL,0"}）：成功返回“成功”，否则返回原因
        /// </summary>
        public string onenet_set_property(string device, string json)
        {
            // Every failure comes back as a message instead of an exception, so callers must
            // compare the result with "成功". This covers malformed json, network errors and the
            // platform's own msg.
            try
            {
                // The json text is parsed here, so a malformed string reaches the catch before any
                // request is sent.
                JObject body = new JObject { ["product_id"] = product_id, ["device_name"] = device, ["params"] = JObject.Parse(json) };
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, csGlobal_4G.iot_url + "/thingmodel/set-device-property");
                request.Content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
                Send(request);
                return "成功";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Blocks the calling thread until the reply arrives. The HTTP status is only reported when
        /// the body is not JSON; otherwise success depends solely on the code field. A missing code
        /// counts as failure, because null is not equal to 0. A data value that is missing or is
        /// not an object becomes an empty JObject.
        /// </summary>
        private static JToken Send(HttpRequestMessage request)
        {
            // A new token is built for every request, so each request carries its own expiry.
            request.Headers.TryAddWithoutValidation("authorization", Token());
            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult();
                string text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                JObject reply;
                try
                {
                    reply = JObject.Parse(text);
                }
                catch (JsonReaderException)
                {
                    throw new OneNetApiException("物联网平台应答无效：" + (int)response.StatusCode + " " + response.ReasonPhrase, "");
                }
                if ((int?)reply["code"] != 0)
                    throw new OneNetApiException((string)reply["msg"], (string)reply["request_id"]);
                return reply["data"] as JObject ?? new JObject();
            }
        }

        /// <summary>
        /// The expiry et is one hour ahead in unix seconds; at time 1000 it would be "4600". The
        /// signed text joins et, method, res and version with newlines in that order, and the
        /// platform must receive the same values in the header.
        /// </summary>
        private static string Token()
        {
            string version = "2018-10-31";
            string res = "products/" + product_id;
            string et = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3600).ToString();
            string method = "sha1";
            string sign;
            using (HMACSHA1 hmac = new HMACSHA1(Convert.FromBase64String(access_key)))
                sign = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(et + "\n" + method + "\n" + res + "\n" + version)));
            // res contains '/' and a base64 sign can contain '+', '/' and '=', so both are escaped
            // before going into the header.
            return "version=" + version + "&res=" + Uri.EscapeDataString(res) + "&et=" + et
                + "&method=" + method + "&sign=" + Uri.EscapeDataString(sign);
        }
    }

    /// <summary>
    /// 平台返回的错误（code 非 0）：Message 为平台的 msg，RequestId 为其 request_id
    /// </summary>
    public class OneNetApiException : Exception
    {
        /// <summary>
        /// Empty when the reply could not be parsed as JSON.
        /// </summary>
        public string RequestId { get; private set; }

        public OneNetApiException(string message, string requestId) : base(message)
        {
            RequestId = requestId;
        }
    }

    /// <summary>
    /// 属性历史的一条：Time 为上传时间（unix 毫秒），Value 为棒上传的那条记录
    /// </summary>
    public class OneNetHistoryRecord
    {
        public long Time { get; set; }
        public OneNetHistoryValue Value { get; set; }
    }

    /// <summary>
    /// Fields stay null when their short key is absent from the uploaded record.
    /// </summary>
    public class OneNetHistoryValue
    {
        [JsonProperty("t")]
        public string Timestamp { get; set; }
        [JsonProperty("dev")]
        public string DeviceId { get; set; }
        [JsonProperty("loc")]
        public string Location { get; set; }
        [JsonProperty("per")]
        public string Person { get; set; }
    }

    /// <summary>
    /// 由平台历史重建的一条记录 {"t","dev","loc","per"}
    /// </summary>
    public class Root_record
    {
        public string t { get; set; }
        public string dev { get; set; }
        public string loc { get; set; }
        public string per { get; set; }
    }

    public static class MyTime
    {
        /// <summary>
        /// 本地时间转 unix 毫秒
        /// </summary>
        public static long ToUnixTimeMilliseconds(DateTime time)
        {
            // A DateTime of Local or Unspecified kind is converted using the machine's local
            // offset; one of Utc kind uses offset zero.
            return new DateTimeOffset(time).ToUnixTimeMilliseconds();
        }
    }
}
