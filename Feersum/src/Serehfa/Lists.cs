using System;

namespace Serehfa
{
    /// <summary>
    /// The pair primitives that compiled code calls as Func&lt;object[], object&gt;. Booleans come
    /// back boxed.
    /// </summary>
    public static class Lists
    {
        public static object NullCheck(object[] args) => args[0] == null;

        public static object IsPair(object[] args) => args[0] is ConsPair;

        public static object Cons(object[] args) => new ConsPair(args[0], args[1]);

        public static object Car(object[] args) => AsPair(args[0], "car").Car;

        public static object Cdr(object[] args) => AsPair(args[0], "cdr").Cdr;

        public static object SetCar(object[] args)
        {
            AsPair(args[0], "set-car!").Car = args[1];
            return Undefined.Instance;
        }

        /// <summary>
        /// Anything but a pair, the empty list included, fails here.
        /// </summary>
        private static ConsPair AsPair(object value, string name)
        {
            if (value is ConsPair pair)
            {
                return pair;
            }

            throw new Exception(name + ": expected a pair");
        }
    }
}
