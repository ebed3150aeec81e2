/*
 * Implements the Lisp list procedures append, reverse, list-tail, list-ref, list-set!, list-copy,
 * memq, memv, member, assoc, assq and assv over Serehfa cons pairs. In these procedures the empty
 * list is null and only Boolean false counts as false. Each procedure has a Core method with typed
 * parameters and an Args wrapper taking Object[]; the wrapper checks the argument count or folds
 * all arguments into a cons list. RegisterExports stores the wrappers as delegates in the exported
 * static fields. Recursion runs through those fields or through small per-call helper objects
 * whose delegate fields point back at their own Args methods. Each step is therefore a nested
 * delegate call, and depth grows with list length.
 */
using Serehfa;
using System;
using System.Diagnostics;
using Serehfa.Attributes;


namespace Feersum.Core {

/// <summary>
/// Every export field stays null until RegisterExports runs, and the Core methods call ListTail,
/// ListRef, ListCopy, memq, memv and assoc through these fields, so a Core method that reaches one
/// of these calls before registration throws from AsFunction. AppendLists and ReverseList call only
/// their own helpers.
/// </summary>
[LispLibrary("feersum","core","lists")]
public static class ListLibrary
{
        [LispExport("append")]
        public static Object append;

        [LispExport("reverse")]
        public static Object reverse;

        /// <summary>
        /// ListTailCore also recurses through this delegate, one call per pair dropped.
        /// </summary>
        [LispExport("list-tail")]
        public static Object ListTail;

        [LispExport("list-ref")]
        public static Object ListRef;

        [LispExport("list-set!")]
        public static Object ListSet;

        [LispExport("list-copy")]
        public static Object ListCopy;

        [LispExport("memq")]
        public static Object memq;

        [LispExport("memv")]
        public static Object memv;

        [LispExport("member")]
        public static Object member;

        /// <summary>
        /// AssqCore and AssvCore forward through this field, so they pass through AssocArgs and its
        /// argument folding rather than calling AssocCore directly.
        /// </summary>
        [LispExport("assoc")]
        public static Object assoc;

        [LispExport("assq")]
        public static Object assq;

        [LispExport("assv")]
        public static Object assv;

    /// <summary>
    /// Every delegate call in the class goes through here. An unregistered export, which is still
    /// null, or a non-delegate passed as a comparison procedure ends in this exception rather than
    /// an invalid cast.
    /// </summary>
    private static Func<Object[], Object> AsFunction (Object target)
    {
        if (!(target is Func<Object[], Object>))
        {
            throw new Exception("Target is not a function and can't be applied");
        }

        return (Func<Object[], Object>)target;
    }

    /// <summary>
    /// Only a boxed Boolean false counts as false; null (the empty list), zero and every other
    /// value count as true, which is why NullCheck and ArithZero results are tested through this.
    /// </summary>
    private static Boolean IsFalse (Object value)
    {
        return value is Boolean && !(Boolean)value;
    }

    /// <summary>
    /// lists is a cons list whose elements are the lists to join. With none it returns null;
    /// otherwise JoinLists copies every list but the last, which is shared as the tail of the
    /// result.
    /// </summary>
    public static Object AppendLists (Object lists)
    {
        AppendHelpers helpers = new AppendHelpers();
        helpers.AppendStepFunc = new Func<Object[], Object>(helpers.AppendStepArgs);
        helpers.AccumulateStepFunc = new Func<Object[], Object>(helpers.AccumulateStepArgs);
        helpers.JoinListsFunc = new Func<Object[], Object>(helpers.JoinListsArgs);
        // The delegates are wired before this test because JoinLists and the step helpers
        // recurse only through these fields.
        if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {lists})))
        {
            return AsFunction(helpers.JoinListsFunc)(new Object[] {lists});
        }

        return null;
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object AppendArgs (Object[] args)
    {
        if (args.Length<0)
        {
            throw new Exception("Expected at least 0 arguments");
        }

        // Walks args from the end so that consing keeps argument order: for args a, b, c head
        // becomes (c), then (b c), then (a b c). With no arguments head stays null and AppendLists
        // returns null.
        Int32 argsIndex = args.Length;
        Object head = null;
        while ((--argsIndex) >= 0)
        {
            head=new ConsPair(args[argsIndex], head);
        }

        return AppendLists(head);
    }

    /// <summary>
    /// Builds a new list by pushing each element onto an accumulator that starts at null: (1 2 3)
    /// gives (1), (2 1), then (3 2 1). The input list isn't changed, and an empty list gives null.
    /// </summary>
    public static Object ReverseList (Object list)
    {
        ReverseHelpers helpers = new ReverseHelpers();
        helpers.ReverseStepFunc = new Func<Object[], Object>(helpers.ReverseStepArgs);
        return AsFunction(helpers.ReverseStepFunc)(new Object[] {list, null});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object ReverseArgs (Object[] args)
    {
        if (args.Length!=1)
        {
            throw new Exception("Expected exactly 1 arguments");
        }

        return ReverseList(args[0]);
    }

    /// <summary>
    /// Drops one pair per call and re-enters through the ListTail export with k minus 1.0. It
    /// returns the current list once ArithZero gives anything but false. For lst (a b c) and k 2
    /// the calls see ((b c), 1) and ((c), 0), so the result is the pair (c) shared with lst, not a
    /// copy. Because k must reach zero by steps of one, it is expected to be a non-negative whole
    /// number no greater than the list length.
    /// </summary>
    public static Object ListTailCore (Object lst, Object k)
    {
        if (IsFalse(Serehfa.Arithmetics.ArithZero(new Object[] {k})))
        {
            return AsFunction(ListTail)(new Object[] {
                Serehfa.Lists.Cdr(new Object[] {lst}),
                Serehfa.Arithmetics.Arithsub(new Object[] {k, 1.0})});
        }

        return lst;
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object ListTailArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return ListTailCore(args[0], args[1]);
    }

    /// <summary>
    /// Takes the car of the tail k pairs in, so k 0 gives the first element and the range rules of
    /// ListTailCore apply.
    /// </summary>
    public static Object ListRefCore (Object lst, Object k)
    {
        return Serehfa.Lists.Car(new Object[] {AsFunction(ListTail)(new Object[] {lst, k})});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object ListRefArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return ListRefCore(args[0], args[1]);
    }

    /// <summary>
    /// Mutates the pair k places into lst, so every list sharing that pair sees val. The result is
    /// whatever SetCar returns.
    /// </summary>
    public static Object ListSetCore (Object lst, Object k, Object val)
    {
        return Serehfa.Lists.SetCar(new Object[] {AsFunction(ListTail)(new Object[] {lst, k}), val});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object ListSetArgs (Object[] args)
    {
        if (args.Length!=3)
        {
            throw new Exception("Expected exactly 3 arguments");
        }

        return ListSetCore(args[0], args[1], args[2]);
    }

    /// <summary>
    /// Copies only the spine: each pair is rebuilt with the same car. The first non-pair reached,
    /// the empty list or an improper tail, is returned as is, so (1 2 . 3) copies two pairs and
    /// keeps 3. A non-pair argument comes back unchanged.
    /// </summary>
    public static Object ListCopyCore (Object lst)
    {
        if (IsFalse(Serehfa.Lists.IsPair(new Object[] {lst})))
        {
            return lst;
        }

        return Serehfa.Lists.Cons(new Object[] {
            Serehfa.Lists.Car(new Object[] {lst}),
            AsFunction(ListCopy)(new Object[] {Serehfa.Lists.Cdr(new Object[] {lst})})});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object ListCopyArgs (Object[] args)
    {
        if (args.Length!=1)
        {
            throw new Exception("Expected exactly 1 arguments");
        }

        return ListCopyCore(args[0]);
    }

    /// <summary>
    /// Compares each element with obj using Eq and returns the sublist starting at the first match,
    /// so searching (a b c) for b yields the shared pair (b c). No match, including an empty list,
    /// gives Boolean false rather than null.
    /// </summary>
    public static Object MemqCore (Object obj, Object lst)
    {
        if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {lst})))
        {
            if (IsFalse(Serehfa.Equivalence.Eq(new Object[] {Serehfa.Lists.Car(new Object[] {lst}), obj})))
            {
                return AsFunction(memq)(new Object[] {obj, Serehfa.Lists.Cdr(new Object[] {lst})});
            }

            return lst;
        }

        return false;
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object MemqArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return MemqCore(args[0], args[1]);
    }

    /// <summary>
    /// Same walk as MemqCore, with Equiv as the test.
    /// </summary>
    public static Object MemvCore (Object obj, Object lst)
    {
        if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {lst})))
        {
            if (IsFalse(Serehfa.Equivalence.Equiv(new Object[] {Serehfa.Lists.Car(new Object[] {lst}), obj})))
            {
                return AsFunction(memv)(new Object[] {obj, Serehfa.Lists.Cdr(new Object[] {lst})});
            }

            return lst;
        }

        return false;
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object MemvArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return MemvCore(args[0], args[1]);
    }

    public static Object MemberCore (Object @params)
    {
        Object rest;
        Object lst;
        Object obj;
        MemberHelpers helpers = new MemberHelpers();
        helpers.MemberStepFunc = new Func<Object[], Object>(helpers.MemberStepArgs);
        obj = Serehfa.Lists.Car(new Object[] {@params});
        lst = AsFunction(ListRef)(new Object[] {@params, 1.0});
        rest = AsFunction(ListTail)(new Object[] {@params, 2.0});
        if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {rest})))
        {
            return AsFunction(helpers.MemberStepFunc)(new Object[] {obj, lst, Serehfa.Lists.Car(new Object[] {rest})});
        }

        // Equal is wrapped as a delegate so MemberStep can apply it through AsFunction exactly
        // like a caller-supplied procedure.
        return AsFunction(helpers.MemberStepFunc)(new Object[] {obj, lst, new Func<Object[], Object>(Serehfa.Equivalence.Equal)});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object MemberArgs (Object[] args)
    {
        if (args.Length<0)
        {
            throw new Exception("Expected at least 0 arguments");
        }

        // Same backwards fold as AppendArgs, so MemberCore gets its arguments as a list in call
        // order.
        Int32 argsIndex = args.Length;
        Object head = null;
        while ((--argsIndex) >= 0)
        {
            head=new ConsPair(args[argsIndex], head);
        }

        return MemberCore(head);
    }

    /// <summary>
    /// Splits its arguments like MemberCore: key, alist, and an optional comparison procedure that
    /// defaults to Equal. AssqCore and AssvCore reach this through the assoc export, passing their
    /// own comparer as the third argument.
    /// </summary>
    public static Object AssocCore (Object @params)
    {
        Object rest;
        Object alist;
        Object key;
        AssocHelpers helpers = new AssocHelpers();
        helpers.AssocStepFunc = new Func<Object[], Object>(helpers.AssocStepArgs);
        key = Serehfa.Lists.Car(new Object[] {@params});
        alist = AsFunction(ListRef)(new Object[] {@params, 1.0});
        rest = AsFunction(ListTail)(new Object[] {@params, 2.0});
        if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {rest})))
        {
            return AsFunction(helpers.AssocStepFunc)(new Object[] {key, alist, Serehfa.Lists.Car(new Object[] {rest})});
        }

        return AsFunction(helpers.AssocStepFunc)(new Object[] {key, alist, new Func<Object[], Object>(Serehfa.Equivalence.Equal)});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object AssocArgs (Object[] args)
    {
        if (args.Length<0)
        {
            throw new Exception("Expected at least 0 arguments");
        }

        Int32 argsIndex = args.Length;
        Object head = null;
        while ((--argsIndex) >= 0)
        {
            head=new ConsPair(args[argsIndex], head);
        }

        return AssocCore(head);
    }

    /// <summary>
    /// Passes Eq as the comparer, so the result is the first entry whose car is Eq to key, or
    /// false.
    /// </summary>
    public static Object AssqCore (Object key, Object alist)
    {
        return AsFunction(assoc)(new Object[] {key, alist, new Func<Object[], Object>(Serehfa.Equivalence.Eq)});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object AssqArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return AssqCore(args[0], args[1]);
    }

    /// <summary>
    /// Same as AssqCore with Equiv as the comparer.
    /// </summary>
    public static Object AssvCore (Object key, Object alist)
    {
        return AsFunction(assoc)(new Object[] {key, alist, new Func<Object[], Object>(Serehfa.Equivalence.Equiv)});
    }

    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object AssvArgs (Object[] args)
    {
        if (args.Length!=2)
        {
            throw new Exception("Expected exactly 2 arguments");
        }

        return AssvCore(args[0], args[1]);
    }

    /// <summary>
    /// Each assignment only stores a delegate, so their order doesn't matter, but all must finish
    /// before any Core method that recurses or forwards through a field runs. Calling it again
    /// replaces the delegates. It returns the assv delegate, the last one stored.
    /// </summary>
    public static Object RegisterExports ()
    {
        append = new Func<Object[], Object>(AppendArgs);
        reverse = new Func<Object[], Object>(ReverseArgs);
        ListTail = new Func<Object[], Object>(ListTailArgs);
        ListRef = new Func<Object[], Object>(ListRefArgs);
        ListSet = new Func<Object[], Object>(ListSetArgs);
        ListCopy = new Func<Object[], Object>(ListCopyArgs);
        memq = new Func<Object[], Object>(MemqArgs);
        memv = new Func<Object[], Object>(MemvArgs);
        member = new Func<Object[], Object>(MemberArgs);
        assoc = new Func<Object[], Object>(AssocArgs);
        assq = new Func<Object[], Object>(AssqArgs);
        assv = new Func<Object[], Object>(AssvArgs);
        return assv;
    }

    /// <summary>
    /// Gives registration the same Object[] calling shape as the exported procedures, accepting no
    /// arguments.
    /// </summary>
    [DebuggerNonUserCode()]
    [DebuggerStepThrough()]
    public static Object RegisterArgs (Object[] args)
    {
        if (args.Length!=0)
        {
            throw new Exception("Expected exactly 0 arguments");
        }

        return RegisterExports();
    }

    /// <summary>
    /// AppendLists makes one instance per call and sets its three fields to delegates for this
    /// instance's own Args methods. The step methods recurse only through those fields, so no state
    /// is shared between calls.
    /// </summary>
    private class AppendHelpers
    {
                public Object AppendStepFunc;

                public Object AccumulateStepFunc;

                public Object JoinListsFunc;
        public AppendHelpers ()
        {
        }

        /// <summary>
        /// Pushes each element of left onto right, which reverses left; AccumulateStep passes left
        /// already reversed, so this restores the original order. For left (2 1) and right (3) it
        /// passes ((1), (2 3)) and then ((), (1 2 3)), returning (1 2 3).
        /// </summary>
        public Object AppendStep (Object left, Object right)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {left})))
            {
                return AsFunction(AppendStepFunc)(new Object[] {
                    Serehfa.Lists.Cdr(new Object[] {left}),
                    Serehfa.Lists.Cons(new Object[] {Serehfa.Lists.Car(new Object[] {left}), right})});
            }

            return right;
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object AppendStepArgs (Object[] args)
        {
            if (args.Length!=2)
            {
                throw new Exception("Expected exactly 2 arguments");
            }

            return AppendStep(args[0], args[1]);
        }

        /// <summary>
        /// Reverses left into acc, building new pairs, then hands acc and right to AppendStep. For
        /// left (1 2) acc becomes (1) then (2 1), and with right (3) the final result is (1 2 3).
        /// The pairs of right are never copied.
        /// </summary>
        public Object AccumulateStep (Object left, Object acc, Object right)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {left})))
            {
                return AsFunction(AccumulateStepFunc)(new Object[] {
                    Serehfa.Lists.Cdr(new Object[] {left}),
                    Serehfa.Lists.Cons(new Object[] {Serehfa.Lists.Car(new Object[] {left}), acc}),
                    right});
            }

            return AsFunction(AppendStepFunc)(new Object[] {acc, right});
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object AccumulateStepArgs (Object[] args)
        {
            if (args.Length!=3)
            {
                throw new Exception("Expected exactly 3 arguments");
            }

            return AccumulateStep(args[0], args[1], args[2]);
        }

        /// <summary>
        /// Joins from the right: the rest of lists is joined first, and that result becomes right
        /// while the first list is copied in front of it. When one list remains it is returned
        /// without being copied or checked, so the last argument ends up shared as the result's
        /// tail.
        /// </summary>
        public Object JoinLists (Object lists)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {Serehfa.Lists.Cdr(new Object[] {lists})})))
            {
                return AsFunction(AccumulateStepFunc)(new Object[] {
                    Serehfa.Lists.Car(new Object[] {lists}),
                    null,
                    AsFunction(JoinListsFunc)(new Object[] {Serehfa.Lists.Cdr(new Object[] {lists})})});
            }

            return Serehfa.Lists.Car(new Object[] {lists});
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object JoinListsArgs (Object[] args)
        {
            if (args.Length!=1)
            {
                throw new Exception("Expected exactly 1 arguments");
            }

            return JoinLists(args[0]);
        }
    }

    /// <summary>
    /// ReverseList creates one per call and points this field at the instance's ReverseStepArgs.
    /// </summary>
    private class ReverseHelpers
    {
                public Object ReverseStepFunc;
        public ReverseHelpers ()
        {
        }

        /// <summary>
        /// acc starts at null from ReverseList; one nested delegate call is made per element before
        /// acc is returned.
        /// </summary>
        public Object ReverseStep (Object list, Object acc)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {list})))
            {
                return AsFunction(ReverseStepFunc)(new Object[] {
                    Serehfa.Lists.Cdr(new Object[] {list}),
                    Serehfa.Lists.Cons(new Object[] {Serehfa.Lists.Car(new Object[] {list}), acc})});
            }

            return acc;
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object ReverseStepArgs (Object[] args)
        {
            if (args.Length!=2)
            {
                throw new Exception("Expected exactly 2 arguments");
            }

            return ReverseStep(args[0], args[1]);
        }
    }

    private class MemberHelpers
    {
                public Object MemberStepFunc;
        public MemberHelpers ()
        {
        }

        /// <summary>
        /// cmp is called with the list element first and obj second. It must be a delegate that
        /// AsFunction accepts, and any result other than Boolean false counts as a match. Returns
        /// the sublist from the match, or false when lst runs out.
        /// </summary>
        public Object MemberStep (Object obj, Object lst, Object cmp)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {lst})))
            {
                if (IsFalse(AsFunction(cmp)(new Object[] {Serehfa.Lists.Car(new Object[] {lst}), obj})))
                {
                    return AsFunction(MemberStepFunc)(new Object[] {obj, Serehfa.Lists.Cdr(new Object[] {lst}), cmp});
                }

                return lst;
            }

            return false;
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object MemberStepArgs (Object[] args)
        {
            if (args.Length!=3)
            {
                throw new Exception("Expected exactly 3 arguments");
            }

            return MemberStep(args[0], args[1], args[2]);
        }
    }

    private class AssocHelpers
    {
                public Object AssocStepFunc;
        public AssocHelpers ()
        {
        }

        /// <summary>
        /// Every element of lst must be a pair, since each entry's car is taken before comparing;
        /// cmp gets that car first and obj second. Unlike MemberStep it returns the matching entry
        /// itself, so for alist ((a . 1) (b . 2)) and key b it returns (b . 2). No match gives
        /// false.
        /// </summary>
        public Object AssocStep (Object obj, Object lst, Object cmp)
        {
            if (IsFalse(Serehfa.Lists.NullCheck(new Object[] {lst})))
            {
                Object entry = Serehfa.Lists.Car(new Object[] {lst});
                if (IsFalse(AsFunction(cmp)(new Object[] {Serehfa.Lists.Car(new Object[] {entry}), obj})))
                {
                    return AsFunction(AssocStepFunc)(new Object[] {obj, Serehfa.Lists.Cdr(new Object[] {lst}), cmp});
                }

                return entry;
            }

            return false;
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        public Object AssocStepArgs (Object[] args)
        {
            if (args.Length!=3)
            {
                throw new Exception("Expected exactly 3 arguments");
            }

            return AssocStep(args[0], args[1], args[2]);
        }
    }
}
}
