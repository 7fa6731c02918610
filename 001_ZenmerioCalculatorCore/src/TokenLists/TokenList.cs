/*
 * Data holders for insertable tokens: an item with content, requirement, hint and info strings,
 * and a list of such items with a title.
 */
using Zenmerio.Common;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.TokenLists
{
	internal class InsertionTokenItem
	{
		/// <summary>
		/// Leaves all four strings null until they are set.
		/// </summary>
		public InsertionTokenItem() { }

		public InsertionTokenItem(string content, string requires, string hint, string info)
		{
			this.Content = content;
			this.Requires = requires;
			this.Hint = hint;
			this.Info = info;
		}

		public string Content { get; set; }
		public string Requires { get; set; }
		public string Hint { get; set; }
		public string Info { get; set; }
	}

	internal class InsertionTokenList : List<InsertionTokenItem>
	{
		public InsertionTokenList(string title)
		{
			Title = title;
		}

		public string Title { get; set; }
	}
}
