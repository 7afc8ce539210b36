/*
 * Reads and writes the POS_INTERFACE row that holds an external interface's name, URL, app key and
 * secret, with a cached token in VAL1 and its expiry time in VAL2. GetInterfaceParam loads the row
 * by numeric id and returns the token only while VAL2 is still in the future, so an empty Token
 * tells callers a new one is needed. UpdateInterfaceParam writes a new token, a new expiry, or
 * both back to that row. Both methods report the outcome as a bool plus an out message, and they
 * log exceptions instead of rethrowing them.
 */
using CommonService;
using CommonService.Utils.Db;
using SyraLia.Data;
using System;
using System.Linq;
using System.Text;

namespace SyraLia.DBProc
{
    public class PosDBProc
    {
        /// <summary>
        /// 查询ID对应的参数
        /// </summary>
        /// <param name="id"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool GetInterfaceParam(string id,out InterfaceParam res,out string msg)
        {
            msg = string.Empty;
            res = null;
            StringBuilder sql = new StringBuilder();
            try
            {
                // An empty or non-numeric id makes int.Parse throw, and the catch below turns that
                // into a false result with a message.
                int Id = int.Parse(id);
                sql.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2 from POS_INTERFACE WHERE ID=:ID ");
                var param = new { ID = Id };
                var dt = DbHelper.SelectAll(sql.ToString(), param);
                // Only the first returned row is read. When no row matches, the method returns
                // false with the "not defined" message and res stays null.
                if (dt != null && dt.Rows.Count > 0)
                {
                    res = new InterfaceParam();
                    res.Id = Id;
                    res.Name = DbUtils.GetString(dt.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(dt.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(dt.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(dt.Rows[0]["APPSECRET"]);
                    string token = DbUtils.GetString(dt.Rows[0]["VAL1"]);
                    string ExpiryTime = DbUtils.GetString(dt.Rows[0]["VAL2"]);//过期时间
                    // The token is copied only if VAL1 is non-empty and VAL2 parses to a time
                    // later than now. An expiry one hour ahead keeps it, while one already past
                    // leaves Token null. An empty or unparseable VAL2 alongside a token makes
                    // DateTime.Parse throw, so the whole call returns false.
                    if (!string.IsNullOrEmpty(token))//token不为空
                    {
                        //时间没有过期
                        if (DateTime.Compare( DateTime.Parse(ExpiryTime),DateTime.Now)>0 )
                        {
                            res.Token = token;
                        }
                    }
                }
                else
                {
                    msg = "此接口参数未定义";
                    return false;
                }
                // Returns true even when the token was withheld as expired, so success does not
                // imply a usable Token.
                return true;
            }
            catch (Exception ex)
            {
                msg = "查询接口参数异常:" + ex.Message;
                LogHelper.Info(msg+":"+ex.Message, LogTypeEnum.Err);
                return false;
            }
        }

        /// <summary>
        /// 更新token
        /// </summary>
        /// <param name="id"></param>
        /// <param name="token"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool UpdateInterfaceParam(int id,string token,string dateTime, out string msg)
        {
            msg = string.Empty;
            StringBuilder sql = new StringBuilder();
            try
            {
                sql.Append(" update POS_INTERFACE set " );
                // The SET list is built only from non-empty arguments, so at least one of dateTime
                // or token must be non-empty to name a column.
                if(!string.IsNullOrEmpty(dateTime))
                {
                    sql.Append(" VAL2=:VAL2 ");
                }
                if (!string.IsNullOrEmpty(token))
                {
                    // The leading comma is added only when VAL2 was appended first. For example,
                    // token "abc" with an empty dateTime gives "set  VAL1=:VAL1 WHERE ID= :ID".
                    sql.Append(string.IsNullOrEmpty(dateTime) ? " VAL1=:VAL1" : " ,VAL1=:VAL1");
                }
                sql.Append(" WHERE ID= :ID");
                var param = new {  VAL1=token, VAL2=dateTime, ID = id };
                int num = DbHelper.InsertOrUpdateSqlWithTran(sql.ToString(), param);
                // True only when at least one row was affected. An id with no row returns false
                // with msg left empty.
                if(num>0)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                msg = "token更新异常:" + ex.Message;
                LogHelper.Info(msg + ":" + ex.Message, LogTypeEnum.Err);
                return false;
            }
        }
    }
}
