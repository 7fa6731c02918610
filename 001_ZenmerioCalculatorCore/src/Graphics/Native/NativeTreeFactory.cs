/*
 * Builds native view trees from core IElement trees. Each element's ElementType picks a
 * specialized factory from a table filled in the constructor, and that factory creates the native
 * view and adds it to the native parent. AddChildrenToView then recurses through the element's
 * default children, so the native tree follows the element tree. The "plain" path uses the inner
 * factory directly for the root and returns its typed container. The overload that takes a
 * rectangle wraps the build with layout: it prepares the element, builds the tree, lays out the
 * element, and passes the result to NativeTreeWalker.UpdateLayout.
 */
using System;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Native
{
	public abstract class NativeTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer> 
		: NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer>,
		INativeTreeFactory<TRootNativeView, TRootNativeContainer>
		where TRootNativeContainer : TRootNativeView
		where TOutputNativeContainer : INativeContainerElement<TRootNativeView, TRootNativeContainer>, TRootNativeView
	{
		public NativeTreeFactory(
			NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> plainFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> buttonFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> toggleFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> listFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> textInputFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> scrollListFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> verticalScrollFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> horizontalScrollFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> bothScrollFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> webFactory,
			NativeViewFactory<TRootNativeView, TRootNativeContainer> datePickerFactory
		)
		{
			// The plain factory serves both as the inner factory for GetConstructor and the plain
			// path and as the entry for ElementType.Plain.
			InnerFactory = plainFactory;
			NativeViewFactories = new System.Collections.Generic.Dictionary<ElementType, NativeViewFactory<TRootNativeView, TRootNativeContainer>> {
				{ ElementType.Plain, plainFactory },
				{ ElementType.Button, buttonFactory },
				{ ElementType.Toggle, toggleFactory },
				{ ElementType.List, listFactory },
				{ ElementType.TextInput, textInputFactory },
				{ ElementType.ScrollList, scrollListFactory },
				{ ElementType.HorizontalScroll, horizontalScrollFactory },
				{ ElementType.VerticalScroll, verticalScrollFactory },
				{ ElementType.BothScroll, bothScrollFactory },
				{ ElementType.Web, webFactory },
				{ ElementType.DatePicker, datePickerFactory },
			};

		}

		public NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> InnerFactory { get; set; }
		public System.Collections.Generic.Dictionary<ElementType, NativeViewFactory<TRootNativeView, TRootNativeContainer>> NativeViewFactories { get; set; }

		public override Func<IElement, TRootNativeContainer, TOutputNativeContainer> GetConstructor()
		{
			var inner = InnerFactory;
			var result = inner.GetConstructor();
			return result;
		}

		public override TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent)
		{
			var elementType = element.GetElementType();
			// The indexer throws KeyNotFoundException for an element type that has no entry in the
			// table.
			var specializedFactory = this.NativeViewFactories[elementType];

			var result = specializedFactory.CreateAndAddGenericNativeView(element, nativeParent);
			return result;
		}

		public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent)
		{
			var ncp = CreateAndAddGenericNativeView(element, nativeParent);
			AddChildrenToView(element, ncp);
			return ncp;
		}

		public TOutputNativeContainer CreateAndAddPlainNativeView(IElement element, TRootNativeContainer nativeParent)
		{
			// Calls CreateNativeView directly, so the RegisterNativeElement step done in
			// CreateAndAddGenericNativeView does not run for this root; its children still go
			// through the generic path.
			var ncp = this.InnerFactory.CreateNativeView(element, nativeParent);
			return ncp;
		}

		public TOutputNativeContainer CreateAndAddPlainNativeTree(IElement element, TRootNativeContainer nativeParent)
		{
			var ncp = CreateAndAddPlainNativeView(element, nativeParent);
			AddChildrenToView(element, ncp);
			return ncp;
		}

		public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent, RectangleF rect)
		{
			// Order matters here: preparation comes before the native views exist, element layout
			// after they are built, and the native layout update last, from the root.
			element.PrepareToLayout(rect);
			var result = CreateAndAddGenericNativeTree(element, nativeParent);
			// Cast with "as", so a root that does not implement INativeElement is passed on as
			// null.
			var inativeElement = result as INativeElement;
			element.Layout(rect);

			NativeTreeWalker.UpdateLayout(inativeElement);
			return result;
		}

		public void AddChildrenToView(IElement coreElement, TRootNativeView view)
		{
			var children = coreElement.GetDefaultChildren();
			if (!children.IsEmpty())
			{
				// Children are built only when the view is a native container; for any other view
				// they are skipped silently.
				if (view is TRootNativeContainer)
				{
					var con = (TRootNativeContainer)view;
					foreach (var child in children)
					{
						CreateAndAddGenericNativeTree(child, con);
					}
				}
			} 
		}

		/// <summary>
		/// The interface's container request always builds the full generic tree, children
		/// included.
		/// </summary>
		TRootNativeView INativeTreeFactory<TRootNativeView, TRootNativeContainer>.GetNativeContainer(IElement element, TRootNativeContainer nativeParent)
		{
			var vc = CreateAndAddGenericNativeTree(element, nativeParent);
			return vc;
		}
	}
}
