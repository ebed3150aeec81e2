/*
 * Represents parsed syntax as a three-case union: an identifier string, a SyntaxConstant, or a
 * form holding a list of child nodes. Factories build each case and the Is* properties test the
 * stored tag. Each internal constructor fixes tag 0, 1 or 2, and every cast in the comparison,
 * hashing and equality switches relies on that tag. Those methods work case by case, passing
 * constants to SyntaxConstant and forms to F# lists, whose children recurse back into these same
 * methods.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace Feersum.CompilerServices.Syntax
{
  /// <summary>
  /// A node of parsed syntax: an identifier, a constant, or a form holding other nodes.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class AstNode : IEquatable<AstNode>, IStructuralEquatable, IComparable<AstNode>, System.IComparable, IStructuralComparable
  {
    /// <summary>
    /// Set once by the subclass constructor, it names the case and orders nodes of different cases.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerNonUserCode]
    internal AstNode(int _tag)
    {
      this._tag = _tag;
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AstNode NewIdent(string item)
    {
      return new AstNode.Ident(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIdent
    {
      [DebuggerNonUserCode]
      get
      {
        return 0 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AstNode NewConstant(SyntaxConstant item)
    {
      return new AstNode.Constant(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsConstant
    {
      [DebuggerNonUserCode]
      get
      {
        return 1 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AstNode NewForm(FSharpList<AstNode> item)
    {
      // An empty list gives a valid empty form, which still sorts after every identifier and
      // constant.
      return new AstNode.Form(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsForm
    {
      [DebuggerNonUserCode]
      get
      {
        return 2 == Tag;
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
    public override string ToString()
    {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AstNode, string>>(new PrintfFormat<FSharpFunc<AstNode, string>, Unit, string, string, AstNode>("%+A")).Invoke(this);
    }
    public int CompareTo(AstNode obj)
    {
      return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }
    public int CompareTo(object obj)
    {
      return CompareTo((AstNode)obj);
    }
    /// <summary>
    /// Nodes of different kinds order by tag alone: Ident &lt; Constant &lt; Form. A null argument
    /// gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      AstNode other = (AstNode)obj;
      if (other == null)
      {
        return 1;
      }
      if (_tag != other._tag)
      {
        // Tags run from 0 to 2, so the difference cannot overflow, and a Form against an Ident
        // gives 2.
        return _tag - other._tag;
      }
      switch (Tag)
      {
        case 1:
          // Constants compare by SyntaxConstant's own tag first, then by value.
          return ((AstNode.Constant)this).item.CompareTo(((AstNode.Constant)other).item, comp);
        case 2:
          // F# lists compare element by element through this same method, and a list that is a
          // prefix of the other sorts first.
          return ((AstNode.Form)this).item.CompareTo(((AstNode.Form)other).item, comp);
        default:
          // Ordinal order uses char codes, so "Z" sorts before "a", and a null name sorts before
          // any other name.
          return string.CompareOrdinal(((AstNode.Ident)this).item, ((AstNode.Ident)other).item);
      }
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      int hash;
      // The tag is mixed in as (tag << 6) + (tag >> 2), which adds 0 for Ident, 64 for Constant
      // and 128 for Form. The sums wrap silently.
      switch (Tag)
      {
        case 1:
        {
          hash = 1;
          return -1640531527 + (((AstNode.Constant)this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        }
        case 2:
        {
          hash = 2;
          return -1640531527 + (((AstNode.Form)this).item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        }
        default:
        {
          string text = ((AstNode.Ident)this).item;
          hash = 0;
          // A null name adds 0, so it hashes to -1640531527.
          return -1640531527 + ((text == null ? 0 : text.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        }
      }
    }
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      AstNode objTyped = obj as AstNode;
      if (objTyped == null || _tag != objTyped._tag)
      {
        return false;
      }
      switch (Tag)
      {
        case 1:
          // This goes to SyntaxConstant's comparer overload, which uses plain ==, so two NaN
          // constants are unequal here.
          return ((AstNode.Constant)this).item.Equals(((AstNode.Constant)objTyped).item, comp);
        case 2:
          return ((AstNode.Form)this).item.Equals(((AstNode.Form)objTyped).item, comp);
        default:
          // Two null names count as equal.
          return string.Equals(((AstNode.Ident)this).item, ((AstNode.Ident)objTyped).item);
      }
    }
    public bool Equals(AstNode obj)
    {
      if (obj == null || _tag != obj._tag)
      {
        return false;
      }
      switch (Tag)
      {
        case 1:
          // The typed SyntaxConstant Equals counts two NaN numbers as equal, unlike the comparer
          // path above.
          return ((AstNode.Constant)this).item.Equals(((AstNode.Constant)obj).item);
        case 2:
          // Forms are equal when the lists have the same length and equal children in the same
          // order.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<AstNode>>(((AstNode.Form)this).item, ((AstNode.Form)obj).item);
        default:
          return string.Equals(((AstNode.Ident)this).item, ((AstNode.Ident)obj).item);
      }
    }
    
    public sealed override bool Equals(object obj)
    {
      // Null or any other type becomes null and gives false.
      return Equals(obj as AstNode);
    }
    
    [Serializable]
    [SpecialName]
    public class Ident : AstNode
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly string item;
      [DebuggerNonUserCode]
      internal Ident(string item) : base(0)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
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
    public class Constant : AstNode
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly SyntaxConstant item;
      [DebuggerNonUserCode]
      internal Constant(SyntaxConstant item) : base(1)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public SyntaxConstant Item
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
    public class Form : AstNode
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly FSharpList<AstNode> item;
      [DebuggerNonUserCode]
      internal Form(FSharpList<AstNode> item) : base(2)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public FSharpList<AstNode> Item
      {
        [DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
  }
}
