/*
 * Holds one statistics column as a list of token expressions, serialized with Newtonsoft.Json. Row
 * 0 is the entered title and later rows are data. GetDatum grows the list with empty expressions
 * on demand, while GetExistingDatum never does. Numeric reads evaluate rows from 1 onward, drop
 * NaN and sort the rest. The extension methods below compute variance, load comma-separated values
 * from row 1, and encode each row.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Json;
using Zenmerio.Common;
using Newtonsoft.Json;
using static Zenmerio.Calculator.Core.Expressions.TreeTokens.TokenExpressionEnumerableFactory;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	[JsonObject(MemberSerialization.OptIn, IsReference = true, ItemTypeNameHandling
		= TypeNameHandling.Auto, ItemReferenceLoopHandling
		= ReferenceLoopHandling.Serialize)]
	public class StatDatasetColumn
	{
		/// <summary>
		/// Row 0 is serialized as it is, while later rows pass through HandleStrings first. An
		/// empty list is returned itself.
		/// </summary>
		[JsonProperty("TokenExpressions")]
		public List<TokenExpression> TokenExpressionsForSerialization
		{
			get
			{
				var expressions = TokenExpressions;

				if (expressions.Count == 0)
					return expressions;

				var newExpressions = new List<TokenExpression>();
				bool first = true;

				foreach (var expression in expressions)
				{
					if (first)
					{
						newExpressions.Add(expression);
						first = false;
					}
					else
					{
						var newExpression = ExpressionStringHandlings.TryLex
							.HandleStrings(expression);
						newExpressions.Add(newExpression);
					}
				}

				return newExpressions;
			}
			set
			{
				TokenExpressions = value;
			}
		}

		public List<TokenExpression> TokenExpressions { get; set; }

		private string _DefaultColumnTitle { get; set; }
		[JsonProperty]
		public string DefaultColumnTitle
		{
			get
			{
				return _DefaultColumnTitle;
			}
			set
			{
				if (_DefaultColumnTitle != value)
					_DefaultColumnTitle = value;
			}
		}

		/// <summary>
		/// Reading the title calls GetDatum(0), so on an empty list it adds a blank row 0. An empty
		/// entry falls back to the default title.
		/// </summary>
		public string EnteredOrDefaultTitle
		{
			get
			{
				var entered = GetDatum(0);
				if (entered.IsEmpty)
				{
					return DefaultColumnTitle;
				}
				return entered.GetDisplayString();
			}
		}

		/// <summary>
		/// True when there are no rows or every row, including the title row, is empty.
		/// </summary>
		public bool IsEmpty()
		{
			foreach (var token in TokenExpressions)
			{
				if (!token.IsEmpty)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Used by JSON deserialization; it starts with an empty title and an empty list.
		/// </summary>
		[JsonConstructor]
		public StatDatasetColumn() 
			: this("", new List<TokenExpression>()) {}

		[JsonProperty]
		public PopulationMean PopulationMean { get; set; }
			= PopulationMean.Sample();

		public StatDatasetColumn
			(string defaultTitle, List<TokenExpression> tokenExpressions)
		{
			DefaultColumnTitle = defaultTitle;
			TokenExpressions = tokenExpressions;
		}

		/// <summary>
		/// Appends empty expressions until the index exists. For example, a count of 2 and iRow 4
		/// adds three. A negative index skips the loop and fails on the indexer.
		/// </summary>
		public TokenExpression GetDatum(int iRow)
		{
			var list = TokenExpressions;

			while (list.Count <= iRow)
			{
				CreateTokenExpression();
			}

			return list[iRow];
		}

		/// <summary>
		/// Unlike GetDatum, this never grows the list and returns null past the end.
		/// </summary>
		public TokenExpression GetExistingDatum(int iRow)
		{
			var list = TokenExpressions;

			if (list.Count <= iRow)
			{
				return null;
			}

			return list[iRow];
		}

		public string GetDisplayString(int iRow)
		{
			var element = GetExistingDatum(iRow);
			if (element == null)
			{
				return "";
			}

			return element.GetDisplayString();
		}

		private List<string> GetDisplayStringsWithoutColumnTitle()
		{
			var list = TokenExpressions;
			var result = new List<string>();
			foreach (var token in list)
			{
				var str = token.GetDisplayString();
				result.Add(str);
			}

			return result;
		}

		/// <summary>
		/// The default title is put ahead of every row, including row 0, so the entered title also
		/// appears as the second string.
		/// </summary>
		private List<string> GetAllDisplayStringsIncludingColumnTitle()
		{
			var title = DefaultColumnTitle;
			var result = GetDisplayStringsWithoutColumnTitle();
			result.Insert(0, title);
			return result;
		}

		public List<string> GetDisplayStrings(bool includingColumnTitle)
		{
			if (includingColumnTitle)
			{
				return GetAllDisplayStringsIncludingColumnTitle();
			}

			return GetDisplayStringsWithoutColumnTitle();
		}

		private void CreateTokenExpression()
		{
			var element = new TokenExpression();
			TokenExpressions.Add(element);
		}

		/// <summary>
		/// Skips the title row. Values that evaluate to NaN are dropped, but infinities are kept.
		/// </summary>
		public List<double> GetDataAsSortedDoubles(IGetWindowModel model)
		{
			var list = TokenExpressions;
			var result = new List<double>();
			var evalContext = EvaluationContexts.NullUndefined(model, null, true);

			foreach (var item in list.Skip(1))
			{
				var value = ExpressionEvaluator
					.EvaluateVariableFreeExpressionDouble
					(item, true, evalContext);
				if (!double.IsNaN(value))
				{
					result.Add(value);
				}
			}

			result.Sort();
			return result;
		}
	}

	static class StatDatasetColumnAdditions
	{
		/// <summary>
		/// Takes the mean from the column's PopulationMean setting and applies it to the sorted
		/// numeric data.
		/// </summary>
		public static double GetVariance(this StatDatasetColumn column,
			IGetWindowModel store, VarianceType type)
		{
			var doubles = column.GetDataAsSortedDoubles(store);
			var mean = column.PopulationMean.GetPopulationMean(doubles);
			return doubles.Variance(type, mean);
		}

		/// <summary>
		/// The values are wrapped in braces and decoded as one list, then cloned into rows 1, 2 and
		/// so on. For example, "1,2,3" fills rows 1 to 3. Rows beyond the new data are not cleared.
		/// </summary>
		public static void SetNumericalData(this StatDatasetColumn column,
			string commaSeparatedValues)
		{
			var tokens = TokenExpressionEnumerableFactory.UnwrappedFromList
				(TokenExpression.Decode("{" + commaSeparatedValues + "}"));
			int i = 1;
			foreach (var token in tokens)
			{
				column.GetDatum(i).BecomeClone(token, false, true);
				++i;
			}
		}

        /// <summary>
        /// Lazily yields one string per row. Row 0 is encoded with PreserveStrings and data rows
        /// use their plain Encoding.
        /// </summary>
        public static IEnumerable<string> EncodedData(this StatDatasetColumn column)
        {
            bool first = true;
            foreach (var token in column.TokenExpressions)
            {
                string add;
                if (first)
                {
                    add = TokenExpressionAdditions.Encoding(token,
                        ExpressionValueProviders.PreserveStrings);
                    first = false;
                }
                else
                {
                    add = token.Encoding;
                }
                yield return add;
            }
        }
    }
}
