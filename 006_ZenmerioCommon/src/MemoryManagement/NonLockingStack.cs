/*
 * Pools reusable objects in a list whose first _FirstAvailable entries are handed out; GetOrCreate
 * resets and returns the next entry or appends a new one, and Recycle moves the index back by one.
 */
using System;
using System.Collections.Generic;


namespace Zenmerio.Common.MemoryManagement
{
    public class NonLockingStack<Type> where Type : class, IReset, new()
    {
        List<Type> __Existing;
        List<Type> _Exisiting => ( __Existing = __Existing ?? new List<Type>( ) );
        int _FirstAvailable { get; set; }

        public Type GetOrCreate( )
        {
            var retVal = default( Type );

            var list = _Exisiting;

            if(list.Count == _FirstAvailable)
            {
                retVal = new Type( );
                list.Add( retVal );
            }
            else
            {
                retVal = list[ _FirstAvailable ];
                retVal.Reset( );
            }

            _FirstAvailable++;

            return retVal;
        }

        public void Recycle( Type recycleMe )
        {
            var existing = _Exisiting;
            // Only the counter moves. For example, after two GetOrCreate calls the index is 2;
            // Recycle makes it 1, so the next call resets and returns list[1].
            _FirstAvailable--;
        }
    }
}
