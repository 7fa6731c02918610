/*
 * An abstract grid element that adds nothing but a constructor, which passes the data and the tap
 * context to GridElement.
 */
using System.Collections.Generic;
using Zenmerio.Common;
using Zenmerio.Common.Maths;
using System.Drawing;
using Zenmerio.Calculator.Core.Graphics.Framework;
using Zenmerio.Calculator.Core.Graphics;

namespace Zenmerio.Calculator.Core.Graphics.Grid
{
    public abstract class RowMajorGridElement<TData> : GridElement<TData>
    {


        public RowMajorGridElement(List<List<TData>> data, ITappableGrid tappableContext = null)
            : base(data, tappableContext)
        {

        }

    }


    
}
