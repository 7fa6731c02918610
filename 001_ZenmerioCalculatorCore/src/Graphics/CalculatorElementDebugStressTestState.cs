/*
 * Drives a debug stress test that types every whole number from 1 to 1,000,000 into the calculator
 * keyboard, one key press per timer tick, with "=" after each number. DebugStressTest cancels any
 * running timer and starts a new one that holds a fresh state object. Each tick calls
 * StressTestStep through DebugStressTestStep, and the timer is disposed once the step reports that
 * the last number is done.
 */
using Zenmerio.Common;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenmerio.Calculator.Core.Maths;
using Zenmerio.Common.Graphics;
using Zenmerio.Common.Commands;
using Zenmerio.Common.Debugging;

namespace Zenmerio.Calculator.Core.Graphics
{
    internal static class CalculatorElementDebugAdditions
    {
        /// <summary>
        /// Static and shared by all calculator elements, so starting a new test cancels the timer
        /// of the previous one.
        /// </summary>
        static public Zenmerio.Common.Timers.Timer TestTimer { get; set; }

        public static void DebugStressTestStep(this CalculatorElement This, object uncastState)
        {
            CommonDebug.WriteLine("Stress test step!");

            var state = uncastState as CalculatorElementDebugStressTestState;
            if (!state.StressTestStep(This))
            {
                TestTimer.Dispose();
            }
        }

        public static void DebugStressTest(this CalculatorElement element)
        {
            if (TestTimer != null)
            {
                TestTimer.Cancel();
            }

            var state = new CalculatorElementDebugStressTestState();

            TestTimer = new Zenmerio.Common.Timers.Timer((testState) => { element.DebugStressTestStep(testState); }, state, 5000, 4000, false);

        }
    }

    internal class CalculatorElementDebugStressTestState
    {
        public int NextInput { get; set; }

        public List<string> GetKeyPressesForInput(int input)
        {
            // Splits the number's decimal digits into single-character key names, so 42 yields
            // "4", "2", "=".
            var result = input.ToString().ToCharArray().Select(c => c.ToString()).ToList();
            result.Add("=");

            return result;
        }

        public List<string> RemainingKeyPressesForCurrentInput { get; set; }


        public CalculatorElementDebugStressTestState()
        {
            this.NextInput = 1;
            this.RemainingKeyPressesForCurrentInput = new List<string>();
        }

        /// <returns>Whether we should go on</returns>
        public bool StressTestStep(CalculatorElement calculator)
        {
            // This is the stored list itself, so the RemoveAt below consumes it across ticks.
            var keyPressesRemaining = this.RemainingKeyPressesForCurrentInput;

            string nextKeyPress;
            if (keyPressesRemaining.Count == 0)
            {
                var thisInput = this.NextInput;
                // Numbers up to and including 1,000,000 are typed; the step after that returns
                // false and the timer is disposed.
                if (thisInput > 1000000)
                {
                    return false;
                }

                var thisInputKeyPresses = GetKeyPressesForInput(thisInput);
                this.RemainingKeyPressesForCurrentInput = thisInputKeyPresses;

                keyPressesRemaining = thisInputKeyPresses;

                this.NextInput = thisInput + 1;
            }

            nextKeyPress = keyPressesRemaining[0];
            keyPressesRemaining.RemoveAt(0);

            // Assumes the calculator's keyboard is a KeyboardElement; the cast throws otherwise.
            var keyboard = (KeyboardElement)calculator.Keyboard;
            CommonDebug.WriteLine("Pressing key " + nextKeyPress);
            keyboard.RequestDebugKeypress(nextKeyPress);

            return true;
        }
    }
}
