/*
 * Builds MathNet distributions from calculator arguments and evaluates them. Getter classes turn
 * one or two numeric parameters into an IUnivariateDistribution; the binomial and Bernoulli
 * getters check ranges first and return null when a check fails. The dependent function classes
 * each hold a getter. They pass the leading arguments to the getter's F1 or F2 to get a wrapped
 * distribution and pass any error wrapper through unchanged. Otherwise they unwrap the payload and
 * either evaluate it at the last argument (density, CDF) or read one of its constants (mean,
 * median, entropy and others). Exceptions thrown by the distribution become NaN or error wrappers
 * instead of escaping.
 */
using System;
using System.Collections.Generic;

using Zenmerio.Common;
using Zenmerio.Common.Debugging;

using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using MathNet.Numerics.Distributions;

namespace Zenmerio.Calculator.Core.Functions.Visiting {

    #region Distribution Getters

    /// <summary>
    /// Binomial getter taking a probability and a trial count; invalid pairs produce null rather
    /// than a distribution.
    /// </summary>
    internal class BinomialGetter : StatDistributionGetter {
        #region IFunction Members

        public override string GetDistributionName() {
            return "binomial";
        }

        /// <summary>
        /// The name
        /// </summary>
        public override string GetParserName() { return "Binomial"; }

        #endregion IFunction Members

        /// <summary>
        /// Describes the expected parameters in the order CreateDistribution takes them:
        /// probability x, then trial count y.
        /// </summary>
        protected override string DefaultErrorMessage() {
            string result =
                "The binomial distribution requires two parameters.  " +
                "The first is a probability between 0 and 1.  " +
                "The second is the number of trials (a non-negative integer).";
            return result;
        }

        public override IUnivariateDistribution CreateDistribution(
            double x,
            double y ) {
            IUnivariateDistribution result = null;
            // The cast truncates toward zero, so y == m holds only for whole y: y = 3.5 gives m =
            // 3 and fails the check, while y = 3 passes.
            var m = (int)y;
            // Null is returned when x is outside [0, 1] or y is negative or fractional; for
            // example (0.5, 10) builds Binomial(0.5, 10), while (1.2, 10) gives null.
            if( ( x >= 0 ) && ( x <= 1 ) && ( y == m ) && ( y >= 0 ) ) {
                result = new Binomial(
                    x,
                    m );
            }

            return result;
        }
    }

    /// <summary>
    /// Bernoulli getter with a single probability parameter; out-of-range values produce null.
    /// </summary>
    internal class BernoulliGetter : StatDistributionGetter {
        #region IFunction Members

        public override string GetDistributionName() {
            return "Bernoulli";
        }

        #endregion IFunction Members

        #region Overrides

        protected override string DefaultErrorMessage() {
            string result =
                "the Bernoulli distribution requires a single positive real parameter (the probability)";
            return result;
        }

        public override IUnivariateDistribution CreateDistribution( double x ) {
            IUnivariateDistribution result = null;

            // Accepts x in [0, 1], inclusive at both ends; any other value, including NaN, fails
            // the comparisons and leaves null.
            if( ( x >= 0 ) && ( x <= 1 ) ) {
                result = new Bernoulli( x );
            }

            return result;
        }

        #endregion Overrides
    }

    #endregion Distribution Getters

    #region Distributions
    /// <summary>
    /// Abstract contract pairing a distribution name with wrapper functions for its density, CDF
    /// and summary constants.
    /// </summary>
    internal abstract class StatDistribution : IGetDistributionName {
        public abstract IWrapperFunction GetPDF();

        public abstract IWrapperFunction GetCDF();

        public abstract IWrapperFunction GetMean();

        public abstract IWrapperFunction GetMedian();

        public abstract IWrapperFunction GetStandardDeviation();

        public abstract IWrapperFunction GetSkewness();

        public abstract IWrapperFunction GetEntropy();

        public abstract IWrapperFunction GetVariance();

        public abstract string GetDistributionName();
    }
    #endregion Distributions

    #region Dependent Functions

    /// <summary>
    /// Pointwise function of a continuous distribution: the leading arguments go to the getter to
    /// build the distribution, and the last argument is the point x at which DistributionOutput is
    /// evaluated.
    /// </summary>
    internal abstract class ContinuousDistributionFunction : UnwrappingFunction {

        /// <summary>
        /// The value at x of a function (such as the pdf) of a continuous
        /// distribution
        /// </summary>
        public abstract double DistributionOutput(
            IContinuousDistribution distribution,
            double x );


        /// <summary>
        /// Getter that turns the leading arguments into a distribution; F2 and F3 return
        /// ProgrammerError when it is null.
        /// </summary>
        public StatDistributionGetter DistributionGetter { get; set; }

        public ContinuousDistributionFunction(
            StatDistributionGetter distributionGetter ) {

            DistributionGetter = distributionGetter;
        }

        /// <summary>
        /// One more than the getter needs, for the trailing point x; a getter needing two
        /// parameters makes this require three.
        /// </summary>
        public override int MinimumNumberOfArguments {
            get {
                int result =
                    DistributionGetter.MinimumNumberOfArguments;

                return 1 + result;
            }
        }

        /// <summary>
        /// Turns the getter's output into a number. Errors pass through as they are, a wrapper that
        /// is not a distribution or that lacks a continuous payload yields ProgrammerError, and
        /// otherwise DistributionOutput is computed at x.
        /// </summary>
        protected IWrapper UseDistribution(
            IWrapper hopefullyDistribution,
            IWrapper xWrapper ) {

            IWrapper result = null;

            if( hopefullyDistribution.IsError() ) {
                result = hopefullyDistribution;
            } else {
                var distributionWrapper =
                    hopefullyDistribution.ToUnivariateDistributionWrapper();

                // A wrapper that is not a univariate distribution leaves result as
                // ProgrammerError, because the following block runs only for a non-null wrapper.
                if( distributionWrapper == null ) {
                    result = ErrorWrappers.ProgrammerError;
                }

                if( distributionWrapper != null ) {
                    var distribution =
                        distributionWrapper.GetContinuousPayload();
                    // A null continuous payload also gives ProgrammerError, so DistributionOutput
                    // is reached only with a continuous distribution in hand.
                    if( distribution == null ) {
                        result = ErrorWrappers.ProgrammerError;
                    } else {

                        double x = xWrapper.DoublePayload;

                        try {
                            result =
                                Wrappers.Double(
                                    DistributionOutput(
                                        distribution,
                                        x ) );
                        } catch( Exception e ) {
                            string message = e.Message;
                            // Lower-casing first makes the match case-insensitive, so a message
                            // containing "Not Supported" also maps to NaN; any other message
                            // becomes an ErrorWrapper carrying the exception text.
                            if( message.ToLowerInvariant().IndexOfInvariant(
                                "not supported" )
                                != -1 ) {

                                result = Wrapper.NaN;
                            } else {
                                result = new ErrorWrapper( message );
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Two-argument form for one-parameter distributions: xWrapper is the parameter passed to
        /// the getter's F1, and yWrapper is the point.
        /// </summary>
        public override IWrapper F2(
            IEvaluationParameter ignored,
            IWrapper xWrapper,
            IWrapper yWrapper ) {

            UnwrappingFunction distributionGetter = DistributionGetter;
            IWrapper result = null;
            if( distributionGetter == null ) {
                result = ErrorWrappers.ProgrammerError;
            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F1( xWrapper );

                result = UseDistribution(
                    hopefullyDistribution,
                    yWrapper );
            }

            return result;
        }

        /// <summary>
        /// Three-argument form for two-parameter distributions: x and y go to the getter's F2 and z
        /// is the point, so with a two-shape getter the arguments (2, 5, 0.3) evaluate at 0.3.
        /// </summary>
        public override IWrapper F3(
            IEvaluationParameter ignored,
            IWrapper xWrapper,
            IWrapper yWrapper,
            IWrapper zWrapper ) {

            UnwrappingFunction distributionGetter =
                DistributionGetter;

            IWrapper result = null;
            if( distributionGetter == null ) {
                result = ErrorWrappers.ProgrammerError;
            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F2( xWrapper, yWrapper );

                result = UseDistribution(
                    hopefullyDistribution,
                    zWrapper );
            }

            return result;
        }

        /// <summary>
        /// Reuses the getter's display name; PDFGeneric adds a prefix to it.
        /// </summary>
        public override string FunctionName {
            get {
                string result = DistributionGetter.FunctionName;
                return result;
            }
        }

    }

    internal class PDFGeneric : ContinuousDistributionFunction {

        public PDFGeneric(
            StatDistributionGetter distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IContinuousDistribution distribution,
            double x ) {

            double result = distribution.Density( x );

            return result;
        }

        public override string FunctionName {
            get {
                string name = base.FunctionName;
                return "PDF of " + name;
            }
        }

        public override string GetParserName() {
            // Uses base.FunctionName, which is the getter's name and not this class's "PDF of"
            // form, so a getter named N yields the parser name NPDF.
            string result = base.FunctionName + "PDF";
            return result;
        }
        #endregion Overrides
    }

    /// <summary>
    /// Cumulative distribution function. It is built on UnivariateDistributionFunction, so it takes
    /// the general univariate payload instead of requiring a continuous one, and every exception
    /// becomes an ErrorWrapper.
    /// </summary>
    internal class CDFGeneric : UnivariateDistributionFunction {

        public CDFGeneric( UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution,
            double x ) {

            // CumulativeDistribution gives P(X ≤ x); for a continuous uniform on [0, 2], x = 0.5
            // gives 0.25.
            double result = distribution.CumulativeDistribution( x );
            return result;
        }

        public override string FunctionName {
            get {
                string name = base.FunctionName;
                return "CDF of " + name;
            }
        }

        public override string GetParserName() {
            // As with PDFGeneric, this is the getter's display name plus a suffix, here "CDF".
            string result = base.FunctionName + "CDF";
            return result;
        }
        #endregion Overrides
    }

    /// <summary>
    /// Base for values that depend only on the distribution: the getter receives every argument,
    /// and DistributionOutput reads a property with no point x.
    /// </summary>
    internal abstract class UnivariateDistributionConstant : UnwrappingFunction {
        /// <summary>
        /// A constant of the distribution, such as its mean
        /// </summary>
        public abstract double DistributionOutput(
            IUnivariateDistribution distribution );

        /// <summary>
        /// Getter evaluated with all the arguments; F1 and F2 return ProgrammerError when it is
        /// null.
        /// </summary>
        public UnwrappingFunction DistributionGetter {
            get; set;
        }

        public UnivariateDistributionConstant(
            UnwrappingFunction distributionGetter ) {

            DistributionGetter = distributionGetter;
        }

        /// <summary>
        /// Equals the getter's count, since no extra point argument follows the parameters.
        /// </summary>
        public override int MinimumNumberOfArguments {
            get {
                int result =
                    DistributionGetter.MinimumNumberOfArguments;

                return result;
            }
        }

        /// <summary>
        /// Passes errors through, yields ProgrammerError when the wrapper is not a univariate
        /// distribution, and otherwise wraps the property value.
        /// </summary>
        protected IWrapper UseDistribution(
            IWrapper hopefullyDistribution ) {

            IWrapper result = null;
            if( hopefullyDistribution.IsError() ) {
                result = hopefullyDistribution;
            } else {

                var distributionWrapper =
                    hopefullyDistribution.ToUnivariateDistributionWrapper();

                if( distributionWrapper == null ) {
                    result = ErrorWrappers.ProgrammerError;
                }

                if( distributionWrapper != null ) {
                    // The general univariate payload is used here, with none of the
                    // continuous-only check found in ContinuousDistributionFunction.
                    var distribution = distributionWrapper.GetPayload();

                    // Starts as NaN so that a property that throws yields the number NaN rather
                    // than an error, because the catch discards the exception.
                    double output = double.NaN;

                    try {
                        output =
                            DistributionOutput(
                                distribution );
                    } catch( Exception e ) {
                        CommonDebug.Ignore( e );
                    }

                    result = Wrappers.Double( output );
                }
            }

            return result;
        }

        /// <summary>
        /// A single parameter is passed straight to the getter's F1.
        /// </summary>
        public override IWrapper F1( IWrapper xWrapper ) {
            UnwrappingFunction distributionGetter = DistributionGetter;
            IWrapper result = null;
            if( distributionGetter == null ) {
                result = ErrorWrappers.ProgrammerError;

            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F1( xWrapper );

                result = UseDistribution( hopefullyDistribution );
            }

            return result;
        }

        /// <summary>
        /// Two parameters go to the getter's F2; the evaluation parameter is not used.
        /// </summary>
        public override IWrapper F2(
            IEvaluationParameter ignored,
            IWrapper xWrapper,
            IWrapper yWrapper ) {

            UnwrappingFunction distributionGetter = DistributionGetter;
            IWrapper result = null;
            if( distributionGetter == null ) {
                result = ErrorWrappers.ProgrammerError;
            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F2( xWrapper, yWrapper );

                result = UseDistribution( hopefullyDistribution );
            }

            return result;
        }

        public override string FunctionName {
            get {
                string result = DistributionGetter.FunctionName;
                return result;
            }
        }

        /// <summary>
        /// The default parser name is the getter's; each subclass here overrides it with its own
        /// word.
        /// </summary>
        public override string GetParserName() {
            string result = DistributionGetter.GetParserName();
            return result;
        }
    }

    internal class UnivariateDistributionEntropy : UnivariateDistributionConstant {

        public UnivariateDistributionEntropy(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            // Reads MathNet's Entropy property; if it throws, UseDistribution turns that into NaN.
            double result = distribution.Entropy;
            return result;
        }

        public override string FunctionName {
            get {
                return "entropy of " + base.FunctionName;
            }
        }

        public override string GetParserName() { return "Entropy"; }
        #endregion Overrides
    }

    /// <summary>
    /// Pointwise function of any univariate distribution that mirrors
    /// ContinuousDistributionFunction but uses the general payload; the last argument is the point.
    /// </summary>
    internal abstract class UnivariateDistributionFunction : UnwrappingFunction {

        /// <summary>
        /// The value at x of a function (such as the cdf) of a univariate
        /// distribution
        /// </summary>
        public abstract double DistributionOutput(
            IUnivariateDistribution distribution,
            double x );


        public UnwrappingFunction DistributionGetter { get; set; }

        public UnivariateDistributionFunction(
            UnwrappingFunction distributionGetter ) {

            DistributionGetter = distributionGetter;
        }

        /// <summary>
        /// Unlike the continuous version, every exception here, including "not supported" ones,
        /// becomes an ErrorWrapper holding the exception's message.
        /// </summary>
        protected IWrapper UseDistribution(
            IWrapper hopefullyDistribution,
            IWrapper xWrapper ) {

            IWrapper result = null;

            if( hopefullyDistribution.IsError() ) {
                result = hopefullyDistribution;
            } else {
                var distributionWrapper =
                    hopefullyDistribution.ToUnivariateDistributionWrapper();

                if( distributionWrapper == null ) {
                    result = ErrorWrappers.ProgrammerError;
                }

                if( distributionWrapper != null ) {
                    var distribution =
                        distributionWrapper.GetPayload();

                    // The point is read as a double and passed on as it is, so a fractional x such
                    // as 2.5 reaches even a discrete distribution's CDF unchanged.
                    double x = xWrapper.DoublePayload;

                    try {
                        result =
                            Wrappers.Double(
                                DistributionOutput(
                                    distribution,
                                    x ) );
                    } catch( Exception e ) {
                        result = new ErrorWrapper( e.Message );
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The getter's F1 receives x, and y is the point.
        /// </summary>
        public override IWrapper F2(
            IEvaluationParameter ignored,
            IWrapper xWrapper,
            IWrapper yWrapper ) {

            UnwrappingFunction distributionGetter = DistributionGetter;
            IWrapper result = null;
            if( distributionGetter == null ) {

                result = ErrorWrappers.ProgrammerError;
            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F1( xWrapper );

                result = UseDistribution(
                    hopefullyDistribution,
                    yWrapper );
            }

            return result;
        }

        /// <summary>
        /// The getter's F2 receives x and y, and z is the point.
        /// </summary>
        public override IWrapper F3(
            IEvaluationParameter ignored,
            IWrapper xWrapper,
            IWrapper yWrapper,
            IWrapper zWrapper ) {

            UnwrappingFunction distributionGetter =
                DistributionGetter;

            IWrapper result = null;
            if( distributionGetter == null ) {
                result = ErrorWrappers.ProgrammerError;

            } else {

                IWrapper hopefullyDistribution =
                    distributionGetter.F2( xWrapper, yWrapper );

                result = UseDistribution(
                    hopefullyDistribution,
                    zWrapper );
            }

            return result;
        }

        public override string FunctionName {
            get {
                string result = DistributionGetter.FunctionName;
                return result;
            }
        }


        /// <summary>
        /// The getter's count plus one for the point argument.
        /// </summary>
        public override int MinimumNumberOfArguments {
            get {
                int result =
                    DistributionGetter.MinimumNumberOfArguments;

                return 1 + result;
            }
        }
    }

    internal class UnivariateDistributionMean : UnivariateDistributionConstant {

        public UnivariateDistributionMean(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            // For a Bernoulli distribution with p = 0.3, the mean read here is 0.3.
            return distribution.Mean;
        }

        public override string FunctionName {
            get {
                return "mean of " + base.FunctionName;
            }
        }

        public override string GetParserName() { return "Mean"; }

        #endregion Overrides
    }

    internal class UnivariateDistributionMedian : UnivariateDistributionConstant {

        public UnivariateDistributionMedian(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            double result = distribution.Median;
            return result;
        }

        public override string FunctionName {
            get {
                return "median of " + base.FunctionName;
            }
        }

        public override string GetParserName() { return "Median"; }
        #endregion Overrides
    }

    internal class UnivariateDistributionSkewness : UnivariateDistributionConstant {

        public UnivariateDistributionSkewness(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            double result = distribution.Skewness;
            return result;
        }

        public override string FunctionName {
            get {
                return "skewness of " + base.FunctionName;
            }
        }

        public override string GetParserName() { return "Skewness"; }
        #endregion Overrides
    }

    internal class UnivariateDistributionStandardDeviation : UnivariateDistributionConstant {

        public UnivariateDistributionStandardDeviation(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {
        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            // StdDev is the square root of the variance; for Binomial(0.5, 4) the variance is 1,
            // so this gives 1.
            double result = distribution.StdDev;
            return result;
        }

        public override string FunctionName {
            get {
                return "standard deviation of " + base.FunctionName;
            }
        }

        public override string GetParserName() { return "StDev"; }
        #endregion Overrides
    }

    internal class UnivariateDistributionVariance : UnivariateDistributionConstant {

        public UnivariateDistributionVariance(
            UnwrappingFunction distributionGetter )
            : base( distributionGetter ) {

        }

        #region Overrides

        public override double DistributionOutput(
            IUnivariateDistribution distribution ) {

            // For Binomial(0.5, 4) this is np(1 − p) = 4 × 0.5 × 0.5 = 1.
            return distribution.Variance;
        }

        public override string FunctionName {
            get {
                return "variance of " + base.FunctionName;
            }
        }

        public override string GetParserName() {
            return "variance";
        }
        #endregion Overrides
    }

    #endregion Dependent Functions

    #region "More" Distributions

    #region Distributions Getters


    /// <summary>
    /// Beta getter with two positive shape parameters and no range check before construction.
    /// </summary>
    internal class BetaGetter : StatDistributionGetter {

        #region IFunction Members

        public override string GetDistributionName() {
            return "beta";
        }

        #endregion IFunction Members

        #region Overrides


        /// <summary>
        /// Reports Probability as the variable restriction, matching Beta's support on [0, 1].
        /// </summary>
        public override VariableRestriction GetVariableRestriction() {
            return VariableRestrictions.Probability;
        }

        /// <summary>
        /// Returns null for any count other than two; the two entries describe the shape parameters
        /// in the order CreateDistribution receives them.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            List<VariableInfo> result = null;
            if( nParameters == 2 ) {
                var one = new VariableInfo(
                    "first shape parameter",
                    VariableRestrictions.Positive );

                var two = new VariableInfo(
                    "second shape parameter",
                    VariableRestrictions.Positive );

                result = new List<VariableInfo>() { one, two };
            }

            return result;
        }

        public override IUnivariateDistribution CreateDistribution(
            double x,
            double y ) {

            // No range check is made here; invalid shapes are left to the Beta constructor.
            var result = new Beta(
                x,
                y );

            return result;
        }

        #endregion Overrides
    }

    internal class CauchyGetter : StatDistributionGetter {

        #region Overrides

        public override string GetDistributionName() {
            return "Cauchy";
        }

        /// <summary>
        /// Ignores nParameters and always describes a location of any value followed by a positive
        /// scale, matching the (x, y) order of CreateDistribution.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            var locationInfo = VariableInfos.AnyLocation;

            var scaleInfo = VariableInfos.PositiveScale;

            var result = new List<VariableInfo>() {
                locationInfo,
                scaleInfo
            };

            return result;
        }

        public override IUnivariateDistribution CreateDistribution(
            double x,
            double y ) {
            var result = new Cauchy(
                x,
                y );

            return result;
        }

        #endregion Overrides
    }

    internal class ChiGetter : StatDistributionGetter {
        #region IFunction Members

        public override string GetDistributionName() {
            return "chi";
        }

        #endregion IFunction Members

        #region Overrides

        public override VariableRestriction GetVariableRestriction() {
            return VariableRestrictions.NonNegative;
        }

        /// <summary>
        /// Only the one-parameter form is described; any other count gets null.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            List<VariableInfo> result = null;
            if( nParameters == 1 ) {
                var freedomParameter = VariableInfos.PositiveFreedom;
                result = new List<VariableInfo>() { freedomParameter };
            }

            return result;
        }

        /// <summary>
        /// Builds Chi with x degrees of freedom, without a range check here.
        /// </summary>
        public override IUnivariateDistribution CreateDistribution( double x ) {
            var result = new Chi( x );

            return result;
        }

        #endregion Overrides
    }

    internal class ChiSquaredGetter : StatDistributionGetter {
        #region IFunction Members


        public override string GetDistributionName() {
            return "chi squared";
        }

        /// <summary>
        /// The name
        /// </summary>
        public override string GetParserName() { return "ChiSquared"; }

        #endregion IFunction Members

        #region Overrides

        public override VariableRestriction GetVariableRestriction() {
            return VariableRestrictions.Positive;
        }

        /// <summary>
        /// Same shape as the chi getter: one positive degrees-of-freedom entry for a count of one,
        /// and null otherwise.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            List<VariableInfo> result = null;
            if( nParameters == 1 ) {
                var freedomParameter = VariableInfos.PositiveFreedom;
                result = new List<VariableInfo>() { freedomParameter };
            }

            return result;
        }

        public override IUnivariateDistribution CreateDistribution( double x ) {
            var result = new ChiSquared( x );

            return result;
        }

        #endregion Overrides
    }

    internal class ContinuousUniformGetter : StatDistributionGetter {
        #region IFunction Members


        public override string GetDistributionName() {
            return "continuous uniform";
        }

        /// <summary>
        /// The name
        /// </summary>
        public override string GetParserName() { return "ContinuousUniform"; }

        #endregion IFunction Members

        #region Overrides

        /// <summary>
        /// No bound check is made here; Fxx checks the ordering before handing over to the base
        /// class.
        /// </summary>
        public override IUnivariateDistribution CreateDistribution(
            double x,
            double y ) {

            var result = new ContinuousUniform(
                x,
                y );

            return result;
        }

        /// <summary>
        /// Both bounds are unrestricted, so their relative order is enforced in Fxx instead.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            List<VariableInfo> result = null;
            if( nParameters == 2 ) {
                var one = new VariableInfo(
                    "lower bound",
                    VariableRestrictions.None );

                var two = new VariableInfo(
                    "upper bound",
                    VariableRestrictions.None );

                result = new List<VariableInfo>() { one, two };
            }

            return result;
        }

        #endregion Overrides

        /// <summary>
        /// Checks the order of the bounds before the base handling: (1, 3) and (2, 2) go through,
        /// while (3, 1) sets the error below.
        /// </summary>
        protected override void Fxx( double x, double y ) {
            if( x <= y ) {
                base.Fxx( x, y );
            } else {

                string errorMessage =
                    "In the continous uniform distribution, the " +
                    "lower bound must be less than or equal to " +
                    "the upper bound.";

                _SetError( errorMessage );
            }
        }
    }


    internal class ErlangGetter : StatDistributionGetter {
        #region IFunction Members



        public override string GetDistributionName() {
            return "Erlang";
        }

        #endregion IFunction Members

        #region Overrides

        public override VariableRestriction GetVariableRestriction() {
            return VariableRestrictions.NonNegative;
        }

        /// <summary>
        /// Two parameters only, a positive integer shape and a positive rate; any other count gets
        /// null.
        /// </summary>
        public override List<VariableInfo> CreateParameterInfo( int nParameters ) {
            List<VariableInfo> result = null;
            if( nParameters == 2 ) {
                var shapeInfo = VariableInfos.PositiveIntegerShape;

                var rateInfo = VariableInfos.PositiveRate;

                result = new List<VariableInfo>() { shapeInfo, rateInfo };
            }

            return result;
        }

        public override IUnivariateDistribution CreateDistribution(
            double x,
            double y ) {

            // The cast truncates toward zero, so a shape of 2.7 becomes 2 for Erlang's integer
            // shape.
            int m = (int)x;

            var result = new Erlang( m, y );

            return result;
        }

        #endregion Overrides
    }

    #endregion Distributions Getters

    #endregion "More" Distributions

}
