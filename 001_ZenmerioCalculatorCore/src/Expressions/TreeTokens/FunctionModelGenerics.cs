using Zenmerio.Calculator.Core.Functions;

namespace Zenmerio.Calculator.Core.Expressions.TreeTokens
{
    /// <summary>
    /// Additive element of function combinations. Presents the points that the function model represents as being combinations of surrogate points, each weighted either 1 or -1.
    /// </summary>
    internal class AdditiveFunctionModel : AbelianFunctionModel
    {
        /// <summary>
        /// Represents the underlying points as surrogate points, each with a count to avoid repetition, each to be negated or not.
        /// </summary>
        public AdditiveFunctionModel(SimplificationModel simpModel) : base(simpModel)
        {
        }

        /// <summary>
        /// The parity of the negation count decides placement: an odd count makes the term an
        /// inverting (subtracted) member.
        /// </summary>
        public void Add(IWrapper argument, int negationCount)
        {
            var simp = SimplificationModel.LocalSimplify(argument);
            negationCount += simp.NegationCount;
            var wrapper = simp.Wrapper;
            if (negationCount % 2 == 1)
            {
                InvertingMembers.Add(wrapper);
            }
            else
            {
                DirectMembers.Add(wrapper);
            }
        }

        /// <summary>
        /// Nested calls to the same simplification model are flattened recursively. With an inverse
        /// model such as subtraction, every argument after the first is negated; for a-(b-c), c is
        /// negated twice and lands with the direct members.
        /// </summary>
        public void AddArguments(FunctionWrapper wrapper, SimplificationModel simpModel, int negationCount)
        {
            bool first = true;
            foreach (var argument in wrapper.GetPayloadArguments())
            {
                // Arguments are simplified before the nesting check, so a term that simplifies
                // into the same operation is flattened too.
                var s = WrapperMath.SingleSimplify(argument);
                bool hasBeenAdded = false;
                if (s is FunctionWrapper f)
                {
                    var f2 = FunctionWrapperAdditions.GetPayloadFunction(f).SimplificationModel;
                    if (f2 != null && f2.Name == simpModel.Name)
                    {
                        AddArguments(f, f2, negationCount);
                        hasBeenAdded = true;
                    }
                }
                if (!hasBeenAdded)
                {
                    Add(s, negationCount);
                }
                if (first)
                {
                    first = false;
                    if (simpModel.IsInverse)
                    {
                        negationCount += 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Multiplicative element of function combinations. Presents the points that the function model represents as being combinations of surrogate points, each weighted either a natural number or a reciprocal of a natural number.
    /// </summary>
    internal class MultiplicativeFunctionModel : AbelianFunctionModel
    {
        public MultiplicativeFunctionModel(SimplificationModel simpModel) : base(simpModel)
        { }

        /// <summary>
        /// This accumulates sign changes from all members, so the overall sign is the parity of
        /// this count.
        /// </summary>
        public int NegationCount
        {
            get;
            set;
        }

        /// <summary>
        /// The inversion parity decides whether a member is in the numerator or the denominator.
        /// The negation count feeds only the overall sign.
        /// </summary>
        public void Add(IWrapper argument, int negationCount, int inversionCount)
        {
            var simp = SimplificationModel.LocalSimplify(argument);
            negationCount += simp.NegationCount;
            var wrapper = simp.Wrapper;
            if (inversionCount % 2 == 1)
            {
                InvertingMembers.Add(wrapper);
            }
            else
            {
                DirectMembers.Add(wrapper);
            }
            NegationCount += negationCount;
        }

        public void AddArguments(FunctionWrapper wrapper, SimplificationModel simpModel, int negationCount, int inversionCount)
        {
            bool first = true;
            foreach (var argument in wrapper.GetPayloadArguments())
            {
                bool hasBeenAdded = false;
                // Unlike the additive case, arguments are not simplified first, so only literal
                // nested calls of the same model are flattened.
                if (argument is FunctionWrapper f)
                {
                    var f2 = FunctionWrapperAdditions.GetPayloadFunction(argument as FunctionWrapper).SimplificationModel;
                    if (f2 != null && f2.Name == simpModel.Name)
                    {
                        AddArguments(f, f2, negationCount, inversionCount);
                        hasBeenAdded = true;
                    }
                }
                if (!hasBeenAdded)
                {
                    Add(argument, negationCount, inversionCount);
                }
                // With an inverse model such as division, only the first argument is direct; the
                // rest are inverted.
                if (first)
                {
                    first = false;
                    if (simpModel.IsInverse)
                    {
                        inversionCount++;
                    }
                }
            }
        }
    }
}
