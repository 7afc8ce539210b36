/*
 * Data shapes for the MHKY trip checks: P_OfflineVerify is serialized as the request body of
 * Proc_MHKY_OfflineVerify, and R_OfflineVerify is parsed from its reply. The _old classes carry
 * the flatter request and reply of the older endpoints, which PosBussiness maps to and from these
 * types.
 */
using CommonService.Utils.Crypto;

namespace SyraLia.Data
{
    public class P_OfflineVerify
    {
        public string certNo { get; set; }
        public string certType { get; set; }
        public string secCode { get; set; }
        public string secAuthCode { get; set; }
        public string leaveType { get; set; }

        public string pasName { get; set; }
        public string pasSender { get; set; }
        public string pasNationNality { get; set; }
        public string pasBirthday { get; set; }
        public string pasAuthDep { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }

    }

    public class R_OfflineVerify
    {
        /// <summary>
        /// An empty or missing value makes Proc_MHKY_OfflineVerify report that no trip exists,
        /// whatever the trip objects hold.
        /// </summary>
        public string leaveType { get; set; }
        
        /// <summary>
        /// The only trip object the old offline path fills; it sets fltNumber, fltDate, depPort and
        /// arrPort and leaves pasName and certNo null.
        /// </summary>
        public Flight flt { get; set; }
        public Train train { get; set; }
        public Ferry ferry { get; set; }
    }

    public class Flight
    {
        public string fltNumber { get; set; }
        public string fltDate { get; set; }
        public string depPort { get; set; }
        public string arrPort { get; set; }
        public string pasName { get; set; }
        public string certNo { get; set; }

    }
    public class Train
    {
        public string trainNumber { get; set; }
        public string trainDate { get; set; }
        public string trainCabin{ get; set; }
        public string depPort { get; set; }
        public string arrPort { get; set; }
        public string pasName { get; set; }
        public string certNo { get; set; }
    }
    public class Ferry
    {
        public string ferryNumber { get; set; }
        public string ferryDate { get; set; }
        public string ferryCabin { get; set; }
        public string depPort { get; set; }
        public string arrPort { get; set; }
        public string pasName { get; set; }
        public string certNo { get; set; }
        public string lpNo { get; set; }
    }

    public class R_OfflineVerify_old
    {
        /// <summary>
        /// deptDate and depTime are joined with a space and parsed into Flight.fltDate, so together
        /// they must form a date and time that can be parsed.
        /// </summary>
        public string deptDate { get; set; }
        public string flightNo { get; set; }
        public string depAirport { get; set; }
        public string arrAirport { get; set; }
        public string depTime { get; set; }
    }
    public class P_OfflineVerify_old
    {
        public string certNo { get; set; }
        public string certType { get; set; }
        public string pasName { get; set; }
    }

    public class P_OnlineVerify_old
    {
        public string deptDate { get; set; }
        public string flightNo { get; set; }
        public string certNo { get; set; }
        public string certType { get; set; }
        public string pasName { get; set; }
    }
}
