/*
 * Keeps an ordered list of expression stores and an index to the current one, and builds clear-all
 * and next/previous field moves on top of them. The list is created on first read, and an
 * out-of-range index makes the current expression null instead of throwing. Field moves add a
 * delta to the index and pass the result to the abstract ChangeActiveFieldTo that subclasses
 * implement.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts
{
	public abstract class ExpressionListContext
		: CurrentExpressionContext, IClearAllActionContext, INextPrevious
	{
		public abstract void ChangeActiveFieldTo(int index);

		public ExpressionListContext() : base() { }
		/// <summary>
		/// Casts the state with as, so a state of another type reaches the callback as null.
		/// </summary>
		public void CurrentExpressionWasChanged(AbstractExpressionUIState newState) {
			OnCurrentExpressionChange(newState as TextExpressionUIState);
		}
		public List<TokenExpressionGenericPropertyStore> Expressions {
			get {
				// Rebuilt on read whenever it is null, so this getter never returns null, even
				// after null is assigned.
				if (_Expressions == null) {
					_Expressions = new List<TokenExpressionGenericPropertyStore>();
				}
				return _Expressions;
			}
			set {
				_Expressions = value;
			}
		}
		private List<TokenExpressionGenericPropertyStore> _Expressions = null;

		#region Index

		public int CurrentExpressionIndex { get; set; }

		public Action<TextExpressionUIState> OnCurrentExpressionChange { get; set; }

		public override TokenExpressionGenericPropertyStore GetCurrentExpression() {
			var index = this.CurrentExpressionIndex;
			var exps = this.Expressions;
			// Example: with 3 expressions, index 3 or -1 gives null.
			if (index >= exps.Count || index < 0) {
				return null;
			}else {
				return exps[index];
			}
		}

		/// <summary>
		/// Each store gets a new empty TokenExpression and sends its notification; the list itself
		/// and the current index stay unchanged.
		/// </summary>
		public virtual void ClearAll() {
			var indexes = this.Expressions;
			foreach (var exp in this.Expressions) {
				var te = new TokenExpression();
				exp.Value = te;
				exp.Notify();
			}
		}

		#endregion
		#region ActionContextIsNextPrevious

		public virtual void ChangeActiveFieldBy(int delta) {
			var startingIndex = this.CurrentExpressionIndex;
			// No range check here: at index 0, PreviousField passes -1 and NextField on the last
			// item passes Count.
			var finalIndex = startingIndex + delta;
			this.ChangeActiveFieldTo(finalIndex);
		}

		#endregion
		#region INextPrevious

		public void NextField() {
			this.ChangeActiveFieldBy(1);
		}

		public void PreviousField() {
			this.ChangeActiveFieldBy(-1);
		}


		#endregion
	}

}
