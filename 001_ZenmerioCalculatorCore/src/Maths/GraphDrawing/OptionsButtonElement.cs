/*
 * A button measured by its text or image whose own LocalDraw paints nothing.
 */
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
	internal class OptionsButtonElement : ButtonElement
	{
		public OptionsButtonElement(IElement parent, ButtonModel model)
			: base(parent, model, ButtonMeasureStrategies.TextOrImage)
		{
		}

		public override void LocalDraw(GraphicsContext g)
		{
		}
	}
}
