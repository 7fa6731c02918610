/*
 * A list entry for picking a drawer model: the current pick gets AccessoryType.Other, selecting
 * any entry pops navigation once, and its element is built by DrawerElements.FromModel with the
 * constructor's factory.
 */
namespace Zenmerio.Common.Graphics
{
    using Zenmerio.Common.Graphics.ListView;
    using Zenmerio.Common.Navigation;
    class ListPickDetailListItem : DrawerModelListItem
    {
        public AccessoryType MyAccessoryType { get; set; }
        public override AccessoryType GetAccessoryType()
        {
            return MyAccessoryType;
        }

        public ListPickDetailListItem(IDrawerModel dm, bool isCurrent, FamilyDrawer factory) : base(dm, AccessoryType.None, null, null, null)
        {
            // Only the entry built with isCurrent true gets AccessoryType.Other, and every other
            // entry gets None.
            MyAccessoryType = isCurrent ? AccessoryType.Other : AccessoryType.None;
            LeftFactoryGetter = () => { return factory; };
        }

        public override Zenmerio.Common.Navigation.ContextAction GetSelectionAction()
        {
            return new PopOnceNavigationAction();
        }

        public override IElement CreateRawElement(IElement parent)
        {
            var dm = Model;
            var ddf = GetLeftFactory();
            var element = DrawerElements.FromModel(parent, dm, ddf);
            return element;
        }
    }

}
