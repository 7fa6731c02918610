using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Internet;

namespace Zenmerio.Common
{
	/// <summary>
	/// The platform layer: each platform derives from this class (AndroidOperatingSystem on Android).
	/// Members only a platform can answer are virtual with a plain default; the shared logic lives
	/// here. Current is set once at startup (AppEnvironment.PreStartup).
	/// </summary>
	public abstract partial class WJOperatingSystem
	{
		protected WJOperatingSystem()
		{
		}

		public static WJOperatingSystem Current { get; set; }

		#region Platform identity

		public virtual OperatingSystemType OperatingSystemType
		{
			get
			{
				return OperatingSystemType.Unknown;
			}
		}

		public virtual bool IsDroid()
		{
			return OperatingSystemType == OperatingSystemType.Droid;
		}

		public virtual bool IsIOS()
		{
			return OperatingSystemType == OperatingSystemType.IOS;
		}

		public virtual bool IsMac()
		{
			return OperatingSystemType == OperatingSystemType.Mac;
		}

		public virtual bool IsMSWindows()
		{
			return OperatingSystemType == OperatingSystemType.Windows;
		}

		public bool IsApple()
		{
			return IsIOS() || IsMac();
		}

		public virtual bool IsTest()
		{
			return OperatingSystemType == OperatingSystemType.Test;
		}

		/// <summary>
		/// Picks the value given for this platform; Unknown gets the test value.
		/// </summary>
		public virtual T IOSMacDroidWindowsTest<T>(T iosValue, T macValue, T droidValue, T windowsValue, T testValue)
		{
			if (IsIOS())
			{
				return iosValue;
			}
			if (IsMac())
			{
				return macValue;
			}
			if (IsDroid())
			{
				return droidValue;
			}
			if (IsMSWindows())
			{
				return windowsValue;
			}
			return testValue;
		}

		public virtual FuzzyBool IsMobileFuzzy()
		{
			return IOSMacDroidWindowsTest(FuzzyBool.True, FuzzyBool.False, FuzzyBool.True, FuzzyBool.False, FuzzyBool.Maybe);
		}

		public virtual FuzzyBool ExternalKeyboardIsAttached()
		{
			return FuzzyBool.Maybe;
		}

		/// <summary>
		/// Desktops are driven by a mouse; touch devices and unknown platforms are not.
		/// </summary>
		public virtual bool GenerallyUsesMouse()
		{
			return IsMac() || IsMSWindows();
		}

		public virtual string OSName()
		{
			return OperatingSystemType.ToString();
		}

		public virtual string OSVersion()
		{
			return "";
		}

		public virtual string DeviceBrand()
		{
			return "";
		}

		public virtual string DeviceVersion()
		{
			return "";
		}

		/// <summary>
		/// The platform and device, one item a line (for support e-mails and the about screen).
		/// </summary>
		public string InfoStringWithNewlines()
		{
			return "OS: " + OSName() + " " + OSVersion() + "\nDevice: " + DeviceBrand() + " " + DeviceVersion();
		}

		/// <summary>
		/// The word for touching the screen: "Tap" on touch screens, "Click" where a mouse is used.
		/// </summary>
		public string TapVerb(bool capitalized = true)
		{
			string verb = GenerallyUsesMouse() ? "click" : "tap";
			return capitalized ? char.ToUpperInvariant(verb[0]) + verb.Substring(1) : verb;
		}

		public virtual object ToDebugFriendlyObject(object debugMe, bool longForm)
		{
			return debugMe;
		}

		#endregion

		#region Behaviour switches

		public virtual BackButtonType GetBackButtonType()
		{
			return BackButtonType.OnScreen;
		}

		public bool NeedsOnScreenBackButton()
		{
			return GetBackButtonType() == BackButtonType.OnScreen;
		}

		public virtual bool CanContextSwitchDuringDraw()
		{
			return true;
		}

		public virtual bool IsUnhappyDrawingBlackAndWhiteTextAfterGraphics()
		{
			return false;
		}

		public virtual bool NeedsListViewItemHeightsBeforeRowCreation()
		{
			return false;
		}

		public virtual bool CanGetHeightOfNativelySizedElementWithoutNativeElement()
		{
			return true;
		}

		public virtual bool IsSmartAboutScrollTouches()
		{
			return false;
		}

		/// <summary>
		/// Positive fudge factors move the cursor down.
		/// </summary>
		public virtual float CursorPositioningFudgeFactor(float fontSize)
		{
			return 0f;
		}

		public virtual float ButtonTextYFudgeFactor()
		{
			return 0f;
		}

		/// <summary>
		/// The base size of interface text in points, when the settings give none.
		/// </summary>
		public virtual float BaseFontSize()
		{
			return 17f;
		}

		public virtual bool ShouldAdjustFontsForScreenSize()
		{
			return false;
		}

		public virtual bool ShouldDealWithAccessibility()
		{
			return false;
		}

		public virtual void MakeAccessibilityAnnouncement(string announcement)
		{
			CommonDebug.RecordOperation("Accessibility announcement", announcement);
		}

		public virtual bool CanDisplayMenuTooltips()
		{
			return GenerallyUsesMouse();
		}

		/// <summary>
		/// Plays the key click; answers whether the platform has a click sound at all.
		/// </summary>
		public virtual bool PlayClickSound(IGetNativeObject helper)
		{
			return false;
		}

		public virtual bool SuggestGC()
		{
			return false;
		}

		public virtual IdleTimerState DefaultIdleTimerState()
		{
			return IdleTimerState.Enabled;
		}

		public virtual void UpdateIdleTimer(IdleTimerState state)
		{
		}

		#endregion

		#region Threads

		public virtual bool IsMainThread()
		{
			return true;
		}

		public virtual bool CanSwitchToMainThread(IGetNativeObject helper)
		{
			return IsMainThread();
		}

		/// <summary>
		/// The base runs the action at once when on the main thread and otherwise fails.
		/// </summary>
		public virtual bool PerformOnMainThreadImplementation(Action action, object helper, bool complainOnFailure)
		{
			if (IsMainThread())
			{
				action();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs the action on the main thread; a failure is recorded and, if asked, stops at a
		/// breakpoint.
		/// </summary>
		public bool PerformOnMainThread(Action action, object helper = null, bool complainOnFailure = true)
		{
			bool result = PerformOnMainThreadImplementation(action, helper, complainOnFailure);
			if (!result)
			{
				CommonDebug.RecordOperation("Could not perform on main thread", helper);
				if (complainOnFailure)
				{
					CommonDebug.BreakPoint("Could not perform on main thread");
				}
			}
			return result;
		}

		/// <summary>
		/// Runs the action a moment later, after the current event.
		/// </summary>
		public virtual void SlightDelay(Action action, IGetNativeObject helper)
		{
			Task.Delay(1).ContinueWith(_ => PerformOnMainThread(action, helper, false));
		}

		#endregion

		#region Startup

		/// <summary>
		/// The platform's main-thread startup. The base makes the main screen (platforms measure
		/// the screen before they call it).
		/// </summary>
		public virtual void MainThreadStartup(IWindowContext mc, object platformContext)
		{
			CommonDebug.LogTagged(DebugTags.Startup, "OS main thread startup", OSName());
			MainScreenStartup(platformContext);
		}

		partial void MainScreenStartup(object platformContext);

		/// <summary>
		/// The platform's startup work that may run on any thread.
		/// </summary>
		protected internal virtual void AnyThreadAppStartup(IWindowContext mc, object platformContext = null)
		{
			CommonDebug.LogTagged(DebugTags.Startup, "OS any thread startup", OSName());
		}

		#endregion


		#region Purchases

		/// <summary>
		/// Stores that an upgrade was bought; answers whether it was stored. The base stores
		/// nothing.
		/// </summary>
		protected internal virtual bool DoPersistUpgradeState(string upgradeName, bool value)
		{
			return false;
		}

		/// <summary>
		/// What the platform has stored about an upgrade: Maybe when it knows nothing, which leaves
		/// the product unpaid.
		/// </summary>
		public virtual FuzzyBool GetUpgradeState(string upgradeName)
		{
			return FuzzyBool.Maybe;
		}

		#endregion

		#region Copy and paste, e-mail

		public virtual Task<string> GetCopyPasteBufferContents(IGetNativeObject helper)
		{
			return Task.FromResult<string>(null);
		}

		public virtual bool SetCopyPasteBufferContents(string text, IGetNativeObject helper)
		{
			return false;
		}

		public virtual bool CanSendEmail()
		{
			return false;
		}

		public virtual void ComposeEmail(object helper, string subject, string body, IEmailAttachment[] attachments)
		{
			CommonDebug.RecordOperation("No e-mail on this platform", subject);
		}

		#endregion

		#region Errors and networking

		/// <summary>
		/// A caught exception the platform should know about; the base logs it.
		/// </summary>
		public virtual void HandleException(Exception e)
		{
			e.LogAndBreak();
		}

		IURLConnectionFactory _URLConnectionFactory;

		/// <summary>
		/// By default a factory whose connections do nothing.
		/// </summary>
		protected virtual IURLConnectionFactory CreateURLConnectionFactory()
		{
			return new ConstantURLConnectionFactory(() => new UnimplementedURLConnection());
		}

		/// <summary>
		/// Built once per operating system and then reused.
		/// </summary>
		public IURLConnectionFactory GetURLConnectionFactory()
		{
			if (_URLConnectionFactory == null)
			{
				_URLConnectionFactory = CreateURLConnectionFactory();
			}
			return _URLConnectionFactory;
		}

		#endregion
	}
}
