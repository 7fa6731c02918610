/*
 * Reads single bit flags out of an ElementChildTypes value: bits 0 to 3 mean default, list-view
 * cell, scroll-view content and drawer children. For example, 5 (binary 101) has default and
 * scroll-view content but neither list-view cell nor drawer. Negative values read false for every
 * flag, because C# % keeps the sign.
 */
using System.Diagnostics.CodeAnalysis;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Graphics
{
	public static class ElementChildTypesAdditions
	{
		public static bool HasDefault(this ElementChildTypes childTypes)
		{
			bool returnValue = ((int)(childTypes)) % 2 == 1;
			return returnValue;
		}

		public static bool HasListViewCell(this ElementChildTypes childTypes)
		{
			// % 4 keeps bits 0 and 1, and >> 1 leaves bit 1 alone: 2 and 3 give true, 1 gives
			// false.
			bool returnValue = ((int)(childTypes)) % 4 >> 1 == 1;
			return returnValue;
		}

		public static bool HasScrollViewContent(this ElementChildTypes childTypes)
		{
			bool returnValue = ((int)(childTypes)) % 8 >> 2 == 1;
			return returnValue;
		}

		public static bool HasDrawer(this ElementChildTypes childTypes)
		{
			bool returnValue = ((int)(childTypes)) % 16 >> 3 == 1;
			return returnValue;
		}

	}
}
