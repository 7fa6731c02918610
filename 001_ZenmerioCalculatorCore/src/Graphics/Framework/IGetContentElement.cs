/*
 * Lets an implementer hand out the element that holds its content.
 */
namespace Zenmerio.Calculator.Core.Graphics.Framework
{
    public interface IGetContentElement
    {
        IElement GetContentElement();
    }
}
