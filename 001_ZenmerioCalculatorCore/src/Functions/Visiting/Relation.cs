/*
 * Abstract base for relation functions, which require at least two arguments.
 */
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Functions.Visiting
{
	internal abstract class Relation : UnwrappingFunction
	{
		public override int MinimumNumberOfArguments => 2;
	}
}
