/*
 * Describes a compilation environment as a closed two-case type. Standard holds a local
 * VariableDefinition, a TypeDefinition and an optional parent EnvInfo, and Link wraps one other
 * EnvInfo. Code outside this assembly builds values only through NewStandard and NewLink, and
 * reads the case through Tag, IsStandard or IsLink. Hashing combines each case's field hashes in a
 * fixed order, and Equals(object) hands off to the typed overload. ToString, the debugger display
 * and the two proxy classes show the case fields for debugging.
 */
using Microsoft.FSharp.Core;
using Mono.Cecil;
using Mono.Cecil.Cil;
using System;

#nullable enable

namespace Feersum.CompilerServices.Compile
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class EnvInfo : IEquatable<EnvInfo>, System.Collections.IStructuralEquatable
    {
        /// <summary>
        /// Because this is the only constructor and it is internal, no subclass can be declared
        /// outside this assembly, so Standard and Link stay the only cases.
        /// </summary>
        internal EnvInfo()
        {
        }

        /// <summary>
        /// Stores the three arguments as given, with no null checks.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static EnvInfo NewStandard(VariableDefinition _local, TypeDefinition _ty, FSharpOption<EnvInfo> _parent)
            => new Standard(_local, _ty, _parent);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsStandard => this is Standard;

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static EnvInfo NewLink(EnvInfo item)
            => new Link(item);

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public bool IsLink => this is Link;

        /// <summary>
        /// Link gives 1, and every other instance, which means Standard, falls to the default arm
        /// and gives 0.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public int Tag => this switch
        {
            Link _ => 1,
            _ => 0
        };

        /// <summary>
        /// Debugger text uses the "%+0.8A" structured format, while ToString uses "%+A".
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<EnvInfo, string>, Unit, string, string, string>("%+0.8A")
            ).Invoke(this);

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(
            new PrintfFormat<FSharpFunc<EnvInfo, string>, Unit, string, string, EnvInfo>("%+A")
        ).Invoke(this);

        /// <summary>
        /// Each step adds the constant, a field hash, and (hash &lt;&lt; 6) + (hash &gt;&gt; 2) of
        /// the previous value, so the order of the fields changes the result. Standard starts from
        /// 0 and Link from 1, which gives the two cases different seeds.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            int hash;
            if (this is Standard standard)
            {
                hash = 0;
                // With hash = 0 the shifted part is 0 + 0 = 0, so after this line hash is
                // -1640531527 plus the parent's hash. ty and then local are folded in the same
                // way.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<EnvInfo>>(comp, standard._parent) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TypeDefinition>(comp, standard._ty) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<VariableDefinition>(comp, standard._local) + ((hash << 6) + (hash >> 2)));
                return hash;
            }

            var link = (Link)this;
            hash = 1;
            // Worked example: with hash = 1, the shifted part is (1 << 6) + (1 >> 2) = 64 + 0 = 64,
            // so the result is -1640531527 + item hash + 64. Hashing recurses down the whole Link
            // chain. Items are readonly and set at construction, so the chain cannot loop back on
            // itself.
            hash = -1640531527 + (link.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so this matches the comparer-based overload above.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Null, or any object that is not an EnvInfo, gives false without calling the typed
        /// Equals.
        /// </summary>
        public sealed override bool Equals(object? obj)
        {
            if (obj is EnvInfo other)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// All three fields are readonly and set once by the constructor. The lower-case properties
        /// expose them read-only.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(EnvInfo.StandardDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Standard : EnvInfo
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly VariableDefinition _local;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly TypeDefinition _ty;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<EnvInfo> _parent;


            internal Standard(VariableDefinition _local, TypeDefinition _ty, FSharpOption<EnvInfo> _parent)
            {
                this._local = _local;
                this._ty = _ty;
                this._parent = _parent;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public VariableDefinition local => _local;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public TypeDefinition ty => _ty;

            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public FSharpOption<EnvInfo> parent => _parent;
        }

        /// <summary>
        /// Holds a single EnvInfo. GetHashCode follows this item recursively.
        /// </summary>
        [Serializable]
        [System.Runtime.CompilerServices.SpecialName]
        [System.Diagnostics.DebuggerTypeProxy(typeof(EnvInfo.LinkDebugTypeProxy))]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Link : EnvInfo
        {
            /// <summary>
            /// Readonly, so a Link keeps the item it was built with.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal readonly EnvInfo item;

            internal Link(EnvInfo item)
            {
                this.item = item;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public EnvInfo Item => item;
        }

        /// <summary>
        /// The debugger shows this proxy in place of a Standard, listing local, ty and parent as
        /// read straight from the internal fields.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class StandardDebugTypeProxy
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal EnvInfo.Standard _obj;

            public StandardDebugTypeProxy(EnvInfo.Standard obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public VariableDefinition local => _obj._local;

            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public TypeDefinition ty => _obj._ty;

            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public FSharpOption<EnvInfo> parent => _obj._parent;
        }

        /// <summary>
        /// The debugger shows this proxy in place of a Link, listing only Item.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal class LinkDebugTypeProxy
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal EnvInfo.Link _obj;

            public LinkDebugTypeProxy(EnvInfo.Link obj)
            {
                _obj = obj;
            }

            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public EnvInfo Item => _obj.item;
        }
    }
}
