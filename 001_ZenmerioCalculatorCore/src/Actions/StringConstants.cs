using System.Collections.Generic;

namespace Zenmerio.Calculator.Core.Actions {
    /// <summary>
    /// Text that external keyboards send for special keys.
    /// </summary>
    public static class StringConstants {
        /// <summary>
        /// Every form a return key can arrive in as typed text: line feed, carriage return and
        /// both together.
        /// </summary>
        public static IEnumerable<string> AllNewlines() {
            return new[] { "\n", "\r", "\r\n" };
        }
    }
}
