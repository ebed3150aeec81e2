/*
 * Checks that the compiler services' F# unions and records behave as values: two copies built
 * alike are equal and hash alike, a field difference changes order, and a later case sorts after
 * an earlier one whatever its fields. AssertStructural runs the shared checks over each type's
 * interfaces, EnvInfo is checked by hand on equality and hashing only, and the last test pins F#
 * rules for NaN, null and foreign types.
 */
using System;
using System.Collections;
using Feersum.CompilerServices.Binding;
using Feersum.CompilerServices.Compile;
using Feersum.CompilerServices.Diagnostics;
using Feersum.CompilerServices.Syntax;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Mono.Cecil;
using Mono.Cecil.Cil;
using Xunit;

namespace Feersum.Tests
{
    public class CompilerServicesTests
    {
        /// <summary>
        /// With no items this gives the empty F# list, so the type argument must be written, as in
        /// L&lt;AstNode&gt;().
        /// </summary>
        private static FSharpList<T> L<T>(params T[] items) => ListModule.OfArray(items);

        /// <summary>
        /// Two values built alike are equal every way and hash alike; one whose field is greater
        /// differs and sorts after; one of a later case, where given, sorts after both.
        /// </summary>
        private static void AssertStructural<T>(Func<T> build, T greaterField, T laterCase)
            where T : IEquatable<T>, IComparable<T>, IComparable, IStructuralEquatable, IStructuralComparable
        {
            // Two separate builds, so a pass shows structural equality rather than the same
            // reference.
            T value = build(), same = build();
            Assert.True(value.Equals(same));
            Assert.True(value.Equals((object)same));
            // This and the other comparer overloads go through IStructuralEquatable and
            // IStructuralComparable, not IEquatable.
            Assert.True(value.Equals(same, LanguagePrimitives.GenericEqualityComparer));
            Assert.Equal(value.GetHashCode(), same.GetHashCode());
            Assert.Equal(0, value.CompareTo(same));
            Assert.False(value.Equals(greaterField));
            Assert.False(value.Equals((object)greaterField, LanguagePrimitives.GenericEqualityComparer));
            Assert.True(value.CompareTo(greaterField) < 0);
            // The same order checked from the other side, through the comparer overload taking
            // object.
            Assert.True(greaterField.CompareTo((object)value, LanguagePrimitives.GenericComparer) > 0);
            // A null laterCase skips the case-order checks for types where no later case is used.
            if (laterCase != null)
            {
                // greaterField must sort before laterCase, so case order wins over field values.
                Assert.True(greaterField.CompareTo(laterCase) < 0);
                Assert.False(laterCase.Equals((object)value));
            }
        }

        [Fact]
        public void BoundFormalsValuesAreStructural()
        {
            // The lists differ at their second element, "b" before "c"; the DottedList case must
            // sort after every List value.
            AssertStructural(() => BoundFormals.NewList(L("a", "b")), BoundFormals.NewList(L("a", "c")), BoundFormals.NewDottedList(L("a"), "rest"));
            Assert.Equal("DottedList ([\"a\"], \"rest\")", BoundFormals.NewDottedList(L("a"), "rest").ToString());
        }

        [Fact]
        public void SyntaxConstantValuesAreStructural()
        {
            // Str "a" sorts before Str "b"; Boolean false must still sort after both.
            AssertStructural(() => SyntaxConstant.NewStr("a"), SyntaxConstant.NewStr("b"), SyntaxConstant.NewBoolean(false));
            Assert.True(SyntaxConstant.NewCharacter('x').IsCharacter);
            Assert.Equal("Number 1.5", SyntaxConstant.NewNumber(1.5).ToString());
        }

        [Fact]
        public void MacroPatternValuesAreStructural()
        {
            // The values differ only in the number deep inside the Repeat, 1 against 2.
            Func<MacroPattern> build = () => MacroPattern.NewDottedForm(L(MacroPattern.NewVariable("x"), MacroPattern.Underscore), MacroPattern.NewRepeat(MacroPattern.NewConstant(SyntaxConstant.NewNumber(1))));
            var greater = MacroPattern.NewDottedForm(L(MacroPattern.NewVariable("x"), MacroPattern.Underscore), MacroPattern.NewRepeat(MacroPattern.NewConstant(SyntaxConstant.NewNumber(2))));
            AssertStructural(build, greater, null);
            // Form must sort before DottedForm even though their contents differ.
            Assert.True(MacroPattern.NewForm(L(MacroPattern.NewLiteral("else"))).CompareTo(build()) < 0);
            Assert.True(build().IsDottedForm);
            // The integer 1 is stored as a double, so it prints as 1.0.
            Assert.Equal("DottedForm ([Variable \"x\"; Underscore], Repeat (Constant (Number 1.0)))", build().ToString());
        }

        [Fact]
        public void MacroTemplateValuesAreStructural()
        {
            // The greater value differs only in its column, 2 against 3, and holds fewer elements,
            // so the location is compared before the elements.
            Func<MacroTemplate> build = () => MacroTemplate.NewForm(new TextLocation(1, 2), L(MacroTemplateElement.NewTemplate(MacroTemplate.NewSubst("x")), MacroTemplateElement.NewRepeated(MacroTemplate.NewQuoted(AstNode.NewIdent("y")))));
            var greater = MacroTemplate.NewForm(new TextLocation(1, 3), L(MacroTemplateElement.NewTemplate(MacroTemplate.NewSubst("x"))));
            AssertStructural(build, greater, MacroTemplate.NewDottedForm(L<MacroTemplateElement>(), MacroTemplate.NewSubst("x")));
            // The second element is Template instead of Repeated, so the values differ although
            // their contents match.
            Assert.False(build().Equals(MacroTemplate.NewForm(new TextLocation(1, 2), L(MacroTemplateElement.NewTemplate(MacroTemplate.NewSubst("x")), MacroTemplateElement.NewTemplate(MacroTemplate.NewQuoted(AstNode.NewIdent("y")))))));
            // Removing carriage returns lets the multi-line record text match on any line ending.
            Assert.Equal("Form ({ Line = 1\n        Col = 2 }, [Template (Subst \"x\"); Repeated (Quoted (Ident \"y\"))])", build().ToString().Replace("\r", ""));
        }

        [Fact]
        public void ExportSetValuesAreStructural()
        {
            // The renames differ only in their second name, "b" against "c".
            AssertStructural(() => ExportSet.NewRenamed(new SymbolRename("a", "b")), ExportSet.NewRenamed(new SymbolRename("a", "c")), null);
            // Plain sorts before Renamed even with "z" against "a".
            Assert.True(ExportSet.NewPlain("z").CompareTo(ExportSet.NewRenamed(new SymbolRename("a", "b"))) < 0);
            Assert.Equal("Plain \"x\"", ExportSet.NewPlain("x").ToString());
        }

        [Fact]
        public void ImportSetValuesAreStructural()
        {
            Func<ImportSet> build = () => ImportSet.NewRenamed(ImportSet.NewPlain(L("scheme", "base")), L(new SymbolRename("car", "first")));
            AssertStructural(build, ImportSet.NewRenamed(ImportSet.NewPlain(L("scheme", "base")), L(new SymbolRename("cdr", "rest"))), ImportSet.Error);
            Assert.Equal("Prefix (Only (Plain [\"a\"], [\"b\"]), \"p:\")", ImportSet.NewPrefix(ImportSet.NewOnly(ImportSet.NewPlain(L("a")), L("b")), "p:").ToString());
        }

        [Fact]
        public void LibraryDeclarationValuesAreStructural()
        {
            Func<LibraryDeclaration> build = () => LibraryDeclaration.NewBegin(L(AstNode.NewForm(L(AstNode.NewIdent("f"), AstNode.NewConstant(SyntaxConstant.NewNumber(1))))));
            // The constants are Number 1 and Str "1", so Str must sort after Number.
            var greater = LibraryDeclaration.NewBegin(L(AstNode.NewForm(L(AstNode.NewIdent("f"), AstNode.NewConstant(SyntaxConstant.NewStr("1"))))));
            AssertStructural(build, greater, LibraryDeclaration.Error);
            Assert.Equal("Begin [Form [Ident \"f\"; Constant (Number 1.0)]]", build().ToString());
            Assert.Equal("Export [Plain \"x\"]", LibraryDeclaration.NewExport(L(ExportSet.NewPlain("x"))).ToString());
        }

        [Fact]
        public void LibraryDefinitionValuesAreStructural()
        {
            Func<LibraryDefinition> build = () => new LibraryDefinition(L("lib"), L(LibraryDeclaration.NewImport(L(ImportSet.NewPlain(L("scheme"))))));
            var greater = new LibraryDefinition(L("lib"), L(LibraryDeclaration.NewBegin(L<AstNode>())));
            // The later value has the name "lib2" and no declarations, so the library name is
            // compared before the declarations.
            AssertStructural(build, greater, new LibraryDefinition(L("lib2"), L<LibraryDeclaration>()));
            Assert.Equal("{ LibraryName = [\"lib\"]\n  Declarations = [Import [Plain [\"scheme\"]]] }", build().ToString().Replace("\r", ""));
        }

        [Fact]
        public void EnvInfoValuesAreStructural()
        {
            // Both EnvInfo values share one type definition, so only the variable can differ.
            var ty = new TypeDefinition("Lisp", "Env", TypeAttributes.Class);
            var local = new VariableDefinition(ty);
            Func<EnvInfo> build = () => EnvInfo.NewLink(EnvInfo.NewStandard(local, ty, null));
            // other is built the same way but with a new VariableDefinition, and the test requires
            // that this makes the values unequal.
            EnvInfo value = build(), same = build(), other = EnvInfo.NewLink(EnvInfo.NewStandard(new VariableDefinition(ty), ty, null));
            Assert.True(value.Equals(same));
            Assert.True(value.Equals((object)same, LanguagePrimitives.GenericEqualityComparer));
            Assert.Equal(value.GetHashCode(), same.GetHashCode());
            Assert.False(value.Equals(other));
            Assert.False(value.Equals((object)other, LanguagePrimitives.GenericEqualityComparer));
            // The Standard value inside a Link is not equal to the Link holding it.
            Assert.False(((EnvInfo.Link)value).Item.Equals(value));
            Assert.True(value.IsLink);
            // F# case tags count from 0, so Link is the second case.
            Assert.Equal(1, value.Tag);
            Assert.StartsWith("Link (Standard (", value.ToString());
        }

        [Fact]
        public void RulesTheCommentsState()
        {
            // A NaN number equals itself by Equals, not by Equals(object, comparer).
            var nan = SyntaxConstant.NewNumber(double.NaN);
            Assert.True(nan.Equals(SyntaxConstant.NewNumber(double.NaN)));
            Assert.False(nan.Equals((object)SyntaxConstant.NewNumber(double.NaN), LanguagePrimitives.GenericEqualityComparer));
            // Comparison also puts NaN at 0 against NaN.
            Assert.Equal(0, nan.CompareTo(SyntaxConstant.NewNumber(double.NaN)));

            // Null sorts before every value.
            Assert.Equal(1, ImportSet.Error.CompareTo((ImportSet)null));
            Assert.Equal(1, MacroPattern.Underscore.CompareTo((object)null));
            Assert.Equal(1, MacroTemplate.NewSubst("x").CompareTo((MacroTemplate)null));
            Assert.Equal(1, ExportSet.NewPlain("x").CompareTo((object)null, LanguagePrimitives.GenericComparer));

            // A value that is not of the union throws rather than ordering.
            Assert.Throws<InvalidCastException>(() => LibraryDeclaration.Error.CompareTo("x"));
            Assert.Throws<InvalidCastException>(() => MacroPattern.Underscore.CompareTo("x"));
            Assert.Throws<InvalidCastException>(() => BoundFormals.NewSimple("x").CompareTo((object)"x"));
            // Equals with a foreign type returns false rather than throwing.
            Assert.False(ImportSet.Error.Equals("x"));
        }
    }
}
