// Stand-in for the maker's logging library, which can't be had here: only what this project calls.
using System;
using System.Diagnostics;

namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Named logger: errors go to standard error, debug messages to Trace
    /// </summary>
    public class LoggerEngine : ILogger
    {
        string name;

        public LoggerEngine(string name)
        {
            this.name = name;
        }

        public LogItem Dbg3(int code, string message)
        {
            Trace.WriteLine(name + " [" + code + "] " + message);
            return new LogItem(code, message);
        }

        public LogItem Error(int code, string message)
        {
            Console.Error.WriteLine(name + " [" + code + "] " + message);
            return new LogItem(code, message);
        }
    }
}
