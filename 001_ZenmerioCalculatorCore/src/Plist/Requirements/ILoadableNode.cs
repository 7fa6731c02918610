/*
 * Node of a loadable tree. Load receives the node's properties as a name-to-value dictionary
 * together with its children, and NodeChildren exposes them.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Plist.Requirements
{
	public interface ILoadableNode
	{
		IEnumerable<ILoadableNode> NodeChildren { get; }
		void Load(IDictionary<string, object> properties, IEnumerable<ILoadableNode> children);
	}
}
