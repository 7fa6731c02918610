/*
 * Lays out a horizontal tab bar with one button per item, a fixed height and a selection index
 * that decides which button looks selected. Each button's press closure carries its own index into
 * ButtonPressedAtIndex, which updates SelectedIndex, repaints the selection if it changed and
 * forwards the index to ButtonPressAction. Layout measures every button at the bar's height. It
 * then gives each button its measured width, and it spreads spare width into gaps around the
 * buttons or takes excess width off them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Maths;

namespace Zenmerio.Calculator.Core.Graphics.TabBars
{
    /// <summary> 
    /// A bar element contains a list of <see cref="BarButtonElement"/>s.  When
    /// a <see cref="BarButtonElement"/> gets pressed, that <see cref="BarButtonElement"/>
    /// tells this <see cref="BarElement"/>, and this <see cref="BarElement"/> tells its own
    /// <see cref="BarElement.ButtonPressAction"/> what to do next. </summary>
    internal partial class BarElement : ListElement<BarButtonElement>
    {

        static BarElement()
        {
            DefaultBackgroundColor = Color.FromArgb(0, 0x33, 0x71);

        }

        public static float DefaultHeight =>  Screen.MainScreen.ScreenInches(.42f);

        public BarElement(IElement parent,
            IEnumerable<BarItem> items) : base(parent)
        {
            int buttonIndex = 0;
            foreach (var item in items)
            {
                // The index is copied into a per-iteration local; capturing buttonIndex, which
                // lives outside the loop, would make every closure see the final count.
                int index = buttonIndex;
                Action press = () =>
                {
                    ButtonPressedAtIndex(index);
                };
                var button = new BarButtonElement(this, item, press);
                Add(button);
                buttonIndex++;
            }

            float defaultHeight = DefaultHeight;
            // Setting the minimum and maximum to the same value pins the bar to 0.42 inch high.
            MinHeight = defaultHeight;
            MaxHeight = defaultHeight;
            SetBackgroundColor(DefaultBackgroundColor);

            UpdateSelectionAppearance();
        }

        public override void MeasureChildren(SizeF internalAvailable)
        {
            float height = (float)MaxHeight;
            float width = internalAvailable.Width;
            var childMeasure = new SizeF(width, height);
            foreach (var child in Children)
            {
                child.Measure(childMeasure);
            }
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var children = GetDefaultChildren().ToList();
            int childCount = Count;
            float totalOfChildren = 0;
            var childWidths = new List<int>();
            foreach (ILayout child in children)
            {
                // Widths are truncated to whole pixels so that the sums and splits below work in
                // integers.
                int width =(int)child.Measured.Width;
                totalOfChildren += width;
                childWidths.Add(width);
            }
            float internalWidth = internalSize.Width;
            if (totalOfChildren == internalWidth)
            {
                this.ArrangeChildrenInRowPixels(children, childWidths);
            }
            else if (totalOfChildren < internalWidth)
            {
                float extra = internalWidth - totalOfChildren;
                // There are childCount + 1 gaps: before the first button, between each pair and
                // after the last. For example, a width of 400 with three buttons of 100 leaves 100
                // to split into four integer spots.
                List<int> extraSpots = 
                    IntAdditions.SplitProportionally((int)extra, childCount + 1);
                var childrenWithSpots = children.ToList<ILayout>();

                //need to enumerate by index in reverse, because there's one more spot
                //than the number of children, so if there were an index-based forward enumeration
                //it would go out of bounds immediately.
                for (int i = childCount; i >= 0; i--)
                {
                    int spot = extraSpots[i];
                    // An empty GenericLayout acts as a placeholder that takes up a gap's width.
                    ILayout childLayout = new GenericLayout();
                    childrenWithSpots.Insert(i, childLayout);
                    // Tracing children A, B, C: the inserts at i = 3, 2, 1, 0 produce s0, A, s1,
                    // B, s2, C, s3, with the widths in the same order.
                    childWidths.Insert(i, spot);
                }                    
              
                this.ArrangeChildrenInRowPixels(childrenWithSpots, childWidths);
            }
            else if (totalOfChildren > internalWidth)
            {
                float excess = totalOfChildren - internalWidth;
                List<int> dividedExcess = 
                    IntAdditions.SplitProportionally((int)excess, childCount);
                // Removing and then inserting at i replaces width i; for example, three buttons of
                // 150 in 400 have an excess of 50 split into three parts and subtracted.
                for (int i = 0; i < childCount; i++)
                {
                    int childWidth = childWidths[i];
                    childWidths.RemoveAt(i);
                    int change = dividedExcess[i];
                    childWidths.Insert(i, childWidth - change);
                }
                this.ArrangeChildrenInRowPixels(children, childWidths);
            }
            
            
        }

        /// <summary>
        /// Also called from the constructor, so the starting SelectedIndex decides which button
        /// looks selected before any press.
        /// </summary>
        public void UpdateSelectionAppearance()
        {
            int count = Count;
            int selectedIndex = SelectedIndex;
            for (int i = 0; i < count; i++)
            {
                BarButtonElement button = this[i];
                bool buttonSelected = (i == selectedIndex);
                button.SetSelected(buttonSelected);
            }
        }

        public void ButtonPressedAtIndex(int index)
        {
            // Comparing before assigning skips the repaint when the current tab is pressed again,
            // but the action below still runs.
            bool selectedChanged = (index != SelectedIndex);
            SelectedIndex = index;
            if (selectedChanged)
                UpdateSelectionAppearance();

            var buttonPressAction = ButtonPressAction;
            if (buttonPressAction == null)
            {
                // Without an action, a press only changes the selection and writes a debug line.
                CommonDebug.WriteLine("Bar button pressed at index " + index + " but no action set");

            }
            else
            {
                buttonPressAction(index);
            }
        }
    }
}
