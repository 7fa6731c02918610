/*
 * Constructs the days-between-dates element: it stores a weak reference to its context, then
 * builds the content element and the bottom bar from that context.
 */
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
	internal partial class DaysBetweenDatesElement
	{
		public const string PathPrefix = "DaysBetweenDates.";

		public DaysBetweenDatesElement(DaysBetweenDatesContext context) : base(null)
		{
			// A weak reference, so this element does not keep the context alive; users must handle
			// the context having been collected.
			ContextReference = new WeakReference<DaysBetweenDatesContext>(context);
			CreateContentElement(context);
			CreateBar(context);
		}

		public WeakReference<DaysBetweenDatesContext> ContextReference { get; set; }

		public DaysBetweenDatesContentElement ContentElement { get; set; }
		public BarElement BottomBar { get; set; }
	}
}
