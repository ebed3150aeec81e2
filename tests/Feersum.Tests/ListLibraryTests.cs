/*
 * Tests the list library's exported procedures by calling each export as a procedure that takes an
 * object array, building arguments as chains of ConsPair with the List helper and reading results
 * back with Items. The checks cover which structure results share, zero-based indexing, the
 * equality rule each search uses, and the error messages for misuse. The Environment tests fill
 * each closure's slots with its own step methods before calling them, because the step methods
 * call through those slots; an empty slot fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Feersum.Core;
using Serehfa;
using Serehfa.Attributes;
using Xunit;
using Environment = Feersum.CompilerServices.Environment;

namespace Feersum.Tests
{
    public class ListLibraryTests
    {
        public ListLibraryTests()
        {
            // xUnit builds a new instance for each test, so the export fields are filled before
            // every test runs.
            ListLibrary.RegisterExports();
        }

        /// <summary>
        /// Builds from the last item backwards so each new pair's Cdr is the list built so far: for
        /// List(1.0, 2.0) it makes (2.0 . null) and then (1.0 . that pair). With no items it
        /// returns null, the empty list.
        /// </summary>
        private static object List(params object[] items)
        {
            object list = null;
            for (int i = items.Length - 1; i >= 0; i--)
            {
                list = new ConsPair(items[i], list);
            }
            return list;
        }

        /// <summary>
        /// Follows Cdr links and collects each Car; the null check then fails on an improper list
        /// such as (1.0 . "tail"), so every use also asserts a proper list.
        /// </summary>
        private static object[] Items(object list)
        {
            var items = new List<object>();
            for (; list is ConsPair pair; list = pair.Cdr)
            {
                items.Add(pair.Car);
            }
            Assert.Null(list);
            return items.ToArray();
        }

        private static object Call(object export, params object[] args) => ((Func<object[], object>)export)(args);

        /// <summary>
        /// Adapts a two-argument predicate to the array-taking procedure shape that member and
        /// assoc accept as an optional third argument.
        /// </summary>
        private static Func<object[], object> Comparer(Func<object, object, bool> compare) => args => compare(args[0], args[1]);

        [Fact]
        public void RegistrationFillsEveryExportField()
        {
            Assert.IsType<Func<object[], object>>(ListLibrary.RegisterArgs(new object[0]));
            var exports = typeof(ListLibrary).GetFields().Where(f => f.GetCustomAttribute<LispExportAttribute>() != null).ToList();
            // Only fields marked with the export attribute are counted, so adding or removing an
            // export changes this number.
            Assert.Equal(12, exports.Count);
            Assert.All(exports, f => Assert.IsType<Func<object[], object>>(f.GetValue(null)));
            Assert.Equal(new[] { "feersum", "core", "lists" }, typeof(ListLibrary).GetCustomAttribute<LispLibraryAttribute>().Name);
        }

        [Fact]
        public void AppendJoinsListsAndSharesTheLast()
        {
            object last = List(4.0, 5.0);
            object joined = Call(ListLibrary.append, List(1.0, 2.0), List(3.0), last);
            Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0, 5.0 }, Items(joined));
            // Three Cdr steps from the result reach the fourth pair, which must be the very object
            // passed last: the earlier lists are copied but the last is reused.
            Assert.Same(last, ((ConsPair)((ConsPair)((ConsPair)joined).Cdr).Cdr).Cdr);
            Assert.Null(Call(ListLibrary.append));
        }

        [Fact]
        public void ReverseReversesAList()
        {
            Assert.Equal(new object[] { 3.0, 2.0, 1.0 }, Items(Call(ListLibrary.reverse, List(1.0, 2.0, 3.0))));
        }

        [Fact]
        public void ListTailRefAndSetCountFromZero()
        {
            object list = List("a", "b", "c");
            Assert.Equal(new object[] { "b", "c" }, Items(Call(ListLibrary.ListTail, list, 1.0)));
            Assert.Equal("c", Call(ListLibrary.ListRef, list, 2.0));
            // ListSet returns Undefined and changes the list in place, which the next line sees
            // through the original list.
            Assert.Same(Undefined.Instance, Call(ListLibrary.ListSet, list, 0.0, "z"));
            Assert.Equal(new object[] { "z", "b", "c" }, Items(list));
        }

        [Fact]
        public void ListCopyCopiesTheSpineOnly()
        {
            var element = List(1.0);
            // An improper pair with a string tail shows the copy reuses both the element object
            // and the non-list tail.
            var list = new ConsPair(element, "tail");
            var copy = (ConsPair)Call(ListLibrary.ListCopy, list);
            Assert.NotSame(list, copy);
            Assert.Same(element, copy.Car);
            Assert.Equal("tail", copy.Cdr);
        }

        [Fact]
        public void MemberSearchesCompareEachElementByTheirRule()
        {
            object list = List(false, 2.0, "two", List(1.0));
            // memv matches 2.0 by value at the second element and returns that tail of three
            // items, while -0.0 and 0.0 do not match.
            Assert.Equal(3, Items(Call(ListLibrary.memv, 2.0, list)).Length);
            Assert.Equal(false, Call(ListLibrary.memv, -0.0, List(0.0)));
            // Each boxing of 2.0 creates a separate object, so memq's identity test fails for
            // numbers.
            Assert.Equal(false, Call(ListLibrary.memq, 2.0, list));
            Assert.Equal(4, Items(Call(ListLibrary.memq, false, list)).Length);
            Assert.Single(Items(Call(ListLibrary.member, List(1.0), list)));
            Assert.Equal(2, Items(Call(ListLibrary.member, new string("two".ToCharArray()), list)).Length);
            // The predicate gets the list element first and the search key second: false is not a
            // double, and 2.0 > 1.0 holds, giving a tail of three items.
            Assert.Equal(3, Items(Call(ListLibrary.member, 1.0, list, Comparer((element, obj) => element is double d && d > (double)obj))).Length);
            Assert.Equal(false, Call(ListLibrary.member, "three", list));
            // A pair whose Car is itself checks that member still finishes on a cyclic value and
            // finds it in a one-item list.
            var holdsItself = new ConsPair(null, null);
            holdsItself.Car = holdsItself;
            Assert.Single(Items(Call(ListLibrary.member, holdsItself, List(holdsItself))));
        }

        [Fact]
        public void AssociationSearchesReturnTheWholePair()
        {
            var numbered = new ConsPair(2.0, "two");
            var named = new ConsPair("two", 2.0);
            object table = List(new ConsPair(1.0, "one"), numbered, named);
            Assert.Same(numbered, Call(ListLibrary.assv, 2.0, table));
            Assert.Equal(false, Call(ListLibrary.assq, 2.0, table));
            Assert.Same(named, Call(ListLibrary.assoc, new string("two".ToCharArray()), table));
            // Keys are passed first as in member: 1.0 > 1.5 fails and 2.0 > 1.5 holds, so the
            // second entry is returned.
            Assert.Same(numbered, Call(ListLibrary.assoc, 1.5, table, Comparer((key, obj) => key is double d && d > (double)obj)));
            Assert.Equal(false, Call(ListLibrary.assoc, "three", table));
        }

        [Fact]
        public void AnEmptyProgramGivesUndefinedAndTakesNoArguments()
        {
            Assert.Same(Undefined.Instance, LispProgram.CallWithNoArguments(new object[0]));
            Assert.Equal("Expected exactly 0 arguments", Assert.Throws<Exception>(() => LispProgram.CallWithNoArguments(new object[] { 1.0 })).Message);
        }

        [Fact]
        public void EnvironmentClosuresJoinReverseAndSearch()
        {
            var join = new Environment(null, 3);
            join.slots[0] = new Func<object[], object>(join.AppendStepArgs);
            join.slots[1] = new Func<object[], object>(join.AccumulateStepArgs);
            join.slots[2] = new Func<object[], object>(join.JoinListsArgs);
            object last = List(4.0);
            // JoinListsArgs takes a single argument, a list of the lists to join, and like append
            // it keeps the last list shared.
            object joined = join.JoinListsArgs(new[] { List(List(1.0, 2.0), List(3.0), last) });
            Assert.Equal(new object[] { 1.0, 2.0, 3.0, 4.0 }, Items(joined));
            Assert.Same(last, ((ConsPair)((ConsPair)((ConsPair)joined).Cdr).Cdr).Cdr);

            var reverse = new Environment(null, 1);
            reverse.slots[0] = new Func<object[], object>(reverse.ReverseStepArgs);
            // The second argument is the accumulator; starting it at null yields the plain
            // reversal.
            Assert.Equal(new object[] { 3.0, 2.0, 1.0 }, Items(reverse.ReverseStepArgs(new[] { List(1.0, 2.0, 3.0), null })));

            var equal = new Func<object[], object>(Equivalence.Equal);
            var member = new Environment(null, 1);
            member.slots[0] = new Func<object[], object>(member.MemberStepArgs);
            Assert.Equal(new object[] { "b", "c" }, Items(member.MemberStepArgs(new[] { "b", List("a", "b", "c"), equal })));
            Assert.Equal(false, member.MemberStepArgs(new[] { "d", List("a", "b", "c"), equal }));

            var assoc = new Environment(null, 1);
            assoc.slots[0] = new Func<object[], object>(assoc.AssocStepArgs);
            var entry = new ConsPair("b", 2.0);
            Assert.Same(entry, assoc.AssocStepArgs(new[] { "b", List(new ConsPair("a", 1.0), entry), equal }));
            Assert.Equal(false, assoc.AssocStepArgs(new[] { "c", List(entry), equal }));
        }

        [Fact]
        public void MisusedCallsFail()
        {
            Assert.Throws<Exception>(() => Call(ListLibrary.ListRef, List(1.0), 1.0));
            Assert.Throws<Exception>(() => Call(ListLibrary.ListTail, null, 1.0));
            Assert.Equal("Expected exactly 1 arguments", Assert.Throws<Exception>(() => Call(ListLibrary.reverse)).Message);
            // The argument count is checked before anything else, so an empty environment still
            // reports the arity error.
            Assert.Equal("Expected exactly 3 arguments", Assert.Throws<Exception>(() => new Environment(null, 0).MemberStepArgs(new object[2])).Message);
            Assert.Equal("Target is not a function and can't be applied", Assert.Throws<Exception>(() => Call(ListLibrary.member, 1.0, List(1.0), 5.0)).Message);
            // With its slot left empty, the reverse step fails when it tries to call itself
            // through that slot.
            Assert.Equal("Target is not a function and can't be applied", Assert.Throws<Exception>(() => new Environment(null, 1).ReverseStepArgs(new[] { List(1.0), null })).Message);
        }
    }
}
