/*
 * Internal extension methods that let any IGetWindowModel holder reach its CalculatorWindowModel
 * and the stores, tables and settings behind it. Most go through GetWindowModel or
 * GetSettingsViaWM, and the settings lookup can give null. A few methods fall back to defaults
 * when settings are absent: number display, wrapper strategy and line style background. The rest
 * use the result directly. The save helpers write the window's local tables to its store and, for
 * a full save, also save the global table cache.
 */
namespace Zenmerio.Calculator.Core
{
	using System;
	using System.Collections.Generic;

	using Zenmerio.Calculator.Core.Contexts;
	using Zenmerio.Calculator.Core.Expressions;
	using Zenmerio.Common;
	using Zenmerio.Common.Debugging;
	using Zenmerio.Common.Notifications;
	using Zenmerio.Calculator.Core.Expressions.Parser;
	using Zenmerio.Common.UserData;
	using Zenmerio.DataLayer;
	using Zenmerio.DataLayer.UserData;
	using Zenmerio.Common.Maths.DisplayStrings;
	using Zenmerio.Calculator.Core.Expressions.User;
	using Zenmerio.Calculator.Core.Expressions.TreeTokens;
	using Zenmerio.Calculator.Core.Maths;
	using Zenmerio.Calculator.Core.Functions.Visiting;
	using Zenmerio.Calculator.Core.Keyboard;

	static class IGetWindowModelAdditions
	{
		public static string GetSerializedLocalTables(this IGetWindowModel getWindow)
		{
			// The tables are written into a fresh in-memory store, and that store's saved contents
			// are returned as the serialized form.
			MemoryStore store = Stores.Memory();
			getWindow.SaveLocalTablesViaWM(store);
			return store.SaveContents;
		}

		public static Requirements GetMetRequirementsViaWM(this IGetWindowModel getWindow)
		{
			return getWindow.GetWindowModel().LocalMetRequirements;
		}

		public static UserExpression GetUserExpressionViaWM(this IGetWindowModel getModel, string expressionName)
		{
			UserExpressionInvokablePackage pack = UserExpressionInvokablePackages.PackageNamed(expressionName);
			UserExpression result = null;
			// Unknown names return null without touching the expression store.
			if (pack != null)
			{
				var exprStore = getModel.GetExpressionStoreViaWM();
				result = pack?.GetInvokable(exprStore);
			}
			return result;
		}

		public static ReferenceContexts GetReferenceContextsViaWM(this IGetWindowModel getModel)
		{
			var model = getModel.GetWindowModel();
			return model.GetReferenceContextFactory();
		}

		public static UserEquation GetUserEquationViaWM(this IGetWindowModel getModel, string equationName)
		{
			var userFun = getModel.GetUserExpressionViaWM(equationName);
			// Expressions that are not equations also give null.
			return userFun as UserEquation;
		}

		public static UserExpressionStore GetExpressionStoreViaWM(this IGetWindowModel getModel)
		{
			return getModel.GetWindowModel().GetExpressionStore();
		}

		public static StatDatasetStore GetDatasetStoreViaWM(this IGetWindowModel getModel)
		{
			return getModel.GetWindowModel().GetDatasetStore();
		}

		public static IWrapperFunction GetOutputFormViaWM(this IGetWindowModel model, TokenExpression optionalInput = null)
		{
			var settings = model.GetSettingsViaWM();
			var mode = settings.InputOutputMode;
			var result = mode.GetOutputForm(optionalInput);
			return result;
		}

		public static bool SaveAllTablesViaWM(this IGetWindowModel model)
		{
			// Saves the window's own tables first, then the global cache locally, and returns true
			// whatever the local save reported.
			model.SaveLocalTablesViaWM();
			TableCache.Global.SaveLocal();
			return true;
		}

		public static bool SaveAllTablesViaWM(this IGetWindowModel model, bool really)
		{
			bool result = false;
			// When really is false nothing is saved and false is returned.
			if (really)
			{
				model.SaveAllTablesViaWM();
				result = true;
			}
			return result;
		}


		public static KeyValueTable GetKeyValueTableNamed(this IGetWindowModel model, string tableName, bool loadIfNecessary = true)
		{
			var theModel = model.GetWindowModel();
			var table = theModel.Tables.GetKeyValueTable(tableName, theModel, loadIfNecessary);
			return table;
		}


		public static DefaultTable<int> GetQuantitiesTable(this IGetWindowModel model)
		{
			var tt = model.GetWindowModel().Tables;
			var tname = "ConverterQuantities";
			// The typed ConverterQuantities table is looked up in this window's cache, with the
			// window model as its store.
			return tt.GetTable<DefaultTable<int>>(tname, store: model.GetWindowModel());
		}

		public static void SaveSettingsViaWM(this IGetWindowModel model, bool requestToDisk)
		{
			var settings = model.GetSettingsViaWM();
			var table = model.GetSettingsTableViaWM(true);
			// The settings are written into the userSettings table in memory. A disk save of all
			// tables follows only when requestToDisk is true, and SaveGraphSettings passes false.
			settings.SaveToTable(table, true, false);
			if (requestToDisk)
			{
				model.SaveAllTablesViaWM();
			}
		}


		public static NumberDisplaySettings GetNumberDisplaySettingsViaWM(this IGetWindowModel model)
		{
			var settings = model.GetSettingsViaWM();
			var result = settings?.GetNumberDisplaySettings();
			// When the settings or their display settings are missing, numbers fall back to
			// decimal with 15 places.
			result = result ?? NumberDisplaySettingsFactory.AlwaysDecimalWithPlaces(15);
			return result;
		}

		public static DecimalDisplayOptions GetDecimalDisplayOptionsViaWM(this IGetWindowModel window)
		{
			return window.GetSettingsViaWM().GetDecimalDisplayOptions();
		}

		public static GuessMyFunctionGameState GetGameStateViaWM(this IGetWindowModel model)
		{
			return model.GetExpressionStoreViaWM().GameState;
		}

		public static HashSet<string> GetProgrammableKeypressNamesViaWM(this IGetWindowModel model)
		{
			return model.GetWindowModel().ProgrammableKeypressNames;
		}

		public static AngleMode GetAngleModeViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().AngleMode;
		}

		public static KeyboardWidth GetPortraitKeyboardTypeViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().PortraitKeyboardType;
		}

		public static bool GetProgrammableKeysEnabledViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().ProgrammableKeysEnabled;
		}

		public static ProgrammableInsertCommandLookups GetLookupsViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().ProgrammableInsertCommandLookups;
		}

		public static ComplexNumberSettings GetComplexNumberSettingsViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().ComplexNumberSettings;
		}

		public static MatrixSettings GetMatrixSettingsViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM().MatrixSettings;
		}

		public static GraphSettings GetGraphSettingsViaWM(this IGetWindowModel model)
		{
			return model.GetSettingsViaWM()?.GraphSettings;
		}

		public static EquationsTabMode GetEquationsTabModeViaWM(this IGetWindowModel model)
		{
			return model.GetGraphSettingsViaWM().GetEquationsTabMode(false);
		}

		public static GraphInfo GetGraphInfoViaWM(this IGetWindowModel window)
		{
			return window.GetGraphSettingsViaWM().GraphInfo;
		}

		public static string DisplayStringWithCurrentSettingsViaWM(this IGetWindowModel window, double value)
		{
			return CalculatorNumberFormatAdditions.DisplayStringWithCurrentSettings(value, window);
		}

		public static NumericalWrapperStrategy GetNumericalWrapperStrategyViaWM(this IGetWindowModel window)
		{
			var settings = window.GetSettingsViaWM();
			// Without settings the strategy defaults to DoubleAndComplex.
			var result = settings != null
				? settings.WrapperStrategy
				: NumericalWrapperStrategies.DoubleAndComplex;
			return result;
		}

		public static NumericalWrapperStrategy ResolveNumericalWrapperStrategy(this IGetWindowModel window)
		{
			// A holder that implements IGetNumericalWrapperStrategy supplies its own strategy,
			// which takes precedence over the window settings.
			var result = window is IGetNumericalWrapperStrategy getWrapper
				? getWrapper.GetNumericalWrapperStrategy()
				: window.GetNumericalWrapperStrategyViaWM();
			return result;
		}

		public static IWrapper ResolveOutputViaWM(this IGetWindowModel window, IWrapper resolveMe, TokenExpression optionalInput)
		{
			var desiredOutput = resolveMe?.OutputForm as IWrapperFunction;
			// The wrapper's own output form wins; the window's output form for the optional input
			// is used only as a fallback.
			var fillOut = desiredOutput ?? window.GetOutputFormViaWM(optionalInput);

			IWrapper result;
			if (fillOut == null)
			{
				result = resolveMe;
			}
			else
			{
				// The form is applied with a null first argument, and then OutputForm is set to
				// the wrapper's own requested form. That form is null when the window fallback was
				// used: a wrapper with no OutputForm under a window form F yields F's result with
				// OutputForm null.
				result = fillOut.F1(null, resolveMe);
				result.OutputForm = desiredOutput;
			}
			return result;
		}

		public static IGraphLineStyleFactory GetLineStyleFactory(this IGetWindowModel window)
		{
			return GraphLineStyles.ForWindow(window);
		}

		public static LineStyle GetLineStyle(this IGetWindowModel window, int equationIndex)
		{
			var backgroundType = GraphBackgroundType.Undefined;
			// A null window or missing graph settings leave the background type Undefined.
			if (window != null) { backgroundType = window.GetGraphSettingsViaWM()?.BackgroundType ?? GraphBackgroundType.Undefined; }
			return window.GetLineStyleFactory().GetLineStyle(equationIndex, backgroundType);
		}
	}
}
