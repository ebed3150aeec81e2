using System;

namespace Serehfa
{
    /// <summary>
    /// Scheme's eq?, eqv? and equal?, each a little looser than the one before.
    /// </summary>
    public static class Equivalence
    {
        public static object Eq(object[] args) => IsEq(args[0], args[1]);

        public static object Equiv(object[] args) => IsEquiv(args[0], args[1]);

        public static object Equal(object[] args) => IsEqual(args[0], args[1]);

        /// <summary>
        /// The same object. Every boxed boolean is a new object, so two booleans of one value count
        /// as the same too.
        /// </summary>
        private static bool IsEq(object left, object right)
        {
            return ReferenceEquals(left, right) || (left is bool a && right is bool b && a == b);
        }

        /// <summary>
        /// Also numbers or characters of the same value. Numbers match bit for bit, so 0.0 and -0.0
        /// differ, as Scheme's eqv? has them.
        /// </summary>
        private static bool IsEquiv(object left, object right)
        {
            return IsEq(left, right) || (left is double l && right is double r && BitConverter.DoubleToInt64Bits(l) == BitConverter.DoubleToInt64Bits(r)) || (left is char && left.Equals(right));
        }

        /// <summary>
        /// Also strings of the same text, and pairs whose cars and cdrs are equal. A pair is equal to
        /// itself at once, without a walk, so a pair that holds itself compares too.
        /// </summary>
        private static bool IsEqual(object left, object right)
        {
            if (!IsEq(left, right) && left is ConsPair l && right is ConsPair r)
            {
                return IsEqual(l.Car, r.Car) && IsEqual(l.Cdr, r.Cdr);
            }

            return IsEquiv(left, right) || (left is string s && s.Equals(right));
        }
    }
}
