/*
 * Builds native view trees from element trees. Each element's ElementType selects one of the
 * factories passed to the constructor. Each created view that is a container then gets a native
 * view for every default child, recursively. The plain factory does double duty as InnerFactory,
 * which supplies the constructor delegate and plain container views. The rect overload also fixes
 * the display mode, runs element layout before or after building depending on the platform, and
 * finally updates the native layout of the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
    /// <summary>
    /// TRootNativeContainer must itself be a view, and TOutputNativeContainer must be both a
    /// container element and a root view, so plain output can be returned wherever a view is
    /// expected.
    /// </summary>
    public abstract class NativeTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer> :
        NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer>,
        INativeTreeFactory<TRootNativeView, TRootNativeContainer>
        where TRootNativeContainer : TRootNativeView
		where TOutputNativeContainer : INativeContainerElement<TRootNativeView, TRootNativeContainer>, TRootNativeView
    {
        /// <summary>
        /// Each factory argument fills exactly one ElementType entry, matched by key, so the
        /// listing order below does not matter. Null factories are not checked; a null one fails
        /// only when an element of its type is created or sized.
        /// </summary>
        public NativeTreeFactory(INativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> plainFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> buttonFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> toggleFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> listFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> textInputFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> scrollListFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> verticalScrollFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> horizontalScrollFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> bothScrollFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> webFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> pickerFactory,
                                 INativeViewFactory<TRootNativeView, TRootNativeContainer> datePickerFactory)
        {
            InnerFactory = plainFactory;
            // Only these twelve types are mapped; an element reporting any other ElementType makes
            // the dictionary indexer throw KeyNotFoundException in CreateAndAddGenericNativeView
            // and TryGetNativeSize.
            NativeViewFactories = new Dictionary<ElementType, INativeViewFactory<TRootNativeView, TRootNativeContainer>>()
            {
                { ElementType.Plain, plainFactory },
                { ElementType.Button, buttonFactory },
                { ElementType.Toggle, toggleFactory },
                { ElementType.List , listFactory },
                { ElementType.TextInput, textInputFactory },
                { ElementType.ScrollList, scrollListFactory },
                { ElementType.HorizontalScroll, horizontalScrollFactory },
                { ElementType.VerticalScroll, verticalScrollFactory },
                { ElementType.BothScroll, bothScrollFactory },
                { ElementType.Web, webFactory },
                { ElementType.Picker, pickerFactory },
                { ElementType.DatePicker, datePickerFactory },
            };
        }

        public INativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> InnerFactory
        {
            get;
            set;
        }

        public Dictionary<ElementType, INativeViewFactory<TRootNativeView, TRootNativeContainer>> NativeViewFactories
        {
            get;
            set;
        }

        /// <summary>
        /// Comes from InnerFactory alone, not from the per-type factories.
        /// </summary>
        public override Func<IElement, TRootNativeContainer, TOutputNativeContainer> GetConstructor()
        {
            var innerFactory = InnerFactory; // Local variable for performance
            var result = innerFactory.GetConstructor();
            return result;
        }

        /// <summary>
        /// Dispatches on the element's own type; the same lookup serves TryGetNativeSize below.
        /// </summary>
        public override TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent)
        {
            ElementType elementType = element.GetElementType();
            Dictionary<ElementType, INativeViewFactory<TRootNativeView, TRootNativeContainer>> nativeViewFactories = NativeViewFactories; // Local variable for performance
            INativeViewFactory<TRootNativeView, TRootNativeContainer> viewFactory = nativeViewFactories[elementType];
            TRootNativeView result = viewFactory.CreateAndAddGenericNativeView(element, nativeParent);
            return result;
        }

        /// <summary>
        /// Depth-first: the parent view is created before its children, and AddChildrenToView calls
        /// back into this method for each child.
        /// </summary>
        public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent)
        {
            var argetView = CreateAndAddGenericNativeView(element, nativeParent);
            AddChildrenToView(element, argetView);
            return argetView;
        }

        /// <summary>
        /// Bypasses the type dictionary and always uses the plain factory, which returns the more
        /// specific container type.
        /// </summary>
        internal TOutputNativeContainer CreateAndAddPlainNativeView(IElement element, TRootNativeContainer nativeParent)
        {
            var innerFactory = InnerFactory; // Local variable for performance
            TOutputNativeContainer result = innerFactory.CreateNativeView(element, nativeParent);
            return result;
        }

        public override SizeF TryGetNativeSize(IElement element)
        {
            ElementType elementType = element.GetElementType();
            INativeViewFactory<TRootNativeView, TRootNativeContainer> viewFactory = NativeViewFactories[elementType];
            SizeF result = viewFactory.TryGetNativeSize(element);
            return result;
        }

        /// <summary>
        /// Only the root is forced to be plain; its descendants still go through type dispatch in
        /// AddChildrenToView.
        /// </summary>
        public TOutputNativeContainer CreateAndAddPlainNativeTree(IElement element, TRootNativeContainer nativeParent)
        {
            var argetView = CreateAndAddPlainNativeView(element, nativeParent);
            AddChildrenToView(element, argetView);
            return argetView;
        }

        public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent, RectangleF rect)
        {
            // The display mode is set from rect before any layout or native view creation.
            element.SetDisplayMode(rect);
            // When the platform reports it cannot get the height of a natively sized element
            // without its native element, the native tree is built before Layout; otherwise Layout
            // runs first and the tree is built afterwards.
            bool needsLayoutBeforeCreateNativeView = !WJOperatingSystem.Current.CanGetHeightOfNativelySizedElementWithoutNativeElement();
            TRootNativeView tree;
            Func<TRootNativeView> createTree = () => CreateAndAddGenericNativeTree(element, nativeParent);
            if (needsLayoutBeforeCreateNativeView)
            {
                tree = createTree();
                element.Layout(rect);
            }
            else
            {
                element.Layout(rect);
                tree = createTree();
            }
            // The as cast passes null to UpdateLayout for a tree root that does not implement
            // INativeElement.
            INativeElement nelement = tree as INativeElement;
            NativeTreeWalker.UpdateLayout(nelement);
            return tree;
        }

        /// <summary>
        /// An element with no default children adds nothing. Children of a view that is not a
        /// TRootNativeContainer are skipped silently. Each child tree is created against the
        /// container, and the returned view is not kept here.
        /// </summary>
        public void AddChildrenToView(IElement coreElement, TRootNativeView view)
        {
            var children = coreElement.GetDefaultChildren();
            if (!(children.IsEmptyEnumerable()))
            {
                if (view is TRootNativeContainer)
                {
                    var treeAsOutputContainer = (TRootNativeContainer)view;
                    foreach (var child in children)
                    {
                        var argetChildView = CreateAndAddGenericNativeTree(child, treeAsOutputContainer);
                    }
                }
            }
        }
    }
}
