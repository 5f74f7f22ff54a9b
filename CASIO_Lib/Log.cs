using System.Diagnostics;

namespace CASIO_Lib
{
    /// <summary>The library's log: lines go to the trace listeners as "LEVEL tag: message".</summary>
    public static class Log
    {
        public static void Debug(string tag, string message, params object[] args)
        {
            Write("D", tag, message, args);
        }

        public static void Warn(string tag, string message, params object[] args)
        {
            Write("W", tag, message, args);
        }

        public static void Error(string tag, string message, params object[] args)
        {
            Write("E", tag, message, args);
        }

        private static void Write(string aLevel, string aTag, string aMessage, object[] aArgs)
        {
            // A message without arguments is written as it is, so braces in it need no escaping.
            string text = (aArgs == null || aArgs.Length == 0) ? aMessage : string.Format(aMessage, aArgs);
            Trace.WriteLine(aLevel + " " + aTag + ": " + text);
        }
    }
}
