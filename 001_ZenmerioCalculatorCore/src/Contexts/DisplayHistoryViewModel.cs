/*
 * Adapter between the history list view and the context that owns the current expression. A tap on
 * the left or right of a row is fired to the owner as the key action "history_left" or
 * "history_right", with the tapped expression or answer. Delete requests go to the history store,
 * and the window model comes from the owner.
 */
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Actions;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.ListView;

namespace Zenmerio.Calculator.Core.Contexts {
  internal class DisplayHistoryViewModel : EmptyListSelectionHandler, IGetWindowModel {

    CalculatorHistoryGenericPropertyStore _HistoryStore;

    object StoreLock = new object();

    public DisplayHistoryViewModel(ICurrentExpressionContext owner) {
      this.CurrentExpressionOwner = owner;
    }
    public CalculatorWindowModel GetWindowModel() {
      return this.CurrentExpressionOwner?.GetWindowModel();
    }

    /// <summary>
    /// Built on first read with double-checked locking, so concurrent first reads create one store.
    /// The store holds a default managed list and the current expression owner.
    /// </summary>
    public CalculatorHistoryGenericPropertyStore HistoryStore {
      get {
        if (_HistoryStore == null) {
          lock (StoreLock) {
            if (_HistoryStore == null) {
              var data = ManagedLists.DefaultManagedList();
              _HistoryStore = new CalculatorHistoryGenericPropertyStore(data, this.CurrentExpressionOwner);
            }
          }
        }
        return _HistoryStore;
      }
      set {
        _HistoryStore = value;
      }
    }

    ICurrentExpressionContext CurrentExpressionOwner {
      get;
      set;
    }
    public TokenExpressionGenericPropertyStore CurrentExpression {
      get {
        return CurrentExpressionOwner.GetCurrentExpression();
      }
    }

    public void TappedLeft(TokenExpression expression) {
      var action = new KeyAction("history_left");
      this.CurrentExpressionOwner.FireAction(action, expression);
    }
    public void TappedRight(IWrapper answer) {
      var action = new KeyAction("history_right");
      this.CurrentExpressionOwner.FireAction(action, answer);
    }
    /// <summary>
    /// Forwards the row index to the history store, which decides whether that row may be deleted.
    /// </summary>
    public override bool CanDeleteRow(int rowIndex) {
      var data = false;
      var store = this.HistoryStore;
      if (store != null) {
        data = store.CanDeleteRow(rowIndex);
      }
      return data;
    }

    public override bool DeleteRow(int rowIndex) {
      var data = false;
      var store = this.HistoryStore;
      if (store != null) {
        data = store.DeleteRow(rowIndex);
      }
      return data;
    }
    public ListViewModel GetModel() {
      throw new Zenmerio.Common.Debugging.BreakingException();
    }
  }
}
