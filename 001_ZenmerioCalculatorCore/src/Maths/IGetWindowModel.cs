/*
 * Pairs a traced x position with the window model it was taken from, and defines the
 * interchangeable modes for adjusting a graph to equal scales. Three shared mode instances form an
 * ordered list, None, MaxY and BothY, at indices 0 to 2. Conversion to and from an int or a string
 * looks a mode up in that list by its serialized text, ignoring case. Out-of-range or unmatched
 * input falls back to None.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Zenmerio.Calculator.Core.Maths
{
    internal class UserEquationTraceXModel :
        IGetWindowModel
    {
        public double X { get; set; }

        public float ScreenX { get; set; }

        public UserEquationTraceXModel(
            GraphInfo info,
            float screenX,
            double mathX,
            IGetWindowModel window)
        {
            ScreenX = screenX;
            X = mathX;
            // Calls GetWindowModel once here and keeps the result, so later changes on the passed
            // window are not seen.
            this._WindowModel = window.GetWindowModel();
        }

        CalculatorWindowModel _WindowModel
        { get; set; }
        public CalculatorWindowModel GetWindowModel() => _WindowModel;

        public string XText
        {
            get
            {
                // Passes this object as the window-model source, so the number is formatted with
                // the window model captured at construction.
                string displayString =
                X.DisplayStringWithCurrentSettings(this);
                return $"x={displayString}";
            }
        }

    }

    public abstract class ScaleAdjustmentMode :
        Zenmerio.Common.ISerialize
    {
        public abstract void AdjustForSameScale(GraphInfo info);

        public abstract string Serialize();

        public abstract bool SameScaleXAndY();

        public abstract string WillAdjustText();
    }

    static class ScaleAdjustmentModeAdditions
    {
        /// <summary>
        /// Returns the position in SerializableModes of the mode whose serialized text matches,
        /// ignoring case. A null mode, or one whose text matches none of them, gives 0.
        /// </summary>
        public static int ToInt(this ScaleAdjustmentMode mode)
        {
            string serialized = mode?.Serialize();
            int currentIndex = 0;
            var serializables = ScaleAdjustmentModes.SerializableModes();
            foreach (var value in serializables)
            {
                if (value.Serialize().Equals(serialized,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return currentIndex;
                }
                currentIndex++;
            }
            return 0;
        }


    }


    static class ScaleAdjustmentModes
    {
        public static IEnumerable<ScaleAdjustmentMode> SerializableModes()
        {
            yield return ScaleAdjustmentModes.None;
            yield return ScaleAdjustmentModes.MaxY;
            yield return ScaleAdjustmentModes.BothY;
        }

        /// <summary>
        /// Each property is initialised once, so every call returns the same instance.
        /// </summary>
        public static ScaleAdjustmentMode None { get; } = new ScaleAdjustment.None();
        public static ScaleAdjustmentMode MaxY { get; } = new ScaleAdjustment.MaxY();
        public static ScaleAdjustmentMode BothY { get; } = new ScaleAdjustment.BothY();

        public static ScaleAdjustmentMode KeepPointOnScreen(double mathX, double mathY)
        {
            ScaleAdjustmentMode adjustmentNode = new Zenmerio.Calculator.Core.ScaleAdjustment.KeepPointOnScreen(mathX: mathX, mathY: mathY);
            return adjustmentNode;
        }

        /// <summary>
        /// An index outside 0..2 falls back to 0, which is None.
        /// </summary>
        public static ScaleAdjustmentMode FromInt(int index)
        {
            var serializableCount = SerializableModes().Count();
            if (index < 0 || index >= serializableCount)
            {
                index = 0;
            }
            return SerializableModes().ElementAt(index);
        }

        /// <summary>
        /// Unmatched text, including null, gives None rather than failing.
        /// </summary>
        public static ScaleAdjustmentMode Deserialize(string str)
        {
            foreach (var value in SerializableModes())
            {
                if (value.Serialize().Equals(str,
                    StringComparison.OrdinalIgnoreCase))
                {
                    return value;
                }
            }
            return ScaleAdjustmentModes.None;
        }



    }
}
