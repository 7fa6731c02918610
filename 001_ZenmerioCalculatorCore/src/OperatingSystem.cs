using Zenmerio.Common;
using Zenmerio.Common.Internet;
using System;

namespace Zenmerio.Calculator.Core
{
	/**
	 * Platform-specific stuff
	 */
	public class OperatingSystem
	{
		#region Subclass customizations (immediately)
		/**
		 * True is the desired default implementation -> most apps/tabs don't have/want this bug
		 * This is the case for iPhone 5, for example.  
		 */
		protected virtual bool CanContextSwitchDuringDrawImplementation()
		{
			return true;
		}
		
		/// <summary>
		/// Each static switch forwards to the instance in CalculatorEnvironment.OperatingSystem, so
		/// a platform changes behaviour by overriding the protected Implementation method.
		/// </summary>
		public static bool CanContextSwitchDuringDraw
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.CanContextSwitchDuringDrawImplementation();
			}
		}

		/**
		 * True is the desired default implementation -> most apps/tabs don't have/want this bug
		 * This is the case for iPhone 5, for example.  
		 */
		protected virtual bool HasTwoWayScrollViewsImplementation()
		{
			return true;
		}
		
		/**
		 * Android has bugs involving two-way scrolling.  This method is a workaround.
		 */
		public static bool HasTwoWayScrollViews ()
		{
			var os = CalculatorEnvironment.OperatingSystem;
			return os.HasTwoWayScrollViewsImplementation();
		}

		/**
		 * Positive fudge factors are downward movements
		 */
		protected virtual float CursorPositioningFudgeFactorImplementation(float fontSize)
		{
			// The default of 0 leaves the cursor where layout puts it; fontSize is passed so a
			// platform can scale its correction with text size.
			return 0f;
		}
		
		public static float CursorPositioningFudgeFactor(float fontSize)
		{
			var os = CalculatorEnvironment.OperatingSystem;
			return os.CursorPositioningFudgeFactorImplementation(fontSize);
		}

		protected virtual bool NeedsListViewItemHeightsBeforeItemCreationImplementation()
		{
			// Platforms that override this to true need row heights known before list items are
			// created.
			return false;
		}

		public static bool NeedsListViewItemHeightsBeforeItemCreation
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.NeedsListViewItemHeightsBeforeItemCreationImplementation();
			}
		}


		/**
		 * If the OS provides some icons which should always appear on list rows, return true.
		 * In this way, those icons will be left-aligned.
		 */
		protected virtual bool WantsCustomIconsOnListViewRowsImplementation()
		{
			return false;
		}

		/**
		 * If the OS provides some icons which should always appear on list rows, return true.
		 * In this way, those icons will be left-aligned.
		 */
		public static bool WantsCustomIconsOnListViewRows
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.WantsCustomIconsOnListViewRowsImplementation();
			}
		}

		/**
		 * If the ScrollView on iOS has graphics, it will draw black and white text after the graphics.
		 * This is a signal to the framework to work around that bug.
		 */
		protected virtual bool IsUnhappyDrawingBlackAndWhiteTextAfterGraphicsImplementation()
		{
			return false;
		}

		/**
		 * If the ScrollView on iOS has graphics, it will draw black and white text after the graphics.
		 * This is a signal to the framework to work around that bug.
		 */
		public static bool IsUnhappyDrawingBlackAndWhiteTextAfterGraphics
		{
			get
			{
				return CalculatorEnvironment.OperatingSystem.IsUnhappyDrawingBlackAndWhiteTextAfterGraphicsImplementation();
			}
		}

		protected virtual bool CanDrawBitmapsImplementation()
		{
			return true;
		}

		public static bool CanDrawBitmaps
		{
			get
			{
				return CalculatorEnvironment.OperatingSystem.CanDrawBitmapsImplementation();
			}
		}

		protected virtual ScreenElementMetadata DefaultScreenElementMetadataImplementation()
		{
			// Platforms get a title bar and no bottom bar unless they override this.
			return new ScreenElementMetadata(Zenmerio.Common.Graphics.Bars.BarModelFactories.Title);
		}

		public static ScreenElementMetadata DefaultScreenElementMetadata
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.DefaultScreenElementMetadataImplementation();
			}
		}

		/**
		 * Show the list item which directs users to the Settings menu?
		 */
		protected virtual bool WantsTabBarSettingsListItemImplementation()
		{
			return false;
		}

		/**
		 * Show the list item which directs users to the Settings menu?
		 */
		public static bool WantsTabBarSettingsListItem
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.WantsTabBarSettingsListItemImplementation();
			}
		}
		#endregion

		#region Convenience methods
		/**
		 * Positive fudge factors are downward movements
		 */
		public static float CursorPositioningFudgeFactor(PCLFont font)
		{
			var os = CalculatorEnvironment.OperatingSystem;
			// The font goes through SafeWithCheck before PointSize is read; only the size reaches
			// the hook, so this gives the same result as the float overload.
			var safeFont = font.SafeWithCheck ();
			var fontSize = safeFont.PointSize;
			return os.CursorPositioningFudgeFactorImplementation(fontSize);
		}
		#endregion

		#region Operating System features
		protected virtual bool CanSaveToDiskImplementation()
		{
			// Defaults to true; a platform overrides it to keep items off disk.
			return true;
		}

		/**
		 * Use this to allow/disallow saving items to disk based on a feature of what's being saved.
		 * E.g. if it's too big, save to local memory instead.
		 * 
		 * E.g. iOS Calculator was crashing in iRate download, saving large icon cache (>8megabytes).
		 * It could download the icon, even, save to memory, use the icon in the download listing, but healthily fail in writing the research
		 * memory record to disk.
		 */
		public static bool CanSaveToDisk
		{
			get
			{
				var os = CalculatorEnvironment.OperatingSystem;
				return os.CanSaveToDiskImplementation();
			}
		}
		#endregion
		#region Other features
		public virtual string GetCalculatorAdText()
		{
			// Unlike the switches above, this is a public virtual with no static wrapper; it is
			// empty unless a platform overrides it.
			return string.Empty;
		}
		#endregion
		#region Test support
		protected virtual bool IsTestImplementation()
		{
			// Defaults to false; a test platform subclass overrides it to return true.
			return false;
		}

		/**
		 * Test-time identification
		 */
		public static bool IsTest ()
		{
			var os = CalculatorEnvironment.OperatingSystem;
			return os.IsTestImplementation();
		}
		#endregion
		#region Networking support
		/// <summary>
		/// Per-instance cache for GetURLConnectionFactory; it stays null until the first request.
		/// </summary>
		IURLConnectionFactory _URLConnectionFactory{ get; set; }

		/**
		 * Implement for your platform.
		 * By default, returns factory which returns unimplemented connections which do nothing.
		 */
		protected virtual IURLConnectionFactory CreateURLConnectionFactory()
		{
			// Every connection from the default factory is a new UnimplementedURLConnection.
			return new ConstantURLConnectionFactory(() => 
			{
				return new UnimplementedURLConnection();
			});
		}

		/**
		 * Implement for your platform.
		 * By default, returns factory which returns unimplemented connections which do nothing.
		 */
		public static IURLConnectionFactory GetURLConnectionFactory()
		{
			var os = CalculatorEnvironment.OperatingSystem;
			var cached = os._URLConnectionFactory;
			// The factory is built once per OperatingSystem instance and then reused; a replaced
			// OperatingSystem builds its own, and a null result is re-created on the next call.
			if (cached == null)
			{
				cached = os.CreateURLConnectionFactory();
				os._URLConnectionFactory = cached;
			}
			return cached;
		}
		#endregion
	}
}
