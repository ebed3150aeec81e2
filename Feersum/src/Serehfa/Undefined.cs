namespace Serehfa
{
    /// <summary>
    /// The value of an expression whose result Scheme leaves unspecified. There is only one.
    /// </summary>
    public sealed class Undefined
    {
        public static readonly Undefined Instance = new Undefined();

        private Undefined()
        {
        }
    }
}
