/*
 * Downloads one URL on a background task and buffers the whole response in memory. Go starts the
 * work, and state then moves from NotStarted to InProgress and ends at Completed or Failed. On
 * failure, a debug string of the exception is kept. The completion callback runs in both cases,
 * after State and the stream or failure reason are set.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Zenmerio.Common.Internet;

namespace Zenmerio.Common
{
	public class CommonURLConnection : IURLConnection
	{
		public Action<IURLConnection> CompletionCallback { get; set; }

		public URLConnectionState State { get; set; }

		public string URLString { get; set; }

		public Stream ResponseStream { get; set; }

		public string FailureReason { get; set; }

		public Task DownloadTask { get; set; }

		public CommonURLConnection(string urlString, Action<IURLConnection> completionCallback)
		{
			this.URLString = urlString;
			this.CompletionCallback = completionCallback;
			this.State = URLConnectionState.NotStarted;
		}

		public async void NonUIThreadGo()
		{
			State = URLConnectionState.InProgress;

			try
			{
				WebRequest request = WebRequest.Create(URLString);
				var response = await request.GetResponseAsync();
				var responseStream = response.GetResponseStream();

				MemoryStream ourStream = new MemoryStream();
				responseStream.CopyTo(ourStream);
				// Rewinds the copy so the caller reads the response from its start.
				ourStream.Position = 0;
				this.ResponseStream = ourStream;
				State = URLConnectionState.Completed;
			}
			catch (Exception e)
			{
				State = URLConnectionState.Failed;
				string reason = e.EverythingDebugString();
				this.FailureReason = reason;
			}
			finally
			{
				this.CompletionCallback(this);
			}
		}

		public void Go()
		{
			Task task = Task.Factory.StartNew(() => {
				NonUIThreadGo();
			});
			// NonUIThreadGo is async void, so this task can finish at its first await, before the
			// download ends; the callback is what marks the end.
			this.DownloadTask = task;
		}

		public string GetURL()
		{
			return URLString;
		}

		public Stream GetResponseData()
		{
			Stream r = null;
			try
			{
				// Before completion, or after a failure, callers get null rather than a partial
				// stream.
				if (State == URLConnectionState.Completed)
				{
					r = ResponseStream;
				}
			}
			catch
			{
			}

			return r;
		}

		public string GetFailureReason()
		{
			return FailureReason;
		}

		public URLConnectionState GetState()
		{
			return State;
		}
	}
}
