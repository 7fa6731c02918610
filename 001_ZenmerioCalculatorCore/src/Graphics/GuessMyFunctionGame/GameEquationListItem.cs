/*
 * A list row for one equation in the guess-my-function game. It passes the equation to the base
 * list item with index 0 and list display, keeps the game context and the window model, and
 * creates a GameEquationListItemElement coloured by the item's Index. Selecting the row does
 * nothing.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Navigation;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
	class GameEquationListItem : EquationListItem
	{
		public GameEquationListContext Context { get; set; }

		public GameEquationListItem(UserEquation equation, IGetWindowModel window, GameEquationListContext context)
			: base(equation, window, 0, UserExpressionDisplayType.List)
		{
			Context = context;
			// The base constructor receives the window getter; the resolved window model is also
			// stored here for CreateRawElement.
			Window = window.GetWindowModel();
		}

		public override IElement CreateRawElement(IElement parent)
		{
			var i = Index;
			// The colour is looked up from the item's current Index when the element is built, so
			// it follows the row's position.
			var color = UserExpressionStore.UserEquationColor(null, i);
			var itemContext = Context;
			return new GameEquationListItemElement(parent, Window, Equation, color, itemContext);
		}

		public override Zenmerio.Common.Navigation.ContextAction GetSelectionAction()
		{
			// Selection yields a NoContextAction, so tapping the row does not navigate.
			return new NoContextAction();
		}
	}
}
