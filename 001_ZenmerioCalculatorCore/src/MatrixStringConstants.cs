/*
 * Holds fixed matrix strings: a label, the text stating the matrix is in reduced row echelon form,
 * and ten single-letter matrix names.
 */
namespace Zenmerio.Calculator.Core
{
    internal static class MatrixStringConstants
    {
        public const string MatrixString = "Matrix";

        public const string RowReductionComplete = "Matrix is in row reduced echelon form.";

        public static readonly string[] AllMatrixNames =
        {
            "A",
            "B",
            "C",
            "D",
            "F",
            "G",
            "H",
            "J",
            "K",
            "L"
        };
    }
}
