/*
 * Holds shared ErrorWrapper instances for common failures, so callers get the same object on every
 * read instead of a new one.
 */
using JetBrains.Annotations;

namespace Zenmerio.Calculator.Core
{
    internal static class ErrorWrappers
    {
        [NotNull]
        private static ErrorWrapper _CyclicFunctionDefinitions;
        [NotNull]
        public static ErrorWrapper CyclicFunctionDefinitions => _CyclicFunctionDefinitions ?? (_CyclicFunctionDefinitions = new ErrorWrapper("Cyclic definitions detected!"));

        [NotNull]
        public static ErrorWrapper ProgrammerError { get; } = new ErrorWrapper(" Programmer error.  Please report!");

        public static ErrorWrapper ParseError { get; } = new ErrorWrapper("Parse error!");

        public static ErrorWrapper UserFunctionNotBoundToStore { get; } =
            new ErrorWrapper(Expressions.Parser.ErrorMessages.UserFunctionNotBoundToStore);
    }
}
