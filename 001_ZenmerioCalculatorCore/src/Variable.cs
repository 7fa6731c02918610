/*
 * Holds a name string and returns it through GetName; CloneVariable returns this same instance,
 * not a new one.
 */
using System;
using Zenmerio.Common;

namespace Zenmerio.Calculator.Core
{
    /// <summary>
    /// Wraps a string
    /// </summary>
    public class Variable : IVariable, IGetName
    {
        String _Name { get; set; }

        public Variable(String name)
        {
            _Name = name;
        }

        public string GetName()
        {
            return _Name;
        }

        public Variable CloneVariable()
        {
            return this;
        }
    }

}
