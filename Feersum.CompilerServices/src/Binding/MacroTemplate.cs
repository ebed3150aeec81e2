/*
 * Defines a closed tagged union of macro template shapes: a quoted syntax node, a substitution by
 * name string, a located form holding a list of template elements, and a list of elements that
 * ends in a nested template. Each case is a nested subclass built through the static New*
 * factories. The integer tag set by each case constructor drives the Is* tests, ordering and
 * hashing. Comparison orders by tag first and then structurally, while hashing folds the tag and
 * each field together with one shared mix step. Debugger attributes and proxy classes shape how
 * values appear while debugging.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using TextLocation = Feersum.CompilerServices.Diagnostics.TextLocation;

using C = System.Collections;
using Feersum.CompilerServices.Syntax;

namespace Feersum.CompilerServices.Binding
{
	[System.Serializable]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public abstract partial class MacroTemplate :
	IEquatable<MacroTemplate>, C.IStructuralEquatable,
	IComparable<MacroTemplate>, IComparable, C.IStructuralComparable
	{
		/// <summary>
		/// Case discriminator fixed at construction: 0 Quoted, 1 Subst, 2 Form, 3 DottedForm. Every
		/// Is* property, CompareTo and GetHashCode branch on it, so these numbers must stay in step
		/// with the base(...) calls in each case class.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		internal readonly int _tag;
		/// <summary>
		/// Internal, so only code in this assembly can build a case or set a tag.
		/// </summary>
		[DebuggerNonUserCode]
		internal MacroTemplate(int _tag) => this._tag = _tag;
		/// <summary>
		/// Factories return the base type, so callers test the case with the Is* properties or a
		/// type check before reading the Item fields.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase,0)]
		public static MacroTemplate NewQuoted(AstNode item) => new MacroTemplate.Quoted(item);
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsQuoted=>0==Tag;
		[CompilationMapping(SourceConstructFlags.UnionCase,1)]
		public static MacroTemplate NewSubst(string item) => new MacroTemplate.Subst(item);
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsSubst=>1==Tag;
		/// <summary>
		/// Builds the case that pairs a source location with its list of template elements.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase,2)]
		public static MacroTemplate NewForm(TextLocation item1, FSharpList<MacroTemplateElement> item2) => new MacroTemplate.Form(item1, item2);
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsForm=>2==Tag;
		/// <summary>
		/// Recursive case: the trailing item2 is itself a MacroTemplate, so templates can nest to
		/// any depth.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.UnionCase,3)]
		public static MacroTemplate NewDottedForm(FSharpList<MacroTemplateElement> item1, MacroTemplate item2) => new MacroTemplate.DottedForm(item1, item2);
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsDottedForm=>3==Tag;

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag{[DebuggerNonUserCode]get{return _tag;}}
		/// <summary>
		/// Renders the value with F# structured printf formatting for the DebuggerDisplay
		/// attributes on this class and each case, with extra flags over the plain %+A used by
		/// ToString below.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MacroTemplate,string>,Unit,string,string,string>("%+0.8A")).Invoke(this);
		public override   string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MacroTemplate,string>,Unit,string,string,MacroTemplate>("%+A"    )).Invoke(this);
		/// <summary>
		/// Orders by case first: comparing a Quoted (tag 0) with a Form (tag 2) returns 0-2 = -2,
		/// so Quoted &lt; Subst &lt; Form &lt; DottedForm. Only equal tags fall through to the
		/// comparer-taking overload with the generic comparer. A null argument sorts below any
		/// value and gives 1.
		/// </summary>
		public int CompareTo(MacroTemplate obj) => this!=null?obj!=null?((_tag)!=(obj._tag)?(_tag)-(obj._tag):CompareTo(obj,LanguagePrimitives.GenericComparer)):(1):  obj!=null?-1:  0;
		/// <summary>
		/// A null object casts to null and yields 1; an object of any other type makes the cast
		/// throw InvalidCastException.
		/// </summary>
		public int CompareTo(object obj) => CompareTo((MacroTemplate)obj);
		/// <summary>
		/// Each case first seeds the hash with its tag, then folds in each field using the same mix
		/// step. Example for Subst: hash=1, so (1&lt;&lt;6)+(1&gt;&gt;2) = 64+0 = 64, and the string
		/// hash plus 64 is added to the constant. For tag 0 both shifts give 0.
		/// </summary>
		public int GetHashCode(C.IEqualityComparer comp) {
			if(this!=null)
			{
				var hash=0;
				switch(Tag)
				{
				// Subst hashes its string with string.GetHashCode rather than comp, and a null
				// name contributes 0.
				case 1: {MacroTemplate.Subst  x=(MacroTemplate.Subst) (this);  hash=1; hash=unchecked(-1640531527+((x.item==null?0:x.item.GetHashCode())+((hash<<6)+(hash>>2))));	   return hash;}
				// Fields are folded item2 first, then item1, each step feeding the previous hash
				// through the shifts, so the result depends on this order; swapping it would
				// change every Form hash.
				case 2: {MacroTemplate.Form   x=(MacroTemplate.Form)  (this);  hash=2; hash=unchecked(-1640531527+(x.item2.GetHashCode(comp)+((hash<<6)+(hash>>2)))); hash=unchecked(-1640531527+(x.item1.GetHashCode(comp)+((hash<<6)+(hash>>2))));	   return hash;}
				case 3: {MacroTemplate.DottedForm  x=(MacroTemplate.DottedForm) (this);  hash=3; hash=unchecked(-1640531527+(x.item2.GetHashCode(comp)+((hash<<6)+(hash>>2)))); hash=unchecked(-1640531527+(x.item1.GetHashCode(comp)+((hash<<6)+(hash>>2))));	   return hash;}
				// Any tag other than 1, 2 or 3 lands here and is cast to Quoted, which holds only
				// while tag 0 is the sole remaining case.
				default: {MacroTemplate.Quoted x=(MacroTemplate.Quoted)(this);  hash=0; hash=unchecked(-1640531527+(x.item.GetHashCode(comp)+((hash<<6)+(hash>>2))));	   return hash;}
				}
			}
			return 0;
		}
		/// <summary>
		/// Delegates to the comparer version with F#'s generic equality comparer, so nested lists,
		/// locations and templates hash structurally.
		/// </summary>
		public sealed   override int  GetHashCode( ) => GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
		/// <summary>
		/// Returns false for null or for any object that is not a MacroTemplate; otherwise defers
		/// to the typed Equals overload.
		/// </summary>
		public sealed override bool Equals(object obj) {var other = obj as MacroTemplate; return other != null ? Equals(other) : false;}
		/// <summary>
		/// Case 0 wraps a single AstNode; the field is readonly, so the reference never changes
		/// after construction.
		/// </summary>
		[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}"), System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MacroTemplate.QuotedDebugProxy)),      System.Serializable,System.Runtime.CompilerServices.SpecialName]
		public class Quoted : MacroTemplate
		{	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly AstNode item;
			[DebuggerNonUserCode]
			internal Quoted(AstNode item):base(0) => this.item=item;
			[CompilationMapping(SourceConstructFlags.Field,0,0)][DebuggerNonUserCode]public AstNode Item	 {[DebuggerNonUserCode]get{return item;}}
		}
		/// <summary>
		/// Case 1 holds a string; the constructor does not check it, so it may be null, which
		/// hashing maps to 0.
		/// </summary>
		[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}"), System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MacroTemplate.SubstDebugProxy)),     System.Serializable,System.Runtime.CompilerServices.SpecialName]
		public class Subst : MacroTemplate
		{	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly string item;
			[DebuggerNonUserCode]
			internal Subst(string item):base(1) => this.item=item;
			[CompilationMapping(SourceConstructFlags.Field,1,0)][DebuggerNonUserCode]public string Item	 {[DebuggerNonUserCode]get{return item;}}
		}
		/// <summary>
		/// Case 2: item1 is the TextLocation and item2 the element list; Item1 and Item2 expose
		/// them in that order, matching field indexes 0 and 1 in the mapping attributes.
		/// </summary>
		[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}"), System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MacroTemplate.FormDebugProxy)),     System.Serializable,System.Runtime.CompilerServices.SpecialName]
		public class Form : MacroTemplate
		{	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly TextLocation item1;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly FSharpList<MacroTemplateElement> item2;
			[DebuggerNonUserCode]
			internal Form  (TextLocation item1, FSharpList<MacroTemplateElement> item2):base(2) { this.item1=item1; this.item2=item2; }
			[CompilationMapping(SourceConstructFlags.Field,2,0)][DebuggerNonUserCode]public TextLocation			Item1	 {[DebuggerNonUserCode]get{return item1;}}
			[CompilationMapping(SourceConstructFlags.Field,2,1)][DebuggerNonUserCode]public FSharpList<MacroTemplateElement> Item2	 {[DebuggerNonUserCode]get{return item2;}}
		}
		/// <summary>
		/// Case 3: item1 is the element list and item2 the trailing template, so the first field
		/// here is a list where Form's first field is a location.
		/// </summary>
		[System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}"), System.Diagnostics.DebuggerTypeProxyAttribute(typeof(MacroTemplate.DottedFormDebugProxy)), System.Serializable,System.Runtime.CompilerServices.SpecialName]
		public class DottedForm : MacroTemplate
		{	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly FSharpList<MacroTemplateElement> item1;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly MacroTemplate item2;
			[DebuggerNonUserCode]
			internal DottedForm(FSharpList<MacroTemplateElement> item1, MacroTemplate item2):base(3) { this.item1=item1; this.item2=item2; }
			[CompilationMapping(SourceConstructFlags.Field,3,0)][DebuggerNonUserCode]public FSharpList<MacroTemplateElement> Item1	 {[DebuggerNonUserCode]get{return item1;}}
			[CompilationMapping(SourceConstructFlags.Field,3,1)][DebuggerNonUserCode]public MacroTemplate				Item2	 {[DebuggerNonUserCode]get{return item2;}}
		}
		/// <summary>
		/// Debugger proxies show each case's fields under their public Item names while the raw
		/// fields stay hidden by DebuggerBrowsable Never; each proxy holds the case object it
		/// displays.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]internal class QuotedDebugProxy {[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]internal MacroTemplate.Quoted		   _obj;[DebuggerNonUserCode]public QuotedDebugProxy(MacroTemplate.Quoted		    obj) {_obj=obj;} [CompilationMapping(SourceConstructFlags.Field,0,0)][DebuggerNonUserCode]public AstNode												 Item	 		{[DebuggerNonUserCode]get{return _obj.item;}}}
		[System.Runtime.CompilerServices.SpecialName]internal class SubstDebugProxy {[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]internal MacroTemplate.Subst		   _obj;[DebuggerNonUserCode]public SubstDebugProxy(MacroTemplate.Subst		    obj) {_obj=obj;} [CompilationMapping(SourceConstructFlags.Field,1,0)][DebuggerNonUserCode]public string													 Item	 		{[DebuggerNonUserCode]get{return _obj.item;}}}
		[System.Runtime.CompilerServices.SpecialName]internal class FormDebugProxy {[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]internal MacroTemplate.Form		   _obj;[DebuggerNonUserCode]public FormDebugProxy(MacroTemplate.Form		    obj) {_obj=obj;} [CompilationMapping(SourceConstructFlags.Field,2,0)][DebuggerNonUserCode]public TextLocation										 Item1	 		{[DebuggerNonUserCode]get{return _obj.item1;}}[CompilationMapping(SourceConstructFlags.Field,2,1)][DebuggerNonUserCode]public FSharpList<MacroTemplateElement>							 Item2	 		{[DebuggerNonUserCode]get{return _obj.item2;}}}
		[System.Runtime.CompilerServices.SpecialName]internal class DottedFormDebugProxy {[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]internal MacroTemplate.DottedForm	   _obj;[DebuggerNonUserCode]public DottedFormDebugProxy(MacroTemplate.DottedForm	    obj) {_obj=obj;} [CompilationMapping(SourceConstructFlags.Field,3,0)][DebuggerNonUserCode]public FSharpList<MacroTemplateElement>							 Item1	 		{[DebuggerNonUserCode]get{return _obj.item1;}}[CompilationMapping(SourceConstructFlags.Field,3,1)][DebuggerNonUserCode]public MacroTemplate											 Item2	 		{[DebuggerNonUserCode]get{return _obj.item2;}}}
	}
}
