/*
 * A list row for one user equation. It keeps the equation, its position and the window model taken
 * at construction, draws itself in a colour chosen from its position, and opens that equation's
 * own screen when selected.
 */
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Navigation;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Graphics;
using System;
using System.Linq;

namespace Zenmerio.Calculator.Core.ListView
{
    internal class EquationListItem : ListItem
    {
        public CalculatorWindowModel Window { get; set; }
		public EquationListItem(UserEquation equation, IGetWindowModel window, int index, UserExpressionDisplayType displayType)
		{
			Equation = equation;
            Index = index;
            Window = window.GetWindowModel();
            DisplayType = displayType;
		}
        public UserExpressionDisplayType DisplayType { get; set; }
        public EquationListItem(IndexedUserEquation eqn, IGetWindowModel window, UserExpressionDisplayType displayType) : this(eqn.Equation, window, eqn.Index, displayType)
        {

        }
		public int Index { get; set; }
		public UserEquation Equation { get; set; }
        /// <summary>
        /// Index is read here, not at construction, so a row builder that changes Index after
        /// creating the row also changes the colour drawn.
        /// </summary>
        public override IElement CreateRawElement(IElement parent)
        {
            int index = Index;
            var color = UserExpressionStore.UserEquationColor(null, index);
            return new EquationListItemElement(parent, Window, Equation, color, true, DisplayType);
        }
        private EquationContext CreateEquationContext(IWindowScreenContext parent)
        {
            var eqn = Equation;
            return EquationContext.New(parent, eqn);
        }
        public override ContextAction GetSelectionAction()
        {
            // The EquationContext is built only when the push happens, from whatever Equation
            // holds at that moment.
            return ContextActions.Push<IWindowScreenContext>((parent) => CreateEquationContext(parent));
        }
        public object GetInfo()
        {
            return null;
        }
	}
}
