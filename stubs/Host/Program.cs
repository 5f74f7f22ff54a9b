// The host program: does Android's part of starting the app, then takes touches as text on standard input.
using System;
using System.IO;
using CASIO_Lib;

namespace AndroidHost
{
	public static class Program
	{
		/// <summary>
		/// Arguments: [--data DIR] [--watch MODEL]. The app's data folder is DIR, else
		/// $EDIFICE_DATA, else ./appdata under the current folder. A simulated watch of the model
		/// (default QXMD1) is in range, and its buttons are commands. The air-data server's
		/// stand-in keeps its data in DIR/AirDataServer; "publish KIND VERSION" publishes for the watch's model.
		/// </summary>
		public static int Main(string[] args)
		{
			string dataDir = Environment.GetEnvironmentVariable("EDIFICE_DATA");
			string model = nameof(WatchConstants.WatchModel.QXMD1);
			for (int i = 0; i < args.Length - 1; i++)
			{
				if (args[i] == "--data")
				{
					dataDir = args[i + 1];
				}
				if (args[i] == "--watch")
				{
					model = args[i + 1];
				}
			}
			if (string.IsNullOrEmpty(dataDir))
			{
				dataDir = Path.Combine(Directory.GetCurrentDirectory(), "appdata");
			}

			var host = new HostApp();
			// Each model is a watch of its own: its own address, so that a restart with another model
			// finds a second watch to pair.
			var watchModel = Enum.Parse<WatchConstants.WatchModel>(model, true);
			var watch = new SimulatedWatch.SimulatedWatch(watchModel, "D0:3E:7D:00:00:" + ((int)watchModel + 1).ToString("X2"));
			watch.AddCommands(host.AddCommand);
			var server = new AirDataServer.AirDataServer(Path.Combine(Path.GetFullPath(dataDir), "AirDataServer"));
			Environment.SetEnvironmentVariable("AIRDATA_SERVER", server.Url);
			host.AddCommand("publish", args =>
			{
				if (args.Length < 3 || !Enum.TryParse(args[1], true, out AirData kind) || !Enum.IsDefined(kind) || !int.TryParse(args[2], out int version))
				{
					throw new HostCommandException("publish KIND VERSION: KIND is one of " + string.Join(", ", Enum.GetNames<AirData>()));
				}
				server.Publish(watchModel.ToString(), kind.ToString(), version);
			});
			host.Start(dataDir);
			Console.WriteLine(host.Screen());
			Console.WriteLine(HostApp.Help + " | watch: connect | find | stopwatch [LAP_MS ...] | watchtime MINUTES | battery LEVEL | air-data server: publish KIND VERSION");
			string line;
			while (!host.HasQuit && host.Activity != null && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0)
				{
					continue;
				}
				Console.WriteLine(host.Command(line));
			}
			return 0;
		}
	}
}
