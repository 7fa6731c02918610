/*
 * Draws one graph view: the grid, each graphed equation, mode-specific extras, the equation labels
 * and an options button, and it handles the touches and menu actions that change how the graph is
 * explored. Each draw of LocalDraw chooses the gridline style, has DrawGraph plot every equation
 * for the current equations tab and collect styled labels, and then lays those labels out so the
 * axis mark labels avoid them. The current Mode decides how touches are handled, what the options
 * button says and what extras are drawn. SetMode is the single path between modes, and it keeps
 * the trace line, the temporary scale adjustment and the button text in step. Quick draws during a
 * drag sample more coarsely, and SpeedTradeoff learns from the timing of each draw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Collections;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Native;
using Zenmerio.Common.Gestures;
using Zenmerio.Common.Notifications;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
public partial class GraphElement : GridlinesAndHashmarksWithPolarElement, ITraceableGraphElement, ILabeledGraphElement, IGraphElement, ISetDisplayMode
    {
/// <summary>
/// Adds the last image-save result to the top of the label list, but only for 10 seconds after the
/// save; after that the result is dropped so later draws stop checking it.
/// </summary>
public void PrependSaveResult(List<List<IExpressionUIState>> graphLabels)
{
    // Nothing happens unless the null check on the incoming list passes.
    if (graphLabels.ReturningNullCheck())
    {
        var result = LastSaveResult;
        if (result != null)
        {
            // For example, a result saved 4000 ms ago is shown, while one saved 12000 ms ago is
            // cleared.
            if (result.Time.MillisecondsBeforeNow() < 10000)
            {
                var stringResult = result.GetTextOnlyResult();
                var styledResult = this.CreateStyledGraphLabelStates(stringResult, GetAxesColor());
                // Index 0 puts the save message above every equation label.
                graphLabels.Insert(0, styledResult);
            }
            else
            {
                LastSaveResult = null;
            }
        }
    }
}

/// <summary>
/// The graph of the given settings and window; equationsToGraph picks the equations drawn, the
/// handler (held weakly) saves images, and cachePlots lets a new element reuse earlier plots.
/// </summary>
public GraphElement(IElement parent, Func<GraphSettings> gs, GraphInfo info, IGetWindowModel getStore,
    Func<GraphElement, List<UserEquation>> equationsToGraph, IHandleGraphImage handler,
    Dictionary<UserEquation, CoordSpacePlot> cachePlots = null, double maxHashmarks = 7.5, bool optionsButton = true)
    : base(parent, getStore, gs, info, maxHashmarks)
{
    // Order matters here: CreateOptionsButton reads both Mode (for its text) and HasOptionsButton,
    // so both are set before it runs, and the label holder exists before any draw arranges it.
    Mode = GraphElementModes.Default;
    EquationsToGraph = equationsToGraph;
    // The handler is held weakly, so ImageHandler yields null once the handler can no longer be
    // obtained.
    _ImageHandlerReference = handler == null ? null : new WeakReference<IHandleGraphImage>(handler);
    _CachePlots = cachePlots;
    HasOptionsButton = optionsButton;
    CreateLabelHolder();
    CreateOptionsButton();
}

/// <summary>
/// Called on each DrawGraph to get the equations to plot, so the set can change between draws.
/// </summary>
public Func<GraphElement, List<UserEquation>> EquationsToGraph { get; set; }

public bool HasOptionsButton { get; set; }

public GraphElementMode Mode { get; set; }
public GraphLabelHolderElement GraphLabelHolder { get; set; }
internal OptionsButtonElement OptionsButton { get; set; }
public GraphTraceElement TraceLine { get; set; }
/// <summary>
/// True while a drag is under way; TouchesMoved sets it and TouchesEnded clears it, and LocalDraw
/// passes it on as the quick-draw flag.
/// </summary>
public bool ShouldDrawQuickly { get; set; }

/// <summary>
/// Set by the graph screen context while it runs; a parse failure is labelled as one only then.
/// </summary>
public bool ContextIsRunning { get; set; }

/// <summary>
/// Chooses the sampling step for quick draws and learns from the time each plot took.
/// </summary>
public FunctionPlotterSpeedTradeoff SpeedTradeoff { get; set; } = new FunctionPlotterSpeedTradeoff();

/// <summary>
/// Where the label holder was last arranged; the mark labels keep out of it.
/// </summary>
public RectangleF LastKnownCombinedTopLeftLabelRect { get; set; }

/// <summary>
/// Weak link to the image handler; null when none was given.
/// </summary>
WeakReference<IHandleGraphImage> _ImageHandlerReference;

/// <summary>
/// Label strings kept for reuse by CreateGraphLabelAsText; a null pop makes a new one.
/// </summary>
readonly Stack<AttributedString> _RecycleAttributedStrings = new Stack<AttributedString>();

/// <summary>
/// Touch handling is delegated to the current mode, so it changes whenever SetMode changes Mode.
/// </summary>
public IGraphTouchHandler TouchHandler => Mode.GetTouchHandler();
public EquationsTabMode MyEquationsTabMode => GS().GetEquationsTabMode(false);
public UserExpressionType EquationsTabType => MyEquationsTabMode.ExpressionType;

/// <summary>
/// The trace line is null outside trace mode, and the options button is null when the element was
/// built without one.
/// </summary>
protected override IEnumerable<IElement> DoGetDefaultChildren()
{
    yield return TraceLine;
    yield return OptionsButton;
}

/// <summary>
/// Only the options button is placed here; the label holder and trace line are arranged by their
/// own methods.
/// </summary>
public override void UnadjustedArrangeChildren(SizeF internalSize)
{
    ArrangeOptionsButton(internalSize);
}

public override ElementType GetElementType() => ElementType.Plain;

/// <summary>
/// Arranges the label holder first so LastKnownCombinedTopLeftLabelRect is current before the axis
/// marks are labelled to avoid it.
/// </summary>
public override void LocalDraw(GraphicsContext g)
{
    ArrangeLabelHolder(false);
    CommonDebug.RecordOperation("Drawing graph", GraphInfo);
    // Evaluator caching is switched on only for the span of one draw and switched off right after
    // it.
    Calculator.Core.Expressions.User.UserExpressionEvaluator.EnableCaching();
    var quickDraw = ShouldDrawQuickly;
    LocalDraw(g, quickDraw);
    Calculator.Core.Expressions.User.UserExpressionEvaluator.DisableCaching();
}

/// <summary>
/// Moves between modes and keeps the dependent state in step: the trace line, the temporary scale
/// adjustment, any open modal and the options button text.
/// </summary>
public void SetMode(GraphElementMode mode, bool invalidate = true, bool removeModal = true)
{
    var oldMode = Mode;
    // Compared before assignment so that redrawing only on a real change can be decided later.
    var modeChanges = mode != oldMode;

    Mode = mode;

    // Any mode other than trace drops the trace line and its native view.
    if (mode.ModeType != GraphElementModeType.Trace)
    {
        RemoveTraceLine();
    }

    // Pops the temporary scale mode pushed by the independent-axes integral menu item, then
    // restores same-scale bounds.
    if (mode.ShouldClearScaleAdjustmentOnSet())
    {
        GetGraphSettings().PopTemporaryScaleAdjustmentMode();
        GetGraphSettings().AdjustmentMode.AdjustForSameScale(GraphInfo);
    }

    if (removeModal)
    {
        RemoveModalChild();
    }

    if (invalidate && modeChanges)
    {
        Invalidate(InvalidationType.FrameBackgroundDraw);
    }

    // Runs on every call, even when the mode is unchanged, so the button text always matches Mode.
    UpdateOptionsButton(true);
}

public Color GetMenuTitleTextColor() => Color.FromArgb(0xFF, 0x4D, 0xB2, 0xDA);

public Color GetMenuButtonTextColor() => Color.Black;

/// <summary>
/// Resets the window bounds and returns to default mode, which also redraws if the mode changed.
/// </summary>
public void ResetGraphBounds()
{
    GraphInfo.ResetBounds();
    SetMode(GraphElementModes.Default);
}


/// <summary>
/// Resolves the weak reference on each read; callers must allow for null.
/// </summary>
IHandleGraphImage ImageHandler
{
    get
    {
        IHandleGraphImage ret = null;
        var reference = _ImageHandlerReference;
        if (reference != null)
        {
            ret = reference.TryGetTarget<IHandleGraphImage>();
        }
        return ret;
    }
}

/// <summary>
/// Implicit and inequality-boundary plots kept per equation; it may be shared through the
/// constructor so another element can reuse plots.
/// </summary>
Dictionary<UserEquation, CoordSpacePlot> _CachePlots;

/// <summary>
/// Created lazily, so an element built without a cache gets its own empty dictionary on first use.
/// </summary>
Dictionary<UserEquation, CoordSpacePlot> CachePlots
{
    get
    {
        if (_CachePlots == null)
        {
            _CachePlots = new Dictionary<UserEquation, CoordSpacePlot>();
        }
        return _CachePlots;
    }
    set
    {
        _CachePlots = value;
    }
}

/// <summary>
/// Redraws the whole subtree when the background-colour notification fires.
/// </summary>
public void SetupNotifications()
{
    WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.UpdateBackgroundColor, () => { this.InvalidateAllTree(InvalidationType.FrameBackgroundDraw); });
}


/// <summary>
/// Close gridlines become far gridlines during a quick draw when the speed tradeoff asks for it;
/// every other setting passes through unchanged.
/// </summary>
public override GridlineSpacing GridlinesTypeForDrawType(bool quickDraw)
{
    var gridlinesType = GridlinesType;
    if (gridlinesType == GridlineSpacing.Close)
    {
        if (quickDraw && SpeedTradeoff.ForceFarGridlines)
        {
            gridlinesType = GridlineSpacing.Far;
        }
    }

    return gridlinesType;
}

/// <summary>
/// Picks trig hashmarks only on the functions tab, judged by the first equation that is set to
/// graph and parses; once such an equation is found, none after it is looked at.
/// </summary>
public HashmarkType GetHashmarkType()
{
    var retType = HashmarkType.Default;
    if (MyEquationsTabMode.ExpressionType == UserExpressionType.Function)
    {
        foreach (var eq in GetExpressionStore().YEquations)
        {
            if (eq.ShouldGraph)
            {
                var exp = eq.Expression;
                if (exp.ParseOutcome(null, StringLexFailureHandlings.ParseError).ParseSucceeded)
                {
                    var containsTrig = exp.ContainsTrig();
                    var trigHashmarks = GS().TrigHashmarks;
                    // If that first equation has no trig, or the trig-hashmark setting is off, the
                    // default type is kept.
                    if (!(containsTrig && trigHashmarks))
                    {
                        break;
                    }

                    var info = GraphInfo;
                    var width = info.XMax - info.XMin;
                    // The x distance of π radians in the current angle setting is used as the
                    // unit.
                    var circleX = TrigFunction.StaticRadToSettings(new Complex(Math.PI, 0), this).Real;
                    // With radians, circleX is about 3.1416, so trig hashmarks apply for window
                    // widths between about 1.257 and 157.08; a width of 20 qualifies and a width
                    // of 200 does not.
                    if (width > .4 * circleX && width < 50 * circleX)
                    {
                        retType = HashmarkType.Trig;
                    }

                    break;
                }
            }
        }
    }

    return retType;
}

/// <summary>
/// Draws a message in red at the top-left, inset 0.3 cm, in a font 1.15 times the smallish
/// expression font.
/// </summary>
public void DrawRedText(GraphicsContext g, string text)
{
    var bounds = this.Bounds();
    var insetMeasure = ThicknessF.ProportionalThicknessCM(.3f);
    var inset = bounds.Inset(insetMeasure);
    var font = ((CommonFont) CalculatorFonts.SmallishEditableExpressionFont()).Times(1.15f);
    var redText = AttributedStrings.CreateOrUpdate(text, font, Color.Red,
        HorizontalAlignmentEnum.Left, VerticalAlignmentEnum.Top, null);
    g.DrawTextFoo(redText, inset);
}

public void DrawNothingToGraphText(GraphicsContext g)
{
    var text = "No equations to graph! You can enter some on the equations tab.";
    DrawRedText(g, text);
}

public IGraphDrawExtra AfterDrawer => Mode.GetExtrasDrawer();

/// <summary>
/// Full drawing pass: grid, options text, equations, mode extras, label layout, axis mark labels
/// and, last, the equation labels on top.
/// </summary>
public void LocalDraw(GraphicsContext g, bool quickly)
{
    // A garbage collection is suggested only before full draws, not before each quick frame of a
    // drag.
    if (!quickly)
    {
        var appEnvironment = AppEnvironment.OperatingSystem;
        appEnvironment.SuggestGC();
    }

    var gs = GetGraphSettings();
    var tabType = gs.EquationsTabType;
    var equations = this.EquationsForExpressionType(tabType);
    var contentDrawn = false;

    // Any non-empty equation on the current tab counts as content.
    foreach (var e in equations)
    {
        if (!e.IsEmpty)
        {
            contentDrawn = true;
            break;
        }
    }

    if (!contentDrawn)
    {
        DrawNothingToGraphText(g);
        // An empty label list is prepared so that labels from an earlier draw disappear.
        this.PrepareGraphLabels(new List<List<IExpressionUIState>>(), true);
        return;
    }

    // Without an options button the user cannot leave a mode, so the element is forced back to
    // default without requesting another redraw.
    if (!HasOptionsButton)
    {
        SetMode(GraphElementModes.Default, false);
    }

    var gridlinesGeometry = GridlinesGeometry.Rectangular;
    // Polar graphs set to spider-web geometry get a spider-web grid. Everything else gets rectangular
    // gridlines.
    if (tabType == UserExpressionType.Polar && gs.PolarGraphSettings.GridlinesGeometry == GridlinesGeometry.SpiderWeb)
    {
        gridlinesGeometry = GridlinesGeometry.SpiderWeb;
    }

    var graphLabels = new List<List<IExpressionUIState>>();

    var hashmarksType = GetHashmarkType();
    var drawer = new GraphGridlinesAndHashmarksDrawerWithPolar(this);

    // Spider-web drawing runs the drawer steps one at a time (axes, x marks, marks, web) instead
    // of the combined rectangular Draw call; any other geometry throws.
    switch (gridlinesGeometry)
    {
        case GridlinesGeometry.Rectangular:
        {
            drawer.Draw(g, true, true, quickly, hashmarksType, this, this);
        }
            break;


        case GridlinesGeometry.SpiderWeb:
        {
            var angleMode = this.GetAngleModeViaWM();
            drawer.DrawAxes(g, gs);
            drawer.AddMarksX(g, hashmarksType, this);

            drawer.DrawMarks(g, gs);
            drawer.DrawSpiderWeb(g, angleMode, quickly);
        }
            break;

        default:
            throw new BreakingException();
    }

    var s = Arranged.Size;
    DrawOptionsText(g, s);
    // DrawGraph fills graphLabels as it plots, so the labels collected below always belong to this
    // draw.
    DrawGraph(g, quickly, graphLabels);

    var afterDraw = AfterDrawer;
    afterDraw.DrawExtra(g, this, graphLabels);

    // Whether labels are rebuilt after drawing, and whether that also happens during drags,
    // depends on the mode.
    var drawAfterGraph = Mode.ShouldDrawLabelsAfterGraphDraw();
    var updateDuringDrag = Mode.ShouldRecalculateLabelsDuringDrag();

    // A font scale of zero or less means labels cannot be sized, so they are not rebuilt.
    var canDrawTexts = GraphInfo.FontScaleFactor > 0;

    if (drawAfterGraph && canDrawTexts)
    {
        // During a quick drag frame the labels are kept as they were unless the mode wants them
        // updated live.
        if (updateDuringDrag || !quickly)
        {
            PrependSaveResult(graphLabels);
            this.PrepareGraphLabels(graphLabels, true);
        }
    }

    var labelMarksRect = LastKnownCombinedTopLeftLabelRect;
    // Mark labels are placed to keep out of the rectangle where the label holder was last
    // arranged, and the drawer is reset afterwards.
    drawer.LabelMarks(g, labelMarksRect);
    drawer.Reset();

    this.DrawGraphLabels(g);
}

/// <summary>
/// Called once from the constructor; ArrangeLabelHolder relies on GraphLabelHolder being non-null.
/// </summary>
public void CreateLabelHolder()
{
    var graphLabelHolder = new GraphLabelHolderElement(this);
    GraphLabelHolder = graphLabelHolder;
}

public int GetMaxLabels() => 10;

/// <summary>
/// Left inset of the label holder, 0.12 cm in screen units.
/// </summary>
public float GraphLabelX => ScreenAdditions.ScreenCM(Screen.MainScreen, .12f, true);

/// <summary>
/// Top inset of the label holder: 0.20 cm, plus one hashmark-label line height (ascent plus
/// descent) when YMax is zero or less.
/// </summary>
public float GraphLabelY
{
    get
    {
        var screenCm = ScreenAdditions.ScreenCM(Screen.MainScreen, .20f, true);
        if (GetGraphInfo().YMax <= 0)
        {
            var font = GraphGridlinesAndHashmarkStatics.GetHashmarkLabelFont(this);
            var textsizer = WJOperatingSystem.TS;
            var ascent = textsizer.Ascent(font);
            var descent = textsizer.Descent(font);
            var height = ascent + descent;
            screenCm += height;
        }

        return screenCm;
    }
}

/// <summary>
/// Lays out the label holder at the label inset with its measured size, only when it has no layout
/// yet or when redoIfArranged clears it first.
/// </summary>
public void ArrangeLabelHolder(bool redoIfArranged)
{
    IElement graphLabelHolder = GraphLabelHolder;
    if (redoIfArranged)
    {
        graphLabelHolder.ClearLayoutTree();
    }

    if (!graphLabelHolder.HasLayout)
    {
        var x = GraphLabelX;
        var y = GraphLabelY;
        graphLabelHolder.Measure(Arranged.Size);
        var size = graphLabelHolder.Measured;
        var labelRect = new RectangleF(x, y, size.Width, size.Height);
        graphLabelHolder.Arrange(labelRect);

        // Saved so the axis mark labels can avoid this area in the same draw.
        LastKnownCombinedTopLeftLabelRect = labelRect;

        // The first label may now reach under the options text, so its colour is recomputed.
        UpdateOptionsTextColor();
    }
}

/// <summary>
/// Space left for labels after subtracting twice each margin, and each margin is already twice the
/// inset; with GraphLabelX 10 and GraphLabelY 15, a 400 × 300 size gives 360 × 240.
/// </summary>
public SizeF GetLabelHolderMaxSize(SizeF mySize)
{
    var xMargin = 2 * GraphLabelX;
    var yMargin = 2 * GraphLabelY;
    return new SizeF(mySize.Width - 2 * xMargin, mySize.Height - 2 * yMargin);
}

/// <summary>
/// The default graph label font scaled by the current zoom's font factor.
/// </summary>
public CommonFont GetGraphLabelFont()
{
    var zoomScale = GetGraphInfo().FontScaleFactor;
    var font = ((CommonFont) CalculatorFonts.DefaultGraphLabelFont()).Times(zoomScale);
    return font;
}

/// <summary>
/// Reuses a pooled string when one is available; an empty pool yields null and CreateOrUpdate
/// builds a new string.
/// </summary>
public AttributedString CreateGraphLabelAsText(string text, Color color)
{
    var myFont = GetGraphLabelFont();
    var recycle = _RecycleAttributedStrings.PopOrNull();
    var ret = AttributedStrings.CreateOrUpdate(text, myFont, color, recycle);
    return ret;
}

/// <summary>
/// True when the first label's right edge, moved into this element's coordinates by the holder's
/// location, passes the options text start by more than 0.15 of the button font's point size.
/// </summary>
bool UseLightOptionsTextColor()
{
    var graphLabelHolder = GraphLabelHolder;
    var labels = graphLabelHolder.GetDefaultChildren();
    var ret = false;
    if (labels.Count() > 0)
    {
        var firstLabelRect = labels.ToList()[0].Arranged;
        var holderLabelRect = graphLabelHolder.Arranged;
        var firstLabelRectScreen = firstLabelRect.Plus(holderLabelRect.Location);

        var mySize = Arranged.Size;
        var textX = OptionsButtonEstimatedTextX(mySize);
        var fontSize = OptionsButton.AttributedText.GetFont(false).GetPointSize();
        const double kallDistFudge = 0.15;
        // For example, text starting at x 300 with a 20-point font gives a limit of 303, so a
        // label ending at 310 makes the options text light.
        ret = firstLabelRectScreen.Right > textX + fontSize * kallDistFudge;
    }

    return ret;
}

/// <summary>
/// Fades the options text (alpha 80 instead of 160) when labels run under it, and uses a lighter
/// teal on a black background.
/// </summary>
public void UpdateOptionsTextColor()
{
    if (HasOptionsButton)
    {
        var alpha = UseLightOptionsTextColor() ? 80 : 160;
        var backgroundType = BackgroundType;
        var darkBlue = backgroundType == GraphBackgroundType.Black ? Color.FromArgb(0, 155, 155) : Color.Teal;
        var c = Color.FromArgb(alpha, darkBlue);
        OptionsButton.AttributedText.SetTextColor(c);
    }
}

/// <summary>
/// Top-right corner at the button's measured size; the empty default rectangle is returned when
/// there is no button.
/// </summary>
public RectangleF OptionsButtonFrame(SizeF myAssigned)
{
    var button = OptionsButton;
    RectangleF ret = default(RectangleF);
    if (button != null)
    {
        var w = button.Measured.Width;
        var x = myAssigned.Width - w;
        var h = button.Measured.Height;
        ret = new RectangleF(x, 0, w, h);
    }

    return ret;
}

/// <summary>
/// Estimates where the centred button text begins: with a frame at x 400 and 100 wide holding text
/// 60 wide, the result is 420; this needs a non-null OptionsButton.
/// </summary>
public float OptionsButtonEstimatedTextX(SizeF myAssigned)
{
    var frame = OptionsButtonFrame(myAssigned);
    var at = OptionsButton.AttributedTextForDrawing(frame.Size);
    var buttonSize = WJOperatingSystem.TS.RawBoundingRectangle(at, true).Size;
    return frame.X + (frame.Width - buttonSize.Width) / 2;
}

public void ArrangeOptionsButton(SizeF assigned)
{
    if (HasOptionsButton)
    {
        var frame = OptionsButtonFrame(assigned);
        OptionsButton.Arrange(frame);
    }
}

/// <summary>
/// Closes whatever modal the window shows; nothing happens when there is no window.
/// </summary>
public void RemoveModalChild() =>
    this.GetWindow(false)?.RemoveModalChild();

/// <summary>
/// Detailed images are delegated to the image handler, and nothing happens when there is none.
/// </summary>
public void GenerateDetailedPng()
{
    RemoveModalChild();
    ImageHandler?.HandleGraphImage();
}

/// <summary>
/// The result of the last image save, shown as the top graph label for a while.
/// </summary>
IVisibleResult LastSaveResult { get; set; }

/// <summary>
/// Stores the save outcome, or the default when the task gives none, and redraws so
/// PrependSaveResult can show it.
/// </summary>
void FinishSave(Task<IVisibleResult> task)
{
    LastSaveResult = task.ResultOrDefault();
    Invalidate(InvalidationType.FrameBackgroundDraw);
}

/// <summary>
/// Repeats a detailed image using the saved screenshot settings and the live GraphInfo; the
/// continuation runs synchronously on the thread that completes the task.
/// </summary>
public void RepeatDetailedPng()
{
    RemoveModalChild();
    var info = GraphInfo;
    var gs = GetGraphSettings();
    GraphBitmaps.GenerateBitmap(gs.ScreenshotSettings, gs, info, this, this)
        .ContinueWith(t => { FinishSave(t); }, TaskContinuationOptions.ExecuteSynchronously);
}

/// <summary>
/// Quick images work from a copy of GraphInfo, so later panning does not affect the image being
/// made.
/// </summary>
public void GenerateQuickPng()
{
    RemoveModalChild();
    var info = new GraphInfo(GraphInfo);
    var gs = GetGraphSettings();
    GraphBitmaps.GenerateBitmap(GraphBitmapSettings.Inherited(), gs, info, this, this)
        .ContinueWith(t => { FinishSave(t); }, TaskContinuationOptions.ExecuteSynchronously);
}

/// <summary>
/// Same inherited settings and copied GraphInfo as the quick image, but the bitmap is emailed and
/// the result is returned directly.
/// </summary>
public IVisibleResult EmailQuickPng()
{
    RemoveModalChild();
    var info = new GraphInfo(GraphInfo);
    var gs = GetGraphSettings();
    return GraphBitmaps.EmailBitmap(GraphBitmapSettings.Inherited(), gs, info, this, this);
}

AttributedString CreateMenuButtonAttributedTitle(string title)
{
    CommonFont font = CalculatorFonts.MenuButtonFont();
    var red = GetMenuButtonTextColor();
    var attString = AttributedStrings.CreateOrUpdate(title, font, red, null);
    return attString;
}

ICommonMenuItem CreateMenuItem(string title, Action action) =>
    CommonMenuItems.Create(CreateMenuButtonAttributedTitle(title), action);

/// <summary>
/// A screen context is available only when the image handler is a GraphScreenContext; otherwise
/// this is null.
/// </summary>
GraphScreenContext GetGraphScreenContext() => ImageHandler as GraphScreenContext;

/// <summary>
/// Closes the current modal, builds the input modal for the screen context, and shows it after a
/// slight delay; nothing is shown without a context.
/// </summary>
void ShowDoubleInputModal(Func<GraphScreenContext, DoubleInputModalScreenContext> getModal)
{
    RemoveModalChild();
    var graphContext = GetGraphScreenContext();
    if (CommonDebug.ReturningNullCheck(graphContext))
    {
        var modal = getModal(graphContext);
        this.SlightDelay(() => { graphContext.ShowModal(modal); });
    }
}

/// <summary>
/// The ok callback receives the entered number together with the screen context; cancel is called
/// unchanged.
/// </summary>
public void ShowDoubleInputModal(string text, Action<GraphScreenContext, double> ok, Action cancel) =>
    ShowDoubleInputModal(graphContext =>
    {
        return DoubleInputModalScreenContext.New(graphContext, this,
            text, x => { ok(graphContext, x); }, cancel);
    });

/// <summary>
/// Cancelling the prompt returns the graph to default mode.
/// </summary>
void GetXForDerivatives() =>
    ShowDoubleInputModal("Derivative at x = ",
        (gc, x) => { gc.SetupForDerivatives(x); },
        () => SetMode(GraphElementModes.Default));

/// <summary>
/// Second step of the integral prompts: the lower bound, formatted with the current settings,
/// appears in the prompt text, and both bounds go to the context.
/// </summary>
void GetUpperXForDefiniteIntegrals(double lowerX)
{
    var lowerString = this.DisplayStringWithCurrentSettingsViaWM(lowerX);
    var upperPreString = $"from x= {lowerString} to ";
    ShowDoubleInputModal(upperPreString, (gc, x) => { gc.SetupForDefiniteIntegrals(lowerX, x); },
        () => SetMode(GraphElementModes.Default));
}

/// <summary>
/// The first prompt's modal is removed before the second prompt opens, so the two never stack.
/// </summary>
void GetLowerXForDefiniteIntegrals() =>
    ShowDoubleInputModal("Integral from x = ",
        (gc, x) =>
        {
            gc.RemoveModalChild();
            GetUpperXForDefiniteIntegrals(x);
        },
        () => SetMode(GraphElementModes.Default));

/// <summary>
/// Only default mode has a right-click menu; every other mode gets null.
/// </summary>
public override ICommonMenu GetLocalRightClickMenu()
{
    var selfMode = Mode;
    var modeType = selfMode.ModeType;
    ICommonMenu ret = null;

    switch (modeType)
    {
        case GraphElementModeType.Default:
        {
            ret = GetDefaultModeRightClickMenu();
        }
            break;
    }

    return ret;
}

/// <summary>
/// Builds the options menu, or returns null while the touch handler is interpreting touches.
/// </summary>
ICommonMenu GetDefaultModeRightClickMenu()
{
    var ret = default(ICommonMenu);
    if (!TouchHandler.IsInterpretingTouches())
    {
        var titleColor = GetMenuTitleTextColor();
        var font = CalculatorFonts.MenuButtonFont();
        var optionsTitle = AttributedStrings.CreateOrUpdate("Options", font, titleColor, null);
        var imageTitle = AttributedStrings.CreateOrUpdate("Generate image", font, titleColor, null);
        var calcTitle = AttributedStrings.CreateOrUpdate("Calculus", font, titleColor, null);
        var imageMenuButton = CreateMenuButtonAttributedTitle("Generate image");

        Action cancel = () => { RemoveModalChild(); };
        Action traceStart = () =>
        {
            SetMode(GraphElementModes.Trace(x => x), false);
        };

        // The snap distance is 0.5 for mouse-driven systems and 0.1 cm in screen units otherwise.
        var snap = WJOperatingSystem.Current.GenerallyUsesMouse()
            ? 0.5f
            : ScreenAdditions.ScreenCM(Screen.MainScreen, .1f, true);

        // Each analysis item enters trace mode with a different function that turns the touched x
        // into the traced x: snapping, or searching for roots, extrema or intersections.
        Action traceSnap = () =>
        {
            SetMode(GraphElementModes.Trace(x => Maths.GraphInfoLineAdditions.SnapX(GraphInfo, x, snap)), false);
        };
        Action findRoots = () =>
        {
            SetMode(GraphElementModes.Trace(x => SearchForRootsNear(x)), false);
        };
        Action findMinMax = () =>
        {
            SetMode(GraphElementModes.Trace(x => SearchForMinMaxNear(x)), false);
        };

        Action findIntersections = () =>
        {
            SetMode(GraphElementModes.Trace(x => SearchForIntersectionsNear(x)), false);
        };
        Action resetScreen = () => { ResetGraphBounds(); };
        Action writeScreenAsText = () => { GenerateDetailedPng(); };
        Action repeatScreen = () => { RepeatDetailedPng(); };
        Action quickImage = () => { GenerateQuickPng(); };
        Action findDerivative = () => { GetXForDerivatives(); };
        Action findIntegrals = () => { GetLowerXForDefiniteIntegrals(); };

        var quickTitle = CreateMenuItem("Quick", quickImage);

        var gs = GetGraphSettings();
        var imageSettings = gs.ScreenshotSettings;


        var detTitle = CreateMenuItem("Detailed", writeScreenAsText);
        var info = GetGraphInfo();
        var moddedInfo = imageSettings.CreateGraphInfo(gs, info);
        // The image size is shown after dividing by the screen-scale divisor; for example, a
        // divisor of 2 shows a 1000 × 800 image as 500 × 400.
        var screenScaleFactor = 1f / GraphBitmapSettings.DivideByScreenScaleMacOnly();
        var str =
            $"Repeat detailed ({(moddedInfo.WidthOnScreen * screenScaleFactor)} x {(moddedInfo.HeightOnScreen * screenScaleFactor)})";
        var repTitle = CreateMenuItem(str, repeatScreen);
        var cancelTitle = CreateMenuItem("Cancel", cancel);
        var imageItems = new List<ICommonMenuItem> { quickTitle, detTitle, repTitle, cancelTitle };

        var derivTitle = CreateMenuItem("Definition of derivative", findDerivative);

        List<ICommonMenuItem> derivativesItems;
        // With same-scale axes there are two integral choices; the independent one pushes a
        // temporary no-adjustment scale mode, which SetMode later pops.
        if (gs.SameScaleXAndY)
        {
            var independentTitle = CreateMenuItem("Definition of definite integral (X+Y independent)", () =>
            {
                gs.PushTemporaryScaleAdjustmentMode(ScaleAdjustmentModes.None);
                findIntegrals();
            });
            var sameScaleTitle = CreateMenuItem("Definition of definite integral (X+Y same scale)", findIntegrals);
            derivativesItems = new List<ICommonMenuItem> {derivTitle, independentTitle, sameScaleTitle, cancelTitle};
        }
        else
        {
            var integralTitle = CreateMenuItem("Definition of definite integral", findIntegrals);
            derivativesItems = new List<ICommonMenuItem> {derivTitle, integralTitle, cancelTitle};
        }

        // The repeat item is left out when the screenshot settings cannot make an image for this
        // graph.
        if (imageSettings.CanCreateImage(gs, info) == false)
        {
            imageItems.Remove(repTitle);
        }

        var imageMenu = CommonMenuItems.CreateSubmenu(imageMenuButton, imageTitle, imageItems.ToArray());
        var traceStartTitle = CreateMenuItem("Trace the graph", traceStart);

        // The snap step shown in the title is computed from the same snap distance the trace uses.
        double dx = info.SnapDX(snap);
        var traceSnapTitle = CreateMenuItem(String.Format("Trace w/snap ({0}x={1})", "Δ", dx.ToString()), traceSnap);
        var rootsTitle = CreateMenuItem("Find roots", findRoots);
        var minMaxTitle = CreateMenuItem("Find minima and maxima", findMinMax);
        var resetTitle = CreateMenuItem("Reset graph bounds", resetScreen);
        var intersectionTitle = CreateMenuItem("Find intersections", findIntersections);
        var calcSubmenuTitle = CommonMenuItems.CreateSubmenu(CreateMenuButtonAttributedTitle("Calculus"), calcTitle, derivativesItems.ToArray());

        var type = MyEquationsTabMode.ExpressionType;
        // The functions tab gets every tool (with Calculus added in the pro app), the guessing
        // game gets only tracing, reset and images, and other tabs get reset and images.
        switch (type)
        {
            case UserExpressionType.Function:
                var temp = new List<ICommonMenuItem>
                {
                    traceStartTitle,
                    traceSnapTitle,
                    rootsTitle,
                    intersectionTitle,
                    minMaxTitle,
                    resetTitle,
                    imageMenu
                };

                if (CalculatorAppEnvironment.IsProCalculator())
                {
                    temp.Add(calcSubmenuTitle);
                }

                temp.Add(cancelTitle);
                ret = optionsTitle.FromTitleAndItems(temp);
                break;

            case UserExpressionType.Guess_My_Function_Game:
                ret = optionsTitle.FromTitleAndItems(traceStartTitle, traceSnapTitle, resetTitle, imageMenu, cancelTitle);
                break;

            default:
                ret = optionsTitle.FromTitleAndItems(resetTitle, imageMenu, cancelTitle);
                break;
        }
    }

    return ret;
}


/// <summary>
/// Shows the default menu as a dimmed modal laid out over the whole window.
/// </summary>
void OptionsButtonPressedDefaultMode()
{
    var rightClickMenu = GetDefaultModeRightClickMenu();
    if (rightClickMenu != null)
    {
        var window = this.GetWindow(true);
        var menu = new MenuElement(window, rightClickMenu);
        var assigned = window.Bounds();
        menu.Layout(assigned);
        window.ShowModal(menu, ModalStyles.Dimmed);
    }
}

/// <summary>
/// Leaves any analysis mode without invalidating in SetMode or closing the modal, then refreshes
/// the button with a redraw.
/// </summary>
void OptionsButtonPressedNotDefaultMode()
{
    SetMode(GraphElementModes.Default, false, false);
    UpdateOptionsButton(true);
}

/// <summary>
/// In default mode the button opens the menu; in the six analysis modes it acts as Done; any other
/// mode does nothing.
/// </summary>
void OptionsButtonPressed()
{
    var modeType = Mode.ModeType;
    switch (modeType)
    {
        case GraphElementModeType.Default:
        {
            OptionsButtonPressedDefaultMode();
            break;
        }

        case GraphElementModeType.Trace:
        case GraphElementModeType.DefiniteIntegral:
        case GraphElementModeType.Derivative:
        case GraphElementModeType.MinMax:
        case GraphElementModeType.Roots:
        case GraphElementModeType.Intersections:
        {
            OptionsButtonPressedNotDefaultMode();
            break;
        }

        default:
            return;
    }
}

/// <summary>
/// Any mode type outside these seven throws BreakingException.
/// </summary>
public string OptionsButtonTextForMode(GraphElementMode mode)
{
    var modeType = mode.ModeType;
    switch (modeType)
    {
        case GraphElementModeType.Default:
        {
            return "Options";
        }

        case GraphElementModeType.Trace:
        case GraphElementModeType.DefiniteIntegral:
        case GraphElementModeType.Derivative:
        case GraphElementModeType.MinMax:
        case GraphElementModeType.Roots:
        case GraphElementModeType.Intersections:
        {
            // The leading spaces are part of the button text.
            return "   Done";
        }

        default:
            break;
    }

    throw new BreakingException();
}

public string OptionsButtonTextForCurrentMode
{
    get
    {
        var mode = Mode;
        return OptionsButtonTextForMode(mode);
    }
}

/// <summary>
/// Sets the text for the current mode and hides the button when the element has no options button.
/// </summary>
public void UpdateOptionsButton(bool invalidate)
{
    var text = OptionsButtonTextForCurrentMode;
    var button = OptionsButton;
    if (button != null)
    {
        button.Text = text;
        var hide = HasOptionsButton;
        button.SetIsHidden(!hide);
        if (invalidate)
        {
            Invalidate(InvalidationType.FrameBackgroundDraw);
            button.Invalidate(InvalidationType.FrameBackgroundDraw);
        }
    }
}

/// <summary>
/// Builds the button only when HasOptionsButton is set, with a minimum size of 0.3 × 0.6 inch; the
/// font is passed as a function rather than a fixed font.
/// </summary>
public void CreateOptionsButton()
{
    var hasButton = HasOptionsButton;
    if (hasButton)
    {
        var title = OptionsButtonTextForCurrentMode;
        var textColor = Color.FromArgb(140, Color.Teal);
        Func<CommonFont> textFont = () => CalculatorFonts.GraphOptionsButtonFont();
        var textAttString = AttributedStrings.CreateOrUpdate(title, textFont, textColor,
            HorizontalAlignmentEnum.Center, VerticalAlignmentEnum.Center, null);
        var uiButton = ButtonModels.Create(textAttString, null, () => OptionsButtonPressed());
        var graphButton = new OptionsButtonElement(this, uiButton);
        graphButton.MinHeight = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.3f);
        graphButton.MinWidth = ScreenAdditions.ScreenInches(Screen.MainScreen, 0.6f);
        OptionsButton = graphButton;
    }
}

/// <summary>
/// The button's text is drawn into the graph image itself, inside the fudge-adjusted frame.
/// </summary>
public void DrawOptionsText(GraphicsContext g, SizeF mySize)
{
    var hasButton = HasOptionsButton;
    if (hasButton)
    {
        var frame = OptionsButtonFrame(mySize);
        var button = OptionsButton;
        var rectToDrawInsteadOfFrame = button.AdjustRectByFudgeFactor(frame);
        IAttributedString attributedString = button.AttributedText;
        g.DrawTextFoo(attributedString, rectToDrawInsteadOfFrame);
    }
}


/// <summary>
/// Plots every equation to graph for the current tab, collects their labels into labelTexts, and
/// returns the sampling step used.
/// </summary>
public float DrawGraph(GraphicsContext g, bool quickly, List<List<IExpressionUIState>> labelTexts)
{
    var speedTradeoff = SpeedTradeoff;
    float dx;
    // Quick draws take the step proposed by the speed tradeoff; full draws always sample at step
    // 1.
    if (quickly)
    {
        dx = speedTradeoff.NextDX;
    }
    else
    {
        dx = 1;
    }

    var stopwatch = new Stopwatch();
    stopwatch.Start();

    var tabType = MyEquationsTabMode.ExpressionType;
    // Equations are fetched through EquationsToGraph, while the emptiness check in LocalDraw uses
    // EquationsForExpressionType.
    var equations = EquationsToGraph(this);
    var labels = new List<List<IExpressionUIState>>();
    var n = equations.Count;
    switch (tabType)
    {
        // Parametric equations come in x,y pairs and share the style of their pair index; with
        // four equations, pair (2,3) is drawn with style 1, then pair (0,1) with style 0.
        case UserExpressionType.Parametric:
        {
            for (var i = n - 2; i >= 0; i -= 2)
            {
                var xEquation = equations[i];
                var yEquation = equations[i + 1];
                if (xEquation.ShouldGraph && yEquation.ShouldGraph)
                {
                    var style = this.GetLineStyle(i / 2);
                    GraphParametricUserEquations(xEquation, yEquation, g, style, dx, labels);
                }
            }
        }
            break;


        // Descending loops draw the first equation last, so it ends up painted on top.
        case UserExpressionType.Complex_Parametric:
        {
            for (var i = n - 1; i >= 0; i--)
            {
                var eq = equations[i];
                if (eq.ShouldGraph)
                {
                    var style = this.GetLineStyle(i);
                    GraphComplexParametricUserEquation(eq, g, style, dx, labels);
                }
            }
        }
            break;

        case UserExpressionType.Implicit_Function:
        {
            for (var i = n - 1; i >= 0; i--)
            {
                var style = this.GetLineStyle(i);
                var eq = equations[i];
                if (eq.ShouldGraph)
                {
                    var lineType = GraphLineTypes.Solid;
                    // 2 << 4 is 32 divisions for each axis.
                    GraphImplicitFunction(eq, g, style, 2 << 4, 2 << 4, quickly, lineType, labels);
                }
            }
        }
            break;

        // Inequalities are filled in ascending order, and boundaries are drawn only on full draws
        // when the boundary setting is on and the continuity type gives a line type.
        case UserExpressionType.Inequality:
        {
            for (var i = 0; i < n; i++)
            {
                var eq = equations[i];
                var backgroundType = BackgroundType;
                if (eq.ShouldGraph)
                {
                    var color = UserExpressionStore.UserEquationFillColor(this, i, backgroundType);
                    GraphBoolean(eq, g, color, quickly);
                    var graphSettings = GetGraphSettings();
                    if (!quickly && graphSettings.InequalityBoundaries)
                    {
                        var lineType = InequalityBoundaryHelper.InequalityBoundaryLineType(eq.GetContinuityType());
                        if (lineType != null)
                        {
                            Func<UserEquation, XYEvaluationParameter, Func<double, double, double>>
                                boundaryFunctionGetter =
                                    (boundaryEq,
                                        param) => InequalityBoundaryHelper.BoundaryImplicitFunction(this, boundaryEq, param);
                            var style = this.GetLineStyle(i);
                            // A null label list stops boundary curves from adding labels of their
                            // own.
                            GraphImplicitFunction(eq, g, style, 2 << 4, 2 << 4, quickly, lineType,
                                null, boundaryFunctionGetter);
                        }
                    }
                }
            }
        }
            break;

        case UserExpressionType.Guess_My_Function_Game:
        {
            for (var i = 0; i < n; i++)
            {
                var eq = equations[i];

                if (eq.ShouldGraph)
                {
                    var style = this.GetLineStyle(i);

                    // Guessing-game labels go straight into labelTexts in equation order, so the
                    // shared labels list stays empty for this tab.
                    GraphUserEquation(eq, g, style, dx, labelTexts,
                        tabType);
                }
            }
        }
            break;


        default:
        {
            for (var i = n - 1; i >= 0; i--)
            {
                var eq = equations[i];
                if (eq.ShouldGraph)
                {
                    var style = this.GetLineStyle(i);


                    GraphUserEquation(eq, g, style, dx, labels
                        , tabType);
                }
            }
        }
            break;
    }

    // Labels gathered during the loops are added through AddReversed.
    labelTexts.AddReversed(labels);
    var elapsed = stopwatch.Elapsed;
    if (quickly)
    {
        // Timings go to the tradeoff so it can choose the next quick-draw step.
        speedTradeoff.StorePlotResult(dx, elapsed);
    }
    else
    {
        speedTradeoff.StoreFullPlotResult(elapsed);
    }

    return dx;
}

/// <summary>
/// Parses the equation, prepares the stroke, and builds its label, then plots it as a function or
/// polar curve for the given tab.
/// </summary>
public void GraphUserEquation(UserEquation equation, GraphicsContext g, LineStyle style, float dx,
    List<List<IExpressionUIState>> graphLabels,
    UserExpressionType tabType)
{
    // Evaluation parameters stay valid only inside this using block, which covers the plotting
    // calls.
    using (var nonChecking = EvaluationParameters.NonChecking())
    {
        var parseOutcome = equation.Expression.ParseOutcome(Calculator.Core.ExpressionStringHandlings.TryLex,
            StringLexFailureHandlings.ParseError);
        List<IExpressionUIState> texts = null;
        style.PrepareGraphicsContext(g, equation);

        // An empty expression produces neither a label nor a plot.
        if (parseOutcome.ExpressionWasEmpty == false)
        {
            if (parseOutcome.ParseFailed())
            {
                // The parse-error suffix is added only while the screen context is running.
                var failNote = ContextIsRunning ? " -- parse error" : "";
                texts =
                    ExpressionUIStateLists.Constant(
                        equation.FullDisplayNameWithValue() + failNote);
            }
            else
            {
                texts = equation.StyledExpressionUIStatesForGraph(this, style.StrokeColor);
                var functionGetter = equation.Function(this, nonChecking, false);
                // A parsed equation keeps its label even when no function can be built for it.
                if (functionGetter != null)
                {
                    switch (tabType)
                    {
                        case UserExpressionType.Function:
                        {
                            style.PrepareGraphicsContext(g, equation);
                            PlotFunction(functionGetter, g, dx);
                        }
                            break;

                        case UserExpressionType.Polar:
                        {
                            // Polar sampling is capped at a factor of 2; with dx 5 the interval
                            // count is halved rather than divided by 5.
                            var fudged = Math.Min(dx, 2f);
                            PlotPolar(functionGetter, g, style, fudged);
                        }
                            break;

                        case UserExpressionType.Guess_My_Function_Game:
                        {
                            style.PrepareGraphicsContext(g, equation);
                            PlotFunction(functionGetter, g, dx);
                        }
                            break;

                        default:
                        {
                            // Only the function, polar and game tabs reach this method; any other
                            // tab throws.
                            CommonDebug.UnexpectedInputBreakpoint();
                            throw new ArgumentException();
                        }
                    }
                }
            }
        }

        if (texts != null)
        {
            graphLabels.Add(texts);
        }
    }
}

/// <summary>
/// Both functions must exist before the pair is plotted and labelled; the y label is added before
/// the x label.
/// </summary>
public void GraphParametricUserEquations(UserEquation xEquation, UserEquation yEquation, GraphicsContext g, LineStyle style,
    float dx, List<List<IExpressionUIState>> graphLabels)
{
    using (var xgen = EvaluationParameters.NonChecking())
    {
        using (var ygen = EvaluationParameters.NonChecking())
        {
            var xFunction = xEquation.Function(this, xgen, true);
            var yFunction = yEquation.Function(this, ygen, true);
            if (xFunction != null && yFunction != null)
            {
                PlotParametric(xFunction, yFunction, g, style, dx);
                var color = style.StrokeColor;
                var xStyledText = xEquation.StyledExpressionUIStatesForGraph(this, color);
                var yStyledText = yEquation.StyledExpressionUIStatesForGraph(this, color);
                graphLabels.Add(yStyledText);
                graphLabels.Add(xStyledText);
            }
        }
    }
}

/// <summary>
/// Plots one complex function of t, using its real part as x and its imaginary part as y.
/// </summary>
public void GraphComplexParametricUserEquation(UserEquation equation, GraphicsContext g, LineStyle style, float dx,
    List<List<IExpressionUIState>> graphLabels)
{
    using (var ygen = EvaluationParameters.NonChecking())
    {
        var zFunction = equation.ComplexFunction(this, ygen, true);
        if (zFunction != null)
        {
            Func<double, double> xFunction = t => zFunction(t).Real;
            Func<double, double> yFunction = t => zFunction(t).Imaginary;
            PlotParametric(xFunction, yFunction, g, style, dx);
            var graphContext = this;
            var strokeColor = style.StrokeColor;
            var styledText = equation.StyledExpressionUIStatesForGraph(graphContext, strokeColor);

            graphLabels.Add(styledText);
        }
    }
}

/// <summary>
/// The boolean plot samples every 8 pixels when drawing quickly and every 2 otherwise.
/// </summary>
public void GraphBoolean(UserEquation equation, GraphicsContext g, Color color, bool quickly)
{
    using (var xygen = XYEvaluationParameter.GetOrCreate())
    {
        var boolFunction = equation.BoolFunction(this, xygen);
        if (boolFunction != null)
        {
            var ddx = quickly ? 8 : 2;
            PlotBoolean(boolFunction, g, color, ddx);
        }
    }
}

/// <summary>
/// Turns one path into screen line segments: a NaN point breaks the line, the next good point
/// starts a new sub-path, and the line type can skip segments.
/// </summary>
bool DrawPlotPath(GraphicsContext g, NonemptyPath path, GraphLineType lineType)
{
    var ret = false;
    var drawCount = 0;
    var oldScreenPoint = PointFAdditions.NaN;
    var prevIsNotNan = false;
    var info = GraphInfo;
    var points = path.Points;
    lineType.Reset();
    foreach (PointD point in points)
    {
        PointF screenPoint = info.ToScreen(point);
        var currIsNotNan = !screenPoint.IsNaN();
        if (currIsNotNan)
        {
            if (prevIsNotNan)
            {
                // Between two real points the line type decides whether to draw the segment or
                // only move.
                if (lineType.ShouldDraw(oldScreenPoint, screenPoint))
                {
                    g.LineTo(screenPoint);
                    drawCount++;
                    ret = true;
                }
                else
                {
                    g.MoveTo(screenPoint);
                }
            }
            else
            {
                g.MoveTo(screenPoint);
            }


            // Only real points become the previous point, so a NaN never reaches ShouldDraw.
            oldScreenPoint = screenPoint;
        }


        prevIsNotNan = currIsNotNan;
    }

    // The path is stroked only when at least one segment was added.
    if (ret)
    {
        g.DrawPath();
    }

    return ret;
}

/// <summary>
/// True when any path from the plot drew something.
/// </summary>
bool DrawFromModel(GraphicsContext g, CoordSpacePlot plot, GraphLineType lineType)
{
    var pathEnumeration = lineType.PathsForPlot(plot);
    var ret = false;
    foreach (var path in pathEnumeration)
    {
        if (DrawPlotPath(g, path, lineType))
        {
            ret = true;
        }
    }

    g.DrawPath();
    return ret;
}

/// <summary>
/// Plots the zero set of a two-variable function from a cached plot model and labels it only when
/// something was drawn and a label list was given.
/// </summary>
public void GraphImplicitFunction(UserEquation equation, GraphicsContext g, LineStyle style, int xDivisions,
    int yDivisions, bool quickly, GraphLineType lineType, List<List<IExpressionUIState>> graphLabels,
    Func<UserEquation, XYEvaluationParameter, Func<double, double, double>> bivarFunctionGetter = null)
{
    // By default the equation's own two-variable function is used; inequality boundaries pass a
    // getter of their own.
    if (bivarFunctionGetter == null)
    {
        bivarFunctionGetter = (eqn, parameter) => eqn.BivarFunction(this, parameter);
    }

    using (var xygen = XYEvaluationParameter.GetOrCreate(0, 0))
    {
        var defaultDisplayName = equation.DefaultDisplayName;
        var gInfo = GraphInfo;
        var bivarFunction = bivarFunctionGetter(equation, xygen);

        if (bivarFunction != null)
        {
            style.PrepareGraphicsContext(g, equation);
            var frame = GraphInfo.CoordSpaceFrame;
            var plots = CachePlots;
            var plot = plots.GetValueOrDefault(equation);
            // A new plot is made at 40 × 40 and cached under the equation, so later draws update
            // it instead of building another.
            if (plot == null)
            {
                plot = new CoordSpacePlot(this, equation, frame, 40, 40);
                plots[equation] = plot;
            }

            // Continuity levels below MaybeNotContinuous count as continuous, as in CoordSpacePlot.
            var knownToBeContinuous = equation.GetContinuityType() < ContinuityType.MaybeNotContinuous;
            // The cached plot is updated for the current frame on every draw, so panning or
            // zooming is reflected.
            plot.Update(bivarFunction, frame, 40, 40, quickly, knownToBeContinuous);

            var strokeWidth = GS().GraphedFunctionStrokeWidth;

            var drew = DrawFromModel(g, plot, lineType);
            if (drew && graphLabels != null)
            {
                var color = style.StrokeColor;
                var styledText = equation.StyledExpressionUIStatesForGraph(this, color);
                graphLabels.Add(styledText);
            }
        }
    }
}

/// <summary>
/// Settings from the graph screen context win; the base settings are used when there is no context.
/// </summary>
public override GraphSettings GetGraphSettings() =>
    GetGraphScreenContext()?.GetGraphSettings() ?? base.GetGraphSettings();

FunctionPlotter CreateFunctionPlotter() =>
    new FunctionPlotter(GraphInfo);

/// <summary>
/// The polar interval count is divided by the factor; for example, 1000 intervals with a factor of
/// 2 gives 500 steps, truncated to an integer.
/// </summary>
public void PlotPolar(Func<double, double> rFunc, GraphicsContext g, LineStyle style, float dThetaFactor)
{
    var plotter = CreateFunctionPlotter();
    var polarGraphSettings = GS().PolarGraphSettings;
    var tStart = polarGraphSettings.StartTheta;
    var tEnd = polarGraphSettings.EndTheta;
    var nSteps = polarGraphSettings.NIntervals;
    plotter.PlotPolar(g, rFunc, tStart, tEnd, (int) (nSteps / dThetaFactor), style, this);
}

/// <summary>
/// Same interval scaling as polar, over the parametric t range.
/// </summary>
public void PlotParametric(Func<double, double> xFunc, Func<double, double> yFunc, GraphicsContext g, LineStyle style,
    float dtFactor)
{
    var plotter = CreateFunctionPlotter();
    var parametricGraphSettings = GS().ParametricGraphSettings;
    var tStart = parametricGraphSettings.TStart;
    var tEnd = parametricGraphSettings.TEnd;
    var nSteps = parametricGraphSettings.NIntervals;
    plotter.PlotParametric(g, xFunc, yFunc, tStart, tEnd, (int) (nSteps / dtFactor), style);
}

public void PlotBoolean(Func<double, double, bool> function, GraphicsContext g, Color color, int dx)
{
    var plotter = CreateFunctionPlotter();
    var backgroundType = BackgroundType;
    plotter.PlotBoolean(g, function, dx, color, backgroundType);
}

/// <summary>
/// Detaches the trace view from the native container and clears the reference so SetupTraceLine
/// builds a new one next time.
/// </summary>
void RemoveTraceLine()
{
    IElement traceLine = TraceLine;
    if (traceLine != null)
    {
        this.GetNativeContainerElement()
            .RemoveNativeChild(traceLine);
        TraceLine = null;
    }
}

/// <summary>
/// Rebuilds the trace labels and circles: the x value first in the axes colour, then one label and
/// one circle for each equation that is on and gives a function.
/// </summary>
public void UpdateTraceLabelsAndCircles(float screenX, double mathX)
{
    var graphInfo = GraphInfo;
    var xLabelModel = new UserEquationTraceXModel(graphInfo, screenX, mathX, this);
    var xText = xLabelModel.XText;
    var axesColor = GetAxesColor();
    var xState = this.CreateStyledGraphLabelStates(xText, axesColor);
    var labels = new List<List<IExpressionUIState>> {xState};
    var type = EquationsTabType;
    var equations = this.EquationsForExpressionType(type);
    var n = equations.Count;
    var circles = TraceLine.Circles;
    circles.Clear();
    for (var i = 0; i < n; i++)
    {
        var equation = equations[i];
        if (equation.IsOn)
        {
            using (var eParam = EvaluationParameters.NonChecking())
            {
                if (equation.Function(this, eParam, true) != null)
                {
                    var eqLModel = new UserEquationTraceModel(this, equation, graphInfo, mathX);
                    var labelText = eqLModel.LabelText;
                    // Colour is chosen by equation index, so circles and labels match the
                    // equation's plotted line.
                    var color = UserExpressionStore.UserEquationColor(this, i);
                    var eqLState = this.CreateStyledGraphLabelStates(labelText, color);

                    labels.Add(eqLState);
                    var circle = new GraphTraceElementCircleModel(eqLModel.ScreenY, color);
                    circles.Add(circle);
                }
            }
        }
    }

    this.PrepareGraphLabels(labels, true);
}

/// <summary>
/// Centres the trace line on screenX at full height; with screenX 200 and width 20, it spans x 190
/// to 210.
/// </summary>
public void ArrangeTraceLine(float screenX, double mathX)
{
    IElement traceLine = TraceLine;
    if (traceLine != null)
    {
        traceLine.ClearLayout(true);
        var mySize = Arranged.Size;
        traceLine.Measure(mySize);
        var w = traceLine.Measured.Width;
        var h = mySize.Height;
        var traceRect = new RectangleF(screenX - w / 2, 0, w, h);
        traceLine.Arrange(traceRect);
        UpdateTraceLabelsAndCircles(screenX, mathX);
    }
}

/// <summary>
/// The first call creates the trace view, arranges it and adds it to the native container; later
/// calls only move it and redraw it.
/// </summary>
public void SetupTraceLine(double mathX)
{
    var screenX = GetGraphInfo().ToScreenX(mathX);
    var traceLine = TraceLine;
    if (traceLine == null)
    {
        traceLine = new GraphTraceElement(this, this);
        TraceLine = traceLine;
        ArrangeTraceLine(screenX, mathX);
        this.GetNativeContainerElement()
            .AddNativeChild(traceLine);
    }
    else
    {
        ArrangeTraceLine(screenX, mathX);
        traceLine.Invalidate(InvalidationType.FrameBackgroundDraw);
    }
}

/// <summary>
/// Search radius is 0.2 inch in screen units, truncated to an integer.
/// </summary>
public static int SearchMaxDX => (int)ScreenAdditions.ScreenInches(Screen.MainScreen, .2f);

/// <summary>
/// Root and intersection searches look within SearchMaxDX screen units of the touched x among the
/// current tab's equations.
/// </summary>
public double SearchForRootsNear(double mathX)
{
    var mode = MyEquationsTabMode;
    var info = GraphInfo;
    var equations = this.EquationsForExpressionType(mode.ExpressionType);
    var maxDX = SearchMaxDX;

    return Maths.NumericalMath.SearchForRootsNear(this, mathX, maxDX, info, equations);
}

public double SearchForIntersectionsNear(double x)
{
    var mode = MyEquationsTabMode;
    var info = GraphInfo;
    var equations = this.EquationsForExpressionType(mode.ExpressionType);
    var maxDX = SearchMaxDX;
    return Maths.NumericalMath.SearchForIntersectionsNear(this, x, maxDX, info, equations);
}

public double SearchForMinMaxNear(double mathX)
{
    var mode = MyEquationsTabMode;
    var info = GraphInfo;
    var equations = this.EquationsForExpressionType(mode.ExpressionType);
    var maxDX = SearchMaxDX;
    // The search covers the screen window around x, clamped to the view and the current y range,
    // using the graph's x step.
    var delta = info.XStep;

    var screenX = info.ToScreenX(mathX);
    // For example, screenX 10 with maxDX 30 gives leftX 0 instead of -20.
    var leftX = (float) Math.Max(screenX - maxDX, 0);
    var rightX = (float) Math.Min(screenX + maxDX, info.WidthOnScreen);

    var left = info.ToMathX(leftX);
    var right = info.ToMathX(rightX);
    var bottom = info.YMin;
    var top = info.YMax;
    var minmax = Maths.NumericalMath.SearchForMinMax(this, left, right, bottom, top, equations, mathX, delta);
    return minmax;
}


public override bool TouchesBegan(List<PointF> locationsOfSortedTouches)
{
    var handled = TouchHandler.TouchesBegan(locationsOfSortedTouches, out var needsInvalidate, this);
    if (needsInvalidate)
    {
        Invalidate(InvalidationType.FrameBackgroundDraw);
    }

    return handled;
}


/// <summary>
/// A move that needs a redraw switches to quick drawing until the touch ends.
/// </summary>
public override bool TouchesMoved(List<PointF> locationsOfSortedTouches)
{
    var handled = TouchHandler.TouchesMoved(locationsOfSortedTouches, out var needsInvalidate, this);
    if (needsInvalidate)
    {
        ShouldDrawQuickly = true;
        Invalidate(InvalidationType.FrameBackgroundDraw);
    }

    return handled;
}


/// <summary>
/// Redraws at full quality when needed, when the last quick step was coarser than 1, or when a
/// quick draw was running, then clears the quick flag so that redraw is a full one.
/// </summary>
public override bool TouchesEnded(List<PointF> locationsOfSortedTouches)
{
    var handled = TouchHandler.TouchesEnded(locationsOfSortedTouches, out var needsInvalidate, this);
    var dx = SpeedTradeoff.PrevDX;
    if (needsInvalidate || dx > 1 || ShouldDrawQuickly)
    {
        Invalidate(InvalidationType.FrameBackgroundDraw);
    }

    ShouldDrawQuickly = false;

    return handled;
}


/// <summary>
/// The invalidate flag is discarded, so a cancelled touch requests no redraw here.
/// </summary>
public override void TouchesCancelled(List<PointF> locationsOfSortedTouches) =>
    TouchHandler.TouchesCancelled(locationsOfSortedTouches, out var needsInvalidate);
}
}
