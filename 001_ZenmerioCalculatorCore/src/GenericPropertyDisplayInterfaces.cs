/*
 * Lets an IGetDisplay of a derived display type serve where a base display type is expected, by
 * wrapping it and casting each result as it is fetched.
 */
namespace Zenmerio.Calculator.Core
{
    public class IGetDisplayCasting<TChildDisplay, TParentDisplay> : IGetDisplay<TParentDisplay>
        where TChildDisplay : TParentDisplay
        where TParentDisplay : class
    {
        public IGetDisplayCasting(IGetDisplay<TChildDisplay> inner)
        {
            InnerGetDisplay = inner;
        }
        private IGetDisplay<TChildDisplay> InnerGetDisplay { get; set; }
        public TParentDisplay GetDisplay()
        {
            var innerDisplay = InnerGetDisplay.GetDisplay();
            // The constraint that the child type derives from the parent makes this an upcast, and
            // a null display passes through as null.
            var castedDisplay = (TParentDisplay)innerDisplay;
            return castedDisplay;
        }
    }
    public static class IGetDisplayAdditions
    {
        /// <summary>
        /// Both type arguments must be given explicitly, because C# cannot infer the parent type
        /// from the argument.
        /// </summary>
        public static IGetDisplay<TParentClass> CastToParentClass<TChildClass, TParentClass>(this IGetDisplay<TChildClass> innerGetDisplay)
            where TChildClass : TParentClass
            where TParentClass : class
        {
            var castedDisplay = new IGetDisplayCasting<TChildClass, TParentClass>(innerGetDisplay);
            return castedDisplay;
        }
    }
}
