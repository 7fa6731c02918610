/*
 * Builds a list row element for the guessing game that shows a user equation and carries a button
 * created from the shared list context.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame
{
    internal partial class GameEquationListItemElement
    {
        public GameEquationListItemElement(
                UserEquation equation,
                Color textColor,
                GameEquationListContext context
            )
            :
            base(
                equation,
                textColor,
                false
                )
        {
            // Context is assigned before CreateButton is called with the same context object, so
            // the row and that call share one list context.
            this.Context = context;
            this.CreateButton(context);
         }

        public GameEquationListContext Context { get; set; }
        public NewFunctionButtonElement Button
        {
            get;
            set;
        }
    }
}
