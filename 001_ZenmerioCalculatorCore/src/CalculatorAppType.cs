/*
 * Defines the free calculator's app type. Its pro status is a three-state FuzzyBool that starts at
 * Maybe and is resolved from the platform's stored upgrade state during MainThreadStartup. Setting
 * IsProVersion persists a changed value and posts an upgrade or revert notification. The pro
 * status then decides HasAds and which requirements are reported as met. AnyThreadStartup preloads
 * the startup images asynchronously before the base startup runs, and WindowContextIsLoaded starts
 * building the calculator before the base handler runs.
 */
using Zenmerio.Common.Contexts;
namespace Zenmerio.Calculator.Core
{
	using System.Collections.Generic;

	using Zenmerio.Calculator.Core;
	using Zenmerio.Calculator.Core.Contexts;
	using Zenmerio.Calculator.Core.Keyboard;
	using Zenmerio.Common;
	using Zenmerio.Common.Debugging;
	using Zenmerio.Common.Notifications;
	using Zenmerio.Common.Resources;
	using Zenmerio.Common.Tabs;
	using Zenmerio.Calculator.Core.Tabs;
	using System.Linq;

	public class CalculatorAppType : CalculatorFamilyAppType
	{
		public virtual FuzzyBool IsProVersionFuzzy
		{
			get { return _IsProVersion; }
			set { _IsProVersion = value; }
		}
		/// <summary>
		/// Maybe marks the pro status as unknown until startup combines it with the stored upgrade
		/// state.
		/// </summary>
		public CalculatorAppType() { _IsProVersion = FuzzyBool.Maybe; }

		/// <summary>
		/// Yields the two arrow image names first, then one name built by ButtonUtility for each
		/// entry of loadSuffixes, which gives seven paths in that order.
		/// </summary>
		static IEnumerable<string> GetStartupLoadPaths()
		{
			yield return @"KeyboardLayouts.ForegroundImages.numberKeyboardArrowLeft";
			yield return @"KeyboardLayouts.ForegroundImages.numberKeyboardArrowRight";
			foreach (var suffix in loadSuffixes)
			{
				var path = ButtonUtility.GetImageName(suffix);
				yield return path;
			}
		}
		public static void LoadStartupImages(BitmapLoadStyle[] styles)
		{
			var paths = GetStartupLoadPaths();
			var rp = AppType.Current.GetCalculatorResourceProvider();
			foreach (var path in paths)
			{
				// Every version of each bitmap is loaded for each requested style through the
				// calculator resource provider.
				Bitmap.LoadAllBitmapVersions(rp, path, styles);
			}
		}

		public static bool DummyBool() { return true; }

		public override void WindowContextIsLoaded(IWindowContext window)
		{
			CreateCalculatorInLoadedWindowContext(window);
			base.WindowContextIsLoaded(window);
		}

		public override CalculatorFamilyAppEnum GetWhichCalculatorFamilyApp()
		{
			return CalculatorFamilyAppEnum.FreeCalculator;
		}

		public override TitleBarInfo GetTriangleSolverTitleBarInfo()
		{
			TitleBarInfo result = null;
			// On Android no triangle solver title bar is built, so callers receive null.
			if (!WJOperatingSystem.Current.IsDroid())
			{
				result = TitleBarInfos.WithButtons("Triangle Solver", "Clear", null);
			}
			return result;
		}

		public override FuzzyBool HasAds() { return IsProVersionFuzzy.Not(); }

		private FuzzyBool ___IsProVersion { get; set; }

		private FuzzyBool _IsProVersion
		{
			get { return ___IsProVersion; }
			set
			{
				if (value != ___IsProVersion)
				{
					___IsProVersion = value;
				}
			}
		}

		public static void CreateCalculatorInLoadedWindowContext(IWindowContext window)
		{
			// Other context types, and contexts that fail the null check, are ignored; the
			// creation task is started before the saved calculator state is loaded from the
			// database.
			if (window is CalculatorWindowContext mc && mc.ReturningNullCheck())
			{
				mc.StartCalculatorCreationTask();
				mc.CalculatorContext.LoadFromDB();
			}
		}

		public override bool IsProVersion
		{
			get { return IsProVersionFuzzy.IsTrue(); }
			set
			{
				CommonDebug.RecordOperation("Setting isPro to", value);
				var oldValue = IsProVersionFuzzy;
				var newValue = _IsProVersion = FuzzyBoolAdditions.FromBool(value);
				// Persistence and notifications happen only on a real change. Maybe to true or
				// false to true posts UpgradeIsComplete, Maybe to false posts UpgradeWasReverted,
				// and true to false is persisted without any notification.
				if (newValue != oldValue)
				{
					var upgradeString = CalculatorAppEnvironment.GetPlatformCalculatorApp().GetProUpgradeName();
					WJOperatingSystem.Current.PersistUpgradeState(upgradeString, value);
					if (value)
					{
						WJNotificationCenter.DefaultCenter.Post(NotificationKey.UpgradeIsComplete, this);
					}
					else if (oldValue.IsMaybe())
					{
						WJNotificationCenter.DefaultCenter.Post(NotificationKey.UpgradeWasReverted, this);
					}
				}
			}
		}

		public override TabContext CreateTabContext(List<string> customOrder)
		{
			var tc = TabContexts.CreateCalculator();

			var ids = tc.Tabs.Select((t) => t.GetRestorationIdentifier()).ToList();
			// The default order is captured from the tab layout before customOrder is applied, so
			// it does not include the custom reordering.
			GlobalCalculatorSettings.G.DefaultTabOrder = ids;

			tc.Reorder(customOrder);

			return tc;
		}
		
		public override string GetCapitalizedAppName()
		{
			return "EduCalc";
		}

		/// <summary>
		/// The calculator has the Reference tab, so its database is copied at startup.
		/// </summary>
		public override bool NeedsReferenceDatabase()
		{
			return true;
		}

		static readonly string[] loadSuffixes = new string[]
			{"gr", "gy", "bl", "br", "rd"};

		public override Requirements GetMetRequirements()
		{
			var result = new Requirements();
			// Pro adds the paid and complex-number requirement keys; without pro nothing is added.
			if (IsProVersion)
			{
				result.Add(RequirementKeys.PaidRequirementKey);
				result.Add(RequirementKeys.ComplexNumbersRequirementKey);
			}
			return result;
		}

		public override void MainThreadStartup(IWindowContext mc, object platformContext)
		{
			var platformApp = CalculatorAppEnvironment.GetPlatformCalculatorApp();
			// Platforms without a pro upgrade skip this and leave the flag as it was.
			if (platformApp.HasProUpgrade())
			{
				var upgradeString = platformApp.GetProUpgradeName();
				var storedIsPro = WJOperatingSystem.Current.GetUpgradeState(upgradeString);
				// This resolution happens before base startup, so the combined value is in place
				// when the base startup continues.
				_IsProVersion = FuzzyBoolAdditions.FirstKnown(_IsProVersion,
					storedIsPro);
			}
			base.MainThreadStartup(mc, platformContext);
		}

		public override void AnyThreadStartup(IWindowContext rawMc, object platformContext)
		{
			LoadStartupImages(BitmapLoadStyleArrays.AsyncOnly);
			base.AnyThreadStartup(rawMc, platformContext);
			// The context passed here is expected to be a CalculatorWindowContext, and its
			// readiness check runs only after the base startup.
			var basicWindowContext = rawMc as CalculatorWindowContext;
			basicWindowContext.CheckLoadReadiness();
		}
	}
}
