/*
 * Holds an operation outcome as a drawer model for display, a success flag, a lazily built text
 * form and the local time of construction.
 */
using Zenmerio.Common.Debugging;
using Zenmerio.Common.Graphics;
using System;
namespace Zenmerio.Common
{
    public class VisibleResult : IVisibleResult
    {

        public VisibleResult(DrawerModel draw, Func<string> textOnlyResult, bool success)
        {
            DrawerModel = draw;
            Success = success;
            TextOnlyResult = textOnlyResult;
            Time = DateTime.Now;
        }

        public string GetTextOnlyResult()
        {
            // Invokes the delegate on every call, so the text reflects its state now, not at
            // construction.
            return TextOnlyResult();
        }

        public DateTime Time { get; set; }


        public IDrawerModel DrawerModel { get; set; }

        public bool Success { get; set; }

        public Func<string> TextOnlyResult { get; set; }

        public IDrawerModel GetDrawerModel()
        {
            return DrawerModel;
        }

        public bool GetSuccess()
        {
            return Success;
        }
    }
}
