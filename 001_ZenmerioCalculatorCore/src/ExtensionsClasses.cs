/*
 * Provides a display-string lookup that uses the window model when the source supports one, and a
 * cache for the height of one input/output history row. The cache measures a throwaway row built
 * from the constant 0 with a 10000 by 10000 layout. It keeps that height until the screen size
 * changes and falls back to 0.8 cm when it cannot measure.
 */
using System;
using Zenmerio.Calculator.Core.Contexts.Calculator;
using Zenmerio.Calculator.Core.Display;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.ListView;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core
{
	public static class IWindowModelDisplayStringAdditions
	{
		/// <summary>
		/// Uses the window-model overload when the source has one; other sources ignore window.
		/// </summary>
		public static string GetDisplayStringWithOptionalWM(this IDisplayString getDisplay, IGetWindowModel window)
		{
			if (getDisplay is IWindowModelDisplayString windowModel)
			{
				return windowModel.GetDisplayString(window);
			}
			else
			{
				return getDisplay.GetDisplayString();
			}
		}
	}

	public class DummyInputOutputPairHeightCache
	{
		/// <summary>
		/// NaN means no height has been measured yet, and a screen-size change sets it back to NaN.
		/// </summary>
		private float ___DummyInputOutputPairHeight { get; set; } = float.NaN;

		/// <summary>
		/// Passed as the observer owner when the cache registers for screen-size changes.
		/// </summary>
		private object _DummyHeightLock = new object();

		private float _DummyInputOutputPairHeight
		{
			get => ___DummyInputOutputPairHeight;
			set
			{
				if (value != ___DummyInputOutputPairHeight)
				{
					___DummyInputOutputPairHeight = value;
				}
			}
		}

		/// <summary>
		/// Measures only when no height is cached. The pair element is built with a null parent,
		/// and its height after layout becomes the cached value.
		/// </summary>
		public void MainThreadComputeDummyInputOutputPairHeight(CalculatorWindowModel window)
		{
			if (float.IsNaN(_DummyInputOutputPairHeight))
			{
				bool win = WJOperatingSystem.Current.IsMSWindows();

				var source = TokenExpressions.Constant(0.0);
				IWrapper tokenContent = Wrappers.Zero;

				var x = new CalculatorHistoryEntry(source, tokenContent);
				var sourceState = ExpressionUIStateOptionFactories.Text.FromToken(source, null);
				InputOutputPairListItem item = new InputOutputPairListItem(x, sourceState);
				item.SetOutput(sourceState);
				item.ApplyWindowModel(window);
				InputOutputPairElement pair = new InputOutputPairElement(null, item);
				// A very large available size, so the space offered does not cap the measured
				// height.
				float cm = 10000;
				pair.Layout(cm, cm);
				float height = pair.Arranged.Height;
				_DummyInputOutputPairHeight = height;

				// After each measurement, a screen-size change clears the cache so that the next
				// read measures again.
				WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(_DummyHeightLock,
					NotificationKey.ScreenSizeChanged,
					n => _DummyInputOutputPairHeight = float.NaN);
			}
		}

		/// <summary>
		/// Measures on the spot only on Windows or on the main thread. Anywhere else an uncached
		/// read returns 0.8 cm without storing it, so a later call can still measure.
		/// </summary>
		public float GetInputOutputPairHeight(CalculatorWindowModel window)
		{
			if (float.IsNaN(_DummyInputOutputPairHeight))
			{
				if (WJOperatingSystem.Current.IsMSWindows() ||
					CalculatorThreadInfo.IsMainThread())
				{
					MainThreadComputeDummyInputOutputPairHeight(window);
				}
			}
			if (float.IsNaN(_DummyInputOutputPairHeight))
			{
				CommonDebug.LogTagged("Startup", "No height; using default value");
				return Screen.MainScreen.ScreenCM(0.8f);
			}
			else
			{
				return _DummyInputOutputPairHeight;
			}
		}
	}

	internal class TheAuthorOfThisMethodScrewedUpException : Exception
	{
		public TheAuthorOfThisMethodScrewedUpException()
		{
		}
	}



}
