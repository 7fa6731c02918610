/*
 * A settings list row drawn from a drawer model. Selecting it runs a stored action taking the
 * screen context. Its element draws the model with an accessory and lays an invisible button over
 * it that reports front-end selection.
 */
using System;
using System.Drawing; 


using Zenmerio.Common.Graphics;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Navigation;


namespace Zenmerio.Common.Graphics.ListView {
	public class SelectableSettingsListItem : DrawerModelListItem {

        public SelectableSettingsListItem(IDrawerModel text, Action<IScreenContext> selectionAction) : base(text) {
            SelectionAction = selectionAction; 
        }

        /// <summary>
        /// Called as indirectly as possible, depending on what's needed.
        /// </summary>
        /// <value>The selection action.</value>
        public Action<IScreenContext> SelectionAction { get; set; } 

        /// <summary>
        /// Wraps whatever action is stored at call time in a new ConcreteContextAction. Changing
        /// SelectionAction later affects only later calls.
        /// </summary>
        public override ContextAction GetSelectionAction() {
            Action<IScreenContext> action = SelectionAction;
            ContextAction result = new ConcreteContextAction(action);
            return result;
        }
        
		/// <summary>
		/// Decorates the default drawer with this item's accessory type, and builds the drawn
		/// content with the overlay as its parent. Pressing the overlay calls FrontEndWasSelected.
		/// </summary>
		public override IElement CreateRawElement (IElement parent) {
			IDrawerModel text = Model;
			IDrawer drawer = FamilyDrawers.Default;
            AccessoryType accType = GetAccessoryType();
            IDrawer withAccessory = Drawers.DrawerWithAccessory(accType, drawer);
			Action stringAction = FrontEndWasSelected;
			return new InvisibleButtonOverlayElement(parent, overlay => DrawerElements.FromModel(overlay, text, withAccessory), stringAction);
		}



	}
}
