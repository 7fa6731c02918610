/*
 * Classes an expression as constant, continuous in a variable, possibly discontinuous, or none.
 */
namespace Zenmerio.Calculator.Core.Expressions.Parser
{
	public enum ContinuityType
	{
		Constant,
		VariableContinuous,
		VariableMaybeNotContinuous,
		None
	}
}
