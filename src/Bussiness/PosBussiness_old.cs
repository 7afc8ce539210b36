/*
 * Calls the older MHKY trip endpoints under /odats-psr/api/leavehn while accepting the same
 * request types as the current verify methods. Each method loads the interface settings, obtains a
 * token through GetToken_MHKY when none is stored, copies the needed fields into the _old request
 * classes and posts them with PostTrans_Json. The offline method turns the old flat flight reply
 * into an R_OfflineVerify with only flt filled, so callers get the same result shape as from
 * Proc_MHKY_OfflineVerify.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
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
        public static bool Proc_MHKY_OfflineVerify_Old(string interfaceId, P_OfflineVerify req, out R_OfflineVerify offlineItem, out MsgInfo msg)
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
                // Only certType, certNo and pasName reach the old endpoint; the other
                // P_OfflineVerify fields are not sent.
                var reqOld = new P_OfflineVerify_old() {
                    certType = req.certType,
                    certNo = req.certNo,
                    pasName = req.pasName
                };

                string strValidTime = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");

                string strUrl = interfaceParam.Url + "/odats-psr/api/leavehn/fltOfflineQuery";
                string strResult = "";
                if (PostTrans_Json(strUrl, JsonHelper.ToJson(reqOld), ref strResult, interfaceParam.Token))
                {
                    ErrorRes err = JsonHelper.FromJson<ErrorRes>(strResult);
                    if (err != null)
                    {
                        // An error reply is returned only when code and status are both non-zero,
                        // the same rule as at the current endpoints.
                        if (err.code != 0 && err.status != 0)
                        {
                            msg = ErrorMsg.E2002(err.message);
                            return false;
                        }
                    }
                    DBProc.PosDBProc.UpdateInterfaceParam(interfaceParam.Id, "", strValidTime, out string mc);
                    var item = JsonHelper.FromJson<R_OfflineVerify_old>(strResult);
                    // A reply counts as a trip only when it names a flight number; missing
                    // airports or times are not checked here.
                    if (item == null || string.IsNullOrEmpty(item.flightNo))
                    {
                        msg = ErrorMsg.E2002("不存在行程！");
                        return false;
                    }
                    // leaveType, train and ferry stay null because the old reply describes only a
                    // flight, so callers reading leaveType from this result get null.
                    offlineItem = new R_OfflineVerify();
                    offlineItem.flt = new Flight();
                    offlineItem.flt.arrPort = item.arrAirport;
                    offlineItem.flt.depPort = item.depAirport;
                    offlineItem.flt.fltNumber = item.flightNo;
                    // deptDate and depTime are joined with a space and parsed; a depTime of
                    // "08:30" comes out as 08:30:00 in fltDate. Text that cannot be parsed throws
                    // FormatException, which the catch reports as an interface exception after the
                    // settings update above has already run.
                    DateTimeFormatInfo fmt = new DateTimeFormatInfo() { ShortDatePattern = "yyyy-MM-dd HH:mm:ss" };
                    DateTime dtTour = Convert.ToDateTime(item.deptDate + " " + item.depTime, fmt);
                    offlineItem.flt.fltDate = dtTour.ToString("yyyy-MM-dd HH:mm:ss");
                    // offlineItem and flt were just created, so only an empty fltNumber can trigger
                    // this, and item.flightNo was already checked.
                    if (offlineItem == null || offlineItem.flt == null || string.IsNullOrEmpty(offlineItem.flt.fltNumber))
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

        public static bool Proc_MHKY_OnlineVerify_Old(string interfaceId, P_OnlineVerify req, out MsgInfo msg)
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
                // leaveDate and leaveNumber of the current request are sent under the old names
                // deptDate and flightNo.
                P_OnlineVerify_old reqOld = new P_OnlineVerify_old() {
                    deptDate = req.leaveDate,
                    flightNo = req.leaveNumber,
                    certType = req.certType,
                    certNo = req.certNo,
                    pasName = req.pasName
                };
                string strValidTime = DateTime.Now.AddMinutes(30).ToString("yyyy-MM-dd HH:mm:ss");

                string strUrl = interfaceParam.Url + "/odats-psr/api/leavehn/fltOnlineVerify";
                string strResult = "";
                if (PostTrans_Json(strUrl, JsonHelper.ToJson(reqOld), ref strResult, interfaceParam.Token))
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
                    // Handled as in Proc_MHKY_OnlineVerify: the flag defaults to N, a Y in either
                    // case is required, and the settings update runs before the flag is judged.
                    string flag = "N";
                    var result = JsonHelper.FromJson<JObject>(strResult);
                    if (result != null)
                    {
                        flag = JsonHelper.GetJObjectValue(result, "flag");
                    }
                    DBProc.PosDBProc.UpdateInterfaceParam(interfaceParam.Id, "", strValidTime, out string mc);
                    if (flag.ToUpper() != "Y")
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
