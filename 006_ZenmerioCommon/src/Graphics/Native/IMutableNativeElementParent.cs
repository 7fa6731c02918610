using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
	/// <summary>
	/// A native parent whose children can be added and removed after it is built.
	/// </summary>
	public interface IMutableNativeElementParent : INativeElementParent
	{
		/// <summary>
		/// Adds a corresponding object to the native children.
		/// </summary>
		/// <param name="coreChild">The core child.</param>
		void AddNativeChild(IElement coreChild);

		/// <summary>
		/// Removes a corresponding object from the native children.  May not shift on the Framework element for cases
		/// like the Visibility Gone XView, where the native element can exist without a corresponding framework element.
		/// </summary>
		/// <param name="coreChild">The core child.</param>
		/// <returns>Returns false if the native child is not found (if it is expected that the corresponding native element exists).</returns>
		bool RemoveNativeChild(IElement coreChild);

		IEnumerable<INativeElement> GetNativeElementChildren();

		/// <summary>
		/// Builds the native tree for coreChild, laid out in bounds, and adds it as a child.
		/// </summary>
		INativeElement AddNativeTree(IElement coreChild, RectangleF bounds);
	}

	public interface IMutableNativeElementParent<TRootNativeView, TRootNativeContainer> : IMutableNativeElementParent, INativeElementParent<TRootNativeView, TRootNativeContainer>
		where TRootNativeContainer : TRootNativeView
	{
		/// <summary>
		/// Adds a platform-specific child object to the native container.  This is the only way that children should be
		/// added to TNativeContainer.
		/// </summary>
		void AddNativeChild(TRootNativeView child);


		/// <summary>
		/// Removes a platform-specific child object from the native container.
		/// </summary>
		void RemoveNativeChild(TRootNativeView child);
	}
}
