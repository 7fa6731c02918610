/*
 * Builds vertical list elements. ColumnElement is a list element whose measure and arrange
 * strategy defaults to AskingColumn. Each ColumnElements factory builds a SpacedAskingColumn
 * strategy and creates the column with it. It then calls the supplied child factory with the new
 * column and adds the returned children in the order they are enumerated.
 */
#region
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using TEntry = Zenmerio.Common.Graphics.IElement;
#endregion


namespace Zenmerio.Common.Graphics
{
    public class ColumnElement<TEntry> : ListElement<TEntry> where TEntry : IElement
    {

        public ColumnElement(IElement parent, IMeasureFamilyN familyMeasureArrangeStrategy = null) : base(parent)
        {
            this.MeasureArrangeStrategy = familyMeasureArrangeStrategy ?? FamilyMeasureStrategiesN.AskingColumn;
        }

    }
    public static class ColumnElements
    {
        public static ColumnElement<TChild> Asking<TChild>(IElement parent, Func<ListElement<TChild>, IEnumerable<TChild>> children = null) where TChild : IElement
        {
            children = children ?? (e => Enumerable.Empty<TChild>());
            // The arguments are 0f, left and top alignment, and null; the other parameters keep
            // their defaults.
            var strategy = FamilyMeasureStrategiesN.SpacedAskingColumn(0f, HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Top, null);

            var returnMe = new ColumnElement<TChild>(parent, strategy);

            // The factory runs only after the column exists, so children can take it as their
            // parent. The sequence is enumerated once.
            foreach (var child in children(returnMe))
            {
                returnMe.Add(child);
            }
            return returnMe;
        }
        public static ColumnElement<TChild> TightWidth<TChild>(IElement parent, Func<ListElement<TChild>, IEnumerable<TChild>> createChildren = null) where TChild : IElement
        {
            // Differs from Asking only in the trailing arguments: true, null, and a
            // WrappingColumn(false, true) size combiner.
            var strategy =
            FamilyMeasureStrategiesN.SpacedAskingColumn(0f, HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Top, null, true, null, SizeCombiners.WrappingColumn(false, true));
            // A null factory gives an empty column.
            createChildren = createChildren ?? (e => Enumerable.Empty<TChild>());

            var returnMe = new ColumnElement<TChild>(parent, strategy);
            foreach (var child in createChildren(returnMe))
            {
                returnMe.Add(child);
            }
            return returnMe;
        }

    }
}
