// Stand-in for CommonService's logging (LogHelper, LogTypeEnum): each line goes to standard error.
using System;

namespace CommonService
{
    public enum LogTypeEnum
    {
        Info,
        Err
    }

    public static class LogHelper
    {
        public static void Info(string msg, LogTypeEnum type)
        {
            Console.Error.WriteLine("[" + type + "] " + msg);
        }

        public static void InfoInterface(string title, string msg)
        {
            Console.Error.WriteLine("[Interface] " + title + msg);
        }
    }
}
