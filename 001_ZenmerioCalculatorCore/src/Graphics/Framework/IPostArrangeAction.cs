/*
 * A layout object holding a replaceable Action to run after arranging.
 */
using System;

namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface IPostArrangeAction : ILayout
    {
        Action PostArrangeAction { get; set; }
    }
}
