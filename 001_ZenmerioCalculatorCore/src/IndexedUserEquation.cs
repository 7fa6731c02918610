/*
 * Holds a user equation together with an integer index; both are plain settable properties stored
 * as given.
 */
using System;
using Zenmerio.Calculator.Core.Expressions.User;

namespace Zenmerio.Calculator.Core
{
    public class IndexedUserEquation
    {
        public UserEquation Equation { get; set; }

        public Int32 Index { get; set; }

        public IndexedUserEquation(UserEquation equation, int index)
        {
            Equation = equation;
            Index = index;
        }
    }
}
