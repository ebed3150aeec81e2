/*
 * Gives MacroPattern structural ordering and equality. Each method first handles null or a
 * differing case tag, then casts both sides to the case class that the tag selects and compares
 * that case's fields. Literal and Variable names use ordinal, case-sensitive string comparison, so
 * ordering and equality agree on them. CompareTo and Equals(object, IEqualityComparer) pass the
 * caller's comparer down to nested values. Equals(MacroPattern) instead uses each field's own
 * Equals or F# ER equality.
 */
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Feersum.CompilerServices.Binding
{
    public partial class MacroPattern
    {
        /// <summary>
        /// Orders by case tag first, then field by field with the given comparer. A non-MacroPattern
        /// argument throws InvalidCastException; null sorts first.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            MacroPattern other = (MacroPattern)obj;
            if (other == null)
            {
                return 1;
            }
            if (_tag != other._tag)
            {
                // Cases order by tag number before any field is looked at, so a Literal sorts
                // before a Variable whatever their names: 2 - 3 = -1.
                return _tag - other._tag;
            }
            switch (Tag)
            {
                case 0:
                    // The casts are valid only because both tags matched above and each tag
                    // belongs to exactly one case class.
                    return ((Constant)this).item.CompareTo(((Constant)other).item, comp);
                case 2:
                    return string.CompareOrdinal(((Literal)this).item, ((Literal)other).item);
                case 3:
                    return string.CompareOrdinal(((Variable)this).item, ((Variable)other).item);
                case 4:
                    return ((Repeat)this).item.CompareTo(((Repeat)other).item, comp);
                case 5:
                    return ((Form)this).item.CompareTo(((Form)other).item, comp);
                case 6:
                    {
                        DottedForm dottedSelf = (DottedForm)this;
                        DottedForm dottedOther = (DottedForm)other;
                        // The fixed part decides first, and item2 is consulted only on a tie. If
                        // item1 already differs, item2 never affects the result.
                        int result = dottedSelf.item1.CompareTo(dottedOther.item1, comp);
                        if (result != 0)
                        {
                            return result;
                        }
                        return dottedSelf.item2.CompareTo(dottedOther.item2, comp);
                    }
                // Underscore has no fields, so two of them compare equal.
                default:
                    return 0;
            }
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            MacroPattern other = obj as MacroPattern;
            // Using as means a null argument or one of another type gives false instead of
            // throwing. Differing tags are never equal.
            if (other == null || _tag != other._tag)
            {
                return false;
            }
            switch (Tag)
            {
                case 0:
                    return ((Constant)this).item.Equals(((Constant)other).item, comp);
                case 2:
                    return string.Equals(((Literal)this).item, ((Literal)other).item);
                case 3:
                    return string.Equals(((Variable)this).item, ((Variable)other).item);
                case 4:
                    return ((Repeat)this).item.Equals(((Repeat)other).item, comp);
                case 5:
                    return ((Form)this).item.Equals(((Form)other).item, comp);
                case 6:
                    // Both fields must match. The && stops after item1 when it already differs.
                    return ((DottedForm)this).item1.Equals(((DottedForm)other).item1, comp)
                        && ((DottedForm)this).item2.Equals(((DottedForm)other).item2, comp);
                default:
                    return true;
            }
        }

        public bool Equals(MacroPattern obj)
        {
            // A null argument returns false rather than throwing.
            if (obj == null || _tag != obj._tag)
            {
                return false;
            }
            switch (Tag)
            {
                case 0:
                    return ((Constant)this).item.Equals(((Constant)obj).item);
                case 2:
                    return string.Equals(((Literal)this).item, ((Literal)obj).item);
                case 3:
                    return string.Equals(((Variable)this).item, ((Variable)obj).item);
                case 4:
                    return ((Repeat)this).item.Equals(((Repeat)obj).item);
                case 5:
                    // Form lists use F# ER equality, under which NaN equals itself. The comparer
                    // overload above uses the supplied comparer instead.
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<MacroPattern>>(((Form)this).item, ((Form)obj).item);
                case 6:
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<MacroPattern>>(((DottedForm)this).item1, ((DottedForm)obj).item1)
                        && ((DottedForm)this).item2.Equals(((DottedForm)obj).item2);
                default:
                    return true;
            }
        }
    }
}
