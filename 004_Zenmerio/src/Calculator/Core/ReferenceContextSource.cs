/*
 * Wraps a raw JSON string as an IContextSource, storing the string as given without parsing it.
 */
using System;
using Zenmerio.Common.Contexts;

namespace Zenmerio.Calculator.Core
{
    public class ReferenceContextSource : IContextSource
    {
        public String Json
        {
            get;
            set;
        }

        public ReferenceContextSource(string json)
        {
            Json = json;
        }
    }
}
