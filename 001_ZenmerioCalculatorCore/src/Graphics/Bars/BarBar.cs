/*
 * Builds a fixed-height horizontal bar of selectable buttons, each showing an icon above one or
 * more centred name lines. BarElement wraps every BarItem in a BarButtonElement, an invisible
 * button over a BarButtonContentElement, and wires each press back to its own index. The bar keeps
 * the selection as SelectedIndex and pushes it down to each content element's Selected flag, which
 * picks the background colour. Layout measures every button at the bar's height, then fits the row
 * to the available width by adding spacers when there is room left or by shrinking buttons when
 * there is too little.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Graphics.Framework;
using System.Drawing;

namespace Zenmerio.Calculator.Core.Graphics.Bars
{
    public class BarItem
    {
        public BarItem(string iconPath, params string[] names)
        {
            Names = names.ToList();
            IconPath = iconPath;
        }
        public List<string> Names { get; set; }
        public string IconPath { get; set; }
    }
    /// <summary>
    /// Row of bar buttons; the index passed to ButtonPressAction is the button's position in the
    /// item sequence given to the constructor.
    /// </summary>
    public class BarElement : ListElement<BarButtonElement>
    {
        public BarElement(IEnumerable<BarItem> items)
        {
            var c = 0;
            foreach (var item in items)
            {
                var e = new BarButtonElement(item);
                Add(e);
                // Copied into a per-iteration local so each closure reports its own button's
                // position; capturing c directly would make every button report the final count.
                var buttonIndex = c;
                e.Button.PressAction = () => ButtonPressedAtIndex(buttonIndex);
                c++;
            }
            // Setting MinHeight and MaxHeight to the same value fixes the bar's height regardless
            // of its content.
            var defaultHeight = DefaultHeight;
            MinHeight = defaultHeight;
            MaxHeight = defaultHeight;

            BackgroundColor = DefaultBackgroundColor;
            // SelectedIndex starts at 0 here, so the first button, if any, is shown selected.
            UpdateSelectionAppearance();
        }

        public static float DefaultHeight
        {
            get
            {
                return Screen.MainScreen.ScreenInches(0.42f);
            }
        }

        public override void MeasureChildren(System.Drawing.SizeF internalAvailable)
        {
            // Each child gets the full width but only the bar's fixed height.
            var availableForMeasuring = new SizeF(internalAvailable.Width, (float)MaxHeight);
            foreach (var child in Children)
            {
                child.Measure(availableForMeasuring);
            }
        }
        /// <summary>
        /// Widths are truncated to whole pixels before being summed, then compared with the
        /// unrounded internal width to choose one of three layouts.
        /// </summary>
        public override void UnadjustedArrangeChildren(System.Drawing.SizeF internalSize)
        {
            var children = GetDefaultChildren().ToList();
            var count = Count;

            var sumForHorizontal = 0;
            var horizontals = new List<int>();
            foreach (var child in children)
            {
                var horizontal = (int)child.Measured.Width;
                sumForHorizontal += horizontal;
                horizontals.Add(horizontal);
            }
            var internalWidth = internalSize.Width;

            if (sumForHorizontal == internalWidth)
            {
                this.ArrangeChildrenInRowPixels(children, horizontals);
            }
            else if (sumForHorizontal < internalWidth)
            {
                var amountToAdd = (int)internalWidth - sumForHorizontal;
                // The surplus is split into count + 1 parts, one spacer before each button and one
                // after the last.
                var splitAmounts = Zenmerio.Common.Maths.IntAdditions.SplitProportionally(amountToAdd, count + 1);

                var layoutsWithSpacers = children.ToList();
                // Inserting from the highest index downward leaves the lower positions unshifted;
                // for buttons [A, B] the list grows to [A, B, S2], then [A, S1, B, S2], then [S0,
                // A, S1, B, S2], and horizontals is updated at the same positions.
                for (int index = count; index >= 0; index--)
                {
                    var spacerAmount = splitAmounts[index];
                    var spacer = new DummyLayout();
                    layoutsWithSpacers.Insert(index, spacer);
                    horizontals.Insert(index, spacerAmount);
                }
                this.ArrangeChildrenInRowPixels(layoutsWithSpacers, horizontals);
            }
            else if (sumForHorizontal > internalWidth)
            {
                var amountToRemove = (int)(sumForHorizontal - internalWidth);
                // The overflow is split into one part per button, and each part is taken off that
                // button's width.
                var splitAmounts = Zenmerio.Common.Maths.IntAdditions.SplitProportionally(amountToRemove, count);
                for (int index = 0; index < count; index++)
                {
                    var currentWidth = horizontals[index];
                    // RemoveAt followed by Insert at the same index replaces the width in place,
                    // so the list order still matches children.
                    horizontals.RemoveAt(index);
                    var splitAmount = splitAmounts[index];
                    horizontals.Insert(index, currentWidth - splitAmount);
                }
                this.ArrangeChildrenInRowPixels(children, horizontals);
            }
        }
        public int SelectedIndex { get; set; }
        /// <summary>
        /// Marks exactly the button at SelectedIndex as selected and clears all others; an index
        /// outside 0..Count-1 leaves every button unselected.
        /// </summary>
        public void UpdateSelectionAppearance()
        {
            var count = Count;
            var selectedIndex = SelectedIndex;
            for (int c = 0; c < count; c++)
            {
                var button = this[c];
                var selected = (c == selectedIndex);
                button.SetSelected(selected);
            }
        }
        /// <summary>
        /// Appearance is refreshed only when the selection moves, but ButtonPressAction runs on
        /// every press, including a press on the already selected button.
        /// </summary>
        public void ButtonPressedAtIndex(int index)
        {
            var selectionChanged = (index != SelectedIndex);
            SelectedIndex = index;
            if (selectionChanged) UpdateSelectionAppearance();
            if (ButtonPressAction != null) ButtonPressAction(index);
        }
        public Action<int> ButtonPressAction { get; set; }
        public static Color DefaultBackgroundColor = Color.FromArgb(0, 51, 113);
    }
    /// <summary>
    /// Invisible press target whose size is taken from the BarButtonContentElement it overlays.
    /// </summary>
    public class BarButtonElement : InvisibleButtonOverlayElement
    {
        private BarButtonElement(BarButtonContentElement content) : base(content)
        {
        }
        public BarButtonElement(BarItem item) : this(new BarButtonContentElement(item)) { }
        public BarButtonContentElement GetBarButtonContentElement()
        {
            var childrenContent = GetContentElement();
            // The as cast yields null if the content element is not a BarButtonContentElement.
            var contentElement = childrenContent as BarButtonContentElement;
            return contentElement;
        }
        /// <summary>
        /// Reports the content's already measured size as this element's own size, so the overlay
        /// exactly covers its content.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF available)
        {
            var childrenContent = GetContentElement();
            var contentMeasured = childrenContent.Measured;
            var r = contentMeasured.ToSizeL();
            return r;
        }
        public void SetSelected(bool selected)
        {
            var cont = GetBarButtonContentElement();
            cont.SetSelected(selected);
        }
    }
    public class BarButtonContentElement : BorderedElement
    {
        public static Color ForegroundColor = Color.White;
        public static Color SelectedBackgroundColor = Color.FromArgb(0, 85, 164);
        public static Color UnselectedBackgroundColor = Color.Transparent;

        public BarButtonContentElement(string iconPath, List<string> names)
        {
            CreateNameElement(names);
            CreateIconElement(iconPath);

            // Horizontal padding only, 0.05 cm on the left and right, with none at the top or
            // bottom.
            Padding = ThicknessF.ProportionalThicknessCM(0.05f, 0, 0.05f, 0);
            UpdateBackgroundColor();
        }

        public BarButtonContentElement(BarItem item)
            : this(item.IconPath, item.Names)
        {
        }
        public ImageElement IconElement { get; set; }
        public SpaceAwareTextElement NameElement { get; set; }
        public void CreateIconElement(string iconPath)
        {
            IconElement = new ImageElement(iconPath, default(ThicknessF))
                {
                    SizeMode = ImageElement.ImageSizeMode.AspectRatioAndSize,
                    ColorForAlphaImages = ForegroundColor
                };
        }
        public void CreateNameElement(List<string> names)
        {
            var font = PCLFonts.BarButtonContentFont;
            var color = ForegroundColor;
            var attributedStrings = new List<AttributedString>();
            // Each name becomes its own centred string in the foreground colour and the shared bar
            // font.
            foreach(var name in names)
            {
                var prototype = new AttributedString
                                        (
                                        name,
                                        font,
                                        color,
                                        null
                                        )
                                        {
                                            HorizontalAlignmentQ = HorizontalAlignmentEnum.Center
                                        };
                attributedStrings.Add(prototype);

            }
            NameElement = new SpaceAwareTextElement(attributedStrings);
        }
        public bool Selected { get; private set; }
        public void UpdateBackgroundColor()
        {
            var selected = Selected;
            BackgroundColor = (selected) ? SelectedBackgroundColor : UnselectedBackgroundColor;
        }
        /// <summary>
        /// Only an actual change updates the background and invalidates, so repeated calls with the
        /// same value cause no redraw.
        /// </summary>
        public void SetSelected(bool selected)
        {
            var oldSelected = Selected;

            if (selected != oldSelected)
            {
                Selected = selected;
                UpdateBackgroundColor();
                Invalidate();
            }
        }
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            return new List<IElement>
            {
                IconElement, NameElement
            };
        }
        public static float GetIconVerticalMargin()
        {
            return Screen.MainScreen.ScreenCM(0.1f);
        }
        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var icon = IconElement;
            var iconMargin = GetIconVerticalMargin();
            var measured = icon.Measured;

            var iconWidth = measured.Width;
            var iconHeight = measured.Height;

            // The icon is centred horizontally, with its left edge rounded, and placed one icon
            // margin below the top.
            var iconLeft = ((internalSize.Width - iconWidth) / 2).RoundToFloat();
            var iconTop = iconMargin;
            var iconRectangle = new RectangleF(iconLeft, iconTop, iconWidth, iconHeight);

            icon.Arrange(iconRectangle);

            var name = NameElement;
            name.ArrangeWithNail(internalSize, 0.5f, 1, 0.5f, 1, float.MinValue, float.MinValue);
        }
        /// <summary>
        /// The name is measured first because the icon gets whatever height is left: with 100
        /// available, a 30-high name and a margin of 5, the icon is measured against 100 - 30 - 10
        /// = 60.
        /// </summary>
        public override void MeasureChildren(System.Drawing.SizeF internalAvailable)
        {
            var name = NameElement;
            name.Measure(internalAvailable);
            var nameHeight = name.Measured.Height;
            
            var iconMargin = GetIconVerticalMargin();

            var heightAvailableForIcon = internalAvailable.Height - nameHeight - (2 * iconMargin);
            var iconMeasureSize = new SizeF(internalAvailable.Width, heightAvailableForIcon);

            var icon = IconElement;
            icon.Measure(iconMeasureSize);
        }
        /// <summary>
        /// Width is a fixed 0.8 inch whatever the children need, and height is the full available
        /// height.
        /// </summary>
        public override SizeL DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
        {
            var width = Screen.MainScreen.ScreenInches(0.8f);
            var r = new SizeL(width, (LinearMeasure)internalAvailable.Height);
            return r;
        }
    }
}
