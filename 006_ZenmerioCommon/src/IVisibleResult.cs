using System;
using Zenmerio.Common.Graphics;

namespace Zenmerio.Common
{
    //Holds results that will be displayed, e.g., as a list view row in our list view in VisibleResultsContext
    public interface IVisibleResult
    {
        /// <summary>
        /// Whether producing this result succeeded.
        /// </summary>
        bool GetSuccess();
        IDrawerModel GetDrawerModel();

        //This is a fairly horrible hack to let us save visible results through the TableWriter interface
        DateTime Time { get; set; }
        /// <summary>
        /// Plain text form of the result, without drawing.
        /// </summary>
        string GetTextOnlyResult();
    }
}
