/*
 * Bit flags naming what to refresh; combined values are ORs, e.g. FrameBackgroundDraw 7 =
 * Background 1 | Draw 2 | Frame 4, and All 127 sets every flag up to Visibility 64.
 */
using System;
namespace Zenmerio.Common.Graphics
{
	[Flags]
	public enum InvalidationType
	{
		None = 0x0000,
		Background = 0x0001,
		Draw = 0x0002,
		Frame = 0x0004,

		FrameBackgroundDraw = 0x0007,

		ScrollPosition = 0x0008,

		FrameBackgroundDrawScroll = 0x000f,// = 15

		ListCells = 0x0010,

		FrameBackgroundDrawScrollListCells = 0x001f,// = 31

		ListSelection = 0x0020,

		FrameBackgroundDrawScrollListSelection = FrameBackgroundDrawScroll | ListSelection,// 0x002f = 47

		FrameBackgroundDrawListAll = FrameBackgroundDrawScroll | ListSelection | ListCells,//0x003f = 63

		Visibility = 0x0040,

		All = 0x007f//127
	}
}
