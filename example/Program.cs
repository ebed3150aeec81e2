// One caller's part for each of the three parts, once.
using System;
using System.Linq;
using Feersum.CompilerServices.Binding;
using Feersum.CompilerServices.Syntax;
using Feersum.Core;
using Firethorn.Red;
using Microsoft.FSharp.Collections;
using Serehfa;

// Feersum: the host that loads (feersum core lists) registers its exports, then calls them.
ListLibrary.RegisterExports();
// Numbers are built as doubles, the type the Arithmetics casts expect; each Show prints 1.0 as 1.
object numbers = List(1.0, 2.0, 3.0);
object words = List("one", "two");
// Each entry is a pair whose car is the key, since AssocStep compares the car of each entry; Show
// prints such a pair as ("one" . 1).
object table = List(new ConsPair("one", 1.0), new ConsPair("two", 2.0));
// The spine of numbers is copied, but words becomes the tail of the result as it is, so the output
// is (1 2 3 "one" "two").
Console.WriteLine("(append '(1 2 3) '(\"one\" \"two\")) => " + Show(Call(ListLibrary.append, numbers, words)));
Console.WriteLine("(reverse '(1 2 3)) => " + Show(Call(ListLibrary.reverse, numbers)));
// With only two arguments the tail past index 2 is empty, so MemberCore falls back to Equal, which
// matches strings by text; the result is the sublist ("two").
Console.WriteLine("(member \"two\" '(\"one\" \"two\")) => " + Show(Call(ListLibrary.member, "two", words)));
// assoc returns the whole matching entry, ("two" . 2), not just its value.
Console.WriteLine("(assoc \"two\" '((\"one\" . 1) (\"two\" . 2))) => " + Show(Call(ListLibrary.assoc, "two", table)));

// Feersum.CompilerServices: a library definition, printed.
var definition = new LibraryDefinition(
    ListModule.OfSeq(new[] { "example", "lib" }),
    ListModule.OfSeq(new[] {
        LibraryDeclaration.NewImport(ListModule.OfSeq(new[] {
            ImportSet.NewOnly(ImportSet.NewPlain(ListModule.OfSeq(new[] { "scheme", "base" })), ListModule.OfSeq(new[] { "define" })) })),
        LibraryDeclaration.NewExport(ListModule.OfSeq(new[] {
            ExportSet.NewPlain("answer"), ExportSet.NewRenamed(new SymbolRename("answer", "the-answer")) })),
        LibraryDeclaration.NewBegin(ListModule.OfSeq(new[] {
            AstNode.NewForm(ListModule.OfSeq(new[] {
                AstNode.NewIdent("define"), AstNode.NewIdent("answer"), AstNode.NewConstant(SyntaxConstant.NewNumber(42)) })) })),
    }));
Console.WriteLine(definition);

// Firethorn: the events of walking a node of two tokens.
var open = new SyntaxToken("(");
var close = new SyntaxToken(")");
var node = new SyntaxNode(open, close);
foreach (var walkEvent in new[] { WalkEvent.NewEnterNode(node), WalkEvent.NewOnToken(open), WalkEvent.NewOnToken(close), WalkEvent.NewLeaveNode(node) })
{
    Console.WriteLine(walkEvent);
}

// Reversing first and consing from the back keeps call order; no items leaves the seed, null, the
// empty list.
static object List(params object[] items) => items.Reverse().Aggregate((object)null, (tail, item) => new ConsPair(item, tail));

// A field read before RegisterExports is null, so the cast yields null and the call throws.
static object Call(object export, params object[] args) => ((Func<object[], object>)export)(args);

static string Show(object value) => value switch
{
    null => "()",
    bool b => b ? "#t" : "#f",
    string s => "\"" + s + "\"",
    ConsPair pair => "(" + ShowTail(pair) + ")",
    _ => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture),
};

// Walks the cdrs; a tail that is neither a pair nor null is printed after a dot.
static string ShowTail(ConsPair pair) => Show(pair.Car) + pair.Cdr switch
{
    null => "",
    ConsPair next => " " + ShowTail(next),
    object rest => " . " + Show(rest),
};
