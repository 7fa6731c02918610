/*
 * Provides one shared PatternExpressionGenerator, built on first access from the bundled pattern
 * resource and returned unchanged afterwards.
 */
namespace Zenmerio.Calculator.Core.Maths.GuessMyFunctionGame
{
    using Zenmerio.Common;
    using Zenmerio.Common.Resources;

    /// <summary>
    /// Lazily creates the shared generator from the bundled pattern resource.
    /// </summary>
    public static class PatternExpressionGenerators
    {
        private static PatternExpressionGenerator _RandomExpressionGenerator { get; set; }

        public static PatternExpressionGenerator Generator
        {
            get
            {
                if (_RandomExpressionGenerator == null)
                {
                    // The second null check inside the named lock lets only the first of several
                    // racing callers read and parse the resource.
                    lock (StaticNamedLock.NamedObject("RandomExpressionGenerator"))
                    {
                        if (_RandomExpressionGenerator == null)
                        {
                            string resourceName = "GuessMyFunctionGame.FunctionGenerators.txt";
                            string input = ResourceProviderAdditions.GetResourceReader(AppType.ResourceProvider, resourceName, false, true).ReadToEnd();
                            // If reading or parsing throws, the field stays null and the next
                            // access tries again.
                            _RandomExpressionGenerator = new PatternExpressionGenerator(input);
                        }
                    }
                }
                return _RandomExpressionGenerator;
            }
        }
    }
}
