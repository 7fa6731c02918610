/*
 * Holds a bounded list of strings with the newest at the front and turns it into a menu whose
 * items insert the chosen string into the current expression. Add moves an existing copy to the
 * front rather than duplicating it. DoPerformOperation replaces the list through a dictionary
 * operation under the "ProgrammingStrings" key.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Commands.Calculator;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core
{
	internal class TokenInsertsMenu : DictionaryOperationTarget
	{
		public const string ProgrammingStringsKey = "ProgrammingStrings";

		// for example, for '6' we would remember:
		//
		// 6000
		// 6314
		//
		// up to 'size':
		public bool MostRecentFirst { get; set; }
		public int Size { get; set; }
		public List<string> ProgrammingStrings { get; set; }

		/// <summary>
		/// returns true if inserted a new string. Else (already there), returns false
		/// </summary>
		public bool Add(string programmingString)
		{
			// Adding the string already at the front changes nothing; otherwise its first existing
			// copy is removed and it goes to the front, so ["6314", "6000"] plus "6000" becomes
			// ["6000", "6314"] and returns true.
			bool result = false;
			var list = ProgrammingStrings;
			if (list.SafeFirstOrDefault() != programmingString)
			{
				list.Remove(programmingString);
				list.Insert(0, programmingString);
				result = true;
			}
			// The oldest entries are dropped from the end until Size is met, and trimming also
			// counts as a change.
			while (list.Count > Size)
			{
				list.RemoveAt(list.Count - 1);
				result = true;
			}
			return result;
		}

		public TokenInsertsMenu( int size, bool mostRecentFirst)
		{
			Size = size;
			ProgrammingStrings = new List<string>();
			MostRecentFirst = mostRecentFirst;
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			ProgrammingStrings = DictionaryOperationAdditions.PerformStringList(op, ProgrammingStrings, ProgrammingStringsKey, "");
		}

		public ICommonMenu GetCommonMenu(ICurrentExpressionContext context)
		{
			ICommonMenu result = null;
			var list = ProgrammingStrings;
			if (list.IsNonempty())
			{
				var menuItems = new List<ICommonMenuItem>();
				foreach (var programmingString in list)
				{
					// Each item's action reads its own title back and runs a
					// ProgrammableInsertCommand with that text against the context captured when
					// the menu was built.
					var itemCommand = CommonMenuItems.Create(programmingString, itm =>
					{
						new ProgrammableInsertCommand(itm.GetTitleString(), -1).ExecuteAndUpdate(context, null);
					}, context, null, null, null);
					menuItems.Add(itemCommand);
				}
				// The list is stored newest first, so without MostRecentFirst the menu shows the
				// oldest entry at the top.
				if (!this.MostRecentFirst)
				{
					menuItems.Reverse();
				}
				result = new CommonMenu(AttributedStrings.Empty(), menuItems);
			}
			// Null is returned when the list is empty.
			return result;
		}
	}
}
