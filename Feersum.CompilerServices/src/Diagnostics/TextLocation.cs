/*
 * Holds a line and column pair for diagnostics and gives it value equality, hashing and ordering,
 * so locations can be sorted or used as keys. The object and comparer overloads all lead into the
 * comparer-taking CompareTo and the typed Equals.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Feersum.CompilerServices.Diagnostics
{
	/// <summary>
	/// A place in the source text: its line and column.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class TextLocation : IEquatable<TextLocation>, IStructuralEquatable, IComparable<TextLocation>, IComparable, IStructuralComparable
	{

		/******************
		 * Property Items *
		 ******************/

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int line;
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public int Line
		{
			[DebuggerNonUserCode]
			get
			{
				return this.line;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal int col;
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public int Col
		{
			[DebuggerNonUserCode]
			get
			{
				return this.col;
			}
		}

		/*********************
		 * Constructor Items *
		 *********************/

		public TextLocation(int line, int col)
		{
			this.line = line;
			this.col = col;
		}

		public override string ToString()
		{
			// F# %+A formatting prints both fields in record style, so the text suits logs rather
			// than parsing.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TextLocation, string>>(new PrintfFormat<FSharpFunc<TextLocation, string>, Unit, string, string, TextLocation>("%+A")).Invoke(this);
		}

		public int CompareTo(TextLocation obj)
		{
			return this.CompareTo(obj, LanguagePrimitives.GenericComparer);
		}

		public int CompareTo(object obj)
		{
			// A null argument gives 1 through the comparer overload, and any other type throws
			// InvalidCastException at the cast.
			return this.CompareTo((TextLocation)obj);
		}

		/// <summary>
		/// The line decides first and the column breaks a tie.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			TextLocation objTypedRHS = (TextLocation)obj;
			if (objTypedRHS == null)
			{
				return 1;
			}
			// Example: (3, 9) against (4, 1) stops here with a negative result, while (4, 2)
			// against (4, 7) falls through to the columns.
			int result = this.line.CompareTo(objTypedRHS.line);
			if (result != 0)
			{
				return result;
			}
			return this.col.CompareTo(objTypedRHS.col);
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			// Col is mixed in first, then line, and each is added to a shifted copy of the running
			// value. The sums wrap because the code is unchecked.
			int hash = 0;
			hash = -1640531527 + (this.col + ((hash << 6) + (hash >> 2)));
			hash = -1640531527 + (this.line + ((hash << 6) + (hash >> 2)));
			return hash;
		}

		public sealed override int GetHashCode()
		{
			return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			return this.Equals(obj as TextLocation);
		}

		public bool Equals(TextLocation obj)
		{
			// Both fields must match, so Equals holds exactly when CompareTo returns 0, and equal
			// locations hash alike.
			return (obj != null) && this.line == obj.line && this.col == obj.col;
		}

		public sealed override bool Equals(object obj)
		{
			return this.Equals(obj as TextLocation);
		}
	}
}
