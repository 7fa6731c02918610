/*
 * Base for tokens that hold other tokens: it joins a TokenList of children with the ITreeToken
 * contract, so a group is walked through its children and reports paren and brace nesting as their
 * sum. The comma, bool, string and error queries here answer false for a group, and both spacing
 * hints default to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public abstract class TokenGroup<TToken> : TokenList<TToken>, ITreeToken
		where TToken : ITreeToken
	{
		public abstract int GetCursorLength();
		public abstract TreeTokenType TokenType { get; }

		public abstract void Accept(ITreeTokenVisitor visitor);

		public abstract ITreeToken Clone();

		public TokenGroup()
		{
		}
		public Boolean IsComma()
		{
			return false;
		}
		public Boolean IsBool()
		{
			return false;
		}
		public Boolean IsString()
		{
			return false;
		}
		public TokenGroup(TToken token) : base(token)
		{
		}
		public TokenGroup(IEnumerable<TToken> tokens) : base(tokens)
		{
		}
		public void AppendAll(IEnumerable<TToken> group)
		{
			foreach (var token in group)
			{
				this.AddLast(token);
			}
		}
		public Boolean IsError()
		{
			return false;
		}
		public void PrependAll(IEnumerable<TToken> group)
		{
			// Walking the input backwards while adding to the front keeps its order: prepending
			// [a, b] to [c] adds b, then a, giving [a, b, c]. PrependTokenGroup below does the
			// same.
			foreach (var token in group.Reverse())
			{
				this.AddFirst(token);
			}
		}
		public void PrependTokenGroup(IEnumerable<TToken> group)
		{
			foreach (var token in group.Reverse())
			{
				this.AddFirst(token);
			}
		}
		IEnumerable<ITreeToken> ITreeToken.GetChildren()
		{
			return this.Children.Select(t => (ITreeToken)t);
		}
		public override String ToString()
		{
			return GetDisplayString();
		}
		public Int32 GetParenNestingLevelChange()
		{
			// For children "sin(", "2" and ")" the changes are 1, 0 and -1, so the group returns
			// 0.
			int result = 0;
			foreach (var token in this.GetChildren())
			{
				int change = token.GetParenNestingLevelChange();
				result += change;
			}
			return result;
		}
		public Int32 GetBraceNestingLevelChange()
		{
			int result = 0;
			foreach (var token in this.GetChildren())
			{
				int change = token.GetBraceNestingLevelChange();
				result += change;
			}
			return result;
		}

		public virtual Int32 EncodingWantsSpaceBefore()
		{
			return 0;
		}
		public virtual Int32 EncodingWantsSpaceAfter()
		{
			return 0;
		}
	}
	internal static class TokenGroupAdditions
	{
		public static TokenGroup<TToken> Clone<TToken>(this TokenGroup<TToken> group, Boolean really)
			where TToken : ITreeToken
		{
			// The cast yields null when a clone is not a TokenGroup<TToken>.
			return group.MaybeApply(g => g.Clone() as TokenGroup<TToken>, really);
		}
	}
}
