/*
 * Pairs a library's name, held as a list of string parts, with its list of LibraryDeclaration
 * values, and gives the pair structural value semantics. Ordering is lexicographic: the name
 * decides first, and the declarations are compared only when the names tie. Hashing folds in both
 * fields, and equality requires both to match, with each step handed to the list implementations.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Feersum.CompilerServices.Binding
{
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class LibraryDefinition : IEquatable<LibraryDefinition>, IStructuralEquatable, IComparable<LibraryDefinition>, IComparable, IStructuralComparable
	{

		/******************
		 * Property Items *
		 ******************/

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FSharpList<string> libraryName;
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public FSharpList<string> LibraryName
		{
			[DebuggerNonUserCode]
			get
			{
				return this.libraryName;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal FSharpList<LibraryDeclaration> declarations;
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public FSharpList<LibraryDeclaration> Declarations
		{
			[DebuggerNonUserCode]
			get
			{
				return this.declarations;
			}
		}

		/*********************
		 * Constructor Items *
		 *********************/

		public LibraryDefinition(FSharpList<string> libraryName, FSharpList<LibraryDeclaration> declarations)
		{
			// Nothing is checked here, so null or empty lists are stored exactly as passed.
			this.libraryName = libraryName;
			this.declarations = declarations;
		}

		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LibraryDefinition, string>>(new PrintfFormat<FSharpFunc<LibraryDefinition, string>, Unit, string, string, LibraryDefinition>("%+A")).Invoke(this);
		}

		public int CompareTo(LibraryDefinition obj)
		{
			// Null sorts first, so any instance compares greater than it.
			if (obj == null)
			{
				return 1;
			}
			// The name decides first: ["a"; "b"] against ["a"; "c"] orders by the second part. The
			// declarations are compared only when the names are equal.
			int result = this.libraryName.CompareTo(obj.libraryName, LanguagePrimitives.GenericComparer);
			if (result != 0)
			{
				return result;
			}
			return this.declarations.CompareTo(obj.declarations, LanguagePrimitives.GenericComparer);
		}

		public int CompareTo(object obj)
		{
			return this.CompareTo((LibraryDefinition)obj);
		}

		public int CompareTo(object obj, IComparer comp)
		{
			// The cast throws for an object that is not a LibraryDefinition, and comp is passed to
			// both list comparisons.
			LibraryDefinition objTypedRHS = (LibraryDefinition)obj;
			if (objTypedRHS == null)
			{
				return 1;
			}
			int result = this.libraryName.CompareTo(objTypedRHS.libraryName, comp);
			if (result != 0)
			{
				return result;
			}
			return this.declarations.CompareTo(objTypedRHS.declarations, comp);
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			// Folds in the declarations first and then the name. With the hash starting at 0, the
			// first step gives the constant plus the declarations hash. The second step adds the
			// name hash to (h << 6) + (h >> 2) of that result, so the order of the fields affects
			// the hash.
			int hash = 0;
			hash = -1640531527 + (this.declarations.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
			hash = -1640531527 + (this.libraryName.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
			return hash;
		}

		public sealed override int GetHashCode()
		{
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			// True only for another LibraryDefinition whose name and declarations are both equal
			// under comp. The name is checked first, and a mismatch there skips the declarations.
			return (this != null) ? ((!(obj is LibraryDefinition)) ? false : (this.libraryName.Equals(((LibraryDefinition)obj).libraryName, comp) && this.declarations.Equals(((LibraryDefinition)obj).declarations, comp))) : (!(obj is LibraryDefinition));
		}

		public bool Equals(LibraryDefinition obj)
		{
			// A null argument is unequal. Otherwise both lists must match under F# generic
			// equality, with the name checked before the declarations.
			return (this != null) ? ((obj != null) ? (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<string>>(this.libraryName, obj.libraryName) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<LibraryDeclaration>>(this.declarations, obj.declarations)) : false) : (obj == null);
		}

		public sealed override bool Equals(object obj)
		{
			return this.Equals(obj as LibraryDefinition);
		}
	}
}
