/*
 * Collects connected line segments in a flat float buffer, x then y per point, that grows by
 * doubling. LineTo writes each new point twice, closing the current segment and opening the next,
 * so the floats form four-value segments.
 */
using System.Collections.Generic;
using Android.Util;

namespace Zenmerio.Calculator.Droid
{
    public class ManagedPointArray
    {
        float[] _floats;
        int _nFloats;
        int _maxFloats;
        int _checkFloats;

        public ManagedPointArray()
        {
            _maxFloats = 4096;
            _checkFloats = _maxFloats - 20;
            _floats = new float[_maxFloats];
            _nFloats = 0;
        }

        ///<summary>
        /// There are two floats in a point
        ///</summary>
        public int nFloats
        {
            get
            {
                return _nFloats;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _nFloats == 0;
            }
        }

        public float[] GetPointsForDrawing()
        {
            return _floats;
        }

        /// <summary>
        /// On an empty buffer this writes the first point. Otherwise it overwrites the last open
        /// point, which moves where the next segment starts.
        /// </summary>
        public void MoveTo(float x, float y)
        {
            if (_nFloats == 0)
            {
                _floats[_nFloats] = x;
                _nFloats++;
                _floats[_nFloats] = y;
                _nFloats++;
            }
            else
            {
                _floats[_nFloats - 2] = x;
                _floats[_nFloats - 1] = y;
            }
        }

        void CheckFloats()
        {
            // The 20-float margin exceeds the four floats one LineTo writes. For example, 4096
            // grows to 8192 once the count passes 4076.
            if (_nFloats > _checkFloats)
            {
                _maxFloats *= 2;
                var oldFloats = _floats;
                _floats = new float[_maxFloats];
                _checkFloats = _maxFloats - 20;
                oldFloats.CopyTo(_floats, 0);
            }
        }

        public void LineTo(float x, float y)
        {
            if (_nFloats == 0)
            {
                MoveTo(x, y);
            }
            else
            {
                CheckFloats();
                _floats[_nFloats] = x;
                _nFloats++;
                _floats[_nFloats] = y;
                _nFloats++;
                // After MoveTo(0,0), LineTo(1,1), LineTo(2,2), the buffer holds
                // 0,0,1,1,1,1,2,2,2,2.
                _floats[_nFloats] = x;
                _nFloats++;
                _floats[_nFloats] = y;
                _nFloats++;
            }
        }

        /// <summary>
        /// Keeps the allocated array; old floats beyond the count stay until they are overwritten.
        /// </summary>
        public void Reset()
        {
            _nFloats = 0;
        }

        public float[] PointsForDrawing
        {
            get
            {
                return _floats;
            }
        }
    }
}
