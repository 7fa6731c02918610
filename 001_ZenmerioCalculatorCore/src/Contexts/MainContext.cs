/*
 * App-level holder that records the app type, creates the tab context and creates the calculator,
 * unit converter and triangle solver contexts on first access. The calculator context is the
 * shared dependency: the other two are built from it, so reading either one also creates it if
 * needed. WarmupCaches reads the unit converter's content element and evaluates a small
 * expression. This pays first-use costs before the user needs those paths.
 */
using System.Linq;
using Zenmerio.Common.Contexts;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Contexts
{
    // I originally planned to evolve this into an actual App-wide context
    // I still might, so I refer to MainContext from a bunch of places in the apps
    // but, as for now, most of the work is in CalculatorContext.
    public class MainContext
    {
        /// <summary>
        /// The app type goes into the static CalculatorEnvironment before the tab context is built,
        /// so the environment already holds it while CreateTabContext runs.
        /// </summary>
        public MainContext(AppType appType)
        {
            CalculatorEnvironment.AppType = appType;
            TabContext = appType.CreateTabContext(null);
        }

        Contexts.TriangleSolver.TriangleSolverContext _TriangleSolverContext { get; set; }
        internal Contexts.TriangleSolver.TriangleSolverContext TriangleSolverContext
        {
            get
            {
                // Created on the first read from the calculator context, without the lock used by
                // the other two lazy properties.
                if (_TriangleSolverContext == null)
                {
                    _TriangleSolverContext = Contexts.TriangleSolver.TriangleSolverContext.New(CalculatorContext);
                }

                return _TriangleSolverContext;
            }
        }

        CalculatorContext _CalculatorContext = null;
        object _CalculatorContextLock = new object();
        internal CalculatorContext CalculatorContext
        {
            get
            {
                // Double-checked creation. The outer test skips the lock once the context exists,
                // and the inner test stops a thread that waited on the lock from creating a second
                // instance.
                if (_CalculatorContext == null)
                {
                    lock (_CalculatorContextLock)
                    {
                        if (_CalculatorContext == null)
                        {
                            _CalculatorContext = new CalculatorContext();
                        }
                    }
                }

                return _CalculatorContext;
            }
            // The setter bypasses the lock. Setting null makes the next read create a fresh
            // context.
            set { _CalculatorContext = value; }
        }

        public TabContext TabContext { get; set; }

        Contexts.UnitConverter.UnitConverterContext _UnitConverterContext = null;
        object _UnitConverterContextCreationLock = new object();
        public Contexts.UnitConverter.UnitConverterContext UnitConverterContext
        {
            get
            {
                if (_UnitConverterContext == null)
                {
                    lock (_UnitConverterContextCreationLock)
                    {
                        if (_UnitConverterContext == null)
                        {
                            // Reading CalculatorContext here creates the calculator context first
                            // if it does not exist yet.
                            _UnitConverterContext = new Contexts.UnitConverter.UnitConverterContext(CalculatorContext);
                        }
                    }
                }
                return _UnitConverterContext;
            }
            set { _UnitConverterContext = value; }
        }

        public void WarmupCaches()
        {
            var unitContext = UnitConverterContext;
            unitContext.GetContentElement();

            // The results are discarded. Reading DoublePayload carries the evaluation through to a
            // numeric value.
            var expression = Expressions.TreeTokens.TokenExpression.Decode("2 + 2");
            var _ = expression.Evaluate();
            var __ = _.DoublePayload;
        }
    }
}
