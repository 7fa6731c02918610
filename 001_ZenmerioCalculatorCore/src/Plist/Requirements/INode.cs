/*
 * A tree node filled through Load with a string-keyed property dictionary and its child nodes.
 */
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Plist.Requirements
{
    public interface INode
    {
        IEnumerable<INode> Children { get; }

        void Load(IDictionary<string, object> properties, IEnumerable<INode> children);
    }
}
