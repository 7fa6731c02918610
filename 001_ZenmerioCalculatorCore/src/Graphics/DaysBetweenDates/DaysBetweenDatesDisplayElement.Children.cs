/*
 * Builds the days-between-dates display and the date elements it shows, keeping only a weak
 * reference to its context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Calculator.Core.Graphics.Framework;

using System.Drawing;

using Zenmerio.Common;

using PCLFont = Zenmerio.Common.PCLFont;

using Zenmerio.Common.Maths;

using Zenmerio.Common.Notifications;

using Zenmerio.Calculator.Core.Contexts;


using Zenmerio.Calculator.Core.Commands.GenericProperties;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates {
    internal partial class DaysBetweenDatesDisplayElement {
        public DaysBetweenDatesDisplayElement(DaysBetweenDatesContext context) : base(null) {
            // The weak reference does not keep the context alive, so readers must check
            // TryGetTarget; it is set before CreateChildren runs.
            ContextReference = new WeakReference<DaysBetweenDatesContext>(context);
            CreateChildren(context);
        }
        
        public TextElement WasWillBeElement { get; set; }

        public InvisibleButtonOverlayElement FromDateButtonElement { get; set; }        
        public InvisibleButtonOverlayElement ToDateButtonElement { get; set; }
        
        public ButtonElement OKButton { get; set; }
        public ButtonElement CancelButton { get; set; }
        public TextElement ElapsedTimeElement { get; set; }

        public TextElement DashElement { get; set; }

        public WeakReference<DaysBetweenDatesContext> ContextReference { get; set; }

        /// <summary>
        /// Each call returns a new date element that starts at the current local time, drawn in
        /// this element's TextColor; Bold is set on the font object from PCLFonts before the font
        /// is passed in.
        /// </summary>
        public DateElement CreateDateElement() {
            DateTime fromDate = DateTime.Now;
            PCLFont font = PCLFonts.DaysBetweenDatesContentFont;
            font.Bold = true;
            Color textColor = TextColor;

            DateElement result = 
                new DateElement(fromDate, font, textColor);

            return result;
        }
    }
}
