/*
 * Solves a triangle from up to three user-entered sides and angles (angles in degrees) and keeps
 * the computed values next to the entered ones. DoubleWithSource holds one value plus a flag for
 * whether the user typed it. TriangleForSolver owns six of these objects, which are shared with
 * its Sides and Angles lists, along with a solver State and optional vertex coordinates. Solve
 * builds a TriangleSolutionComputer, which copies only the entered values into its own lists,
 * reordered so the most complete side/angle pairs come first. The computer then picks a case (two
 * angles, SSA, SAS, SSS or three angles), sets State and, on success, writes results back through
 * MapToTriangle without overwriting entries. Area and UpdateVertexCoordinates read the filled
 * values afterwards.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using static System.Math;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.TriangleSolver
{
    /// <summary>
    /// One measurement that may be unknown (X null), with a flag telling whether the user entered
    /// it or a solver computed it.
    /// </summary>
    class DoubleWithSource
    {
		public double? X { get; set; }
        public bool EnteredByUser { get; set; }

        public void BecomeClone(DoubleWithSource other)
        {
            X = other.X;
            EnteredByUser = other.EnteredByUser;
        }

        public void Reset()
        {
            X = null;
            EnteredByUser = false;
        }

        public DoubleWithSource()
        {
            Reset();
        }

        public DoubleWithSource(DoubleWithSource otherDWS)
            : this()
        {
            BecomeClone(otherDWS);
        }

        public bool IsKnown
        {
            get { return (X != null); }
        }

        /// <summary>
        /// Keeps user entries and clears only computed values, so a triangle can be re-solved from
        /// its inputs alone.
        /// </summary>
        public void ResetIfCalculated ()
        {
            if (!EnteredByUser)
                Reset();
        }

        /// <summary>
        /// Exposes the value only when the user entered it. The solver reads inputs through this
        /// property, so computed leftovers never count as inputs.
        /// </summary>
        public double? EnteredX
        {
            get
            {
                if (EnteredByUser)
                    return X;
                return null;
            }
        }

        /// <summary>
        /// Computed values get a "Computed: " prefix, so a computed 5 prints as "Computed: 5" and
        /// an entered 5 prints as "5".
        /// </summary>
        public override string ToString()
        {
            var x = X;
            var byUser = EnteredByUser;
            string result;
			if (x == null) 
				result = "null";
			else {
				if (byUser)
					result = x.ToString();
				else
					result = "Computed: " + x.ToString();
			}
            return result;
        }

        /// <summary>
        /// Passing null clears the flag as well, so a cleared entry is never counted as entered.
        /// </summary>
        public void setEntered(double? x)
        {
            X = x;
            EnteredByUser = (x != null);
        }

		public void setCalculated (double x)
		{
			X = x;
			EnteredByUser = false;
		}
    }

    partial class TriangleForSolver
    {
        /// <summary>
        /// Side i is opposite angle i. The six objects are created once in fillArrays and are later
        /// only mutated, never replaced.
        /// </summary>
        public DoubleWithSource SideA { get; private set; }
        public DoubleWithSource SideB { get; private set; }
        public DoubleWithSource SideC { get; private set; }
        public DoubleWithSource AngleA { get; private set; }
        public DoubleWithSource AngleB { get; private set; }
        public DoubleWithSource AngleC { get; private set; }

        /// <summary>
        /// Holds the same instances as SideA..SideC and AngleA..AngleC, so a write through either
        /// route is visible through both.
        /// </summary>
        public List<DoubleWithSource> Sides { get; private set; }
        public List<DoubleWithSource> Angles { get; private set; }

        public Dictionary<String, DoubleWithSource> SidesAndAngles 
        {
            get {
                var a = SideA;
                var b = SideB;
                var c = SideC;
                var A = AngleA;
                var B = AngleB;
                var C = AngleC;
				// Builds a new dictionary on each call, over the same live objects, using the keys
				// that SideOrAngleNamed accepts: lowercase for sides, uppercase for angles.
				return new Dictionary<String, DoubleWithSource>() {{ "a", a }, { "b", b }, { "c", c }, { "A", A }, { "B", B }, { "C", C }, };
            }
        }
        public TriangleSolverState State { get; set; }

        /// <summary>
        /// The corners A, B and C placed by UpdateVertexCoordinates; null while the state has no
        /// finite number of solutions.
        /// </summary>
        public Dictionary<string, PointD> VertexCoordinates { get; set; }

        /// <summary>
        /// MinX, MinY, MaxX and MaxY form the bounding box of the placed corners. With no
        /// coordinates they return double.MaxValue or double.MinValue unchanged, so callers must
        /// check VertexCoordinates first.
        /// </summary>
        public double MinX
        {
            get
            {
				var result = double.MaxValue;
				var coords = VertexCoordinates;
				if (coords != null) {
					foreach (KeyValuePair<string, PointD> item in coords) {
						var thisX = item.Value.X;
						if (thisX < result)
							result = thisX;
					}
				}
				return result;
            }
        }

        public double MinY
        {
            get
            {
				var result = double.MaxValue;
				var coords = VertexCoordinates;
				if (coords != null) {
					foreach (KeyValuePair<string, PointD> item in coords) {
						var thisY = item.Value.Y;
						if (thisY < result)
							result = thisY;
					}
				}
				return result;
            }
        }

        public double MaxX
        {
            get
            {
				var result = double.MinValue;
				var coords = VertexCoordinates;
				if (coords != null) {
					foreach (KeyValuePair<string, PointD> item in coords) {
						var thisX = item.Value.X;
						if (thisX > result)
							result = thisX;
					}
				}
				return result;
            }
        }

        public double MaxY
        {
            get
            {
				var result = double.MinValue;
				var coords = VertexCoordinates;
				if (coords != null) {
					foreach (var item in coords) {
						var thisY = item.Value.Y;
						if (thisY > result)
							result = thisY;
					}
				}
				return result;
            }
        }

        public bool UseLargeTriangleIfTwoSolutions
        {
            get {
                return TriangleSolverStateAdditions.UseLargeTriangleIfTwoSolutions(State);
            }
        }

        /// <summary>
        /// Uses Heron's formula only when the given state counts as solved and all three sides have
        /// values. Otherwise it returns an unknown value. Example: sides 3, 4, 5 give an area of 6.
        /// </summary>
        public DoubleWithSource Area(TriangleSolverState state)
        {
            var result = new DoubleWithSource();
            if (state.IsSolved())
            {
                var a = SideA.X;
                var b = SideB.X;
                var c = SideC.X;
                if (a != null && b != null && c != null)
                {
                    var area = TriangleSolutionComputer.HeronsFormulaArea ((double)a, (double)b, (double)c);
                    result.setCalculated (area);
                }
            }
            return result;
        }

        /// <summary>
        /// Unknown names return null rather than throwing.
        /// </summary>
        public DoubleWithSource SideOrAngleNamed (string name)
        {
            
            switch (name)
            {
                case "a":
                    return SideA;
                case "b":
                    return SideB;
                case "c":
                    return SideC;
                case "A":
                    return AngleA;
                case "B":
                    return AngleB;
                case "C":
                    return AngleC;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps each state to a count: -1 when no count is defined yet, 0 for every failure or
        /// overdetermined state, and 2 for both ambiguous SSA states. An unlisted enum value
        /// throws.
        /// </summary>
        public static int NSolutionsForState (TriangleSolverState state)
        {
            switch (state)
            {
                case TriangleSolverState.Unattempted:
                    return -1;
                case TriangleSolverState.NotEnoughValues:
                    return (-1);
                case TriangleSolverState.OneSolution:
                    return 1;
                case TriangleSolverState.TwoSolutionsSmall:
                    return 2;
                case TriangleSolverState.TwoSolutionsBig:
                    return 2;
                case TriangleSolverState.NoSolutionsAngleSumGreaterThan180Degrees:
                    return 0;
                case TriangleSolverState.NoSolutionsTriangleInequality:
                    return 0;
                case TriangleSolverState.NoSolutionsSSASideTooShortToReach:
                    return 0;
                case TriangleSolverState.InfinitelyManySolutions:
                    return (int.MaxValue); // there are really infinitely many solutions but meh...
                case TriangleSolverState.Overdetermined:
                    return 0;
                default:
                    throw new Exception("Invalid state");
            }
        }

		public int NSolutions 
		{
			get {
				return NSolutionsForState (State);
			}
		}

        /// <summary>
        /// The side and angle lists are filled in matching order, which the solver relies on when
        /// it pairs Sides[i] with Angles[i].
        /// </summary>
        void fillArrays()
        {
            var sideA = new DoubleWithSource();
            var sideB = new DoubleWithSource();
            var sideC = new DoubleWithSource();
            var angleA = new DoubleWithSource();
            var angleB = new DoubleWithSource();
            var angleC = new DoubleWithSource();
            this.SideA = sideA;
            this.SideB = sideB;
            this.SideC = sideC;
            this.AngleA = angleA;
            this.AngleB = angleB;
            this.AngleC = angleC;
			var sides = new List<DoubleWithSource> { sideA, sideB, sideC };
			var angles = new List<DoubleWithSource> { angleA, angleB, angleC };
			this.Sides = sides;
			this.Angles = angles;
        }

		/// <summary>
		/// Counts both entered and computed values, unlike the computer's counters, which see only
		/// entries.
		/// </summary>
		public int nKnowns
		{
			get {
				var result = 0;
				for (var i = 0; i < 3; i++)
				{
					var thisSide = Sides [i];
					var thisAngle = Angles [i];
					var sideValue = thisSide.X;
					var angleValue = thisAngle.X;
					if (sideValue != null)
						result += 1;
					if (angleValue != null)
						result += 1;
				}
				return result;
			}
		}

		public TriangleForSolver()
        {
            fillArrays();
            State = TriangleSolverState.Unattempted;
        }

        /// <summary>
        /// Every argument goes through setEntered, so each non-null argument is marked as a user
        /// entry and each null one stays unknown.
        /// </summary>
        public TriangleForSolver(double? a, double? b = null, double? c = null, double? A = null, double? B = null, double? C = null) : this()
        {
			
			SideA.setEntered(a);
			SideB.setEntered(b);
			SideC.setEntered(c);
			AngleA.setEntered(A);
			AngleB.setEntered(B);
			AngleC.setEntered(C);
        }

        /// <summary>
        /// Copies into the existing objects instead of replacing them, which keeps the Sides and
        /// Angles lists pointing at the same instances. VertexCoordinates is not copied.
        /// </summary>
        public void BecomeClone(TriangleForSolver otherTFS)
        {
            SideA.BecomeClone(otherTFS.SideA);
            SideB.BecomeClone(otherTFS.SideB);
            SideC.BecomeClone(otherTFS.SideC);
            AngleA.BecomeClone(otherTFS.AngleA);
            AngleB.BecomeClone(otherTFS.AngleB);
            AngleC.BecomeClone(otherTFS.AngleC);
            State = otherTFS.State;
        }

        public TriangleForSolver(TriangleForSolver otherTFS)
            : this()
        {
            BecomeClone(otherTFS);
        }

        public void ClearAllValues()
        {
            SideA.Reset();
            SideB.Reset();
            SideC.Reset();
            AngleA.Reset();
            AngleB.Reset();
            AngleC.Reset();
            State = TriangleSolverState.Unattempted;
        }

        /// <summary>
        /// Resetting State alongside the values keeps the pair consistent, since the computed
        /// values belonged to the old state.
        /// </summary>
        public void ClearCalculatedValues()
        {
            SideA.ResetIfCalculated();
            SideB.ResetIfCalculated();
            SideC.ResetIfCalculated();
            AngleA.ResetIfCalculated();
            AngleB.ResetIfCalculated();
            AngleC.ResetIfCalculated();
            State = TriangleSolverState.Unattempted;
        }

        /// <summary>
        /// Sums only entered angles and uses a strict test, so 100 + 80 passes here even though it
        /// leaves a third angle of 0.
        /// </summary>
        public bool anglesAreToBig()
        {
			var angleSum = 0.0;
			for (var i = 0; i < 3; i++) {
				var thisAngleEntered = Angles [i].EnteredX;
				if (thisAngleEntered != null)
					angleSum += (double)thisAngleEntered;
			}
			if (angleSum > 180)
				return true;
			return false;
        }

        /// <summary>
        /// Only the three solved states count. InfinitelyManySolutions and every failure state
        /// return false.
        /// </summary>
        public static bool SolverStateHasFiniteNumberOfSolutions (TriangleSolverState state)
        {
			switch (state) 
			{
				case TriangleSolverState.OneSolution:
				case TriangleSolverState.TwoSolutionsSmall:
				case TriangleSolverState.TwoSolutionsBig:
					return true;
				default:
					return false;
			}
        }
                

        /// <summary>
        /// Places corner A at the origin and corner B on the positive x axis at distance c. Corner
        /// C is placed at distance b along angle A: for b=4, c=3, A=90 it lands at (0, 4), up to
        /// floating error. The casts assume Solve has filled b, c and A, which every
        /// finite-solution state it sets guarantees.
        /// </summary>
        public void UpdateVertexCoordinates ()
        {
			if (SolverStateHasFiniteNumberOfSolutions (State)) {
				var newDict = new Dictionary<string, PointD> ();
				var b = (double)SideB.X;
				var c = (double)SideC.X;
				var alpha = (double)AngleA.X * PI / 180;
				PointD pA = new PointD (0, 0);
				PointD pB = new PointD (c, 0);
				PointD pC = new PointD (b * Cos (alpha), b * Sin (alpha));
				newDict ["A"] = pA;
				newDict ["B"] = pB;
				newDict ["C"] = pC;
				VertexCoordinates = newDict;
			} else {
				VertexCoordinates = null;
			}
        }
            
        /// <summary>
        /// The computer reads only entered values, so stale computed values never feed in. On
        /// failure the triangle's earlier computed values are left untouched, and only State
        /// changes.
        /// </summary>
        public TriangleSolverState Solve (bool useLargeTriangleIfTwoSolutions)
        {
            var computer = new TriangleSolutionComputer (this);
            var solved = computer.Solve (useLargeTriangleIfTwoSolutions);
            if (solved)
                computer.MapToTriangle ();
            return State;
        }
    }
    static internal class TrianglesForSolver
    {
        /// <summary>
        /// A single instance shared by every caller, so any change made to it is seen everywhere.
        /// </summary>
        static public TriangleForSolver Empty { get; } = new TriangleForSolver ();
    }

    /// <summary>
    /// Works on a relabelled copy of the entries: working index 0 is the triangle index with the
    /// most entered data. It writes results back only through MapToTriangle.
    /// </summary>
    internal class TriangleSolutionComputer
    {
		public TriangleForSolver Triangle { get; set; }

		/// <summary>
		/// Absorbs floating error in the SSA sine test and in the three-angle sum check.
		/// </summary>
		private static double RoundoffTolerance = 1e-12;

        public TriangleSolutionComputer(TriangleForSolver triangle)
        {
            Triangle = triangle;
			var sides = triangle.Sides;
			var angles = triangle.Angles;
            // keyMap gives each triangle index a distinct order from 0 to 2, so the inverse map
            // below never meets a duplicate key.
            var keyMap = this.keyMap(triangle);
            this.sides = new List<double?>();
            this.angles = new List<double?>();
            var inverseKeyMap = new Dictionary<int, int>();
            foreach (var item in keyMap)
            {
				var orderA = item.Key;
				var orderB = item.Value;
				inverseKeyMap.Add (orderB, orderA);
            }
            keyMapDictionary = keyMap;
            inverseKeyMapDictionary = inverseKeyMap;
            // Fills working slot k from the triangle index that keyMap ranked k-th, copying
            // entered values only.
            for (var keyMapOrder = 0; keyMapOrder < 3; keyMapOrder++)
            {
                var triangleOrder = inverseKeyMap[keyMapOrder];
                var thisAngleEntered = angles[triangleOrder].EnteredX;
				this.angles.Add(thisAngleEntered);
                var thisSideEntered = sides[triangleOrder].EnteredX;
				this.sides.Add(thisSideEntered);
            }
        }

        List<double?> sides { get; set; }
        List<double?> angles { get; set; }

        Dictionary<int, int> keyMapDictionary { get; set; }
        Dictionary<int, int> inverseKeyMapDictionary { get; set; }

        /// <summary>
        /// Counts non-null slots in the working list, so once calculateMissingAngle fills a slot it
        /// counts too, despite the name.
        /// </summary>
        int nAnglesEnteredByUser
        {
			get {
				var result = 0;
				foreach (var item in angles) {
					if (item != null)
						result += 1;
				}
				return result;
			}
        }

        int nSidesEnteredByUser
        {
			get {
				var result = 0;
				foreach (var item in sides) {
					if (item != null)
						result += 1;
				}
				return result;
			}
        }

        /// <summary>
        /// Scores each index as angle entered (1) plus twice side entered (2) and assigns orders
        /// from score 3 down to 0, ties by index. Example: entries a=5, A=30, b=4 give index 0
        /// score 3, index 1 score 2 and index 2 score 0, so the order is unchanged. This ranking is
        /// what lets Solve assume fixed positions for the known values.
        /// </summary>
        Dictionary<int,int> keyMap (TriangleForSolver triangle)
        {
            var result = new Dictionary<int,int>();
			var angles = triangle.Angles;
			var sides = triangle.Sides;
            var order = 0;
            for (var measurementsCount = 3; measurementsCount >= 0; measurementsCount--)
            {
                for (var i = 0; i < 3; i++)
                {
					var angleEnteredByUser = angles [i].EnteredByUser;
					var sideEnteredByUser = sides [i].EnteredByUser;
					var angleInt = angleEnteredByUser ? 1 : 0;
					var sideInt = sideEnteredByUser ? 1 : 0;
					if (angleInt + 2 * sideInt == measurementsCount)
                    {
                        result[i] = order;
                        order += 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fills the last null angle so the three angles sum to 180. It is only meaningful when
        /// exactly two working angles are set.
        /// </summary>
        void calculateMissingAngle()
        {
            // if exactly two angles proper, add and subtract from 180 to compute the third
            if (nAnglesEnteredByUser != 3)
            {
				var angleA = angles[0];
				var angleB = angles[1];
				var angleC = angles[2];
				if (angleC == null) {
					angleC = 180 - angleA - angleB;
					angles[2] = angleC;
				}
				else if (angleB == null) {
					angleB = 180 - angleA - angleC;
					angles[1] = angleB;
				}
				else { // therefore angleA == null
					angleA = 180 - angleB - angleC;
					angles[0] = angleA;
				}
            }
        }

        /// <summary>
        /// Takes degrees and returns the side opposite oppositeAngle. Example: A=30, a=3, B=90
        /// gives 3·1/0.5 = 6.
        /// </summary>
        double sideByLawOfSines (double oppositeAngle, double otherSide, double angleOppositeOtherSide)
        {
            var angleA = oppositeAngle * PI / 180;
            var angleB = angleOppositeOtherSide * PI / 180;
			var sinA = Sin (angleA);
			var sinB = Sin (angleB);
			return otherSide * sinA / sinB;
        }

        /// <summary>
        /// Returns, in degrees, the angle opposite the third argument. Example: (3, 4, 5) gives
        /// acos(0.0) = 90.
        /// </summary>
        double angleCByLawOfCosines (double a, double b, double c)
        {
			return Acos ((c * c - a * a - b * b) / (-2 * a * b)) * 180 / PI;
        }

        public bool Solve (bool useLargeTriangleIfTwoSolutions)
        {
            var nAngleMeasurements = nAnglesEnteredByUser;
            var nSideMeasurements = nSidesEnteredByUser;
            // Three values fix a triangle, so a fourth makes the input overdetermined.
            if (nSideMeasurements + nAngleMeasurements > 3)
            {
                Triangle.State = TriangleSolverState.Overdetermined;
                return false;
            }
            var tfs = Triangle;
            // This branch also catches two angles with no side, which totals only 2 yet yields
            // infinitely many similar triangles.
            if (nAngleMeasurements == 2)
            { // either one or infinitely many triangles
                if (tfs.anglesAreToBig())
                {
                    tfs.State = TriangleSolverState.NoSolutionsAngleSumGreaterThan180Degrees;
                    return false;
                }
                else
                    calculateMissingAngle();
                if (nSideMeasurements == 0)
                    Triangle.State = TriangleSolverState.InfinitelyManySolutions;
                else
                { // one known side plus two angles -> one solution
                    // The ranking puts the single entered side at index 0: either it pairs with an
                    // entered angle (score 3), or it is the only score-2 index.
                    var a = sides[0];
                    var A = angles[0];
                    var B = angles[1];
                    var C = angles[2];
                    var aForComputing = (double)a;
                    var AForComputing = (double)A;
                    var BForComputing = (double)B;
                    var CForComputing = (double)C;
                    var b = sideByLawOfSines(BForComputing, aForComputing, AForComputing);
                    var c = sideByLawOfSines(CForComputing, aForComputing, AForComputing);
                    sides[1] = b;
                    sides[2] = c;
                    Triangle.State = TriangleSolverState.OneSolution;
                }
                return true;
            }
            else if (nSideMeasurements + nAngleMeasurements < 3)
            {
                tfs.State = TriangleSolverState.NotEnoughValues;
                return false;
            }
            else if (nAngleMeasurements == 1)
            { // known side, known angle and one side
                // With one angle and two sides, the ranking puts both sides at indices 0 and 1.
                // The angle lands at index 0 when paired with a side (SSA), or at index 2
                // otherwise (SAS).
                var sideA = sides[0];
                var aForComputing = (double)sideA;
                var sideB = sides[1];
                var bForComputing = (double)sideB;
                var angleC = angles[2];
                if (angleC == null)
                { // ssa not necessarily having an answer
                    // law of sines
                    var angleA = angles[0];
                    var AForComputing = (double)angleA;
                    var sinA = Sin(AForComputing * PI / 180);
                    // This is sin B from the law of sines. Example: a=3, b=4, A=30 gives 4/3·0.5 ≈
                    // 0.667.
                    var xComputed = bForComputing / aForComputing * sinA;
					if (xComputed > 1 + RoundoffTolerance)
                    {
                        tfs.State = TriangleSolverState.NoSolutionsSSASideTooShortToReach;
                        return false;
                    }
                    // An obtuse or right angle A needs the side opposite it to be the longest, or
                    // the third side cannot close the triangle.
                    if (AForComputing >= 90 && aForComputing <= bForComputing)
                    {
                        tfs.State = TriangleSolverState.NoSolutionsSSASideTooShortToReach;
                        return false;
                    }
                    double angleB;
					// A sine within tolerance of 1 means side a just touches, so B is a right
					// angle and there is one solution.
					if (xComputed > 1 - RoundoffTolerance)
                    {
                        angleB = 90;
                        tfs.State = TriangleSolverState.OneSolution;
                    }
                    else
                    {
                        // When a > b, B must be smaller than A, so only the acute arcsine fits.
                        if (sides[0] > sides[1])
                        {
                            angleB = Asin(xComputed) * 180 / PI;
                            tfs.State = TriangleSolverState.OneSolution;
                        }
                        else if (useLargeTriangleIfTwoSolutions)
                        {
                            angleB = Asin(xComputed) * 180 / PI;
                            tfs.State = TriangleSolverState.TwoSolutionsBig;
                        }
                        else
                        {
                            angleB = 180 - (Asin(xComputed) * 180 / PI);
                            tfs.State = TriangleSolverState.TwoSolutionsSmall;
                        }
                    }
                    // Sets B in the working list first, so calculateMissingAngle sees two angles
                    // and fills C.
                    angles[1] = angleB;
                    calculateMissingAngle();
                    var CForComputing = (double)angles[2];
                    var sideCForComputing = sideByLawOfSines(CForComputing, aForComputing, AForComputing);
                    sides[2] = sideCForComputing;
                    return true;
                }
                // SAS
                var Cinradians = (double)angleC * PI / 180;
                var c = Sqrt(aForComputing * aForComputing + bForComputing * bForComputing - 2 * aForComputing * bForComputing * Cos(Cinradians));
                sides[2] = c;
				var A = angleCByLawOfCosines (bForComputing, c, aForComputing);
				var B = angleCByLawOfCosines (aForComputing, c, bForComputing);
				angles[0] = A;
				angles[1] = B;
				tfs.State = TriangleSolverState.OneSolution;
				return true;
            }
            else if (nSideMeasurements == 3)
            { // side side side
                var sideA = sides[0];
                var a = (double)sideA;
                var sideB = sides[1];
                var b = (double)sideB;
                var sideC = sides[2];
                var c = (double)sideC;
                // The strict tests let degenerate inputs such as 1, 2, 3 through, giving angles of
                // 0 and 180.
                if (a + b < c || a + c < b || b + c < a)
                {
                    tfs.State = TriangleSolverState.NoSolutionsTriangleInequality;
                    return false;
                }
				// Each call returns the angle opposite its last argument. For 3, 4, 5 the angles
				// are about 36.87, 53.13 and 90.
				var A = angleCByLawOfCosines (b, c, a);
				var B = angleCByLawOfCosines (c, a, b);
				var C = angleCByLawOfCosines (a, b, c);
				angles[0] = A;
				angles[1] = B;
				angles[2] = C;
				tfs.State = TriangleSolverState.OneSolution;
				return true;
            }
            else if (nAngleMeasurements == 3)
            { // three angles and no sides
                var angleSum = (double)angles[0] + (double)angles[1] + (double)angles[2];
                // Its message says the angles have to add up to 180°, which fits a smaller sum too.
                if (Abs(angleSum - 180) > RoundoffTolerance)
                {
                    tfs.State = TriangleSolverState.NoSolutionsAngleSumGreaterThan180Degrees;
                    return false;
                }
                // Returning true still runs MapToTriangle, which here has nothing to fill because
                // all angles were entered and no sides are known.
                tfs.State = TriangleSolverState.InfinitelyManySolutions;
                return true;
            }
            return false;
        }

        /// <summary>
        /// s is the semiperimeter. Sides that break the triangle inequality make the product
        /// negative, and Sqrt then returns NaN.
        /// </summary>
        public static double HeronsFormulaArea (double a, double b, double c)
        {
            var s = (a + b + c) / 2;
            return Sqrt(s*(s-a)*(s-b)*(s-c));
        }

        /// <summary>
        /// Walks the working slots, finds each slot's triangle index through the inverse map, and
        /// writes computed values only into unentered, still-null-in-input fields, so user entries
        /// are never overwritten.
        /// </summary>
        public void MapToTriangle()
        {
            var tfs = Triangle;
            var angles = tfs.Angles;
            var sides = tfs.Sides;
            var inverseKeyMap = this.inverseKeyMapDictionary;
            for (var keyMapOrder = 0; keyMapOrder < 3; keyMapOrder++)
            {
                var triangleOrder = inverseKeyMap[keyMapOrder];
                var thisAngle = angles[triangleOrder];
                var thisSide = sides[triangleOrder];
                var thisAngleComputed = this.angles[keyMapOrder];
                var thisSideComputed = this.sides[keyMapOrder];
                var angleEnteredByUser = thisAngle.EnteredByUser;
                var sideEnteredByUser = thisSide.EnteredByUser;
                if (!angleEnteredByUser && thisAngleComputed != null)
                { // otherwise it's a normal case with the variable having been entered by the user
					thisAngle.setCalculated((double)thisAngleComputed);
                }
                if (!sideEnteredByUser && thisSideComputed != null)
                {
					thisSide.setCalculated ((double)thisSideComputed);
                }
            }
        }
    }
}
