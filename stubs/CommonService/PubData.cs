// Stand-in for CommonService.PubData: the message that a failed call hands back to the host.
namespace CommonService.PubData
{
    public class MsgInfo
    {
        public string msg;
    }

    public static class ErrorMsg
    {
        /// <summary>入参错误</summary>
        public static MsgInfo E2001(string msg)
        {
            return new MsgInfo { msg = msg };
        }

        /// <summary>接口调用错误</summary>
        public static MsgInfo E2002(string msg)
        {
            return new MsgInfo { msg = msg };
        }
    }
}
