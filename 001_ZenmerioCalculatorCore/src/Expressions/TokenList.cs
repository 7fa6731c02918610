/*
 * A list of calculator tokens that is itself a token, so lists can nest. Its display string is the
 * attribute display string when that is set, otherwise the concatenation of its children's
 * strings.
 */
using Zenmerio.Common;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions
{
	public class TokenList<TToken>
		: MyAttributedList<TToken>,
		ICalculatorToken
		where TToken : ICalculatorToken
	{
		public TokenList()
		{ }

		public TokenList(TToken token)
			: base(token)
		{ }

		public TokenList(IEnumerable<TToken> tokens)
			: base(tokens)
		{ }

		public virtual string GetDisplayStringWithoutTopLevelAttributes()
		{
			return this
				.Aggregate("", (s, t) =>
					string.Format("{0}{1}",
						s, t.GetDisplayString()));
		}

		public virtual string GetDisplayString()
		{
			return AttributeDisplayString
				?? GetDisplayStringWithoutTopLevelAttributes();
		}

		public virtual string GetDisplayString(IGetWindowModel window)
		{
			// Each child is cast to IWindowModelDisplayString, so every element must implement
			// that interface or this call throws.
			return AttributeDisplayString ??
				this
					.Select(n => ((IWindowModelDisplayString)n).GetDisplayString(window))
					.Aggregate("", (s, t) => s + t);
		}
	}
}
