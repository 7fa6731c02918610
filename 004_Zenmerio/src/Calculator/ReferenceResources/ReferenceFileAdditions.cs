using System;
using System.IO;
using System.Linq;

namespace Zenmerio.Calculator.ReferenceResources
{
	/// <summary>
	/// Helpers for reading downloaded reference and graphcalc files and naming their folders.
	/// </summary>
	public static class ReferenceFileAdditions
	{
		private static readonly char[] _InvalidFilenameChars = "\\/:*?\"<>|\0".ToCharArray();

		/// <summary>
		/// Replaces each character that a file name may not hold with '_', e.g. "Sin/Cos?" gives
		/// "Sin_Cos_".
		/// </summary>
		public static string ToValidFilename(this string name)
		{
			var chars = name.Select(c => _InvalidFilenameChars.Contains(c) || char.IsControl(c) ? '_' : c).ToArray();
			return new string(chars).Trim();
		}

		/// <summary>
		/// The share of characters below 128, from 0 to 1; an empty string gives 0.
		/// </summary>
		public static double AsciiProportion(this string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return 0;
			}
			return text.Count(c => c < 128) / (double)text.Length;
		}

		/// <summary>
		/// Returns value itself when it already is a TOut, otherwise the result of convert.
		/// </summary>
		public static TOut ReturnOrConvert<TOut, TIn>(this TIn value, Func<TIn, TOut> convert) where TOut : class
		{
			return value as TOut ?? convert(value);
		}

		/// <summary>
		/// Reads the stream from its current position to the end as UTF-8 text, leaving the stream
		/// open.
		/// </summary>
		public static string ReadToEnd(this Stream stream)
		{
			using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8, true, 4096, true))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
