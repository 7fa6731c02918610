/*
 * Three keyboard width categories: thin, medium and wide.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Keyboard
{
    public enum KeyboardWidth
    {
        Thin,
        Medium,
        Wide
    }
}
