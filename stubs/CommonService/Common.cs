// Stand-in for CommonService.Utils.Common: JSON through Newtonsoft.Json, HTTP through the framework's HttpClient.
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CommonService.Utils.Common
{
    public static class JsonHelper
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// The value's text, or null where the object or the key is missing.
        /// </summary>
        public static string GetJObjectValue(JObject obj, string key)
        {
            return obj?[key]?.ToString();
        }
    }

    public static class NetUtils
    {
        private static readonly HttpClient client = new HttpClient();

        /// <summary>
        /// POSTs the JSON text; the body comes back in result whatever the status, and false with
        /// the error text when the call itself fails.
        /// </summary>
        public static bool PostTrans_Json(string url, string data, ref string result)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(data, Encoding.UTF8, "application/json") }, ref result);
        }

        /// <summary>
        /// GETs url?query. The third argument is not used here; the callers pass an empty string.
        /// </summary>
        public static bool buildHttpRequestGet(string url, string query, string unused, ref string result)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url + "?" + query), ref result);
        }

        private static bool Send(HttpRequestMessage request, ref string result)
        {
            try
            {
                result = client.Send(request).Content.ReadAsStringAsync().Result;
                return true;
            }
            catch (Exception ex)
            {
                result = ex.Message;
                return false;
            }
        }
    }
}
