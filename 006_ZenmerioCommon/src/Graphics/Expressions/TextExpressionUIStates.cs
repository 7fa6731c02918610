/*
 * Factories for text states. Each one either builds a new state or resets a given one through
 * Setup, so callers can reuse an instance. CreateEmpty gives empty, copyable, non-constant text
 * with the cursor at 0. Constant gives copyable, non-editing, constant text. ConstantFromAbstract
 * reuses the given state only when it is a TextExpressionUIState and otherwise builds a new one.
 */
using System;

namespace Zenmerio.Common.Graphics.Expressions
{
    public static class TextExpressionUIStates
    {

		public static TextExpressionUIState CreateEmpty(bool editing)
		{
			return TextExpressionUIStates.Create("", 0, editing, null, true, false);
		}
		public static TextExpressionUIState Create(string text, Func<int> cursorIndexGetter, bool editing, TextExpressionUIState recycleMe = null, bool copyable = true, bool constant = false)
		{
			if (recycleMe == null)
			{
				recycleMe = new TextExpressionUIState(text, cursorIndexGetter, editing, copyable, constant);
			}
			else
			{
				recycleMe.Setup(text, cursorIndexGetter, editing, copyable, constant);
			}
			return recycleMe;
		}

		public static TextExpressionUIState Create(string text, int cursorIndex, bool editing, TextExpressionUIState recycleMe = null, bool copyable = true, bool constant = false)
		{
			// The cursor index is captured once in a closure, so later reads always return that
			// same number.
			return Create(text, () => cursorIndex, editing, recycleMe, copyable, constant);
		}

		public static TextExpressionUIState Constant(string text, TextExpressionUIState recycleMe = null, bool copyable = true)
		{
			return Create(text, 0, false, recycleMe, copyable, true);
		}

		public static TextExpressionUIState ConstantFromAbstract(string text, IExpressionUIState recycleMe = null, bool copyable = true)
		{
			TextExpressionUIState actual = recycleMe as TextExpressionUIState;
			return Constant(text, actual, copyable);
		}
	}
}
