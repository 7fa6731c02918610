/*
 * A list item assembled from delegates instead of a subclass. The element, the accessory action
 * and the selection action each come from a replaceable Func. The constructor defaults to no
 * accessory and to NoContextAction for both actions.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.ListView
{
    /// <summary>
    /// list item that gets created with an element getter. 
    /// </summary>
    public class ConcreteListItem : AbstractListItem
    {
        public ConcreteListItem(IElement element)
        {
            // The same element instance is returned on every CreateElement call; assigning
            // ElementGetter changes what later calls produce.
            ElementGetter = () => element;
            AccessoryType = AccessoryType.None;
            // Each call to the default getter creates a new NoContextAction.
            SelectionActionGetter = () => new NoContextAction();
            AccessoryActionGetter = () => new NoContextAction();
        }
        public Func<IElement> ElementGetter { get; set; }
        public override IElement CreateElement()
        {
            return ElementGetter();
        }
        public AccessoryType AccessoryType { get; set; }
        public override AccessoryType GetAccessoryType()
        {
            return AccessoryType;
        }
        public Func<ContextAction> AccessoryActionGetter { get; set; }
        public override ContextAction GetAccessoryAction()
        {
            return AccessoryActionGetter();
        }
        public Func<ContextAction> SelectionActionGetter { get; set; }
        public override ContextAction GetSelectionAction()
        {
            return SelectionActionGetter();
        }
        /// <summary>
        /// Wrapping the argument in a getter makes every later GetAccessoryAction return that same
        /// instance, unlike the defaults, which build a new action per call.
        /// </summary>
        public void SetAccessoryAction(ContextAction action)
        {
            AccessoryActionGetter = () => action;
        }
        public void SetSelectionAction(ContextAction action)
        {
            SelectionActionGetter = () => action;
        }
    }
}
