/*
 * Holds ask-mode table settings: x values, an active row index and expression stores, and is
 * created with one store. DoPerformOperation carries the stores and the row through a dictionary
 * operation, while OldLoadExpressionsFromTable reads an older JSON layout from a key-value table.
 * Both build stores by list index through CreateOrUpdateStore.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;
using System;

namespace Zenmerio.Calculator.Core
{
	public partial class AskModeTableSettings : DictionaryOperationTarget
	{
		public const string ActiveRowIndexKey = "TableActiveRowIndex";
		/// <summary>
		/// Read only by OldLoadExpressionsFromTable; the dictionary operation uses the literal key
		/// Expressions instead.
		/// </summary>
		public const string ExpressionsKey = "AskModeTableExpressions";
		
		public List<double> XValues { get; set; }
		public int ActiveRowIndex { get; set; }
		public List<TokenExpressionGenericPropertyStore> Expressions { get; set; }

		public AskModeTableSettings()
		{
			XValues = new List<double>();
			Expressions = new List<TokenExpressionGenericPropertyStore>();
			GrowAskModeExpressionsCountTo(1);
		}

		/// <summary>
		/// Appends default stores until the list holds n, and leaves a list already at or past n
		/// alone. Example: with Count 1 and n 3, it adds stores for indexes 1 and 2.
		/// </summary>
		public void GrowAskModeExpressionsCountTo(int n)
		{
			var exprs = Expressions;
			while (exprs.Count < n) {
				var i = exprs.Count;
				var store = CreateOrUpdateStore (i);
				exprs.Add (store);
			}
		}

		/// <summary>
		/// Reuses the store already at this index when there is one, else makes a default store
		/// whose update callback does nothing; the settings know no window, so it converts with
		/// none.
		/// </summary>
		internal TokenExpressionGenericPropertyStore CreateOrUpdateStore(int index, TokenExpression te = null)
		{
			var f = Expressions.SafeEntry (index) ?? TokenExpressionGenericPropertyStores.Default (state => DummyUpdateExpression (index, state), null);
			if (te != null) {
				// The store object stays the same and only its value takes a clone of te.
				f.Value.BecomeClone(te, true, true);
			}
			return f;
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			var rd = op.Target;
			var expressions = Expressions;
			var e0 = rd.ArrayForKey("Expressions").Count;
			// Each store is written as its expression's encoding string and read back by decoding
			// that string into the store at the same index.
			Expressions = op.PerformArrayList(
				expressions,
				expr => new StringAttribute(expr.Value?.Encoding, false),
				(attr, i) => CreateOrUpdateStore(i, TokenExpression.Decode(attr.PayloadString())),
				"Expressions",
				attr => attr.IsNullOrEmptyStringAttribute());
			ActiveRowIndex = op.PerformInt(ActiveRowIndex, ActiveRowIndexKey, 0);
		}

		public void OldLoadExpressionsFromTable(IFlexibleDictionary table)
		{
			var s = table.StringForKey(ExpressionsKey, (string)null);
			// A missing key or an empty decoded list keeps the current expressions; only a
			// non-empty list clears and rebuilds them.
			if (s != null) {
				var exprs = JsonConvertAdditions.DeserializeExpressionObject<List<TokenExpression>>(s);
				if (!exprs.IsNullOrEmpty()) {
					Expressions.Clear();
					foreach (var v in exprs) {
						var i = Expressions.Count();
						var store = CreateOrUpdateStore (i, v);
						if (!Expressions.Contains (store)) {
							Expressions.Add (store);
						}
					}
				}
			}
			// Read even when no expressions were found, and defaults to row 0.
			ActiveRowIndex = table.IntForKey (ActiveRowIndexKey, 0);
		}

		private void DummyUpdateExpression(int index, IGetDisplay<IExpressionUIState> state)
		{
			
		}

		private TokenExpressionGenericPropertyStore CreateStoreFromAttribute(GenericAttribute attr, int i)
		{
			return CreateOrUpdateStore(i, TokenExpression.Decode(attr.PayloadString()));
		}
	}
}
