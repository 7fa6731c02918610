/*
 * Keeps a given math point visible after a same-scale adjustment: it applies BothY first, then
 * moves the view just enough to bring the point inside a margin of one tenth of the smaller view
 * span.
 */
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Debugging;
using System;

namespace Zenmerio.Calculator.Core.ScaleAdjustment
{
	internal class KeepPointOnScreen : ScaleAdjustmentMode
	{
        public double MathX { get; set; }
        public double MathY { get; set; }
        
        public KeepPointOnScreen(double mathX, double mathY)
		{
			MathX = mathX;
			MathY = mathY;
		}

		public override void AdjustForSameScale(GraphInfo info)
		{
			ScaleAdjustmentModes.BothY.AdjustForSameScale(info);

			var width = info.XMax - info.XMin;
			var height = info.YMax - info.YMin;
			
			
			var margin = Math.Min(width, height)*0.1;
			
			var leftBound = info.XMin + margin;
			var rightBound = info.XMax - margin;
			var lowerBound = info.YMin + margin;
			var upperBound = info.YMax - margin;

			// The shift is negative when the point lies left of the margin, positive past the
			// right one and zero inside. With x from 0 to 10 and y from 0 to 5 the margin is 0.5,
			// so MathX 12 gives 12 - 9.5 = 2.5.
			var xShift = MathX - leftBound;
			if(xShift > 0)
			{
				xShift = MathX - rightBound;
				if(xShift < 0)
				{
					xShift = 0;
				}
			}
			var yShift = MathY - lowerBound;
			if(yShift > 0)
			{
				yShift = MathY - upperBound;
				if(yShift < 0)
				{
					yShift = 0;
				}
			}
			info.TranslateMath(xShift, yShift);
		}    
		
		public override string Serialize()
		{
			throw new BreakingException();
		}

		public override bool SameScaleXAndY()
		{
			return true;
		}

		public override string WillAdjustText()
		{
			return "";
		}
	}
}
