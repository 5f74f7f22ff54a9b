// Stand-in for Mono.Android's Android.Util.Log (logcat, written to standard error), AndroidException
// and IAttributeSet.
using System;
using Android.Runtime;

namespace Android.Util
{
	public sealed class Log : Java.Lang.Object
	{
		private static int Write(char level, string tag, string msg)
		{
			string line = level + "/" + tag + ": " + msg;
			Console.Error.WriteLine(line);
			// Returns the line's character count, whereas Android's Log returns the number of
			// bytes written.
			return line.Length;
		}

		public static int Debug(string tag, string msg) => Write('D', tag, msg);

		public static int Info(string tag, string msg) => Write('I', tag, msg);

		public static int Error(string tag, string msg) => Write('E', tag, msg);

		public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write('E', tag, msg + "\n" + tr);
	}

	public class AndroidException : Java.Lang.Exception
	{
		public AndroidException(string message) : base(message)
		{
		}
	}

	public class AndroidRuntimeException : Java.Lang.RuntimeException
	{
		public AndroidRuntimeException(string message) : base(message)
		{
		}
	}

	public interface IAttributeSet : IJavaObject
	{
	}
}
