// Part of the replacements for the outside servers (stubs/Servers): an HTTP server on this machine's
// loopback address that answers GET requests with what its handler makes of the path.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Servers
{
	/// <summary>An answer: status, content type and body.</summary>
	public sealed class Answer
	{
		public int Status = 200;
		public string ContentType = "application/octet-stream";
		public byte [] Body = new byte [0];

		public static Answer NotFound () => new Answer { Status = 404 };
	}

	/// <summary>Serves http://127.0.0.1:port/ until disposed; port 0 takes a free one.</summary>
	public abstract class LoopbackServer : IDisposable
	{
		readonly HttpListener _Listener = new HttpListener ();

		public int Port { get; }

		/// <summary>The address a host mapping points at: 127.0.0.1:port.</summary>
		public string Address => "127.0.0.1:" + Port;

		protected LoopbackServer (int port)
		{
			Port = port != 0 ? port : FreePort ();
			_Listener.Prefixes.Add ("http://127.0.0.1:" + Port + "/");
			_Listener.Start ();
			Task.Run (Serve);
		}

		static int FreePort ()
		{
			var probe = new TcpListener (IPAddress.Loopback, 0);
			probe.Start ();
			var port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop ();
			return port;
		}

		/// <summary>The answer to a GET of the path (unescaped, with its leading '/').</summary>
		protected abstract Answer Get (string path);

		async Task Serve ()
		{
			while (_Listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await _Listener.GetContextAsync ();
				} catch (Exception) {
					return;
				}
				Answer answer;
				try {
					answer = context.Request.HttpMethod == "GET" ? Get (Uri.UnescapeDataString (context.Request.Url.AbsolutePath)) : new Answer { Status = 405 };
				} catch (Exception e) {
					Console.Error.WriteLine (e);
					answer = new Answer { Status = 500 };
				}
				var response = context.Response;
				response.StatusCode = answer.Status;
				response.ContentType = answer.ContentType;
				response.ContentLength64 = answer.Body.Length;
				await response.OutputStream.WriteAsync (answer.Body, 0, answer.Body.Length);
				response.Close ();
			}
		}

		public void Dispose ()
		{
			_Listener.Close ();
		}
	}
}
