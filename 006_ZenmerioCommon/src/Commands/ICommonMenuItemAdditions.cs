/*
 * Extension helpers for reading a menu item's title text and typed context, and for routing a
 * selection.
 */
using Zenmerio.Common.Actions;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Common.Commands
{
    public static class ICommonMenuItemAdditions
    {
        //-----------------------------------------------------------------------
        public static string GetTitleString(this ICommonMenuItem item)
        {
            // A null title gives null rather than failing.
            return item.GetTitle()?.Text;
        }

        //-----------------------------------------------------------------------
        public static T GetContext<T>(this ICommonMenuItem item) where T : class
        {
            return item.Context as T;
        }

        //-----------------------------------------------------------------------
        public static void WasSelected(this ICommonMenuItem item)
        {
            // When the context is an IActionContext, the selection is fired as an action on that
            // context. Otherwise, including when there is no context or it has been collected, the
            // item handles the selection itself.
            if(item.Context is IActionContext context)
            {
                var action = new MenuItemSelectedAction(item);
                context.FireAction(action);
            }
            else
            {
                item.HandleSelected();
            }
        }
    }
}
