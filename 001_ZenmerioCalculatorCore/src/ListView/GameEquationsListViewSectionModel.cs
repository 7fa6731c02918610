/*
 * Provides a no-op list selection handler and a game equation section model whose row heights
 * reserve room for a button in the first row.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.Equations;
using Zenmerio.Calculator.Core.Contexts;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Collections;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.ListView
{
    /// <summary>
    /// Ignores every selection and reports false for accessory taps and row deletion; the methods
    /// are virtual so subclasses can enable one behaviour at a time.
    /// </summary>
    public class EmptyListSelectionHandler
        :
        IListSelectionHandler
    {
        public virtual void SelectItem(IListItem selectedItem, int position, object data = null)
        {
            //do nothing
        }
        public virtual bool AccessoryButtonTapped(IListItem item, int position)
        {
            return false;
        }
        public virtual bool CanDeleteRow(int rowIndex)
        {
            return false;
        }
        public virtual bool DeleteRow(int rowIndex)
        {
            return false;
        }
    }

    public class GameEquationsListViewSectionModel
        :
        EquationsListViewSectionModel
    {
        public GameEquationsListViewSectionModel(
            IEnumerable<IListItem> items,
            TitleBarInfo info,
            IListSelectionHandler handler
            )
            :
            base(
                items,
                info,
                handler
                )
        {
            
        }
        /// <summary>
        /// Row 0 gets the button's combined height and lower margin added to the base height, and
        /// every other row is shortened by a third of it. With a base of 60 and a button of 30, row
        /// 0 is 90 and row 1 is 50, then RoundToFloat rounds the result.
        /// </summary>
        public override float GetMinimumRowHeight(int iRow)
        {
            var otherHeight = base.GetMinimumRowHeight(iRow);


            var buttonHeight = Graphics.GuessMyFunctionGame.GameEquationListItemElement.GetButtonCombinedHeightAndLowerMargin();
            float retval;
            if (iRow == 0)
            {
                retval = otherHeight + buttonHeight;
            }
            else
            {
                retval = otherHeight - buttonHeight / 3;
            }
            return retval.RoundToFloat();
        }
    }
}
