using System;
using System.Collections.Generic;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;

namespace Zenmerio.Calculator.Core.Maths
{
    /// <summary>
    /// The constant expressions one key of a pattern file may stand for; one is drawn at random
    /// each time.
    /// </summary>
    public class RandomConstant
    {
        private static readonly Random Random = new Random();

        public string Key { get; }

        public List<TokenExpression> Values { get; } = new List<TokenExpression>();

        public RandomConstant(string key)
        {
            Key = key;
        }

        public void AddConstantValue(TokenExpression value)
        {
            Values.Add(value);
        }

        public void AddAllConstantValues(RandomConstant other)
        {
            Values.AddRange(other.Values);
        }

        /// <summary>
        /// A copy of one of the values, so the caller may insert its tokens elsewhere; null when
        /// there are none.
        /// </summary>
        public TokenExpression GetRandomConstant()
        {
            if (Values.Count == 0)
            {
                return null;
            }
            return Values[Random.Next(Values.Count)].CloneTokenExpression();
        }
    }
}
