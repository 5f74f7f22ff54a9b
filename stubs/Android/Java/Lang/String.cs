// Stand-in for Mono.Android's Java.Lang.String (and Java.Lang.Runtime): a Java string peer holding a .NET string.
namespace Java.Lang
{
	public sealed class String : Object
	{
		private readonly string mValue;

		public String(string original)
		{
			mValue = original;
		}

		public override string ToString() => mValue;

		public override bool Equals(object obj) => obj is String other && other.mValue == mValue;

		public override int GetHashCode() => mValue?.GetHashCode() ?? 0;
	}

	public class Runtime : Object
	{
		private static readonly Runtime mRuntime = new Runtime();

		private Runtime()
		{
		}

		public static Runtime GetRuntime() => mRuntime;

		/// <summary>
		/// Memory figures come from the .NET garbage collector, not from a Java heap as on Android.
		/// </summary>
		public long FreeMemory() => System.Math.Max(0, TotalMemory() - System.GC.GetTotalMemory(false));

		public long MaxMemory() => System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;

		public long TotalMemory() => System.Math.Max(System.GC.GetGCMemoryInfo().HeapSizeBytes, System.GC.GetTotalMemory(false));
	}
}
