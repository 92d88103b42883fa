// Stand-in for the platform library's logger: one line to the console.
using System;

namespace Kingdee.BOS.Log
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class Logger
    {
        public static void Info(string category, string message)
        {
            Console.WriteLine("[{0}] {1}", category, message);
        }
    }
}
