/*
 * Holds one shared list view model factory each for equations, game equations and calculator
 * history; each is created once when the class initializes and is reused by every caller.
 */
using Zenmerio.Common.Collections;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Graphics.ListView;
using Zenmerio.Calculator.Core.ListView.Factories;

namespace Zenmerio.Calculator.Core.ListView
{
    public static class CalculatorListViewModelFactories
    {
        public static IListViewModelFactory Equations { get; } = new EquationsListViewModelFactory();
        public static IListViewModelFactory Game { get; } = new GameEquationsListViewModelFactory();
        public static IListViewModelFactory CalculatorHistory { get; } = new CalculatorHistoryListViewModelFactory();
    }
}
