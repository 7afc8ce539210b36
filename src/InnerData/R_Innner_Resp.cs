namespace SyraLia.InnerData
{
    /// <summary>
    /// Uniform reply to the POS. PosProc sets ReturnCode only to "0" or "-1" and leaves Status
    /// unset.
    /// </summary>
    public class R_Innner_Resp
    {
        /// <summary>
        /// 返回码 0：成功 -1：失败 -2：表示状态不确定 
        /// </summary>
        private string returnCode;
        /// <summary>
        /// 返回信息
        /// </summary>
        private string returnMsg;

        /// <summary>
        /// 订单状态
        /// “000”：等待支付；“001”：交易处理中；“100”：成功；“300”：失败；
        /// </summary>
        private string status;

        /// <summary>
        /// 具体的内容
        /// </summary>
        private object data;
        public string ReturnCode { get => returnCode; set => returnCode = value; }
        public string ReturnMsg { get => returnMsg; set => returnMsg = value; }
        public string Status { get => status; set => status = value; }

        /// <summary>
        /// Holds R_SYRONORData or TravelInfo on success. It stays null for online checks and for
        /// failures.
        /// </summary>
        public object Data { get => data; set => data = value; }
    }
}
