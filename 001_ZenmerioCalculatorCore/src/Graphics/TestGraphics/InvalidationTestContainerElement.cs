/*
 * Builds a test panel whose explanation text sits above an active child that wraps an inner text
 * element. Toggle flips a yellow/blue state, and UpdateUI restyles both the wrapper and the inner
 * text but invalidates only the inner one, so any repaint of the outer wrapper depends on the
 * framework. Measuring gives the explanation its natural height and stretches the active child
 * over the rest. Arranging then places the explanation first and the child in the strip below. The
 * constructor must create Explanation and ActiveChild before calling UpdateUI, because UpdateUI
 * dereferences ActiveChild.Child.
 */
using System.Collections.Generic;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;
using System.Drawing;

using static Zenmerio.Common.Graphics.GraphicsContextAdditions;

namespace Zenmerio.Calculator.Core.Graphics.TestGraphics
{
	partial class InvalidationTestContainerElement : BorderedElement
	{
		public string Text(bool yellow)
		{
			return yellow ? "yellow" : "blue";
		}

		public Color MyColor(bool yellow)
		{
			return yellow ? Color.Yellow : Color.Blue;
		}
		public void UpdateUI()
		{
			var state = YellowState;
			var text = Text(state);
			var color = MyColor(state);

			var lightMaxBy = 5;
			// Integer division gives 255 / 5 = 51, so the offset is 204 and each channel becomes
			// 204 plus a fifth of the base value. Yellow (255,255,0) gives (255,255,204) and blue
			// (0,0,255) gives (204,204,255), a pale tint of the state colour.
			var offset = 255 - (255 / lightMaxBy);
			var backColor = Color.FromArgb(color.A, offset + color.R / lightMaxBy, offset + color.G / lightMaxBy,
				offset + color.B / lightMaxBy);
			ActiveChild.SetBackgroundColor(backColor);
			var aText = new AttributedString(text, ()=>CommonFonts.ProportionalFont(1.2f, float.NaN, true, false, false), Color.Black,
										HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Center);
			// The lambda captures this call's aText, so the wrapper keeps drawing the latest label
			// at its own origin until the next UpdateUI.
			ActiveChild.DrawAction = g => g.DrawTextFromPoint(aText, 0, 0);

			var ourObservedChild = ActiveChild.Child;
			ourObservedChild.Text = text;
			// Black text goes on the yellow background and white text on the blue one.
			ourObservedChild.TextColor = state ? Color.Black : Color.White;
			ourObservedChild.SetBackgroundColor(color);
			// Only the inner element is invalidated; the wrapper's new background and DrawAction
			// are not explicitly invalidated here.
			ourObservedChild.Invalidate();
		}

		public void Toggle()
		{
			YellowState = !YellowState;
			UpdateUI();
		}

        public override void MeasureChildren(SizeF internalAvailable)
        {
			Explanation.Measure(internalAvailable);
			var explanationHeight = Explanation.Measured.Height;
			// If the explanation is as tall as the available space or taller, this becomes zero or
			// negative and is still used as the child's minimum height.
			var remainingHeight = internalAvailable.Height - explanationHeight;
			ActiveChild.MinHeight = remainingHeight;
			ActiveChild.MinWidth = internalAvailable.Width;
			ActiveChild.Measure(internalAvailable);
		}

		public InvalidationTestContainerElement(IElement parent) : base(parent)
		{
			var explainerText = "When you toggle, this test sets the text and color of the inner and outer elements. " +
				"It then invalidates the inner element only. " +
				"The outer element may or may not be updated; we make no promises.";
			Explanation = new TextElement(this, explainerText, CommonFonts.TextScreenFont(float.NaN));
			// Created without a parent and handed straight to the ChildedElement wrapper, which
			// exposes it as ActiveChild.Child.
			var activeText = new TextElement(null, "yellow");
			activeText.SetPadding(ThicknessF.ProportionalThicknessCM(0.1f));
			ActiveChild = new ChildedElement<TextElement>(this, activeText);
			// Setting the state before UpdateUI makes the first render yellow, which matches the
			// initial "yellow" label.
			YellowState = true;
			this.SetPadding(ThicknessF.ProportionalThicknessCM(0.15f));
			this.SetBackgroundColor(Color.LightGreen);
			UpdateUI();
		}

        public override void UnadjustedArrangeChildren(SizeF internalSize)
        {
			// This reuses the size stored by MeasureChildren, so measuring must happen before
			// arranging.
			var textHeight = Explanation.Measured;
			Explanation.Arrange(textHeight);
			var remainingHeight = internalSize.Height - textHeight.Height;
			// The child's rectangle starts at the explanation's bottom edge and spans the full
			// internal width.
			var oddRect = new RectangleF(0, textHeight.Height, internalSize.Width, remainingHeight);
			ActiveChild.Arrange(oddRect);
		}

        /// <summary>
        /// The explanation is yielded before the active child.
        /// </summary>
        protected override IEnumerable<IElement> DoGetDefaultChildren()
        {
			yield return Explanation;
			yield return ActiveChild;
		}
    }
}
