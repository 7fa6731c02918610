/*
 * Measures against an available size, and reports whether measuring is possible.
 */
using System.Drawing;

namespace Zenmerio.Common
{
    public interface IMeasure
    {
        void Measure(SizeF available);
        bool CanMeasure();
    }
}
