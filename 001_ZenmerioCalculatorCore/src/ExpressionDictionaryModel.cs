using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Expression fields kept by name (the triangle solver's sides and angles) and the key of the
	/// active one. A copy holds copies of the expressions, so it can serve as an undo snapshot.
	/// </summary>
	internal class ExpressionDictionaryModel
	{
		public Dictionary<string, TokenExpressionGenericPropertyStore> Expressions { get; } = new Dictionary<string, TokenExpressionGenericPropertyStore>();

		public string ActiveFieldModelKey { get; set; }

		/// <summary>
		/// The key the screen marks as active; a model may hide it (null) while it shows a result.
		/// </summary>
		public virtual string ActiveFieldViewModelKey => ActiveFieldModelKey;

		public ExpressionDictionaryModel()
		{
		}

		public ExpressionDictionaryModel(ExpressionDictionaryModel other)
		{
			CopyExpressionsFrom(other, true);
		}

		/// <summary>
		/// Takes the values of the other model's fields into the fields of the same key, and its
		/// active key. With createMissing, a field only the other has is added as a copy; without
		/// it, such a field is skipped.
		/// </summary>
		public virtual void BecomePartialClone(ExpressionDictionaryModel other, bool createMissing)
		{
			CopyExpressionsFrom(other, createMissing);
		}

		private void CopyExpressionsFrom(ExpressionDictionaryModel other, bool createMissing)
		{
			var expressions = Expressions;
			foreach (var kvp in other.Expressions)
			{
				var otherValue = kvp.Value.Value;
				if (expressions.TryGetValue(kvp.Key, out var store))
				{
					store.Value.BecomeClone(otherValue, true, true);
				}
				else if (createMissing)
				{
					expressions[kvp.Key] = TokenExpressionGenericPropertyStores.Create(
						(Action<IGetDisplay<IExpressionUIState>>)null,
						null, otherValue.CloneTokenExpression());
				}
			}
			ActiveFieldModelKey = other.ActiveFieldModelKey;
		}

		/// <summary>
		/// Empties every field; the fields and the active key stay.
		/// </summary>
		public virtual void ClearAll()
		{
			foreach (var store in Expressions.Values)
			{
				store.Value.Clear();
			}
		}
	}
}
