/*
 * Ignores its token or wrapper and returns the same stored state object on every call. Every
 * caller therefore shares that one instance, whether it arrives through FromToken or FromWrapper.
 */
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Expressions
{
	public partial class ConstantExpressionUIStateFactory
		: IExpressionUIStateFactory,
		IExpressionUIStateWrapperFactory
	{
		public ConstantExpressionUIStateFactory(IExpressionUIState output)
		{
			OutputState = output;
		}

		/// <summary>
		/// This is settable, so replacing it changes what all later calls return, including through
		/// the shared static instances that hold this factory.
		/// </summary>
		public IExpressionUIState OutputState { get; set; }

		public IExpressionUIState FromToken(
			Calculator.Core.Expressions.TreeTokens.ITreeToken token,
			IGetWindowModel window,
			bool editing = true,
			int? cursorLogicalIndexOverride = null,
			Common.Graphics.Expressions.IExpressionUIState recycleMe = null
		)
		{
			return OutputState;
		}

		public IExpressionUIState FromWrapper(Calculator.Core.Expressions.TreeTokens.IWrapper wrapper, IGetWindowModel window)
		{
			return OutputState;
		}
	}
}
