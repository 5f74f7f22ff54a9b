// Stand-in for the image source handlers of Xamarin.Forms.Platform.Android: an ImageSource to a Bitmap.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;

namespace Xamarin.Forms.Platform.Android
{
	public interface IImageSourceHandler : IRegisterable
	{
		Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken));
	}

	/// <summary>
	/// A file on disk, or else a drawable of the app's Resource.Drawable by name. No image data
	/// ships here, so a drawable becomes a blank bitmap of Android's 48 dp icon size.
	/// </summary>
	public sealed class FileImageSourceHandler : IImageSourceHandler
	{
		private const int DrawableDp = 48;

		public Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken))
		{
			string file = ((FileImageSource)imagesource).File;
			if (string.IsNullOrEmpty(file))
			{
				return Task.FromResult<Bitmap>(null);
			}
			if (File.Exists(file))
			{
				using (var stream = File.OpenRead(file))
				{
					return Task.FromResult(PngBitmap.Decode(stream));
				}
			}
			if (!IsDrawable(System.IO.Path.GetFileNameWithoutExtension(file)))
			{
				return Task.FromResult<Bitmap>(null);
			}
			int size = (int)(DrawableDp * context.Resources.DisplayMetrics.Density);
			return Task.FromResult(Bitmap.CreateBitmap(size, size, Bitmap.Config.Argb8888));
		}

		private static bool IsDrawable(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(a.GetName().Name + ".Resource+Drawable"))
				.Any(t => t?.GetField(name, BindingFlags.Public | BindingFlags.Static) != null);
		}
	}

	public sealed class StreamImagesourceHandler : IImageSourceHandler
	{
		public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken))
		{
			using (Stream stream = await ((IStreamImageSource)imagesource).GetStreamAsync(cancelationToken).ConfigureAwait(false))
			{
				return stream == null ? null : PngBitmap.Decode(stream);
			}
		}
	}

	public sealed class ImageLoaderSourceHandler : IImageSourceHandler
	{
		public async Task<Bitmap> LoadImageAsync(ImageSource imagesource, Context context, CancellationToken cancelationToken = default(CancellationToken))
		{
			using (Stream stream = await ((IStreamImageSource)imagesource).GetStreamAsync(cancelationToken).ConfigureAwait(false))
			{
				return stream == null ? null : PngBitmap.Decode(stream);
			}
		}
	}

	/// <summary>Reads the size from a PNG header; other formats give null, as an undecodable image does.</summary>
	internal static class PngBitmap
	{
		public static Bitmap Decode(Stream stream)
		{
			var header = new byte[24];
			int read = 0;
			while (read < header.Length)
			{
				int n = stream.Read(header, read, header.Length - read);
				if (n == 0)
				{
					return null;
				}
				read += n;
			}
			if (header[1] != (byte)'P' || header[2] != (byte)'N' || header[3] != (byte)'G')
			{
				return null;
			}
			int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			// The bitmap has the width and height from the header but blank pixels. The library's
			// handlers decode with Android's BitmapFactory, which gives the picture itself and
			// also reads formats other than PNG.
			return Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
		}
	}
}
