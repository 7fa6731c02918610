/*
 * Base class for list rows that hold one user expression of type TUserExpression. The two-argument
 * constructor uses the parent itself as the window source, while the three-argument one lets the
 * window source differ.
 */
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
	internal partial class GenericExpressionListItemElement<TUserExpression> : WindowModelElement where TUserExpression : UserExpression
	{
		public GenericExpressionListItemElement(IWindowModelElement parent, TUserExpression expression) : this(parent, parent, expression)
		{
		}

		public GenericExpressionListItemElement(IElement parent, IGetWindowModel window, TUserExpression expression) : base(parent, window)
		{
			Expression = expression;
		}

		public TUserExpression Expression { get; set; }
	}
}
