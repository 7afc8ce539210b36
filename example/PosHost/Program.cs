using CommonService.PubData;
using SyraLia.Proc;
using System;

namespace SyraLia.Example
{
    /// <summary>
    /// Does the service host's part: one request JSON from standard input to PosProc.General, and
    /// what it returns to standard output. The database is the one that POS_DB names.
    /// </summary>
    public class PosHost
    {
        public static void Main()
        {
            bool re = PosProc.General(Console.In.ReadToEnd(), out object resObj, out MsgInfo msgInfo);
            Console.WriteLine(re);
            Console.WriteLine(resObj);
            Console.WriteLine(msgInfo?.msg);
        }
    }
}
