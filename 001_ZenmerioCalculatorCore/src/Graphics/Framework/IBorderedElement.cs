/*
 * Element that keeps a fixed margin around another element; it takes the full element contract
 * (layout, binding, touch, scroll offset, keyboard hiding, measure and arrange requests) and adds
 * only Padding.
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
	/**
	 * An element surrounding another element, with a consistent margin.
	 */
	public interface IBorderedElement : IElement, ILayout, IBindAccessory, IBindSelectItem, ITouchHandler, IGetNativeScrollOffset, IHideSystemKeyboard, IRequestArrangeStrategy, IRequestMeasureStrategy
	{
		/// <summary>
		/// The margin kept between the border and the inner element.
		/// </summary>
		ThicknessF Padding { get; set; }
	}
}
