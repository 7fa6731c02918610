/*
 * Picks the first of several alternative models that fits, for measuring or for drawing. Each
 * entry is measured at a width from overflowHandling, but the fit is judged against the full
 * available width and height. Entries are enumerated more than once, so the sequence must yield
 * the same items each time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenmerio.Common.Graphics
{
	public static class IModelDrawerAdditions
	{
		public static SizeF DoUnadjustedMeasureFirstFittingWidth<T>(this IModelDrawer<T> drawer, SizeF available, MeasureWidthEnumOverflowHandling overflowHandling, IEnumerable<T> entries)
			where T : IDrawerModel
		{
			// With no entries the result stays an empty size. When nothing fits, the size of the
			// last entry measured is returned.
			var size = entries.Count();
			SizeF toReturn = default(SizeF);
			int index = 0;
			foreach (var entry in entries)
			{
				var width = overflowHandling.GetMeasureWidth(available.Width, index, size);
				SizeF constricted = new SizeF(width, available.Height);
				toReturn = drawer.DoUnadjustedMeasureImplementation(constricted, entry);
				var fits = (toReturn.Width <= available.Width) && (toReturn.Height <= available.Height);
				if (fits)
				{
					break;
				};
				index++;
			}
			return toReturn;
		}

		public static bool DrawImplementationFirstFitting<T>(this IModelDrawer<T> drawer, GraphicsContext g, RectangleF available, MeasureWidthEnumOverflowHandling overflowHandling, IEnumerable<T> entries)  where T : IDrawerModel
		{
			var toReturn = false;
			var size = entries.Count();
			int index = 0;
			foreach (var entry in entries)
			{
				var width = overflowHandling.GetMeasureWidth(available.Width, index, size);
				SizeF constricted = new SizeF(width, available.Height);
				var measured = drawer.DoUnadjustedMeasureImplementation(constricted, entry);
				var fits = (measured.Width <= available.Width) && (measured.Height <= available.Height);
				// The last entry is drawn even when it does not fit, into the whole available
				// rectangle, and empty input returns false. Because ReferenceEquals is used, an
				// earlier occurrence of that same instance also triggers the draw.
				if (fits || ReferenceEquals(entry, entries.Last()))
				{
					toReturn = drawer.DrawImplementation(g, available, entry);
					break;
				};
				index++;
			}
			return toReturn;
		}
	}
}
