using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Maths
{
    /// <summary>
    /// One level of a pattern file: its "Level" header line names it, and the lines after it are
    /// the patterns a random expression of that level is made from.
    /// </summary>
    public class PatternExpressionGeneratorForOneLevel
    {
        private static readonly Random Random = new Random();

        public string LevelName { get; }

        public List<string> Lines { get; } = new List<string>();

        public PatternExpressionGeneratorForOneLevel(string levelLine)
        {
            LevelName = levelLine;
        }

        public void AddLine(string line)
        {
            Lines.Add(line);
        }

        public string GetRandomLine()
        {
            return Lines[Random.Next(Lines.Count)];
        }
    }
}
