/*
 * Builds a new default separator model from Color.Gray and 2f on each call.
 */
using System.Drawing;

namespace Zenmerio.Common.Graphics.ListView
{
    public class ListViewSeparatorModels
    {
        public static ListViewSeparatorModel Default()
        {
            return new ListViewSeparatorModel(Color.Gray, 2f); 

        }
    }
}
