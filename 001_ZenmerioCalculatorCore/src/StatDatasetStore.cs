using System.Collections.Generic;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// The window's dataset slots, kept in its "Stats" table, and which of them is shown.
	/// </summary>
	public class StatDatasetStore : DictionaryOperationTarget
	{
		public const int NDatasets = 6;
		public const string DatasetAndFriendsIndexKey = "DatasetIndex";
		public const string DatasetKeyPrefix = "Dataset";

		public static int GetNDatasets()
		{
			return NDatasets;
		}

		private IFlexibleDictionary Table { get; set; }

		private List<DatasetAndFriends> _AllDatasetAndFriends { get; set; }

		public StatDatasetStore(IFlexibleDictionary table)
		{
			Table = table;
			var all = new List<DatasetAndFriends>();
			for (int i = 0; i < NDatasets; i++)
			{
				all.Add(new DatasetAndFriends("Dataset " + (i + 1)));
			}
			_AllDatasetAndFriends = all;
		}

		private int _DatasetAndFriendsIndex;

		/// <summary>
		/// Kept within the slots, so a stale stored index still shows a dataset.
		/// </summary>
		public int DatasetAndFriendsIndex
		{
			get { return _DatasetAndFriendsIndex; }
			set
			{
				int index = value;
				if (index < 0 || index >= NDatasets)
				{
					index = 0;
				}
				_DatasetAndFriendsIndex = index;
			}
		}

		public DatasetAndFriends DatasetAndFriends => _AllDatasetAndFriends[DatasetAndFriendsIndex];

		public IEnumerable<DatasetAndFriends> AllDatasetAndFriends()
		{
			return _AllDatasetAndFriends;
		}

		public string GetNameForDatasetAtIndex(int index)
		{
			return _AllDatasetAndFriends[index].Dataset.GetTitle();
		}

		public List<string> GetAllDatasetNames()
		{
			var result = new List<string>();
			for (int i = 0; i < NDatasets; i++)
			{
				result.Add(GetNameForDatasetAtIndex(i));
			}
			return result;
		}

		public void ClearCache()
		{
			DatasetAndFriends.ClearCache();
		}

		/// <summary>
		/// Reads every slot and the shown index back from the table.
		/// </summary>
		public void Load()
		{
			LoadFromTable(Table, true);
		}

		/// <summary>
		/// Writes the slots into the table and saves the window's tables.
		/// </summary>
		public void SaveCurrentDatasetAndFriends(IGetWindowModel window)
		{
			SaveToTable(Table, true, true);
			window.SaveTables();
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			DatasetAndFriendsIndex = op.PerformInt(DatasetAndFriendsIndex, DatasetAndFriendsIndexKey, 0);
			if (recursive)
			{
				for (int i = 0; i < NDatasets; i++)
				{
					op.PerformNested(DatasetKeyPrefix + i, _AllDatasetAndFriends[i], recursive);
				}
			}
		}
	}
}
