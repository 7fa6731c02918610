/*
 * Builds CommonMenuItem instances. String titles are turned into attributed strings in the menu
 * font and black. The element, copy and undo helpers pass their target as the item's context, and
 * the selection reads it back through Context when it is chosen.
 */
using System;

using Zenmerio.Common.Graphics;

namespace Zenmerio.Common.Commands
{
    public static class CommonMenuItems
    {
        //-----------------------------------------------------------------------
        private static AttributedString ToAttributed(string str)
		{
            // Every string title gets the menu font and black text.
            var font = CommonFonts.Menu();
            return new AttributedString(str, font, System.Drawing.Color.Black);
        }

        //-----------------------------------------------------------------------
        public static CommonMenuItem Create(AttributedString title, Action<CommonMenuItem> selection, object context = null, string toolTip = null, string alternate = null, string keyboardShortcut = null)
        {
			return new CommonMenuItem(title, selection, context, toolTip, keyboardShortcut);
        }

		//-----------------------------------------------------------------------
		public static CommonMenuItem Create(string title, Action<CommonMenuItem> selection, object context = null, string toolTip = null, string alternate = null, string keyboardShortcut = null)
		{
			// When a tooltip is given and the operating system cannot show menu tooltips,
			// alternate replaces the title. If alternate is null, the title stays. The tooltip is
			// still passed on.
			if(toolTip != null)
			{
				if(!WJOperatingSystem.Current.CanDisplayMenuTooltips())
				{
					title = (alternate ?? title);
				}
			}

            return Create(ToAttributed(title), selection, context, toolTip, alternate, keyboardShortcut);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem Create(AttributedString title, Action selectionAction)
		{
			// Adapts a parameterless action; the item passed to it is ignored.
			Action<CommonMenuItem> action = (itm) => { selectionAction(); };
			return CommonMenuItems.Create(title, action);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem CreateSubmenu(AttributedString title, AttributedString submenuTitle, System.Collections.Generic.IEnumerable<ICommonMenuItem> children)
		{
			var menu = CommonMenus.FromTitleAndItems(submenuTitle, children);
			// The item has no selection callback. Its child menu is marked non-recursive, so
			// GetChildMenu returns it for either argument.
			var mi = new CommonMenuItem(title, null, null, null, null);
            mi.SetChildMenu(menu, false);
            return mi;
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem ForElement(string title, IElement target, Action<IElement> selection, string keyboardShortcut = null)
		{
			Action<CommonMenuItem> action = (actionContext) =>
			{
				// The context is read when the item is selected. It is null if the target was not
				// an IElement or is no longer alive.
				selection(actionContext.Context as IElement);
			};

            return CommonMenuItems.Create(ToAttributed(title), action, target, null, null, keyboardShortcut);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem ForElement(AttributedString title, IElement target, Action<IElement> selection, string toolTip = null)
		{
			Action<CommonMenuItem> action = (actionContext) =>
			{
				selection(actionContext.Context as IElement);
			};

            return CommonMenuItems.Create(title, action, target, toolTip);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem TextOnly(string text)
		{
			// Both the selection and the context are null, so selecting this item does nothing.
			return CommonMenuItems.Create(text, null);
		}

		//-----------------------------------------------------------------------
		public static CommonMenuItem Undo(IUndoRedo target)
		{
			Action<CommonMenuItem> action = (itmContext) =>
			{
                // The target is recovered from the item's context at selection time; the shortcut
                // given is "z".
                var context = itmContext.GetContext<IUndoRedo>();
                context.TryUndo();
			};

			return CommonMenuItems.Create("Undo", action, target, null, null, "z");
		}
    }
}
