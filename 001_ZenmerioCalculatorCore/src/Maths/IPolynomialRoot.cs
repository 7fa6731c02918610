/*
 * Exposes a polynomial root's multiplicity as an integer, so callers can tell how many times the
 * root repeats without knowing its concrete type.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common;
using Zenmerio.Common.Graphics;

using System.Numerics;
using Zenmerio.Common.Graphics.Expressions;
using Zenmerio.Common.Graphics.Native;

using Zenmerio.Calculator.Core.Contexts;
using Zenmerio.Common.Commands;
using Zenmerio.Calculator.Core.Graphics;
using Zenmerio.Common.Graphics.ListView;

namespace Zenmerio.Calculator.Core.Maths
{
    public interface IPolynomialRoot
    {
        int GetMultiplicity();
    }
}
