using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Zenmerio.Common
{
	public static class Enumerables
	{
		public static IEnumerable<T> Singleton<T>(T item)
		{
			yield return item;
		}

		/// <summary>
		/// The first item, then the rest.
		/// </summary>
		public static IEnumerable<T> Prepend<T>(IEnumerable<T> rest, T first)
		{
			yield return first;
			foreach (var item in rest)
			{
				yield return item;
			}
		}

		/// <summary>
		/// length complex numbers, 1 at oneIndex and 0 elsewhere.
		/// </summary>
		public static IEnumerable<Complex> ComplexUnitVector(int length, int oneIndex)
		{
			return FromFunction(length, i => i == oneIndex ? Complex.One : Complex.Zero);
		}

		/// <summary>
		/// f(0) ... f(n - 1).
		/// </summary>
		public static IEnumerable<T> FromFunction<T>(int n, Func<int, T> f)
		{
			return Enumerable.Range(0, n).Select(f);
		}
	}
}
