/*
 * Checks two store rules: a compound store merges its inner stores' three-valued answers on
 * whether a table exists, and a key-value table reads bools that were stored as text. The private
 * store that always answers Maybe is what makes the compound's undecided case possible.
 */
using System;
using System.Collections.Generic;
using Xunit;
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Zenmerio.DataLayer.UserData;
using ITable = Zenmerio.DataLayer.SQLite.ITable;

namespace Zenmerio.Tests.Data {
	public class StoreRuleTests {
		// A store that cannot tell yet whether it has a table, as a file store before its load.
		class UndecidedStore : Store {
			public override Uri GetUri() => null;
			public override bool Save<TTable>(Dictionary<string, TTable> tables, Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null) => false;
			public override void Load(ITable table, Dictionary<string, ITable> inTableGroup, Action<IStore> completion = null) { }
			public override StoreLoadState GetLoadState() => StoreLoadState.Loading;
			/// <summary>
			/// Maybe is the only answer here, whatever the table name and whatever front-end tables
			/// are passed.
			/// </summary>
			public override FuzzyBool TableExists(string tableName, Dictionary<string, ITable> frontEndTables) => FuzzyBool.Maybe;
		}

		[Fact]
		public void CompoundStoreOrsItsInnerStoresAnswers() {
			var none = new Dictionary<string, ITable>();
			var decided = new CompoundStore { InnerStores = new List<IStore> { new NonSavingStore(), new NonSavingStore() } };
			var undecided = new CompoundStore { InnerStores = new List<IStore> { new NonSavingStore(), new UndecidedStore() } };
			// The test expects two non-saving stores to answer False for a name missing from the
			// front-end tables, so their combination is False.
			Assert.Equal(FuzzyBool.False, decided.TableExists("Misc", none));
			// A single Maybe among False answers makes the whole answer Maybe, as in a
			// three-valued or.
			Assert.Equal(FuzzyBool.Maybe, undecided.TableExists("Misc", none));
			// Once the name is among the front-end tables, the answer is True even with the
			// undecided store inside.
			Assert.Equal(FuzzyBool.True, undecided.TableExists("Misc", new Dictionary<string, ITable> { { "Misc", new KeyValueTable("Misc") } }));
		}

		[Fact]
		public void BoolStoredAsTextIsReadAsABool() {
			var table = new KeyValueTable("Misc");
			table.SetString("On", "true");
			table.SetString("Off", "0");
			table.SetString("Other", "perhaps");
			// "true" reads as true and "0" as false, both against the opposite default.
			Assert.True(table.BoolForKey("On", false));
			Assert.False(table.BoolForKey("Off", true));
			// Text that is neither is expected to give back the default, true here.
			Assert.True(table.BoolForKey("Other", true));
		}
	}
}
