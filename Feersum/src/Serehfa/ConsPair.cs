namespace Serehfa
{
    /// <summary>
    /// One pair of a list. A proper list is a chain of pairs whose last cdr is null, the empty
    /// list.
    /// </summary>
    public sealed class ConsPair
    {
        public ConsPair(object car, object cdr)
        {
            Car = car;
            Cdr = cdr;
        }

        public object Car { get; set; }

        public object Cdr { get; }
    }
}
