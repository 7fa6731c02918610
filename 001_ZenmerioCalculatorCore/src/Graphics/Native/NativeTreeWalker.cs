/*
 * Static helpers that walk a tree of native elements depth first, handling each element before its
 * children. They also clear layout caches before a new layout pass.
 */
using System.Linq;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
    public static class NativeTreeWalker
    {
		public static void UpdateLayout (INativeElement nativeElement)
		{
			var i = nativeElement;
			i.UpdateLayoutFromModel ();
			var children = i.GetNativeElementChildrenForTreeWalk ();
			foreach (var child in children) {
				UpdateLayout (child);
			}
		}
		public static void DidCreateTree (INativeElement nativeElement)
		{
			nativeElement.DidCreate ();
			var children = nativeElement.GetNativeElementChildrenForTreeWalk ();
			foreach (var child in children) {
				DidCreateTree (child);
			}
		}
		/// <summary>
		/// Window and title-bar wrappers only clear their own caches and are then stepped through
		/// to their content. The full subtree of whatever remains is cleared only if that element
		/// already has a layout.
		/// </summary>
		public static void ElementWillLayout (Framework.IElement element)
		{
			if (element is WindowElement) {
				element.ClearAllCaches ();
				element = (element as WindowElement).Content;
			}
			if (element is TitleBarAndScreenContentWrapperElement) {
				element.ClearAllCaches ();
				element = (element as TitleBarAndScreenContentWrapperElement).Content;
			}
			

			if (element.HasLayout) {
				element.ClearAllCachesTree (ElementChildTypes.All);
			}
		}
    }
}
