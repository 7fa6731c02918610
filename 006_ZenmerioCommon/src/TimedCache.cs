/*
 * Holds a class reference that reads as null once the current UTC time reaches the expiration; a
 * helper sets the expiration a number of seconds from now.
 */
using System;

namespace Zenmerio.Common
{
	public class TimedCache<T> where T:class
	{
		T _content {get; set;}
		public DateTime UtcExpiration {get; set;}

		public TimedCache(T content, DateTime expiration)
		{
			_content = content;
			UtcExpiration = expiration;
		}

		public T Content
        {
            get
            {
				T result = null;
				if (_content != null)
                {
					// The expiration is compared with DateTime.UtcNow, so it must be in UTC; at
					// that exact instant the content already reads as null.
					if (DateTime.UtcNow < UtcExpiration)
                    {
						result = _content;
                    }
                }
				return result;
            }
        }
	}

	public static class TimedCaches
    {
		public static TimedCache<T> Seconds<T>(T t, int seconds) where T:class
        {
			var result = new TimedCache<T>(t, DateTime.UtcNow + TimeSpan.FromSeconds(seconds));
			return result;
        }
	}
}
