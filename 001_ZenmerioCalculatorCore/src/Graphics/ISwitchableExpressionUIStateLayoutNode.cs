using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;

namespace Zenmerio.Calculator.Core.Graphics
{
	/// <summary>
	/// The layout node of a DummyTreeOwningExpressionContentElement: several renderings of one
	/// expression, of which the one that fits is laid out, drawn and updated.
	/// </summary>
	public interface ISwitchableExpressionUIStateLayoutNode : IExpressionUIStateLayoutNode
	{
		void PrepareUpdate(IExpressionUIState state, InvalidationTime invalidate, DummyTreeOwningExpressionContentElement dummyTreeOwningExpressionContentElement, ICurrentExpressionContext context);

		void PrepareUpdate(List<IExpressionUIState> states, InvalidationTime time, DummyTreeOwningExpressionContentElement parent, ICurrentExpressionContext context);

		void LocalDraw(GraphicsContext g);

		RectangleF CopyPasteBounds();

		RectangleF GetCursorFrame(bool adjustForMyPadding);
	}
}
