/*
 * A list node in the expression UI-state tree. It owns an ordered list of child states and sets
 * itself as the parent of each child it is built with. It answers the tree queries (children, list
 * type, editing child, debug text) from that list. The first child is always the one being edited.
 */
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class ExpressionUIStateList : AbstractExpressionUIState
    {
        public ExpressionUIStateList()
        {
            
        }

        public ExpressionUIStateList(AbstractExpressionUIState child)
        {
            Children.Add(child);
            child.SetParent(this);
        }

        /// <summary>
        /// Null entries are skipped for SetParent. Only children for which
        /// CommonDebug.ReturningNullCheck returns true are added. The single-child constructor
        /// above has no such check, so a null child there throws at SetParent.
        /// </summary>
        public ExpressionUIStateList(IEnumerable<AbstractExpressionUIState> children)
        {
            foreach (var child in children)
            {
                child?.SetParent(this);
                if(CommonDebug.ReturningNullCheck(child))Children.Add(child);
            }
        }

        private List<AbstractExpressionUIState> _Children { get; set; }
        /// <summary>
        /// The list is created lazily on first read, so Children is never null unless a setter call
        /// assigns null.
        /// </summary>
        public List<AbstractExpressionUIState> Children
        {
            get
            {
                return _Children ?? (_Children = new List<AbstractExpressionUIState>());
            }
            set
            {
                _Children = value;
            }
        }

        public override IEnumerable<AbstractExpressionUIState> GetChildren()
        {
            return Children;
        }

        public override bool IsList
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// This is always the first child: 0 when there is at least one child, -1 when the list is
        /// empty.
        /// </summary>
        public int ActiveEntryIndex
        {
            get
            {
                return Children.Count == 0 ? -1 : 0;
            }
        }
        
        /// <summary>
        /// Returns null for an empty list; otherwise it returns the first child.
        /// </summary>
        public override AbstractExpressionUIState GetEditingChild()
        {
            var index = ActiveEntryIndex;
            AbstractExpressionUIState result = null;
            if (index >= 0)
            {
                result = Children[index];
            }
            return result;
        }

        public override ExpressionUIStateType StateType
        {
            get
            {
                return ExpressionUIStateType.List;
            }
        }

        /// <summary>
        /// Read-only indexer straight into Children, so an index outside 0..Count-1 throws as List
        /// does.
        /// </summary>
        public AbstractExpressionUIState this[int index]
        {
            get
            {
                var result = Children[index];
                return result;
            }
        }

        public override string ToDebugString()
        {
            var ch = Children;
            var result = ch.ToBracedDebugString();
            return result;
        }

        public override string GetLocalBriefDescriptor()
        {
            return "L";
        }
    }

    
}
