/*
 * Public extension methods that compare window models, save and load tables and settings through a
 * model's table cache and stores, and report the file name chosen by Save As. Store arguments
 * default to the model's autosave store. GetSettingsViaWM and the store getters accept a null
 * model, while the table helpers call GetWindowModel directly.
 */
namespace Zenmerio.Calculator.Core
{
	using System;
	using Zenmerio.Common;
	using Zenmerio.Common.Debugging;
	using Zenmerio.Common.Notifications;
	using Zenmerio.Common.UserData;
	using Zenmerio.DataLayer.UserData;
	using System.IO;

	using CD = Zenmerio.Common.Debugging.CommonDebug;
	using ITable = Zenmerio.DataLayer.SQLite.ITable;

	// These are public accessor extension methods that any in-process model should support.
	public static class IGetWindowModelPublicAdditions
	{
		public static bool GeneralizedSharesWindowModelWith(this IGetWindowModel window1, object window2)
		{
			bool result = false;
			// Both arguments must be non-null, otherwise the result is false.
			if (CD.ReturningNullCheck(window1, window2))
			{
				if (window2 is IGetWindowModel)
				{
					result = SharesWindowModelWith(window1, (IGetWindowModel)window2);
				}
				else
				{
					// An object that is not a model holder counts as shared when it is, by
					// reference, this window's settings or one of their child settings.
					var ourSettings = window1.GetSettingsViaWM();
					if (window2 == ourSettings)
					{
						result = true;
					}
					var ourChildSettings = ourSettings?.GetChildSettings();
					if (ourChildSettings != null)
					{
						foreach (var otherSettings in ourChildSettings)
						{
							if (window2 == otherSettings)
							{
								result = true;
							}
						}
					}
				}
			}
			return result;
		}

		public static bool SharesWindowModelWith(this IGetWindowModel window1, IGetWindowModel window2)
		{
			var ourWindowModel = window1.GetWindowModel();
			var theirWindowModel = window2.GetWindowModel();
			// Two holders whose window model is null do not count as sharing.
			return ourWindowModel != null && ourWindowModel==theirWindowModel;
		}

		public static bool SaveLocalTablesViaWM(this IGetWindowModel model, IStore toStore = null)
		{
			// We set result to false to record that we did not save, because (unless all this
			// stuff is null) we think we should have been able to.
			var theModel = model?.GetWindowModel();
			bool result = false;
			if (CD.ReturningNullCheck(theModel))
			{
				var tables = theModel.Tables;
				// Without an explicit store the tables go to the model's autosave store.
				toStore = toStore ?? theModel.GetStore();
				result = tables.SaveTables(toStore);
			}
			return result;
		}

		public static Settings GetSettingsViaWM(this IGetWindowModel getModel)
		{
			var theModel = getModel?.GetWindowModel();
			return theModel?.GetSettings();
		}


		// Get the settings from the user settings table.
		public static KeyValueTable GetSettingsTableViaWM(this IGetWindowModel model, bool loadIfNecessary)
		{
			return model.GetTablesViaWM().GetKeyValueTable("userSettings", model.GetWindowModel(), loadIfNecessary);
		}

		public static void SaveAsViaWM(this IGetWindowModel model, string path, bool notify)
		{
			try
			{
				var theModel = model.GetWindowModel();
				// Once the save completes, WindowModelSavedAs is posted with the model as its
				// sender; exceptions thrown while starting the save go to the OS handler instead
				// of to the caller.
				Action<IStore> loadCompletion = (st) => WJNotificationCenter.DefaultCenter.Post(NotificationKey.WindowModelSavedAs
					, theModel);
				theModel?.SaveAs(path, loadCompletion);
			}
			catch (Exception e)
			{
				e.HandleViaOS();
			}
		}


		public static IStore GetDiscreteSaveStoreViaWM(this IGetWindowModel model)
		{
			return model.GetWindowModel()?.GetDiscreteSaveStore();
		}

		public static IStore GetStoreViaWM(this IGetWindowModel model)
		{
			return model.GetWindowModel()?.GetStore();
		}

		public static string GetFilenameViaWM(this IGetWindowModel window)
		{
			var fileStore = window.GetDiscreteSaveStoreViaWM() as FileStore;
			var name = fileStore?.Filename;
			string result = "";
			// Without a file store, or with a blank name, the result is empty; a file named
			// /docs/work.calc gives work.
			if (!string.IsNullOrWhiteSpace(name))
			{
				result = Path.GetFileNameWithoutExtension(name);
			}
			return result;
		}

		public static bool SaveTables(this IGetWindowModel model, IStore toStore = null, Action<IStore> completion = null, Predicate<ITable> whichTables = null)
		{
			bool result = false;
			// A null store means the autosave store, and whichTables filters the tables that the
			// cache saves.
			if (toStore == null) { toStore = model.GetStoreViaWM(); }
			var TableCache = model.GetTablesViaWM();
			if (CD.ReturningNullCheck(TableCache))
			{
				CD.RecordOperation("calling saveAll", toStore);
				result = TableCache.SaveTables(toStore, completion, whichTables);
			}
			return result;
		}

		public static TableCache GetTablesViaWM(this IGetWindowModel model)
		{
			return model.GetWindowModel().Tables;
		}

		public static TableSettings GetTableSettingsViaWM(this IGetWindowModel model)
		{
			return model.GetWindowModel().TableSettings;
		}

		public static void LoadSettingsViaWM(this IGetWindowModel model, bool computeDummyHeight,
			Settings loadMe = null)
		{
			// By default the model's own settings are reloaded from userSettings; when a Settings
			// object is supplied, it is filled instead.
			loadMe = loadMe ?? model.GetSettingsViaWM();
			var table = model.GetSettingsTableViaWM(true);
			loadMe.LoadFromTable(table, true);
			if (computeDummyHeight)
			{
				// The call is made only to compute the dummy height, and its return value is not
				// used.
				model.GetWindowModel().GetDummyInputOutputPairHeight();
			}
		}
	}
}
