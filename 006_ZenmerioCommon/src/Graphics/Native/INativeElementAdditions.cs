/*
 * Extension methods on native elements that read through to the model element: child-model lists,
 * a check that native children line up with model children, accessibility values and recursive
 * invalidation. Accessibility lookups call the model's GetAccessibilityInfo with false and fall
 * back to AccessibilityInfos.Empty when the element or its model is null. Each accessor fetches
 * the info again on every call.
 */
using System.Collections.Generic;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics.Native
{
    // a bunch of reasonable default implementations and nop versions of methods for native elements
    //  basically the NativeElement analog of CoreElementAdditions
    public static class INativeElementAdditions    
    {

        public static IElement GetNonNullModel(this INativeElement native)
        {
            return native.GetModel();
        }

        public static void DisconnectModel(this INativeElement nativeElement)
        {

        }

        /// <summary>
        /// Writes the native tree below this view to the debug log, now and after each delay in
        /// seconds (ITreeDescription.DebugLog); a view that describes no tree logs nothing.
        /// </summary>
        public static void DebugLog(this INativeElement native, params int[] delays)
        {
            (native as ITreeDescription)?.DebugLog(null, delays);
        }

        // in Android GetNativeElementChildren isn't readily available as an enumerator, but GetNativeElementChildrenForTreeWalk is
        public static IEnumerable<INativeElement> GetNativeElementChildrenForTreeWalk(this INativeElement This)
        {
            return This.GetNativeElementChildren();
        }

        /// <summary>
        /// Reads the children of the model rather than of the native tree, AllFrontEnd by default.
        /// </summary>
        public static IEnumerable<IElement> ModelChildren(this INativeElement native, ElementChildTypes childTypes = ElementChildTypes.AllFrontEnd)
        {
            var model = native.GetModel();
            return model.GetChildren(childTypes);
        }


        public static IEnumerable<IElement> ChildModels(this INativeElement native)
        {
            // Lazily yields the model of each native child in native order, skipping null children
            // and children without a model.
            var enumerable = native.GetNativeElementChildren();
            foreach (var child in enumerable)
            {
                var elemental = child?.GetModel();
                if (elemental != null)
                {
                    yield return elemental;
                }
            }
        }

        public static bool ChildModelsMatchModelChildren(this INativeElement native, ElementChildTypes childTypes, bool recursively)
        {
            var modelChildren = native.ModelChildren();
            // Compares native-side models against model-side children with reference equality.
            var ret = native.ChildModels().EqualsEnumerable(modelChildren, (e1, e2) => e1 == e2);
            if (recursively)
            {
                foreach (var childElement in native.GetNativeElementChildren())
                {
                    // The && short-circuits, so once a mismatch is found no further child is
                    // checked.
                    ret = ret && childElement.ChildModelsMatchModelChildren(childTypes, recursively);
                }
            }


            return ret;
        }
       

        public static AccessibilityInfo GetAccessiblityInfo(this INativeElement element)
        {
            var model = element?.GetModel();
            // Passing false asks the model for its info without trying hard, unlike
            // CombineChildren, which passes its own flag.
            return model?.GetAccessibilityInfo(false) ?? AccessibilityInfos.Empty;
        }
        public static bool IsNativeAccessible(this INativeElement element)
        {
            var accessInfo = element.GetAccessiblityInfo();
            return accessInfo.IsAccessible();
        }

        public static string GetNativeAccessibilityLabel(this INativeElement element)
        {
            var accessInfo = element.GetAccessiblityInfo();
            return accessInfo.GetAccessibilityLabel();
        }

        public static string GetNativeAccessibilityHint(this INativeElement element)
        {
            var accessInfo = element.GetAccessiblityInfo();
            return accessInfo.GetAccessibilityHint();
        }

        public static string GetNativeAccessibilityValue(this INativeElement element)
        {
            var accessInfo = element.GetAccessiblityInfo();
            return accessInfo.GetAccessibilityValue();
        }

        public static void InvalidateTree(this INativeElement element, InvalidationType type = InvalidationType.FrameBackgroundDraw)
        {
            // Only elements that CommonDebug.ReturningNullCheck accepts are invalidated. The walk
            // goes parent first, then each native child with the same invalidation type.
            if (Debugging.CommonDebug.ReturningNullCheck(element))
            {
                element.Invalidate(type);
                foreach (var child in element.GetNativeElementChildren())
                {
                    child.InvalidateTree(type);
                }
            }
        }
    }
}
