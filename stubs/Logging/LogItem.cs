// Stand-in for the maker's logging library, which can't be had here: only what this project calls.
namespace IXVEVO.Vision.Utils.Logging
{
    /// <summary>
    /// One logged message
    /// </summary>
    public class LogItem
    {
        public LogItem(int code, string message)
        {
            Code = code;
            Message = message;
        }

        /// <summary>Code</summary>
        public int Code { get; }

        /// <summary>Message</summary>
        public string Message { get; }
    }
}
