/*
 * Models a constant literal as one of four cases: a double number, a string, a boolean or a
 * character. Each case is a nested subclass carrying a fixed integer tag (0 to 3) and one
 * read-only payload. Callers build values through the static New* factories and test the case with
 * the Is* properties. Equality, hashing and ordering all first compare tags and then cast both
 * operands to the subclass that tag names before comparing payloads. The nested *DebugView classes
 * expose each payload to the debugger.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
namespace Feersum.CompilerServices.Syntax
{
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class SyntaxConstant : IEquatable<SyntaxConstant>, IStructuralEquatable, IComparable<SyntaxConstant>, System.IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number set once by each subclass constructor; every switch below casts to the subclass
    /// matching this tag, so a tag that disagrees with the runtime type would raise an
    /// InvalidCastException there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerNonUserCode]
    internal SyntaxConstant(int _tag)
    {
      this._tag = _tag;
    }
    
    /// <summary>
    /// Each factory wraps its argument in the matching subclass; the subclass constructors are
    /// internal, so code outside this assembly must go through these factories.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SyntaxConstant NewNumber(double item)
    {
      return new SyntaxConstant.Number(item);
    }
    /// <summary>
    /// Each Is* property only compares Tag with the case number, so it needs no type test.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNumber
    {
      [DebuggerNonUserCode]
      get
      {
        return 0 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SyntaxConstant NewStr(string item)
    {
      return new SyntaxConstant.Str(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsStr
    {
      [DebuggerNonUserCode]
      get
      {
        return 1 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static SyntaxConstant NewBoolean(bool item)
    {
      return new SyntaxConstant.Boolean(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBoolean
    {
      [DebuggerNonUserCode]
      get
      {
        return 2 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static SyntaxConstant NewCharacter(char item)
    {
      return new SyntaxConstant.Character(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCharacter
    {
      [DebuggerNonUserCode]
      get
      {
        return 3 == Tag;
      }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return _tag;
      }
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
      // Target of the DebuggerDisplay attribute; formats the whole value with F# structured
      // printing, and ToString below uses the same formatter with a plain "%+A" pattern.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SyntaxConstant, string>>(new PrintfFormat<FSharpFunc<SyntaxConstant, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SyntaxConstant, string>>(new PrintfFormat<FSharpFunc<SyntaxConstant, string>, Unit, string, string, SyntaxConstant>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders first by case, so every Number sorts before every Str, Str before Boolean and Boolean
    /// before Character; only same-case values reach the payload comparison.
    /// </summary>
    private static int CompareCases(SyntaxConstant left, SyntaxConstant right, IComparer comp)
    {
      if (left._tag != right._tag)
      {
        // Tags are 0 to 3, so the difference stays in -3..3; for example Number (0) against Str
        // (1) gives -1.
        return left._tag - right._tag;
      }
      switch (left.Tag)
      {
        case 1:
          // Ordinal comparison orders by UTF-16 code values, ignoring culture.
          return string.CompareOrdinal(((SyntaxConstant.Str)left).item, ((SyntaxConstant.Str)right).item);
        case 2:
          return ((SyntaxConstant.Boolean)left).item.CompareTo(((SyntaxConstant.Boolean)right).item);
        case 3:
          return ((SyntaxConstant.Character)left).item.CompareTo(((SyntaxConstant.Character)right).item);
        default:
          double x = ((SyntaxConstant.Number)left).item;
          double y = ((SyntaxConstant.Number)right).item;
          // Without a comparer, double.CompareTo places NaN below every other number and treats
          // two NaNs as equal; a supplied comparer decides instead.
          return comp != null ? comp.Compare(x, y) : x.CompareTo(y);
      }
    }
    public int CompareTo(SyntaxConstant obj)
    {
      if (obj != null)
      {
        return CompareCases(this, obj, null);
      }
      // Any value sorts above null.
      return 1;
    }
    public int CompareTo(object obj)
    {
      // The cast throws InvalidCastException when obj is not a SyntaxConstant; a null obj reaches
      // the typed overload and yields 1.
      return CompareTo((SyntaxConstant)obj);
    }
    public int CompareTo(object obj, IComparer comp)
    {
      SyntaxConstant other = (SyntaxConstant)obj;
      if (other != null)
      {
        return CompareCases(this, other, comp);
      }
      return 1;
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      // Mixes the payload hash with the tag as constant + payloadHash + ((tag << 6) + (tag >> 2)),
      // so equal payloads in different cases usually hash apart; for Boolean true the tag part is
      // (2 << 6) + (2 >> 2) = 128 and the payload part is 1.
      int hash;
      switch (Tag)
      {
        case 1:
        {
          string text = ((SyntaxConstant.Str)this).item;
          hash = 1;
          // A null string contributes 0, so a Str holding null still hashes without throwing.
          return -1640531527 + ((text == null ? 0 : text.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        }
        case 2:
        {
          hash = 2;
          return -1640531527 + ((((SyntaxConstant.Boolean)this).item ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        }
        case 3:
        {
          char character = ((SyntaxConstant.Character)this).item;
          hash = 3;
          // The character is copied into both 16-bit halves; for 'A' (65) that gives 65 << 16 | 65
          // = 4259905, plus the tag part 192 for tag 3.
          return -1640531527 + ((character << 16 | character) + ((hash << 6) + (hash >> 2)));
        }
        default:
        {
          hash = 0;
          return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, ((SyntaxConstant.Number)this).item) + ((hash << 6) + (hash >> 2)));
        }
      }
    }
    /// <summary>
    /// Uses the F# generic equality comparer so this hash agrees with the comparer-based overload
    /// above.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Numbers are compared with == here, so two NaN payloads are unequal, unlike in the typed
    /// Equals below.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      SyntaxConstant objTyped = obj as SyntaxConstant;
      if (objTyped == null || _tag != objTyped._tag)
      {
        return false;
      }
      switch (Tag)
      {
        case 1:
          // The static string.Equals accepts null on either side, so two Str values holding null
          // are equal.
          return string.Equals(((SyntaxConstant.Str)this).item, ((SyntaxConstant.Str)objTyped).item);
        case 2:
          return ((SyntaxConstant.Boolean)this).item == ((SyntaxConstant.Boolean)objTyped).item;
        case 3:
          return ((SyntaxConstant.Character)this).item == ((SyntaxConstant.Character)objTyped).item;
        default:
          return ((SyntaxConstant.Number)this).item == ((SyntaxConstant.Number)objTyped).item;
      }
    }
    /// <summary>
    /// Called by Equals(object) and IEquatable consumers; different cases are never equal even when
    /// payloads look alike, such as Number 1 and Character '1'.
    /// </summary>
    public bool Equals(SyntaxConstant obj)
    {
      if (obj == null || _tag != obj._tag)
      {
        return false;
      }
      switch (Tag)
      {
        case 1:
          return string.Equals(((SyntaxConstant.Str)this).item, ((SyntaxConstant.Str)obj).item);
        case 2:
          return ((SyntaxConstant.Boolean)this).item == ((SyntaxConstant.Boolean)obj).item;
        case 3:
          return ((SyntaxConstant.Character)this).item == ((SyntaxConstant.Character)obj).item;
        default:
          double left = ((SyntaxConstant.Number)this).item;
          double right = ((SyntaxConstant.Number)obj).item;
          if (left == right)
          {
            return true;
          }
          // Reached only when == failed; NaN never equals itself under ==, so this makes two NaN
          // numbers equal, matching the comparison in CompareCases.
          return double.IsNaN(left) && double.IsNaN(right);
      }
    }
    
    public sealed override bool Equals(object obj)
    {
      // A non-SyntaxConstant or null argument is never equal.
      SyntaxConstant objTyped = obj as SyntaxConstant;
      if (objTyped != null)
      {
        return Equals(objTyped);
      }
      else
      {
        return false;
      }
    }
    
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SyntaxConstant.NumberDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Number : SyntaxConstant
    {
      /// <summary>
      /// Payload read by the equality, hashing and ordering code through the base class, which
      /// reaches it by casting after a tag check.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly double item;
      /// <summary>
      /// Passes tag 0, which the base switches treat as the default branch.
      /// </summary>
      [DebuggerNonUserCode]
      internal Number(double item) : base(0)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public double Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SyntaxConstant.StrDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Str : SyntaxConstant
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;
      /// <summary>
      /// Passes tag 1; a null string is accepted and kept as is.
      /// </summary>
      [DebuggerNonUserCode]
      internal Str(string item) : base(1)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SyntaxConstant.BooleanDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Boolean : SyntaxConstant
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly bool item;
      /// <summary>
      /// Passes tag 2; ordering places false before true via bool.CompareTo.
      /// </summary>
      [DebuggerNonUserCode]
      internal Boolean(bool item) : base(2)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public bool Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    [Serializable]
    [SpecialName]
    [DebuggerTypeProxy(typeof(SyntaxConstant.CharacterDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Character : SyntaxConstant
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly char item;
      /// <summary>
      /// Passes tag 3; ordering and equality use the raw UTF-16 code unit.
      /// </summary>
      [DebuggerNonUserCode]
      internal Character(char item) : base(3)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public char Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    /// <summary>
    /// Named by the DebuggerTypeProxy attribute on Number, so the debugger shows Item instead of
    /// the hidden field; the three views below follow the same pattern for their cases.
    /// </summary>
    [SpecialName]
    internal class NumberDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SyntaxConstant.Number _obj;
      [DebuggerNonUserCode]
      public NumberDebugView(SyntaxConstant.Number obj)
      {
        // Holds the inspected value; the view only reads its payload and never changes it.
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public double Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
    [SpecialName]
    internal class StrDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SyntaxConstant.Str _obj;
      [DebuggerNonUserCode]
      public StrDebugView(SyntaxConstant.Str obj)
      {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
    [SpecialName]
    internal class BooleanDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SyntaxConstant.Boolean _obj;
      [DebuggerNonUserCode]
      public BooleanDebugView(SyntaxConstant.Boolean obj)
      {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public bool Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
    [SpecialName]
    internal class CharacterDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SyntaxConstant.Character _obj;
      [DebuggerNonUserCode]
      public CharacterDebugView(SyntaxConstant.Character obj)
      {
        _obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public char Item
      {
        [DebuggerNonUserCode]
        get
        {
          return this._obj.item;
        }
      }
    }
  }
}
