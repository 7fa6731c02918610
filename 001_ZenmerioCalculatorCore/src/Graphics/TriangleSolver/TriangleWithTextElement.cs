/*
 * Draws a triangle element with a main text line and a smaller hint line beneath it, both in
 * cornflower blue. The constructor copies only the vertex values of the given triangle, so later
 * changes to that triangle don't reach this one. Draw paints the base triangle, then places the
 * hint below the text by the text font's descent plus the hint font's ascent.
 */
using System;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts.ContextInterfaces;
using Zenmerio.Calculator.Core.Gestures;
using System.Linq;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Common;
using Zenmerio.Common.SystemKeyboard;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.TriangleSolver
{
	public class TriangleWithTextElement
	: TriangleElement,
    ITextWithHintElement, IGetNativeScrollOffset, IHideSystemKeyboard
	{
		public TriangleWithTextElement(string text, string hint, TriangleElement triangle)
		: base(triangle.A, triangle.B, triangle.C)
		{
			this.Text = text;
			Hint = hint;
        }

        public string Text
        {
            get;
            set;
        }

        public string Hint
        {
            get;
            set;
        }

        /// <summary>
        /// Builds a new 16-point font on each read; Draw measures with it so that its offsets match
        /// the font that AttributedText uses.
        /// </summary>
        PCLFont attributedTextFont
        {
            get
            {
                var rtn = new PCLFont(16f);
                return rtn;
            }
        }

        PCLFont attributedHintFont
        {
            get
            {
                var rtn = new PCLFont(12f);
                return rtn;
            }
        }

		public AttributedString AttributedText
		{
			get
			{
				var text = this.Text;
				var font = attributedTextFont;
				var color = Color.CornflowerBlue;
                var rtn = new AttributedString(text, font, color);
				return rtn;
			}
		}

        public AttributedString AttributedHint
        {
            get
            {
                var text = Hint;
                var font = attributedHintFont;
                var color = Color.CornflowerBlue;
                var rtn = new AttributedString(text, font, color);
                return rtn;
            }
        }

        protected float textHeight
        {
            get
            {
                var rtn = 40f;
                return rtn;
            }
        }

		/// <summary>
		/// Height is the larger of the fixed 40 text height and the measured height, so a measured
		/// 30 gives 40 while a measured 55 stays 55; the width is kept as measured.
		/// </summary>
		public SizeF Size()
		{
			var baseBounds = Measured;
			var th = textHeight;
			var height = Math.Max(th, baseBounds.Height);
			var rtn = new SizeF(baseBounds.Width, height);
			return rtn;
		}

		public override void Draw(GraphicsContext g)
		{
            var aText = AttributedText;
            var aHint = AttributedHint;
			base.Draw(g);

			base.Draw(g);
			// The gap is rounded up to a whole unit, so a descent of 3.2 and an ascent of 9.5 sum
			// to 12.7 and become 13, putting the hint at y 28 against the text at 15.
			var descentBase = TextSizingAdditions.Descent(WJOperatingSystem.TS, attributedTextFont);
			var ascentHint = TextSizingAdditions.Ascent(WJOperatingSystem.TS, attributedHintFont);
			var ascentSum = descentBase + ascentHint;
			var ascentSumHigh = (float)Math.Ceiling(ascentSum);
			g.DrawTextImplementation(aText, 20, 15, null);
			g.DrawTextImplementation(aHint, 20, 15 + ascentSumHigh, null);
		}

		public static TriangleWithTextElement FooElement()
		{
			var triangle = new TriangleElement(100,10, 130, 10, 130, 30);
			var rtn = new TriangleWithTextElement("foo", "bar", triangle);
			return rtn;
		}

		public static TriangleWithTextElement CatElement()
		{
			var triangle = new TriangleElement(100,10, 200, 10, 200, 100);
			var rtn = new TriangleWithTextElement("meow", "kitty", triangle);
			return rtn;
		}
    }
}
