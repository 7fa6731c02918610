/*
 * Wraps Android's Java URL connection so shared code can download a URL through the IURLConnection
 * interface. The factory only constructs connections. The caller starts one with Go, which runs
 * NonUIThreadGo on a task. That method copies the whole response into memory and then invokes the
 * completion callback. State, ResponseStream and FailureReason are shared between the download and
 * the getters, so callers should read results in the callback or after State leaves InProgress.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Zenmerio.Common.Internet;
using Java.Net;

namespace Zenmerio.Calculator.Droid
{
    public class AndroidURLConnectionFactory : IURLConnectionFactory
    {
        /// <summary>
        /// Returns an unstarted connection; nothing is fetched until Go is called on it.
        /// </summary>
        public IURLConnection CreateURLConnection(string url, Action<IURLConnection> completionCallback)
        {
            return new AndroidURLConnection(url, completionCallback);
        }
    }

    /// <summary>
    /// Downloads a URL in the background and buffers the whole response in memory, then calls the
    /// callback passed to the constructor, whether the download completed or failed.
    /// </summary>
    public class AndroidURLConnection : IURLConnection
    {
        public AndroidURLConnection(string urlString, Action<IURLConnection> completionCallback)
        {
            URLString = urlString;
            CompletionCallback = completionCallback;
            State = URLConnectionState.NotStarted;
        }

        private Java.Net.URLConnection InnerConnection { get; set; }
        public Action<IURLConnection> CompletionCallback { get; set; }
        public URLConnectionState State { get; set; }
        public string URLString { get; set; }
        public Stream ResponseStream { get; set; }
        public string FailureReason { get; set; }
        public Task DownloadTask { get; set; }

        /// <summary>
        /// The URL is parsed before State becomes InProgress, so a malformed URL goes from
        /// NotStarted straight to Failed through the catch.
        /// </summary>
        public async void NonUIThreadGo()
        {
            try
            {
                var url = new Java.Net.URL(URLString);

                State = URLConnectionState.InProgress;

                InnerConnection = url.OpenConnection();

                var urlConnection = InnerConnection;
                urlConnection.AllowUserInteraction = true;
                // Both timeouts are 5 * 1000 = 5000 ms: one bounds connecting, the other bounds
                // each read.
                urlConnection.ConnectTimeout = 5 * 1000;
                urlConnection.DoInput = true;
                urlConnection.DoOutput = false;
                urlConnection.ReadTimeout = 5 * 1000;
                urlConnection.Connect();

                // Holds the live network stream only while copying; it is swapped for the buffered
                // copy once the loop ends.
                ResponseStream = urlConnection.InputStream;

                // Copies in 0x1000 = 4096-byte chunks until ReadAsync returns 0 at end of stream;
                // a 10,000-byte body takes reads of 4096, 4096 and 1808 bytes.
                var buffer = new byte[0x1000];
                int bytesRead;

                var ms = new MemoryStream();
                while ((bytesRead = (await ResponseStream.ReadAsync(buffer, 0, buffer.Length))) > 0)
                {
                    ms.WriteAsync(buffer, 0, bytesRead);
                    await ms.FlushAsync();
                }
                // Rewinds so a consumer of GetResponseData reads from the first byte rather than
                // from the end.
                ms.Position = 0;

                State = URLConnectionState.Completed;
                ResponseStream = ms;
            }
            catch (Exception ex)
            {
                State = URLConnectionState.Failed;
                FailureReason = ex.Message;
            }
            // Sits after the try/catch so the callback fires on both success and failure; the
            // callback checks GetState to tell which.
            CompletionCallback?.Invoke(this);
        }

        public void Go()
        {
            var task = Task.Factory.StartNew(NonUIThreadGo);

            DownloadTask = task;
        }

        public string GetURL()
        {
            return URLString;
        }

        /// <summary>
        /// Yields the buffered response only in the Completed state; NotStarted, InProgress and
        /// Failed all give null.
        /// </summary>
        public Stream GetResponseData()
        {
            Stream result = null;
            try
            {
                if (State == URLConnectionState.Completed)
                {
                    result = ResponseStream;
                }
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// The download sets this only in its catch, so it stays null unless the download failed.
        /// </summary>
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
