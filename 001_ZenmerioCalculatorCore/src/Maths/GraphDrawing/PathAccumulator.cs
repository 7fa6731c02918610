/*
 * Collects open paths and closed loops, building them from single segments or whole paths by
 * joining at matching ends. Both lists are created on first write, and the counts and
 * PathsAndLoops treat a missing list as empty. A successful join is followed by one attempt to
 * join the extended path with a later path, and a path that closes moves from the open list to the
 * loops. Merge folds in another accumulator by adding its paths one at a time and its loops as
 * they are.
 */
using System.Collections.Generic;
using System.Linq;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths.GraphDrawing
{
  public class PathAccumulator
  {
    public PathAccumulator()
    {
    }

    private List<NonemptyPath> _Paths { get; set; }

    private List<NonemptyPath> _Loops { get; set; }

    public List<NonemptyPath> Paths
    {
      get { return _Paths; }
    }

    public List<NonemptyPath> Loops
    {
      get { return _Loops; }
    }

    public List<NonemptyPath> GetOrCreatePaths()
    {
      if (_Paths == null)
      {
        _Paths = new List<NonemptyPath>();
      }
      return _Paths;
    }

    public List<NonemptyPath> GetOrCreateLoops()
    {
      if (_Loops == null)
      {
        _Loops = new List<NonemptyPath>();
      }
      return _Loops;
    }

    public int PathCount
    {
      get
      {
        List<NonemptyPath> paths = Paths;
        return paths == null ? 0 : paths.Count;
      }
    }

    public int LoopCount
    {
      get
      {
        List<NonemptyPath> loops = Loops;
        return loops == null ? 0 : loops.Count;
      }
    }

    /// <summary>
    /// When only one list exists, returns that list itself, so callers see later changes to it;
    /// when neither exists, returns a shared static empty list.
    /// </summary>
    public IEnumerable<NonemptyPath> PathsAndLoops()
    {
      List<NonemptyPath> paths = Paths;
      List<NonemptyPath> loops = Loops;
      if (loops == null)
      {
        if (paths == null)
        {
          return _EmptyEnum;
        }
        return paths;
      }
      if (paths == null)
      {
        return loops;
      }
      return paths.Concat(loops);
    }

    /// <summary>
    /// Tries the just-extended path against each path stored after it and stops at the first join.
    /// An extension absorbs the other path, which is then removed; a closure removes both and moves
    /// this one to the loops. Example: with paths A-B and C-D, adding segment B-C gives A-B-C, and
    /// this step then joins C-D to make A-B-C-D.
    /// </summary>
    private void CheckForLoopsWithFollowingPaths(NonemptyPath path, double errorTolerance = 0d)
    {
      List<NonemptyPath> paths = Paths;
      int pathIndex = paths.IndexOf(path);
      int count = paths.Count;
      for (int i = pathIndex + 1; i < count; i++)
      {
        NonemptyPath otherPath = paths[i];
        PathJoinResult result = path.TryJoin(otherPath, errorTolerance);
        switch (result)
        {
          case PathJoinResult.JoinedToPath:
            paths.Remove(otherPath);
            return;
          case PathJoinResult.MadeLoop:
            paths.Remove(otherPath);
            paths.Remove(path);
            GetOrCreateLoops().Add(path);
            return;
        }
      }
    }

    /// <summary>
    /// Zero-length segments are dropped. The segment joins the first path that accepts it;
    /// otherwise it starts a new two-point path. The break right after a join also keeps the
    /// foreach valid, since items may have been removed from paths and continuing the enumeration
    /// would throw.
    /// </summary>
    public void AddLineSegment(PointD fromPoint, PointD toPoint)
    {
      if (fromPoint != toPoint)
      {
        List<NonemptyPath> paths = GetOrCreatePaths();
        PathJoinResult result = PathJoinResult.Failed;
        foreach (NonemptyPath path in paths)
        {
          result = path.TryJoin(fromPoint, toPoint);
          if (result == PathJoinResult.JoinedToPath)
          {
            CheckForLoopsWithFollowingPaths(path, 0d);
          }
          else if (result == PathJoinResult.MadeLoop)
          {
            paths.Remove(path);
            GetOrCreateLoops().Add(path);
          }
          if (result != PathJoinResult.Failed)
          {
            break;
          }
        }
        if (result == PathJoinResult.Failed)
        {
          paths.Add(new NonemptyPath(fromPoint, toPoint));
        }
      }
    }

    public void AddLoop(NonemptyPath loop)
    {
      GetOrCreateLoops().Add(loop);
    }

    /// <summary>
    /// Works like AddLineSegment but with a whole path and a tolerance. If no path accepts it, a
    /// clone is stored, so the stored path does not share newPath's point list.
    /// </summary>
    public void AddPath(NonemptyPath newPath, double errorTolerance = 0d)
    {
      List<NonemptyPath> paths = GetOrCreatePaths();
      PathJoinResult result = PathJoinResult.Failed;
      foreach (NonemptyPath path in paths)
      {
        result = path.TryJoin(newPath, errorTolerance);
        if (result == PathJoinResult.JoinedToPath)
        {
          CheckForLoopsWithFollowingPaths(path, errorTolerance);
        }
        else if (result == PathJoinResult.MadeLoop)
        {
          paths.Remove(path);
          GetOrCreateLoops().Add(path);
        }
        if (result != PathJoinResult.Failed)
        {
          break;
        }
      }
      if (result == PathJoinResult.Failed)
      {
        paths.Add(newPath.Clone());
      }
    }

    /// <summary>
    /// A null accumulator is ignored. Its paths go through AddPath and may join existing ones,
    /// while its loops are added as the same objects, without cloning.
    /// </summary>
    public void Merge(PathAccumulator otherAccumulator, double errorTolerance = 0d)
    {
      if (otherAccumulator != null)
      {
        List<NonemptyPath> otherPaths = otherAccumulator.Paths;
        List<NonemptyPath> otherLoops = otherAccumulator.Loops;
        if (otherPaths != null)
        {
          foreach (NonemptyPath path in otherPaths)
          {
            AddPath(path, errorTolerance);
          }
        }
        if (otherLoops != null)
        {
          foreach (NonemptyPath loop in otherLoops)
          {
            AddLoop(loop);
          }
        }
      }
    }

    public void Merge(IEnumerable<PathAccumulator> otherAccumulators, double errorTolerance = 0d)
    {
      foreach (PathAccumulator otherAccumulator in otherAccumulators)
      {
        Merge(otherAccumulator, errorTolerance);
      }
    }

    /// <summary>
    /// Empties the existing lists but keeps them allocated, so Paths and Loops stay non-null
    /// afterwards if they were non-null before.
    /// </summary>
    public void Clear()
    {
      List<NonemptyPath> paths = Paths;
      if (paths != null)
      {
        paths.Clear();
      }
      List<NonemptyPath> loops = Loops;
      if (loops != null)
      {
        loops.Clear();
      }
    }

    public int Count
    {
      get
      {
        int count = 0;
        if (Paths != null)
        {
          count += Paths.Count;
        }
        if (Loops != null)
        {
          count += Loops.Count;
        }
        return count;
      }
    }

    /// <summary>
    /// Sums NonemptyPath.Count, so each loop's repeated closing point is counted once.
    /// </summary>
    public int PointsCount
    {
      get
      {
        int count = 0;
        foreach (NonemptyPath path in PathsAndLoops())
        {
          count += path.Count;
        }
        return count;
      }
    }

    private static IEnumerable<NonemptyPath> _EmptyEnum = new List<NonemptyPath>();
  }
}
