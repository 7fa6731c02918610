/*
 * Predicates on two enums. Only Drawer elements cannot have a front-end view. Every unregistration
 * mode except NoUnregistration unregisters the top-level element, and only Recursive also
 * unregisters children.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
	public static class ElementTypeAdditions
	{
		public static bool CanHaveFrontEndView(this ElementType type)
		{
			return type != ElementType.Drawer;
		}
	}

	public static class NativeElementUnregistrationHandlingAdditions
	{
		public static bool ShouldUnregisterTopLevel(
			this NativeElementUnregistrationHandling handlingType)
		{
			if (handlingType == NativeElementUnregistrationHandling.NoUnregistration)
			{
				return false;
			}
			return true;
		}

		public static bool ShouldUnregisterChildren(
			this NativeElementUnregistrationHandling handlingType)
		{
			return handlingType
				== NativeElementUnregistrationHandling.Recursive;
		}
	}
}
