using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Maths;

using Zenmerio.Calculator.Core;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Expressions
{
	/* In this factory class, the result is effectively "passed up" instead of "down" as in a visitor.
	 * */
	internal abstract class ExpressionUIStateFactory<TOutput>: ExpressionUIStateFactory
		where TOutput : AbstractExpressionUIState
	{
		/// <summary>
		/// Returns null when the token cannot become this kind of state. recycleMe lets a caller
		/// pass an existing state to reuse; a subclass may ignore it.
		/// </summary>
		public abstract TOutput SpecificFromToken (ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null, TOutput recycleMe = default(TOutput));
	}
}
