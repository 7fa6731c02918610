/*
 * A list view model that runs the base cell preparation and then gives each item that implements
 * IApplyWindowModel this model. It answers window-model requests by forwarding them to the
 * selection handler when that handler can supply one.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;


namespace Zenmerio.Calculator.Core
{
    public class CalculatorListViewModel : ListViewModel, IGetWindowModel
    {
        public CalculatorListViewModel
            (
                IElement parent,
                IEnumerable<IListItem> items,
                IListSelectionHandler listContext
            ) : base
            (
                parent,
                items,
                listContext
            )
        {
        }
        public CalculatorListViewModel
            (
                IElement parent,
                ManagedListWithUpdates<IListItem> items,
                IListSelectionHandler listContext
            ) : base
            (
                parent,
                items,
                listContext
            )
        {
        }
        /// <summary>
        /// Items that do not implement IApplyWindowModel are left unchanged, and the cell index is
        /// not used here.
        /// </summary>
        private void LocalPrepCell
            (
                IListItem item
            )
        {
            var applyWindowModel = item as IApplyWindowModel;
            if (applyWindowModel == null) return;
            applyWindowModel.ApplyWindowModel(this);
        }
        public CalculatorWindowModel GetWindowModel()
        {
            // Returns null when there is no selection handler or the handler does not implement
            // IGetWindowModel.
            var selectionHandler = TryGetSelectionHandler() as IGetWindowModel;
            if (selectionHandler == null) return null;
            return selectionHandler.GetWindowModel();
        }
        protected override Action<IListItem, int> PrepCell(float myWidth)
        {
            // The base preparation is kept and combined with the local step, so cells still get
            // everything the base sets up.
            var baseMethod = base.PrepCell(myWidth);
            Action<IListItem, int> localMethod = (item, n) => LocalPrepCell(item);
            return ActionAdditions.Concat(baseMethod, localMethod);
        }
    }
}
