using Zenmerio.Common;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Expressions
{
	partial class TextExpressionUIStateOptionFactory :
		ExpressionUIStateOptionFactory
	{
		
	}
}
