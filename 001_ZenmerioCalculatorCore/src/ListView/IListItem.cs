/*
 * A list row that hands out its element, or the one already built, plus its accessory kind and the
 * actions for accessory and selection.
 */
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
    public interface IListItem : IClearCache
    {
        IElement GetElement();
        IElement GetExistingElement();
        AccessoryType GetAccessoryType();
        ContextAction GetAccessoryAction();
        ContextAction GetSelectionAction();
    }
}
