/*
 * Builds CommonMenu objects from a title and items, setting plain-text titles in the menu font,
 * and yields ready-made pairs of copy/paste and undo/redo items for a target.
 */
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
	public static class CommonMenus
	{
		public static CommonMenu FromTitleAndItems(string title, params ICommonMenuItem[] items)
		{
			var font = CommonFonts.Menu();
			return FromTitleAndItems(new AttributedString(title, font), items);
		}

		public static CommonMenu FromTitleAndItems(this AttributedString title, params ICommonMenuItem[] items)
        {
			return new CommonMenu(title, items);
        }

		public static CommonMenu FromTitleAndItems(this AttributedString title, IEnumerable<ICommonMenuItem> items)
        {
			return new CommonMenu(title, items);
        }

		public static CommonMenu FromTitleAndItems(string title, IEnumerable<ICommonMenuItem> items)
		{
			// The sequence is turned into an array so that the call binds to the params overload,
			// which sets the title in the menu font.
			return FromTitleAndItems(title, items.ToArray());
		}
	}

	public static class CommonMenuItemEnumerables
    {
		public static IEnumerable<CommonMenuItem> GetCopyPasteMenuItems<T>(T target) where T: class, IGetCopyTextObject, IGetPasteTo, IGetNativeObject
        {
			var copy = SpecificCommonMenuItems.CopyFrom(target);
			var paste = SpecificCommonMenuItems.PasteTo(target);
			// Both items are built on the first step of enumeration, before either is yielded.
			yield return copy;
			yield return paste;
		}

		public static IEnumerable<CommonMenuItem> GetUndoRedoMenuItems(IGetUndoRedo target)
		{
			var undo = SpecificCommonMenuItems.Undo(target);
			yield return undo;
			// The redo item is created only when enumeration moves past the undo item, so a caller
			// that takes only the first item never builds it.
			var redo = SpecificCommonMenuItems.Redo(target);
			yield return redo;
		}
	}
}
