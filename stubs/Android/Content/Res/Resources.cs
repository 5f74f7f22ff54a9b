// Stand-in for Mono.Android's Android.Content.Res: the phone's resources (display metrics, configuration),
// and the app's assets, read from the Assets folder beside the program.
using System;
using System.IO;
using Android.Util;

namespace Android.Content.Res
{
	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2
	}

	public class Resources : Java.Lang.Object
	{
		private readonly DisplayMetrics mMetrics = new DisplayMetrics();

		internal Resources()
		{
			mMetrics.SetToPhone();
			Configuration = new Configuration(Orientation.Portrait);
		}

		public virtual DisplayMetrics DisplayMetrics => mMetrics;

		public virtual Configuration Configuration { get; }

		/// <summary>The id of a named resource; the platform's resource table isn't here, so none is found (0).</summary>
		public virtual int GetIdentifier(string name, string defType, string defPackage) => 0;

		/// <summary>A platform string (the app's own strings are in its resx, not here).</summary>
		public virtual string GetString(int id)
		{
			switch (id)
			{
				case Android.Resource.String.Ok: return "OK";
				case Android.Resource.String.Cancel: return "Cancel";
				default: throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
			}
		}

		public virtual int GetDimensionPixelSize(int id)
		{
			throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
		}

		public class NotFoundException : Android.Util.AndroidRuntimeException
		{
			public NotFoundException(string message) : base(message)
			{
			}
		}
	}

	public sealed class Configuration : Java.Lang.Object
	{
		internal Configuration(Orientation orientation)
		{
			Orientation = orientation;
		}

		public Orientation Orientation { get; }
	}

	public sealed class AssetManager : Java.Lang.Object
	{
		internal AssetManager()
		{
		}

		public Stream Open(string fileName)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Assets", fileName);
			if (!File.Exists(path))
			{
				throw new Java.IO.FileNotFoundException(fileName);
			}
			return File.OpenRead(path);
		}
	}
}
