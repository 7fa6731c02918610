namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
	/**
	 * Allows caller of wrapper's AcceptVisitor function to get a return value.
	 */
	public interface IWrapperVisitor<TResult> : IWrapperVisitor
	{
		/// <summary>
		/// Read after the wrapper has accepted this visitor, to collect the result.
		/// </summary>
		TResult GetResult();
	}
}
