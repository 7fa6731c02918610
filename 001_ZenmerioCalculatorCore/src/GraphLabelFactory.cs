/*
 * Declares an empty internal class that has only a parameterless constructor.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	internal class GraphLabelFactory
	{
		public GraphLabelFactory()
		{
		}
	}
}
