/*
 * Runs the "Transform the Cat" screen, where a cat picture is drawn under a matrix the user
 * adjusts, in a linear or an affine mode. Above the cat sits a row reading x′,y′ = M·(x,y[,1]),
 * optionally followed by the matrix's determinant. Every edit to M calls TransformChanged, which
 * hands the new numeric matrix to the cat element, refreshes the determinant text and redraws.
 * Settings are kept separately per mode in the global settings; the Options button opens a
 * settings screen that edits that same object, and on resume the determinant row is added or
 * removed to match it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Common;
using System.Drawing.Drawing2D;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.ListPick;
using Zenmerio.Common.Maths;
using Zenmerio.Common.Maths.DisplayStrings;
using Zenmerio.Common.Contexts;
using Zenmerio.Common.Resources;
using Zenmerio.Calculator.Core.Expressions;
using InvalidationType = Zenmerio.Common.Graphics.InvalidationType;

namespace Zenmerio.Calculator.Core.Contexts
{
    /// <summary>
    /// The window model is read once from the window passed to the constructor, and GetWindowModel
    /// returns that stored instance.
    /// </summary>
    public abstract class TransformationExplorerContext : ScreenContext, IWindowScreenContext, IGetWindowModel
    {
        CalculatorWindowModel _WindowModel { get; set; }
        public CalculatorWindowModel GetWindowModel()
        {
            return _WindowModel;
        }

        public TransformationExplorerContext(IGetWindowModel window) : base()
        {
            this._WindowModel = window.GetWindowModel();
        }
    }

    partial class TransformTheCatContext : TransformationExplorerContext
    {
        /// <summary>
        /// Affine selects the initial matrix, whether the input vector ends in 1, which settings
        /// object is used and the titles.
        /// </summary>
        public bool Affine { get; set; }

        /// <summary>
        /// The row shown above the cat: x′,y′ = M·(x,y[,1]), then the determinant text when shown.
        /// </summary>
        public ExpressionUIStateList UpperExpressionState { get; set; }

        /// <summary>
        /// The adjustable matrix M inside UpperExpressionState.
        /// </summary>
        public MatrixExpressionUIState MatrixUIState { get; set; }

        /// <summary>
        /// Settings are looked up by mode, so the linear and affine screens each keep their own
        /// options.
        /// </summary>
        public TransformTheCatSettings GetSettings()
        {
            var affine = this.Affine;
            return GlobalCalculatorSettings.G.GetCatSettings(affine);
        }

        public override Color GetBackgroundColor()
        {
            return Color.FromArgb(255, 20, 235, 235);
        }


        public virtual TokenExpression GetInitialMatrix()
        {
            if (this.Affine)
            {
                return TokenExpressions.NonSquareIdentityMatrix(3, 2, true);
            }
            else
            {
                return TokenExpressions.IdentityMatrix(2, true);
            }
        }

        TransformableCatElement GetCatElement()
        {
            var containerElement = GetContainerElement();
            return containerElement.CatElement;
        }

        /// <summary>
        /// This is registered as the adjustable matrix's change callback. The cat's transform is
        /// set first, then the determinant text is rebuilt from the same matrix and the cat is
        /// redrawn.
        /// </summary>
        public void TransformChanged()
        {
            var math = this.GetMathMatrix();
            var catElement = GetCatElement();
            catElement.MathSpaceTransform = math;
            UpdateExpressionUIState(true);
            catElement.Invalidate(InvalidationType.Draw);
        }

        public MathNet.Numerics.LinearAlgebra.Matrix<double> GetMathMatrix()
        {
            return MatrixUIState.ToMathnetDoubleMatrix();
        }

        public bool GetShowDeterminant()
        {
            var affine = Affine;
            return GetSettings().ShowDeterminant;
        }

        /// <summary>
        /// The upper row holds the equation alone or the equation plus determinant text, so a count
        /// of 2 means the determinant is showing. The row is rebuilt only when that differs from
        /// the setting, e.g. after it was toggled on the settings screen.
        /// </summary>
        public override void OnResume()
        {
            bool should = GetShowDeterminant();
            var state = this.UpperExpressionState;
            var has = state is object && state.Count == 2;

            if (should != has)
            {
                UpdateExpressionUIState(false);
            }

            base.OnResume();
        }

        /// <summary>
        /// Index 0 of UpperExpressionState is the equation row and index 1 is the optional
        /// determinant text. The determinant uses only the top-left 2×2 entries, so in affine mode
        /// the extra entries are ignored. For M = [[2,1],[3,4]] it is 2·4 − 1·3 = 5, shown to two
        /// decimal places.
        /// </summary>
        public void UpdateExpressionUIState(bool invalidate)
        {
            var show = GetShowDeterminant();
            var state = UpperExpressionState;
            var has = state.Count == 2;


            if (show)
            {
                var text = has ? state[1] as TextExpressionUIState : null;
                var t = GetMathMatrix();
                var determinant = t[0, 0] * t[1, 1] - t[0, 1] * t[1, 0];
                var options = DecimalDisplayOptionsFactory.AlwaysDecimalWithPlaces(2);
                // Any existing text state is passed in as the previous state, and the style sheet
                // is applied only when none is set yet.
                text = TextExpressionUIStates.Constant($"Determinant: {determinant.DisplayString(options)}", text, false);
                if (!text.HasStyleSheet())
                    text.SetStyleSheet(CalculatorStyleSheets.CatDeterminantText());
                if (!has)
                {
                    state.Add(text);
                }
            }
            else if (has)
            {
                state.RemoveAt(1);
            }
            // A relayout is needed when the text was shown before or is shown now. When it is
            // absent both times, nothing changed and the layout is skipped.
            if (invalidate && (has || show))
            {
                var element = GetContentElement();
                element.ReLayoutInPlace();
            }
        }

        /// <summary>
        /// The as cast yields null when the cached element is not a
        /// TransformTheCatContainerElement.
        /// </summary>
        TransformTheCatContainerElement GetContainerElement()
        {
            return GetCacheElement() as TransformTheCatContainerElement;
        }

        /// <summary>
        /// Returns the encoded token text for the x′,y′ column on the left of the equation. It is
        /// virtual so subclasses can supply a different label.
        /// </summary>
        public virtual string GetEncodedPrimeVector()
        {
            return "{{\"x'\"}, {\"y'\"}}";
        }

        /// <summary>
        /// Encodes the input column vector. The affine form adds a trailing 1, so the matrix's
        /// extra column acts as a translation.
        /// </summary>
        public string EncodedXYVector()
        {
            var affine = this.Affine;
            if (affine)
            {
                return "{{x}, {y}, {1}}";
            }
            else
            {
                return "{{x}, {y}}";
            }
        }

        /// <summary>
        /// Replaces MatrixUIState with a fresh adjustable matrix built from GetInitialMatrix,
        /// without rebuilding UpperExpressionState.
        /// </summary>
        void CreateMatrix()
        {
            var tokenExpression = GetInitialMatrix();
            var theMatrix = ExpressionUIStateFactories.AdjustableMatrix(TransformChanged).SpecificFromToken(tokenExpression, this);
            MatrixUIState = theMatrix;
        }

        public TransformTheCatContext(IGetWindowModel window, bool affine) : base(window)
        {
            this.Affine = affine;
            this.CreateInitialExpressionUIState();
        }

        /// <summary>
        /// Elements are ordered primes, "=", M, (x,y) so the row reads x′,y′ = M·(x,y). The
        /// equation row is wrapped in an outer row so the determinant text can sit beside it at
        /// index 1. No relayout is requested because the constructor calls this before
        /// CreateElement has built any element.
        /// </summary>
        public ExpressionUIStateList CreateInitialExpressionUIState()
        {
            var tokenExpression = GetInitialMatrix();
            // Passing TransformChanged here is what ties every edit of the matrix to the cat
            // redraw.
            var theMatrix = ExpressionUIStateFactories.AdjustableMatrix(TransformChanged).SpecificFromToken(tokenExpression, this);
            this.MatrixUIState = theMatrix;

            var left = TokenExpression.Decode(this.EncodedXYVector());
            var leftExpression = ExpressionUIStateFactories.Matrix.SpecificFromToken(left, this);
            var mid = TextExpressionUIStates.Constant("=", null, true);
            var right = TokenExpression.Decode(GetEncodedPrimeVector());
            var rightExpression = ExpressionUIStateFactories.Matrix.SpecificFromToken(right, this);

            var inside = new ExpressionUIStateList(new List<IExpressionUIState> { rightExpression, mid, this.MatrixUIState, leftExpression }, ExpressionUIStateType.Row);

            var list = new ExpressionUIStateList(new List<IExpressionUIState> { inside }, ExpressionUIStateType.Row);


            var extra = 
                StyleSheets.Chained(CalculatorStyleSheets.HorizontalAlignmentOnly(HorizontalAlignmentEnum.Center),
                CalculatorStyleSheets.MatrixLightBackground)
                ;
            // Centring and the light matrix background are applied to the outer row, so they cover
            // the determinant text as well.
            list.SetStyleSheet(extra);
            this.UpperExpressionState = list;

            UpdateExpressionUIState(false);

            return list;
        }


        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            var which = this.Affine? "(Affine)" : "(Linear)";
            return new TitleBarInfo("Transform the Cat " + which, "Options", null);
        }

        /// <summary>
        /// The container is given the current mode's settings, the upper row and the numeric
        /// matrix, so it starts in step with the matrix editor.
        /// </summary>
        protected override IElement CreateElement()
        {
            bool affine = Affine;
            var rects = GetSettings();
            var x = UpperExpressionState;
            var m = GetMathMatrix();

            return new TransformTheCatContainerElement(null, this, rects, affine, x, m);
        }

        /// <summary>
        /// A major reload is forced before pushing the settings screen, so returning rebuilds the
        /// element with any changed settings such as the cat picture.
        /// </summary>
        public override void RightButtonPressed()
        {
            ForceMajorReloadNextResume();
            var settings = this.GetSettings();
            var affine = this.Affine;
            var cat = GetCatElement();
            var gi = cat?.GraphInfo;

            // The settings screen needs the cat's GraphInfo to size its previews, and it is pushed
            // only when ReturningNullCheck on that value passes.
            if (AnyType.ReturningNullCheck(gi))
            {
                var ctx = new TransformTheCatSettingsContext(this, settings, affine, gi);
                this.Push(ctx);
            }
        }

    }

    /// <summary>
    /// Edits the TransformTheCatSettings object it is given in place, which is the one the cat
    /// screen reads through GetSettings. Saving writes out the whole global settings table.
    /// </summary>
    class TransformTheCatSettingsContext : AbstractCalculatorSettingsScreenContext, ISave
    {
        public bool Affine { get; set; }
        public TransformTheCatSettings CatSettings { get; set; }

        public GraphInfo GraphInfo { get; set; }

        public TransformTheCatSettingsContext(IGetWindowModel window, TransformTheCatSettings cat, bool affine, GraphInfo graphInfo) : base(window)
        {
            Affine = affine;
            this.CatSettings = cat;
            this.GraphInfo = graphInfo;
        }

        public override IEnumerable<IListItem> GetRowsForModel()
        {
            var affine = Affine;
            var settings = CatSettings;
            
            // The getter and setter lambdas read and write the shared settings object directly, so
            // changes are visible to the cat screen without copying.
            yield return ListItems.Boolean(() => settings.ShowInitialPosition, b => settings.ShowInitialPosition = b, "Show Initial position");
            var catNames = CatBitmapPaths.CatNames().ToList();

            yield return ListItems.Boolean(() => settings.ShowDeterminant, b => settings.ShowDeterminant = b, "Determinant");

            {
                var provider = CatBitmapPaths.ResourceProvider;
                var sheet = StyleSheets.ListItem;
                List<IDrawerModel> list = new List<IDrawerModel>();
                // Each cat name gets a preview image sized by mapping its base math rectangle
                // through GraphInfo into screen units, paired with the name as text.
                foreach (string s in catNames)
                {
                    string path = CatBitmapPaths.FromName(s);
                    var mathRect = CatBitmapPaths.GetBaseMathRect(s);
                    var screenRect = GraphInfo.ToScreen(mathRect);
                    var size = screenRect.Size.MultiplyAndRound(1);

                    ImageDrawerModel drawerModel = DrawerModels.Image(path, provider, null, size);
                    TextElementModel textElementModel = DrawerModels.SettingsText(s, null);
                    var l = DrawerModels.List(sheet, drawerModel, textElementModel);
                    list.Add(l);
                }

                // The picker works on indices into catNames; when an index has no entry, setDrawer
                // stores the first cat name instead.
                int getDrawer() => catNames.SafeIndexOf(settings.CatName);
                void setDrawer(int n) => settings.CatName = catNames.SafeEntry(n, catNames[0]);
                var listModel = ListPickModels.FromDrawerModels(getDrawer, setDrawer, "Cat", list);

                // Affine mode shows a note about the implied "0 0 1" row instead of the
                // eigenvector picker.
                if (affine)
                {
                    yield return ListItems.Text("In the affine case, for determinant purposes, think of your matrix as having an additional row \"0 0 1.\"");
                }
                else
                {
                    var stringList = EigenvectorShowStyleAdditions.Names();
                    // Eigenvector visibility is stored as the enum's integer value, so the order
                    // of Names must match the enum's values.
                    int getDrawer2() => (int)settings.EigenvectorVisibility;
                    void SetDrawer2(int n) => settings.EigenvectorVisibility = (EigenvectorShowStyle)n;
                    var listModel2 = ListPickModels.FromStrings(getDrawer2, SetDrawer2, "Eigenvectors", stringList);
                    yield return ListItems.KeyValue(listModel2);

                }

                // The cat picker comes last in both modes.
                yield return ListItems.KeyValue(listModel);
            }
        }

        public override TitleBarInfo GetTitleBarInfo(bool tryHard)
        {
            string title;
            {
                var affine = Affine;
                var which = affine ? "(affine)" : "(linear)";
                title = "Cat settings " + which;
            }
            return TitleBarInfos.FromTitles(title);
        }

        public void SaveToTable()
        {
            GlobalCalculatorSettings.G.SaveToTable();
        }
    }
}
