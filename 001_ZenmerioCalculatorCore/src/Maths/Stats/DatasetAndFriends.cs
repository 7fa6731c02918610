using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.Stats
{
	/// <summary>
	/// One dataset slot: the dataset, the one last cleared from it (so it can be recovered), the
	/// kind of plot shown and the settings of each plot.
	/// </summary>
	public class DatasetAndFriends : DictionaryOperationTarget
	{
		public const string DatasetKey = "Dataset";
		public const string DeletedDatasetKey = "DeletedDataset";
		public const string PlotTypeKey = "PlotType";
		public const string UnivarPlotSettingsKey = "UnivarPlotSettings";
		public const string BivarPlotSettingsKey = "BivarPlotSettings";

		public StatDataset Dataset { get; set; }

		/// <summary>
		/// The data the last DeleteDataset removed; null when there is nothing to recover.
		/// </summary>
		public StatDataset DeletedDataset { get; set; }

		public StatsPlotType PlotType { get; set; }
		public DatasetUnivarPlotSettings UnivarPlotSettings { get; set; } = new DatasetUnivarPlotSettings();
		public DatasetBivarPlotSettings BivarPlotSettings { get; set; } = new DatasetBivarPlotSettings();

		private List<PointD> _CacheBivarPlotPoints;

		public DatasetAndFriends(string defaultTitle)
		{
			Dataset = new StatDataset(defaultTitle);
		}

		/// <summary>
		/// Drops the points worked out from the data, so the next plot reads the data again.
		/// </summary>
		public void ClearCache()
		{
			_CacheBivarPlotPoints = null;
		}

		/// <summary>
		/// Keeps the data for RecoverDataset and leaves an empty dataset of the same default title.
		/// </summary>
		public void DeleteDataset()
		{
			var old = Dataset;
			DeletedDataset = old;
			Dataset = new StatDataset(old.DefaultTitle);
			ClearCache();
		}

		/// <summary>
		/// Swaps the dataset with the one last deleted, so recovering again undoes the recovery.
		/// </summary>
		public void RecoverDataset()
		{
			var deleted = DeletedDataset;
			if (deleted != null)
			{
				DeletedDataset = Dataset;
				Dataset = deleted;
				ClearCache();
			}
		}

		/// <summary>
		/// Delete while there is data, else Recover when deleted data is kept, else None.
		/// </summary>
		public DeleteRecoverState GetDeleteRecoverState()
		{
			if (!Dataset.IsEmpty())
			{
				return DeleteRecoverState.Delete;
			}
			if (!StatDataset.IsNullOrEmpty(DeletedDataset))
			{
				return DeleteRecoverState.Recover;
			}
			return DeleteRecoverState.None;
		}

		/// <returns>The column the histogram and box plot use, or null if it does not exist and is
		/// not created.</returns>
		public StatDatasetColumn GetColumnForUnivarPlot(bool createIfMissing = false)
		{
			return Dataset.GetColumn(UnivarPlotSettings.ColumnIndex, createIfMissing);
		}

		/// <summary>
		/// The (x, y) pairs of the scatter plot, one per data row (the title row is skipped) where
		/// both cells evaluate to numbers.
		/// </summary>
		public List<PointD> GetBivarPlotPoints(IGetWindowModel window)
		{
			var result = _CacheBivarPlotPoints;
			if (result == null)
			{
				result = new List<PointD>();
				var settings = BivarPlotSettings;
				var xColumn = Dataset.GetColumn(settings.IDataColumnX, false);
				var yColumn = Dataset.GetColumn(settings.IDataColumnY, false);
				if (xColumn != null && yColumn != null)
				{
					var evalContext = EvaluationContexts.NullUndefined(window, null, true);
					var xs = xColumn.TokenExpressions;
					var ys = yColumn.TokenExpressions;
					int n = Math.Min(xs.Count, ys.Count);
					for (int i = 1; i < n; i++)
					{
						var x = ExpressionEvaluator.EvaluateVariableFreeExpressionDouble(xs[i], true, evalContext);
						var y = ExpressionEvaluator.EvaluateVariableFreeExpressionDouble(ys[i], true, evalContext);
						if (!double.IsNaN(x) && !double.IsNaN(y))
						{
							result.Add(new PointD(x, y));
						}
					}
				}
				_CacheBivarPlotPoints = result;
			}
			return result;
		}

		/// <summary>
		/// The window's graph area, with bounds that show every point and a tenth of the range
		/// spare on each side; with no points, the window's own bounds.
		/// </summary>
		public GraphInfo CreateBivarPlotGraphInfo(IGetWindowModel window)
		{
			var windowInfo = window.GetGraphInfoViaWM();
			var points = GetBivarPlotPoints(window);
			if (points.Count == 0)
			{
				return new GraphInfo(windowInfo);
			}
			double xMin = double.PositiveInfinity, xMax = double.NegativeInfinity;
			double yMin = double.PositiveInfinity, yMax = double.NegativeInfinity;
			foreach (var p in points)
			{
				xMin = Math.Min(xMin, p.X);
				xMax = Math.Max(xMax, p.X);
				yMin = Math.Min(yMin, p.Y);
				yMax = Math.Max(yMax, p.Y);
			}
			// A single value (or one repeated) gets a range of 1 around it.
			double xMargin = xMax > xMin ? (xMax - xMin) / 10 : 1;
			double yMargin = yMax > yMin ? (yMax - yMin) / 10 : 1;
			return new GraphInfo(windowInfo.WidthOnScreen, windowInfo.HeightOnScreen,
				xMin - xMargin, xMax + xMargin, yMin - yMargin, yMax + yMargin);
		}

		protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
		{
			PlotType = (StatsPlotType)op.PerformInt((int)PlotType, PlotTypeKey, (int)StatsPlotType.Histogram);
			if (recursive)
			{
				op.PerformNested(DatasetKey, Dataset, recursive);
				if (op.IsLoad() && DeletedDataset == null)
				{
					DeletedDataset = new StatDataset(Dataset.DefaultTitle);
				}
				op.PerformNested(DeletedDatasetKey, DeletedDataset, recursive);
				op.PerformNested(UnivarPlotSettingsKey, UnivarPlotSettings, recursive);
				op.PerformNested(BivarPlotSettingsKey, BivarPlotSettings, recursive);
			}
			ClearCache();
		}
	}
}
