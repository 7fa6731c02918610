/*
 * Byte flags for key modifiers; AllButShift sets every bit except Shift's.
 */
using System;

namespace Zenmerio.Common.Actions
{
    [Flags]
    public enum KeyActionModifiers : byte
    {
        None = 0x0,
        Shift = 0x1,
        AllButShift = 0xfe
    }
}
