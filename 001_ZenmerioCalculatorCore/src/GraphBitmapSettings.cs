/*
 * Works out how large a graph image is and how much its fonts and lines are scaled, starting from
 * a base GraphInfo and using one of two modes. In OneScaleFactor mode a single factor scales the
 * base size, the fonts and the lines. In ManyChoices mode explicit pixel sizes are used, with
 * separate font and line factors. DoPerformOperation reads and writes these settings, and
 * CreateGraphInfo puts the resolved values into a copy of the base info before the graph's scale
 * adjustment mode adjusts it. Every drawing factor and size goes through
 * DivideByScreenScaleMacOnly, which cancels the screen scale on Mac.
 */
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common;
using Zenmerio.Common.UserData;
using Zenmerio.Common.Debugging;
using Zenmerio.Calculator.Core.Expressions;

namespace Zenmerio.Calculator.Core { 
	public class GraphBitmapSettings : DictionaryOperationTarget, IGetSetLabelGraph {
		public const string WidthOnScreenKey = "WidthOnScreen";
		public const string HeightOnScreenKey = "HeightOnScreen";
		public const string LabelGraphKey = "LabelGraph";
		public const string FontScaleFactorKey = "FontScaleFactor";
		public const string LineThicknessScaleFactorKey = "LineThicknessScaleFactor";

		public const string ModeKey = "GraphBitmapSettingsMode";
		public const string OneScaleFactorKey = "OneScaleFactorForThatMode";

		/// <summary>
		/// Any mode other than OneScaleFactor, including an unknown enum value, switches to
		/// OneScaleFactor.
		/// </summary>
		public void ToggleMode() {
			var curr = Mode;
			switch (curr) {
				case GraphBitmapSettingsMode.OneScaleFactor:
					Mode = GraphBitmapSettingsMode.ManyChoices;
					return;
				case GraphBitmapSettingsMode.ManyChoices:
				default:
					Mode = GraphBitmapSettingsMode.OneScaleFactor;
					return;
			}
		}
		public float FontScaleFactor { get; set; } = 1;

		public float OneScaleFactorForThatMode { get; set; } = 1;

		public float LineThicknessScaleFactor { get; set; } = 1;
		public GraphBitmapSettings() {
		}

		public GraphBitmapSettingsMode Mode { get; set; }

		/// <summary>
		/// A width and height of -1 are not positive, so in ManyChoices mode the resolve methods
		/// fall back to the base info's size.
		/// </summary>
		public static GraphBitmapSettings Inherited() {
			return new GraphBitmapSettings(-1, -1, true);
		}
		/// <summary>
		/// Zero sizes also fall back to the base size in ManyChoices mode, the same as Inherited.
		/// </summary>
		public static GraphBitmapSettings Empty() {
			return new GraphBitmapSettings(0, 0, true);
		}
		public GraphBitmapSettings(int width, int height, bool label) {
			WidthOnScreen = width; HeightOnScreen = height; LabelGraph = label;
		}
		public int WidthOnScreen { get; set; }
		public int HeightOnScreen { get; set; }
		private bool _LabelGraph { get; set; }
		public bool LabelGraph {
			get {
				return _LabelGraph;
			}
			set {
				_LabelGraph = value;
			}
		}
		/// <summary>
		/// Each Perform call reads or writes one key with the given default. Mode is stored as an
		/// int whose default, 0, is OneScaleFactor, the first enum member.
		/// </summary>
		protected override void DoPerformOperation(DictionaryOperation op, bool recursive) {
			WidthOnScreen = op.PerformInt(WidthOnScreen, WidthOnScreenKey, 0);
			HeightOnScreen = op.PerformInt(HeightOnScreen, HeightOnScreenKey, 0);
			LabelGraph = op.PerformBool(LabelGraph, LabelGraphKey, true);

			FontScaleFactor = op.PerformFloat(FontScaleFactor, FontScaleFactorKey, 1);
			OneScaleFactorForThatMode = op.PerformFloat(OneScaleFactorForThatMode, OneScaleFactorKey, 1);
			LineThicknessScaleFactor = op.PerformFloat(LineThicknessScaleFactor, LineThicknessScaleFactorKey, 1);
			Mode = (GraphBitmapSettingsMode)op.PerformInt((int)Mode, ModeKey, 0);
		}

		/// <summary>
		/// When an instance is passed in, it is loaded in place, so callers that hold it see the
		/// new values; otherwise a new instance is filled.
		/// </summary>
		public static GraphBitmapSettings LoadOrCreate(KeyValueTable table, GraphBitmapSettings recycleMe = null) {
			recycleMe = recycleMe ?? new GraphBitmapSettings();
			recycleMe.LoadFromTable(table, true);
			return recycleMe;
		}

		/// <summary>
		/// Multiplies the mode's font factor by the screen scale and then by the Mac divisor. With
		/// a factor of 1.5 and a scale of 2 the result is 3 elsewhere but 1.5 on Mac, where the
		/// scale cancels out.
		/// </summary>
		public float GetDrawingFontScaleFactor() {
			var tempResult = ResolveFontScaleFactor();
			var screenScale = Screen.MainScreen.Scale;
			var divideBy = DivideByScreenScaleMacOnly();
			var result = tempResult * screenScale * divideBy;
			return result;
		}

		public float ResolveFontScaleFactor() {
			switch (Mode) {
				case GraphBitmapSettingsMode.ManyChoices:
				default:
					return FontScaleFactor;
				case GraphBitmapSettingsMode.OneScaleFactor:
					return OneScaleFactorForThatMode;
			}
		}

		public float ResolveLineThicknessScaleFactor() {
			switch (Mode) {
				case GraphBitmapSettingsMode.ManyChoices: 
				default:
					return LineThicknessScaleFactor;
				case GraphBitmapSettingsMode.OneScaleFactor: 
					return OneScaleFactorForThatMode;
			}


		}

		public float GetDrawingLineThicknessScaleFactor() {

			var tempResult = ResolveLineThicknessScaleFactor();


			var screenScale = Screen.MainScreen.Scale;


			var divideBy = DivideByScreenScaleMacOnly();
			
			var result = tempResult * screenScale * divideBy;
			return result;
		}

		/// <summary>
		/// Returns 1/scale on Mac and 1 elsewhere; with a scale of 2 on Mac this is 0.5.
		/// </summary>
		public static float DivideByScreenScaleMacOnly() {
			var result = WJOperatingSystem.Current.IsMac() ? 1 / Screen.MainScreen.Scale : 1;
			return result;
		}

		/// <summary>
		/// In OneScaleFactor mode the base width is multiplied by the factor and the screen scale:
		/// 400 × 2 × 2 = 1600, or 800 on Mac after the divisor. In ManyChoices mode a positive
		/// WidthOnScreen is used, otherwise the base width, and either one is still divided by the
		/// scale on Mac.
		/// </summary>
		public float ResolveWidthOnScreen(GraphInfo baseInfo) {
			var result = 0f;
			switch (Mode) {
				case GraphBitmapSettingsMode.OneScaleFactor:
					result = baseInfo.WidthOnScreen * OneScaleFactorForThatMode * Screen.MainScreen.Scale;
					break;
				case GraphBitmapSettingsMode.ManyChoices:
				default: {
						if (WidthOnScreen > 0) {
							result = WidthOnScreen;
						} else {
							result = baseInfo.WidthOnScreen;
						}
					} break;
			}
			result *= DivideByScreenScaleMacOnly();
			return result;
		}
		/// <summary>
		/// Follows the same rules as ResolveWidthOnScreen, using the height values instead.
		/// </summary>
		public float ResolveHeightOnScreen(GraphInfo baseInfo) {
			var result = 0f;
			switch (Mode) {
				case GraphBitmapSettingsMode.OneScaleFactor:
					result = baseInfo.HeightOnScreen * OneScaleFactorForThatMode * Screen.MainScreen.Scale;
					break;
				case GraphBitmapSettingsMode.ManyChoices:
				default: {
						if (HeightOnScreen > 0) {
							result = HeightOnScreen;
						} else {
							result = baseInfo.HeightOnScreen;
						}
					} break;
			}

			result *= DivideByScreenScaleMacOnly();

			return result;
		}

		/// <summary>
		/// Copies the existing info, then overwrites the font factor, the line factor and both
		/// sizes. AdjustForSameScale runs last so that it sees the resolved sizes.
		/// </summary>
		public GraphInfo CreateGraphInfo(GraphSettings gs, GraphInfo existing) {
			var result = new GraphInfo(existing);
			var fontFactor = GetDrawingFontScaleFactor();

			result.FontScaleFactor = fontFactor;
			var lineFactor = GetDrawingLineThicknessScaleFactor();

			result.LineWidthScaleFactor = lineFactor;
			result.WidthOnScreen = ResolveWidthOnScreen(existing);
			result.HeightOnScreen = ResolveHeightOnScreen(existing);
			gs.AdjustmentMode.AdjustForSameScale(result);
			return result;
		}

		/// <summary>
		/// Builds the full info, including the scale adjustment, only to check that both resolved
		/// sizes are positive.
		/// </summary>
		public bool CanCreateImage(GraphSettings gs, GraphInfo baseInfo) {
			var info = CreateGraphInfo(gs, baseInfo);
			var result = info.WidthOnScreen > 0 && info.HeightOnScreen > 0;
			return result;
		}
		public enum GraphBitmapSettingsMode {
			OneScaleFactor,
			ManyChoices
		}

	}
}
