// Stand-in for the AndroidPlatformServices of Xamarin.Forms.Platform.Android: Forms Core's view of the host.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidHost;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	internal class AndroidPlatformServices : IPlatformServices
	{
		private static readonly HttpClient mHttp = new HttpClient();

		public bool IsInvokeRequired => !MainQueue.IsMainThread;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public string RuntimePlatform => Device.Android;

		public void BeginInvokeOnMainThread(Action action)
		{
			MainQueue.Post(action);
		}

		public Ticker CreateTicker()
		{
			return new AndroidTicker();
		}

		/// <summary>
		/// The loaded assemblies, after loading every assembly of the app's package (the program's
		/// folder), as Android's runtime preloads them, so that a [assembly: Dependency] in a library
		/// the code never names is found too.
		/// </summary>
		public Assembly[] GetAssemblies()
		{
			var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
			foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				AssemblyName name = AssemblyName.GetAssemblyName(path);
				try
				{
					if (!loaded.Contains(name.Name) && !IsFramework(name))
					{
						Assembly.Load(name);
					}
				}
				catch (FileNotFoundException)
				{
					// Not the program's: another program's file in the same folder (the tests' runner).
				}
			}
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		private static bool IsFramework(AssemblyName name)
		{
			string n = name.Name;
			return n == "mscorlib" || n == "netstandard" || n.StartsWith("System") || n.StartsWith("Microsoft");
		}

		public string GetHash(string input)
		{
			return Hex(SHA256.HashData(Encoding.UTF8.GetBytes(input)));
		}

		public string GetMD5Hash(string input)
		{
			return Hex(MD5.HashData(Encoding.UTF8.GetBytes(input)));
		}

		private static string Hex(byte[] bytes)
		{
			return Convert.ToHexString(bytes).ToLowerInvariant();
		}

		/// <summary>Android's text sizes, in scaled pixels.</summary>
		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			switch (size)
			{
				case NamedSize.Micro:
					return 10;
				case NamedSize.Small:
					return 14;
				case NamedSize.Medium:
					return 17;
				case NamedSize.Large:
					return 22;
				case NamedSize.Body:
					return 16;
				case NamedSize.Caption:
					return 12;
				case NamedSize.Header:
					return 96;
				case NamedSize.Title:
					return 24;
				case NamedSize.Subtitle:
					return 16;
				default:
					return 14;
			}
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			HttpResponseMessage response = await mHttp.GetAsync(uri, cancellationToken).ConfigureAwait(false);
			return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false) : null;
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			return new AppDataStore();
		}

		/// <summary>Hands the address to whatever activity views it, as Android does.</summary>
		public void OpenUriAction(Uri uri)
		{
			var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(uri.ToString()));
			Forms.Context.StartActivity(intent);
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			long delay = (long)interval.TotalMilliseconds;
			Action tick = null;
			tick = () =>
			{
				if (callback())
				{
					MainQueue.Post(tick, delay);
				}
			};
			MainQueue.Post(tick, delay);
		}

		public void QuitApplication()
		{
			(Forms.Context as Activity)?.Finish();
		}

		/// <summary>
		/// No views are drawn here, so the size is estimated from the text and font size
		/// (about half an em a character, 1.2 em a line), wrapped to the width given.
		/// </summary>
		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			string text = null;
			double fontSize = 14;
			double padH = 0;
			double minH = 0;
			switch (view)
			{
				case Label label:
					text = label.FormattedText?.ToString() ?? label.Text;
					fontSize = label.FontSize;
					break;
				case Button button:
					text = button.Text;
					fontSize = button.FontSize;
					padH = 16;
					minH = 48;
					break;
				case Entry entry:
					text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
					fontSize = entry.FontSize;
					minH = 48;
					break;
				case Switch _:
					return new SizeRequest(new Size(52, 32));
				default:
					return new SizeRequest(new Size(0, 0));
			}

			var lines = (text ?? string.Empty).Split('\n');
			double width = lines.Max(l => l.Length) * fontSize * 0.5 + padH * 2;
			int count = lines.Length;
			if (!double.IsInfinity(widthConstraint) && widthConstraint > 0 && width > widthConstraint)
			{
				count = lines.Sum(l => Math.Max(1, (int)Math.Ceiling((l.Length * fontSize * 0.5 + padH * 2) / widthConstraint)));
				width = widthConstraint;
			}
			double height = Math.Max(minH, count * fontSize * 1.2);
			return new SizeRequest(new Size(width, height));
		}
	}
}
