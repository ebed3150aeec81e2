/*
 * Represents one declaration of a library as one of four cases: an export list, an import list, a
 * list of body syntax nodes, or an error marker with no payload. Each case carries an integer tag
 * from 0 to 3, fixed by its constructor. The Is* properties, ordering, hashing and equality all
 * check that tag before they touch any payload. Public code builds values through the New*
 * factories or the shared Error instance. The nested Export, Import and Begin subclasses hold the
 * list, and the debug view classes show that list in the debugger.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Feersum.CompilerServices.Syntax;

namespace Feersum.CompilerServices.Binding
{
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public class LibraryDeclaration : IEquatable<LibraryDeclaration>, IStructuralEquatable, IComparable<LibraryDeclaration>, IComparable, IStructuralComparable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly static LibraryDeclaration _unique_Error = new LibraryDeclaration(3);

		[DebuggerNonUserCode]
		internal LibraryDeclaration(int _tag)
		{
			this._tag = _tag;
		}

		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static LibraryDeclaration NewExport(FSharpList<ExportSet> item)
		{
			// Wraps the list in the Export subclass, whose constructor fixes tag 0. The list is
			// not checked, so an empty list is stored as it is.
			return new LibraryDeclaration.Export(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsExport
		{
			[DebuggerNonUserCode]
			get
			{
				return this.Tag == 0;
			}
		}

		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static LibraryDeclaration NewImport(FSharpList<ImportSet> item)
		{
			return new LibraryDeclaration.Import(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsImport
		{
			[DebuggerNonUserCode]
			get
			{
				return this.Tag == 1;
			}
		}

		[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
		public static LibraryDeclaration NewBegin(FSharpList<AstNode> item)
		{
			return new LibraryDeclaration.Begin(item);
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsBegin
		{
			[DebuggerNonUserCode]
			get
			{
				return this.Tag == 2;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static LibraryDeclaration Error
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 3)]
			get
			{
				return LibraryDeclaration._unique_Error;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsError
		{
			[DebuggerNonUserCode]
			get
			{
				return this.Tag == 3;
			}
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag
		{
			[DebuggerNonUserCode]
			get
			{
				return this._tag;
			}
		}

		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			// Renders the value with FSharp.Core's %A structured formatting. The DebuggerDisplay
			// attributes on this type and on each case class call this method.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LibraryDeclaration, string>>(new PrintfFormat<FSharpFunc<LibraryDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LibraryDeclaration, string>>(new PrintfFormat<FSharpFunc<LibraryDeclaration, string>, Unit, string, string, LibraryDeclaration>("%+A")).Invoke(this);
		}

		public int CompareTo(LibraryDeclaration obj)
		{
			// A null argument sorts before any instance, so this instance compares greater and 1
			// is returned.
			if (obj == null)
			{
				return 1;
			}
			// Different cases order by tag alone. Export (0) against Begin (2) gives 0 - 2 = -2,
			// so Export < Import < Begin < Error whatever the payloads are.
			if (this._tag != obj._tag)
			{
				return this._tag - obj._tag;
			}
			// For the same case, the two lists are compared element by element with the generic
			// comparer. Error has nothing to compare, so two Errors give 0.
			switch (this.Tag)
			{
				case 0:
					return ((LibraryDeclaration.Export)this).item.CompareTo(((LibraryDeclaration.Export)obj).item, LanguagePrimitives.GenericComparer);
				case 1:
					return ((LibraryDeclaration.Import)this).item.CompareTo(((LibraryDeclaration.Import)obj).item, LanguagePrimitives.GenericComparer);
				case 2:
					return ((LibraryDeclaration.Begin)this).item.CompareTo(((LibraryDeclaration.Begin)obj).item, LanguagePrimitives.GenericComparer);
				default:
					return 0;
			}
		}

		public int CompareTo(object obj)
		{
			// A direct cast: an object of another type throws InvalidCastException, while null
			// gets through to the null check and yields 1.
			return this.CompareTo((LibraryDeclaration)obj);
		}

		public int CompareTo(object obj, IComparer comp)
		{
			// Same rules as the typed overload, except that the caller's comparer is passed down
			// to the list comparison instead of the generic one.
			LibraryDeclaration objTypedRHS = (LibraryDeclaration)obj;
			if (objTypedRHS == null)
			{
				return 1;
			}
			if (this._tag != objTypedRHS._tag)
			{
				return this._tag - objTypedRHS._tag;
			}
			switch (this.Tag)
			{
				case 0:
					return ((LibraryDeclaration.Export)this).item.CompareTo(((LibraryDeclaration.Export)objTypedRHS).item, comp);
				case 1:
					return ((LibraryDeclaration.Import)this).item.CompareTo(((LibraryDeclaration.Import)objTypedRHS).item, comp);
				case 2:
					return ((LibraryDeclaration.Begin)this).item.CompareTo(((LibraryDeclaration.Begin)objTypedRHS).item, comp);
				default:
					return 0;
			}
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			// Adds a per-case term, (tag << 6) + (tag >> 2), to the list hash. That term is 0 for
			// Export, 64 for Import and 128 for Begin, so equal lists in different cases get
			// different hashes. Error has no payload and hashes to its tag, 3.
			switch (this.Tag)
			{
				case 0:
					return -1640531527 + (((LibraryDeclaration.Export)this).item.GetHashCode(comp) + ((0 << 6) + (0 >> 2)));
				case 1:
					return -1640531527 + (((LibraryDeclaration.Import)this).item.GetHashCode(comp) + ((1 << 6) + (1 >> 2)));
				case 2:
					return -1640531527 + (((LibraryDeclaration.Begin)this).item.GetHashCode(comp) + ((2 << 6) + (2 >> 2)));
				default:
					return this._tag;
			}
		}

		public sealed override int GetHashCode()
		{
			// Delegates to the overload with the generic equality comparer, so this hash agrees
			// with the structural Equals.
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			// Returns false unless obj is a LibraryDeclaration with the same tag. With matching
			// tags, the payload lists are compared using comp, and two Error values are equal with
			// no further check.
			return (this != null) ? ((!(obj is LibraryDeclaration)) ? false : ((this._tag != ((LibraryDeclaration)obj)._tag) ? false : ((this.Tag != 0) ? ((this.Tag != 1) ? ((this.Tag != 2) ? true : ((LibraryDeclaration.Begin)this).item.Equals(((LibraryDeclaration.Begin)obj).item, comp)) : ((LibraryDeclaration.Import)this).item.Equals(((LibraryDeclaration.Import)obj).item, comp)) : ((LibraryDeclaration.Export)this).item.Equals(((LibraryDeclaration.Export)obj).item, comp)))) : (!(obj is LibraryDeclaration));
		}

		public bool Equals(LibraryDeclaration obj)
		{
			// A null argument is never equal to an instance. Values with the same tag compare
			// their lists with F# generic equality, and two Error values are equal.
			return (this != null) ? ((obj != null) ? ((this._tag != obj._tag) ? false : ((this.Tag != 0) ? ((this.Tag != 1) ? ((this.Tag != 2) ? true : LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<AstNode>>(((LibraryDeclaration.Begin)this).item, ((LibraryDeclaration.Begin)obj).item)) : LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ImportSet>>(((LibraryDeclaration.Import)this).item, ((LibraryDeclaration.Import)obj).item)) : LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ExportSet>>(((LibraryDeclaration.Export)this).item, ((LibraryDeclaration.Export)obj).item))) : false) : (obj == null);
		}

		public sealed override bool Equals(object obj)
		{
			// Anything that is not a LibraryDeclaration becomes null through the as cast, and so
			// compares unequal.
			return this.Equals(obj as LibraryDeclaration);
		}

		/// <summary>
		/// Export case (tag 0), holding the export sets. Its constructor is internal, so code
		/// outside the assembly builds it through NewExport.
		/// </summary>
		[Serializable]
		[SpecialName]
		[DebuggerTypeProxy(typeof(LibraryDeclaration.ExportDebugView))]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class Export : LibraryDeclaration
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly FSharpList<ExportSet> item;

			[DebuggerNonUserCode]
			internal Export(FSharpList<ExportSet> item) : base(0)
			{
				this.item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			[DebuggerNonUserCode]
			public FSharpList<ExportSet> Item
			{
				[DebuggerNonUserCode]
				get
				{
					return this.item;
				}
			}
		}

		/// <summary>
		/// Import case (tag 1), holding the import sets. Code outside the assembly builds it
		/// through NewImport.
		/// </summary>
		[Serializable]
		[SpecialName]
		[DebuggerTypeProxy(typeof(LibraryDeclaration.ImportDebugView))]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class Import : LibraryDeclaration
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly FSharpList<ImportSet> item;

			[DebuggerNonUserCode]
			internal Import(FSharpList<ImportSet> item) : base(1)
			{
				this.item = item;
			}

			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			[DebuggerNonUserCode]
			public FSharpList<ImportSet> Item
			{
				[DebuggerNonUserCode]
				get
				{
					return this.item;
				}
			}
		}

		/// <summary>
		/// Begin case (tag 2), holding a list of syntax nodes. Code outside the assembly builds it
		/// through NewBegin.
		/// </summary>
		[Serializable]
		[SpecialName]
		[DebuggerTypeProxy(typeof(LibraryDeclaration.BeginDebugView))]
		[DebuggerDisplay("{__DebugDisplay(),nq}")]
		public class Begin : LibraryDeclaration
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal readonly FSharpList<AstNode> item;

			[DebuggerNonUserCode]
			internal Begin(FSharpList<AstNode> item) : base(2)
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
					return this.item;
				}
			}
		}

		/// <summary>
		/// Debugger proxy named by DebuggerTypeProxy on Export. It shows only the Item list in
		/// place of the raw fields.
		/// </summary>
		[SpecialName]
		internal class ExportDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal LibraryDeclaration.Export _obj;

			[DebuggerNonUserCode]
			public ExportDebugView(LibraryDeclaration.Export obj)
			{
				this._obj = obj;
			}

			[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
			[DebuggerNonUserCode]
			public FSharpList<ExportSet> Item
			{
				[DebuggerNonUserCode]
				get
				{
					return this._obj.item;
				}
			}
		}

		/// <summary>
		/// Debugger proxy for Import, showing only its Item list.
		/// </summary>
		[SpecialName]
		internal class ImportDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal LibraryDeclaration.Import _obj;

			[DebuggerNonUserCode]
			public ImportDebugView(LibraryDeclaration.Import obj)
			{
				this._obj = obj;
			}

			[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
			[DebuggerNonUserCode]
			public FSharpList<ImportSet> Item
			{
				[DebuggerNonUserCode]
				get
				{
					return this._obj.item;
				}
			}
		}

		/// <summary>
		/// Debugger proxy for Begin, showing only its Item list.
		/// </summary>
		[SpecialName]
		internal class BeginDebugView
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			internal LibraryDeclaration.Begin _obj;

			[DebuggerNonUserCode]
			public BeginDebugView(LibraryDeclaration.Begin obj)
			{
				this._obj = obj;
			}

			[CompilationMapping(SourceConstructFlags.Field, 2, 0)]
			[DebuggerNonUserCode]
			public FSharpList<AstNode> Item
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
