/*
 * Fixes a token group's children to ITreeToken and adds an extension that lists a group's tokens
 * without those of type EOF.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	public abstract class TreeTokenGroup : TokenGroup<ITreeToken>
	{
		protected TreeTokenGroup()
		{
		}
		protected TreeTokenGroup(ITreeToken token) : base(token)
		{
		}
		protected TreeTokenGroup(IEnumerable<ITreeToken> tokens) : base(tokens)
		{
		}
	}
	internal static class TreeTokenGroupAdditions
	{
		public static IEnumerable<ITreeToken> GetChildrenWithoutEOF(this TreeTokenGroup group)
		{
			foreach (var token in group)
			{
				// The iterator is lazy, so filtering happens as the caller enumerates.
				if (token.TokenType != TreeTokenType.EOF)
				{
					yield return token;
				}
			}
		}
	}
}
