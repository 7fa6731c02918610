/*
 * A list row that draws its model with the default drawer family and, when selected, runs a
 * callback that receives the item and a screen context of type TContext.
 */
using System;

namespace Zenmerio.Common.Graphics.ListView
{
    public class SelectableSettingsListItem<TContext> : DrawerModelListItem where TContext : class, Contexts.IScreenContext
    {
        public Action<IListItem, TContext> SelectionAction { get; set; }

        public override Navigation.ContextAction GetSelectionAction()
        {
            var selection = SelectionAction;
            // The callback is copied into a local when the action is requested, so reassigning
            // SelectionAction later doesn't change an action already handed out.
            return Navigation.ContextActions.Concrete<TContext>(ctx => selection(this, ctx));
        }

        public SelectableSettingsListItem(IDrawerModel text, Action<IListItem, TContext> selectionAction):base(text)
        {
            SelectionAction = selectionAction;
        }

        public override IElement CreateRawElement(IElement parent)
        {
            var model = Model;
            var factory = FamilyDrawers.Default;
            return DrawerElements.FromModel(parent, model, factory);
        }
    }
}
