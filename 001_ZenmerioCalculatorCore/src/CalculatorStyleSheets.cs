/*
 * Supplies the style sheets that calculator views use for expressions, input and output fields,
 * matrices, equations, triangle-solver fields, datasets and graph labels. A static class holds
 * shared sheets. Some are built at type initialization, some on first access, and small factories
 * wrap a single setting. A per-window sheet set exposes the same names; it falls back to the
 * shared sheets for input, output, light matrix and triangle-solver fields and leaves the rest
 * null until assigned. Extension methods reach that per-window set through a window's model, and a
 * list screen at the end builds the rows for getting and importing reference files.
 */
using System;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Graphics;
using System.Collections.Concurrent;
using System.Drawing;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core
{
	/// <summary>
	/// Shared style sheets used when a window supplies none of its own; CalculatorWindowStyleSheets
	/// falls back to these for input, output, matrix-list and triangle-solver fields.
	/// </summary>
	static class CalculatorStyleSheets
	{
		public static System.Drawing.Color DebugForegroundColor = System.Drawing.Color.White;
		/// <summary>
		/// Built once at type initialization. Graph label sheets are derived from it, so changing
		/// its colors or font affects every graph label created afterwards.
		/// </summary>
		public static IStyleSheet WhiteOnBlackExpression { get; } = new CalculatorCurrentExpressionStyleSheet(System.Drawing.Color.White, System.Drawing.Color.FromArgb(51, 51, 51));
		static IStyleSheet _CalculatorInput;
		static IStyleSheet _CalculatorOutput;
		public static IStyleSheet CalculatorInput
		{
			get
			{
				// Created on first read and then reused, so every later caller gets the same
				// white-on-black input sheet.
				if (_CalculatorInput == null)
					_CalculatorInput = new CalculatorInputStyleSheet(System.Drawing.Color.White, System.Drawing.Color.Black);
				return _CalculatorInput;
			}
		}
		public static IStyleSheet CalculatorOutput
		{
			get
			{
				if (_CalculatorOutput == null)
					_CalculatorOutput = new CalculatorOutputStyleSheet(System.Drawing.Color.White, System.Drawing.Color.Black);
				return _CalculatorOutput;
			}
		}
		/// <summary>
		/// Builds a graph label sheet starting from WhiteOnBlackExpression. It overrides the text
		/// color, sets the background to transparent so whatever lies behind the label shows
		/// through, and sets the font to the given point size.
		/// </summary>
		static IStyleSheet CreateGraphLabel(Tuple<System.Drawing.Color, int> tuple)
		{
			var (color, size) = tuple;
			var ss = WhiteOnBlackExpression.MutableCopyStyleSheet();
			ss.SetTextColor(color);
			ss.SetBackgroundColorQ(System.Drawing.Color.Transparent);
			ss.SetFont(new Zenmerio.Common.CommonFont(size));
			return ss;
		}
		/// <summary>
		/// Cache of graph label sheets keyed by color and whole point size. Tuple compares its
		/// items by value, so two requests with the same color and size resolve to the same entry.
		/// </summary>
		static readonly ConcurrentDictionary<Tuple<System.Drawing.Color, int>, IStyleSheet> GraphLabelStyleSheets = new ConcurrentDictionary<Tuple<System.Drawing.Color, int>, IStyleSheet>();

		public static IStyleSheet GraphLabelStyleSheet(System.Drawing.Color color, int pointSize)
		{
			// GetOrAdd keeps at most one sheet per key. Under concurrent first calls the factory
			// may run more than once, but only one result is stored and returned to every caller.
			return GraphLabelStyleSheets.GetOrAdd(Tuple.Create(color, pointSize), ci => CreateGraphLabel(ci));
		}

		public static IStyleSheet GraphLabelStyleSheet(System.Drawing.Color color, float pointSize)
		{
			// The cast truncates toward zero, so 11.2 and 11.7 both become 11 and share one cached
			// sheet; any size below 1 becomes 0.
			return GraphLabelStyleSheet(color, (int)pointSize);
		}

		public static IStyleSheet LightBackgroundCalculatorInput { get; } = new CalculatorInputStyleSheet(System.Drawing.Color.Black, System.Drawing.Color.White);
		public static IStyleSheet LightBackgroundCalculatorOutput { get; } = new CalculatorOutputStyleSheet(System.Drawing.Color.Black, System.Drawing.Color.White);
		public static IStyleSheet Equation { get; } = new EquationStyleSheet();
		/// <summary>
		/// Unlike the cached sheets above, each call builds a new sheet for the given text color.
		/// </summary>
		public static IStyleSheet EquationListItem(System.Drawing.Color textColor)
		{
			return new EquationListItemStyleSheet(textColor);
		}

		public static IStyleSheet MatrixDarkBackground { get; } = new MatrixStyleSheet(System.Drawing.Color.White, System.Drawing.Color.Black);
		public static IStyleSheet MatrixLightBackground { get; } = new MatrixStyleSheet(System.Drawing.Color.Black, System.Drawing.Color.White);
		public static IStyleSheet MatrixOverlay { get; } = new MatrixOverlayStyleSheet();
		static IStyleSheet _ComputedTriangleSolverField;
		public static IStyleSheet ComputedTriangleSolverField
		{
			get
			{
				if (_ComputedTriangleSolverField is null)
					_ComputedTriangleSolverField = new ComputedTriangleSolverFieldStyleSheet();
				return _ComputedTriangleSolverField;
			}
		}
		static IStyleSheet _EnteredTriangleSolverField;
		public static IStyleSheet EnteredTriangleSolverField
		{
			get
			{
				if (_EnteredTriangleSolverField is null)
					_EnteredTriangleSolverField = new EnteredTriangleSolverFieldStyleSheet();
				return _EnteredTriangleSolverField;
			}
		}
		public static IStyleSheet Monomial { get; } = new MonomialStyleSheet();
		public static IStyleSheet Table { get; } = new TableStyleSheet();
		public static IStyleSheet DatasetTopRow { get; } = new DatasetStyleSheet(topRow: true);
		public static IStyleSheet DatasetNotTopRow { get; } = new DatasetStyleSheet(topRow: false);


		public static IStyleSheet Padding(Func<IStylable, ThicknessF> getter)
		{
			return new PaddingStyleSheet(getter);
		}
		public static IStyleSheet BackgroundColorOnly(System.Drawing.Color color)
		{
			return new BackgroundColorStyleSheet(color);
		}
		/// <summary>
		/// The padding sheet is created once, but its getter lambda computes the inset each time it
		/// is invoked, from the main screen's measure of 0.02 inches at that moment. The stylable
		/// passed in is ignored.
		/// </summary>
		public static IStyleSheet FixedWidthElementPairLeftPadding { get; } = Padding(stylable => new ThicknessF(0, 0, Screen.MainScreen.ScreenInches(0.02f), 0));
		/// <summary>
		/// Combines the inset above with the common list-item sheet through StyleSheets.Chained.
		/// </summary>
		public static IStyleSheet FixedWidthElementPairLeft { get; } = StyleSheets.Chained(FixedWidthElementPairLeftPadding, StyleSheets.ListItem);
		/// <summary>
		/// The getter ignores its argument and returns a default ThicknessF for every stylable.
		/// </summary>
		public static IStyleSheet NoPadding { get; } = Padding(x => new ThicknessF());
		public static IStyleSheet TextColorOnly(System.Drawing.Color color)
		{
			return new TextColorStyleSheet(color);
		}
		public static IStyleSheet HorizontalAlignmentOnly(HorizontalAlignmentEnum align)
		{
			return new HorizontalAlignmentStyleSheet(align);
		}
		/// <summary>
		/// Builds a new sheet on each call: it starts from a red text-color-only sheet, then sets
		/// right alignment on the result.
		/// </summary>
		public static IStyleSheet CatDeterminantText()
		{
			var ss = TextColorOnly(System.Drawing.Color.Red).MutableCopyStyleSheet();
			ss.SetHorizontalAlignmentQ(HorizontalAlignmentEnum.Right);
			return ss;
		}
		public static IStyleSheet SystemOfEquations { get; } = new SystemOfEquationsContextStyleSheet(System.Drawing.Color.Black, System.Drawing.Color.White);
		public static IStyleSheet SystemOfEquationsSolutionEntry { get; } = new SystemOfEquationsSolutionEntryStyleSheet();
		/// <summary>
		/// The color is read from CalculatorColors once, at type initialization, so a later change
		/// to that value is not reflected in this sheet.
		/// </summary>
		public static IStyleSheet MatrixPivotEntry { get; } = TextColorOnly(CalculatorColors.MatrixPivotEntry);

		static WTF _WTF;
		public static WTF WTF
		{
			get
			{
				if (_WTF == null)
					_WTF = new WTF();
				return _WTF;
			}
		}
	}

	public class WTF
	{
	}
	/// <summary>
	/// Per-window set of style sheets. Most properties stay null until a window assigns them;
	/// input, output, matrix-list and triangle-solver fields fall back to the shared sheets.
	/// </summary>
	class CalculatorWindowStyleSheets : IGetWindowStyleSheets
	{
		/// <summary>
		/// Returns the instance itself, so an object that holds a window sheet set satisfies
		/// IGetWindowStyleSheets directly.
		/// </summary>
		public CalculatorWindowStyleSheets GetWindowStyleSheets()
		{
			return this;
		}
		public IStyleSheet WhiteOnBlackExpression { get; set; }
		static IStyleSheet _CalculatorInput;
		public IStyleSheet CalculatorInput
		{
			get
			{
				// A null backing value means nothing has been assigned, so the shared input sheet
				// is read and stored here. Assigning null later makes the next read fall back to
				// the shared sheet again.
				if (_CalculatorInput is null)
					_CalculatorInput = Zenmerio.Calculator.Core.CalculatorStyleSheets.CalculatorInput;
				return _CalculatorInput;
			}
			set => _CalculatorInput = value;
		}
		IStyleSheet _CalculatorOutput { get; set; }
		public IStyleSheet CalculatorOutput
		{
			get
			{
				// Same fallback as CalculatorInput: when no sheet has been assigned, the shared
				// output sheet is stored and returned.
				if (_CalculatorOutput is null)
					_CalculatorOutput = Zenmerio.Calculator.Core.CalculatorStyleSheets.CalculatorOutput;
				return _CalculatorOutput;
			}
			set => _CalculatorOutput = value;
		}
		public IStyleSheet Equation { get; set; }
		/// <summary>
		/// Any window setting is ignored; a new list item sheet is built on each call, just as the
		/// shared factory does.
		/// </summary>
		public IStyleSheet EquationListItem(System.Drawing.Color textColor)
		{
			return new EquationListItemStyleSheet(textColor);
		}
		public IStyleSheet Matrix { get; set; }
		/// <summary>
		/// Read-only and taken from the shared sheet when the instance is constructed, so every
		/// window gets the shared light matrix sheet.
		/// </summary>
		public IStyleSheet MatrixLightBackground { get; } = CalculatorStyleSheets.MatrixLightBackground;
		public IStyleSheet MatrixOverlay { get; set; }
		/// <summary>
		/// This property and EnteredTriangleSolverField always forward to the shared
		/// triangle-solver sheets and have no setter, so a window cannot override them.
		/// </summary>
		public IStyleSheet ComputedTriangleSolverField => CalculatorStyleSheets.ComputedTriangleSolverField;
		IStyleSheet _EnteredTriangleSolverField { get; set; }
		public IStyleSheet EnteredTriangleSolverField => CalculatorStyleSheets.EnteredTriangleSolverField;
		public IStyleSheet Monomial { get; set; }
		public IStyleSheet Table { get; set; }
		public IStyleSheet DatasetTopRow { get; set; }
		public IStyleSheet DatasetNotTopRow { get; set; }
		public IStyleSheet FixedWidthElementPairLeftPadding { get; set; }
		public IStyleSheet FixedWidthElementPairLeft { get; set; }
		public IStyleSheet SystemOfEquations { get; set; }
	}
	static class IGetWindowModelStyleSheetAdditions
	{
		/// <summary>
		/// Returns the model's sheet set when ReturningNullCheck on the model passes, and null
		/// otherwise.
		/// </summary>
		public static CalculatorWindowStyleSheets GetStyleSheetsViaWM(this IGetWindowModel window)
		{
			var windowModel = window.GetWindowModel();
			if (windowModel.ReturningNullCheck())
				return windowModel.GetWindowStyleSheets();
			else
				return null;
		}
		public static IStyleSheet GetWhiteOnBlackExpressionSSViaWM(this IGetWindowModel window)
		{
			// This accessor and the ones below read a single property of the set returned above.
			// That property may itself be null when the window never assigned it.
			return window.GetStyleSheetsViaWM().WhiteOnBlackExpression;
		}
		public static IStyleSheet GetCalculatorInputSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().CalculatorInput;
		}
		public static IStyleSheet GetCalculatorOutputSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().CalculatorOutput;
		}
		public static IStyleSheet GetEquationSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().Equation;
		}
		public static IStyleSheet GetEquationListItemSSViaWM(this IGetWindowModel window, System.Drawing.Color textColor)
		{
			return window.GetStyleSheetsViaWM().EquationListItem(textColor);
		}

		public static IStyleSheet GetMatrixSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().Matrix;
		}
		public static IStyleSheet GetMatrixListSSViaWM(this IGetWindowModel window)
		{
			// The matrix list uses the light-background matrix sheet, which a window cannot
			// replace.
			return window.GetStyleSheetsViaWM().MatrixLightBackground;
		}
		public static IStyleSheet GetSystemOfEquationsSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().SystemOfEquations;
		}
		public static IStyleSheet GetMatrixOverlaySSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().MatrixOverlay;
		}
		public static IStyleSheet GetTriangleSolverComputedSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().ComputedTriangleSolverField;
		}
		public static IStyleSheet GetTriangleSolverEnteredSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().EnteredTriangleSolverField;
		}
		public static IStyleSheet GetMonomialSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().Monomial;
		}
		public static IStyleSheet GetTableSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().Table;
		}
		public static IStyleSheet GetDatasetTopRowSSViaWM(this IGetWindowModel window)
		{
			return window.GetStyleSheetsViaWM().DatasetTopRow;
		}
		public static IStyleSheet GetDatasetNotTopRowSSViaWM(this IGetWindowModel window)
		{
			// Unlike the other accessors, this one returns null when the window has no sheet set.
			// Otherwise it hands the window's own sheet and the shared not-top-row sheet to
			// EmergencyBackup.
			var ss = window.GetStyleSheetsViaWM();
			if (ss is null)
				return null;
			return  AnyType.EmergencyBackup(ss.DatasetNotTopRow, CalculatorStyleSheets.DatasetNotTopRow);
		}
	}

	/// <summary>
	/// List screen titled "More Reference". Its rows offer a download, a link to the tool, and a
	/// section on importing reference files.
	/// </summary>
	public class GetMoreReferenceContext : ActionListScreenContext
	{
		public static IListItem DownloadListItem()
		{
			// The context is supplied as a lambda, so no download context is constructed while the
			// rows are being built.
			return ListItems.PushContext(new TextWithHint("Download"), () => new MathrefDownloadContext());
		}
		public override TitleBarInfo GetTitleBarInfo(bool tryHard)
		{
			return TitleBarInfos.FromTitles("More Reference");
		}
		public static IListItem GetToolListItem()
		{
			return ListItems.PushContext(DrawerModels.SettingsText("Get the tool"), () => WebScreenContexts.ContributeMathrefContext());
		}
		public static IListItem ImportSectionTitleListItem()
		{
			return ListItems.SectionTitle("Importing .mathref files");
		}
		public static IListItem MailListItem()
		{
			var text = DrawerModels.SettingsText("From email");
			// The resource provider is read when the item is built and captured by the lambda,
			// which passes the HTML resource name, that provider and the page title to
			// FromResourceFile.
			var provider = AppEnvironment.PlatformApp.ResourceProvider;
			return ListItems.PushContext(text, () => WebScreenContexts.FromResourceFile("Html.MathrefFromEmail.html", provider, "From email"));
		}
		public static IListItem WebListItem()
		{
			var text = DrawerModels.SettingsText("From the web");
			var provider = AppEnvironment.PlatformApp.ResourceProvider;
			return ListItems.PushContext(text, () => WebScreenContexts.FromResourceFile("Html.MathrefFromWeb.html", provider, "From the web"));
		}
		/// <summary>
		/// This is an iterator, so rows are produced only as the caller enumerates them. The
		/// platform rows are requested after the three fixed rows, on every enumeration.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IListItem> GetRowsForModel()
		{
			yield return DownloadListItem();
			yield return GetToolListItem();
			yield return ImportSectionTitleListItem();
			// Platform-specific import rows are yielded after the section title so they appear
			// beneath it; this context is passed along with the request.
			var items = CalculatorReferenceContextFunctions.Current.GetPlatformMoreReferenceContextListItems(this);
			foreach (var item in items)
			{
				yield return item;
			}
		}
	}
}
