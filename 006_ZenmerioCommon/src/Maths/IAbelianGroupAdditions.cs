/*
 * Builds subtraction and negative one from a group's negation, Plus and one: a minus b is a plus
 * the negation of b, and IsNegativeOne compares against the negated one.
 */
using Zenmerio.Common.Maths;

namespace Zenmerio.Common.Maths {
    public static class IAbelianGroupAdditions {
        public static TMember Minus<TMember>(this IAbelianGroup<TMember> member, IAbelianGroup<TMember> subtractMe) {
            var inverse = subtractMe.GetNegation();
            return member.Plus(inverse);
        }
        public static T GetNegativeOne<T>(this T member) where T : IAbelianGroup<T> {
            return member.GetOne().GetNegation();
        }
        public static bool IsNegativeOne<T>(this T member) where T : IAbelianGroup<T> {
            return member.GetNegativeOne().Equals(member);
        }
    }
}
