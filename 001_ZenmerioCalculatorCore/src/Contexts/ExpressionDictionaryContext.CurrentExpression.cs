/*
 * Declares the current-expression state of the dictionary-based expression context: a string key
 * selects the current expression, subclasses must implement a hook that receives the new UI state
 * when it changes, and a settable callback can be told of changes too.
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
	abstract partial class ExpressionDictionaryContext
	{
		#region IClearAll

		public abstract void CurrentExpressionWasChanged(IExpressionUIState newState);
		/// <summary>
		/// Expression stores keyed by string; null until something assigns it.
		/// </summary>
		private Dictionary<string, TokenExpressionGenericPropertyStore> _Expressions = null;

		public virtual string CurrentExpressionKey { get; set; }

		public Action<AbstractExpressionUIState> OnCurrentExpressionChange { get; set; }

		#endregion
	}

}
