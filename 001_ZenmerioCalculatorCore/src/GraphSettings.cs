/*
 * Holds the settings of a graph view: background, gridlines, equations tab mode, scale adjustment,
 * view bounds, line widths, and nested polar, parametric and screenshot settings.
 * DoPerformOperation reads or writes all of these to a key-value table. The view bounds are not
 * stored here; they are forwarded to a GraphInfo that is created on first use. Scale adjustment
 * modes live in a locked list whose first entry is the active mode and whose last entry is the
 * saved base mode, so temporary modes can be pushed in front. The line-style factories at the end
 * choose each equation's color and thickness from these settings.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Graphing;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Notifications;
using Zenmerio.Common.UserData;
using Newtonsoft.Json;

namespace Zenmerio.Calculator.Core {
	public class GraphSettings : DictionaryOperationTarget, IGraphBounds, IGetSetLabelGraph {
		public const int MinIntervalsForParametricGraphing = 10;
		public const int MaxIntervalsForParametricGraphing = 100000;
		private GraphInfo _GraphInfo;
		public const string BackgroundTypeKey = "BackgroundType";
		public const string GridlinesTypeKey = "GridlinesType";
		public const string XMinKey = "GraphXMin";
		public const string XMaxKey = "GraphXMax";
		public const string YMinKey = "GraphYMin";
		public const string YMaxKey = "GraphYMax";
		public const string EquationsTabModeKey = "GraphType";
		public const string SameScaleXAndYKey = "SameScaleXAndY";
		public const string ScaleAdjustmentModeKey = "ScaleAdjustmentMode";
		public const string OldPolarGridlinesTypeKey = "PolarGridlinesType";
		public const string InequalityBoundariesKey = "InequalityBoundaries";
		public const string GraphLineWidthSettingKey = "GraphLineWidth";
		public const string NColoredGraphLinesKey = "NColoredGraphLines";
		public const string BlackWhiteGraphLineWidthSettingKey = "BlackWhiteGraphLineWidth";
		public const string TrigHashmarksKey = "TrigHashmarks";
		public const string LabelGraphKey = "LabelGraph";

		public GraphBackgroundType BackgroundType { get; set; }
		public GridlineSpacing GridlinesType { get; set; }
		public bool InequalityBoundaries { get; set; }
		public bool TrigHashmarks { get; set; }
		public bool LabelGraph { get; set; }

		/// <summary>
		/// With nullOK false, a missing mode is replaced by Function and stored, so later reads see
		/// it; with nullOK true, null is returned unchanged.
		/// </summary>
		public EquationsTabMode GetEquationsTabMode(bool nullOK) {
			var result = _EquationsTabMode;
			if (!nullOK && result == null) {
				_EquationsTabMode = EquationsTabModes.Function;
				result = _EquationsTabMode;
			}
			return result;
		}
		private EquationsTabMode _EquationsTabMode { get; set; }
		/// <summary>
		/// The private getter falls back to Function without storing it, unlike
		/// GetEquationsTabMode(false).
		/// </summary>
		public EquationsTabMode MyEquationsTabMode {
			private get {
				return _EquationsTabMode ?? EquationsTabModes.Function;
			}
			set {
				var old = _EquationsTabMode;
				if (!ReferenceEquals(value, old)) {
					_EquationsTabMode = value;
					// Posts only when a different instance is assigned; setting the same object
					// again stays silent. The equations tab and table reload for the new mode, and
					// the window saves its settings so the mode is kept.
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.CacheReloadKey, this, null, false);
					WJNotificationCenter.DefaultCenter.Post(NotificationKey.GraphSettingChanged, this, null, false);
				}
			}
		}
		public UserExpressionType EquationsTabType {
			get {
				return MyEquationsTabMode.ExpressionType;
			}
		}

		/// <summary>
		/// The base mode is the last list entry. Setting it replaces that entry, or adds one when
		/// the list is empty, and leaves any pushed temporary modes in front of it untouched.
		/// </summary>
		private ScaleAdjustmentMode BaseAdjustmentMode {
			get {
				lock (AdjustmentModeLock) {
					return _AdjustmentModes.LastOrDefault() ?? ScaleAdjustmentModes.None;
				}
			}
			set {
				lock (AdjustmentModeLock) {
					if (_AdjustmentModes.Count > 0) {
						_AdjustmentModes.RemoveAt(_AdjustmentModes.Count - 1);
					}
					_AdjustmentModes.Add(value);
				}
			}
		}
		/// <summary>
		/// Reads and replaces the first entry, which is the base mode itself when nothing is pushed
		/// and the newest temporary mode otherwise. The graph's max y is adjusted for the value on
		/// every set, even when the same instance is assigned.
		/// </summary>
		public ScaleAdjustmentMode AdjustmentMode {
			get {
				lock (AdjustmentModeLock) {
					return _AdjustmentModes.SafeEntry(0, ScaleAdjustmentModes.None);
				}
			}
			set {
				lock (AdjustmentModeLock) {
					if (_AdjustmentModes.Count == 0) {
						_AdjustmentModes.Add(value);
					} else if (!ReferenceEquals(value, _AdjustmentModes[0])) {
						_AdjustmentModes.RemoveAt(0);
						_AdjustmentModes.Insert(0, value);
					}
				}
				GraphInfo.AdjustMaxYForSameScale(value);
			}
		}
		/// <summary>
		/// Inserting at the front makes the temporary mode active without touching the base: the
		/// list [MaxY] becomes [tempMode, MaxY].
		/// </summary>
		public void PushTemporaryScaleAdjustmentMode(ScaleAdjustmentMode tempMode) {
			lock (AdjustmentModeLock) {
				_AdjustmentModes.Insert(0, tempMode);
			}
		}
		/// <summary>
		/// Removes an entry only when at least two exist, so the base mode is never popped: [temp,
		/// MaxY] goes back to [MaxY], and a lone [MaxY] stays as it is.
		/// </summary>
		public void PopTemporaryScaleAdjustmentMode() {
			lock (AdjustmentModeLock) {
				if (_AdjustmentModes.Count >= 2) {
					_AdjustmentModes.RemoveAt(0);
				}
			}
		}
		public bool SameScaleXAndY {
			get {
				return AdjustmentMode.SameScaleXAndY();
			}
		}
		public ScaleAdjustmentMode GetScaleAdjustmentMode() {
			return AdjustmentMode;
		}

		/// <summary>
		/// Created on first read with a 400 × 400 size and bounds from -10 to 10 on both axes, so
		/// the bound properties below never see null.
		/// </summary>
		public GraphInfo GraphInfo {
			get {
				if (_GraphInfo == null) {
					var size = 400f;
					_GraphInfo = new GraphInfo(size, size, -10, 10, -10, 10);
				}
				return _GraphInfo;
			}
			set {
				_GraphInfo = value;
			}
		}
		public double XMin {
			get {
				return GraphInfo.XMin;
			}
			set {
				GraphInfo.XMin = value;
			}
		}
		public double XMax {
			get {
				return GraphInfo.XMax;
			}
			set {
				GraphInfo.XMax = value;
			}
		}
		public double YMin {
			get {
				return GraphInfo.YMin;
			}
			set {
				GraphInfo.YMin = value;
			}
		}
		public double YMid {
			get {
				return GraphInfo.YMid();
			}
			// Keeps the visible height and centers it on the new value: bounds of -10..10 (height
			// 20) with YMid = 5 become -5..15.
			set {
				var info = GraphInfo;
				var height = info.YMax - info.YMin;
				info.YMax = value + height / 2;
				info.YMin = value - height / 2;
			}
		}
		public double YMax {
			get {
				return GraphInfo.YMax;
			}
			set {
				GraphInfo.YMax = value;
			}
		}
		public double SetXMinWithMinimalCheck(double value) {
			return GraphInfo.SetXMinWithMinimalCheck(value);
		}
		public double SetXMaxWithMinimalCheck(double value) {
			return GraphInfo.SetXMaxWithMinimalCheck(value);
		}
		public double SetYMinWithMinimalCheck(double value) {
			return GraphInfo.SetYMinWithMinimalCheck(value);
		}
		public double SetYMaxWithMinimalCheck(double value) {
			return GraphInfo.SetYMaxWithMinimalCheck(value);
		}

		/// <summary>
		/// Axis strokes use 80% of the graphed-function proportion; hashmarks use the same value
		/// and gridlines use half of it.
		/// </summary>
		private float AxisStrokeWidthProportion {
			get {
				return LineStyle.GraphedFunctionStrokeWidthProportion * 0.8f;
			}
		}
		private float HashmarkWidthProportion {
			get {
				return AxisStrokeWidthProportion;
			}
		}
		private float GridlineWidthProportion {
			get {
				return AxisStrokeWidthProportion / 2;
			}
		}
		public int UserGraphLineProportionSetting { get; set; }
		public int BlackWhiteGraphLineProportionSetting { get; set; }
		public int NColoredGraphLines { get; set; }
		/// <summary>
		/// Scaled by the user's line-width setting through LineStyle.ProportionalFloatMinimum1.
		/// </summary>
		public float AxisStrokeWidth {
			get {
				var proportion = AxisStrokeWidthProportion;
				var setting = UserGraphLineProportionSetting;
				return LineStyle.ProportionalFloatMinimum1(proportion, setting, true, false);
			}
		}
		/// <summary>
		/// Gridlines are drawn at a fixed width of 1, whatever the line-width setting.
		/// </summary>
		public float GridLineStrokeWidth {
			get {
				return 1;
			}
		}
		public float HashmarkStrokeWidth {
			get {
				var proportion = HashmarkWidthProportion;
				var setting = UserGraphLineProportionSetting;
				return LineStyle.ProportionalFloatMinimum1(proportion, setting, true, false);
			}
		}
		public float GraphedFunctionStrokeWidth {
			get {
				return LineStyle.GraphedFunctionStrokeWidthForSetting(UserGraphLineProportionSetting);
			}
		}

		public PolarGraphSettings PolarGraphSettings { get; set; } = new PolarGraphSettings();
		public ParametricGraphSettings ParametricGraphSettings { get; set; } = new ParametricGraphSettings();
		public GraphBitmapSettings ScreenshotSettings { get; set; } = new GraphBitmapSettings();

		private object AdjustmentModeLock = new object();
		private List<ScaleAdjustmentMode> _AdjustmentModes { get; set; } = new List<ScaleAdjustmentMode>();

		public GraphSettings() {
		}
		/// <summary>
		/// Copies by saving the other settings into a temporary table and loading that table back,
		/// recursively. Everything DoPerformOperation handles, including the nested settings, is
		/// copied; anything else keeps this instance's defaults.
		/// </summary>
		public GraphSettings(GraphSettings other) : this() {
			var table = new KeyValueTable(new KeyValueTableInfo("temp"));
			other.SaveToTable(table, true, false);
			LoadFromTable(table, true);
		}

		/// <summary>
		/// The mode is passed as its string encoding, defaulting to Function's. Because the decoded
		/// mode is assigned through MyEquationsTabMode, notifications fire only if FromString
		/// returns a different instance.
		/// </summary>
		private void PerformEquationsTabModeOperation(DictionaryOperation op) {
			var encoding = MyEquationsTabMode?.GetEncoding();
			var newEncoding = op.PerformString(encoding, EquationsTabModeKey, EquationsTabModes.Function.GetEncoding());
			MyEquationsTabMode = EquationsTabModes.FromString(newEncoding);
		}

		/// <summary>
		/// Runs one operation over every persisted field in a fixed order. Going through the XMin
		/// to YMax properties puts the bounds into GraphInfo.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			BackgroundType = (GraphBackgroundType)op.PerformInt((int)BackgroundType, BackgroundTypeKey, 0);
			GridlinesType = (GridlineSpacing)op.PerformInt((int)GridlinesType, GridlinesTypeKey, 0);
			// Stored values above 1 are clamped to Far.
			if ((int)GridlinesType > 1) {
				GridlinesType = GridlineSpacing.Far;
			}
			PerformEquationsTabModeOperation(op);
			// Loading an empty table gives None (through the older-data path below), so None is
			// what the default check compares against; loads keep "" to find older data.
			var adjustmentDefault = op.OperationType == FlexibleDictionaryOperationType.Check ? ScaleAdjustmentModes.None.Serialize() : "";
			// Uses the base mode, so pushed temporary modes are never saved.
			var adjustmentString = op.PerformString(BaseAdjustmentMode?.Serialize(), ScaleAdjustmentModeKey, adjustmentDefault);
			// An empty string means older data that stored only the SameScaleXAndY flag: true maps
			// to MaxY and false to None. The old key is then cleared and the new key written, so
			// the next load takes the other branch.
			if (string.IsNullOrWhiteSpace(adjustmentString)) {
				var sameScale = op.PerformBool(false, SameScaleXAndYKey, false);
				BaseAdjustmentMode = sameScale ? ScaleAdjustmentModes.MaxY : ScaleAdjustmentModes.None;
				op.Target.SetValue(SameScaleXAndYKey, (GenericAttribute)null);
				op.Target.SetString(ScaleAdjustmentModeKey, BaseAdjustmentMode.Serialize());
			} else {
				BaseAdjustmentMode = ScaleAdjustmentModes.Deserialize(adjustmentString);
			}
			TrigHashmarks = op.PerformBool(TrigHashmarks, TrigHashmarksKey, true);
			XMin = op.PerformDouble(XMin, XMinKey, -10);
			XMax = op.PerformDouble(XMax, XMaxKey, 10);
			YMin = op.PerformDouble(YMin, YMinKey, -10);
			YMax = op.PerformDouble(YMax, YMaxKey, 10);
			LabelGraph = op.PerformBool(LabelGraph, LabelGraphKey, true);
			UserGraphLineProportionSetting = op.PerformInt(UserGraphLineProportionSetting, GraphLineWidthSettingKey, 0);
			// The default number of colored lines is the count of function equations the store
			// defines.
			var nEquations = UserExpressionStoreConstants.NEquations(UserExpressionType.Function, true);
			NColoredGraphLines = op.PerformInt(NColoredGraphLines, NColoredGraphLinesKey, nEquations);
			BlackWhiteGraphLineProportionSetting = op.PerformInt(BlackWhiteGraphLineProportionSetting, BlackWhiteGraphLineWidthSettingKey, 0);
			InequalityBoundaries = op.PerformBool(InequalityBoundaries, InequalityBoundariesKey, true);
			// The nested settings run on the same operation and therefore the same table.
			// ScreenshotSettings uses the same "LabelGraph" key string as this class and is
			// processed after LabelGraph is handled here.
			if (recursive) {
				var polar = PolarGraphSettings;
				var screenshot = ScreenshotSettings;
				polar.PerformOperation(op, recursive);
				ParametricGraphSettings.PerformOperation(op, recursive);
				screenshot.PerformOperation(op, recursive);
			}
		}
	}
	internal static class GraphSettingsAdditions {
		/// <summary>
		/// Only the label flag is copied; sizes and scale factors stay on the bitmap settings.
		/// </summary>
		public static void ApplyBitmapSettings(this GraphSettings gs, GraphBitmapSettings gbs) {
			gs.LabelGraph = gbs.LabelGraph;
		}
	}
	public class DefaultGraphLineStyleFactory : IGraphLineStyleFactory {
		/// <summary>
		/// Ten colors, cycled through by equation index.
		/// </summary>
		public static System.Collections.Generic.List<System.Drawing.Color> UserEquationColors = new System.Collections.Generic.List<System.Drawing.Color>()
	{
		System.Drawing.Color.FromArgb(255, 255, 43, 0),
		System.Drawing.Color.FromArgb(255, 0, 140, 255),
		System.Drawing.Color.FromArgb(255, 31, 144, 24),
		System.Drawing.Color.FromArgb(255, 157, 64, 171),
		System.Drawing.Color.FromArgb(255, 255, 127, 0),
		System.Drawing.Color.FromArgb(255, 255, 20, 127),
		System.Drawing.Color.FromArgb(255, 153, 102, 51),
		System.Drawing.Color.FromArgb(255, 0, 230, 230),
		System.Drawing.Color.FromArgb(255, 127, 127, 0),
		System.Drawing.Color.FromArgb(255, 127, 0, 127)
	};
		/// <summary>
		/// Wraps the index by the palette size, so index 12 picks entry 2.
		/// </summary>
		public static System.Drawing.Color GetGraphColorStatic(int equationIndex) {
			var list = UserEquationColors;
			int i = equationIndex % list.Count;
			return list[i];
		}
		/// <summary>
		/// Every equation gets thickness setting 0 and only the color varies; the background is
		/// ignored.
		/// </summary>
		public LineStyle GetLineStyle(int equationIndex, GraphBackgroundType bg) {
			var result = GetGraphColorStatic(equationIndex);
			return new LineStyle(0, result);
		}
	}
	public class GroupingGraphLineStyle : IGraphLineStyleFactory {
		public int NColored { get; set; }
		public int ThicknessSetting { get; set; }
		public int BlackWhiteThicknessSetting { get; set; }
		public GroupingGraphLineStyle(int nColored, int thicknessSetting, int blackWhiteThicknessSetting) {
			NColored = nColored;
			ThicknessSetting = thicknessSetting;
			BlackWhiteThicknessSetting = blackWhiteThicknessSetting;
		}
		/// <summary>
		/// Indexes up to and including NColored get palette colors, and higher ones get the
		/// background's suggested foreground color. With NColored at 3, index 3 is colored and
		/// index 4 is not.
		/// </summary>
		public System.Drawing.Color GetGraphColor(int equationIndex, GraphBackgroundType bg) {
			var result = equationIndex <= NColored ?
				DefaultGraphLineStyleFactory.GetGraphColorStatic(equationIndex) :
				bg.SuggestedForegroundColor();
			return result;
		}

		/// <summary>
		/// Uses the same cutoff as GetGraphColor, so colored lines take ThicknessSetting and the
		/// rest take BlackWhiteThicknessSetting.
		/// </summary>
		public int GetGraphLineThicknessUserSettingOrProxy(int equationIndex) {
			var result = equationIndex <= NColored ?
				ThicknessSetting :
				BlackWhiteThicknessSetting;
			return result;
		}

		public LineStyle GetLineStyle(int equationIndex, GraphBackgroundType bg) {
			var color = GetGraphColor(equationIndex, bg);
			var lineThickness = GetGraphLineThicknessUserSettingOrProxy(
				equationIndex: equationIndex
			);
			var result = new LineStyle(lineThickness, color);
			return result;
		}
	}
	public static class GraphLineStyles {
		public static IGraphLineStyleFactory Default { get; } = new DefaultGraphLineStyleFactory();
		/// <summary>
		/// A null window, or a window without graph settings, gets the default factory. Otherwise a
		/// grouping factory is built from a snapshot of the current values, so later changes to the
		/// settings need a new factory.
		/// </summary>
		public static IGraphLineStyleFactory ForWindow(IGetWindowModel window) {
			var gs = window?.GetGraphSettingsViaWM();
			var result = gs == null ?
				GraphLineStyles.Default :
				new GroupingGraphLineStyle(
					gs.NColoredGraphLines,
					gs.UserGraphLineProportionSetting,
					gs.BlackWhiteGraphLineProportionSetting
			);
			return result;
		}
	}

}
