/*
 * Creates connections through the IURLConnectionFactory interface; the static Factory property
 * gives one shared instance, and each call returns a new connection in the NotStarted state.
 */
using System;
using Zenmerio.Common.Internet;

namespace Zenmerio.Common
{
	public class CommonURLConnectionFactory : IURLConnectionFactory
	{
		public static CommonURLConnectionFactory Factory { get; } = new CommonURLConnectionFactory();

		public CommonURLConnectionFactory()
		{
		}

		public IURLConnection CreateURLConnection(string url, Action<IURLConnection> completionCallback)
		{
			return new CommonURLConnection(url, completionCallback);
		}
	}
}
