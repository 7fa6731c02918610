/*
 * Shows debug lines in a vertically scrolling element, keeping only lines whose tag is in the
 * shared CommonDebug tag set. Measuring and drawing share one routine, so the measured height and
 * the drawn layout use the same line spacing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common.GenericProperties;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Common.Graphics
{
	public static class DebugConsoleElements
	{
		public static ScrollElement<DebugConsoleContentElement> ConsoleContainer(IElement parent, DebugConsoleModel model)
		{
			// Builds a new content element on each call, and all of them share the given model.
			Func<IElement, DebugConsoleContentElement> recycleIfPossible = (innerParent) =>
				 new DebugConsoleContentElement(innerParent, model);

			return new ScrollElement<DebugConsoleContentElement>(parent, ScrollDirection.Vertical, recycleIfPossible);
		}
	}

	public class DebugConsoleContentElement : ScrollContentElement
	{
		public DebugConsoleModel Model { get; set; }

        public HashSet<String> ShowingTags => CommonDebug.ShowingTags;

		/// <summary>
		/// Keeps the model's order and skips any line whose tag is not in the set.
		/// </summary>
		public List<AttributedString> DrawableLines()
		{
			var showingTags = this.ShowingTags;
			var allLines = Model.DebugLines;
			var result = new List<AttributedString>();

			foreach (var line in allLines)
			{
				if (showingTags.Contains(line.Tag))
				{
					result.Add(line);
				}
			}
			return result;
		}

		public float LineDelta
		{
			get
			{
				return Model.LineDelta;
			}
		}

		public DebugConsoleContentElement(IElement parent, DebugConsoleModel model) : base(parent)
		{
			Model = model;
			SetPadding(ThicknessF.ProportionalThicknessCM(0.2f));
		}


		/// <summary>
		/// With really false nothing is drawn and g may be null. Each line's top is rounded up:
		/// heights of 13.2 with a delta of 2 put the next line at 16. The returned height includes
		/// the delta after the last line.
		/// </summary>
		RectangleF DoLocalDraw(GraphicsContext g, float width, bool really)
		{
			var currentY = 0f;
			foreach (var line in DrawableLines())
			{
				var height = WJOperatingSystem.TS.BoundingHeight(line, false, width);
				if (really)
				{
                    var rect = new RectangleF(0, currentY, width, height);
					g.DrawTextFoo(line, rect);
				}
				currentY = (float)(Math.Ceiling(currentY + height + LineDelta));
			}
			return new RectangleF(0f, 0f, width, currentY);
		}

		public override SizeF DoUnadjustedMeasure(SizeF internalAvailable)
		{
			return DoLocalDraw(null, internalAvailable.Width, false).Size;
		}

		public override void LocalDraw(GraphicsContext g)
		{
			var width = this.InternalArrangedWidth();
			DoLocalDraw(g, (float)width, true);
		}
	}


}
