/*
 * Forwards every call to whichever factory its getter returns at that moment. The target can
 * therefore change, or be decided late, without replacing this object.
 */
using System;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;

using CTT = Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
	internal class WrapperExpressionUIStateFactory
		: ExpressionUIStateFactory
	{
		public Func<IExpressionUIStateFactory> CurrentFactoryGetter { get; set; }

		public override IExpressionUIState FromToken(
			CTT.ITreeToken token,
			IGetWindowModel window,
			bool editing = true,
			int? cursorLogicalIndexOverride = null,
			Common.Graphics.Expressions.IExpressionUIState recycleMe = null
		)
		{
			// The getter runs on every call, and a null getter or a null result throws here.
			return CurrentFactoryGetter().FromToken(
				token,
				window,
				editing,
				cursorLogicalIndexOverride,
				recycleMe);
		}

		public WrapperExpressionUIStateFactory(Func<IExpressionUIStateFactory> factoryGetter)
		{
			CurrentFactoryGetter = factoryGetter;
		}
	}
}
