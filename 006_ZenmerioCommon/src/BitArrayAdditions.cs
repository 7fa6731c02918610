using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zenmerio.Common
{
    /// <summary>
    /// Bit sets of levels: written as indexes and ranges ("0-6 8-10 16") or as a row of 0/1 flags
    /// ("011"), and picked from at random.
    /// </summary>
    public static class BitArrayAdditions
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Reads indexes and ranges separated by spaces or commas: "0-2 5" sets 0, 1, 2 and 5.
        /// Text that is no such list gives null.
        /// </summary>
        public static BitArray Decode(this string encoded)
        {
            var indexes = new List<int>();
            var items = (encoded ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in items)
            {
                var ends = item.Split('-');
                int first, last;
                if (ends.Length > 2 || !int.TryParse(ends[0], out first) || first < 0)
                {
                    return null;
                }
                last = first;
                if (ends.Length == 2 && (!int.TryParse(ends[1], out last) || last < first))
                {
                    return null;
                }
                for (var i = first; i <= last; i++)
                {
                    indexes.Add(i);
                }
            }
            var result = new BitArray(indexes.Count == 0 ? 0 : indexes.Max() + 1);
            foreach (var i in indexes)
            {
                result[i] = true;
            }
            return result;
        }

        /// <summary>
        /// Writes the set indexes as Decode reads them: runs as "first-last", lone indexes alone,
        /// separated by spaces, e.g. "0-6 8-10 16".
        /// </summary>
        public static string GetLocalEncoding(this BitArray bits)
        {
            return string.Join(" ", bits.GetRanges()
                .Select(r => r.Item1 == r.Item2 ? r.Item1.ToString() : r.Item1 + "-" + r.Item2));
        }

        /// <summary>
        /// The runs of set bits, each as its first and last index: 0110111 gives (1, 2) and (4, 6).
        /// </summary>
        public static List<Tuple<int, int>> GetRanges(this BitArray bits)
        {
            var ranges = new List<Tuple<int, int>>();
            for (var i = 0; i < bits.Length; i++)
            {
                if (bits[i])
                {
                    var first = i;
                    while (i + 1 < bits.Length && bits[i + 1])
                    {
                        i++;
                    }
                    ranges.Add(Tuple.Create(first, i));
                }
            }
            return ranges;
        }

        /// <summary>
        /// Reads a row of flags, the first character for index 0: "011" sets 1 and 2. Spaces are
        /// skipped.
        /// </summary>
        public static BitArray FromString(string flags)
        {
            var bits = flags.Where(c => c == '0' || c == '1').Select(c => c == '1').ToArray();
            return new BitArray(bits);
        }

        /// <summary>
        /// One of the set indexes, each as likely; -1 when none is set.
        /// </summary>
        public static int RandomOnIndex(this BitArray bits)
        {
            var set = Enumerable.Range(0, bits.Length).Where(i => bits[i]).ToList();
            if (set.Count == 0)
            {
                return -1;
            }
            return set[Random.Next(set.Count)];
        }

        /// <summary>
        /// Lengthens the array with false bits until index is in it, then reads that bit.
        /// </summary>
        public static bool GrowAndGet(this BitArray bits, int index)
        {
            if (bits.Length <= index)
            {
                bits.Length = index + 1;
            }
            return bits[index];
        }

        /// <summary>
        /// Lengthens the array with false bits until index is in it, then sets that bit.
        /// </summary>
        public static void GrowAndSet(this BitArray bits, int index, bool value)
        {
            if (bits.Length <= index)
            {
                bits.Length = index + 1;
            }
            bits[index] = value;
        }

        /// <summary>
        /// The first index holding the value; -1 when there is none.
        /// </summary>
        public static int FirstIndex(this BitArray bits, bool value)
        {
            for (var i = 0; i < bits.Length; i++)
            {
                if (bits[i] == value)
                {
                    return i;
                }
            }
            return -1;
        }

        public static List<bool> ToBoolList(this BitArray bits)
        {
            return bits.Cast<bool>().ToList();
        }

        public static BitArray FromBoolList(this List<bool> bools)
        {
            return new BitArray(bools.ToArray());
        }
    }
}
