/*
 * Combines several wrapper factories into one that asks them in turn and keeps the first non-null
 * state. The order given to the constructor therefore sets precedence.
 */
using System.Collections.Generic;
using System.Linq;

using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Functions.Visiting;
using Zenmerio.Calculator.Core.Expressions.Parser;

namespace Zenmerio.Calculator.Core.Contexts
{
    public class CompoundExpressionUIStateWrapperFactory
    : ExpressionUIStateWrapperFactory
    {
        #region Constructors

        public CompoundExpressionUIStateWrapperFactory(IEnumerable<IExpressionUIStateWrapperFactory> factories)
        {
            Factories = factories;
        }

        /// <summary>
        /// The params array is turned into a list through ToList before it is stored.
        /// </summary>
        public CompoundExpressionUIStateWrapperFactory(params IExpressionUIStateWrapperFactory[] factories)
            : this(factories.ToList())
        {
        }

        #endregion Constructors

        #region Properties

        public IEnumerable<IExpressionUIStateWrapperFactory> Factories { get; set; }

        #endregion Properties

        /// <summary>
        /// Factories is read once into a local. An empty sequence, or one whose factories all
        /// return null, yields null.
        /// </summary>
        public override AbstractExpressionUIState FromWrapper(IWrapper wrapper)
        {
            AbstractExpressionUIState ret = null;
            var factories = Factories;
            foreach (IExpressionUIStateWrapperFactory fac in factories)
            {
                ret = fac.FromWrapper(wrapper);
                if (ret != null)
                {
                    break;
                }
            }
            return ret;
        }
    }
}
