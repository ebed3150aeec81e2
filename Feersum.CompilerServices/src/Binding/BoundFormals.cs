/*
 * Models three shapes as one closed type: a single string name, a list of names, or a list of
 * names followed by one extra name. Callers build values through the static New factories and test
 * the shape with the Is properties or Tag, where Simple is 0, List is 1 and DottedList is 2.
 * Equality, ordering and hashing are structural: the tags are compared first, then the stored
 * strings and lists. The nested proxy classes give the debugger a readable view of each case.
 */
#pragma warning disable 1591

namespace Feersum.CompilerServices.Binding {
  using System;
  using System.Collections;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;


  /// <summary>
  /// The constructor is internal, so only this assembly can derive from it, and Tag treats anything
  /// that is neither List nor DottedList as 0; the nested Simple, List and DottedList classes are
  /// the intended cases.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class BoundFormals : IEquatable<BoundFormals>, IComparable<BoundFormals>, IComparable, IStructuralEquatable, IStructuralComparable  {
        [DebuggerNonUserCode]
        internal BoundFormals() {
        }
        /// <summary>
        /// Wraps the name as is, with no check, so a null name is stored and then hashed as 0 and
        /// compared through the ordinal string rules.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static BoundFormals NewSimple(string item) {
            return new BoundFormals.Simple(item);
        }        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSimple {
            [DebuggerNonUserCode]
            get {
                return this is BoundFormals.Simple;
            }
        }
        /// <summary>
        /// The list is stored by reference and compared element by element by the F# list's own
        /// structural equality and comparison.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static BoundFormals NewList(FSharpList<string> item) {
            return new BoundFormals.List(item);
        }        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsList {
            [DebuggerNonUserCode]
            get {
                return this is BoundFormals.List;
            }
        }
        /// <summary>
        /// The first argument holds the leading names and the second the trailing one; comparison
        /// and equality look at the list first, then the name.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static BoundFormals NewDottedList(FSharpList<string> item1, string item2) {
            return new BoundFormals.DottedList(item1, item2);
        }        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDottedList {
            [DebuggerNonUserCode]
            get {
                return this is BoundFormals.DottedList;
            }
        }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get {
        // The order of the checks fixes the numbering used by CompareTo, GetHashCode and Equals,
        // and any other instance falls through to 0.
        return this is BoundFormals.DottedList ? 2 : 
          this is BoundFormals.List ? 1 : 
          0;
      }

    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() {
      // The debugger view and ToString both go through F# structured printf formatting; only the
      // format flags differ.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BoundFormals, string>>(new PrintfFormat<FSharpFunc<BoundFormals, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }    

    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<BoundFormals, string>>(new PrintfFormat<FSharpFunc<BoundFormals, string>, Unit, string, string, BoundFormals>("%+A")).Invoke(this);
    }
      /// <summary>
      /// With a non-null argument this hands off to the comparer overload using F# generic
      /// comparison. A null argument gives 1, so null sorts before every value.
      /// </summary>
      public int CompareTo(BoundFormals obj) {
        if (this == null) {
          if (obj != null) return -1;
          else return 0;
        } else {
          return this.CompareTo(obj, LanguagePrimitives.GenericComparer); 
        }
      }
      public int CompareTo(object obj) {
          // A non-BoundFormals argument makes the cast throw InvalidCastException. A null argument
          // passes the cast and ends up as 1 in the overload below.
          return this.CompareTo((BoundFormals)obj);
      }


      public int CompareTo(object obj, IComparer comp) {
          var that = ((BoundFormals)obj);
          if (this == null) {
            if (that != null) return -1;
            else return 0;
          }
          else
            if (that == null) return 1;
            // different tags, compare the tags instead
            else {
                var thisTag = Tag;
                var thatTag = that.Tag;
                // Tag differences decide the order before any contents are read, e.g. Simple (0)
                // against DottedList (2) gives 0 - 2 = -2, so every Simple sorts before every List
                // and every List before every DottedList.
                if (thisTag != thatTag) return thisTag - thatTag;
                switch(Tag) {
                  case 0: {
                          // Ordinal comparison works on UTF-16 code units, so "Z" sorts before
                          // "a". A null name sorts before any non-null one.
                          return String.CompareOrdinal(((BoundFormals.Simple)this).item, ((BoundFormals.Simple)that).item);
                      }

                  case 1: {
                          // The list comparison walks both lists element by element with the given
                          // comparer; when one list is a prefix of the other, the shorter one
                          // sorts first.
                          return ((BoundFormals.List)this).item.CompareTo(((BoundFormals.List)that).item, comp);
                      }

                  case 2: {
                          // The leading lists decide the order, and the trailing names are
                          // compared ordinally only to break a tie.
                          var order = ((BoundFormals.DottedList)this).item1.CompareTo(((BoundFormals.DottedList)that).item1, comp);
                          if (order != 0) return order;
                          else return String.CompareOrdinal(((BoundFormals.DottedList)this).item2, ((BoundFormals.DottedList)that).item2);
                      }

                  default: {
                          return 0;
                      }

                }
            }
      }


        /// <summary>
        /// The case tag is mixed into each hash, so values of different cases that hold equal
        /// contents still tend to get different hashes. String hashes use string.GetHashCode, while
        /// list hashes go through the supplied comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
        if (this == null) return 0;
        else {
          var hash = 0;
          switch(this.Tag) {
            case 0: {
                var x = ((BoundFormals.Simple)this);
                hash = 0;
                // hash is 0, so the shift terms add nothing: the result is -1640531527 plus the
                // name's hash, or plus 0 for a null name.
                return -1640531527 + ((hash << 6) + (hash >> 2) + (x.item == null ? 0 : x.item.GetHashCode()));
              }
            case 1: {
                var x = ((BoundFormals.List)this);
                hash = 1;
                // hash is 1, so (1 << 6) + (1 >> 2) = 64 is added to the list hash and the
                // constant.
                return -1640531527 + (x.item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
              }
            case 2: {
                var x = ((BoundFormals.DottedList)this);
                hash = 2;
                // The rest name is hashed first with hash = 2, giving 128 + constant + name hash.
                // That result then becomes the seed that is mixed with the list hash below.
                // Overflow wraps, since C# arithmetic is unchecked by default.
                hash = -1640531527 + ((hash << 6) + (hash >> 2) + (x.item2 == null ? 0 : x.item2.GetHashCode()));
                return -1640531527 + (x.item1.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
              }
            default: {
                return 0;
              }
          }
        }
      }

      /// <summary>
      /// Uses F# generic equality hashing, which fits the generic equality used by Equals, so equal
      /// values get equal hashes.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// Unlike the typed Equals below, this overload passes the supplied comparer down into the
      /// list comparison; the string parts still use plain ordinal string equality.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        if (this == null) return (obj == null);
        else {
            // A null or non-BoundFormals argument turns into null here and gives false.
            var that = obj as BoundFormals;
            if (that != null) {
                var thisTag = Tag;
                var thatTag = that.Tag;
                if (thisTag != thatTag) return false;
                switch (Tag) {
                    case 0: {
                            return String.Equals(((BoundFormals.Simple)this).item, ((BoundFormals.Simple)that).item);
                        }

                    case 1: {
                            return ((BoundFormals.List)this).item.Equals(((BoundFormals.List)that).item, comp);
                        }

                    case 2: {
                            var lhs = ((BoundFormals.DottedList)this);
                            var rhs = ((BoundFormals.DottedList)that);
                            // The list is checked first, and because && short-circuits, the
                            // trailing names are only compared when the lists match.
                            return lhs.item1.Equals(rhs.item1, comp) && String.Equals(lhs.item2, rhs.item2);
                        }

                    default: {
                            return false;
                        }

                }
            }
            else return false;
        }
      }
      /// <summary>
      /// This overload takes no comparer: list parts use F# generic equality and names use ordinal
      /// String.Equals, so two null names count as equal.
      /// </summary>
      public bool Equals(BoundFormals obj) {
        if (this == null) return (obj == null);
        else if (obj != null) {
                var thisTag = Tag;
                var thatTag = obj.Tag;
                if (thisTag != thatTag) return false;
                switch (Tag) {
                    case 0: {
                            return String.Equals(((BoundFormals.Simple)this).item, ((BoundFormals.Simple)obj).item);
                        }

                    case 1: {
                            // Compares the two lists element by element with F# generic equality;
                            // two lists of different lengths are never equal.
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(((BoundFormals.List)this).item, ((BoundFormals.List)obj).item);
                        }

                    case 2: {
                            var lhs = ((BoundFormals.DottedList)this);
                            var rhs = ((BoundFormals.DottedList)obj);
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(lhs.item1, rhs.item1) && String.Equals(lhs.item2, rhs.item2);
                        }

                    default: {
                            return false;
                        }

                }
            } else {
          return false;
        }
      }

      /// <summary>
      /// Sealed along with GetHashCode, so no case can override equality and hashing separately and
      /// break the rule that equal values hash the same.
      /// </summary>
      public sealed override bool Equals(object obj) {
        var that = obj as BoundFormals;

        if (that != null) {
            return this.Equals(that);
        }
        else return false;
      }
    
    /// <summary>
    /// Holds one name in a readonly field. The debugger shows the Item property through
    /// SimpleDebugTypeProxy instead of the hidden field.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BoundFormals.SimpleDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class Simple : BoundFormals {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;

      [DebuggerNonUserCode]
      internal Simple(string item) {
        this.item = item;
      }      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public string Item {
          [DebuggerNonUserCode]
          get {
              return this.item;
          }
      }
    }

    /// <summary>
    /// Holds one list of names. The list is shared with the caller, not copied, and F# lists cannot
    /// be changed in place.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BoundFormals.ListDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class List : BoundFormals {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<string> item;

      [DebuggerNonUserCode]
      internal List(FSharpList<string> item) {
        this.item = item;
      }      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item {
          [DebuggerNonUserCode]
          get {
              return this.item;
          }
      }
    }

    /// <summary>
    /// Holds the leading names in item1 and the trailing name in item2; both are readonly and set
    /// once in the constructor.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BoundFormals.DottedListDebugTypeProxy))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [SpecialName]
    public class DottedList : BoundFormals {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<string> item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item2;

      [DebuggerNonUserCode]
      internal DottedList(FSharpList<string> item1, string item2) {
        this.item1 = item1;
        this.item2 = item2;
      }      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public FSharpList<string> Item1 {
          [DebuggerNonUserCode]
          get {
              return this.item1;
          }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [DebuggerNonUserCode]
      public string Item2 {
          [DebuggerNonUserCode]
          get {
              return this.item2;
          }
      }
    }
    /// <summary>
    /// These three proxies each wrap one case and expose only its Item properties, so the debugger
    /// shows the payload and not the hidden backing fields.
    /// </summary>
    [SpecialName]
    internal class SimpleDebugTypeProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BoundFormals.Simple _obj;

        [DebuggerNonUserCode]
        public SimpleDebugTypeProxy(BoundFormals.Simple obj) {
            this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public string Item {
            [DebuggerNonUserCode]
            get {
                return this._obj.item;
            }
        }
    }

    [SpecialName]
    internal class ListDebugTypeProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BoundFormals.List _obj;

        [DebuggerNonUserCode]
        public ListDebugTypeProxy(BoundFormals.List obj) {
            this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public FSharpList<string> Item {
            [DebuggerNonUserCode]
            get {
                return this._obj.item;
            }
        }
    }

    [SpecialName]
    internal class DottedListDebugTypeProxy {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BoundFormals.DottedList _obj;

        [DebuggerNonUserCode]
        public DottedListDebugTypeProxy(BoundFormals.DottedList obj) {
            this._obj = obj;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        [DebuggerNonUserCode]
        public FSharpList<string> Item1 {
            [DebuggerNonUserCode]
            get {
                return this._obj.item1;
            }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        [DebuggerNonUserCode]
        public string Item2 {
            [DebuggerNonUserCode]
            get {
                return this._obj.item2;
            }
        }
    }
  }
}
#pragma warning restore 1591
