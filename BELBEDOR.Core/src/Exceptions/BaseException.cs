/*
 * Exceptions that carry a string code and their construction time, taken once from local time both
 * as an epoch value and as invariant-culture text. Message combines the code, the message and both
 * times. ToString renders these as a JSON-like object, without the stack trace or inner exception.
 */
using System;
using System.Globalization;

namespace BELBEDOR.Core.Exceptions
{
    public class BaseException : Exception, ICodeAware
    {
        private readonly string _customMessage;
        public string Code { get; }
        public long TimeStamp { get; }
        public string PrettyTimeStamp { get; }

        public override string Message => _customMessage;

        public BaseException(string code, string message, Exception cause) : base(message, cause)
        {
            Code = code;
            DateTime now = DateTime.Now;
            TimeStamp = (long) EpochConverter.ToEpoch(now);
            PrettyTimeStamp = now.ToString(CultureInfo.InvariantCulture);
            _customMessage = $"{Code}::{message}; Thrown at raw:{TimeStamp}, pretty: {PrettyTimeStamp}";
        }

        public override string ToString()
        {
            return $"{{\"code\":\"{Code}\",\"message\":\"{EscapeStringForJSON(_customMessage)}\",\"rawTimeStamp\":{TimeStamp},\"prettyTimeStamp\":\"{PrettyTimeStamp}\"}}";
        }
        private static string EscapeStringForJSON(string str)
        {
            // Backslashes are doubled before quotes are escaped, so a"b\ becomes a\"b\\ and the
            // backslashes added for quotes are not doubled again.
            str = str.Replace("\\","\\\\");
            str = str.Replace("\"","\\\"");
            return str;
        }
    }
}
