/*
 * Tests that a DictionaryOperationTarget moves its values through a key-value table, where one
 * DoPerformOperation override serves saving, loading and resetting. Sample's defaults, 3 and "x",
 * are what a target holds when it has no loaded value. The last test checks version-string
 * comparison.
 */
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.UserData;

namespace Zenmerio.Tests.Common {
	public class DictionaryOperationTests {
		class Sample : DictionaryOperationTarget {
			public int Count { get; set; } = 3;
			public string Name { get; set; } = "x";
			/// <summary>
			/// Each Perform call is given the current value, its key and a default, and its result
			/// is stored back, so this one method covers both directions.
			/// </summary>
			protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
				Count = op.PerformInt(Count, "Count", 3);
				Name = op.PerformString(Name, "Name", () => "x");
			}
		}

		[Fact]
		public void SavedValuesLoadIntoAnotherTarget() {
			var table = KeyValueTables.CreateFree();
			var saved = new Sample { Count = 7, Name = "seven" };
			// saved was never loaded, so evenIfNotLoaded is needed here;
			// NeverLoadedTargetIsNotSaved shows that without it the table keeps nothing and a
			// later load gets the default 3.
			saved.SaveToTable(table, true, evenIfNotLoaded: true);
			var loaded = new Sample();
			loaded.LoadFromTable(table, true);
			Assert.Equal(7, loaded.Count);
			Assert.Equal("seven", loaded.Name);
			Assert.True(loaded.HaveLoaded);
		}

		[Fact]
		public void NeverLoadedTargetIsNotSaved() {
			var table = KeyValueTables.CreateFree();
			new Sample { Count = 9 }.SaveToTable(table, true);
			var loaded = new Sample();
			loaded.LoadFromTable(table, true);
			Assert.Equal(3, loaded.Count);
		}

		[Fact]
		public void SoftResetLoadsDefaultsAndUnresetBringsValuesBack() {
			var target = new Sample();
			target.LoadFromTable(KeyValueTables.Empty(), true);
			target.Count = 5;
			// After the reset the default 3 is back, while 5 is kept for Unreset, which is offered
			// only once: CanUnreset turns false after it is used.
			target.Reset(false, true);
			Assert.Equal(3, target.Count);
			Assert.True(target.CanUnreset(true));
			target.Unreset(true);
			Assert.Equal(5, target.Count);
			Assert.False(target.CanUnreset(true));
		}

		/// <summary>
		/// "1.10" beats "1.9", so parts compare as numbers, not text; "1.2.0" beats "1.2", and
		/// "1.x" equals "1.0". Only the sign of the result is checked.
		/// </summary>
		[Theory]
		[InlineData("1.2.0", "1.2", 1)]
		[InlineData("1.10", "1.9", 1)]
		[InlineData("1.x", "1.0", 0)]
		[InlineData("2.0", "10.0", -1)]
		public void VersionsCompareByNumbers(string v1, string v2, int sign) {
			Assert.Equal(sign, System.Math.Sign(VersionStringAdditions.CompareVersions(v1, v2)));
		}
	}
}
