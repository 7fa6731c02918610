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
	/// <summary>
	/// Keeps expression fields by string key. A field is created the first time its key is
	/// requested.
	/// </summary>
	public abstract class ExpressionDictionaryContext
		: CurrentExpressionContext, IClearAllActionContext
	{
		public ExpressionDictionaryContext() : base() { }

		#region IClearAll

		public abstract void CurrentExpressionWasChanged(AbstractExpressionUIState newState);

		/// <summary>
		/// The backing dictionary is created lazily, so the getter never returns null, even after
		/// null has been assigned.
		/// </summary>
		public Dictionary<string, TokenExpressionGenericPropertyStore> Expressions {
			get {
				if (_Expressions == null) {
					_Expressions = new Dictionary<string, TokenExpressionGenericPropertyStore>();
				}
				return _Expressions;
			}
			set {
				_Expressions = value;
			}
		}
		private Dictionary<string, TokenExpressionGenericPropertyStore> _Expressions = null;

		public string CurrentExpressionKey { get; set; }

		public Action<AbstractExpressionUIState> OnCurrentExpressionChange { get; set; }

		/// <summary>
		/// A null key gives null. An unknown key creates, stores and returns a new store. Its
		/// callback uses OnCurrentExpressionChange as it was at creation, so later reassignment
		/// does not reach stores that already exist.
		/// </summary>
		public override TokenExpressionGenericPropertyStore GetCurrentExpression() {
			var key = CurrentExpressionKey;
			if (key == null) {
				return null;
			}else {
				var exps = this.Expressions;
				if (exps.ContainsKey(key)) {
					return exps[key];
				}else {
					var action = OnCurrentExpressionChange;
					var prop = TokenExpressionGenericPropertyStore.Create(display => {
						action(display.GetDisplay());
					});
					exps[key] = prop;
					return prop;
				}
			}
		}

		/// <summary>
		/// Every stored field is reset to an empty expression and notified. The keys stay in the
		/// dictionary.
		/// </summary>
		public virtual void ClearAll() {
			var indexes = this.Expressions;
			foreach (var item in this.Expressions.Values) {
				var te = new TokenExpression();
				item.Value = te;
				item.Notify();
			}
		}

		#endregion
	}

}
