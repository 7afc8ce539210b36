/*
 * Calls remote services that check a traveller's trip, and returns true or false with a MsgInfo
 * built by ErrorMsg.E2002 on failure. Each Proc_ method first loads the URL, app key, secret and
 * any stored token for an interface id through GetInterfaceParam. It then sends JSON through
 * NetUtils or the RestSharp helpers here and maps the reply fields to messages. The SYRONOR call
 * signs its request with an MD5 over sorted parameters plus the app secret. The MHKY calls need a
 * token: when none is stored, GetToken_MHKY fetches a clientUid, logs in with an RSA signature
 * over it and saves the token with a 30-minute valid time before the verify request is posted with
 * the token header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using CommonService;
using CommonService.PubData;
using CommonService.Utils.Common;
using CommonService.Utils.Crypto;
using SyraLia.Data;
using Newtonsoft.Json.Linq;
using RestSharp;

namespace SyraLia.Bussiness
{
    public partial class PosBussiness
    {
        /// <summary>
        /// Certificate callback that accepts a server certificate only when the TLS handshake
        /// reported no policy errors; a name mismatch, an untrusted chain or a missing certificate
        /// makes it return false, and the request then fails.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors){
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Posts a JSON string with WebRequest and hands the trimmed body back through response.
        /// Returns true only when the body was read; on any exception it returns false and response
        /// holds the failure prefix plus the exception message, so callers must check the return
        /// value before parsing response.
        /// </summary>
        public static bool PostTrans_Json1(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + data);
                // ContentLength must be the UTF-8 byte count, not the character count: a body of
                // {"a":"中"} is 9 characters but 11 bytes.
                byte[] byteArray = Encoding.UTF8.GetBytes(data);
                if (url.StartsWith("https", StringComparison.OrdinalIgnoreCase))
                {
                    // ServicePointManager is process-wide, so assigning the callback here affects
                    // every later HTTPS request in the process, not just this one; it is only
                    // assigned when the URL starts with https.
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                }
                WebRequest webReq = WebRequest.Create(new Uri(url));
                webReq.Method = "POST";
                webReq.ContentType = "application/json";
                webReq.ContentLength = byteArray.Length;
                // 60000 ms, so a request that gets no answer within 60 seconds throws and ends in
                // the catch.
                webReq.Timeout = 60000;
                webReq.Headers.Add("login-channel", "EA");

                //如果传入token,存储token
                if (!string.IsNullOrEmpty(accessToken))
                {
                    webReq.Headers.Add("X-AuthorizationToken", accessToken);
                }

                //传送信息
                using (Stream newStream = webReq.GetRequestStream())
                {
                    newStream.Write(byteArray, 0, byteArray.Length);
                }

                //接收响应
                using var httpResponse = webReq.GetResponse();
                //获取响应字符
                using var streamResponse = new StreamReader(httpResponse.GetResponseStream());
                // Trim strips leading and trailing whitespace so callers parsing or comparing the
                // body do not see surrounding newlines.
                response = streamResponse.ReadToEnd().Trim(); //获取相应的数据
                LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);
                return true;
            }
            catch (Exception ex)
            {
                // GetResponse throws a WebException for non-success HTTP statuses as well as for
                // network errors, so a 4xx or 5xx reply also lands here and returns false.
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }

        /// <summary>
        /// Sends a GET with RestSharp and returns the raw body text. The HTTP status is not
        /// examined, so an error page or an empty body still returns true; false comes only when an
        /// exception escapes building or executing the request.
        /// </summary>
        public static bool GetTrans_Json(string url, ref string response)
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", url);
                var client = new RestClient(url);
                // Timeout.Infinite disables the client timeout, so a stalled server blocks the
                // caller indefinitely.
                client.Timeout = Timeout.Infinite;
                var request = new RestRequest(Method.GET);             
                IRestResponse res = client.Execute(request);

                // Content can be empty, for instance when RestSharp records a transport error on
                // the response instead of throwing; the caller then gets an empty string together
                // with true.
                response = res.Content;
                LogHelper.InfoInterface("接口返回 ", response);
                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }

        /// <summary>
        /// RestSharp counterpart of PostTrans_Json1 with the same headers, but with the result
        /// rules of GetTrans_Json: the status code is not checked, so only an escaping exception
        /// yields false, with the failure text in response.
        /// </summary>
        public static bool PostTrans_Json(string url, string data, ref string response, string accessToken = "")
        {
            try
            {
                LogHelper.InfoInterface("接口发送 ", "[" + url + "]数据:" + data);
                var client = new RestClient(url);
                client.Timeout = Timeout.Infinite;
                var request = new RestRequest(Method.POST);
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("login-channel", "EA");       
                //如果传入token,存储token
                if (!string.IsNullOrEmpty(accessToken))
                {
                    request.AddHeader("X-AuthorizationToken", accessToken);
                }

                // Adding the JSON as a RequestBody parameter makes RestSharp send data verbatim as
                // the body under the application/json content type, without serializing it again.
                request.AddParameter("application/json", data, ParameterType.RequestBody);

                IRestResponse res = client.Execute(request);

                response = res.Content;
                LogHelper.InfoInterface("接口接收 ", "[" + url + "]数据:" + response);
                return true;
            }
            catch (Exception ex)
            {
                response = "访问失败：" + ex.Message;
                LogHelper.InfoInterface("接口访问异常", "[" + url + "]数据:" + response);
                return false;
            }
        }

        /// <summary>
        /// Encrypts UTF-8 text with an RSA public key read from a file and returns Base64. Nothing
        /// is caught here, so a missing file, a malformed key or text too long for the key is
        /// thrown to the caller.
        /// </summary>
        public static string RSAEncrypt(string strPublicKeyPath,string strText)
        {
            string key = File.ReadAllText(strPublicKeyPath);
            // The file's text is used as the Base64 modulus inside the RSA XML key format, next to
            // a fixed Exponent element. Replace removes the literal four-character sequence
            // backslash-r-backslash-n, not real line breaks, because the C# literal escapes the
            // backslashes.
            key = "<RSAKeyValue><Modulus>" + key.Replace("\\r\\n","") + "</Modulus><Exponent>EXAMPLE-ORG</Exponent></RSAKeyValue>"; //把公钥处理为对象

            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(key);

            var data = Encoding.UTF8.GetBytes(strText);
            // false selects PKCS#1 v1.5 padding, which limits the input to the key size in bytes
            // minus 11, e.g. 245 bytes for a 2048-bit key.
            var resultdata = rsa.Encrypt(data, false);
            return Convert.ToBase64String(resultdata);
        }

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, as a decimal string; Convert.ToInt64 rounds
        /// the fractional part, so 1500.6 ms after the epoch gives "1501".
        /// </summary>
        public static string GetTimeStamp()
        {
            return Convert.ToInt64((DateTime.UtcNow - DateTime.UnixEpoch).TotalMilliseconds).ToString();
        }

        /// <summary>
        /// GET variant of the SYRONOR query without signing; type codes map to the same messages as
        /// Proc_SYRONOR.
        /// </summary>
        public static bool Proc_SYRONOR_Old(string interfaceId,P_SYRONOR req, out R_SYRONORData syronorItem, out MsgInfo msg)
        {
            msg = null;
            string msgCode = string.Empty;
            syronorItem = null;
            InterfaceParam interfaceParam = null;
            bool b_Get = DBProc.PosDBProc.GetInterfaceParam(interfaceId, out interfaceParam, out msgCode);
            if (!b_Get)
            {
                msg = ErrorMsg.E2002(msgCode);
                return false;
            }

            try
            {
                syronorItem = new R_SYRONORData();
                // The two values are concatenated as given, certNo first and certType second; no
                // other field of req is sent and nothing is signed on this path.
                string strProperty = "certNo=" + req.certNo + "&certType=" + req.certType;
                string strResult = "";
                if (NetUtils.buildHttpRequestGet(interfaceParam.Url, strProperty, "", ref strResult))
                {                    
                    // These substring checks run before JSON parsing, so a reply containing
                    // "html", such as a gateway page, or the illegal-IP text becomes a fixed error
                    // message instead of a parse failure.
                    if (strResult.Contains("html"))
                    {
                        msg = ErrorMsg.E2002("中航信服务器未进行外网验证");
                        return false;
                    }
                    if (strResult.Contains("非法ip"))
                    {
                        msg = ErrorMsg.E2002("非法ip！");
                        return false;
                    }
                    // If FromJson throws or returns null, the type access below fails and the
                    // catch reports it as an interface exception.
                    syronorItem = JsonHelper.FromJson<R_SYRONORData>(strResult);
                    if (syronorItem.type == 0)
                    {
                        return true;
                    }
                    else if (syronorItem.type == 1)
                    {
                        msg = ErrorMsg.E2002("获取失败");
                        return false;
                    }
                    else if (syronorItem.type == 2)
                    {
                        msg = ErrorMsg.E2002("该用户没有行程");
                        return false;
                    }
                    else if (syronorItem.type == 3)
                    {
                        msg = ErrorMsg.E2002("行程已过期");
                        return false;
                    }
                    else if (syronorItem.type == 4)
                    {
                        msg = ErrorMsg.E2002("行程在一个月之外");
                        return false;
                    }
                    else if (syronorItem.type == 5)
                    {
                        msg = ErrorMsg.E2002("用户行程没有从三亚或者海口出发");
                        return false;
                    }
                    else if (syronorItem.type == 6)
                    {
                        msg = ErrorMsg.E2002("用户的行程既有过期的，又有30天以外的");
                        return false;
                    }
                    else
                    {
                        msg = ErrorMsg.E2002("异常数据");
                        return false;
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Looks up a traveller's future trips at SYRONOR. Returns true only when errCode is 0 and type
        /// is 0; syronorItem may be filled even on failure.
        /// </summary>
        public static bool Proc_SYRONOR(string interfaceId, P_SYRONOR req, out R_SYRONORData syronorItem, out MsgInfo msg)
        {
            msg = null;
            string msgCode = string.Empty;
            syronorItem = null;
            InterfaceParam interfaceParam = null;
            bool b_Get = DBProc.PosDBProc.GetInterfaceParam(interfaceId, out interfaceParam, out msgCode);
            if (!b_Get)
            {
                msg = ErrorMsg.E2002(msgCode);
                return false;
            }

            // These fields are written into the caller's req object, so after the call it carries
            // the timestamp, trace id and signature that were sent. This runs before the try, so
            // an exception here, such as one from a null req, propagates instead of becoming msg.
            req.appid = interfaceParam.Appkey;
            req.timestamp = GetTimeStamp();
            req.version = "1.0";
            req.traceid = Guid.NewGuid().ToString("N");
            req.type = "SIGN_MD5";
            // SortedDictionary orders the keys, so the signed string lists appid, certNo,
            // certType, mobile, name, timestamp, traceid, type, version in that order whatever the
            // insertion order; sign itself is never added.
            SortedDictionary<string, string> sPara = new SortedDictionary<string, string>();
            sPara.Add("appid", req.appid);
            sPara.Add("timestamp", req.timestamp);
            sPara.Add("version", req.version);
            sPara.Add("traceid", req.traceid);
            sPara.Add("type", req.type);
            sPara.Add("certNo", req.certNo);
            sPara.Add("certType", req.certType);
            sPara.Add("name", req.name);
            sPara.Add("mobile", req.mobile);

            var listStr = Utils.WebUtils.CreateLinkString(sPara);
            // The app secret is appended after the linked parameter string, and the upper-cased
            // MD5 of the whole text becomes req.sign; changing a key name, the order or the secret
            // suffix changes the signature the server compares.
            listStr += "appsecret=" + interfaceParam.Appsecret;
            string mysign = EncryptUtils.GetMD5(listStr, "utf-8");
            req.sign = mysign.ToUpper();

            try
            {
                // The fixed path is appended to the stored Url, so Url holds only the gateway
                // base.
                string strUrl = interfaceParam.Url + "/gateway/api/web/activity/umewebserver/zcfgetfuture";
                string strResult = "";
                // This is NetUtils.PostTrans_Json, not the same-named method of this class, and
                // the serialized req already includes sign.
                if (NetUtils.PostTrans_Json(strUrl, JsonHelper.ToJson(req), ref strResult))
                {
                    if (strResult.Contains("html"))
                    {
                        msg = ErrorMsg.E2002("中航信服务器未进行外网验证");
                        return false;
                    }
                    if (strResult.Contains("非法ip"))
                    {
                        msg = ErrorMsg.E2002("非法ip！");
                        return false;
                    }
                    syronorItem = JsonHelper.FromJson<R_SYRONORData>(strResult);
                    // errCode is checked before type, so a non-zero errCode returns the server's
                    // errMsg even when type is 0; a reply without errCode leaves it at 0 and goes
                    // on to the type check.
                    if (syronorItem.errCode != 0)
                    {
                        msg = ErrorMsg.E2002(syronorItem.errMsg);
                        return false;
                    }
                    // Only type 0 succeeds; for example type 4 returns false with the
                    // outside-one-month message, and an unlisted value such as 7 or -1 falls
                    // through to the final else.
                    if (syronorItem.type == 0)
                    {
                        return true;
                    }
                    else if (syronorItem.type == 1)
                    {
                        msg = ErrorMsg.E2002("获取失败");
                        return false;
                    }
                    else if (syronorItem.type == 2)
                    {
                        msg = ErrorMsg.E2002("该用户没有行程");
                        return false;
                    }
                    else if (syronorItem.type == 3)
                    {
                        msg = ErrorMsg.E2002("行程已过期");
                        return false;
                    }
                    else if (syronorItem.type == 4)
                    {
                        msg = ErrorMsg.E2002("行程在一个月之外");
                        return false;
                    }
                    else if (syronorItem.type == 5)
                    {
                        msg = ErrorMsg.E2002("用户行程没有从三亚或者海口出发");
                        return false;
                    }
                    else if (syronorItem.type == 6)
                    {
                        msg = ErrorMsg.E2002("用户的行程既有过期的，又有30天以外的");
                        return false;
                    }
                    else
                    {
                        msg = ErrorMsg.E2002("异常数据");
                        return false;
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fetches a clientUid by GET from Url plus /api/verification/clientuid. Always returns a
        /// string, empty on every failure path; msg stays null only when a non-empty clientUid was
        /// read, and otherwise holds the reason.
        /// </summary>
        public static string GetClientuid_MHKY(InterfaceParam req, out MsgInfo msg)
        {
            msg = null;
            string strClientuid = string.Empty;
            try
            {
                string strUrl = req.Url + "/api/verification/clientuid";

                string strResult = "";
                if (GetTrans_Json(strUrl, ref strResult))
                {                    
                    JObject result = JsonHelper.FromJson<JObject>(strResult);                    
                    if (result != null)
                    {
                        strClientuid = JsonHelper.GetJObjectValue(result, "clientUid");                        
                    }
                    if (string.IsNullOrEmpty(strClientuid))
                    {
                        msg = ErrorMsg.E2002("接口调用失败!" + JsonHelper.GetJObjectValue(result, "message"));                        
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return strClientuid;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return strClientuid;
            }

            return strClientuid;
        }

        /// <summary>
        /// Logs in to the MHKY service and returns the authorization token, or an empty string with
        /// msg set on failure. On success the token and a valid-until time 30 minutes ahead are
        /// written back through UpdateInterfaceParam, so a later GetInterfaceParam can return the
        /// stored token.
        /// </summary>
        public static string GetToken_MHKY(InterfaceParam interfaceParam, out MsgInfo msg)
        {
            string strToken = "";
            msg = null;
            //先取得clientuid
            var clientuid = GetClientuid_MHKY(interfaceParam, out msg);
            if (string.IsNullOrEmpty(clientuid))
            {                
                return strToken;
            }

            Data.Token login = new Data.Token();
            login.username = interfaceParam.Appkey;
            login.clientUid = clientuid;

            // Appsecret is read as a file path and the file's content is the signing key; the read
            // sits outside the try, so a missing file throws to the caller instead of setting msg.
            string key = File.ReadAllText(interfaceParam.Appsecret);            
            // The signed text is the clientUid, a dot, then the username: clientUid "c1" with
            // Appkey "pos01" signs "c1.pos01", and the signature is sent as the password.
            login.password = Utils.RSAUtilHbyz.sign(clientuid + "." + login.username, key, "utf-8");

            try
            {
                // Taken in local time before the login request is sent, so the stored valid-until
                // is counted from the start of the request.
                string strValidTime = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");

                string strUrl = interfaceParam.Url + "/api/auth/login";

                string strResult = "";
                // The login itself is sent without a token; the empty last argument keeps the
                // X-AuthorizationToken header off the request.
                if (PostTrans_Json(strUrl,JsonHelper.ToJson(login), ref strResult,""))
                {
                    JObject result = JsonHelper.FromJson<JObject>(strResult);                    
                    if (result != null)
                    {
                        strToken = JsonHelper.GetJObjectValue(result, "authorizationTokenValue");                        
                    }
                    if (string.IsNullOrEmpty(strToken))
                    {
                        msg = ErrorMsg.E2002("接口调用失败!" + JsonHelper.GetJObjectValue(result, "message"));                        
                    }
                    else
                    {
                        // The outcome of the update in mc is not looked at, so the token is still
                        // returned if saving it did not succeed.
                        DBProc.PosDBProc.UpdateInterfaceParam(interfaceParam.Id, strToken, strValidTime,out string mc);
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return strToken;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return strToken;
            }

            return strToken;
        }

        /// <summary>
        /// Verifies a traveller's trip at the MHKY offline endpoint and returns the parsed trip in
        /// offlineItem. A stored token is used as it is; without one GetToken_MHKY is called, and
        /// its msg becomes this method's msg when it fails.
        /// </summary>
        public static bool Proc_MHKY_OfflineVerify(string interfaceId,P_OfflineVerify req, out R_OfflineVerify offlineItem, out MsgInfo msg)
        {
            msg = null;
            string msgCode = string.Empty;
            offlineItem = null;
            InterfaceParam interfaceParam = null;
            bool b_Get = DBProc.PosDBProc.GetInterfaceParam(interfaceId, out interfaceParam, out msgCode);
            if (!b_Get)
            {
                msg = ErrorMsg.E2002(msgCode);
                return false;
            }

            // Token age is not checked here; expiry is not compared against ValidTime.
            if (string.IsNullOrEmpty(interfaceParam.Token))
            {
                // The new token is set only on this in-memory object; GetToken_MHKY has already
                // passed it to UpdateInterfaceParam.
                interfaceParam.Token = GetToken_MHKY(interfaceParam, out msg);
                if (string.IsNullOrEmpty(interfaceParam.Token))
                {
                    return false;
                }
            }

            try
            {
                string strValidTime = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");

                string strUrl = interfaceParam.Url + "/diapp-digitaldf-tv-ms-ext/api/ftv/psrOfflineVerify";
                string strResult = "";
                if (PostTrans_Json(strUrl, JsonHelper.ToJson(req), ref strResult, interfaceParam.Token))
                {
                    ErrorRes err = JsonHelper.FromJson<ErrorRes>(strResult);
                    if (err != null)
                    {
                        // A reply is rejected here only when both code and status are non-zero;
                        // for example code 500 with status 0, or status 401 with code 0, goes on
                        // to the trip parsing below.
                        if (err.code != 0 && err.status != 0)
                        {
                            msg = ErrorMsg.E2002(err.message);
                            return false;
                        }
                    }
                    // Called with an empty token string and a fresh 30-minute time, after a reply
                    // passes the check above and before the trip check, so it runs even when the
                    // reply holds no trip.
                    DBProc.PosDBProc.UpdateInterfaceParam(interfaceParam.Id, "", strValidTime, out string mc);
                    offlineItem = JsonHelper.FromJson<R_OfflineVerify>(strResult);
                    // A reply without leaveType counts as no trip; offlineItem is then left
                    // holding the parsed object while false is returned.
                    if (offlineItem == null || string.IsNullOrEmpty(offlineItem.leaveType))
                    {
                        msg = ErrorMsg.E2002("不存在行程！");
                        return false;
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Confirms a given trip at the MHKY online endpoint; returns true only when the reply's
        /// flag is Y in either letter case. Token handling and the code/status rejection rule are
        /// the same as in Proc_MHKY_OfflineVerify.
        /// </summary>
        public static bool Proc_MHKY_OnlineVerify(string interfaceId, P_OnlineVerify req, out MsgInfo msg)
        {
            msg = null;
            string msgCode = string.Empty;
            InterfaceParam interfaceParam = null;
            bool b_Get = DBProc.PosDBProc.GetInterfaceParam(interfaceId, out interfaceParam, out msgCode);
            if (!b_Get)
            {
                msg = ErrorMsg.E2002(msgCode);
                return false;
            }

            if (string.IsNullOrEmpty(interfaceParam.Token))
            {
                interfaceParam.Token = GetToken_MHKY(interfaceParam, out msg);
                if (string.IsNullOrEmpty(interfaceParam.Token))
                {
                    return false;
                }
            }

            try
            {
                string strValidTime = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");

                string strUrl = interfaceParam.Url + "/diapp-digitaldf-tv-ms-ext/api/ftv/psrOnlineVerify";
                string strResult = "";
                if (PostTrans_Json(strUrl, JsonHelper.ToJson(req), ref strResult, interfaceParam.Token))
                {
                    ErrorRes err = JsonHelper.FromJson<ErrorRes>(strResult);
                    if (err != null)
                    {
                        if (err.code != 0 && err.status != 0)
                        {
                            msg = ErrorMsg.E2002(err.message);
                            return false;
                        }
                    }
                    // Defaults to N, so a reply that does not parse to a JObject is treated as a
                    // mismatch.
                    string flag = "N";
                    var result = JsonHelper.FromJson<JObject>(strResult);
                    if(result != null)
                    {
                        flag = JsonHelper.GetJObjectValue(result, "flag");
                    }
                    // As in the offline call, this update runs before the flag is judged, so it
                    // also runs for a trip that is then rejected.
                    DBProc.PosDBProc.UpdateInterfaceParam(interfaceParam.Id, "", strValidTime, out string mc);
                    // ToUpper makes "y" count as a match; any other value, including "N" or an
                    // empty string, returns false.
                    if (flag.ToUpper()!="Y")
                    {
                        msg = ErrorMsg.E2002("此行程信息有误！");
                        return false;
                    }
                }
                else
                {
                    msg = ErrorMsg.E2002("调用失败!" + strResult);
                    return false;
                }
            }
            catch (Exception ex)
            {
                msg = ErrorMsg.E2002("接口异常!" + ex.Message);
                return false;
            }

            return true;
        }
        
    }
}
