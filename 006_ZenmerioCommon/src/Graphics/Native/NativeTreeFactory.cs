/*
 * Builds native view trees for model elements by dispatching on each element's ElementType to one
 * of the per-type view factories given to the constructor, then descending into the element's
 * default children. The bounded entry point also runs the model layout, either before or after
 * creating the views depending on whether the platform can size natively sized elements without a
 * native element. It finishes with NativeTreeWalker pushing the model layout into every created
 * native view. The plain factory is kept both as InnerFactory, which serves GetConstructor and the
 * plain-only paths, and as the Plain entry of the dispatch table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenmerio.Common.Graphics.Native
{
    // TRootContainer should be the root container of the UI system. You don't have to support TRootContainer since then you couldn't use this with other
    //  systems, but you need TRootContainer to exist so that TRootNativeView exists
    public abstract class NativeTreeFactory<TRootNativeView, TRootNativeContainer, TOutputNativeContainer, TOutputNativeButton> :
        NativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer>, INativeTreeFactory<TRootNativeView, TRootNativeContainer>
        where TRootNativeContainer : TRootNativeView
        where TOutputNativeContainer : TRootNativeView, INativeContainerElement<TRootNativeView, TRootNativeContainer>
        where TOutputNativeButton : IPressableNativeElement, TRootNativeView
    {
        public NativeTreeFactory(
                INativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> plainFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeButton> buttonFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> toggleFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> listFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> textInputFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> scrollListFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> verticalScrollFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> horizontalScrollFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> bothScrollFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> webFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> pickerFactory,
                INativeViewFactory<TRootNativeView, TRootNativeContainer> datePickerFactory
        )
        {
            InnerFactory = plainFactory;
            // Each ElementType must have an entry, since the lookups below use the indexer and
            // throw KeyNotFoundException for a missing type. Adding a type twice in this
            // initializer throws ArgumentException at construction.
            NativeViewFactories = new Dictionary<ElementType, INativeViewFactory<TRootNativeView, TRootNativeContainer>>()
            {
                {ElementType.Plain,  plainFactory},
                {ElementType.Button, buttonFactory},
                {ElementType.Toggle, toggleFactory},
                {ElementType.List, listFactory},
                {ElementType.TextInput, textInputFactory},
                {ElementType.ScrollList, scrollListFactory},
                {ElementType.HorizontalScroll, horizontalScrollFactory},
                {ElementType.VerticalScroll, verticalScrollFactory},
                {ElementType.BothScroll, bothScrollFactory},
                {ElementType.Web, webFactory},
                {ElementType.Picker, pickerFactory},
                {ElementType.DatePicker, datePickerFactory},

            };
        }

        public INativeViewFactory<TRootNativeView, TRootNativeContainer, IElement, TOutputNativeContainer> InnerFactory { get; set; }

        public Dictionary<ElementType, INativeViewFactory<TRootNativeView, TRootNativeContainer>> NativeViewFactories { get; set; }


        public override Func<IElement, TRootNativeContainer, TOutputNativeContainer> GetConstructor()
        {
            return InnerFactory.GetConstructor();
        }

        public override TRootNativeView CreateAndAddGenericNativeView(IElement element, TRootNativeContainer nativeParent)
        {
            var elementType = element.GetElementType();
            return NativeViewFactories[elementType].CreateAndAddGenericNativeView(element, nativeParent);
        }


        // if you can ignore TOutputNativeView in the derived instance you should do so.
        // I'm not 100% sure I should have this.
        public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent)
        {
            // Recursion happens through AddChildrenToView, which calls back here for each child,
            // so a tree is built parent first, to the same depth as the model tree.
            var view = CreateAndAddGenericNativeView(element, nativeParent);
            AddChildrenToView(element, view);
            return view;
        }

        internal TOutputNativeContainer CreateAndAddPlainNativeView(IElement element, TRootNativeContainer nativeParent)
        {
            // Goes straight to InnerFactory and bypasses ElementType dispatch, so the element gets
            // a plain container view whatever its type.
            return InnerFactory.CreateNativeView(element, nativeParent);
        }

        /// <summary>
        /// Reuses the dispatch table, so each per-type factory decides its own size; the base
        /// NativeViewFactory answers NaN unless overridden.
        /// </summary>
        public override SizeF TryGetNativeSize(IElement element)
        {
            var elementType = element.GetElementType();
            return NativeViewFactories[elementType].TryGetNativeSize(element);
        }

        public TOutputNativeContainer CreateAndAddPlainNativeTree(IElement element, TRootNativeContainer nativeParent)
        {
            var view = CreateAndAddPlainNativeView(element, nativeParent);
            AddChildrenToView(element, view);
            return view;
        }

        public TRootNativeView CreateAndAddGenericNativeTree(IElement element, TRootNativeContainer nativeParent, RectangleF rect)
        {
            element.SetDisplayMode(rect);
            // When the platform cannot measure natively sized elements without their native views,
            // the views are created first so Layout can measure them. Otherwise Layout runs first,
            // as explained below.
            var notSelfMeasuring = !WJOperatingSystem.Current.CanGetHeightOfNativelySizedElementWithoutNativeElement();
            TRootNativeView view;
            // Wrapped in a lambda so the same build call can run before or after Layout in the
            // branches below.
            Func<TRootNativeView> action = () => this.CreateAndAddGenericNativeTree(element, nativeParent);
            if (notSelfMeasuring)
            {
                view = action();
                // A non-finite rect skips the Layout call in either branch.
                if (rect.IsFinite())
                {
                    element.Layout(rect);
                }
            }
            else
            {   // Android objects will measure themselves a little already
                // on every layout pass, we descend the NativeTree from Outside to Inside when we
                //  call CreateAndAddGenericNativeTree, if we create the tree and THEN layout the
                //  root element (which is what we have done up to this point) then all the views
                //  will be created without knowing how big they are and go through two measures layouts
                if (rect.IsFinite())
                {
                    element.Layout(rect);
                }
                view = action();
            }

            // Runs after both branches so every native view takes its frame from the finished
            // model layout.
            NativeTreeWalker.UpdateLayout(view as INativeElement);
            return view;
        }

        public void AddChildrenToView(IElement coreElement, TRootNativeView view) 
        {
            // Uses the model's default children. When there are no children, or the view is not a
            // TRootNativeContainer, no child views are built.
            var children = coreElement.GetDefaultChildren();
            if (!children.IsEmptyEnumerable() && view is TRootNativeContainer container)
            {
                foreach (var child in children)
                {
                    var childView = this.CreateAndAddGenericNativeTree(child, container);
                }

            }
        }

        
    }

    public static class NativeTreeWalker
    {
        /// <summary>
        /// Pre-order walk: a view is updated from its model before its children, using the
        /// tree-walk child enumeration.
        /// </summary>
        public static void UpdateLayout(INativeElement nativeElement)
        {
            nativeElement.UpdateLayoutFromModel();
            foreach (var child in nativeElement.GetNativeElementChildrenForTreeWalk())
            {
                UpdateLayout(child);
            }
        }
    }

}
