/*
 * Numerical search helpers that find roots, intersections and local minima or maxima of user
 * equations near a given x. Equations are first compiled into double-to-double functions. Hit
 * searches scan strips of width XStep outward from the start, alternating sides, and run recursive
 * bisection in each strip. Extremum searches walk outward until the trend reverses, narrow the
 * turn with recursive three-point probing, then centre the answer on any run of equal values. Each
 * search keeps the result nearest the start and returns NaN or null when nothing is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Maths
{
  static class NumericalMath
  {
    /// <summary>
    /// Accepts a bisection candidate only if the function changes sign around it and looks locally
    /// linear. It samples the candidate and two neighbours on each side through MinusQuantum and
    /// AddQuantum, then takes the ratios of successive differences. All three ratios must lie
    /// within sqrt(0.000001) = 0.001 of 1. For samples -2, -1, 0, 1, 2 every ratio is 1 and the
    /// candidate is returned; otherwise the result is NaN.
    /// </summary>
    public static double CheckPossibleRoot(Func<double,double> function, double possibleRoot)
    {
      //if the function is continuous, it is reasonable to expect that the response (in a small region) will be increasing or decreasing
      double p = possibleRoot;
      double pm1 = p.MinusQuantum();
      double pm2 = pm1.MinusQuantum();
      double pp1 = p.AddQuantum();
      double pp2 =pp1.AddQuantum();

      double v0 = function(pm2), v1 = function(pm1), v2 = function(p), v3 = function(pp1), v4 = function(pp2);
      // If the three middle samples share a sign, the candidate does not sit on a crossing.
      if (Math.Sign(v3) == Math.Sign(v2) && Math.Sign(v2) == Math.Sign(v1)) return double.NaN;

      // A zero difference would divide by zero in the ratios below, and it also marks a flat spot,
      // so the candidate is rejected.
      if (v1 - v0 == 0 || v2 - v1 == 0 || v3 - v2 == 0 || v4 - v3 == 0)
        return double.NaN;

      double c3 = (v4 - v3) / (v3 - v2);
      double c2 = (v3 - v2) / (v2 - v1);
      double c1 = (v2 - v1) / (v1 - v0);

      double root_epsilon = Math.Sqrt(0.000001);
      if (Math.Abs(c3 - 1) < root_epsilon && Math.Abs(c2 - 1) < root_epsilon && Math.Abs(c1 - 1) < root_epsilon)
        return possibleRoot;
      else
        return double.NaN;
    }
    /// <summary>tries to find an x such that function of x is equal to 0.
    /// precondition: xMin needs to be less than xMax.</summary>
    /// <param name="yXMin">f(xMin)</param>
    /// <param name="yXMax">f(xMax)</param>
    /// <param name="goodBehaviorModulusForExit">this will return the current x if `behavior` is a multiple of this value</param>
    /// <param name="behavior"></param>
    public static double DoRootOfFunctionViaBisection(Func<double, double> function, bool knownToBeContinuous, double xMin, double xMax, double yXMin, double yXMax, int maxDepth, int goodBehaviorModulusForExit = -1, uint behavior = 1)
    {
      //This algorithm will not return 0 unless it actually found that f(0)=0
      if (double.IsNaN(yXMin) || double.IsNaN(yXMax)) return double.NaN; //assume that if f(x) is NaN for some x, it will be NaN for all x
      if (yXMin == 0) return xMin; //careful: should happen fairly often
      if (yXMax == 0) return xMax; //this also will happen a bunch, but we're almost surely only looking at continuous functions
      // Both endpoint values are nonzero and not NaN here, so each sign is +1 or -1. Equal signs
      // mean no crossing is bracketed.
      int signXMin = Math.Sign(yXMin), signXMax = Math.Sign(yXMax);
      if (signXMin == signXMax) return double.NaN;
      double xMid = (xMin + xMax) / 2;
      // The interval can no longer be halved in double precision. A function known to be
      // continuous must cross here. Otherwise the endpoint with the smaller absolute value is
      // accepted only if it is below 1e-12, or below 1e-6 and confirmed by CheckPossibleRoot, so a
      // sign jump such as at a pole gives NaN.
      if ((xMid == xMin) | (xMid == xMax))
      {
        if (knownToBeContinuous) return xMid; //since we're looking at the response of a continuous function at a tiny range
        double tooSmallEndpointTestDistance = 0.000000000001;
        double allowedEndpointTestDistance = 0.000001;
        double absYXMin = Math.Abs(yXMin), absYXMax = Math.Abs(yXMax);
        if (absYXMin <= absYXMax)
        {
          if (absYXMin < tooSmallEndpointTestDistance)
            return xMin;
          else if (absYXMin < allowedEndpointTestDistance)
            return CheckPossibleRoot(function, xMin);
          else
            return double.NaN;
        }
        else
        {
          if (absYXMax < tooSmallEndpointTestDistance)
            return xMax;
          else if (absYXMax < allowedEndpointTestDistance)
            return CheckPossibleRoot(function, xMax);
          else
            return double.NaN;
        }
      }

      var annealWithXMid = function(xMid);
      if (goodBehaviorModulusForExit != -1)
      {
        // Appends one bit per level to behavior, which starts at 1. The bit is 0 when f(xMid) lies
        // between the endpoint values and 1 otherwise. With a modulus of 8, three in-between steps
        // take behavior through 2, 4 and 8, and 8 % 8 == 0 returns xMid. For a power-of-two
        // modulus, this exit happens once the latest bits are all 0.
        behavior = 2 * behavior + ((yXMin <= annealWithXMid && annealWithXMid <= yXMax || yXMax <= annealWithXMid && annealWithXMid <= yXMin) ? 0u : 1u);
        if ((long)behavior % goodBehaviorModulusForExit == 0) return xMid; //promise: xMid is not an endpoint (checked above) or an observed NaN
      }
      if (double.IsNaN(annealWithXMid)) return double.NaN; //promise: will not return an observed NaN
      double signYXMid = Math.Sign(annealWithXMid);
      // A zero at the midpoint is an exact root. Otherwise the recursion below keeps the half
      // whose ends still differ in sign: a midpoint with xMin's sign becomes the new xMin, and any
      // other midpoint becomes the new xMax.
      if (signYXMid == 0) return xMid; //promise: will not break out early for yXMid == 0 (though this better happen at some point)
      // Depth is used up, so xMid is the best estimate; it is snapped to exactly 0 when its
      // magnitude is below 1e-30.
      if (maxDepth == 0)
      {
        if (Math.Abs(xMid) < 0.000000000000000000000000000001)
          return 0;
        else
          return xMid;
      }
      //promise: will not return an endpoint (checked above) or an observed NaN
      if (signYXMid == signXMin)
        return DoRootOfFunctionViaBisection(function, knownToBeContinuous, xMid, xMax, annealWithXMid, yXMax, maxDepth - 1, goodBehaviorModulusForExit, behavior);
      else
        return DoRootOfFunctionViaBisection(function, knownToBeContinuous, xMin, xMid, yXMin, annealWithXMid, maxDepth - 1, goodBehaviorModulusForExit, behavior);
    }
    /// <summary>
    /// Runs the bisection, then tidies answers near zero. If the root lies within 1e-14 of 0 and
    /// f(0) is at least as close to zero as f(root), 0 itself is returned. A NaN root fails the
    /// magnitude test and is returned unchanged.
    /// </summary>
    public static double RootOfFunctionViaBisection(Func<double, double> function, bool knownToBeContinuous, double xMin, double xMax, double yXMin, double yXMax, int maxDepth, int goodBehaviorModulusForExit = -1)
    {
      var root = DoRootOfFunctionViaBisection(function, knownToBeContinuous, xMin, xMax, yXMin, yXMax, maxDepth, goodBehaviorModulusForExit);
      if (Math.Abs(root) < 0.00000000000001)
      {
        var fRoot = function(root);
        if (Math.Abs(function(0)) <= Math.Abs(fRoot))
          root = 0;
      }
      return root;
    }
    /// <summary>
    /// Overload that evaluates the function at both ends before searching.
    /// </summary>
    public static double RootOfFunctionViaBisection(Func<double, double> f, bool knownToBeContinuous, double xMin, double xMax, int maxDepth, int goodBehaviorModulusForExit = -1)
    {
      var yXMin = f(xMin);
      var yXMax = f(xMax);
      return RootOfFunctionViaBisection(f, knownToBeContinuous, xMin, xMax, yXMin, yXMax, maxDepth, goodBehaviorModulusForExit);
    }
    /// <summary>
    /// Compiles each equation into a function, giving each one its own non-checking evaluation
    /// parameter, and drops equations whose Function call returns null. Each tuple holds the
    /// equation, the function and that parameter in that order, and the output keeps the input
    /// order.
    /// </summary>
    public static List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>> EquationsWithValidFunctions(IGetWindowModel store, List<UserEquation> equations)
    {
      List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>> searchEquations = new List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>>();
      foreach (UserEquation equation in equations)
      {
        NonCheckingUnivariateEvaluationParameter createError = EvaluationParameters.NonChecking();
        var function = equation.Function(store, createError, true);
        if (function != null)
          searchEquations.Add(new Tuple<UserEquation, Func<double, double>, IEvaluationParameter>(equation, function, createError));
      }
      return searchEquations;
    }
    /// <summary>
    /// Search driver shared by the root and intersection searches. findHitsInRange is called on
    /// strips of width dX and returns an x or NaN, and the hit closest to initialMathX wins.
    /// </summary>
    public static double SearchForHitsNear(
      IGetWindowModel store,
      double initialMathX,
      int maxScreenDX,
      GraphInfo info,
      List<UserEquation> equations,
      Func<List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>>, double, double, double, double> findHitsInRange)
    {
      List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>> searchEquations = EquationsWithValidFunctions(store, equations);
      double bestHitX = double.NaN;
      double dX = info.XStep, windowXMin = info.XMin, windowXMax = info.XMax;
      {//want to look in the neighborhood of initialMathX on both sides of it, but don't want to look at the same place twice.  going to look at,then, dX * { {k}  \cup  {-(k+1)} : k+1 in {1, 2, ..., ceil(WINDOW_MAX_DISTANCE_IN_SCREEN_PIXELS/dX) }  \cap  Z  }
        double mathDX = info.ToMathDX(maxScreenDX);
        double rangeTryMX;

        // Offsets run 0, dX, -dX, 2dX, -2dX and so on, so the strips [x+r, x+r+dX] tile both sides
        // without overlap. Only positive offsets can end the loop. With dX = 1 and mathDX = 2.5,
        // the offsets tried are 0, 1, -1, 2 and -2.
        for (rangeTryMX = 0; rangeTryMX < mathDX; rangeTryMX = (rangeTryMX > 0) ? (-1 * rangeTryMX) : (dX - rangeTryMX))
        {
          double funcXs = initialMathX + rangeTryMX, funcXe = funcXs + dX;
          if (!(funcXe < windowXMin) && !(funcXs > windowXMax)) //don't look outside of xMin...xMax (function might be domain error)
          {
            double x = findHitsInRange(searchEquations, funcXs, funcXe, initialMathX);
            if (double.IsNaN(bestHitX) || (!double.IsNaN(x) && (Math.Abs(x - initialMathX) < Math.Abs(bestHitX - initialMathX))))
              bestHitX = x;

            // A hit is returned only after an in-window negative offset, once both sides at that
            // distance have been searched. Until then, a hit found on the right can still be
            // replaced by a closer one on the left.
            if (!double.IsNaN(bestHitX) && rangeTryMX < 0) return bestHitX;
          }
        }
      }
      return bestHitX;
    }
    public static double SearchForIntersectionsNear(IGetWindowModel getStore, double initialMathX, int maxScreenDX, GraphInfo info, List<UserEquation> equations)
    {
      Func<List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>>, double, double, double, double> searchForIntersectionsInRange = SearchForIntersectionsInRange;
      return SearchForHitsNear(getStore, initialMathX, maxScreenDX, info, equations, searchForIntersectionsInRange);
    }
    /// <summary>
    /// Intersections are roots of the difference for each unordered pair of functions. n equations
    /// need n(n-1)/2 bisection searches, for example 3 for 3 equations, and fewer than two
    /// equations give NaN.
    /// </summary>
    public static double SearchForIntersectionsInRange(
      List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>> searchEquations,
      double mathXMin,
      double mathXMax,
      double asCloseAsPossibleToX)
    {
      double xHit = double.NaN;
      int qu = searchEquations.Count;
      for (int iSearchEquation = 0; iSearchEquation < qu; iSearchEquation++)
      {
        var searchEquation1 = searchEquations[iSearchEquation];
        var searchFunction1 = searchEquation1.Item2;
        for (int jSearchEquation = iSearchEquation + 1; jSearchEquation < qu; jSearchEquation++)
        {
          var searchEquation2 = searchEquations[jSearchEquation];
          var searchFunction2 = searchEquation2.Item2;
          double searchEquation3(double xValue) => searchFunction2(xValue) - searchFunction1(xValue);
          // Bisection over the whole strip finds a crossing only when the difference has opposite
          // signs, or a zero, at the strip ends. Two crossings inside one strip leave equal signs
          // at the ends and give NaN.
          double x_ij = RootOfFunctionViaBisection(searchEquation3, false, mathXMin, mathXMax, 200);
          if (!double.IsNaN(x_ij)) //because this algorithm depends on the function being continuous, we may find NaN hits
          {
            if (double.IsNaN(xHit) || Math.Abs(x_ij - asCloseAsPossibleToX) < Math.Abs(xHit - asCloseAsPossibleToX))
              xHit = x_ij;
          }
        }
      }
      return xHit;
    }
    /// <summary>
    /// Uses the same nearest-hit selection as the intersection search, but searches each function
    /// for its own zero.
    /// </summary>
    public static double SearchForRootsInRange(
      List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>> searchEquations,
      double mathXMin,
      double mathXMax,
      double tryToStayNearMathX)
    {
      double xHit = double.NaN;
      foreach (Tuple<UserEquation, Func<double, double>, IEvaluationParameter> searchEquation in searchEquations)
      {
        double x_i = RootOfFunctionViaBisection(searchEquation.Item2, false, mathXMin, mathXMax, 200);
        if (!double.IsNaN(x_i))
        {
          if (double.IsNaN(xHit) || Math.Abs(x_i - tryToStayNearMathX) < Math.Abs(xHit - tryToStayNearMathX))
            xHit = x_i;
        }
      }
      return xHit;
    }
    public static double SearchForRootsNear(IGetWindowModel store, double initialMathX, int maxScreenDX, GraphInfo info, List<UserEquation> equations)
    {
      Func<List<Tuple<UserEquation, Func<double, double>, IEvaluationParameter>>, double, double, double, double> searchForRootsInRange = SearchForRootsInRange;
      return SearchForHitsNear(store, initialMathX, maxScreenDX, info, equations, searchForRootsInRange);
    }
    /// <summary>
    /// Narrows a suspected turn among x0 &lt; x1 &lt; x2 by probing the midpoints x01 and x12. sign
    /// is +1 for a minimum and -1 for a maximum, so multiplying by it turns both cases into a
    /// search for the lower value. The first in-range point lower than its right neighbour becomes
    /// the centre of the next half-width call. Recursion ends when a midpoint can no longer be
    /// separated from its neighbours. It gives null on any NaN sample, or when no in-range point
    /// qualifies.
    /// </summary>
    private static MinMaxInfo InvestigateReversal(
      double x0, double x1, double x2,
      double yMin, double yMax,
      bool lookForMin,
      UserEquation equation, Func<double, double> function,
      double? knownDifferentBelow, double? knownDifferentAbove)
    {
      int sign = lookForMin ? 1 : -1;
      double x01 = (x0 + x1) / 2, x12 = (x1 + x2) / 2;
      if (x0 == x01 || x01 == x1)
        return new MinMaxInfo(x01, knownDifferentBelow, knownDifferentAbove, lookForMin, equation, function);
      if (x1 == x12 || x12 == x2)
        return new MinMaxInfo(x12, knownDifferentBelow, knownDifferentAbove, lookForMin, equation, function);

      double y0 = function(x0), y01 = function(x01), y1 = function(x1), y12 = function(x12), y2 = function(x2);
      // knownDifferentBelow keeps the largest left point whose value differed from the centre
      // value. The right bound passed down is simply the right end of the chosen sub-interval.
      if (y0 != y1) knownDifferentBelow = !knownDifferentBelow.HasValue ? x0 : Math.Max(x0, knownDifferentBelow.Value);
      if (DoubleAdditions.AnyNaN(y0, y01, y1, y12, y2)) return null;

      // Only midpoints whose values lie inside [yMin, yMax] may become a new centre.
      bool y01InRange = y01 >= yMin && y01 <= yMax, y12InRange = y12 >= yMin & y12 <= yMax;
      if (y01InRange && y1 * sign > y01 * sign)
        return InvestigateReversal(x0, x01, x1, yMin, yMax, lookForMin, equation, function, knownDifferentBelow, x1);
      if (y01InRange & y12InRange && y12 * sign > y1 * sign)
        return InvestigateReversal(x01, x1, x12, yMin, yMax, lookForMin, equation, function, knownDifferentBelow, x12);
      if (y12InRange && y2 * sign > y12 * sign)
        return InvestigateReversal(x1, x12, x2, yMin, yMax, lookForMin, equation, function, knownDifferentBelow, x2);

      return null;
    }
    /// <summary>
    /// Calls InvestigateReversal with x0 and x2 as the starting bounds, then moves the answer to
    /// the middle of the run of x values that share exactly its y. That run is searched between the
    /// bounds the result reports. If those bounds are null, it is searched between x0 and x2
    /// widened by 1% of the step and clamped to [xMin, xMax]; with x0 = 0 and x1 = 1 the widening
    /// is 0.01.
    /// </summary>
    public static MinMaxInfo AdjustedInvestigateReversal(
      double x0, double x1, double x2,
      double xMin, double xMax, double yMin, double yMax,
      bool lookForMin,
      UserEquation equation, Func<double, double> function)
    {
      //initial occurence of y-value is too sensitive to graph numerical inaccuracies:
      double adjustment = (x1 - x0) * (1.0 / 100);
      double xBadBelow = Math.Max(xMin, x0 - adjustment);
      double xBadAbove = Math.Min(xMax, x2 + adjustment);
      var result = InvestigateReversal(x0, x1, x2, yMin, yMax, lookForMin, equation, function, x0, x2);
      if (result != null)
      {
        double min = result.X;
        double yMin2 = function(min);
        double localXBadBelow = result.XBadBelow ?? xBadBelow, localXBadAbove = result.XBadAbove ?? xBadAbove;
        double midpoint = MidpointOfRegionWhere(s => function(s) == yMin2, min, localXBadBelow, localXBadAbove);
        result.X = midpoint;
      }
      return result;
    }
    enum MinMaxClassification { Flat, PossibleMin, PossibleMax, Increasing, Decreasing, NaN }
    /// <summary>
    /// The checks run in order, so ties go to Flat, then Increasing, then Decreasing. Every triple
    /// of non-NaN values matches one of the first five cases, so NaN is reached only when some
    /// input is NaN and every comparison is false.
    /// </summary>
    private static MinMaxClassification ClassifyMinMax(double y0, double y1, double y2)
    {
      if (y0 == y1 && y1 == y2)
        return MinMaxClassification.Flat;
      else if (y0 <= y1 && y1 <= y2)
        return MinMaxClassification.Increasing;
      else if (y0 >= y1 && y1 >= y2)
        return MinMaxClassification.Decreasing;
      else if (y0 > y1 && y1 < y2)
        return MinMaxClassification.PossibleMin;
      else if (y0 < y1 && y1 > y2)
        return MinMaxClassification.PossibleMax;
      else
        return MinMaxClassification.NaN;
    }
    /// <summary>
    /// Finds the extremum of one function nearest xStart. It first classifies the samples at
    /// xStart-dX, xStart and xStart+dX. A turn there is examined directly. A monotone shape makes
    /// it walk outward by dX on both sides, looking for where the trend stops. It returns null for
    /// flat or NaN samples, or when neither side finds a turn.
    /// </summary>
    public static MinMaxInfo FindMinMax(
      double xMin, double xMax, double yMin, double yMax,
      UserEquation equation, Func<double, double> function,
      double xStart, double dX)
    {
      double x0 = xStart - dX, x1 = xStart, x2 = xStart + dX;
      double y0 = function(x0), y1 = function(x1), y2 = function(x2);
      if (DoubleAdditions.AnyNaN(y0, y1, y2)) return null;

      bool y0InRange = y0 >= yMin && y0 <= yMax, y2InRange = y2 >= yMin && y2 <= yMax;

      //whether we have a min or a max is equivalent to whether y0 is bigger or smaller than y2
      int increasing = 0;
      MinMaxInfo result = null;
      switch (ClassifyMinMax(y0, y1, y2))
      {
        case MinMaxClassification.Flat:
          return null;
        case MinMaxClassification.Increasing: increasing = 1; break;
        case MinMaxClassification.Decreasing: increasing = -1; break;
        case MinMaxClassification.NaN:
          return null;
        case MinMaxClassification.PossibleMin:
          result = AdjustedInvestigateReversal(x0, x1, x2, xMin, xMax, yMin, yMax, true, equation, function);
          break;
        case MinMaxClassification.PossibleMax:
          result = AdjustedInvestigateReversal(x0, x1, x2, xMin, xMax, yMin, yMax, false, equation, function);
          break;
        default:
          throw new Zenmerio.Common.Debugging.BreakingException();
      }
      if (result != null) return result;

      int dSide = 0;
      // Each side continues until a NaN, a failed investigation or the window edge stops it. The
      // flags start from whether the first outer samples lay in [yMin, yMax] and are never set
      // back to true. The right side is checked first at each step, so at equal distance a
      // right-hand result wins.
      while (y2InRange || y0InRange)
      {
        //going up
        if (y2InRange)
        {
          // At step dSide the right window is [xStart + dSide*dX, xStart + (dSide+2)*dX], so the
          // first window starts at xStart itself.
          x0 = xStart + dSide * dX;
          x1 = x0 + dX;
          x2 = x1 + dX;
          y1 = function(x1);
          y2 = function(x2);
          if (DoubleAdditions.AnyNaN(y1, y2))
            y2InRange = false;
          else
          {
            // Moving right, the next value no longer continues the trend. A decreasing function
            // has therefore reached a minimum, and an increasing one a maximum.
            if (y2 * increasing <= y1 * increasing)
            {
              bool lookForMin = increasing == -1;
              result = AdjustedInvestigateReversal(x0, x1, x2, xMin, xMax, yMin, yMax, lookForMin, equation, function);
              if (result == null)
                y2InRange = false;
              else { return result; }
            }
            if (x2 >= xMax) y2InRange = false;
          }
        }
        //going down
        if (y0InRange)
        {
          x2 = xStart - dSide * dX;
          x1 = x2 - dX;
          x0 = x1 - dX;
          y0 = function(x0);
          y1 = function(x1);
          if (DoubleAdditions.AnyNaN(y0, y1))
            y0InRange = false;
          else
          {
            // Moving left, an increasing function should keep falling. If y0 is not beyond y1 in
            // the trend's direction, an increasing function has a minimum here and a decreasing
            // one a maximum.
            if (y0 * increasing >= y1 * increasing)
            {
              bool lookForMin = increasing == 1;
              result = AdjustedInvestigateReversal(x0, x1, x2, xMin, xMax, yMin, yMax, lookForMin, equation, function);
              if (result == null)
                y0InRange = false;
              else { return result; }
            }
            if (x0 <= xMin) y0InRange = false;
          }
        }
        dSide++;
      }
      return null;
    }
    /// <summary>
    /// Runs FindMinMax on each equation that compiles to a function and disposes its evaluation
    /// parameter afterward. It keeps the extremum x nearest xStart, or NaN if none is found.
    /// </summary>
    public static double SearchForMinMax(IGetWindowModel getStore, double xMin, double xMax, double yMin, double yMax, List<UserEquation> equations, double xStart, double dX)
    {
      double xHit = double.NaN;
      foreach (UserEquation equation in equations)
        using (NonCheckingUnivariateEvaluationParameter createError = EvaluationParameters.NonChecking())
        {
          var function = equation.Function(getStore, createError, true);
          if (function != null)
          {
            MinMaxInfo result = FindMinMax(xMin, xMax, yMin, yMax, equation, function, xStart, dX);
            if (result != null)
            {
              double x_i = result.X;
              if (double.IsNaN(xHit) || Math.Abs(x_i - xStart) < Math.Abs(xHit - xStart))
                xHit = x_i;
            }
          }
        }
      return xHit;
    }
    /// <summary>
    /// Tests 51 evenly spaced points from xFinal (i = 0) to xInitial (i = 50), then four more at
    /// irrational fractions that lie off that grid. It returns the first x where the condition
    /// fails, or null if the condition held at every point.
    /// </summary>
    public static double? LookForFailureOfConditionInRegion(Func<double, bool> condition, double xInitial, double xFinal)
    {
      int portions = 50;
      double dxPortions = portions;
      for (int i = 0; i <= portions; i++)
      {
        double x1Portion = i / dxPortions, x2Portion = (portions - i) / dxPortions;
        double x = xInitial * x1Portion + xFinal * x2Portion;
        if (!condition(x))
          return x;
      }
      List<double> testPointsI_PrefixP = new List<double>();
      testPointsI_PrefixP.Add(1.0 / Math.PI);
      testPointsI_PrefixP.Add(1 / Math.E); //=0.36787944117144233
      testPointsI_PrefixP.Add(1 - 1 / Math.E); //=0.6321205588285577
      testPointsI_PrefixP.Add(1 - 1.0 / Math.PI); //0.6816901138162093
      foreach (double i in testPointsI_PrefixP)
      {
        double x = xInitial * i + xFinal * (1 - i);
        if (!condition(x))
          return x;
      }
      return null;
    }
    /// <summary>
    /// Bisects between a point where the condition holds and a test endpoint, moving the holding
    /// side forward whenever the midpoint passes. Once the two points can no longer be split, it
    /// returns the last passing point, so the result is never testEndpoint itself. A gap in the
    /// region between the two points can go unnoticed.
    /// </summary>
    private static double InitialGuessEndpointOfRegionWhere(Func<double, bool> condition, double testSuccess, double testEndpoint)
    {
      double xTestMid = (testSuccess + testEndpoint) / 2;
      if (xTestMid == testSuccess || xTestMid == testEndpoint)
        return testSuccess;

      if (condition(xTestMid))
        return InitialGuessEndpointOfRegionWhere(condition, xTestMid, testEndpoint);
      else
        return InitialGuessEndpointOfRegionWhere(condition, testSuccess, xTestMid);
    }
    private static bool ConditionAppearsToHoldThroughout(Func<double, bool> condition, double guess, double initialValue)
    {
      return !LookForFailureOfConditionInRegion(condition, guess, initialValue).HasValue;
    }
    /// <summary>
    /// Accepts the bisection guess only if sampling between initialSuccess and the guess finds no
    /// failure; otherwise it returns initialFailure.
    /// </summary>
    private static double EndpointOfRegionWhere(Func<double, bool> condition, double initialSuccess, double initialFailure)
    {
      double guess = InitialGuessEndpointOfRegionWhere(condition, initialSuccess, initialFailure);
      if (ConditionAppearsToHoldThroughout(condition, initialSuccess, guess))
        return guess;
      else
        return initialFailure;
    }
    /// <summary>
    /// Finds the edges of the region on each side of xGood by bisection and returns their average.
    /// For example, a run of equal values over [1, 3] searched from 1.5 gives about 2. If the
    /// condition fails at that average, as when the region has gaps, xGood is returned instead.
    /// </summary>
    private static double MidpointOfRegionWhere(Func<double,bool> condition, double xGood, double searchBottom, double searchTop)
    {
      double leftSideOfRegion = InitialGuessEndpointOfRegionWhere(condition, xGood, searchBottom);
      double rightSideOfRegion = InitialGuessEndpointOfRegionWhere(condition, xGood, searchTop);
      double midpoint = (leftSideOfRegion + rightSideOfRegion) / 2;
      if (condition(midpoint))
        return midpoint;
      else
        return xGood;
    }
  }
}
