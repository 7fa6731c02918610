/*
 * Wraps a sequence of attributes or of plain values into an ArrayAttribute. A null sequence gives
 * null, not an empty array.
 */
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	public static class ArrayAttributes
	{
		public static ArrayAttribute Wrap(IEnumerable<GenericAttribute> entries)
		{
			return entries == null ? null : new ArrayAttribute(entries);
		}

		public static ArrayAttribute WrapGeneric<T>(IEnumerable<T> entries)
		{
			return entries == null ? null : new ArrayAttribute(entries.Select(e => GenericAttributes.Wrap(e)));
		}
	}
}
