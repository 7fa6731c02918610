/*
 * Connects the calculator's history list to the expression context that owns it. Row deletion
 * queries go to a history store that is created on first use. Taps on the left or right part of a
 * row become key-press actions fired through the owner.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using MathNet.Numerics;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Actions;

using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class DisplayHistoryContext : IListSelectionHandler
    {
		public DisplayHistoryContext (ICurrentExpressionContext owner)
		{
			CurrentExpressionOwner = owner;
		}
		CalculatorHistoryGenericPropertyStore _HistoryStore;
		
		/// <summary>
		/// The store is built lazily from the default managed list and the owner, so the owner
		/// passed to the constructor is what the store gets. A setter can replace the store, and
		/// setting it to null makes the next read build a fresh one.
		/// </summary>
		internal CalculatorHistoryGenericPropertyStore HistoryStore {
			get {
				if (_HistoryStore == null) {
					var managedList = ManagedLists.DefaultManagedList ();
					_HistoryStore = new CalculatorHistoryGenericPropertyStore (managedList, CurrentExpressionOwner);
				}
				return _HistoryStore;
			}
			set { _HistoryStore = value; }
		}
		ICurrentExpressionContext CurrentExpressionOwner{
			get;
			set;
		}
		public TokenExpressionGenericPropertyStore CurrentExpression {
			get {
				return CurrentExpressionOwner.GetCurrentExpression();
			}
		}
		#region IListItemSelector impl
		/// <summary>
		/// Fires a "history_left" key press carrying the tapped expression. What happens next is
		/// decided by the owner's action handling.
		/// </summary>
		public void TappedLeft (TokenExpression expression)
		{
			var This = CurrentExpressionOwner;
			This.FireAction(new KeyPress ("history_left"), expression);
		}
		/// <summary>
		/// Works like TappedLeft, but sends "history_right" with the wrapped answer as the payload.
		/// </summary>
		public void TappedRight (IWrapper answer)
		{
			var This = CurrentExpressionOwner;
			This.FireAction(new KeyPress("history_right"), answer);
		}
		#endregion

        #region IListSelectionHandler implementation

        public ListViewSectionModel GetModel ()
        {
            throw new NotImplementedException ();

        }

        public void SelectItem (IListItem selectedItem, int position, object data = null)
        {
        }
        public bool AccessoryButtonTapped (IListItem item, int position)
        {
            return false;
        }
        /// <summary>
        /// Both row queries delegate to HistoryStore, so the first call creates the store if none
        /// was set.
        /// </summary>
        public bool CanDeleteRow (int rowIndex)
        {
            return HistoryStore.CanDeleteRow (rowIndex);
        }
        public bool DeleteRow (int rowIndex)
        {
            return HistoryStore.DeleteRow (rowIndex);
        }

        #endregion
    }
}
