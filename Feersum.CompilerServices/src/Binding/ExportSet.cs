/*
 * Defines a closed two-case value for an export entry: either a plain string name or a
 * SymbolRename, each kept in a readonly field of its own nested subclass. Callers build values
 * through NewPlain and NewRenamed, because the case constructors are internal, and branch on
 * IsPlain, IsRenamed or Tag. Equality, hashing and ordering are structural: both sides are matched
 * on Tag first, and only values of the same case go on to compare their payloads.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Feersum.CompilerServices.Binding;

[Serializable]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ExportSet : IEquatable<ExportSet>, IStructuralEquatable, IComparable<ExportSet>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Tag and every comparison assume an instance is either Plain or Renamed; the internal
    /// constructor keeps derivation inside this assembly.
    /// </summary>
    internal ExportSet()
    {
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(PlainDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Plain : ExportSet
    {
        internal readonly string item;

        internal Plain(string item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public string Item { get { return item; } }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ExportSet NewPlain(string item)
    {
        return new Plain(item);
    }

    public bool IsPlain { get { return this is Plain; } }

    [Serializable]
    [DebuggerTypeProxy(typeof(RenamedDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Renamed : ExportSet
    {
        internal readonly SymbolRename item;

        internal Renamed(SymbolRename item)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public SymbolRename Item { get { return item; } }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ExportSet NewRenamed(SymbolRename item)
    {
        return new Renamed(item);
    }

    public bool IsRenamed { get { return this is Renamed; } }

    public int Tag
    {
        get
        {
            // Plain maps to 0 and Renamed to 1; these numbers drive both the ordering and the hash
            // mixing below.
            return this is Renamed ? 1 : 0;
        }
    }

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Feeds the debugger display through the same F# structured formatter as ToString, with
        // its own format specifier.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExportSet, string>>(
            new PrintfFormat<FSharpFunc<ExportSet, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ExportSet, string>>(
            new PrintfFormat<FSharpFunc<ExportSet, string>, Unit, string, string, ExportSet>("%+A")).Invoke(this);
    }

    public int CompareTo(ExportSet obj)
    {
        // A null ExportSet sorts before any non-null one, and two nulls compare as 0.
        if (this != null)
        {
            if (obj != null)
            {
                int tag = Tag;
                int otherTag = obj.Tag;
                if (tag == otherTag)
                {
                    if (this is Plain)
                    {
                        Plain plain = (Plain)this;
                        Plain plain2 = (Plain)obj;
                        // Ordinal comparison is culture-independent and case-sensitive, so "B"
                        // sorts before "a".
                        return string.CompareOrdinal(plain.item, plain2.item);
                    }

                    Renamed renamed = (Renamed)this;
                    Renamed renamed2 = (Renamed)obj;
                    // The payload is compared with the F# generic comparer here, whereas the
                    // IComparer overload passes the caller's comparer through.
                    return renamed.item.CompareTo(renamed2.item, LanguagePrimitives.GenericComparer);
                }

                // Different cases order by tag: Plain against Renamed gives 0 - 1 = -1, so every
                // Plain entry sorts before every Renamed one.
                return tag - otherTag;
            }

            return 1;
        }

        if (obj != null)
        {
            return -1;
        }

        return 0;
    }

    public int CompareTo(object obj)
    {
        // The cast throws InvalidCastException when obj is not an ExportSet; a null obj passes
        // through and yields 1.
        return CompareTo((ExportSet)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        ExportSet exportSet = (ExportSet)obj;
        if (this != null)
        {
            if (exportSet != null)
            {
                int tag = Tag;
                int otherTag = exportSet.Tag;
                if (tag == otherTag)
                {
                    if (this is Plain)
                    {
                        Plain plain = (Plain)this;
                        Plain plain2 = (Plain)exportSet;
                        return string.CompareOrdinal(plain.item, plain2.item);
                    }

                    Renamed renamed = (Renamed)this;
                    Renamed renamed2 = (Renamed)exportSet;
                    return renamed.item.CompareTo(renamed2.item, comp);
                }

                return tag - otherTag;
            }

            return 1;
        }

        if (exportSet != null)
        {
            return -1;
        }

        return 0;
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int tag = 0;
            if (this is Plain)
            {
                Plain plain = (Plain)this;
                string name = plain.item;

                // With tag 0 the mixing term is (0 << 6) + (0 >> 2) = 0, so the hash is the
                // constant plus the string's own hash, and comp is not used; a null name
                // contributes 0.
                return ((-1640531527 + ((name != null) ? name.GetHashCode() : 0)) + ((tag << 6) + (tag >> 2)));
            }

            Renamed renamed = (Renamed)this;
            tag = 1;

            // With tag 1 the mixing term is (1 << 6) + (1 >> 2) = 64, so a Renamed hash is the
            // constant plus the payload hash, computed with comp, plus 64.
            return (-1640531527 + (renamed.item.GetHashCode(comp) + ((tag << 6) + (tag >> 2))));
        }

        return 0;
    }

    public sealed override int GetHashCode()
    {
        // Uses the F# generic equality comparer, so hashing stays consistent with Equals(object,
        // IEqualityComparer).
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            // Any null or non-ExportSet argument is unequal.
            if (!(obj is ExportSet other))
            {
                return false;
            }

            int tag = Tag;
            int otherTag = other.Tag;
            if (tag == otherTag)
            {
                if (this is Plain)
                {
                    Plain plain = (Plain)this;
                    Plain plain2 = (Plain)other;
                    // Ordinal, case-sensitive match; two null names count as equal.
                    return string.Equals(plain.item, plain2.item);
                }

                Renamed renamed = (Renamed)this;
                Renamed renamed2 = (Renamed)other;
                // The caller's comparer decides payload equality here, unlike the strongly typed
                // overload below.
                return renamed.item.Equals(renamed2.item, comp);
            }

            return false;
        }

        return obj == null;
    }

    public bool Equals(ExportSet obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int tag = Tag;
                int otherTag = obj.Tag;
                if (tag == otherTag)
                {
                    if (this is Plain)
                    {
                        Plain plain = (Plain)this;
                        Plain plain2 = (Plain)obj;
                        return string.Equals(plain.item, plain2.item);
                    }

                    Renamed renamed = (Renamed)this;
                    Renamed renamed2 = (Renamed)obj;
                    // Uses the payload's own Equals rather than a supplied comparer.
                    return renamed.item.Equals(renamed2.item);
                }

                return false;
            }

            return false;
        }

        return obj == null;
    }

    public sealed override bool Equals(object obj)
    {
        // The as-cast turns values of other types into null, which the typed overload then reports
        // as unequal.
        return Equals(obj as ExportSet);
    }

    /// <summary>
    /// Debugger proxy that shows only the payload and hides the wrapped case object.
    /// </summary>
    internal class PlainDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Plain _obj;

        public PlainDebugView(Plain obj)
        {
            _obj = obj;
        }

        public string Item { get { return _obj.item; } }
    }

    internal class RenamedDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Renamed _obj;

        public RenamedDebugView(Renamed obj)
        {
            _obj = obj;
        }

        public SymbolRename Item { get { return _obj.item; } }
    }
}
