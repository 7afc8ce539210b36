namespace SyraLia.Data
{
   /// <summary>
   /// Fields common to outbound requests: interface and trade type, access credentials, signature
   /// and store.
   /// </summary>
   public class BaseRequest
    {
        /// <summary>
        /// 接口ID
        /// </summary>
        public string interfaceId;
        /// <summary>
        /// 交易类型
        /// </summary>
        public string tradeType;
        /// <summary>
        /// 接入方ID
        /// </summary>
        public string accessid;
        /// <summary>
        /// 秘钥
        /// </summary>

        public string accesskey;

        /// <summary>
        /// 请求签名 
        /// </summary>
        public string sign;

        /// <summary>
        /// 门店代码
        /// </summary>
        public string storeId;
    }
}
