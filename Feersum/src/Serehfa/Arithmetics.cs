namespace Serehfa
{
    /// <summary>
    /// Numbers are doubles.
    /// </summary>
    public static class Arithmetics
    {
        public static object ArithZero(object[] args) => (double)args[0] == 0.0;

        /// <summary>
        /// The first number less each of the others.
        /// </summary>
        public static object Arithsub(object[] args)
        {
            double result = (double)args[0];
            for (int i = 1; i < args.Length; i++)
            {
                result -= (double)args[i];
            }

            return result;
        }
    }
}
