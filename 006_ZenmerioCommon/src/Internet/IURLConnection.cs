using System;
using System.IO;

namespace Zenmerio.Common.Internet
{
    /// <summary>
    /// One download: Go starts it, and the completion callback runs once it has succeeded or
    /// failed.
    /// </summary>
    public interface IURLConnection
    {
        void Go();
        string GetURL();
        /// <summary>
        /// The downloaded data; null unless the state is Completed.
        /// </summary>
        Stream GetResponseData();
        string GetFailureReason();
        URLConnectionState GetState();
        Action<IURLConnection> CompletionCallback { get; set; }
    }

    public interface IURLConnectionFactory
    {
        IURLConnection CreateURLConnection(string url, Action<IURLConnection> completionCallback);
    }

    public enum URLConnectionState
    {
        NotStarted,
        InProgress,
        Completed,
        Failed
    }
}
