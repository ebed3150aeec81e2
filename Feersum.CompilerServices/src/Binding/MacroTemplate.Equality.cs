/*
 * Gives the template union its ordering and its two kinds of equality. Each method first rejects a
 * null argument or a mismatched tag, then switches on Tag and casts both sides to the same case to
 * compare their fields. Quoted takes every tag the switch does not list. The comparer-taking
 * methods pass comp down to the nested fields, while Equals(MacroTemplate) uses the fields' own
 * Equals and F# ER generic equality for element lists.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using C = System.Collections;

namespace Feersum.CompilerServices.Binding
{
	public abstract partial class MacroTemplate
	{
		/// <summary>
		/// Orders by tag first, then field by field with the given comparer: Form by location, then
		/// elements; DottedForm by elements, then tail. A null argument gives 1.
		/// </summary>
		public int CompareTo(object obj, C.IComparer comp)
		{
			// A non-MacroTemplate argument throws InvalidCastException here, so only null reaches
			// the check below.
			MacroTemplate other = (MacroTemplate)obj;
			if (other == null)
			{
				return 1;
			}
			if (_tag != other._tag)
			{
				// Different cases order by tag difference alone, so a Subst against a DottedForm
				// gives 1 - 3 = -2 whatever their contents.
				return _tag - other._tag;
			}
			switch (Tag)
			{
				case 1:
					// Subst names compare ordinally, and comp is not used for them.
					return string.CompareOrdinal(((MacroTemplate.Subst)this).item, ((MacroTemplate.Subst)other).item);
				case 2:
				{
					MacroTemplate.Form x = (MacroTemplate.Form)this, y = (MacroTemplate.Form)other;
					int result = x.item1.CompareTo(y.item1, comp);
					// The second field is compared only when the first ties.
					return result != 0 ? result : x.item2.CompareTo(y.item2, comp);
				}
				case 3:
				{
					MacroTemplate.DottedForm x = (MacroTemplate.DottedForm)this, y = (MacroTemplate.DottedForm)other;
					int result = x.item1.CompareTo(y.item1, comp);
					return result != 0 ? result : x.item2.CompareTo(y.item2, comp);
				}
				default:
					return ((MacroTemplate.Quoted)this).item.CompareTo(((MacroTemplate.Quoted)other).item, comp);
			}
		}

		public bool Equals(object obj, C.IEqualityComparer comp)
		{
			// The as cast turns any other type into null, so the argument compares unequal instead
			// of throwing.
			MacroTemplate other = obj as MacroTemplate;
			if (other == null || _tag != other._tag)
			{
				return false;
			}
			switch (Tag)
			{
				case 1:
					// This is ordinal string equality, which matches the ordinal ordering in
					// CompareTo.
					return string.Equals(((MacroTemplate.Subst)this).item, ((MacroTemplate.Subst)other).item);
				case 2:
				{
					MacroTemplate.Form x = (MacroTemplate.Form)this, y = (MacroTemplate.Form)other;
					return x.item1.Equals(y.item1, comp) && x.item2.Equals(y.item2, comp);
				}
				case 3:
				{
					MacroTemplate.DottedForm x = (MacroTemplate.DottedForm)this, y = (MacroTemplate.DottedForm)other;
					return x.item1.Equals(y.item1, comp) && x.item2.Equals(y.item2, comp);
				}
				default:
					return ((MacroTemplate.Quoted)this).item.Equals(((MacroTemplate.Quoted)other).item, comp);
			}
		}

		public bool Equals(MacroTemplate obj)
		{
			if (obj == null || _tag != obj._tag)
			{
				return false;
			}
			switch (Tag)
			{
				case 1:
					return string.Equals(((MacroTemplate.Subst)this).item, ((MacroTemplate.Subst)obj).item);
				case 2:
				{
					MacroTemplate.Form x = (MacroTemplate.Form)this, y = (MacroTemplate.Form)obj;
					// The first field uses its own Equals, and the element lists use F# ER generic
					// equality, which takes no comparer.
					return x.item1.Equals(y.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<MacroTemplateElement>>(x.item2, y.item2);
				}
				case 3:
				{
					MacroTemplate.DottedForm x = (MacroTemplate.DottedForm)this, y = (MacroTemplate.DottedForm)obj;
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<MacroTemplateElement>>(x.item1, y.item1) && x.item2.Equals(y.item2);
				}
				default:
					return ((MacroTemplate.Quoted)this).item.Equals(((MacroTemplate.Quoted)obj).item);
			}
		}
	}
}
