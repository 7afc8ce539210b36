/*
 * Holds the envelope that PosProc.General deserializes from JSON text. It has routing fields for
 * interface, trade type, terminal, serial number and store, and an untyped Data payload whose
 * shape depends on the trade type.
 */
namespace SyraLia.InnerData
{
    public class P_Innner_Request
    {
        /// <summary>
        /// 接口ID
        /// </summary>
        private string interfaceId;
        /// <summary>
        /// 交易类型
        /// </summary>
        private string tradeType;

        /// <summary>
        /// 请求终端号
        /// </summary>
        private string sktno;

        /// <summary>
        /// 请求流水号
        /// </summary>
        private string jlbh;

        /// <summary>
        /// 门店代码
        /// </summary>
        private string storeId;

        /// <summary>
        /// 具体的内容
        /// </summary>
        private object data;

        public string InterfaceId { get => interfaceId; set => interfaceId = value; }
        public string TradeType { get => tradeType; set => tradeType = value; }
        public string Sktno { get => sktno; set => sktno = value; }
        public string Jlbh { get => jlbh; set => jlbh = value; }
        public string StoreId { get => storeId; set => storeId = value; }
        /// <summary>
        /// Data stays a plain object after deserialization. Each PosProc handler serializes it back
        /// to JSON and reads that JSON into its own parameter class, such as P_SYRONOR.
        /// </summary>
        public object Data { get => data; set => data = value; }
    }
}
