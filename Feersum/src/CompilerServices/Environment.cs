/*
 * Implements list operations (reverse-append, append, joining, reversal, member and assoc search)
 * as steps that recur through the Func<object[], object> delegates stored in slots, never by
 * calling themselves. Each step tests a list with Lists.NullCheck, and only a bool false counts as
 * non-empty. On a non-empty list it splits off car and cdr and hands the rest to a slot, so how
 * slots[0] to slots[2] are filled decides what runs next. The Args wrappers give each step the
 * object[] signature those slots need.
 */
using System;
using System.Diagnostics;
using Serehfa;
namespace Feersum.CompilerServices {
	public class Environment {
		public Environment parent;
		/// <summary>
		/// Steps read indices 0 to 2, so the constructor's size must cover every index used; a slot
		/// holding anything but a Func&lt;object[], object&gt; makes the step throw.
		/// </summary>
		public object[] slots;
		public Environment(Environment parent, int size){this.parent=parent;this.slots=new object[size];}
		/// <summary>
		/// Moves left onto right element by element, reversing it: if slots[0] calls this step
		/// again, left (1 2) and right (3) give (2 1 3).
		/// </summary>
		public object AppendStep(object left, object right) {
			object isEmpty = Lists.NullCheck(new object[] {left});
			// Any NullCheck result other than bool false, including a non-bool, ends the walk.
			if(isEmpty is bool) {
				if(!(bool)isEmpty) {
					if(slots[0] is Func<object[], object> step)
						return step(new object[] {
							Lists.Cdr(new object[] {left}),
							Lists.Cons(new object[] {Lists.Car(new object[] {left}), right})
						});
					else 
						throw new Exception("Target is not a function and can't be applied");
				}
			}
			return right;
			
		}
		/// <summary>
		/// Enforces arity two and lets the debugger step over this adapter.
		/// </summary>
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object AppendStepArgs(object[] args) {
			if(args.Length!=2) throw new Exception("Expected exactly 2 arguments"); 
			return AppendStep(args[0], args[1]);
		}
		/// <summary>
		/// Builds acc as left reversed, then passes acc and right to slots[0]; if slots[0] and
		/// slots[1] hold the append and accumulate adapters, left (1 2), acc null and right (3) go
		/// through acc (1) and (2 1) to (1 2 3), so left keeps its order.
		/// </summary>
		public object AccumulateStep(object left, object acc, object right) {
			object isEmpty = Lists.NullCheck(new object[] {left});
			if(isEmpty is bool) {
				if(!(bool)isEmpty) {
					if(slots[1] is Func<object[], object> step)
						return step(new object[] {
							Lists.Cdr(new object[] {left}),
							Lists.Cons(new object[] {Lists.Car(new object[] {left}), acc}),
							right
						});
					else 
						throw new Exception("Target is not a function and can't be applied");
				}
			}
			if(slots[0] is Func<object[], object> appendStep)
				return appendStep(new object[] {acc, right});
			else 
				throw new Exception("Target is not a function and can't be applied");
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object AccumulateStepArgs(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return AccumulateStep(args[0], args[1], args[2]);
		}
		public object JoinLists(object lists) {
			// A list of lists whose cdr is empty returns its only list unchanged; otherwise the
			// rest are joined through slots[2] and the first is put in front through slots[1],
			// starting with a null accumulator.
			object isLast = Lists.NullCheck(new object[] {Lists.Cdr(new object[] {lists})});
			if(isLast is bool) {
				if(!(bool)isLast) {
					// slots[1] is checked before slots[2] runs, so a missing accumulate step
					// throws before anything else is joined.
					if(slots[1] is Func<object[], object> accumulateStep) {
						var first = Lists.Car(new object[] {lists});
						object rest;
						if(slots[2] is Func<object[], object> joinRest)
							rest = joinRest(new object[] {
								Lists.Cdr(new object[] {lists})
							});
						else
							throw new Exception("Target is not a function and can't be applied");
						return accumulateStep(new object[] {
							first,
							null,
							rest
						});
					}
					else 
						throw new Exception("Target is not a function and can't be applied");
				}
			}
			return Lists.Car(new object[] {lists});
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object JoinListsArgs(object[] args) {
			if(args.Length!=1) throw new Exception("Expected exactly 1 arguments"); 
			return JoinLists(args[0]);
		}
		/// <summary>
		/// Walks like AppendStep: if slots[0] calls back here, list (1 2 3) with acc null ends as
		/// (3 2 1).
		/// </summary>
		public object ReverseStep(object list, object acc) {
			object isEmpty = Lists.NullCheck(new object[] {list});
			if(isEmpty is bool) {
				if(!(bool)isEmpty) {
					if(slots[0] is Func<object[], object> step)
						return step(new object[] {
							Lists.Cdr(new object[] {list}),
							Lists.Cons(new object[] {Lists.Car(new object[] {list}), acc})
						});
					else 
						throw new Exception("Target is not a function and can't be applied");
				}
			}
			return acc;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object ReverseStepArgs(object[] args) {
			if(args.Length!=2) throw new Exception("Expected exactly 2 arguments"); 
			return ReverseStep(args[0], args[1]);
		}
		public object MemberStep(object obj, object lst, object cmp) {
			object isEmpty = Lists.NullCheck(new object[] {lst});
			if(isEmpty is bool) {
				if(!(bool)isEmpty) {
					object matches;
					// cmp gets the list element first and obj second.
					if(cmp is Func<object[], object> compare)
						matches = compare(new object[] {Lists.Car(new object[] {lst}), obj});
					else 
						throw new Exception("Target is not a function and can't be applied");
					// Only a bool false moves on; any other result counts as a match and returns
					// the tail starting there, and an empty list yields false.
					if(matches is bool) {
						if(!(bool)matches) {
							if(slots[0] is Func<object[], object> step)
								return step(new object[] {
									obj,
									Lists.Cdr(new object[] {lst}),
									cmp
								});
							else 
								throw new Exception("Target is not a function and can't be applied");
						}
					}
					return lst;
				}
			}
			return false;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object MemberStepArgs(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return MemberStep(args[0], args[1], args[2]);
		}
		public object AssocStep(object obj, object lst, object cmp) {
			object isEmpty = Lists.NullCheck(new object[] {lst});
			if(isEmpty is bool) {
				if(!(bool)isEmpty) {
					// Each entry's car is the key compared with obj; the whole matching entry is
					// returned, or false if none matches.
					object entry = Lists.Car(new object[] {lst});
					object matches;
					if(cmp is Func<object[], object> compare)
						matches = compare(new object[] {Lists.Car(new object[] {entry}), obj});
					else 
						throw new Exception("Target is not a function and can't be applied");
					if(matches is bool) {
						if(!(bool)matches) {
							if(slots[0] is Func<object[], object> step)
								return step(new object[] {
									obj,
									Lists.Cdr(new object[] {lst}),
									cmp
								});
							else 
								throw new Exception("Target is not a function and can't be applied");
						}
					}
					return entry;
				}
			}
			return false;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object AssocStepArgs(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return AssocStep(args[0], args[1], args[2]);
		}
	}
}
