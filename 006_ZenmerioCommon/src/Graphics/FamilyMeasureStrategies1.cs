/*
 * Prebuilt single-child families that center the child. One sizes the parent to the child's
 * measured size; the other sizes it to the full available size.
 */
using System;
using System.Drawing;

namespace Zenmerio.Common.Graphics
{
    public static class FamilyMeasureStrategies1
    {
        public static Func<SizeF, SizeF, SizeF> ChildSize = (s1, s2) => s2;
        public static Func<SizeF, SizeF, SizeF> ParentSize = (s1, s2) => s1;

        public static IMeasureFamily1 TightlyWrappingCenter { get; } = new CompoundFM1(ChildArrangeStrategies.Center, ChildSize);

        public static IMeasureFamily1 FillingCenter { get; } = new CompoundFM1(ChildArrangeStrategies.Center, ParentSize);
    }
}
