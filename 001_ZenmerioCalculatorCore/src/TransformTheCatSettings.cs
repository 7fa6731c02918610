/*
 * Defines the eigenvector display styles and the per-mode cat transformation settings. A style is
 * shown with a name, classed as a unit circle or a unit square, and given a sign rule for each
 * eigenvector. TransformTheCatSettings reads and writes the determinant, eigenvector, cat name and
 * initial-position options by key. GlobalCalculatorSettings keeps one instance for linear mode and
 * one for affine mode, each nested under its own key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// The enum's integer value is what gets stored, so reordering the members changes what stored
    /// settings mean.
    /// </summary>
    public enum EigenvectorShowStyle { None, UnitCircleXPos, UnitCircleYPos, UnitCircleXNeg, UnitCircleYNeg, UnitSquareXPos, UnitSquareYPos,UnitSquareXNeg, UnitSquareYNeg };

    public static class EigenvectorShowStyleAdditions
    {
        /// <summary>
        /// The names follow the enum order one for one, so index i is the label for
        /// (EigenvectorShowStyle)i. Adding a style needs a matching entry at the same position.
        /// </summary>
        public static System.Collections.Generic.List<string> Names()
        {
            return new List<string>() { "Don't show", "unit circle (x≥0)", "unit circle (y≥0)", "unit circle (x≤0)", "unit circle (y≤0)",
                "unit square (x≥0)", "unit square (y≥0)", "unit square (x≤0)", "unit square (y≤0)"};
        }

        public static bool IsUnitCircle(this EigenvectorShowStyle style)
        {
            switch (style)
            {
                case EigenvectorShowStyle.UnitCircleXNeg:
                case EigenvectorShowStyle.UnitCircleXPos:
                case EigenvectorShowStyle.UnitCircleYNeg:
                case EigenvectorShowStyle.UnitCircleYPos:
                    return (true);
                default:
                    return (false);
            }
        }

        public static bool IsUnitSquare(this EigenvectorShowStyle style)
        {
            switch (style)
            {
                case EigenvectorShowStyle.UnitSquareXNeg:
                case EigenvectorShowStyle.UnitSquareXPos:
                case EigenvectorShowStyle.UnitSquareYNeg:
                case EigenvectorShowStyle.UnitSquareYPos:
                    return (true);
                default:
                    return (false);
            }
        }


        /// <summary>
        /// Returns whether an eigenvector should be negated to meet the style's sign rule. Only
        /// real parts are looked at, and the vector needs at least two entries. A zero in the main
        /// component is settled by the other component. For example, with XPos, (-1, 5) is flipped,
        /// and so is (0, -2), but (0, 2) is not. None returns null, so callers must check for it.
        /// </summary>
        public static Predicate<MathNet.Numerics.LinearAlgebra.Vector<System.Numerics.Complex>> ShouldReverseSign(this EigenvectorShowStyle style)
        {
            switch (style)
            {

                case EigenvectorShowStyle.UnitCircleXPos:
                case EigenvectorShowStyle.UnitSquareXPos:
                    // Circle and square styles with the same direction share one rule. They differ
                    // only in IsUnitCircle and IsUnitSquare.
                    return ((v) =>
                    {
                        return (v[0].Real < 0 || (v[0].Real == 0 && (v[1].Real < 0)));
                    });
                case EigenvectorShowStyle.UnitCircleXNeg:
                case EigenvectorShowStyle.UnitSquareXNeg:
                    return ((v) =>
                    {
                        return (v[0].Real > 0 || (v[0].Real == 0 && (v[1].Real > 0)));
                    });
                case EigenvectorShowStyle.UnitCircleYPos:
                case EigenvectorShowStyle.UnitSquareYPos:
                    return ((v) =>
                    {
                        return (v[1].Real < 0 || (v[1].Real == 0 && (v[0].Real < 0)));
                    });
                case EigenvectorShowStyle.UnitCircleYNeg:
                case EigenvectorShowStyle.UnitSquareYNeg:
                    return ((v) =>
                    {
                        return (v[1].Real > 0 || (v[1].Real == 0 && (v[0].Real > 0)));
                    });
                default:
                    return (null);
            }
        }
    }
    

    /// <summary>
    /// The operation reads or writes the four options under the public keys below. A missing cat
    /// name falls back to the first of CatBitmapPaths.CatNames.
    /// </summary>
    public class TransformTheCatSettings : DictionaryOperationTarget
    {
        public const string DeterminantKey = "Determinant";
        public const string EigenvectorsKey = "Eigenvectors";
        public const string LinearBitmapKey = "Cat";
        public const string InitialPositionKey = "InitialPosition";

        public bool ShowDeterminant { get; set; }

        public bool ShowInitialPosition { get; set; }

        public EigenvectorShowStyle EigenvectorVisibility { get; set; }

        public string CatName { get; set; }
        #region DictionaryOperationTarget
        /// <see cref="LocalStore.DoPerformOperation" />
        protected override void DoPerformOperation(DictionaryOperation op, bool recursive)
        {
            ShowDeterminant = op.PerformBool(ShowDeterminant, DeterminantKey, false);
            // Stored as its integer value, with None as the default.
            EigenvectorVisibility = (EigenvectorShowStyle)op.PerformInt((int)EigenvectorVisibility, EigenvectorsKey, (int)EigenvectorShowStyle.None);
            CatName = op.PerformString(CatName, LinearBitmapKey, CatBitmapPaths.CatNames().First());
            ShowInitialPosition = op.PerformBool(ShowInitialPosition, InitialPositionKey, false);
        }
        #endregion
    }

    internal static class IGetSettingsAdditions
    {
        /// <summary>
        /// Shortcut for the owner's GetSettings().GraphSettings.
        /// </summary>
        public static GraphSettings GS(this IGetSettings owner)
        {
            return owner.GetSettings().GraphSettings;
        }
    }
}
