/*
 * Works on the 1-2-5 sequence: an integer index n maps to a coefficient of 1, 2 or 5 times 10 to
 * the power floor(n/3), so index -1 gives 0.5, 0 gives 1, 1 gives 2, 2 gives 5 and 3 gives 10. The
 * search helpers step the index to find the smallest or largest sequence value that meets a
 * condition. RoundTo125 uses them to snap a number to the nearest value in the sequence.
 */
using System;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using Zenmerio.Calculator.Core.Maths.GraphDrawing;

namespace Zenmerio.Calculator.Core
{
	static class GraphAndPlotStatics
	{
		public static double Coefficient125(int input, HashmarkType markType = HashmarkType.Default)
		{
			var mod3 = input.ModulusPositive(3);
			double result = 0;
			// With the Trig mark type, index -2 gives 2.5 instead of 2, so its value is 0.25
			// rather than 0.2.
			if (markType == HashmarkType.Trig && input == -2)
			{
				result = 2.5;
			}
			else if (mod3 == 0)
			{
				result = 1;
			}
			else if (mod3 == 1)
			{
				result = 2;
			}
			else
			{
				result = 5;
			}
			return result;
		}

		public static double FirstDigit125(int input, HashmarkType markType = HashmarkType.Default)
		{
			var powerOf10 = input.DivideRoundDown(3);
			return Coefficient125(input, markType) * Math.Pow(10, powerOf10);
		}

		public static int Min125InputSatisfying(Func<double, bool> conditionOn125Output)
		{
			// Starting at index 0, the first loop steps down while the condition holds and the
			// second steps up until it holds, each limited to 100 steps; for x >= 3, index 0
			// (value 1) fails, so the second loop tries 2, then 5, and returns index 2.
			var min = 0;
			var cutoff = 100;
			var current = FirstDigit125(min);
			while (conditionOn125Output(current) && min > -cutoff)
			{
				min--;
				current = FirstDigit125(min);
			}
			while (!conditionOn125Output(current) && min < cutoff)
			{
				min++;
				current = FirstDigit125(min);
			}
			return min;
		}

		public static double Min125OutputSatisfying(Func<double, bool> conditionOn125Output)
		{
			return FirstDigit125(Min125InputSatisfying(conditionOn125Output));
		}

		public static int Max125InputSatisfying(Func<double, bool> conditionOn125Output)
		{
			// For a condition that holds on small values, the largest index meeting it is one
			// below the first index where it fails.
			return Min125InputSatisfying(x => !conditionOn125Output(x)) - 1;
		}

		public static double Max125OutputSatisfying(Func<double, bool> conditionOn125Output)
		{
			return FirstDigit125(Max125InputSatisfying(conditionOn125Output));
		}

		public static double RoundTo125(double input)
		{
			if (input < 0) return -1 * RoundTo125(-1 * input);
			if (input > 0)
			{
				var below = Max125OutputSatisfying(x => x <= input);
				var above = Min125OutputSatisfying(x => x >= input);
				var belowDiff = input - below;
				var aboveDiff = above - input;
				// Ties go to the upper value; for 3.5, below is 2 and above is 5, both 1.5 away,
				// so 5 is returned.
				if (belowDiff < aboveDiff)
				{
					return below;
				}
				else
				{
					return above;
				}
			}
			// Zero is returned as is.
			return input;
		}
	}
}
