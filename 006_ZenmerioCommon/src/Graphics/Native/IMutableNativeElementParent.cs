using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native parent whose children can be added and removed after it is built.
	/// </summary>
	public interface IMutableNativeElementParent : INativeElementParent
	{
		IEnumerable<INativeElement> GetNativeElementChildren();

		/// <summary>
		/// Builds the native tree for coreChild, laid out in bounds, and adds it as a child.
		/// </summary>
		INativeElement AddNativeTree(IElement coreChild, RectangleF bounds);
	}

	public interface IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> : IMutableNativeElementParent, INativeElementParent<TRootNativeView, TRootNativeContainer>
		where TRootNativeContainer : TRootNativeView
	{
	}
}
