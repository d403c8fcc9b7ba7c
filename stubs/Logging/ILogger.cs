// Stand-in for the maker's logging library, which can't be had here: only what this project calls.
namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// Logger
    /// </summary>
    public interface ILogger
    {
        /// <summary>Logs a level 3 debug message</summary>
        LogItem Dbg3(int code, string message);

        /// <summary>Logs an error</summary>
        LogItem Error(int code, string message);
    }
}
