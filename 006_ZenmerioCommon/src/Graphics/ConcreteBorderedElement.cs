/*
 * A BorderedElement that can be created directly; its constructor passes null to the base
 * constructor.
 */
namespace Zenmerio.Common.Graphics
{
    public class ConcreteBorderedElement : BorderedElement
    {
        public ConcreteBorderedElement() : base(null) { }
    }
}
