// Stand-in for Mono.Android's Java.Util.Locale, Calendar and Java.Util.Concurrent executors. The phone's
// locale is en_US.
using System;
using Android.Runtime;

namespace Java.Util
{
	public sealed class Locale : Java.Lang.Object
	{
		public Locale(string language, string country)
		{
			Language = language;
			Country = country;
		}

		public static Locale Us { get; } = new Locale("en", "US");

		public static Locale Default { get; set; } = Us;

		public string Language { get; }

		public string Country { get; }

		public string Script => string.Empty;

		public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;
	}

	public enum CalendarField
	{
		Year = 1,
		Month = 2,
		DayOfMonth = 5,
		HourOfDay = 11,
		Minute = 12,
		Second = 13,
		Millisecond = 14
	}

	/// <summary>A Gregorian calendar in the machine's time zone.</summary>
	public abstract class Calendar : Java.Lang.Object
	{
		private DateTime mLocal = DateTime.Now;

		/// <summary>
		/// The locale is ignored; the calendar is always Gregorian in the machine's zone.
		/// </summary>
		public static Calendar GetInstance(Locale aLocale) => new GregorianCalendar();

		public virtual long TimeInMillis => new DateTimeOffset(mLocal).ToUnixTimeMilliseconds();

		/// <summary>
		/// Each field is applied at once by shifting the date, so an overflowing value carries
		/// straight away and the order of calls can change the result, whereas Java's Calendar
		/// resolves set fields together later.
		/// </summary>
		public virtual void Set([GeneratedEnum] CalendarField field, int value)
		{
			var t = mLocal;
			switch (field)
			{
				case CalendarField.Year: mLocal = t.AddYears(value - t.Year); break;
				case CalendarField.Month: mLocal = t.AddMonths(value - (t.Month - 1)); break;
				case CalendarField.DayOfMonth: mLocal = t.AddDays(value - t.Day); break;
				case CalendarField.HourOfDay: mLocal = t.AddHours(value - t.Hour); break;
				case CalendarField.Minute: mLocal = t.AddMinutes(value - t.Minute); break;
				case CalendarField.Second: mLocal = t.AddSeconds(value - t.Second); break;
				case CalendarField.Millisecond: mLocal = t.AddMilliseconds(value - t.Millisecond); break;
				default: throw new ArgumentOutOfRangeException(nameof(field));
			}
		}

		private sealed class GregorianCalendar : Calendar
		{
		}
	}
}

namespace Java.Util.Concurrent
{
	public interface IExecutor : IJavaObject
	{
		void Execute(Java.Lang.IRunnable command);
	}

	public interface IExecutorService : IExecutor
	{
	}

	public class Executors : Java.Lang.Object
	{
		public static IExecutorService NewSingleThreadExecutor() => new SingleThreadExecutor();

		/// <summary>Runs the commands one after another, off the main thread.</summary>
		private sealed class SingleThreadExecutor : Java.Lang.Object, IExecutorService
		{
			private System.Threading.Tasks.Task mLast = System.Threading.Tasks.Task.CompletedTask;

			public void Execute(Java.Lang.IRunnable command)
			{
				lock (this)
				{
					mLast = mLast.ContinueWith(_ => command.Run());
				}
			}
		}
	}
}

namespace Java.Lang
{
	public interface IRunnable : IJavaObject
	{
		void Run();
	}
}
