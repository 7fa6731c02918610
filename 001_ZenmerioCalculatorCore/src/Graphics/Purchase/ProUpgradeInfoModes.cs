/*
 * Chooses the headline, subtitle, image name and boolean flag that make up the pro-upgrade banner.
 * Each factory method builds one ProUpgradeInfoMode. ModeMakers and AllDontUpgrades list those
 * methods as delegates so that RandomObject can pick one and invoke it. Random overrides the pick
 * on Friday the 13th and on the 15th of the third month, and limits the process's first ordinary
 * pick to the first nine makers. RandomOrCached stores each new pick in a one-second TimedCache
 * and returns the cached mode while its Content is non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Bars;
using Zenmerio.Calculator.Core.Contexts;

namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
	public static class ProUpgradeInfoModes
	{
		/// <summary>
		/// Stays false until Random gets past both date checks once. The first-nine restriction
		/// therefore applies to the first ordinary pick, not to a date-specific one.
		/// </summary>
		static bool HaveRandomed = false;

		/// <summary>
		/// Picks one of 19 fixed names with RandomObject.
		/// </summary>
		public static string RandomKittenName() {
			return new string[]
			{
				"Oliver",
				"Charlie",
				"Max",
				"Leo",
				"Milo",
				"Simba",
				"Smokey",
				"Jack",
				"Tiger",
				"Kitty",
				"Luna",
				"Bella",
				"Chloe",
				"Lucy",
				"Callie",
				"Ms. Priss",
				"Lily",
				"Gracie",
				"Daisy"
			}.RandomObject();
		}
		
		/// <summary>
		/// The same name appears in both the headline and the subtitle. The kitten image is chosen
		/// separately, so the name and the picture are not paired.
		/// </summary>
		public static ProUpgradeInfoMode RandomKitten() {
			var kittenName = RandomKittenName();
			var imageName = ProUpgradeResourcePaths.RandomKittenFilename();
			return new ProUpgradeInfoMode(kittenName + " wants the pro upgrade.", "Who can resist " + kittenName + "?", imageName, true);
		}

		/// <summary>
		/// Every DontUpgrade mode, like the two date modes, passes false as the last constructor
		/// argument; the feature messages pass true.
		/// </summary>
		public static ProUpgradeInfoMode DontUpgrade1() => new ProUpgradeInfoMode("DO NOT buy the pro upgrade.", "Just don't", null, false);
		public static ProUpgradeInfoMode DontUpgrade2() => new ProUpgradeInfoMode("The pro upgrade sold out.", "Sorry", null, false);
		public static ProUpgradeInfoMode DontUpgrade3() => new ProUpgradeInfoMode("You don't need the pro upgrade.", null, null, false);
		public static ProUpgradeInfoMode DontUpgrade4() => new ProUpgradeInfoMode("You can't afford the pro upgrade.", "forget it", null, false);
		/// <summary>
		/// Image names are written as string literals that match the ProUpgradeResourcePaths
		/// constants. Changing a constant does not update these.
		/// </summary>
		public static ProUpgradeInfoMode DontUpgrade5() => new ProUpgradeInfoMode("Einstein didn't have the pro upgrade.", "so you shouldn't bother.", "Einstein", false);
		public static ProUpgradeInfoMode DontUpgrade6() => new ProUpgradeInfoMode("The pro upgrade doesn't know if P=NP or not.", "can't prove the Riemann Hypothesis either", null, false);
		public static ProUpgradeInfoMode DontUpgrade7() => new ProUpgradeInfoMode("If you buy the pro upgrade, the next President will be dishonest.", "President of the US", null, false);
		public static ProUpgradeInfoMode DontUpgrade8() => new ProUpgradeInfoMode("The pro upgrade will not work without a computer.", null, null, false);
		public static ProUpgradeInfoMode DontUpgrade9() {
			var kitty = RandomKittenName();
			var image = ProUpgradeResourcePaths.RandomKittenFilename();
			return new ProUpgradeInfoMode($"{kitty} won't listen to you", "no matter how you ask", image, false);
		}
		public static ProUpgradeInfoMode DontUpgrade10() {
			var image = ProUpgradeResourcePaths.TwoKittens;
			return new ProUpgradeInfoMode("The pro upgrade will not clean the litterbox", null, image, false);
		}

		public static ProUpgradeInfoMode Summations() => new ProUpgradeInfoMode("The pro upgrade can do summations", "Under the functions menu", "sigma", true);

		/// <summary>
		/// Ten delegates for DontUpgrade to choose from.
		/// </summary>
		public static IEnumerable<Func<ProUpgradeInfoMode>> AllDontUpgrades() {
			yield return DontUpgrade1;
			yield return DontUpgrade2;
			yield return DontUpgrade3;
			yield return DontUpgrade4;
			yield return DontUpgrade5;
			yield return DontUpgrade6;
			yield return DontUpgrade7;
			yield return DontUpgrade8;
			yield return DontUpgrade9;
			yield return DontUpgrade10;
		}
		public static ProUpgradeInfoMode FridayThe13th() => new ProUpgradeInfoMode("The pro upgrade is not sold on Friday the 13th.", "We aren't superstitious, honest! Better luck tomorrow.", "blackcat", false);
		public static ProUpgradeInfoMode IdesOfMarch() => new ProUpgradeInfoMode("Beware the Ides of March!", null, "brutus", false);
		/// <summary>
		/// A new delegate sequence is enumerated on each call, and one entry is invoked.
		/// </summary>
		public static ProUpgradeInfoMode DontUpgrade() => AllDontUpgrades().RandomObject().Invoke();

		public static ProUpgradeInfoMode ComplexNumbers() => new ProUpgradeInfoMode("The pro upgrade has complex numbers.", null, null, true);
		public static ProUpgradeInfoMode ManyEquations() {
			// The count shown comes from NEquations for functions with true passed, so the text
			// follows whatever that method returns.
			var num = Calculator.Core.Expressions.UserExpressionStoreConstants.NEquations(UserExpressionType.Function, true);
			return new ProUpgradeInfoMode($"With the pro upgrade, you get {num} functions.", "You can also turn them on and off", null, true);
		}
		public static ProUpgradeInfoMode GetOld() => new ProUpgradeInfoMode("These messages will get old eventually.", "Upgrade now", "old", true);
		public static ProUpgradeInfoMode Priceless() => new ProUpgradeInfoMode("The pro upgrade is priceless.", null, "monalisa", true);
		public static ProUpgradeInfoMode Currency() => new ProUpgradeInfoMode("The unit converter has exchange rates", "with the pro upgrade", null, true);
		public static ProUpgradeInfoMode NoAd() => new ProUpgradeInfoMode("The pro upgrade does not advertise the pro upgrade.", null, null, true);

		public static ProUpgradeInfoMode NumericalIntegration() => new ProUpgradeInfoMode("The pro upgrade does numerical integration.", "Simpson's rule, trapezoids, etc.", null, true);
		public static ProUpgradeInfoMode Matrices() => new ProUpgradeInfoMode("The pro upgrade has matrices.", "Multiplication, determinant, inverse, row reduction, etc.", "matrix", true);

		public static ProUpgradeInfoMode Distraction() => new ProUpgradeInfoMode("This is distracting you.", "Upgrade now", null, true);

		public static ProUpgradeInfoMode Developer() => new ProUpgradeInfoMode("Support the developer!", null, "calculatoricon", true);
		public static ProUpgradeInfoMode Own() => new ProUpgradeInfoMode("If you buy the pro upgrade, you will own the pro upgrade.", null, null, true);
		public static ProUpgradeInfoMode DefinitionOfDerivative() => new ProUpgradeInfoMode("The pro upgrade has the definition of derivative.", "zoomable, for a function you enter, in graph mode", null, true);
		public static ProUpgradeInfoMode DefinitionOfDefiniteIntegral() => new ProUpgradeInfoMode("The pro upgrade has the definition of definite integral", "zoomable, for a function you enter, in graph mode", null, true);
		public static ProUpgradeInfoMode Apple() => new ProUpgradeInfoMode("Upgrade now", "Apple needs the money!", "apple", true);
		public static ProUpgradeInfoMode Same() => new ProUpgradeInfoMode("The pro upgrade is the same as", "the Mac EduCalc Pro app", "calculatoricon", true);

		/// <summary>
		/// Both date checks use the device's local time from DateTime.Now.
		/// </summary>
		private static bool TodayIsFridayThe13th() {
			var ret = false;
			var now = DateTime.Now;
			if ((now.DayOfWeek == DayOfWeek.Friday) && (now.Day == 13))
				ret = true;
			return ret;
		}

		private static bool TodayIsTheIdesOfMarch() {
			var ret = false;
			var now = DateTime.Now;
			if ((now.Month == 3) && (now.Day == 15))
				ret = true;
			return ret;
		}

		/// <summary>
		/// The date checks come first and return before HaveRandomed is touched.
		/// </summary>
		private static ProUpgradeInfoMode Random() {
			if (TodayIsFridayThe13th())
				return FridayThe13th();
			if (TodayIsTheIdesOfMarch())
				return IdesOfMarch();
			IEnumerable<Func<ProUpgradeInfoMode>> enumerable = ModeMakers();
			if (!HaveRandomed) {
				HaveRandomed = true;
				// The first nine makers run from RandomKitten to Currency, so the first ordinary
				// pick never shows a DontUpgrade or joke message. Reordering ModeMakers changes
				// this set.
				enumerable = enumerable.Take(9);
			}
			return enumerable.RandomObject().Invoke();
		}

		/// <summary>
		/// There are 18 entries, or 19 on Mac. DontUpgrade appears twice, so it holds two of the 18
		/// slots.
		/// </summary>
		public static IEnumerable<Func<ProUpgradeInfoMode>> ModeMakers() {
			yield return RandomKitten;
			yield return NumericalIntegration;
			yield return Matrices;
			yield return Summations;
			yield return ComplexNumbers;
			yield return ManyEquations;
			yield return DefinitionOfDerivative;
			yield return DefinitionOfDefiniteIntegral;
			yield return Currency;
			yield return NoAd;
			yield return DontUpgrade;
			yield return DontUpgrade;
			yield return Distraction;
			yield return Developer;
			yield return Apple;
			yield return Priceless;
			yield return GetOld;
			yield return Own;
			if (WJOperatingSystem.Current.IsMac())
				yield return Same;
		}

		/// <summary>
		/// Null until the first call to RandomOrCached.
		/// </summary>
		static TimedCache<ProUpgradeInfoMode> _cache { get; set; }
		/// <summary>
		/// If the cache's Content is null, a new mode is picked and wrapped in a fresh one-second
		/// cache. Otherwise the cached mode is returned unchanged.
		/// </summary>
		public static ProUpgradeInfoMode RandomOrCached() {
			var ret = _cache?.Content;
			if (ret == null) {
				ret = Random();
				_cache = TimedCaches.Seconds(ret, 1);
			}
			return ret;
		}

	}
}
