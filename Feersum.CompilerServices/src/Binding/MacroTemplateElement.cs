/*
 * Models one element of a template form as a two-case union, where the Repeated case is expanded
 * once per match and the Template case once. The tag and the template sit on the base class, so
 * each method compares tags first and then delegates to MacroTemplate's own comparison, equality
 * or hash. The comparer-free overloads reach the comparer-taking ones through the F# generic
 * comparer, or through MacroTemplate.Equals(MacroTemplate) for equality. Equal elements share both
 * tag and template, so they also hash alike and compare as 0.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
namespace Feersum.CompilerServices.Binding
{
  /// <summary>
  /// One element of a template form: a Template is put in once, a Repeated template (one followed
  /// by an ellipsis) once per match of the MacroPattern.Repeat it stands for.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class MacroTemplateElement : IEquatable<MacroTemplateElement>, IStructuralEquatable, IComparable<MacroTemplateElement>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Both cases share this layout, and the subclasses pass only their fixed tag: 0 for Template
    /// and 1 for Repeated.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly MacroTemplate item;
    [DebuggerNonUserCode]
    internal MacroTemplateElement(int _tag, MacroTemplate item)
    {
      this._tag = _tag;
      this.item = item;
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static MacroTemplateElement NewTemplate(MacroTemplate item)
    {
      return new MacroTemplateElement.Template(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTemplate
    {
      [DebuggerNonUserCode]
      get
      {
        return 0 == Tag;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static MacroTemplateElement NewRepeated(MacroTemplate item)
    {
      return new MacroTemplateElement.Repeated(item);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRepeated
    {
      [DebuggerNonUserCode]
      get
      {
        return 1 == Tag;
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
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MacroTemplateElement, string>>(new PrintfFormat<FSharpFunc<MacroTemplateElement, string>, Unit, string, string, MacroTemplateElement>("%+A")).Invoke(this);
    }
    public int CompareTo(MacroTemplateElement obj)
    {
      // The F# generic comparer handed in here is what the nested template comparison receives.
      return CompareTo(obj, LanguagePrimitives.GenericComparer);
    }
    public int CompareTo(object obj)
    {
      // A non-element argument throws InvalidCastException. A null argument passes the cast and
      // gives 1.
      return CompareTo((MacroTemplateElement)obj);
    }
    /// <summary>
    /// Every Template sorts before every Repeated; within a case the templates decide. A null
    /// argument gives 1.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      MacroTemplateElement other = (MacroTemplateElement)obj;
      if (other == null)
      {
        return 1;
      }
      if (_tag != other._tag)
      {
        // Template against Repeated gives 0 - 1 = -1, so the case decides before any template is
        // looked at.
        return _tag - other._tag;
      }
      return item.CompareTo(other.item, comp);
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      // For tag 0 both shift terms are zero, so a Template hashes as -1640531527 plus its
      // template's hash. A Repeated adds (1 << 6) + (1 >> 2) = 64, so the same template hashes 64
      // apart in the two cases.
      int hash = _tag;
      return -1640531527 + (item.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
    }
    public sealed override int GetHashCode()
    {
      return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(object obj, IEqualityComparer comp)
    {
      MacroTemplateElement objTyped = obj as MacroTemplateElement;
      // The tags must match before the templates are compared with comp. A null or non-element
      // argument gives false.
      return objTyped != null && _tag == objTyped._tag && item.Equals(objTyped.item, comp);
    }
    public bool Equals(MacroTemplateElement obj)
    {
      // This uses the template's Equals(MacroTemplate), the path that takes no comparer.
      return obj != null && _tag == obj._tag && item.Equals(obj.item);
    }
    
    public sealed override bool Equals(object obj)
    {
      // The as cast maps null and other types to null, which the typed Equals rejects.
      return Equals(obj as MacroTemplateElement);
    }
    
    [Serializable]
    [SpecialName]
    public class Template : MacroTemplateElement
    {
      [DebuggerNonUserCode]
      internal Template(MacroTemplate item) : base(0, item)
      {
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public MacroTemplate Item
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
    public class Repeated : MacroTemplateElement
    {
      [DebuggerNonUserCode]
      internal Repeated(MacroTemplate item) : base(1, item)
      {
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public MacroTemplate Item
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
