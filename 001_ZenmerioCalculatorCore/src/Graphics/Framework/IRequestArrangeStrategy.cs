/*
 * Lets an element be given the strategy used to arrange its children.
 */
using Zenmerio.Common.Graphics;
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface IRequestArrangeStrategy
    {
        void RequestArrangeStrategy(IChildArrangeStrategy strategy);
    }
}
