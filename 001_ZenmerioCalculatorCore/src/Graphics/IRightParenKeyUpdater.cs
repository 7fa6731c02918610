/*
 * Updates the equals/right-paren key from a context that supplies both the current expression and
 * the keyboard. It also lists extra bitmaps to load.
 */
using Zenmerio.Calculator.Core.Commands;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	public interface IRightParenKeyUpdater : ILoadExtraBitmaps
	{
		void UpdateEqualsRightParenKey<TContext>(TContext context)
			where TContext :
			ICurrentExpressionContext,
			IGetKeyboard;
	}
}
