/*
 * Combines several wrapper factories into one by asking each in turn and returning the first
 * non-null state. Later factories act only as fallbacks, so the order given to the constructor
 * sets their priority.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Calculator.Core.Expressions
{
	class CompoundExpressionUIStateWrapperFactory : ExpressionUIStateWrapperFactory
	{
		public CompoundExpressionUIStateWrapperFactory(IEnumerable<IExpressionUIStateWrapperFactory> factories)
		{
			Factories = factories;
		}

		public CompoundExpressionUIStateWrapperFactory(params IExpressionUIStateWrapperFactory[] factories)
			: this(factories.ToList())
		{ }

		public IEnumerable<IExpressionUIStateWrapperFactory> Factories { get; set; }

		public override IExpressionUIState FromWrapper(Calculator.Core.Expressions.TreeTokens.IWrapper wrapper, IGetWindowModel window)
		{
			IExpressionUIState output = null;
			foreach (var factory in Factories)
			{
				// If every factory returns null, or Factories is empty, the result stays null.
				output = factory.FromWrapper(wrapper, window);
				if (output != null)
				{
					break;
				}
			}
			return output;
		}
	}
}
