/*
 * Keeps one static dictionary from string keys to objects, shared across the process; the property
 * always returns that same instance.
 */
using System;
using System.Collections.Generic;

namespace Zenmerio.Calculator.Droid
{
    public static class ActivityDataStore
    {

        public static Dictionary<string, Object> Data { get { return _Data; } }
        private static Dictionary<string, Object> _Data = new Dictionary<string, Object>();

    }

}
