// Stand-in for Mono.Android's Java.Lang.Throwable and the exception classes the app catches.
using System;

namespace Java.Lang
{
	public class Throwable : System.Exception, Android.Runtime.IJavaObject
	{
		public Throwable()
		{
		}

		public Throwable(string message) : base(message)
		{
		}

		/// <summary>
		/// Always zero and Dispose does nothing: these exceptions have no Java peer and are never
		/// registered.
		/// </summary>
		public IntPtr Handle => IntPtr.Zero;

		public void Dispose()
		{
		}
	}

	public class Exception : Throwable
	{
		public Exception()
		{
		}

		public Exception(string message) : base(message)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException()
		{
		}

		public RuntimeException(string message) : base(message)
		{
		}
	}
}

namespace Java.Lang
{
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException(string message) : base(message)
		{
		}
	}
}

namespace Java.Lang
{
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException(string message) : base(message)
		{
		}
	}
}
