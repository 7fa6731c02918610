/*
 * Flags selecting kinds of element child; AllFrontEnd 7 = Default 1 | ListViewCell 2 |
 * ScrollViewContent 4, and All 15 adds Dummy 8.
 */
using System;

namespace Zenmerio.Common.Graphics
{
	[Flags]
	public enum ElementChildTypes
	{
		None = 0,
		Default = 1,
		ListViewCell = 2,
		ScrollViewContent = 4,
		AllFrontEnd = 7,
		Dummy = 8,
		All = 15
	}
}
