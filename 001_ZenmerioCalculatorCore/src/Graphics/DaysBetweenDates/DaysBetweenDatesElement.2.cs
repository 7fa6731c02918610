using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics.Bars;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.TabBars;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.DaysBetweenDates
{
	/// <summary>
	/// Screen for the span between two dates: a content area above a bottom bar whose buttons pick
	/// the unit shown.
	/// </summary>
	public class DaysBetweenDatesElement : Element
	{
		public const string PathPrefix = "DaysBetweenDates.";

		public DaysBetweenDatesElement(DaysBetweenDatesContext context)
		{
			// The context is held weakly, so this element does not keep it alive; calls into it
			// must tolerate a collected context.
			ContextReference = new WeakReference<DaysBetweenDatesContext>(context);
			CreateContentElement(context);
			CreateBar(context);
		}

		public WeakReference<DaysBetweenDatesContext> ContextReference { get; set; }

		/// <summary>
		/// Returns null once the context has been collected.
		/// </summary>
		public DaysBetweenDatesContext GetContext()
		{
			var reference = ContextReference;
			var result = reference.TryGetTarget();
			return result;
		}

		/// <summary>
		/// Bar presses are dropped silently if the context is gone.
		/// </summary>
		public void BarButtonPressedAtIndex(int index)
		{
			var context = GetContext();
			if (context != null)
			{
				context.BarButtonPressedAtIndex(index);
			}
		}

		public DaysBetweenDatesContentElement ContentElement { get; set; }
		public BarElement BottomBar { get; set; }

		public void Update(DaysBetweenDatesContext context)
		{
			var contentElement = ContentElement;
			contentElement.Update(context);
		}

		public void CreateContentElement(DaysBetweenDatesContext context)
		{
			var element = new DaysBetweenDatesContentElement(context);
			ContentElement = element;
		}

		public void CreateBar(DaysBetweenDatesContext context)
		{
			// Paths repeat PathPrefix by hand; changing the prefix means changing these too.
			const string sunIconPath = "DaysBetweenDates.sunIcon";
			const string calendarIconPath = "DaysBetweenDates.calendarIcon";
			const string moonIconPath = "DaysBetweenDates.moonIcon";
			const string planetIconPath = "DaysBetweenDates.planetIcon";

			// Order sets the bar index passed to the context: 0 days, 1 weeks, 2 months, 3 years.
			var dayIcon = new BarItem(sunIconPath, "days");
			var weekIcon = new BarItem(calendarIconPath, "weeks+days", "weeks+d");
			var monthIcon = new BarItem(moonIconPath, "months+days", "months+d");
			var yearIcon = new BarItem(planetIconPath, "yrs+mos+days", "yrs+m+d");
			var list = new List<BarItem> { dayIcon, weekIcon, monthIcon, yearIcon };
			var barElement = new BarElement(list) 
			{
				ButtonPressAction = BarButtonPressedAtIndex,
			};
			BottomBar = barElement;
		}

		public override IEnumerable<IElement> GetDefaultChildren()
		{
			var result = new List<IElement> { ContentElement, BottomBar};
			return result;
		}

		/// <summary>
		/// The bar keeps its measured height and the content takes the rest, e.g. 800 high with a
		/// 96 bar leaves 704 for text. Both are truncated to whole pixels first.
		/// </summary>
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			var children = GetDefaultChildren();
			var barElement = BottomBar;
			var barHeight = (int)barElement.Measured.Height;
			var textHeight = (int)internalSize.Height - barHeight;
			this.ArrangeChildrenInColumnPixels(children, textHeight, barHeight);
		}
	}
}
