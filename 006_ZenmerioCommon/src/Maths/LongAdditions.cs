namespace Zenmerio.Common.Maths
{
    public static class LongAdditions
    {
        /// <summary>
        /// The number the text holds, or null when it holds none (null, empty or not an integer).
        /// </summary>
        public static long? TryParseQ(string text)
        {
            long result;
            if (long.TryParse(text, out result))
            {
                return result;
            }
            return null;
        }
    }
}
