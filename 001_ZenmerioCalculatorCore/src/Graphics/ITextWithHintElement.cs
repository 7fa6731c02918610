/*
 * Element showing text with a hint; it takes the full element contract (layout, binding, touch,
 * scroll offset, keyboard hiding, measure and arrange requests).
 */
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Graphics
{
	/**
	 * An element of text and a hint.
	 */
	public interface ITextWithHintElement : IElement, ILayout, IBindAccessory, IBindSelectItem, ITouchHandler, IGetNativeScrollOffset, IHideSystemKeyboard, IRequestArrangeStrategy, IRequestMeasureStrategy
	{
		/// <summary>
		/// Text and Hint are read-only through this interface.
		/// </summary>
		string Text { get; }
		string Hint { get; }
	}
}
