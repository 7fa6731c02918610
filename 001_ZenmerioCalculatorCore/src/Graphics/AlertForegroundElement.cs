/*
 * Lays out an alert's title above a column of buttons, with a thin separator before each button.
 * Measuring first sets a shared minimum height on the title and on every button so they fit the
 * available height. It then measures the button column and the title, stacks their heights and
 * uses the wider of the two as the width. Arranging puts the title at the top across the full
 * assigned width, and the button column at the bottom of the element's own measured height.
 * Measure must therefore run before Arrange.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics
{
    public class AlertForegroundElement : Element
    {
        public AlertForegroundElement(AttributedString title, params Tuple<AttributedString, Action>[] buttonTuples)
            : base()
        {
            this.CreateTitle(title);
            this.CreateButtonWrapper(buttonTuples);
        }

        public IElement Title { get; set; }

        public ColumnElement<IElement> ButtonWrapper { get; set; }
        
        /// <summary>
        /// Height is the sum of both parts and width is the larger of the two. For example, a
        /// 200×40 title over a 192×120 button column measures 200×160.
        /// </summary>
        public override SizeL DoUnadjustedMeasure(SizeF available)
        {
            SetMinimumComponentHeights(available);
            var buttonWrapper = ButtonWrapper;
            var title = Title;

            buttonWrapper.Measure(available);
            title.Measure(available);

            var height = buttonWrapper.Measured.Height + title.Measured.Height;
            var width = Math.Max(buttonWrapper.Measured.Width, title.Measured.Width);
            var measured = new SizeL(width, height);
            return measured;
        }

        /// <summary>
        /// Upper limit for the minimum height of the title and each button: 0.45 inch on the main
        /// screen, converted by ScreenAdditions.ScreenInches.
        /// </summary>
        public float MinimumComponentHeight()
        {
            var screen = Screen.MainScreen;
            return ScreenAdditions.ScreenInches(Screen.MainScreen ,0.45f);
        }

        /// <summary>
        /// Lists the button column before the title.
        /// </summary>
        public override IEnumerable<IElement> GetDefaultChildren()
        {
            var buttonWrapper = ButtonWrapper;
            var title = Title;
            var rtn = new List<IElement> { buttonWrapper, title };
            return rtn;
        }

        public void CreateTitle(AttributedString title)
        {
            var textElement = new TextElement(title);
            textElement.HorizontalAlignment = HorizontalAlignmentEnum.Center;
            textElement.BackgroundColor = Color.White;
            this.Title = textElement;
        }

        /// <summary>
        /// Each tuple yields a separator 1 high in black at alpha 100, followed by a button running
        /// the tuple's action. Both are 2 inches wide. A column of n buttons therefore holds 2n
        /// children, with a separator before every button, including the first.
        /// </summary>
        public void CreateButtonWrapper(params Tuple<AttributedString, Action>[] buttonTuples)
        {
            var children = new List<IElement>();
            var width = ScreenAdditions.ScreenInches(Screen.MainScreen, 2f);
            foreach (var tuple in buttonTuples)
            {
                var separator = new Element
                {
                    MinHeight = 1,
                    Width = width,
                    BackgroundColor = Color.FromArgb(100, Color.Black),
                };
                children.Add(separator);
                var text = tuple.Item1;
                var block = tuple.Item2;
                var element = new ButtonElement(text, null, block);
                element.Width = width;
                children.Add(element);
            }

            this.ButtonWrapper = new ColumnElement<IElement>(children);
            this.ButtonWrapper.BackgroundColor = Color.White;
        }

        /// <summary>
        /// The title is anchored at the top, spans the full assigned width and keeps its measured
        /// height.
        /// </summary>
        public RectangleF TitleFrame(SizeF assigned)
        {
            var title = Title;
            var titleSize = title.Measured;
            var width = assigned.Width;
            var height = titleSize.Height;
            var rtn = new RectangleF(0, 0, width, height);
            return rtn;
        }

        public RectangleF ButtonWrapperFrame
        {
            get
            {
                var buttonWrapper = ButtonWrapper;
                var wrapperSize = buttonWrapper.Measured;
                var width = wrapperSize.Width;
                var height = wrapperSize.Height;
                // Bottom-aligns the column against this element's own measured height, so it reads
                // stale values if Measure has not run.
                var y = Measured.Height - height;
                var rtn = new RectangleF(0, y, width, height);
                return rtn;
            }
        }
        
        /// <summary>
        /// Gathers the title plus only the ButtonElement children, skipping separators, so that
        /// they share one minimum height.
        /// </summary>
        List<IElement> TitleAndButtons()
        {
            var title = Title;
            var buttonsAndSeparators = ButtonWrapper.Children;
            var accumulated = new List<IElement>();
            accumulated.Add(title);
            foreach (var bs in buttonsAndSeparators)
            {
                if (bs is ButtonElement)
                {
                    accumulated.Add(bs);
                }
            }
            return accumulated;
        }

        /// <summary>
        /// Both frames depend on measured sizes, so this must follow Measure.
        /// </summary>
        public override void UnadjustedArrangeChildren(SizeF assigned)
        {
            var titleFrame = TitleFrame(assigned);
            var buttonWrapperFrame = ButtonWrapperFrame;
            var title = Title;
            var buttonWrapper = ButtonWrapper;
            title.Arrange(titleFrame);
            buttonWrapper.Arrange(buttonWrapperFrame);
        }

        /// <summary>
        /// Shares the available height evenly among the title and buttons, less 2 per component,
        /// but never lets the result exceed MinimumComponentHeight. The title is always counted, so
        /// the divisor is at least 1.
        /// </summary>
        public void SetMinimumComponentHeights(SizeF available)
        {
            var height = available.Height;

            var all = TitleAndButtons();
            var componentCount = all.Count;
            var minimumComponentHeight = this.MinimumComponentHeight();
            // For example, available height 300 with a title and two buttons gives 300/3 = 100,
            // minus 2 = 98. The smaller of 98 and the inch-based limit becomes every component's
            // MinHeight.
            var quotient = (height / componentCount).RoundToFloat() - 2;
            var newMinimumComponentHeight = Math.Min(minimumComponentHeight, quotient);
            
            foreach (var item in all)
            {
                item.MinHeight = newMinimumComponentHeight;
            }
        }
    }

}
