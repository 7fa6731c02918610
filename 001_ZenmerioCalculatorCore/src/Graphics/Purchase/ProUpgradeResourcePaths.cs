/*
 * Names for the pro-upgrade banner images, plus a helper that picks one of five numbered kitten
 * images.
 */
namespace Zenmerio.Calculator.Core.Graphics.Purchase
{
	public static class ProUpgradeResourcePaths
	{
		public const string Directory = "ProUpgrade.Images";
		public const string Einstein = "Einstein";
		public const string TwoKittens = "twokittens";
		public const string Old = "old";
		public const string MonaLisa = "monalisa";
		public const string Apple = "apple";
		public const string BlackCat = "blackcat";
		public const string Brutus = "brutus";
		public const string Icon = "calculatoricon";
		public const string Sigma = "sigma";
		public const string Matrix = "matrix";

		public static string RandomKittenFilename()
		{
			// Next(5) yields 0 to 4, and the +1 shifts this to 1 to 5, giving names from kitten1
			// to kitten5.
			var i = Zenmerio.Common.ListAdditions.Randomizer.Next(5) + 1;
			return $"kitten{i}";
		}

	}
}
