/*
 * Dispatches inner POS requests by trade type to travel-verification handlers and returns each
 * result as JSON. General deserializes the request text, then routes SYRONOR, MHKY_Offline and
 * MHKY_Online to their handlers. Each handler converts Data into its parameter class, requires
 * certNo and certType, calls PosBussiness and serializes an R_Innner_Resp into resObj. For flight
 * tickets, the offline and online handlers first try the older PosBussiness path with interface id
 * "5", then fall back to the request's own interface id. Input failures return false with msgInfo
 * set and resObj left null.
 */
using CommonService.PubData;
using CommonService.Utils.Common;
using SyraLia.Bussiness;
using SyraLia.Data;
using SyraLia.InnerData;
using System;

namespace SyraLia.Proc
{
    public class PosProc
    {
        public static bool General(object reqObj,out object resObj,out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            P_Innner_Request req = null;
            try
            {
                // reqObj must render as JSON text. A null reqObj throws inside this try, so it is
                // reported as a conversion failure as well.
                req = JsonHelper.FromJson<P_Innner_Request>(reqObj.ToString());
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            var tradeType = req.TradeType;
            if (string.IsNullOrEmpty(tradeType))
            {
                msgInfo = ErrorMsg.E2001("交易类型错误");
                return false;
            }
            // string.Equals here is ordinal and case-sensitive, so "syronor" or a value with a
            // trailing space falls through to the unsupported-type error.
            if (tradeType.Equals("SYRONOR")) return Func_SYRONOR(req, out resObj, out msgInfo);
            else if (tradeType.Equals("MHKY_Offline")) return Func_MHKY_Offline(req, out resObj, out msgInfo);
            else if (tradeType.Equals("MHKY_Online")) return Func_MHKY_Online(req, out resObj, out msgInfo);
            else msgInfo = ErrorMsg.E2001("不支持此交易类型");
            return false;
        }

        public static bool Func_SYRONOR(P_Innner_Request reqObj,out object resObj,out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            //解析出data里的值
            P_SYRONOR _data = new P_SYRONOR();
            try
            {
                // Serializing Data and parsing it again turns whatever object General left in Data
                // into a typed P_SYRONOR.
                _data = JsonHelper.FromJson<P_SYRONOR>(JsonHelper.ToJson(reqObj.Data));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            // These two certificate fields are the only ones checked here. Failing the check
            // returns before any response JSON is built.
            if (_data is null || string.IsNullOrEmpty(_data.certNo) || string.IsNullOrEmpty(_data.certType))
            {
                msgInfo = ErrorMsg.E2001("入参无效");
                return false;
            }
            bool re = false;
            R_SYRONORData _resData = new R_SYRONORData();
            // The out argument replaces the instance created above, so _resData can come back
            // null.
            re= PosBussiness.Proc_SYRONOR(reqObj.InterfaceId, _data,out _resData, out msgInfo);
            R_Innner_Resp res = new R_Innner_Resp();
            // Success needs both a true result and non-null data. The method still returns re, so
            // a true result with null data gives ReturnCode "-1" while returning true.
            if (re&& _resData!=null)
            {
                res.ReturnCode = "0";
                res.ReturnMsg = "成功";
                res.Data = _resData;//置入数据
            }
            else
            {
                res.ReturnCode = "-1";
                if (msgInfo!=null)
                {
                    res.ReturnMsg = msgInfo.msg;
                }
                else
                {
                    res.ReturnMsg = "错误";
                }
                
            }
            // resObj becomes the JSON string of the response, not the object. It is set on
            // business failure as well as on success.
            resObj =JsonHelper.ToJson(res);
            return re;
        }

        public static bool Func_MHKY_Offline(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            //解析出data里的值
            P_OfflineVerify _data = new P_OfflineVerify();
            try
            {
                _data = JsonHelper.FromJson<P_OfflineVerify>(JsonHelper.ToJson(reqObj.Data));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            if (_data is null || string.IsNullOrEmpty(_data.certNo) || string.IsNullOrEmpty(_data.certType))
            {
                msgInfo = ErrorMsg.E2001("入参无效");
                return false;
            }
            bool re = false;
            R_OfflineVerify _resData = null;
            // Only "flt" tries the older path with interface id "5". Every other leave type goes
            // straight to the fallback below.
            if (_data.leaveType== "flt")
            {
                re = PosBussiness.Proc_MHKY_OfflineVerify_Old("5", _data, out _resData, out msgInfo);
            }
            else
            {
                re = false;
            }
            if (!re)
            {
                // Runs whenever the first attempt was skipped or failed. Its msgInfo overwrites
                // the one from the older path.
                re = PosBussiness.Proc_MHKY_OfflineVerify(reqObj.InterfaceId, _data, out _resData, out msgInfo);
            }
            
            R_Innner_Resp res = new R_Innner_Resp();
            if (re && _resData != null)
            {
                TravelInfo tra = new TravelInfo();
                // Fields are copied only for flt, train and ferry. Another leaveType, such as
                // "brt", still succeeds but returns an empty TravelInfo.
                if(_data.leaveType=="flt")
                {
                    tra.travelNo = _resData.flt.fltNumber;
                    tra.travelDate = _resData.flt.fltDate;
                    tra.depPort = _resData.flt.depPort;
                    tra.arrPort = _resData.flt.arrPort;
                    tra.pasName = _resData.flt.pasName;
                    tra.certNo = _resData.flt.certNo;
                }
                else if (_data.leaveType == "train")
                {
                    tra.travelNo = _resData.train.trainNumber;
                    tra.travelDate = _resData.train.trainDate;
                    tra.travelCabin = _resData.train.trainCabin;
                    tra.depPort = _resData.train.depPort;
                    tra.arrPort = _resData.train.arrPort;
                    tra.pasName = _resData.train.pasName;
                    tra.certNo = _resData.train.certNo;
                }
                else if (_data.leaveType == "ferry")
                {
                    tra.travelNo = _resData.ferry.ferryNumber;
                    tra.travelDate = _resData.ferry.ferryDate;
                    tra.travelCabin = _resData.ferry.ferryCabin;
                    tra.depPort = _resData.ferry.depPort;
                    tra.arrPort = _resData.ferry.arrPort;
                    tra.pasName = _resData.ferry.pasName;
                    tra.certNo = _resData.ferry.certNo;
                    tra.lpNo = _resData.ferry.lpNo;
                }
                res.ReturnCode = "0";
                res.ReturnMsg = "成功";
                res.Data = tra;//置入数据
            }
            else
            {
                res.ReturnCode = "-1";
                if (msgInfo != null)
                {
                    res.ReturnMsg = msgInfo.msg;
                }
                else
                {
                    res.ReturnMsg = "错误";
                }

            }
            resObj = JsonHelper.ToJson(res);
            return re;
        }

        public static bool Func_MHKY_Online(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            //解析出data里的值
            P_OnlineVerify _data = new P_OnlineVerify();
            try
            {
                _data = JsonHelper.FromJson<P_OnlineVerify>(JsonHelper.ToJson(reqObj.Data));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            if (_data is null || string.IsNullOrEmpty(_data.certNo) || string.IsNullOrEmpty(_data.certType))
            {
                msgInfo = ErrorMsg.E2001("入参无效");
                return false;
            }
            bool re = false;
            if (_data.leaveType== "flt")
            {
                // Follows the same flight-first order as the offline check, but the business calls
                // return no data, only a bool and msgInfo.
                re = PosBussiness.Proc_MHKY_OnlineVerify_Old("5", _data, out msgInfo);
            }
            else
            {
                re = false;
            }
            if (!re)
            {
                re = PosBussiness.Proc_MHKY_OnlineVerify(reqObj.InterfaceId, _data, out msgInfo);
            }
            R_Innner_Resp res = new R_Innner_Resp();
            // Here the bool alone decides success, so Data is never set on this response.
            if (re)
            {
                res.ReturnCode = "0";
                res.ReturnMsg = "成功";
            }
            else
            {
                res.ReturnCode = "-1";
                if (msgInfo != null)
                {
                    res.ReturnMsg = msgInfo.msg;
                }
                else
                {
                    res.ReturnMsg = "错误";
                }

            }
            resObj = JsonHelper.ToJson(res);
            return re;
        }
    }
}
