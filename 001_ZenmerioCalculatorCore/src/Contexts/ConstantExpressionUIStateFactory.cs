/*
 * Test double that hands back one fixed expression UI state, given to the constructor, whatever
 * token or wrapper it is asked about.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * For testing - couples EditExpressionLogicalControllerContext with only one relevant output in the UIState-factory-producing function
	 */
	public class ConstantExpressionUIStateFactory : IExpressionUIStateFactory, IExpressionUIStateWrapperFactory
	{
		public ConstantExpressionUIStateFactory(AbstractExpressionUIState output)
		{
			OutputState = output;
		}

		AbstractExpressionUIState OutputState{ get; set; }

		/// <summary>
		/// Token, editing and cursor override are ignored, so every call returns the same instance.
		/// </summary>
		public AbstractExpressionUIState FromToken(ITreeToken token, bool editing = true, int? cursorLogicalIndexOverride = null)
		{
			return OutputState;
		}

		public AbstractExpressionUIState FromWrapper(IWrapper wrapper)
		{
			return OutputState;
		}
	}
}
