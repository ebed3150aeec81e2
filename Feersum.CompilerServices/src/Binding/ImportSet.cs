/*
 * Defines an immutable tree of import-set values in the shape of an F# union with six cases. Plain
 * holds a list of name strings. Only and Except each wrap an inner ImportSet with a list of names,
 * Prefix wraps one with a single string, and Renamed wraps one with a list of SymbolRename. Error
 * is one shared value with no payload. Values come from the NewX factories or the Error property,
 * and each case stamps an integer tag that the IsX properties, Tag, equality, hashing and ordering
 * all switch on. Comparison and equality check tags first, then recurse into the wrapped inner set
 * before the second payload.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Feersum.CompilerServices.Binding;
using static ExtraTopLevelOperators;

/// <summary>
/// Each case is a nested subclass whose fields are readonly and set once in its constructor. Tests
/// on a value should use Tag or IsX before casting to a case class.
/// </summary>
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[CompilationMapping(SourceConstructFlags.SumType)]
public class ImportSet : IEquatable<ImportSet>, IStructuralEquatable, IComparable<ImportSet>, IComparable, IStructuralComparable {
  /// <summary>
  /// The tag numbers are 0 Plain, 1 Only, 2 Except, 3 Prefix, 4 Renamed and 5 Error. Values of
  /// different cases sort by these numbers, so renumbering a case changes the ordering.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _tag;
  /// <summary>
  /// Error is built directly on the base class with tag 5 and has no subclass. Casting it to any
  /// case class throws, which is why every switch sends tag 5 to its default branch.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly ImportSet _unique_Error = new ImportSet(5);
  /// <summary>
  /// Within this file, each case subclass passes its fixed tag through this constructor, so a
  /// value's tag always matches its runtime class.
  /// </summary>
  [DebuggerNonUserCode]
  internal ImportSet(int _tag) { this._tag = _tag; }

  /// <summary>
  /// Plain and Error are the only cases that carry no inner ImportSet, while the other four wrap
  /// one as item1.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
  public static ImportSet NewPlain(FSharpList<string> item) {
    return new ImportSet.Plain(item);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsPlain { [DebuggerNonUserCode]get { return (this.Tag == 0); } }

  /// <summary>
  /// Neither argument is checked for null. A null item1 is stored as is and raises a
  /// NullReferenceException later, when CompareTo, Equals or GetHashCode call into it.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
  public static ImportSet NewOnly(ImportSet item1, FSharpList<string> item2) {
    return new ImportSet.Only(item1, item2);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsOnly { [DebuggerNonUserCode]get { return (this.Tag == 1); } }

  [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
  public static ImportSet NewExcept(ImportSet item1, FSharpList<string> item2) {
    return new ImportSet.Except(item1, item2);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsExcept { [DebuggerNonUserCode]get { return (this.Tag == 2); } }

  /// <summary>
  /// A null prefix string is tolerated by equality and hashing: string.Equals treats two nulls as
  /// equal, and GetHashCode hashes a null as 0.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
  public static ImportSet NewPrefix(ImportSet item1, string item2) {
    return new ImportSet.Prefix(item1, item2);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsPrefix { [DebuggerNonUserCode]get { return (this.Tag == 3); } }

  /// <summary>
  /// Renamed pairs the inner set with SymbolRename entries, which are compared, hashed and tested
  /// for equality through the comparer or the generic F# equality.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
  public static ImportSet NewRenamed(ImportSet item1, FSharpList<SymbolRename> item2) {
    return new ImportSet.Renamed(item1, item2);
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsRenamed { [DebuggerNonUserCode]get { return (this.Tag == 4); } }

  /// <summary>
  /// The getter returns the same cached instance on every call, so two Error values are also the
  /// same reference.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public static ImportSet Error {
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    get { return _unique_Error; }
  }
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public bool IsError { [DebuggerNonUserCode]get { return (this.Tag == 5); } }
  /// <summary>
  /// Tag is the only state the base class holds, and it is fixed at construction.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
  public int Tag { [DebuggerNonUserCode]get { return _tag; } }
  [SpecialName, DebuggerNonUserCode]
  internal object __DebugDisplay() {
    // This debugger view uses the same F# structured %+A formatting as ToString, in its bounded
    // %+0.8A form.
    return PrintFormatToString(
      new PrintfFormat<FSharpFunc<ImportSet, string>, Unit, string, string, string>("%+0.8A"))
      .Invoke(this);
  }
  /// <summary>
  /// The %+A format prints the full structure, unlike the debugger view's bounded form.
  /// </summary>
  public override string ToString() {
    return PrintFormatToString(
      new PrintfFormat<FSharpFunc<ImportSet, string>, Unit, string, string, ImportSet>("%+A"))
      .Invoke(this);
  }
  /// <summary>
  /// When the tags differ, the result is their difference. For example, Only (1) against Renamed
  /// (4) gives -3, so Only sorts first. Equal tags defer to the structural overload with F#'s
  /// generic comparer, and a null argument makes this value greater.
  /// </summary>
  public int CompareTo(ImportSet obj) {
    if (this != null) {
      if (obj != null) {
        int tag1 = _tag;
        int tag2 = obj._tag;
        return tag1 == tag2 ? CompareTo(obj, LanguagePrimitives.GenericComparer) : tag1 - tag2;
      }
      return 1;    //gt
    } else {
      if (obj != null) return -1;    //lt
      return 0;    //eq
    }
  }
  /// <summary>
  /// A non-ImportSet argument makes the cast throw InvalidCastException, while null casts cleanly
  /// and yields 1.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((ImportSet) obj);
  /// <summary>
  /// Ordering is lexicographic within a case: the inner set is compared first, recursively, and the
  /// second payload only breaks a tie.
  /// </summary>
  public int CompareTo(object obj, IComparer comp) {
    ImportSet impl = (ImportSet) obj;
    if (this != null) {
      if (impl != null) {
        int tag1 = _tag;
        int tag2 = impl._tag;
        if (tag1 == tag2) {
          switch (Tag) {
            case 0:
              ImportSet.Plain plainSelf = (ImportSet.Plain) this;
              ImportSet.Plain plainImpl = (ImportSet.Plain) impl;
              // The list comparison passes comp down element by element, so strings compare under
              // the supplied comparer.
              return plainSelf.item.CompareTo(plainImpl.item, comp);
            case 1:
              ImportSet.Only onlySelf = (ImportSet.Only) this;
              ImportSet.Only onlyImpl = (ImportSet.Only) impl;

              // Two Only values over different inner sets order by those inner sets alone,
              // whatever their name lists hold.
              int order = onlySelf.item1.CompareTo(onlyImpl.item1, comp);
              if (order != 0) return order;

              return onlySelf.item2.CompareTo(onlyImpl.item2, comp);
            case 2:
              ImportSet.Except exceptSelf = (ImportSet.Except) this;
              ImportSet.Except exceptImpl = (ImportSet.Except) impl;

              order = exceptSelf.item1.CompareTo(exceptImpl.item1, comp);
              if (order != 0) return order;

              return exceptSelf.item2.CompareTo(exceptImpl.item2, comp);
            case 3:
              ImportSet.Prefix prefixSelf = (ImportSet.Prefix) this;
              ImportSet.Prefix prefixImpl = (ImportSet.Prefix) impl;

              order = prefixSelf.item1.CompareTo(prefixImpl.item1, comp);
              if (order != 0) return order;

              // The prefix is compared ordinally by character code rather than through comp. For
              // example, "a" (97) against "B" (66) is positive, so the result does not depend on
              // culture.
              return string.CompareOrdinal(prefixSelf.item2, prefixImpl.item2);
            case 4:
              ImportSet.Renamed renamedSelf = (ImportSet.Renamed) this;
              ImportSet.Renamed renamedImpl = (ImportSet.Renamed) impl;

              order = renamedSelf.item1.CompareTo(renamedImpl.item1, comp);
              if (order != 0) return order;

              return renamedSelf.item2.CompareTo(renamedImpl.item2, comp);
            // Only Error reaches this branch here, so two Error values compare as 0.
            default:
              return 0;
          }
        } else {
          return tag1 - tag2;
        }
      } else {
        return 1;
      }
    } else {
      if (impl != null) return -1;
      return 0;
    }
  }
  /// <summary>
  /// Each case seeds the hash with its tag, folds in the second payload, then folds in the inner
  /// set's hash. The inner hash recurses down the wrapped chain.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) {
    if (this != null) {
      int hash = 0;
      switch (Tag) {
        case 0:
          ImportSet.Plain plainSelf = (ImportSet.Plain) this;
          hash = 0;
          // Plain starts with hash = 0, so the shift term adds nothing and the hash is -1640531527
          // plus the list hash. A list hash of 7 gives -1640531520. The arithmetic is unchecked,
          // so overflow wraps rather than throws.
          hash = -1640531527 + (plainSelf.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        case 1:
          ImportSet.Only onlySelf = (ImportSet.Only) this;
          hash = 1;
          // The seed is the tag, so two cases with equal payloads still hash differently. With hash
          // = 1 the shift term is (1 << 6) + (1 >> 2) = 64, giving -1640531527 + h(item2) + 64.
          // item1 is folded in after item2, so swapping the two lines changes every hash value.
          hash = -1640531527 + (onlySelf.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (onlySelf.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        case 2:
          ImportSet.Except exceptSelf = (ImportSet.Except) this;
          hash = 2;
          // With a seed of 2, the shift term is (2 << 6) + (2 >> 2) = 128 + 0 = 128.
          hash = -1640531527 + (exceptSelf.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (exceptSelf.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        case 3:
          ImportSet.Prefix prefixSelf = (ImportSet.Prefix) this;
          hash = 3;
          // A null prefix contributes 0. The string is hashed with its own GetHashCode rather than
          // comp, which matches the ordinal string.Equals used in both Equals overloads. With a
          // seed of 3, the shift term is 192.
          hash = -1640531527 + ((prefixSelf.item2 == null ? 0 : prefixSelf.item2.GetHashCode()) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (prefixSelf.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        case 4:
          ImportSet.Renamed renamedSelf = (ImportSet.Renamed) this;
          hash = 4;
          // With a seed of 4, the shift term is (4 << 6) + (4 >> 2) = 256 + 1 = 257.
          hash = -1640531527 + (renamedSelf.item2.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          hash = -1640531527 + (renamedSelf.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
          return hash;
        // Error hashes to its tag, 5.
        default:
          return _tag;
      }
    } else { return 0; }
  }
  /// <summary>
  /// Both this and GetHashCode(comp) walk the same fields as Equals, so values that Equals reports
  /// equal produce the same hash.
  /// </summary>
  public sealed override int GetHashCode() {
    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
  /// <summary>
  /// An argument that is not an ImportSet, including null, returns false before tags are read.
  /// Within a case, the inner sets are checked first, and the second payload is compared only when
  /// they match.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) {
    if (this != null) {
      ImportSet impl = obj as ImportSet;
      if (impl != null) {
        int tag1 = _tag;
        int tag2 = impl._tag;
        if (tag1 == tag2) {
          switch (this.Tag) {
            case 0:
              ImportSet.Plain plainSelf = (ImportSet.Plain) this;
              ImportSet.Plain plainImpl = (ImportSet.Plain) impl;
              return plainSelf.item.Equals(plainImpl.item, comp);
            case 1:
              ImportSet.Only onlySelf = (ImportSet.Only) this;
              ImportSet.Only onlyImpl = (ImportSet.Only) impl;

              if (onlySelf.item1.Equals(onlyImpl.item1, comp)) {
                return onlySelf.item2.Equals(onlyImpl.item2, comp);
              }
              return false;
            case 2:
              ImportSet.Except exceptSelf = (ImportSet.Except) this;
              ImportSet.Except exceptImpl = (ImportSet.Except) impl;

              if (exceptSelf.item1.Equals(exceptImpl.item1, comp)) {
                return exceptSelf.item2.Equals(exceptImpl.item2, comp);
              }
              return false;
            case 3:
              ImportSet.Prefix prefixSelf = (ImportSet.Prefix) this;
              ImportSet.Prefix prefixImpl = (ImportSet.Prefix) impl;

              // The prefix uses ordinal string.Equals, not comp, so prefixes that differ only in
              // case are unequal.
              if (prefixSelf.item1.Equals(prefixImpl.item1, comp))
                return string.Equals(prefixSelf.item2, prefixImpl.item2);

              return false;
            case 4:
              ImportSet.Renamed renamedSelf = (ImportSet.Renamed) this;
              ImportSet.Renamed renamedImpl = (ImportSet.Renamed) impl;

              if (renamedSelf.item1.Equals(renamedImpl.item1, comp)) {
                return renamedSelf.item2.Equals(renamedImpl.item2, comp);
              }
              return false;
            // Only Error reaches this branch, so any two Error values are equal.
            default:
              return true;
          }
        } else {
          return false;
        }
      } else {
        return false;
      }
    } else {
      return (obj == null);
    }
  }
  /// <summary>
  /// This has the same shape as the comparer overload, but lists use F#'s generic equality with
  /// equivalence-relation semantics. item1 is typed as ImportSet, so it recurses into this
  /// overload.
  /// </summary>
  public bool Equals(ImportSet obj) {
    if (this != null) {
      if (obj != null) {
        int tag1 = _tag;
        int tag2 = obj._tag;
        if (tag1 == tag2) {
          switch (this.Tag) {
            case 0:
              ImportSet.Plain plainSelf = (ImportSet.Plain) this;
              ImportSet.Plain plainImpl = (ImportSet.Plain) obj;
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(plainSelf.item, plainImpl.item);
            case 1:
              ImportSet.Only onlySelf = (ImportSet.Only) this;
              ImportSet.Only onlyImpl = (ImportSet.Only) obj;
              if (onlySelf.item1.Equals(onlyImpl.item1)) {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(onlySelf.item2, onlyImpl.item2);
              }
              return false;
            case 2:
              ImportSet.Except exceptSelf = (ImportSet.Except) this;
              ImportSet.Except exceptImpl = (ImportSet.Except) obj;

              if (exceptSelf.item1.Equals(exceptImpl.item1)) {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(exceptSelf.item2, exceptImpl.item2);
              }
              return false;
            case 3:
              ImportSet.Prefix prefixSelf = (ImportSet.Prefix) this;
              ImportSet.Prefix prefixImpl = (ImportSet.Prefix) obj;

              if (prefixSelf.item1.Equals(prefixImpl.item1))
                return string.Equals(prefixSelf.item2, prefixImpl.item2);

              return false;
            case 4:
              ImportSet.Renamed renamedSelf = (ImportSet.Renamed) this;
              ImportSet.Renamed renamedImpl = (ImportSet.Renamed) obj;

              if (renamedSelf.item1.Equals(renamedImpl.item1)) {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<SymbolRename>>(renamedSelf.item2, renamedImpl.item2);
              }
              return false;
            default:
              return true;
          }
        } else {
          return false;
        }
      } else {
        return false;
      }
    } else {
      return (obj == null);
    }
  }
  /// <summary>
  /// Any argument that is null or not an ImportSet gives false. Everything else goes through the
  /// typed Equals.
  /// </summary>
  public sealed override bool Equals(object obj) {
    ImportSet impl = obj as ImportSet;
    if (impl != null) {
      return this.Equals(impl);
    } else {
      return false;
    }
  }
  /// <summary>
  /// Plain has tag 0. Its list is reachable only through Item, because the field is hidden from the
  /// debugger.
  /// </summary>
  [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(ImportSet.PlainDebugTypeProxy)), SpecialName, Serializable]
  public class Plain : ImportSet {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> item;
    [DebuggerNonUserCode]
    internal Plain(FSharpList<string> item) : base(0) { this.item = item; }
    [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
    public FSharpList<string> Item { [DebuggerNonUserCode]get { return this.item; } }
  }
  /// <summary>
  /// Only has tag 1. item1 is the wrapped inner set and item2 is its list of names.
  /// </summary>
  [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(ImportSet.OnlyDebugTypeProxy)), SpecialName, Serializable]
  public class Only : ImportSet {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImportSet item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> item2;
    [DebuggerNonUserCode]
    internal Only(ImportSet item1, FSharpList<string> item2) : base(1) { this.item1 = item1; this.item2 = item2; }
    [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
    public ImportSet Item1 { [DebuggerNonUserCode]get { return this.item1; } }
    [CompilationMapping(SourceConstructFlags.Field, 1, 1), DebuggerNonUserCode]
    public FSharpList<string> Item2 { [DebuggerNonUserCode]get { return this.item2; } }
  }
  /// <summary>
  /// Except has tag 2 and the same field shape as Only, so the two differ only by tag in
  /// comparison, equality and hashing.
  /// </summary>
  [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(ImportSet.ExceptDebugTypeProxy)), SpecialName, Serializable]
  public class Except : ImportSet {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImportSet item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<string> item2;
    [DebuggerNonUserCode]
    internal Except(ImportSet item1, FSharpList<string> item2) : base(2) { this.item1 = item1; this.item2 = item2; }
    [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
    public ImportSet Item1 { [DebuggerNonUserCode]get { return this.item1; } }
    [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
    public FSharpList<string> Item2 { [DebuggerNonUserCode]get { return this.item2; } }
  }
  /// <summary>
  /// Prefix has tag 3. item2 is a single string, unlike the list payloads of the other wrapping
  /// cases.
  /// </summary>
  [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(ImportSet.PrefixDebugTypeProxy)), SpecialName, Serializable]
  public class Prefix : ImportSet {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImportSet item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string item2;
    [DebuggerNonUserCode]
    internal Prefix(ImportSet item1, string item2) : base(3) { this.item1 = item1; this.item2 = item2; }
    [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
    public ImportSet Item1 { [DebuggerNonUserCode]get { return this.item1; } }
    [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
    public string Item2 { [DebuggerNonUserCode]get { return this.item2; } }
  }
  /// <summary>
  /// Renamed has tag 4. item2 holds the SymbolRename list that goes with the wrapped set.
  /// </summary>
  [DebuggerDisplay("{__DebugDisplay(),nq}"), DebuggerTypeProxy(typeof(ImportSet.RenamedDebugTypeProxy)), SpecialName, Serializable]
  public class Renamed : ImportSet {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImportSet item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<SymbolRename> item2;
    [DebuggerNonUserCode]
    internal Renamed(ImportSet item1, FSharpList<SymbolRename> item2) : base(4) { this.item1 = item1; this.item2 = item2; }
    [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
    public ImportSet Item1 { [DebuggerNonUserCode]get { return this.item1; } }
    [CompilationMapping(SourceConstructFlags.Field, 4, 1), DebuggerNonUserCode]
    public FSharpList<SymbolRename> Item2 { [DebuggerNonUserCode]get { return this.item2; } }
  }
  /// <summary>
  /// The debugger shows this proxy in place of a Plain value, listing Item where the raw field is
  /// hidden. It keeps a reference to the value, so it always reads the current field.
  /// </summary>
  [SpecialName]
  internal class PlainDebugTypeProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImportSet.Plain _obj;
    [DebuggerNonUserCode]
    public PlainDebugTypeProxy(ImportSet.Plain obj) {
      this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0, 0), DebuggerNonUserCode]
    public FSharpList<string> Item {
      [DebuggerNonUserCode]
      get {
        return this._obj.item;
      }
    }
  }
  [SpecialName]
  internal class OnlyDebugTypeProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImportSet.Only _obj;
    [DebuggerNonUserCode]
    public OnlyDebugTypeProxy(ImportSet.Only obj) {
      this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1, 0), DebuggerNonUserCode]
    public ImportSet Item1 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item1;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1, 1), DebuggerNonUserCode]
    public FSharpList<string> Item2 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item2;
      }
    }
  }
  [SpecialName]
  internal class ExceptDebugTypeProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImportSet.Except _obj;
    [DebuggerNonUserCode]
    public ExceptDebugTypeProxy(ImportSet.Except obj) {
      this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2, 0), DebuggerNonUserCode]
    public ImportSet Item1 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item1;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2, 1), DebuggerNonUserCode]
    public FSharpList<string> Item2 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item2;
      }
    }
  }
  [SpecialName]
  internal class PrefixDebugTypeProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImportSet.Prefix _obj;
    [DebuggerNonUserCode]
    public PrefixDebugTypeProxy(ImportSet.Prefix obj) {
      this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 3, 0), DebuggerNonUserCode]
    public ImportSet Item1 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item1;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 3, 1), DebuggerNonUserCode]
    public string Item2 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item2;
      }
    }
  }
  [SpecialName]
  internal class RenamedDebugTypeProxy {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImportSet.Renamed _obj;
    [DebuggerNonUserCode]
    public RenamedDebugTypeProxy(ImportSet.Renamed obj) {
      this._obj = obj;
    }
    [CompilationMapping(SourceConstructFlags.Field, 4, 0), DebuggerNonUserCode]
    public ImportSet Item1 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item1;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 4, 1), DebuggerNonUserCode]
    public FSharpList<SymbolRename> Item2 {
      [DebuggerNonUserCode]
      get {
        return this._obj.item2;
      }
    }
  }
}
