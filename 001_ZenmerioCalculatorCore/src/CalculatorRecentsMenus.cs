/*
 * Keeps recently used long digit strings, grouped by their first significant character, so that a
 * digit key can offer them as a menu. CreateMenus sets up one eight-entry TokenInsertsMenu, oldest
 * shown first, for each of "1" to "9" and ".". UpdateRecents feeds digit sequences from an
 * expression into those menus, and GetRecentsMenu builds the menu for one key. DoPerformOperation
 * passes dictionary operations through under the "Recents" key.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core
{
	internal class CalculatorRecentsMenus : DictionaryOperationTarget
	{
		public const string RecentsKey = "Recents";

		public CalculatorRecentsMenus()
		{
			CreateMenus();
		}

		private TokenInsertsMenu CreateTokenInsertsMenu()
		{
			return new TokenInsertsMenu(8, false);
		}

		public void CreateMenus()
		{
			var result = new Dictionary<string, TokenInsertsMenu>();
			// The keys are the strings "1" to "9", the same characters HandlesCharacter accepts.
			for (var i = 1; i <= 9; i++)
			{
				var strI = i.ToString();
				var menu = CreateTokenInsertsMenu();
				result[strI] = menu;
			}
			// also create ".":
			result["."] = CreateTokenInsertsMenu();
			RecentInsertsMenus = result;
		}

		public ICommonMenu GetRecentsMenu(string forDigit, ICurrentExpressionContext context)
		{
			// Returns null for a key with no menu, and for a menu whose list is empty.
			return RecentInsertsMenus.GetValueOrDefault(forDigit)?.GetCommonMenu(context);
		}

		public static bool HandlesCharacter(char c)
		{
			return (c >= '1' && c <= '9') || c == '.';
		}

		public bool UpdateRecents(TokenExpression te)
		{
			bool result = false;
			foreach (var digitSequence in te.GetDigitSequences())
			{
				var trimmed = digitSequence.TrimStart('0');
				// Leading zeros are dropped only for the length and first-character tests; for
				// example "0.00123" trims to ".00123", length 6, so the untrimmed "0.00123" goes
				// into the "." menu, while "0123" trims to "123" and is skipped.
				if (trimmed.Length >= 4)
				{
					var firstChar = trimmed.First();
					if (HandlesCharacter(firstChar))
					{
						var menu = RecentInsertsMenus[firstChar.ToString()];
						// The result is true if any of the menus reports a change.
						result |= menu.Add(digitSequence);
					}
				}
			}
			return result;
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			RecentInsertsMenus = DictionaryOperationAdditions.PerformDictionary(op, RecentInsertsMenus, RecentsKey, 
				() => CreateTokenInsertsMenu());
		}

		public Dictionary<string, TokenInsertsMenu> RecentInsertsMenus { get; set; }

	}
}
