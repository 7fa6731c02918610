using System;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// This class is designed with the following characteristics:
	/// 
	/// first, it is generic and dumb - it does not do any graph plotting, deliberately not referring to
	/// any CalculatorCore classes.
	/// 
	/// second, it does less than it appears to, deliberately. This is strictly a class that theoretically
	/// predicts how long the function-plotting will take, and then uses that information to increase or
	/// decrease the density of the next plot, thereby keeping the user experience of the graph drawing
	/// roughly constant.
	/// 
	/// </summary>
	public class FunctionPlotterSpeedTradeoff
	{
		/// <summary>
		/// Step between plotted samples; a larger value means a sparser plot.
		/// </summary>
		public float PrevDX { get; set; }
		public double mostRecentFullPlotDT { get; set; }
		TimeSpan plotDT { get; set; }
		bool firstPlot { get; set; }
		/// <summary>
		/// True once the next step is coarser than one.
		/// </summary>
		public bool ForceFarGridlines {
			get {
				return NextDX > 1;
			}
		}

		public TimeSpan fastTimeSpan
		{
			get;
			set;
		}

		public TimeSpan slowTimeSpan
		{
			get;
			set;
		}


		public void StorePlotResult(float dx, TimeSpan dt)
		{
			if (firstPlot)
			{
				PrevDX = dx;
				plotDT = dt;
				firstPlot = false;
				return;
			}

			// A result is kept only if it used the step last suggested, so timings from other
			// densities are ignored.
			if (dx == NextDX)
			{
				PrevDX = dx;
				plotDT = dt;
			}
		}

		public void StoreFullPlotResult(TimeSpan dt)
		{
			var ms = dt.TotalMilliseconds;
			mostRecentFullPlotDT = ms;
		}

		/// <summary>
		/// A plot faster than this makes the next one denser.
		/// </summary>
		public int FastMS
		{
			get
			{
				return 10;
			}
		}

		/// <summary>
		/// A plot slower than this makes the next one sparser.
		/// </summary>
		public int SlowMS
		{
			get
			{
				return 20;
			}
		}

		public FunctionPlotterSpeedTradeoff()
		{
			PrevDX = 1;
			plotDT = TimeSpan.Zero;
			firstPlot = true;
			var fastMS = FastMS;
			var slowMS = SlowMS;
			fastTimeSpan = new TimeSpan(0, 0, 0, 0, fastMS);
			slowTimeSpan = new TimeSpan(0, 0, 0, 0, slowMS);
		}
		public float NextDX
		{
			get
			{
				float result;
				if (firstPlot)
				{
					// Before the first plot, the step grows by one per 20 ms of the last full
					// plot: 45 ms gives 1 + 2 = 3.
					var dtInt = (int)mostRecentFullPlotDT;
					var slow = SlowMS;
					result = 1 + (dtInt / slow);
				}
				else
				{
					TimeSpan lastPlotTime = plotDT;
					float lastDensityLength = PrevDX;
					TimeSpan slowTimeSpan = this.slowTimeSpan;
					TimeSpan fastTimeSpan = this.fastTimeSpan;
					var slowCompareResult = lastPlotTime.CompareTo(slowTimeSpan);
					var fastCompareResult = lastPlotTime.CompareTo(fastTimeSpan);
					result = lastDensityLength;
					if (slowCompareResult > 0)
					{
						result++;
					}
					if (fastCompareResult < 0)
					{
						// The step never drops below 1.
						if (result >= 2)
						{
							result--;
						}
					}
				}
				// The step is capped at 10 whichever branch ran.
				if (result > 10)
				{
					result = 10;
				}
				return result;
			}
		}
	}
}
