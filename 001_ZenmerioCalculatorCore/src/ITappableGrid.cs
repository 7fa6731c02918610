/*
 * Receives a tap on a grid cell, given as one Point holding its column and row.
 */
using System.Drawing;

namespace Zenmerio.Calculator.Core
{
    public interface ITappableGrid
    {
        void CellTapped(Point columnAndRow);
    }
}
