/*
 * Builds menu items for copying, pasting, undo and redo. The target is stored as the item's
 * context and read back when the item is selected.
 */
using System;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Commands
{
    public static class SpecificCommonMenuItems
    {
		//-----------------------------------------------------------------------
		public static CommonMenuItem CopySpecial(string title, IElement target, string toCopyPasteBuffer)
		{
			Action<IElement> selection = (theTarget) =>
			{
				// This string is fixed when the item is built, while the overload below calls its
				// function only when the item is selected.
				WJOperatingSystem.Current.SetCopyPasteBufferContents(toCopyPasteBuffer, theTarget);
			};

			return CommonMenuItems.ForElement(title, target, selection, null);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem CopySpecial(string title, IElement target, Func<string> toCopyPasteBuffer)
		{
			Action<IElement> selection = (theTarget) =>
			{
				WJOperatingSystem.Current.SetCopyPasteBufferContents(toCopyPasteBuffer(), theTarget);
			};

			return CommonMenuItems.ForElement(title, target, selection, null);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem CopyFrom<T>(T target) where T: class, IGetCopyTextObject, IGetNativeObject
		{
			CommonMenuItem ret = null;

			// A null target gives no item; the method returns null.
			if(AnyType.ReturningNullCheck(target))
			{
				Action<CommonMenuItem> selection = (itm) =>
				{
					var context = itm.GetContext<T>();
                    // The context object is passed as the argument to its own copy method.
                    context.CopyToCopyPasteBuffer(context);
				};

				ret = CommonMenuItems.Create("Copy", selection, target, null, null, "c");
			}

			return ret;
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem PasteTo<T>(T target) where T : class, IGetPasteTo, IGetNativeObject
		{
			Action<CommonMenuItem> selection = (itm) =>
			{
				var context = itm.GetContext<T>();
				// The paste task is handed to DoNotAwait rather than awaited, so the selection
				// handler returns without waiting for it.
				context.PasteFromOsBuffer(context).DoNotAwait();
			};

			return CommonMenuItems.Create("Paste", selection, target, null, null, "v");
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem Undo(IGetUndoRedo target)
		{
			Action<CommonMenuItem> selection = (itm) =>
			{
				var context = itm.GetContext<IGetUndoRedo>();
                // The undo manager is looked up from the context at selection time; the shortcuts
                // here are "z" for undo and "y" for redo.
                context.GetUndoRedo().TryUndo();
			};

            return CommonMenuItems.Create("Undo", selection, target, null, null, "z");
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem Redo(IGetUndoRedo target)
		{
			Action<CommonMenuItem> selection = (itm) =>
			{
				var context = itm.GetContext<IGetUndoRedo>();
                context.GetUndoRedo().TryRedo();
			};

			return CommonMenuItems.Create("Redo", selection, target, null, null, "y");
		}
    }
}
