using Zenmerio.Common.Graphics.Expressions;

namespace Zenmerio.Calculator.Core.Expressions
{
	public partial class NailedExpressionUIStateFactory :
		ExpressionUIStateFactory
	{
		
	}
}
