/*
 * Extension methods that read single flag bits of ElementChildTypes from its value cast to byte
 * and map the unregistration handling mode to two decisions. Bits 0 to 3, values 1, 2, 4 and 8,
 * mean default, list view cell, scroll view content and dummy children.
 */
using Zenmerio.Common.Gestures;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
	internal static class ElementChildTypesAdditions
	{
		public static bool HasDefault(this ElementChildTypes childTypes)
		{
			return (byte)childTypes % 2 == 1;
		}
		public static bool HasListViewCell(this ElementChildTypes childTypes)
		{
			// Taking the value modulo 4 and shifting right by one isolates bit 1: for 6, 6 % 4 = 2
			// and 2 >> 1 = 1, so the result is true.
			return (byte)childTypes % 4 >> 1 == 1;
		}
		public static bool HasScrollViewContent(this ElementChildTypes childTypes)
		{
			return (byte)childTypes % 8 >> 2 == 1;
		}
		public static bool HasDummy(this ElementChildTypes childTypes)
		{
			return (byte)childTypes % 16 >> 3 == 1;
		}
	}
	internal static class ElementTypeAdditions
	{
		public static bool CanHaveFrontEndView(this ElementType type)
		{
			// Returns true for every element type.
			return true;
		}
	}
	internal static class NativeElementUnregistrationHandlingAdditions
	{
		public static bool ShouldUnregisterTopLevel(this NativeElementUnregistrationHandling handlingType)
		{
			// Any mode other than None unregisters the top-level native element, while only
			// Recursive also unregisters children.
			if (handlingType != NativeElementUnregistrationHandling.None)
			{
				return true;
			}

			return false;
		}
		public static bool ShouldUnregisterChildren(this NativeElementUnregistrationHandling handlingType)
		{
			if(handlingType == NativeElementUnregistrationHandling.Recursive)
			{
				return true;
			}
			return false;
		}
	}
}
