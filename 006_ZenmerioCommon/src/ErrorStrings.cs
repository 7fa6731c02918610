/*
 * Shared error message texts: a generic error, a missing file, and the square root of a negative
 * number.
 */
namespace Zenmerio.Common
{
    public static class ErrorStrings
    {
        public const string Error = "Error";
        public const string MissingFile = "Oops, a file seems to be missing. Sorry about that!";
        public const string SquareRootOfNegativeNumber = "Square root of a negative number";
    }
}
