/*
 * A list row that draws one user equation, with an optional on/off toggle pinned to its right
 * edge. Text layout goes through GetExpressionUIStates, which builds the equation's expression
 * states and styles them with the row's text colour. Those states are then handed to the shared
 * GenericExpression drawer. Both measuring and drawing take the toggle's width away from the space
 * left for the text, and the drawer shrinks the content onto a single row when it does not fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Menus;
using Zenmerio.Common;
using Zenmerio.Common.Commands;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Common.Graphics.Nailing;

namespace Zenmerio.Calculator.Core.Graphics
{
	partial class EquationListItemElement : GenericExpressionListItemElement<UserEquation>
	{
		public override ThicknessF GetPadding()
		{
			// Only the right side is padded, by about 2 mm of physical screen length.
			return new ThicknessF(0.0f, 0.0f, RightPadding, 0.0f);
		}
		public static float RightPadding
		{
			get
			{
				return Screen.MainScreen.ScreenMM(2.0f);
			}
		}
		public EquationListItemElement(IElement parent, IGetWindowModel getWindow, UserEquation equation, Color textColor, bool couldHaveToggle, UserExpressionDisplayType displayType)
			: base(parent, getWindow, equation)
		{
			DisplayType = displayType;
			TextColor = textColor;
			// The toggle exists only when the caller allows it and the app is the pro calculator.
			// It reads and writes the equation's IsOn directly.
			if (couldHaveToggle && CalculatorAppEnvironment.IsProCalculator())
			{
				var getSetIsOn = new GenericProperty<bool>(()=>equation.IsOn, b => equation.IsOn = b);
				ToggleButton = ToggleElements.Platform(this, getSetIsOn);
			}
		}
		public override void UnadjustedArrangeChildren(SizeF internalSize)
		{
			if (ToggleButton is var toggle && toggle != null)
			{
				var toggleSize = toggle.Measured;
				// Centres the toggle vertically and rounds the result. For example, a row height
				// of 50 and a toggle height of 31 give 9.5 before rounding. The toggle is placed
				// flush against the right edge.
				var toggleY = (internalSize.Height - toggleSize.Height) / 2;
				toggleY = toggleY.RoundToFloat();
				var toggleRect = new RectangleF(internalSize.Width - toggleSize.Width, toggleY, toggleSize.Width, toggleSize.Height);
				toggle.Arrange(toggleRect);
			}
		}
		public override SizeF DoArrange(SizeF assigned)
		{
			return base.DoArrange(assigned);
		}
		public List<IExpressionUIState> GetExpressionUIStates()
		{
			// Builds a new list of states on every call and then applies the style sheet to it, so
			// measuring and drawing each work on their own copy.
			var result = Expression.ExpressionUIStates(this, DisplayType);
			CalculatorStyleSheets.EquationListItem(TextColor).ApplyAll(result);
			return result;
		}
		public float GetToggleWidth()
		{
			var result = 0.0f;
			if (ToggleButton is var toggle && toggle != null)
			{
				// A NaN measured width counts as 0, as does a missing toggle.
				result = toggle.Measured.Width.ResolveNaN(0);
			}
			return result;
		}
		public override SizeF DoUnadjustedMeasureSelfAfterMeasuringChildren(SizeF internalAvailable)
		{
			var widthToggle = GetToggleWidth();
			var widthMinusToggle = internalAvailable.Width - widthToggle;
			var availableMinusToggle = new SizeF(widthMinusToggle, internalAvailable.Height);
			var modelDrawer = CalculatorModelDrawers.GenericExpression;
			var states = GetExpressionUIStates();
			const MeasureWidthEnumOverflowHandling overflowHandling = MeasureWidthEnumOverflowHandling.ShrinkAllOntoOneRow;
			var measuredWithoutToggle = modelDrawer.DoUnadjustedMeasureFirstFittingWidth(availableMinusToggle, overflowHandling, states);
			// The measured width is raised to at least the full available width, so the row always
			// fills its list width even when the text is narrow.
			measuredWithoutToggle.Width = Math.Max(measuredWithoutToggle.Width, internalAvailable.Width);
			return measuredWithoutToggle;
		}
		public override bool GetCanDraw()
		{
			return true;
		}
		public virtual float GetTextHeight()
		{
			return (float)this.InternalArrangedHeight();
		}
		public override void LocalDraw(GraphicsContext g)
		{
			var states = GetExpressionUIStates();
			var modelDrawer = CalculatorModelDrawers.GenericExpression;
			var availableHeight = GetTextHeight();
			var width = (float)this.InternalArrangedWidth();
			var widthPadding = RightPadding;
			var toggleWidth = GetToggleWidth();
			// Unlike measuring, drawing takes RightPadding away twice as well as the toggle width.
			// For example, a width of 300, a padding of 8 and a toggle of 50 leave 234 for the
			// text.
			var availableWidth = width - 2.0f * widthPadding - toggleWidth;
			var available = new SizeF(availableWidth, availableHeight);
			const MeasureWidthEnumOverflowHandling overflowHandling = MeasureWidthEnumOverflowHandling.ShrinkAllOntoOneRow;
			var measured = modelDrawer.DoUnadjustedMeasureFirstFittingWidth(available, overflowHandling, states);
			// Centres the text vertically, rounding down. The text then starts RightPadding in
			// from the left.
			var textYOffset = (Arranged.Height - measured.Height).MultiplyAndRoundDown(0.5f, false);
			var measuredTextRect = new RectangleF(widthPadding, textYOffset, measured.Width, measured.Height);
			modelDrawer.DrawImplementationFirstFitting(g, measuredTextRect, overflowHandling, states);
		}
		protected override IEnumerable<IElement> DoGetDefaultChildren()
		{
			if (ToggleButton is var toggle && toggle != null)
			{
				// Returns a new list each time, holding either the toggle alone or nothing.
				return new List<IElement> { toggle };
			}
			else
			{
				return new List<IElement>();
			}
		}
		public override ICommonMenu GetLocalRightClickMenu()
		{
			return CalculatorMenus.UserEquation(this);
		}
		public override AccessibilityInfo GetAccessibilityInfo(bool tryHard = false)
		{
			// Uses the last expression state for accessibility. Last throws if the list is empty.
			return GetExpressionUIStates().Last().GetAccessibilityInfo(true);

		}
		public override string CopyText()
		{
			return Expression.CopyText();
		}
	}
}
