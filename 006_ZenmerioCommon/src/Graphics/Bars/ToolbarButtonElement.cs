namespace Zenmerio.Common.Graphics.Bars
{
	/// <summary>
	/// A button on a toolbar, showing its model's title or image, whichever it has.
	/// </summary>
	public class ToolbarButtonElement : ButtonElement
	{
		public ToolbarButtonElement(IElement parent, ToolbarButtonModel model)
			: base(parent, model, ButtonMeasureStrategies.TextOrImage)
		{
		}
	}
}
