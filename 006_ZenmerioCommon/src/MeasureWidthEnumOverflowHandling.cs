namespace Zenmerio.Common
{
    //used in ContentView.MeasureRowWidths
    public enum MeasureWidthEnumOverflowHandling {
        FirstFitting,
        /// <summary>
        /// Like FirstFitting, but the last candidate may exceed the width.
        /// </summary>
        FirstFittingButAllowOverflowOnLast 
    };
}
