/*
 * Inserts a named constant by wrapping its name and double value in a token and reusing
 * InsertTokenCommand's insertion.
 */
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Commands.Calculator
{
	class InsertConstantCommand : InsertTokenCommand
	{
		public InsertConstantCommand( string name, double value )
			: base ( Wrappers.Double ( value, name ) )
		{	}
	}
}
