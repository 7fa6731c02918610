using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Collections;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Contexts
{
	/**
	 * Creates appropriate UI states given tokens.
	 * 
	 * There are two input types -> plain ole tokens and wrappers.  This class handles both kinds.
	 */
	public interface IExpressionUIStateFactory
	{
		/// <summary>
		/// editing defaults to true; a null cursorLogicalIndexOverride means no override is
		/// requested.
		/// </summary>
		IExpressionUIState FromToken (ITreeToken token, IGetWindowModel window, bool editing=true, int? cursorLogicalIndexOverride = null, IExpressionUIState recycleMe = null);
	}

	public interface IExpressionUIStateFactory<TOutput> : IExpressionUIStateFactory
		where TOutput : AbstractExpressionUIState
	{		
		/// <summary>
		/// Same inputs as FromToken but typed to TOutput, so callers needing the concrete state
		/// avoid a cast.
		/// </summary>
		TOutput SpecificFromToken (ITreeToken token, bool editing=true, int? cursorLogicalIndexOverride = null);
	}

	/// <summary>
	/// Kept separate from IExpressionUIStateFactory, so a factory may handle tokens, wrappers, or
	/// both.
	/// </summary>
	public interface IExpressionUIStateWrapperFactory
	{
		IExpressionUIState FromWrapper (IWrapper wrapper, IGetWindowModel window);
	}
}
