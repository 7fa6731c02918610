/*
 * Plots the solution set of a two-variable equation by splitting the plot rectangle into a grid of
 * PlotBox cells; each cell searches its own x and y range for plot points and stores them as
 * paths. The constructor turns the UserEquation into a function of x and y. Update then either
 * rebuilds the grid with Setup or reshapes the existing one with UpdatePlotBoxes, and
 * CalculatePlot fills in the grid edges and searches the boxes. XValues and YValues hold the
 * shared grid edges, one more than the boxes in each direction, and IsValid decides whether the
 * next Update may reuse them. A variable-change notification resets the plot, so the next Update
 * starts from scratch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Calculator.Core.Expressions.Parser;
using Zenmerio.Calculator.Core.Expressions.User;
using Zenmerio.Calculator.Core.Functions;
using Zenmerio.Calculator.Core.Maths.Stats;
using Zenmerio.Common;
using Zenmerio.Common.Notifications;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
  public class CoordSpacePlot : IReset
  {
    /// <summary>
    /// Passed to every PlotBox search as its subdivision count, both in the main pass and in forced
    /// neighbor checks.
    /// </summary>
    private const int _SubdivisionCount = 4;

    /// <summary>
    /// Set by CalculatePlot once a non-null function has been evaluated, and cleared by Reset;
    /// while it is true, Update keeps the existing grid and edges instead of rebuilding them.
    /// </summary>
    public bool IsValid { get; set; }

    public Func<double, double, double> F { get; set; }

    /// <summary>
    /// Read only by forced neighbor checks. Update changes it only when it rebuilds the grid, while
    /// the main pass uses the flag passed to CalculatePlot.
    /// </summary>
    public bool FKnownToBeContinuous { get; set; }

    public RectangleD PlotBounds { get; set; }

    /// <summary>
    /// Grid edges along x: box column iX spans XValues[iX] to XValues[iX + 1]. The list is null
    /// after Setup until CalculatePlot recreates it.
    /// </summary>
    public List<double> XValues { get; set; }

    public List<double> YValues { get; set; }

    /// <summary>
    /// Builds the edge list lazily and then reuses it on later calls whatever bounds are passed.
    /// CalculatePlot asks for xCount + 1 values, so 4 columns get 5 edges.
    /// </summary>
    public List<double> GetOrCreateXValues(double xMin, double xMax, int requestedSize)
    {
      List<double> xValues = XValues;
      if (xValues == null)
      {
        xValues = ListDoubleAdditions.EqualSpacedList(xMin, xMax, requestedSize);
        XValues = xValues;
      }
      return xValues;
    }

    /// <summary>
    /// Same as GetOrCreateXValues but for the y edges; once YValues is set, the bounds passed in
    /// are ignored.
    /// </summary>
    public List<double> GetOrCreateYValues(double yMin, double yMax, int requestedSize)
    {
      List<double> yValues = YValues;
      if (yValues == null)
      {
        yValues = ListDoubleAdditions.EqualSpacedList(yMin, yMax, requestedSize);
        YValues = yValues;
      }
      return yValues;
    }

    /// <summary>
    /// Concatenates each box's paths and loops as they are, without joining paths that cross box
    /// borders; boxes whose PlotPaths is null add nothing.
    /// </summary>
    public IEnumerable<NonemptyPath> PlotPoints
    {
      get
      {
        IEnumerable<NonemptyPath> points = new List<NonemptyPath>();
        foreach (List<PlotBox> column in PlotBoxes)
        {
          foreach (PlotBox box in column)
          {
            PathAccumulator paths = box.PlotPaths;
            if (paths != null)
            {
              points = points.Concat(paths.PathsAndLoops());
            }
          }
        }
        return points;
      }
    }

    /// <summary>
    /// Scales with the shorter side of the plot: bounds 8 wide and 6 high give 6 / 4000 = 0.0015.
    /// </summary>
    public double DefaultErrorTolerance
    {
      get
      {
        RectangleD bounds = PlotBounds;
        return Math.Min(bounds.Width, bounds.Height) / 4000d;
      }
    }

    /// <summary>
    /// Unlike PlotPoints, feeds every box's paths through one PathAccumulator, so paths whose ends
    /// lie within errorTolerance of each other across box borders are joined. Merge skips boxes
    /// with null results.
    /// </summary>
    public IEnumerable<NonemptyPath> MergedPaths(double errorTolerance = 0d)
    {
      PathAccumulator accumulator = new PathAccumulator();
      foreach (List<PlotBox> column in PlotBoxes)
      {
        foreach (PlotBox box in column)
        {
          accumulator.Merge(box.PlotPaths, errorTolerance);
        }
      }
      return accumulator.PathsAndLoops();
    }

    public UserEquation Equation { get; set; }

    private XYEvaluationParameter _EvaluationParameter { get; set; }

    /// <summary>
    /// Created on first use and passed to BivarFunction by the constructor.
    /// </summary>
    private XYEvaluationParameter EvaluationParameter
    {
      get
      {
        if (_EvaluationParameter == null)
        {
          _EvaluationParameter = new XYEvaluationParameter();
        }
        return _EvaluationParameter;
      }
    }

    /// <summary>
    /// Rebuilds the grid in the same outer list as xSegments columns of ySegments new empty boxes.
    /// It also drops both edge lists, so the next CalculatePlot recomputes the edges from the
    /// bounds it is given.
    /// </summary>
    private void Setup(RectangleD plotBounds, int xSegments, int ySegments)
    {
      PlotBounds = plotBounds;
      List<List<PlotBox>> plotBoxes = PlotBoxes;
      plotBoxes.Clear();
      for (int iX = 0; iX < xSegments; iX++)
      {
        List<PlotBox> column = new List<PlotBox>();
        plotBoxes.Add(column);
        for (int iY = 0; iY < ySegments; iY++)
        {
          column.Add(new PlotBox());
        }
      }
      XValues = null;
      YValues = null;
    }

    /// <summary>
    /// Reuses the current grid when the new bounds, measured in the current edge spacing, come
    /// close to the requested segment counts; otherwise it falls back to Setup. Requires XValues
    /// and YValues to hold at least two entries each.
    /// </summary>
    public void UpdatePlotBoxes(RectangleD newPlotBounds, int initialXSegments, int initialYSegments, bool quickly)
    {
      List<double> xValues = XValues;
      List<double> yValues = YValues;
      double xSpacing = xValues[1] - xValues[0];
      double ySpacing = yValues[1] - yValues[0];
      int xStartChange, xEndChange, yStartChange, yEndChange;
      double xMin = newPlotBounds.XMin;
      double yMin = newPlotBounds.YMin;
      double xMax = newPlotBounds.XMax;
      double yMax = newPlotBounds.YMax;
      // Example: a spacing of 0.5 and a new width of 12 give 24 steps. With 20 initial segments
      // the ratio is 1.2, which passes the normal 0.8 to 1.2 band. 25 steps (ratio 1.25) would
      // force a rebuild, unless quickly widens the band to 0.4 to 2.
      double xSteps = (xMax - xMin) / xSpacing;
      double ySteps = (yMax - yMin) / ySpacing;
      double xRatio = xSteps / initialXSegments;
      double yRatio = ySteps / initialYSegments;
      double minRatio = quickly ? 0.4f : 0.8f;
      double maxRatio = quickly ? 2f : 1.2f;
      if (xRatio < minRatio || yRatio < minRatio || xRatio > maxRatio || yRatio > maxRatio)
      {
        Setup(newPlotBounds, initialXSegments, initialYSegments);
        return;
      }
      // The edge lists are adjusted in place to the new bounds while keeping their spacing. The
      // reported start and end changes are then applied to the columns and to each column's boxes,
      // so the boxes stay aligned with their edges.
      ListDoubleAdditions.UpdateExistingList(xValues, xSpacing, xMin, xMax, out xStartChange, out xEndChange);
      ListDoubleAdditions.UpdateExistingList(yValues, ySpacing, yMin, yMax, out yStartChange, out yEndChange);
      Func<List<PlotBox>> createColumn = () => new List<PlotBox>();
      List<List<PlotBox>> plotBoxes = PlotBoxes;
      ListAdditions.AdjustSize(plotBoxes, xStartChange, xEndChange, createColumn);
      int yCount = yValues.Count;
      foreach (List<PlotBox> column in plotBoxes)
      {
        // A column added by AdjustSize starts empty and gets one box per gap between y edges, that
        // is yValues.Count - 1. Existing columns are resized at both ends by the y changes.
        if (column.Count == 0)
        {
          for (int iY = 0; iY < yCount - 1; iY++)
          {
            column.Add(new PlotBox());
          }
        }
        else
        {
          ListAdditions.AdjustSize(column, yStartChange, yEndChange, () => new PlotBox());
        }
      }
    }

    /// <summary>
    /// Searches one box in forced mode and then the neighbors it asks for. Indexes outside the grid
    /// yield null from ElementAtOrDefault, so requests past the grid edge are ignored.
    /// </summary>
    private void ForceCheckBox(Func<double, double, double> f, int iX, int iY)
    {
      List<PlotBox> column = PlotBoxes.ElementAtOrDefault(iX);
      if (column != null)
      {
        PlotBox box = column.ElementAtOrDefault(iY);
        if (box != null)
        {
          List<double> xValues = XValues;
          List<double> yValues = YValues;
          double xMin = xValues[iX];
          double xMax = xValues[iX + 1];
          double yMin = yValues[iY];
          double yMax = yValues[iY + 1];
          bool checkSmallerX, checkSmallerY, checkBiggerX, checkBiggerY;
          box.LookForPlotPoints(f, FKnownToBeContinuous, xMin, xMax, yMin, yMax, _SubdivisionCount, true, out checkSmallerX, out checkSmallerY, out checkBiggerX, out checkBiggerY);
          CheckNeighbors(f, iX, iY, checkSmallerX, checkSmallerY, checkBiggerX, checkBiggerY);
        }
      }
    }

    /// <summary>
    /// Together with ForceCheckBox this forms a recursion: each box reached may ask for further
    /// neighbors in turn. The spread goes on only while the boxes' out flags keep requesting it.
    /// </summary>
    private void CheckNeighbors(Func<double, double, double> f, int iX, int iY, bool checkSmallerX, bool checkSmallerY, bool checkBiggerX, bool checkBiggerY)
    {
      if (checkSmallerX)
      {
        ForceCheckBox(f, iX - 1, iY);
      }
      if (checkBiggerX)
      {
        ForceCheckBox(f, iX + 1, iY);
      }
      if (checkSmallerY)
      {
        ForceCheckBox(f, iX, iY - 1);
      }
      if (checkBiggerY)
      {
        ForceCheckBox(f, iX, iY + 1);
      }
    }

    /// <summary>
    /// Does nothing when f is null, leaving IsValid as it was. The column count and the first
    /// column's box count fix the grid size. The edges are requested with one more entry than there
    /// are boxes, so box (iX, iY) spans xValues[iX] to xValues[iX + 1] and yValues[iY] to
    /// yValues[iY + 1]. Each box is searched in normal mode, and then any neighbors it flags are
    /// forced. IsValid becomes true even when the grid is empty.
    /// </summary>
    public void CalculatePlot(Func<double, double, double> f, bool fKnownToBeContinuous, RectangleD plotBounds)
    {
      if (f != null)
      {
        double xMin = plotBounds.XMin;
        double xMax = plotBounds.XMax;
        List<List<PlotBox>> plotBoxes = PlotBoxes;
        int xCount = plotBoxes.Count;
        if (xCount > 0)
        {
          int yCount = plotBoxes[0].Count;
          if (yCount > 0)
          {
            double yMin = plotBounds.YMin;
            double yMax = plotBounds.YMax;
            List<double> xValues = GetOrCreateXValues(xMin, xMax, xCount + 1);
            List<double> yValues = GetOrCreateYValues(yMin, yMax, yCount + 1);
            XValues = xValues;
            YValues = yValues;
            for (int iX = 0; iX < xCount; iX++)
            {
              List<PlotBox> column = plotBoxes[iX];
              double boxXMin = xValues[iX];
              double boxXMax = xValues[iX + 1];
              for (int iY = 0; iY < yCount; iY++)
              {
                PlotBox box = column[iY];
                double boxYMin = yValues[iY];
                double boxYMax = yValues[iY + 1];
                bool checkSmallerX, checkSmallerY, checkBiggerX, checkBiggerY;
                box.LookForPlotPoints(f, fKnownToBeContinuous, boxXMin, boxXMax, boxYMin, boxYMax, _SubdivisionCount, false, out checkSmallerX, out checkSmallerY, out checkBiggerX, out checkBiggerY);
                CheckNeighbors(f, iX, iY, checkSmallerX, checkSmallerY, checkBiggerX, checkBiggerY);
              }
            }
          }
        }
        IsValid = true;
      }
    }

    public List<List<PlotBox>> PlotBoxes { get; set; } = new List<List<PlotBox>>();

    /// <summary>
    /// Builds F from the equation and, if asked, runs the first Update with quickly false. It also
    /// registers for variable-value changes, so that Reset marks the plot invalid and the next
    /// Update rebuilds the grid.
    /// </summary>
    public CoordSpacePlot(IGetWindowModel getModel, UserEquation equation, RectangleD plotBounds, int xSegments, int ySegments, bool performUpdate = true)
    {
      Func<double, double, double> f = equation.BivarFunction(getModel, EvaluationParameter);
      F = f;
      Equation = equation;
      ContinuityType continuityType = equation.GetContinuityType();
      if (performUpdate)
      {
        // Continuity levels below MaybeNotContinuous count as continuous, so this relies on the enum
        // order.
        bool knownToBeContinuous = continuityType < ContinuityType.MaybeNotContinuous;
        Update(f, plotBounds, xSegments, ySegments, false, knownToBeContinuous);
      }
      WJNotificationCenter.DefaultCenter.ConditionallyAddObserver(this, NotificationKey.VariableValuesChanged, _ => Reset());
    }

    /// <summary>
    /// While IsValid holds, the grid is reshaped around the new bounds; otherwise the continuity
    /// flag is stored and the grid is rebuilt. Either way, CalculatePlot then searches the boxes
    /// again.
    /// </summary>
    public void Update(Func<double, double, double> f, RectangleD updatedPlotBounds, int xSegments, int ySegments, bool quickly, bool knownToBeContinuous)
    {
      if (IsValid)
      {
        UpdatePlotBoxes(updatedPlotBounds, xSegments, ySegments, quickly);
      }
      else
      {
        FKnownToBeContinuous = knownToBeContinuous;
        Setup(updatedPlotBounds, xSegments, ySegments);
      }
      CalculatePlot(f, knownToBeContinuous, updatedPlotBounds);
    }

    /// <summary>
    /// Only clears IsValid; the boxes and edges stay until the next Update replaces them through
    /// Setup.
    /// </summary>
    public void Reset()
    {
      IsValid = false;
    }

    /// <summary>
    /// Joins all boxes' paths with zero tolerance and returns the accumulator itself. A call with
    /// no arguments binds to this overload, because C# prefers the candidate that needs no default
    /// argument.
    /// </summary>
    public PathAccumulator MergedPaths()
    {
      IEnumerable<PlotBox> allBoxes = new List<PlotBox>();
      foreach (List<PlotBox> column in PlotBoxes)
      {
        allBoxes = allBoxes.Concat(column);
      }
      PathAccumulator accumulator = new PathAccumulator();
      foreach (PlotBox box in allBoxes)
      {
        accumulator.Merge(box.PlotPaths, 0d);
      }
      return accumulator;
    }
  }
}
