using System.Collections;
using Microsoft.FSharp.Core;

namespace Feersum.CompilerServices.Binding
{
    /// <summary>
    /// Compares two patterns of one case field by field, for MacroPattern.CompareTo.
    /// </summary>
    internal sealed class UnionComparison
    {
        internal static readonly UnionComparison Comparer = new UnionComparison();

        /// <summary>
        /// A null comparer means the F# generic comparer.
        /// </summary>
        internal int Compare(MacroPattern left, MacroPattern right, IComparer comp)
        {
            return left.CompareTo(right, comp ?? LanguagePrimitives.GenericComparer);
        }
    }
}
