using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Calculator.Core.Graphics.TabBars;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
    /// <summary>
    /// This is the container element containing the page of this tab (normally there is just one
    /// tab, so this is the whole visible content of the app).  Right now it contains, as its first
    /// child, <see cref="ContentElement"/>, and it's second child is a
    /// tab bar. </summary>
    internal partial class DaysBetweenDatesElement : Element
    {
        public DaysBetweenDatesContext GetContext()
        {
            // The element holds its context only weakly, so this returns null once the context has
            // been collected.
            return ContextReference.TryGetTarget();
        }

        public void BarButtonPressedAtIndex(int index)
        {
            var context = GetContext();
            // A press after the context is gone is dropped instead of throwing.
            if (context != null)
                context.BarButtonPressedAtIndex(index);
        }

        public void Update(DaysBetweenDatesContext context)
        {
            ContentElement.Update(context);
        }

        /// <summary> I don't know why <see cref="DaysBetweenDatesElement"/> and 
        /// <see cref="DaysBetweenDatesContentElement"/> need to exist separately. They're
        /// essentially redundant.  It's just something I did routinely when building the calculator,
        /// and there it was useful to distinguish between those purposes, but I think they're no
        /// longer needed.</summary>
        public void CreateContentElement(DaysBetweenDatesContext context)
        {
            DaysBetweenDatesContentElement newContent =
                new DaysBetweenDatesContentElement(this, context);
            ContentElement = newContent;
        }

        /// <summary>
        /// This is the tab bar at the bottom of the app. </summary>
        public void CreateBar(DaysBetweenDatesContext context)
        {
            // These are resource paths handed to the image loader, not file paths.
            var dayIconPath = "DaysBetweenDates.sunIcon";
            var weekIconPath = "DaysBetweenDates.calendarIcon";
            var monthIconPath = "DaysBetweenDates.moonIcon";
            var yearIconPath = "DaysBetweenDates.planetIcon";


            // Each item lists its labels longest first, so a narrow button can fall back to the
            // shorter form.
            var dayBarItem = new BarItem(dayIconPath,
                new string[] { "days" });
            var weekBarItem = new BarItem(weekIconPath,
                new string[] { "weeks+days", "weeks+d" });
            var monthBarItem = new BarItem(monthIconPath,
                new string[] { "months+days", "months+d" });
            var yearBarItem = new BarItem(yearIconPath, new string[]
                { "yrs+mos+days", "yrs+m+d" });

            
            // The order here sets the bar index passed to BarButtonPressedAtIndex: 0 days, 1
            // weeks, 2 months, 3 years.
            var items = new List<BarItem>() { dayBarItem, weekBarItem, 
                monthBarItem, yearBarItem };

            var bar = new BarElement(this, items);


            // The bar reports only the index, and the context decides what each index means.
            Action<int> buttonPressAction = BarButtonPressedAtIndex;
            bar.ButtonPressAction = buttonPressAction;

            BottomBar = bar;
        }

        public DaysBetweenDatesElement(IElement parent, DaysBetweenDatesContext context) :
            base(parent)
        {
            // The content element is created before the bar, and both before layout, because
            // DoGetDefaultChildren returns both unchecked.
            ContextReference = new WeakReference<DaysBetweenDatesContext>(context);
            CreateContentElement(context);
            SetBackgroundColor(CalculatorColors.DaysBetweenDatesBackground);
            CreateBar(context);
        }

        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
            var content = ContentElement;
            var bar = BottomBar;
            return new List<IElement>() { content, bar };
        }

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
            var children = GetDefaultChildren();
            // The bar keeps its measured height and the content gets the rest, truncated to whole
            // pixels; e.g. 800 high with a 60 bar leaves 740.
            int barHeight = (int)BottomBar.Measured.Height;
            int contentHeight = (int)internalSize.Height - barHeight;
            
            this.ArrangeChildrenInColumnPixels(children, contentHeight, barHeight);

        }
    }
}
