/*
 * Precedence levels numbered 0 for None up to 5 for Unitary, with Min and Max naming the two ends.
 */
using Zenmerio.Calculator.Core.Expressions.TreeVisitors;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	public enum OperatorPrecedence
	{
		None, PlusMinus, TimesDivide, Negate, Power, Unitary,
		Min=None, Max=Unitary
	}
}
