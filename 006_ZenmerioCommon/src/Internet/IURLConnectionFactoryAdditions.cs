/*
 * Adds overloads to any connection factory that create a connection and, when asked, start it at
 * once by calling Go. The overload without a callback passes ActionFactory.TypedNoOp as the
 * completion callback.
 */
using System;

namespace Zenmerio.Common.Internet
{
    public static class IURLConnectionFactoryAdditions
    {
        public static IURLConnection CreateURLConnection(this IURLConnectionFactory factory, string url, bool goImmediately)
        {
            IURLConnection connection = factory.CreateURLConnection(url, new Action<IURLConnection>(ActionFactory.TypedNoOp));

            // When goImmediately is false the connection comes back unstarted, and the caller must
            // call Go later.
            if (goImmediately)
            {
                connection.Go();
            }

            return connection;
        }

        public static IURLConnection CreateURLConnection(this IURLConnectionFactory factory, string url, Action<IURLConnection> completionCallback, bool goImmediately)
        {
            IURLConnection connection = factory.CreateURLConnection(url, completionCallback);

            if (goImmediately)
            {
                connection.Go();
            }

            return connection;
        }
    }
}
