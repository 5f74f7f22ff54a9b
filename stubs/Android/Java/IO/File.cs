// Stand-in for Mono.Android's Java.IO.File and the IO exceptions the app catches.
namespace Java.IO
{
	public class File : Java.Lang.Object
	{
		private readonly string mPath;

		public File(string pathname)
		{
			mPath = pathname;
		}

		/// <summary>
		/// A null parent throws here, whereas Java treats it as the one-argument constructor on the
		/// child path.
		/// </summary>
		public File(File parent, string child)
		{
			mPath = System.IO.Path.Combine(parent.Path, child);
		}

		public virtual string Path => mPath;

		public virtual string AbsolutePath => System.IO.Path.GetFullPath(mPath);

		public virtual string Name => System.IO.Path.GetFileName(mPath);

		public virtual bool Exists() => System.IO.File.Exists(mPath) || System.IO.Directory.Exists(mPath);

		public override string ToString() => mPath;
	}

	public class IOException : Java.Lang.Exception
	{
		public IOException(string message) : base(message)
		{
		}
	}

	public class FileNotFoundException : IOException
	{
		public FileNotFoundException(string message) : base(message)
		{
		}
	}
}
