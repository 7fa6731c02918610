/*
 * Supplies variable values from a name-to-wrapper dictionary. Instances are pooled on a static
 * stack: GetOrCreate pops or creates one and installs the dictionary, and Dispose pushes it back.
 * The dictionary is kept by reference, so changes the caller makes to it after setup are visible
 * to lookups.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;
using Zenmerio.Common.Debugging;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Collections;

namespace Zenmerio.Calculator.Core.Expressions.Parser
{
    class MultivariateEvaluationParameter : EvaluationParameter
    {
        public Dictionary<string, IWrapper> VariableAssignments { get; set; }

        static readonly Stack<MultivariateEvaluationParameter> _Pool = new Stack<MultivariateEvaluationParameter>();

        /// <summary>
        /// Replaces the reference only; no copy is taken.
        /// </summary>
        private void Setup(Dictionary<string, IWrapper> variableAssignments)
        {
            VariableAssignments = variableAssignments;
        }

        public MultivariateEvaluationParameter(Dictionary<string, IWrapper> variableAssignments)
            : this()
        {
            Setup(variableAssignments);
        }

        public MultivariateEvaluationParameter()
        {
        }

    /// <summary>
    /// The parameterless constructor leaves VariableAssignments null, so Setup must run before any
    /// lookup. An unknown name calls the debug hook and returns an ErrorWrapper rather than
    /// throwing.
    /// </summary>
    public override IWrapper GetValue(string variableName)
        {
            IWrapper result;
            var assignments = VariableAssignments;
            if (assignments.ContainsKey(variableName))
            {
                result = assignments[variableName];
            }
            else
            {
                CommonDebug.ShouldNeverHappenBreakpoint();
                result = new ErrorWrapper("Unknown variable value");
            }

            return result;
        }

        public override void Dispose()
        {
            StackAdditions.Dispose(_Pool, this);
        }

        /// <summary>
        /// Only the dictionary is set here; the pooled object is otherwise reused as it stands.
        /// </summary>
        public static MultivariateEvaluationParameter GetOrCreate(Dictionary<string, IWrapper> variableAssignments)
        {
            var result = StackAdditions.GetOrCreate(_Pool);
            result.Setup(variableAssignments);
            return result;
        }

        public override int NVariables
        {
            get => VariableAssignments.Count;
        }

        /// <summary>
        /// An empty dictionary gives null. Otherwise it returns the value of the first entry in
        /// dictionary enumeration order, which is not tied to the variable names.
        /// </summary>
        public override IWrapper GetAnyValue()
        {
            return VariableAssignments.Count == 0 ? null
                : VariableAssignments.First().Value;
        }

        public override bool ShouldErrorIfUnableToEvaluate()
        {
            return true;
        }
    }
}
