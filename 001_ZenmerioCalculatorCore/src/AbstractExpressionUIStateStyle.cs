/*
 * Resolves the visual style of calculator expressions. Sheets answer each style question with a
 * nullable value, and the StyleSheetAdditions helpers turn a missing answer into the type's
 * default after a debug break, so callers can ask for a plain value. StyleSheets holds shared
 * sheet instances and builds composite sheets that chain, magnify or put a mutable layer in front
 * of another sheet. ExpressionStyleSheet links the general IStylable sheet interface to virtual
 * getters that take an expression state: each IStylable getter finds the state behind the target
 * and asks the per-state getter, which subclasses override one value at a time.
 * ExpressionUIStateAttributes is a clonable set of per-state settings whose properties, except
 * StyleSheet, all go through Handle methods of its attribute-dictionary base.
 */
using Zenmerio.Common.Maths;
using Zenmerio.Common;
using System.Drawing;
using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using System;
using System.Collections.Generic;
using Zenmerio.Common.Graphics;


namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Style settings for one expression state. Every property except StyleSheet forwards both get
    /// and set to a Handle pair in the base, so the values live in the base's attribute storage
    /// rather than in fields here.
    /// </summary>
    public class ExpressionUIStateAttributes : AttributeDictionaryOwner
    {
        /// <summary>
        /// Copy constructor that hands the source to the base. Clone,
        /// CloneExpressionUIStateAttributes and CloneOrNull all create their copies through it.
        /// </summary>
        public ExpressionUIStateAttributes(ExpressionUIStateAttributes cloneMe) : base(cloneMe)
        {
        }

        /// <summary>
        /// Returns the typed copy, so a caller holding only the base type still gets an
        /// ExpressionUIStateAttributes back.
        /// </summary>
        public override AttributeDictionaryOwner Clone()
        {
            return CloneExpressionUIStateAttributes();
        }

        public ExpressionUIStateAttributes()
        {
        }

        /// <summary>
        /// A plain auto-property, unlike the others. The copy constructor does not assign it, so a
        /// clone starts with StyleSheet null.
        /// </summary>
        public ExpressionStyleSheet StyleSheet { get; set; }

        /// <summary>
        /// The Q suffix marks a nullable result, as the note on the sheet getters below explains.
        /// </summary>
        public HorizontalAlignmentEnum? HorizontalAlignmentQ
        {
            get { return HandleGetHorizontalAlignmentQ(); }
            set { HandleSetHorizontalAlignmentQ(value); }
        }

        public VerticalAlignmentEnum? VerticalAlignmentQ
        {
            get { return HandleGetVerticalAlignmentQ(); }
            set { HandleSetVerticalAlignmentQ(value); }
        }

        public PCLFont Font
        {
            get { return HandleGetFont(); }
            set { HandleSetFont(value); }
        }

        public Color? TextColor
        {
            get { return HandleGetTextColorQ(); }
            set { HandleSetTextColorQ(value); }
        }

        public Color? BackgroundColor
        {
            get { return HandleGetBackgroundColorQ(); }
            set { HandleSetBackgroundColorQ(value); }
        }

        public ExpressionUIStateAttributes CloneExpressionUIStateAttributes()
        {
            var retval = new ExpressionUIStateAttributes(this);
            return retval;
        }

        /// <summary>
        /// A null argument gives null; any other argument gives a fresh copy made through the copy
        /// constructor.
        /// </summary>
        public static ExpressionUIStateAttributes CloneOrNull(ExpressionUIStateAttributes otherAttributes)
        {
            ExpressionUIStateAttributes retval = null;
            if (otherAttributes != null)
            {
                retval = otherAttributes.CloneExpressionUIStateAttributes();
            }
            return retval;
        }
    }

    /// <summary>
    /// A sheet keyed by the target it styles. Every getter may return null, and StyleSheetAdditions
    /// supplies non-null versions that unwrap these results.
    /// </summary>
    public abstract class StyleSheet<TTarget>
    {
        //Style sheets go bottom up. The leaf expression doesn't first try to get its style variables from the parent expression. The expression just tries to get its own settings. Then later, when the parent is rendered, the parent overrides the style settings from values contributed by its child elements. When the children are eventually measured and drawn, the style elements already will be updated correctly.

        public abstract HorizontalAlignmentEnum? GetHorizontalAlignmentQ(TTarget target);
        public abstract VerticalAlignmentEnum? GetVerticalAlignmentQ(TTarget target);
        public abstract Color? GetBackgroundColorQ(TTarget taget); //q is for question since all these methods return a nullable type
        public abstract PCLFont GetFontQ(TTarget target);
        public abstract Color? GetTextColorQ(TTarget target);
        public abstract ThicknessF? GetPaddingQ(TTarget target);

        public abstract void Apply(TTarget target);
        public abstract LineBreakMode? GetLineBreakModeQ(TTarget target);
    }

    public static class NullableAdditions
    {
        /// <summary>
        /// The value, or the type's default after a debug break when it is missing.
        /// </summary>
        public static T SafeWithCheck<T>(this T? value) where T : struct
        {
            // When a value is missing, the code calls the debug hook and then returns default(T)
            // instead of throwing. For example, a sheet that answers null for vertical alignment
            // yields the enum's default value.
            if (!value.HasValue)
            {
                Zenmerio.Common.Debugging.CommonDebug.NotFoundBreakPoint();
                return default(T);
            }
            return value.Value;
        }
    }

    /// <summary>
    /// Each extension asks the sheet's nullable getter for the target and unwraps the result with
    /// SafeWithCheck. A sheet that leaves a value unset therefore still produces a value, plus a
    /// debug break.
    /// </summary>
    public static class StyleSheetAdditions
    {
        public static HorizontalAlignmentEnum GetHorizontalAlignment<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionhorzalign = sheet.GetHorizontalAlignmentQ(target);
            var myalign = containingexpressionhorzalign.SafeWithCheck();
            return myalign;
        }

        public static VerticalAlignmentEnum GetVerticalAlignment<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionvertalign = sheet.GetVerticalAlignmentQ(target);
            var myalign = containingexpressionvertalign.SafeWithCheck();
            return myalign;
        }

        /// <summary>
        /// Reads the same GetPaddingQ as GetPadding below, so both return the same thickness for
        /// the same sheet and target.
        /// </summary>
        public static ThicknessF GetThickness<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionthickness = sheet.GetPaddingQ(target);
            var mythickness = containingexpressionthickness.SafeWithCheck();
            return mythickness;
        }

        public static Color GetTextColor<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressioncolor = sheet.GetTextColorQ(target);
            var mycolor = containingexpressioncolor.SafeWithCheck();
            return mycolor;
        }

        public static Color GetBackgroundColor<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressioncolor = sheet.GetBackgroundColorQ(target);
            var mycolor = containingexpressioncolor.SafeWithCheck();
            return mycolor;
        }

        public static PCLFont GetFont<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionfont = sheet.GetFontQ(target);
            var myfont = containingexpressionfont.SafeWithCheck();
            return myfont;
        }

        public static ThicknessF GetPadding<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionthickness = sheet.GetPaddingQ(target);
            var mythickness = containingexpressionthickness.SafeWithCheck();
            return mythickness;
        }

        public static LineBreakMode GetLineBreakMode<TTarget>(this StyleSheet<TTarget> sheet, TTarget target)
        {
            var containingexpressionlinebreakmode = sheet.GetLineBreakModeQ(target);
            var mylinebreakmode = containingexpressionlinebreakmode.SafeWithCheck();
            return mylinebreakmode;
        }

    }

    /// <summary>
    /// Most members are single instances created when the type is initialized and then shared by
    /// every caller. EquationListItem, Chained, Mutable, MutableCopy and Magnifying without a
    /// recycled sheet build a new sheet on each call.
    /// </summary>
    public static class StyleSheets
    {        private static ExpressionStyleSheet LastResort { get; } = new ExpressionStyleSheet();

        public static ExpressionStyleSheet CalculatorCurrentExpression { get; } =
            new CalculatorCurrentExpressionStyleSheet(Color.White, Color.FromArgb(51, 51, 51));

        public static ExpressionStyleSheet CalculatorInput { get; } = new CalculatorInputStyleSheet(Color.White, Color.Black);
        public static ExpressionStyleSheet CalculatorOutput { get; } = new CalculatorOutputStyleSheet(Color.White, Color.Black);

        public static ExpressionStyleSheet Equation { get; } = new EquationStyleSheet();

        public static ExpressionStyleSheet Matrix { get; } = new MatrixStyleSheet();

        public static ExpressionStyleSheet ComputedTriangleSolverField { get; } =
            new ComputedTriangleSolverFieldStyleSheet();

        public static ExpressionStyleSheet EnteredTriangleSolverField { get; } = new EnteredTriangleSolverFieldStyleSheet();
        public static ExpressionStyleSheet Monomial { get; } = new MonomialStyleSheet();
        public static ExpressionStyleSheet Table { get; } = new TableStyleSheet();
        public static ExpressionStyleSheet DatasetTopRow { get; } = new DatasetStyleSheet(true);
        public static ExpressionStyleSheet DatasetNotTopRow { get; } = new DatasetStyleSheet(false);

        public static ExpressionStyleSheet EquationListItem(System.Drawing.Color textColor)
        {
            return new EquationListItemStyleSheet(textColor);
        }

        /// <summary>
        /// The only access to the private LastResort instance, which is a plain
        /// ExpressionStyleSheet with the base defaults.
        /// </summary>
        public static ExpressionStyleSheet GetLastResort()
        {
            return LastResort;
        }

        public static IStyleSheet ListItem { get; } = new ListItemStyleSheet();

        public static IStyleSheet ListSectionTitle = new ListSectionTitleStyleSheet();

        public static IStyleSheet TextWithHint { get; } = new TextWithHintStyleSheet();

        public static IStyleSheet WhiteTextOnBlackBackground { get; } = new GenericTextStyleSheet(Color.White, Color.Black);

        public static IStyleSheet BlackTextOnWhiteBackground { get; } = new GenericTextStyleSheet(Color.Black, Color.White);

        public static IStyleSheet MenuItem { get; } = new MenuItemStyleSheet(Color.White, CommonColors.MenuBackground);

        /// <summary>
        /// Wraps the two sheets in a ChainedStyleSheet, in the order s1 then s2.
        /// </summary>
        public static IMutableStyleSheet Chained(IStyleSheet s1, IStyleSheet s2)
        {
            return new ChainedStyleSheet(new List<IStyleSheet>() { s1, s2 });
        }

        /// <summary>
        /// A null baseSheet gives null, even when recycleMe is supplied. Given recycleMe, the
        /// method overwrites its factor and inner-sheet delegate and returns that same object. A
        /// caller passing the same recycleMe twice, first with 1.5 and then with 2, ends up holding
        /// one sheet set to 2.
        /// </summary>
        public static MagnifiedStyleSheet Magnifying(float magnificationFactor, Func<IStyleSheet> baseSheet, MagnifiedStyleSheet recycleMe = null)
        {
            if (baseSheet == null)
            {
                return null;
            }
            else
            {
                if (recycleMe == null)
                {
                    return new MagnifiedStyleSheet(magnificationFactor, baseSheet);
                }
                else
                {
                    recycleMe.MagnificationFactor = magnificationFactor;
                    recycleMe.GetInner = baseSheet;
                    return recycleMe;
                }
            }
        }

        /// <summary>
        /// This overload wraps baseSheet in a lambda, and the lambda itself is never null, so the
        /// null-return branch above is not reached from here. A null baseSheet is instead captured
        /// and returned later whenever the delegate is called.
        /// </summary>
        public static MagnifiedStyleSheet Magnifying(float magFactor, IStyleSheet baseSheet, MagnifiedStyleSheet recycleMe = null) => Magnifying(magFactor, () => baseSheet, recycleMe);

        public static ChainedStyleSheet Chained(IStyleSheet s1, IStyleSheet s2, IStyleSheet s3)
        {
            return new ChainedStyleSheet(new List<IStyleSheet>() { s1, s2, s3 });
        }

        public static IMutableStyleSheet Mutable()
        {
            return new MutableStyleSheet();
        }

        /// <summary>
        /// Places a new, empty mutable sheet in front of baseSheet in a two-sheet chain.
        /// </summary>
        public static IMutableStyleSheet MutableCopy(IStyleSheet baseSheet)
        {
            return Chained(Mutable(), baseSheet);
        }
    }

    /// <summary>
    /// Base sheet with fixed defaults: centered text in the given colours (white on black unless
    /// the constructor says otherwise), no wrapping and the smallish editable font. Subclasses
    /// override single values, either per expression state or per stylable target and provider;
    /// the target-and-provider getters ask the per-state ones with the target's state.
    /// </summary>
    public class ExpressionStyleSheet : GenericTextStyleSheet
    {
        /// <summary>
        /// The default colours are white text on a black background.
        /// </summary>
        public ExpressionStyleSheet() : this(Color.White, Color.Black)
        {
        }

        public ExpressionStyleSheet(Color textColor, Color backgroundColor) : base(textColor, backgroundColor)
        {
        }

        /// <summary>
        /// The expression state styled: the target itself, or the model an element draws.
        /// </summary>
        protected static AbstractExpressionUIState StateOf(IStylable target) =>
            target as AbstractExpressionUIState ?? (target as IGetDrawerModel)?.GetDrawerModel() as AbstractExpressionUIState;

        /// <summary>
        /// Attaches this sheet to the state through SetStyleSheet.
        /// </summary>
        public virtual void Apply(AbstractExpressionUIState target)
        {
            target.SetStyleSheet(this);
        }

        /// <summary>
        /// Expression states go to the state-specific Apply, which subclasses can override. Any
        /// other stylable target falls back to GenericTextStyleSheet's handling.
        /// </summary>
        public override void Apply(IStylable target)
        {
            var state = target as AbstractExpressionUIState;
            if (state != null)
                Apply(state);
            else
                base.Apply(target);
        }

        /// <summary>
        /// Returns the colour stored by the base sheet, whatever the state. Subclasses override
        /// this method to vary the colour per state.
        /// </summary>
        public virtual Color? GetBackgroundColorQ(AbstractExpressionUIState taget)
        {
            return _BackgroundColor;
        }

        /// <summary>
        /// The provider argument is ignored. StateOf yields null for a target that is neither a
        /// state nor the drawer of one, and that null is passed on to the per-state getter.
        /// </summary>
        public override Color? GetBackgroundColorQ(IStylable target, IStylable provider) => GetBackgroundColorQ(StateOf(target));

        public virtual Color? GetTextColorQ(AbstractExpressionUIState target)
        {
            return _TextColor;
        }

        public override Color? GetTextColorQ(IStylable target, IStylable provider) => GetTextColorQ(StateOf(target));

        public virtual LineBreakMode? GetLineBreakModeQ(AbstractExpressionUIState target)
        {
            return LineBreakMode.None;
        }

        /// <summary>
        /// The same font for every state unless a subclass overrides this method.
        /// </summary>
        public virtual PCLFont GetFontQ(AbstractExpressionUIState target)
        {
            return PCLFonts.SmallishEditableExpressionFont;
        }

        /// <summary>
        /// The per-state font, multiplied by scale when one is given.
        /// </summary>
        public override CommonFont GetFontQ(IStylable target, IStylable provider, float scale = float.NaN)
        {
            var font = GetFontQ(StateOf(target));
            if (font == null)
                return null;
            var result = new CommonFont(font.PointSize, font.Bold, font.Italic);
            return float.IsNaN(scale) ? result : result.Times(scale);
        }

        /// <summary>
        /// Padding goes in the second and fourth slots and the other two are zero. For example, a
        /// 20-point font gives 0.2 × 20 = 4 in both slots. This relies on GetFontQ returning a font
        /// for the state, because PointSize is read directly.
        /// </summary>
        public virtual ThicknessF? GetPaddingQ(AbstractExpressionUIState target)
        {
            var myfont = GetFontQ(target);
            var padding = (0.2f*myfont.PointSize).RoundToFloat();
            var retval = new ThicknessF(0, padding, 0, padding);
            return retval;
        }

        /// <summary>
        /// Grids (matrices) take the matrix padding, everything else the non-matrix padding.
        /// </summary>
        public override ThicknessF GetPaddingQ(IStylable target, IStylable provider) =>
            StateOf(target) is AbstractExpressionUIStateGrid ? GetMatrixPadding(target, provider) : GetNonMatrixPadding(target, provider);

        /// <summary>
        /// Matrix and non-matrix padding both start from the same per-state padding, so a subclass
        /// can change one without the other. A null padding becomes ThicknessF.Zero.
        /// </summary>
        public virtual ThicknessF GetMatrixPadding(IStylable target, IStylable provider) => GetPaddingQ(StateOf(target)) ?? ThicknessF.Zero;

        public virtual ThicknessF GetNonMatrixPadding(IStylable target, IStylable provider) => GetPaddingQ(StateOf(target)) ?? ThicknessF.Zero;

        /// <summary>
        /// Centered both horizontally and vertically unless a subclass overrides these getters.
        /// </summary>
        public virtual HorizontalAlignmentEnum? GetHorizontalAlignmentQ(AbstractExpressionUIState target)
        {
            return HorizontalAlignmentEnum.Center;
        }

        public override HorizontalAlignmentEnum? GetHorizontalAlignmentQ(IStylable target, IStylable provider) => GetHorizontalAlignmentQ(StateOf(target));

        public virtual VerticalAlignmentEnum? GetVerticalAlignmentQ(AbstractExpressionUIState target)
        {
            return VerticalAlignmentEnum.Center;
        }

        public override VerticalAlignmentEnum? GetVerticalAlignmentQ(IStylable target, IStylable provider) => GetVerticalAlignmentQ(StateOf(target));

        public virtual Color GetGhostedTextColor(AbstractExpressionUIState target)
        {
            return Color.Gray;
        }

        /// <summary>
        /// Wraps the non-nullable gray from the per-state getter, so this base sheet always returns
        /// a ghosted colour.
        /// </summary>
        public override Color? GetGhostedTextColorQ(IStylable target, IStylable provider) => GetGhostedTextColor(StateOf(target));
    }
}
