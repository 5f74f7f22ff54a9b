// Stand-in for the application store (IsolatedStorage) of Xamarin.Forms.Platform.Android: files in the app's data folder.
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class AppDataStore : IIsolatedStorageFile
	{
		/// <summary>
		/// Files sit directly under the Personal folder. Path.Combine returns an absolute path
		/// unchanged, so such a path is used as given rather than kept inside the store.
		/// </summary>
		private static string Full(string path)
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), path);
		}

		public Task CreateDirectoryAsync(string path)
		{
			Directory.CreateDirectory(Full(path));
			return Task.CompletedTask;
		}

		public Task<bool> GetDirectoryExistsAsync(string path)
		{
			return Task.FromResult(Directory.Exists(Full(path)));
		}

		public Task<bool> GetFileExistsAsync(string path)
		{
			return Task.FromResult(File.Exists(Full(path)));
		}

		public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
		{
			return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
		}

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
		{
			return Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
		}

		public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
		{
			return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
		}
	}
}
