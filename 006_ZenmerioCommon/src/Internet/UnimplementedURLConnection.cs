/*
 * Acts as a connection that never fetches anything. It always reports the Failed state, a null
 * response stream and a fixed failure message. Go invokes the completion callback directly with
 * this object.
 */
using System;
using System.IO;

namespace Zenmerio.Common.Internet
{
    public class UnimplementedURLConnection : IURLConnection
    {
        public string RequestURL { get; private set; }

        public UnimplementedURLConnection(string url, Action<IURLConnection> completionCallback)
        {
            RequestURL = url;
            CompletionCallback = completionCallback;
        }

        /// <summary>
        /// The parameterless form uses an empty URL and ActionFactory.TypedNoOp as the callback.
        /// </summary>
        public UnimplementedURLConnection() : this("", new Action<IURLConnection>(ActionFactory.TypedNoOp))
        {
        }

        public string GetURL()
        {
            return RequestURL;
        }

        public Stream GetResponseData()
        {
            return null;
        }

        public string GetFailureReason()
        {
            return "Front end is returning an UnimplementedURLConnectionFactory object";
        }

        public URLConnectionState GetState()
        {
            return URLConnectionState.Failed;
        }

        public void Go()
        {
            // The callback runs before Go returns, on the thread that called Go.
            CompletionCallback(this);
        }

        public Action<IURLConnection> CompletionCallback { get; set; }
    }
}
