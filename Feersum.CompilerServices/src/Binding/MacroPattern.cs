/*
 * Defines MacroPattern as a closed tagged union with seven cases, each fixed by the integer tag
 * passed to the base constructor: Constant 0, Underscore 1, Literal 2, Variable 3, Repeat 4, Form
 * 5 and DottedForm 6. Code outside this assembly builds values only through the static New*
 * factories or the shared Underscore instance, because every MacroPattern constructor is internal.
 * Readers branch on Tag or an Is* property before casting to the nested case class to read its
 * Item fields. Repeat, Form and DottedForm hold further MacroPattern values, so patterns nest into
 * trees that ordering and hashing walk through FSharp.Core helpers.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Feersum.CompilerServices.Syntax;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Feersum.CompilerServices.Binding
{
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public partial class MacroPattern : IEquatable<MacroPattern>, IComparable<MacroPattern>, IComparable, IStructuralEquatable, IStructuralComparable
    {
        /// <summary>
        /// Case with tag 0, carrying one SyntaxConstant; IsConstant and the tag-0 branch of
        /// GetHashCode assume any instance with tag 0 is this class.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(ConstantDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Constant : MacroPattern
        {
            /// <summary>
            /// Read directly by the debug proxy and by GetHashCode, so renaming it means updating
            /// both.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly SyntaxConstant item;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SyntaxConstant Item => item;

            /// <summary>
            /// Passing 0 to the base is what makes IsConstant true and routes hashing to the
            /// Constant branch; the tag and the subclass must stay in step or the casts in
            /// GetHashCode would throw.
            /// </summary>
            [DebuggerNonUserCode]
            internal Constant(SyntaxConstant item)
                : base(0)
            {
                this.item = item;
            }
        }

        /// <summary>
        /// Lets a debugger show the case's Item in place of the hidden raw field, which is marked
        /// never browsable.
        /// </summary>
        [SpecialName]
        internal class ConstantDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Constant _obj;

            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public SyntaxConstant Item => _obj.item;

            [DebuggerNonUserCode]
            public ConstantDebugTypeProxy(Constant obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Underscore has no payload, so a single shared base-class instance with tag 1 serves
        /// every use; there is no Underscore subclass to cast to.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly MacroPattern _unique_Underscore = new MacroPattern(1);

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static MacroPattern Underscore
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get
            {
                return _unique_Underscore;
            }
        }

        /// <summary>
        /// Compares the tag rather than the reference, so it answers true for any instance built
        /// with tag 1, not just the shared one.
        /// </summary>
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsUnderscore
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 1;
            }
        }

        /// <summary>
        /// Case with tag 2 holding a string; the string may be null, which GetHashCode treats as
        /// hash 0.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(LiteralDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Literal : MacroPattern
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public string Item => item;

            /// <summary>
            /// Tag 2 separates this case from Variable, which has the same string shape.
            /// </summary>
            [DebuggerNonUserCode]
            internal Literal(string item)
                : base(2)
            {
                this.item = item;
            }
        }

        [SpecialName]
        internal class LiteralDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Literal _obj;

            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            [DebuggerNonUserCode]
            public string Item => _obj.item;

            [DebuggerNonUserCode]
            public LiteralDebugTypeProxy(Literal obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Case with tag 3, identical in shape to Literal; the two stay distinct because the tag
        /// enters both ordering and hashing, for example a Literal and a Variable with the same
        /// text sort by 2 versus 3.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(VariableDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Variable : MacroPattern
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string item;

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public string Item => item;

            /// <summary>
            /// Tag 3 drives IsVariable and the tag-3 hash branch.
            /// </summary>
            [DebuggerNonUserCode]
            internal Variable(string item)
                : base(3)
            {
                this.item = item;
            }
        }

        [SpecialName]
        internal class VariableDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Variable _obj;

            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            [DebuggerNonUserCode]
            public string Item => _obj.item;

            [DebuggerNonUserCode]
            public VariableDebugTypeProxy(Variable obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Case with tag 4 wrapping a single nested pattern, so hashing and comparison recurse into
        /// it.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(RepeatDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Repeat : MacroPattern
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly MacroPattern item;

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public MacroPattern Item => item;

            /// <summary>
            /// Tag 4 drives IsRepeat and the tag-4 hash branch.
            /// </summary>
            [DebuggerNonUserCode]
            internal Repeat(MacroPattern item)
                : base(4)
            {
                this.item = item;
            }
        }

        [SpecialName]
        internal class RepeatDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Repeat _obj;

            [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
            [DebuggerNonUserCode]
            public MacroPattern Item => _obj.item;

            [DebuggerNonUserCode]
            public RepeatDebugTypeProxy(Repeat obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Case with tag 5 holding an FSharpList of nested patterns; its hash comes from the list's
        /// own structural hash.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(FormDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class Form : MacroPattern
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<MacroPattern> item;

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public FSharpList<MacroPattern> Item => item;

            [DebuggerNonUserCode]
            internal Form(FSharpList<MacroPattern> item)
                : base(5)
            {
                this.item = item;
            }
        }

        [SpecialName]
        internal class FormDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Form _obj;

            [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
            [DebuggerNonUserCode]
            public FSharpList<MacroPattern> Item => _obj.item;

            [DebuggerNonUserCode]
            public FormDebugTypeProxy(Form obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Case with tag 6 holding a list of patterns in Item1 plus one further pattern in Item2;
        /// both feed the hash, Item2 first.
        /// </summary>
        [Serializable]
        [DebuggerTypeProxy(typeof(DottedFormDebugTypeProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [SpecialName]
        public class DottedForm : MacroPattern
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<MacroPattern> item1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly MacroPattern item2;

            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public FSharpList<MacroPattern> Item1 => item1;

            [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
            [DebuggerNonUserCode]
            public MacroPattern Item2 => item2;

            /// <summary>
            /// Both fields are stored as given; tag 6 drives IsDottedForm and the two-step hash
            /// branch.
            /// </summary>
            [DebuggerNonUserCode]
            internal DottedForm(FSharpList<MacroPattern> item1, MacroPattern item2)
                : base(6)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
        }

        [SpecialName]
        internal class DottedFormDebugTypeProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal DottedForm _obj;

            [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
            [DebuggerNonUserCode]
            public FSharpList<MacroPattern> Item1 => _obj.item1;

            [CompilationMapping(SourceConstructFlags.Field, 6, 1)]
            [DebuggerNonUserCode]
            public MacroPattern Item2 => _obj.item2;

            [DebuggerNonUserCode]
            public DottedFormDebugTypeProxy(DottedForm obj)
            {
                _obj = obj;
            }
        }

        /// <summary>
        /// Set once by the base constructor and never changed; it decides the order between
        /// different cases and which hash branch runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsConstant
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 0;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLiteral
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 2;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsVariable
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 3;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRepeat
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 4;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsForm
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 5;
            }
        }

        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsDottedForm
        {
            [DebuggerNonUserCode]
            get
            {
                return Tag == 6;
            }
        }

        /// <summary>
        /// Read by every Is* property, so changing a case's tag number changes how all of them
        /// answer.
        /// </summary>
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

        /// <summary>
        /// Each case constructor passes its own fixed tag here; Underscore passes 1 directly.
        /// </summary>
        [DebuggerNonUserCode]
        internal MacroPattern(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Each factory returns the base type, so callers keep a MacroPattern and test Tag or Is*
        /// to recover the case.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static MacroPattern NewConstant(SyntaxConstant item)
        {
            return new Constant(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static MacroPattern NewLiteral(string item)
        {
            return new Literal(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static MacroPattern NewVariable(string item)
        {
            return new Variable(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        public static MacroPattern NewRepeat(MacroPattern item)
        {
            return new Repeat(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        public static MacroPattern NewForm(FSharpList<MacroPattern> item)
        {
            return new Form(item);
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        public static MacroPattern NewDottedForm(FSharpList<MacroPattern> item1, MacroPattern item2)
        {
            return new DottedForm(item1, item2);
        }

        /// <summary>
        /// Formats the value for the debugger through FSharp.Core's printf with the %A structured
        /// format, using different flags from ToString.
        /// </summary>
        [DebuggerNonUserCode]
        [SpecialName]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MacroPattern, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        /// <summary>
        /// Produces the same %A structured text FSharp.Core printf gives for any value, so nested
        /// patterns print recursively.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MacroPattern, string>, Unit, string, string, MacroPattern>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders first by case and only then by contents: a null argument sorts before any
        /// pattern, and two patterns with different tags compare by tag difference alone.
        /// </summary>
        public int CompareTo(MacroPattern obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int tag = _tag;
                    int tag2 = obj._tag;
                    if (tag == tag2)
                    {
                        // Equal tags mean the same case, so the field-by-field comparison is
                        // handed to FSharp.Core's UnionComparison comparer.
                        return UnionComparison.Comparer.Compare(this, obj, null);
                    }
                    // Returns the raw difference rather than -1 or 1, for example Literal (2)
                    // against DottedForm (6) gives -4, and Underscore (1) against Constant (0)
                    // gives 1.
                    return tag - tag2;
                }
                // A non-null pattern is always greater than null.
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Casts without a type check, so any non-null object that is not a MacroPattern throws
        /// InvalidCastException; a null argument casts to null and yields 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((MacroPattern)obj);
        }

        /// <summary>
        /// Mixes each case's tag with its payload hash: the tag is shifted left 6 and right 2,
        /// added to the payload hash, and offset by a fixed constant, so equal payloads in
        /// different cases hash apart.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int hash = 0;
                int result;
                switch (Tag)
                {
                    // With tag 0 both shifts are 0, so the result is just the constant plus the
                    // SyntaxConstant's hash under the given comparer.
                    case 0:
                        {
                            Constant constant = (Constant)this;
                            hash = 0;
                            result = -1640531527 + (constant.item.GetHashCode(comp) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // The string hash ignores the comparer; for tag 2 the shifts add 128 plus 0,
                    // so a null string hashes to the constant plus 128.
                    case 2:
                        {
                            Literal literal = (Literal)this;
                            hash = 2;
                            result = -1640531527 + ((literal.item == null ? 0 : literal.item.GetHashCode()) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // For tag 3 the shifts add 192 plus 0, which is what keeps a Variable apart
                    // from a Literal holding the same text.
                    case 3:
                        {
                            Variable variable = (Variable)this;
                            hash = 3;
                            result = -1640531527 + ((variable.item == null ? 0 : variable.item.GetHashCode()) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // The nested pattern is hashed with the same comparer, recursing until a leaf
                    // case is reached.
                    case 4:
                        {
                            Repeat repeat = (Repeat)this;
                            hash = 4;
                            result = -1640531527 + (repeat.item.GetHashCode(comp) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // The list's structural hash folds in each element's hash through the
                    // comparer.
                    case 5:
                        {
                            Form form = (Form)this;
                            hash = 5;
                            result = -1640531527 + (form.item.GetHashCode(comp) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // Combines in two steps: tag 6 gives shifts of 384 and 1, so the first step is
                    // the constant plus Item2's hash plus 385, and that result then becomes the
                    // mixing value for Item1's hash.
                    case 6:
                        {
                            DottedForm dottedForm = (DottedForm)this;
                            hash = 6;
                            hash = -1640531527 + (dottedForm.item2.GetHashCode(comp) + (hash << 6) + (hash >> 2));
                            result = -1640531527 + (dottedForm.item1.GetHashCode(comp) + (hash << 6) + (hash >> 2));
                            break;
                        }
                    // Only Underscore reaches here among the defined tags, so its hash is simply
                    // its tag, 1.
                    default:
                        result = _tag;
                        break;
                }
                return result;
            }
            // A null receiver hashes to 0, keeping it distinct from Underscore's 1.
            return 0;
        }

        /// <summary>
        /// Uses FSharp.Core's generic equality comparer, so nested payloads are hashed structurally
        /// rather than by reference.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Any object that is not a MacroPattern, including null, is unequal; a MacroPattern goes
        /// on to the typed Equals overload.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            if (obj is MacroPattern other)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
