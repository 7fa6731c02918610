// Starts one of the replacement servers (stubs/Servers) on this machine's loopback address, until
// standard input ends or a line is entered:
//   dotnet run --project stubs/Servers -- reference-store <port> [<package folder>]
//   dotnet run --project stubs/Servers -- exchange-rates <port> [<rates file>]
// The app reaches it through the host mapping in ANDROID_HOSTS (see README).
using System;
using System.IO;

namespace Servers
{
	public static class Program
	{
		public static int Main (string [] args)
		{
			if (args.Length < 2 || !int.TryParse (args [1], out var port)) {
				Console.Error.WriteLine ("usage: reference-store|exchange-rates <port> [<package folder>|<rates file>]");
				return 2;
			}
			var data = args.Length > 2 ? args [2] : null;
			LoopbackServer server;
			switch (args [0]) {
			case "reference-store":
				server = new ReferenceStore (data ?? Path.Combine (AppContext.BaseDirectory, "Packages"), port);
				break;
			case "exchange-rates":
				server = new ExchangeRates (data ?? Path.Combine (AppContext.BaseDirectory, "rates.txt"), port);
				break;
			default:
				Console.Error.WriteLine ("unknown server " + args [0]);
				return 2;
			}
			using (server) {
				Console.WriteLine (args [0] + " on http://" + server.Address + "/");
				Console.In.ReadLine ();
			}
			return 0;
		}
	}
}
