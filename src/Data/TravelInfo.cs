namespace SyraLia.Data
{
    /// <summary>
    /// 出行信息
    /// </summary>
    public class TravelInfo
    {
        /// <summary>
        /// 车次，航班号 
        /// </summary>
        public string travelNo
        {
            // Filled from fltNumber, trainNumber or ferryNumber, depending on the request's
            // leaveType.
            get; set;
        }
        /// <summary>
        /// 出行日期  YYYYMMDD
        /// </summary>
        public string travelDate
        {
            get; set;
        }
        /// <summary>
        /// 出行舱次
        /// </summary>
        public string travelCabin
        {
            // Stays null for flights; only train and ferry results set it.
            get; set;
        }
        /// <summary>
        /// 出发港
        /// </summary>
        public string depPort
        {
            get; set;
        }
        /// <summary>
        /// 到达港
        /// </summary>
        public string arrPort
        {
            get; set;
        }
        /// <summary>
        /// 姓名
        /// </summary>
        public string pasName
        {
            get; set;
        }
        /// <summary>
        /// 证件号
        /// </summary>
        public string certNo
        {
            get; set;
        }
        /// <summary>
        /// 车牌
        /// </summary>
        public string lpNo
        {
            // Set only for ferry trips.
            get; set;
        }
    }


    /// <summary>
    /// Error body from an interface. status is the HTTP code, and code is the interface's own error
    /// code.
    /// </summary>
    public class ErrorRes
    {
        /// <summary>
        /// 返回码 200	OK-[GET]：服务器成功返回用户请求的数据200	CREATED-[POST/PUT/PATCH]：用户新建或修改数据成功。
        /// 202	Accepted - [*]：表示一个请求已经进入后台排队（异步任务）
        /// 204	NO CONTENT - [DELETE]：用户删除数据成功。
        /// 返回400	INVALID REQUEST - [POST/PUT/PATCH]：用户发出的请求有错误，服务器没有进行新建或修改数据的操作，该操作是幂等的
        /// 401	Unauthorized - [*]：表示用户没有权限（令牌、用户名、密码错误）。
        /// 403	Forbidden - [*] 表示用户得到授权（与401错误相对），但是访问是被禁止的。
        /// 404	NOT FOUND - [*]：用户发出的请求针对的是不存在的记录，服务器没有进行操作，该操作是幂等的。
        /// 406	Not Acceptable - [GET]：用户请求的格式不可得（比如用户请求JSON格式，但是只有XML格式）。
        /// 410	Gone -[GET]：用户请求的资源被永久删除，且不会再得到的。
        /// 422	Unprocesable entity - [POST/PUT/PATCH] 当创建一个对象时，发生一个验证错误。
        /// 500	INTERNAL SERVER ERROR - [*]：服务器发生错误，用户将无法判断发出的请求是否成功。
        /// </summary>
        public int status
        {
            // status and code are ints, so a missing JSON field deserializes as 0 rather than
            // null.
            get; set;
        }
        /// <summary>
        /// 响应信息
        ///     401：Unauthorized  用户名或密码错误
        /// </summary>
        public string statusText
        {
            get; set;
        }
        /// <summary>
        /// 错误码 10000-49999：参见文档附件 CODE 状态码 400_01	非法参数 400_02	UID为空400_03	SECRET长度错
        /// </summary>
        public int code
        {
            get; set;
        }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string message
        {
            get; set;
        }
    }

    /// <summary>
    /// Carries a username, password and client ID, so instances hold credentials and should stay
    /// out of logs.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// 用户名 
        /// </summary>
        public string username
        {
            get; set;
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string password
        {
            get; set;
        }
        /// <summary>
        /// 接入端ID 
        /// </summary>
        public string clientUid
        {
            get; set;
        }
    }

    /// <summary>
    /// 出行验证查询
    /// </summary>
    public class P_OnlineVerify
    {
        /// <summary>
        ///  发车或登记日期 YYYYMMDD 
        /// </summary>
        public string leaveDate
        {
            get; set;
        }
        /// <summary>
        /// 出行类型 flt : 航班客票票号 brt : 大巴车车票车牌 kpy : 酒店凭证 flt : 航班客票票号 train : 火车客票票号 ferry : 渡轮客票票号
        /// </summary>
        public string leaveType
        {
            // Compared exactly, so "FLT" does not take the flight path. certNo and certType are
            // required by PosProc, and the other fields pass through unchecked.
            get; set;
        }
        /// <summary>
        /// 车次，航班号，渡轮号，车票车牌，出行凭证，舱房+舱位，含人工干预值，不含防伪码部分
        /// </summary>
        public string leaveNumber
        {
            get; set;
        }
        /// <summary>
        /// 证件号码
        /// </summary>
        public string certNo
        {
            get; set;
        }
        /// <summary>
        /// 证件类型
        /// </summary>
        public string certType
        {
            get; set;
        }
        /// <summary>
        /// 姓名  “/”替换为空格
        /// </summary>
        public string pasName
        {
            get; set;
        }
        /// <summary>
        /// 出发港
        /// </summary>
        public string depPort
        {
            get; set;
        }
        
    }

    /// <summary>
    /// 再线验证返回结果
    /// </summary>
    public class R_OnlineVerify
    {
        /// <summary>
        /// flag is a plain string, and this class does not interpret its values.
        /// </summary>
        public string flag
        {
            get; set;
        }
    }


}
