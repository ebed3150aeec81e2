/*
 * Holds a pair of names as an F# record with ordinal equality, ordinal ordering and a matching
 * hash. Equality and ordering both look at From and then To ordinally, and the hash mixes the same
 * two strings. Two renames that are Equal therefore also compare as 0 and hash alike.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Feersum.CompilerServices.Binding
{
	/// <summary>
	/// One renaming in an export or import clause: From is the name as the library has it, To the
	/// name it is seen under.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class SymbolRename : IEquatable<SymbolRename>, IStructuralEquatable, IComparable<SymbolRename>, IComparable, IStructuralComparable
	{

		/******************
		 * Property Items *
		 ******************/

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal string from;
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public string From
		{
			[DebuggerNonUserCode]
			get
			{
				return this.from;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal string to;
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public string To
		{
			[DebuggerNonUserCode]
			get
			{
				return this.to;
			}
		}

		/*********************
		 * Constructor Items *
		 *********************/

		public SymbolRename(string from, string to)
		{
			this.from = from;
			this.to = to;
		}

		public override string ToString()
		{
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<SymbolRename, string>>(new PrintfFormat<FSharpFunc<SymbolRename, string>, Unit, string, string, SymbolRename>("%+A")).Invoke(this);
		}

		public int CompareTo(SymbolRename obj)
		{
			return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
		}

		public int CompareTo(object obj)
		{
			return this.CompareTo((SymbolRename)obj);
		}

		/// <summary>
		/// From decides first and To breaks a tie, both ordinally, as string.Equals matches them.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			// A non-SymbolRename argument throws InvalidCastException. A null argument passes the
			// cast and sorts this instance after it.
			SymbolRename objTypedRHS = (SymbolRename)obj;
			if (objTypedRHS == null)
			{
				return 1;
			}
			// CompareOrdinal ranks a null name before any string, so a rename with a null From
			// sorts ahead of the others.
			int result = string.CompareOrdinal(this.from, objTypedRHS.from);
			if (result != 0)
			{
				return result;
			}
			return string.CompareOrdinal(this.to, objTypedRHS.to);
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			int hash = 0;
			// To is hashed first and its result feeds the shift terms for From, so swapping the
			// two names changes the hash. A null name counts as 0, so with To null the hash is
			// -1640531527 before From is mixed in.
			hash = -1640531527 + ((this.to == null ? 0 : this.to.GetHashCode()) + ((hash << 6) + (hash >> 2)));
			hash = -1640531527 + ((this.from == null ? 0 : this.from.GetHashCode()) + ((hash << 6) + (hash >> 2)));
			return hash;
		}

		public sealed override int GetHashCode()
		{
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			// The comparer is ignored, so this is the same ordinal check as Equals(SymbolRename).
			return this.Equals(obj as SymbolRename);
		}

		public bool Equals(SymbolRename obj)
		{
			return (obj != null) && string.Equals(this.from, obj.from) && string.Equals(this.to, obj.to);
		}

		public sealed override bool Equals(object obj)
		{
			return this.Equals(obj as SymbolRename);
		}
	}
}
