/*
 * Hands out connections produced by a stored delegate and attaches the caller's completion
 * callback to each one.
 */
using System;

namespace Zenmerio.Common.Internet
{
    public class ConstantURLConnectionFactory : IURLConnectionFactory
    {        
        private Func<IURLConnection> ConnectionGetter { get; set; }

        public ConstantURLConnectionFactory(Func<IURLConnection> connectionGetter)
        {
            ConnectionGetter = connectionGetter;
        }

        public IURLConnection CreateURLConnection(string url, Action<IURLConnection> completionCallback)
        {
            // The url argument is not used here, so the delegate alone decides which connection
            // comes back.
            IURLConnection connection = ConnectionGetter();
            connection.CompletionCallback = completionCallback;
            return connection;
        }
    }
}
