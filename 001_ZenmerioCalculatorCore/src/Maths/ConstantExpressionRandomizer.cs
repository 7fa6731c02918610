/*
 * Builds pools of random constants from definition strings and draws a random expression from a
 * pool by its key. The first character of each string is the key. The text after the first ';' is
 * a ';'-separated list. Each entry either names a key already in the table, whose values are
 * merged in, or is an expression decoded by TokenExpression.Decode.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using Zenmerio.Calculator.Core.Expressions.TreeTokens;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core.Maths
{
    public class ConstantExpressionRandomizer
    {
        public Dictionary<string, RandomConstant> Content { get; set; }

        public ConstantExpressionRandomizer(List<string> constantStrings)
        {
            var content = new Dictionary<string, RandomConstant>();
            Content = content;

            // Strings are processed in order, so an entry matches a pool only if that key was
            // added earlier. A repeated key replaces the earlier pool. Example: "a;1;2" followed
            // by "b;a;3" gives b the values of a plus 3.
            foreach (var cs in constantStrings)
            {
                var key = cs.Substring(0, 1);
                var firstBraceIndex = cs.IndexOf(';');
                var strList = cs.Substring(firstBraceIndex + 1);
                var vConstantStrings = strList.Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries);

                var RC = new RandomConstant(key);
                content[key] = RC;

                foreach (var vcs in vConstantStrings)
                {
                    var vc = vcs.Trim();

                    if (content.ContainsKey(vc))
                    {
                        var RC2 = content[vc];
                        RC.AddAllConstantValues(RC2);
                    }
                    else
                    {
                        var vt = TokenExpression.Decode(vc);
                        RC.AddConstantValue(vt);
                    }
                }
            }
        }



        public TokenExpression RandomConstantForKey(string key)
        {
            var content = Content;

            TokenExpression retVal;
            if (content.ContainsKey(key))
            {
                retVal = content[key].GetRandomConstant();
            }
            else
            {
                // Keys are single characters, and any key not in the table yields null, so callers
                // must check the result.
                retVal = null;
            }

            return retVal;
        }
    }
}
