/*
 * Picks the larger of two SaveRequestType values by comparing their underlying integers.
 */
using System;
using System.Linq;

namespace Zenmerio.Common
{
    public static class SaveRequestTypeAdditions
    {
        public static SaveRequestType Max(this SaveRequestType t1, SaveRequestType t2)
        {
            return (SaveRequestType) Math.Max((int) t1, (int) t2); 
        }
    }
}
