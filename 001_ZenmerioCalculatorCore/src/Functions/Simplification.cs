/*
 * Represents a nested sum or product as a flat model and rebuilds an expression from it.
 * AbelianFunctionModels.FromFunctionWrapper reads a function wrapper's SimplificationModel and
 * fills an additive or multiplicative model, counting the negations it passes through.
 * FunctionBuilders.FromAbelianModel then picks a builder by the model's Name, "*" or "+". That
 * builder joins the direct members, joins the inverting members, and combines the two groups.
 * SimplificationModels holds the four shared model instances.
 */
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Common.Debugging;
using System;
using System.Collections.Generic;
using System.Numerics;

namespace Zenmerio.Calculator.Core.Functions
{
    internal class AbelianFunctionModel
    {
        /// <summary>
        /// Its Name decides which builder FunctionBuilders uses to rebuild the model.
        /// </summary>
        public SimplificationModel SimplificationModel;

        /// <summary>
        /// Components with an overall positive sign. E.g.
        /// a, b, and inv(c) will all be listed in DirectMembers.
        /// </summary>
        public List<IWrapper> DirectMembers;
        
        /// <summary>
        /// Components with an overall negative sign. E.g. neg(f)
        /// and inv(g*h) will be listed in InvertingMembers.
        /// </summary>
        public List<IWrapper> InvertingMembers;

        public AbelianFunctionModel(SimplificationModel simpModel)
        {
            DirectMembers = new List<IWrapper>();
            InvertingMembers = new List<IWrapper>();
            this.SimplificationModel = simpModel;
        }
    }

    internal static class AbelianFunctionModels
    {
        /// <summary>
        /// Returns null when the function has no simplification model and is not a negation of a
        /// function. negationCount is the number of enclosing negations already stripped by
        /// recursion.
        /// </summary>
        public static AbelianFunctionModel FromFunctionWrapper(FunctionWrapper wrapper, int negationCount)
        {
            AbelianFunctionModel ret = null;

            // is the outer function a negation of a function, e.g. neg(inv(x))
            if ((wrapper.GetPayloadFunction() is Negation) &&
                wrapper.GetPayloadArguments()[0] is FunctionWrapper inner)
            {
                // For a negation of a function, the inner function is modelled with one more
                // negation. This result is kept only when the negation itself has no
                // simplification model, because a non-null model below replaces it.
                ret = FromFunctionWrapper(inner,negationCount + 1);
            }

            var simpMod = wrapper.GetPayloadFunction().SimplificationModel;

            if (simpMod != null) // functions are allowed to not have a simplification model
            {
                // The additive model takes the negation count into AddArguments, while the
                // multiplicative one starts its walk at zero and adds the count afterwards.
                if (simpMod is AdditiveSimplificationModel addSimpMod)
                {
                    var additive = new AdditiveFunctionModel(simpMod);
                    additive.AddArguments(wrapper, addSimpMod, negationCount);
                    ret = additive;
                }
                else
                {
                    var multiplicative = new MultiplicativeFunctionModel(simpMod);
                    multiplicative.AddArguments(wrapper, simpMod, 0, 0);
                    multiplicative.NegationCount += negationCount;
                    ret = multiplicative;
                }
            }

            return ret;
        }
    }

    internal static class FunctionBuilders
    {
        public static FlattenedAbelianFunctionBuilder TimesDivide { get; } = new TimesDivideBuilder();
        public static FlattenedAbelianFunctionBuilder AddSubtract { get; } = new AddSubtractBuilder();

        /// <summary>
        /// A null model, or any name other than "*" or "+", throws BreakingException.
        /// </summary>
        public static IWrapper FromAbelianModel(AbelianFunctionModel model)
        {
            string name = model.SimplificationModel?.Name;

            switch (name)
            {
                case "*":
                    return TimesDivide.WrapperFromAbelianFunctionModel(model);
                case "+":
                    return AddSubtract.WrapperFromAbelianFunctionModel(model);
                default:
                    throw new BreakingException(CommonDebug.CombineDebugString("Invalid function name", name));
            }
        }
    }

    internal class TimesDivideBuilder : FlattenedAbelianFunctionBuilder
    {
        public override IWrapper WrapperFromAbelianFunctionModel(AbelianFunctionModel rebuildMe)
        {
            // The factory makes a fresh multiplication function for each group that has two or
            // more members.
            var factory = new Func<IWrapperFunction>(() => FunctionLookups.Multiplication());

            IWrapper direct = FunctionBuilderHelpers.CreateComponent(factory, rebuildMe.DirectMembers);
            IWrapper indirect = FunctionBuilderHelpers.CreateComponent(factory, rebuildMe.InvertingMembers);

            IWrapper ret;

            // Both groups empty gives one, and only inverting members gives the inverse of their
            // product. Only direct members gives their product, and both gives direct divided by
            // indirect. With direct a, b, inverting c and NegationCount 1, the result is
            // neg((a*b)/c).
            if (direct == null && indirect == null)
            {
                ret = Wrappers.One;
            }
            else if (direct == null)
            {
                ret = FunctionWrappers.Inverse(indirect);
            }
            else if (indirect == null)
            {
                ret = direct;
            }
            else
            {
                ret = FunctionWrappers.Divide(direct, indirect);
            }

            // Requires the model to be a MultiplicativeFunctionModel. An odd count adds one outer
            // negation, and an even count adds none.
            if ((rebuildMe as MultiplicativeFunctionModel).NegationCount % 2 == 1)
            {
                return FunctionWrappers.Negate(ret);
            }

            return ret;
        }
    }

    internal class AddSubtractBuilder : FlattenedAbelianFunctionBuilder
    {
        public override IWrapper WrapperFromAbelianFunctionModel(AbelianFunctionModel rebuildMe)
        {
            var addFactory = new Func<IWrapperFunction>(() => FunctionLookups.Addition());

            IWrapper direct = FunctionBuilderHelpers.CreateComponent(addFactory,
                rebuildMe.DirectMembers);
            IWrapper indirect = FunctionBuilderHelpers.CreateComponent(addFactory,
                rebuildMe.InvertingMembers);

            // Follows the same four cases as the product builder, using zero, negation and
            // subtraction. No negation count is read here. Direct a with inverting b, c gives a -
            // (b + c).
            if (direct == null && indirect == null)
            {
                return Wrappers.Zero;
            }
            else if (direct == null)
            {
                return FunctionWrappers.Negate(indirect);
            }
            else if (indirect == null)
            {
                return direct;
            }

            return FunctionWrappers.Minus(direct, indirect);
        }
    }

    internal static class FunctionBuilderHelpers
    {
        public static IWrapper CreateComponent(
            Func<IWrapperFunction> functionFactory, List<IWrapper> args)
        {
            // Null marks an empty group, which the builders treat as missing rather than as an
            // identity element.
            if (args.Count == 0)
            {
                return null;
            }

            // A single member is returned as is, not wrapped in a one-argument function.
            if (args.Count == 1)
            {
                return args[0];
            }

            return FunctionWrappers.FromFunctionAndArgsList(functionFactory(), args);
        }
    }

    internal class AdditiveSimplificationModel : SimplificationModel
    {
        public AdditiveSimplificationModel(bool inverting) : base(inverting)
        {

        }

        public override string Name => "+";

        /// <summary>
        /// Runs the negation-simplify visitor over the value and returns its rewritten wrapper
        /// along with the negation count it reports.
        /// </summary>
        public override (IWrapper Wrapper, int NegationCount) LocalSimplify(IWrapper simplifyMe)
        {
            var result = simplifyMe.Accept(WrapperVisitors.NegationSimplify());
            return result;
        }
    }

    public abstract class SimplificationModel
    {
        public SimplificationModel(bool isInverse)
        {
            IsInverse = isInverse;
        }

        /// <summary>
        /// Set only in the constructor. It is true for the shared Divide and Minus instances and
        /// false for Times and Plus.
        /// </summary>
        public bool IsInverse { get; }

        public Func<IWrapperFunction> UnaryIn { get; }

        public abstract string Name { get; }

        public abstract (IWrapper Wrapper, int NegationCount) LocalSimplify(IWrapper simplifyMe);
    }

    internal static class SimplificationModels
    {
        /// <summary>
        /// Shared instances: Times and Divide differ only in the inverse flag, as do Plus and
        /// Minus.
        /// </summary>
        public static SimplificationModel Times { get; } = new MultiplicativeSimplificationModel(false);
        public static SimplificationModel Divide { get; } = new MultiplicativeSimplificationModel(true);

        public static SimplificationModel Plus { get; } = new AdditiveSimplificationModel(false);
        public static SimplificationModel Minus { get; } = new AdditiveSimplificationModel(true);
    }
}
