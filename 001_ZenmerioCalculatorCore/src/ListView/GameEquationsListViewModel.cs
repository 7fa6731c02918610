/*
 * A game variant of the equations list that alters only the minimum row height: the first row
 * grows to make room for the game's buttons and margin, and later rows give up part of that.
 */
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using System.Collections.Generic;
using static Zenmerio.Calculator.Core.Graphics.GuessMyFunctionGame.GameEquationListItemElement;

namespace Zenmerio.Calculator.Core.ListView
    {
    using Zenmerio.Calculator.Core.Graphics;
    using Zenmerio.Common.Graphics.ListView.Factories;

    internal class GameEquationsListViewModel : EquationsListViewModel
        {
        public GameEquationsListViewModel(IElement parent, IEnumerable<IListItem> items, IListSelectionHandler handler)
            : base(parent, items, handler)
            {
            }

        public override float GetMinimumRowHeight(int iRow)
            {
            float baseResult = base.GetMinimumRowHeight(iRow);
            float extra = GetButtonCombinedHeightAndLowerMargin();
            // With a base height of 60 and an extra of 30, row 0 needs 90 and every other row
            // needs 50; the value is then rounded.
            var calculated = iRow == 0 ? baseResult + extra : baseResult - extra / 3;
            var result = calculated.RoundToFloat();
            return result;
            }
        }
    }
