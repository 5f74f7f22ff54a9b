// Stand-in for the maker's air-data server (watch software, map and time-zone data, per model), which
// can't be reached here: a small HTTP server on this machine over a folder that keeps what was
// published. "MODEL/" lists the files held for a model, one "KIND.VERSION" a line; "MODEL/KIND.VERSION"
// is that data. Publish stands for the maker publishing a new version of a kind.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AirDataServer
{
	public sealed class AirDataServer
	{
		private const int DATA_SIZE = 12000;

		private readonly string mFolder;
		private readonly HttpListener mListener = new HttpListener();

		/// <summary>Serves the folder on a free port of this machine.</summary>
		public AirDataServer(string folder)
		{
			mFolder = folder;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			mListener.Prefixes.Add(Url);
			mListener.Start();
			Task.Run(Serve);
		}

		public string Url { get; }

		/// <summary>A new version of a kind of data for a model; it replaces the one held before.</summary>
		public void Publish(string model, string kind, int version)
		{
			string folder = Path.Combine(mFolder, model);
			Directory.CreateDirectory(folder);
			foreach (string old in Directory.GetFiles(folder, kind + ".*"))
			{
				File.Delete(old);
			}
			var data = new byte[DATA_SIZE];
			new Random().NextBytes(data);
			File.WriteAllBytes(Path.Combine(folder, kind + "." + version), data);
		}

		private async Task Serve()
		{
			while (true)
			{
				var context = await mListener.GetContextAsync();
				string path = Path.Combine(mFolder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
				byte[] body = Directory.Exists(path) ? Encoding.UTF8.GetBytes(string.Join("\n", Directory.GetFiles(path).Select(Path.GetFileName)))
					: File.Exists(path) ? File.ReadAllBytes(path) : null;
				context.Response.StatusCode = body != null ? 200 : 404;
				if (body != null)
				{
					await context.Response.OutputStream.WriteAsync(body);
				}
				context.Response.Close();
			}
		}
	}
}
