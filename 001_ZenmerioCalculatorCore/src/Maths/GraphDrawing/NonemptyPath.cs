/*
 * Represents a polyline, built from two or three points, that grows by joining segments or other
 * paths at its ends. It counts as a closed loop when its first and last points are equal. Each
 * join attempt checks both ends of both sides and reports whether it extended the path, closed it
 * or failed. Once a path is a loop, every later join attempt fails without changing it.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
  public partial class NonemptyPath
  {
    public List<PointD> Points { get; set; }

    /// <summary>
    /// A loop stores its first point again at the end, so that copy is not counted: A, B, C, A
    /// gives 3.
    /// </summary>
    public int Count
    {
      get
      {
        int count = Points.Count;
        if (IsLoop)
        {
          count--;
        }
        return count;
      }
    }

    public NonemptyPath(PointD point1, PointD point2)
    {
      Points = new List<PointD> { point1, point2 };
    }

    public NonemptyPath(PointD point1, PointD point2, PointD point3)
    {
      Points = new List<PointD> { point1, point2, point3 };
    }

    public bool IsLoop
    {
      get
      {
        PointD first = Points[0];
        PointD last = Points.Last();
        return first == last;
      }
    }

    /// <summary>
    /// The both-ends test comes first, so a segment bridging the two ends closes the path instead
    /// of only extending one end. Example: for path A, B, C, the segment (C, A) matches first to
    /// point2 and last to point1, so A is appended, giving A, B, C, A and MadeLoop.
    /// </summary>
    public PathJoinResult TryJoin(PointD point1, PointD point2)
    {
      if (IsLoop)
      {
        return PathJoinResult.Failed;
      }
      PointD first = Points[0];
      PointD last = Points.Last();
      bool firstIsPoint1 = first == point1;
      bool firstIsPoint2 = first == point2;
      bool lastIsPoint1 = last == point1;
      bool lastIsPoint2 = last == point2;
      if ((firstIsPoint1 && lastIsPoint2) || (firstIsPoint2 && lastIsPoint1))
      {
        Points.Add(first);
        return PathJoinResult.MadeLoop;
      }
      if (firstIsPoint1)
      {
        Points.Insert(0, point2);
        return PathJoinResult.JoinedToPath;
      }
      if (firstIsPoint2)
      {
        Points.Insert(0, point1);
        return PathJoinResult.JoinedToPath;
      }
      if (lastIsPoint1)
      {
        Points.Add(point2);
        return PathJoinResult.JoinedToPath;
      }
      if (lastIsPoint2)
      {
        Points.Add(point1);
        return PathJoinResult.JoinedToPath;
      }
      return PathJoinResult.Failed;
    }

    /// <summary>
    /// Ends match when their squared distance is within the squared tolerance; with the default of
    /// 0, only coinciding ends match. The other path is added before the first point or after the
    /// last one, reversed when its matching end faces the same way, and without its point at the
    /// joined end. Example: joining A, B, C with C, D adds D, giving A, B, C, D.
    /// </summary>
    public PathJoinResult TryJoin(List<PointD> pointsInOtherPath, double errorTolerance = 0d)
    {
      double toleranceSquared = errorTolerance * errorTolerance;
      if (IsLoop)
      {
        return PathJoinResult.Failed;
      }
      List<PointD> points = Points;
      PointD first = points[0];
      PointD last = points.Last();
      PointD otherFirst = pointsInOtherPath[0];
      PointD otherLast = pointsInOtherPath.Last();
      bool firstMeetsOtherFirst = PointD.DistanceSquared(first, otherFirst) <= toleranceSquared;
      bool firstMeetsOtherLast = PointD.DistanceSquared(first, otherLast) <= toleranceSquared;
      bool lastMeetsOtherFirst = PointD.DistanceSquared(last, otherFirst) <= toleranceSquared;
      bool lastMeetsOtherLast = PointD.DistanceSquared(last, otherLast) <= toleranceSquared;
      if (firstMeetsOtherFirst && lastMeetsOtherLast)
      {
        points.AddReversed(pointsInOtherPath.SkipLast());
        return PathJoinResult.MadeLoop;
      }
      if (lastMeetsOtherFirst && firstMeetsOtherLast)
      {
        points.AddRange(pointsInOtherPath.SkipFirst());
        return PathJoinResult.MadeLoop;
      }
      if (firstMeetsOtherFirst)
      {
        points.InsertReversed(0, pointsInOtherPath.SkipFirst());
        return PathJoinResult.JoinedToPath;
      }
      if (firstMeetsOtherLast)
      {
        points.InsertRange(0, pointsInOtherPath.SkipLast());
        return PathJoinResult.JoinedToPath;
      }
      if (lastMeetsOtherFirst)
      {
        points.AddRange(pointsInOtherPath.SkipFirst());
        return PathJoinResult.JoinedToPath;
      }
      if (lastMeetsOtherLast)
      {
        points.AddReversed(pointsInOtherPath.SkipLast());
        return PathJoinResult.JoinedToPath;
      }
      return PathJoinResult.Failed;
    }

    public PathJoinResult TryJoin(NonemptyPath otherPath, double errorTolerance = 0d)
    {
      return TryJoin(otherPath.Points, errorTolerance);
    }

    public void DeepCopyIvarsFrom(NonemptyPath cloneMe)
    {
      Points.Clear();
      foreach (PointD point in cloneMe.Points)
      {
        Points.Add(point);
      }
    }

    /// <summary>
    /// The two-point constructor only fills the constructor's parameters. DeepCopyIvarsFrom then
    /// replaces those points with all of this path's points in the clone's own list, so later joins
    /// on either path leave the other's list unchanged.
    /// </summary>
    public NonemptyPath Clone()
    {
      NonemptyPath clone = new NonemptyPath(Points[0], Points[1]);
      clone.DeepCopyIvarsFrom(this);
      return clone;
    }

    public override string ToString()
    {
      return "NonemptyPath " + Points[0].ToString() + "=>" + Points.Last().ToString();
    }
  }

  internal static class PathJoinResultAdditions
  {
    /// <summary>
    /// True for either successful outcome, and false for Failed.
    /// </summary>
    public static bool DidJoin(this PathJoinResult result)
    {
      return result == PathJoinResult.JoinedToPath || result == PathJoinResult.MadeLoop;
    }
  }
}
