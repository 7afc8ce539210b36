namespace SyraLia.Data
{
    /// <summary>
    /// 出行验证查询
    /// </summary>
    public class P_QueryVerify
    {
        /// <summary>
        ///  发车或登记日期 YYYYMMDD 
        /// </summary>
        public string leaveDate
        {
            // The date is kept as text. Nothing in this class parses or range-checks it.
            get; set;
        }
        /// <summary>
        /// 出行类型 flt : 航班客票票号 brt : 大巴车车票车牌 kpy : 酒店凭证 flt : 航班客票票号 train : 火车客票票号 ferry : 渡轮客票票号
        /// </summary>
        public string leaveType
        {
            get;set;
        }
        /// <summary>
        /// 车次，航班号，渡轮号，车票车牌，出行凭证，舱房+舱位，含人工干预值，不含防伪码部分
        /// </summary>
        public string leaveNumber
        {
            // leaveNumber excludes the security code, which travels separately in secCode and
            // secAuthCode. Otherwise this class matches P_OnlineVerify field for field.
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
        /// <summary>
        /// 二级防伪码代码
        /// </summary>
        public string secCode
        {
            get; set;
        }
        /// <summary>
        /// 防伪码
        /// </summary>
        public string secAuthCode
        {
            get; set;
        }
    }
}
