/*
 * Wraps an ordered list of actions so that a multi-key combination can act as one dictionary key,
 * with equality and hashing built from the member actions in order.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common.Actions;

namespace Zenmerio.Calculator.Core.Actions
{
    class ActionSequence : CalculatorAction
    {
        public ActionSequence(List<IAction> actions)
        {
            Actions = actions;
        }

        public List<IAction> Actions { get; private set; }

        /// <summary>
        /// Members are compared in pairs across the length of the shorter list, and an empty
        /// pairing yields true.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ActionSequence)) return false;
            ActionSequence other = (ActionSequence) obj;
            return Actions.Zip(other.Actions, (a, b) => a.Equals(b)).Aggregate(true, (a, b) => a && b);
        }

        public override int GetHashCode()
        {
            // For member hashes 1 then 2 this gives (37*23+1)*23+2 = 19598.
            int result = 37;
            foreach (var action in Actions)
            {
                result = result * 23 + action.GetHashCode();
            }
            return result;
        }
    }
}
