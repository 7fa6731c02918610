/*
 * Strategies that build an element's AccessibilityInfo: Local reads the element's own info,
 * CombineChildren folds the info of the element's children, and CombineStrategies runs several
 * strategies on the same element and folds their results. Every fold starts from
 * AccessibilityInfos.Empty and merges left to right with AccessibilityInfos.Combine, so an element
 * with no children, or a strategy list with no entries, yields Empty. The static properties hold
 * shared instances, and LocalThenChildren runs Local and then CombineChildElements.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics.AccessibilityStrats
{
    public static class AccessibilityStrategies
    {
        public static AccessibilityStrategy Combine(AccessibilityStrategy strat1, AccessibilityStrategy strat2)
        {
            return new CombineStrategies(strat1, strat2);
        }

        /// <summary>
        /// These instances must stay declared above LocalThenChildren, because static initializers
        /// run in textual order and moving them below would hand Combine null strategies.
        /// </summary>
        public static AccessibilityStrategy Inaccessible { get; } = new Inaccessible();
        public static AccessibilityStrategy Local { get; } = new Local();

        // A node in the UI graph might group a bunch of nodes under it
        public static AccessibilityStrategy CombineChildElements { get; } = new CombineChildren(true);

        // a node in the UI tree might define something about itself and group a bunch of nodes under it
        public static AccessibilityStrategy LocalThenChildren { get; } = AccessibilityStrategies.Combine(AccessibilityStrategies.Local, AccessibilityStrategies.CombineChildElements);
    }

    public abstract class AccessibilityStrategy
    {

        public abstract AccessibilityInfo GetAccessibilityInfo(IElement element);
    }

    class CombineChildren : AccessibilityStrategy
    {
        public bool TryHardInChildren { get; set; }

        public CombineChildren(bool tryHardInChildren)
        {
            this.TryHardInChildren = tryHardInChildren;
        }

        public override AccessibilityInfo GetAccessibilityInfo(IElement element)
        {
            var tryHardInChildren = this.TryHardInChildren;
            // Every child type is visited, and each child answers with TryHardInChildren passed
            // through, which is true for CombineChildElements.
            var children = element.GetChildren(ElementChildTypes.All);
            var ret = AccessibilityInfos.Empty;
            foreach (var child in children)
            {
                var childInfo = child.GetAccessibilityInfo(tryHardInChildren);
                ret = AccessibilityInfos.Combine(ret, childInfo);
            }

            return ret;
        }
    }

    class CombineStrategies : AccessibilityStrategy
    {
        IEnumerable<AccessibilityStrategy> _ChildStrategies { get; set; }
        /// <summary>
        /// Keeps the array as given, so strategies run in argument order; Combine builds a
        /// two-entry list.
        /// </summary>
        public CombineStrategies(params AccessibilityStrategy[] children)
        {
            this._ChildStrategies = children;
        }

        public override AccessibilityInfo GetAccessibilityInfo(IElement element)
        {
            var ret = AccessibilityInfos.Empty;
            foreach (var strat in this._ChildStrategies)
            {
                var next = strat.GetAccessibilityInfo(element);
                ret = AccessibilityInfos.Combine(ret, next);
            }

            return ret;
        }
    }

    class Inaccessible : AccessibilityStrategy
    {
        public Inaccessible() { }
        public override AccessibilityInfo GetAccessibilityInfo(IElement element)
        {
            return AccessibilityInfos.Empty;
        }
    }

    public class Local : AccessibilityStrategy
    {

        public Local() { }

        public override AccessibilityInfo GetAccessibilityInfo(IElement element)
        {
            return element.GetLocalAccessibilityInfo();
        }
    }
}
