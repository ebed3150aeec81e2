/*
 * Supplies structural equality for the environment cases. A Standard equals only another Standard
 * with the same local, type and parent, checked in that order and stopping at the first mismatch.
 * Any other instance is handled as a Link and compared by its item.
 */
using Microsoft.FSharp.Core;
using Mono.Cecil;
using Mono.Cecil.Cil;

#nullable enable

namespace Feersum.CompilerServices.Compile
{
    public abstract partial class EnvInfo
    {
        /// <summary>
        /// Compares exactly the fields that GetHashCode hashes, with the same comparer.
        /// </summary>
        public bool Equals(object? obj, System.Collections.IEqualityComparer comp)
        {
            // _parent is an optional EnvInfo, so generic equality on it compares the parents by
            // EnvInfo equality in turn, up the chain.
            if (this is Standard standard)
            {
                return obj is Standard other
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<VariableDefinition>(comp, standard._local, other._local)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TypeDefinition>(comp, standard._ty, other._ty)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<EnvInfo>>(comp, standard._parent, other._parent);
            }

            // A non-Standard instance is cast to Link, and the argument must also be a Link, so a
            // Standard argument gives false.
            return obj is Link link && ((Link)this).item.Equals(link.item, comp);
        }

        public bool Equals(EnvInfo? obj)
        {
            if (this is Standard standard)
            {
                // This follows the same order as the comparer-taking Equals, but uses F# ER
                // equality with no comparer.
                return obj is Standard other
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<VariableDefinition>(standard._local, other._local)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TypeDefinition>(standard._ty, other._ty)
                    && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<EnvInfo>>(standard._parent, other._parent);
            }

            return obj is Link link && ((Link)this).item.Equals(link.item);
        }
    }
}
