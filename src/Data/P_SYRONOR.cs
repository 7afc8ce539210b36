using CommonService.Utils.Crypto;

namespace SyraLia.Data
{
    /// <summary>
    /// Request to the SYRONOR service. appid, timestamp, version, traceid, type and sign are filled by
    /// Proc_SYRONOR and all except sign enter the signature.
    /// </summary>
    public class P_SYRONOR
    {
        public string certNo { get; set; }
        public string certType { get; set; }
        public string name { get; set; }
        public string mobile { get; set; }

        public string appid { get; set; }
        public string timestamp { get; set; }
        public string version { get; set; }
        public string traceid { get; set; }
        public string type { get; set; }
        public string sign { get; set; }
    }

    /// <summary>
    /// Response type; errMsg and errCode here hide the same-named members inherited from SYRONORData.
    /// </summary>
    public class R_SYRONORData:SYRONORData
    {
        public string errMsg { get; set; }
        public int errCode { get; set; }
    }

    public class SYRONORData
    {
        /// <summary>
        /// Result code: 0 means a usable trip, 1 to 6 map to specific failure messages, anything
        /// else is abnormal data.
        /// </summary>
        public int type { get; set; }
        public int status { get; set; }
        public string flightNo { get; set; }
        public string flightDate { get; set; }
        public string deptAirportCode { get; set; }
        public string destAirportCode { get; set; }
        public string deptAirportName { get; set; }
        public string destAirportName { get; set; }
        public string deptTime { get; set; }
        public int inter { get; set; }

        public string errMsg { get; set; }
        public int errCode { get; set; }
    }
}
