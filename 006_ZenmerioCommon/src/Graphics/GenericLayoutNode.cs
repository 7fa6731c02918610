/*
 * GenericLayout plus a list of child layout nodes, which GetLayoutNodeChildren returns as held.
 */
using System.Collections.Generic;

namespace Zenmerio.Common.Graphics
{
    public class GenericLayoutNode : GenericLayout, ILayoutNode
    {
        public List<ILayoutNode> Children { get; set; }

        public GenericLayoutNode(List<ILayoutNode> children = null)
        {
            // With the default argument, GetLayoutNodeChildren returns null rather than an empty
            // sequence.
            Children = children; 
        }


        public IEnumerable<ILayoutNode> GetLayoutNodeChildren()
        {
            return Children; 
        }


    }
}
