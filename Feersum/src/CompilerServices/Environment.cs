using System;
using System.Diagnostics;
using Serehfa;
using System.Numerics;
namespace Feersum.CompilerServices {
	public class Environment {
		public Environment parent;
		public object[] slots;
		public Environment(Environment parent, int size){this.parent=parent;this.slots=new object[size];}
		/// <summary>
		/// Moves each element of left onto the front of right, one call per element. Returns right
		/// unchanged when left is empty.
		/// </summary>
		public object f(object left, object right) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3299;
				var _fn_3299 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3299 is Func<object[], object>)
					_test_3299 = ((Func<object[], object>)_fn_3299)(new object[] {left});
				else
					throw new Exception("Target is not a function and can't be applied");
				// Only a bool false from the null test continues the walk. A non-bool result falls
				// through and returns as if the list were empty.
				if(_test_3299 is bool) {
					if(!(bool)_test_3299) {
						object _cond_res_3299;
						{
							object _test_3300;
							var _fn_3300 = slots[0];
							// slots[0] must hold this function's own delegate; the loop is a
							// self-call on the tail with the head consed onto right. Example: left
							// (1 2), right (3) gives (2 1 3), so left arrives reversed in front of
							// right.
							if(_fn_3300 is Func<object[], object>)
								_test_3300 = ((Func<object[], object>)_fn_3300)(new object[] {
									new Func<object[],object>(Lists.Cdr)(new object[] {left}),
									new Func<object[], object>(Lists.Cons)(new object[] {new Func<object[], object>(Lists.Car)(new object[] {left}), right})
								});
							else 
								throw new Exception("Target is not a function and can't be applied");
							_cond_res_3299 = _test_3300;
						}
						return _cond_res_3299;
					}
				}
				else
				{
				}
			}
			return right;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object g(object[] args) {
			if(args.Length!=2) throw new Exception("Expected exactly 2 arguments"); 
			return f(args[0], args[1]);
		}
		/// <summary>
		/// Walks left, pushing each head onto acc, then hands acc and right to slots[0]. Example:
		/// left (1 2), acc empty, right (3): acc becomes (2 1), and the reversing step gives (1 2
		/// 3).
		/// </summary>
		public object h(object left, object acc, object right) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3301;
				var _fn_3301 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3301 is Func<object[], object>)
					_test_3301 = ((Func<object[], object>)_fn_3301)(new object[] {left});
				else
					throw new Exception("Target is not a function and can't be applied");
				if(_test_3301 is bool) {
					if(!(bool)_test_3301) {
						object _cond_res_3301;
						{
							object _test_3302;
							// slots[1] must be this same three-argument delegate; slots[0] must be
							// the two-argument reversing step, used once left is exhausted.
							var _fn_3302 = slots[1];
							if(_fn_3302 is Func<object[], object>)
								_test_3302 = ((Func<object[], object>)_fn_3302)(new object[] {
									new Func<object[],object>(Lists.Cdr)(new object[] {left}),
									new Func<object[], object>(Lists.Cons)(new object[] {new Func<object[], object>(Lists.Car)(new object[] {left}), acc}),
									right
								});
							else 
								throw new Exception("Target is not a function and can't be applied");
							_cond_res_3301 = _test_3302;
						}
						return _cond_res_3301;
					}
				}
				else
				{
				}
			}
			{
				object _test_3303;
				var _fn_3303 = slots[0];
				if(_fn_3303 is Func<object[], object>)
					_test_3303 = ((Func<object[], object>)_fn_3303)(new object[] {acc, right});
				else 
					throw new Exception("Target is not a function and can't be applied");
				return _test_3303;
			}
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object i(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return h(args[0], args[1], args[2]);
		}
		/// <summary>
		/// Joins a list of lists. A one-element list returns its single element as is, with no
		/// copy.
		/// </summary>
		public object j(object lists) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3304;
				var _fn_3304 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3304 is Func<object[], object>)
					_test_3304 = ((Func<object[], object>)_fn_3304)(new object[] {new Func<object[],object>(Lists.Cdr)(new object[] {lists})});
				else
					throw new Exception("Target is not a function and can't be applied");
				if(_test_3304 is bool) {
					if(!(bool)_test_3304) {
						object _cond_res_3304;
						{
							object _test_3305;
							var _fn_3305 = slots[1];
							if(_fn_3305 is Func<object[], object>) {
								// The first element is read before the rest is joined. The joined
								// rest becomes the right side of the three-argument append with a
								// null accumulator, so the rest is built first and the first list
								// is copied in front.
								var _first_3305 = new Func<object[], object>(Lists.Car)(new object[] {lists});
								object _rest_3305;
								// slots[2] must be this joining function's own delegate for the
								// recursion over the remaining lists.
								var _fn_rest_3305 = slots[2];
								if(_fn_rest_3305 is Func<object[], object>)
									_rest_3305 = ((Func<object[], object>)_fn_rest_3305)(new object[] {
										new Func<object[],object>(Lists.Cdr)(new object[] {lists})
									});
								else
									throw new Exception("Target is not a function and can't be applied");
								_test_3305 = ((Func<object[], object>)_fn_3305)(new object[] {
									_first_3305,
									null,
									_rest_3305
								});
							}
							else 
								throw new Exception("Target is not a function and can't be applied");
							_cond_res_3304 = _test_3305;
						}
						return _cond_res_3304;
					}
				}
				else
				{
				}
			}
			{
				object _test_3306;
				var _fn_3306 = new Func<object[], object>(Lists.Car);
				if(_fn_3306 is Func<object[], object>)
					_test_3306 = ((Func<object[], object>)_fn_3306)(new object[] {lists});
				else
					throw new Exception("Target is not a function and can't be applied");
				return _test_3306;
			}
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object l(object[] args) {
			if(args.Length!=1) throw new Exception("Expected exactly 1 arguments"); 
			return j(args[0]);
		}
		/// <summary>
		/// Reverses list onto acc; with an empty acc this is a plain reverse. Example: list (1 2
		/// 3), acc empty gives (3 2 1).
		/// </summary>
		public object m(object list, object acc) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3307;
				var _fn_3307 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3307 is Func<object[], object>)
					_test_3307 = ((Func<object[], object>)_fn_3307)(new object[] {list});
				else
					throw new Exception("Target is not a function and can't be applied");
				if(_test_3307 is bool) {
					if(!(bool)_test_3307) {
						object _cond_res_3307;
						{
							object _test_3308;
							var _fn_3308 = slots[0];
							if(_fn_3308 is Func<object[], object>)
								_test_3308 = ((Func<object[], object>)_fn_3308)(new object[] {
									new Func<object[],object>(Lists.Cdr)(new object[] {list}),
									new Func<object[], object>(Lists.Cons)(new object[] {new Func<object[], object>(Lists.Car)(new object[] {list}), acc})
								});
							else 
								throw new Exception("Target is not a function and can't be applied");
							_cond_res_3307 = _test_3308;
						}
						return _cond_res_3307;
					}
				}
				else
				{
				}
			}
			return acc;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object n(object[] args) {
			if(args.Length!=2) throw new Exception("Expected exactly 2 arguments"); 
			return m(args[0], args[1]);
		}
		/// <summary>
		/// Member search: returns the tail of lst whose head matches obj, or false when none
		/// matches. cmp is called with the element first and obj second.
		/// </summary>
		public object o(object obj, object lst, object cmp) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3309;
				var _fn_3309 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3309 is Func<object[], object>)
					_test_3309 = ((Func<object[], object>)_fn_3309)(new object[] {lst});
				else
					throw new Exception("Target is not a function and can't be applied");
				if(_test_3309 is bool) {
					if(!(bool)_test_3309) {
						object _cond_res_3309;
						{
							object _test_3310;
							var _fn_3310 = cmp;
							// cmp must be a Func<object[], object> or this throws. Only a bool
							// false counts as no match; any other result, including non-bool
							// values, counts as a match.
							if(_fn_3310 is Func<object[], object>)
								_test_3310 = ((Func<object[], object>)_fn_3310)(new object[] {new Func<object[], object>(Lists.Car)(new object[] {lst}), obj});
							else 
								throw new Exception("Target is not a function and can't be applied");
							if(_test_3310 is bool) {
								if(!(bool)_test_3310) {
									object _cond_res_3310;
									{
										object _test_3311;
										// slots[0] must be this search's own delegate; the
										// recursion keeps obj and cmp fixed and advances along
										// lst.
										var _fn_3311 = slots[0];
										if(_fn_3311 is Func<object[], object>)
											_test_3311 = ((Func<object[], object>)_fn_3311)(new object[] {
												obj,
												new Func<object[],object>(Lists.Cdr)(new object[] {lst}),
												cmp
											});
										else 
											throw new Exception("Target is not a function and can't be applied");
										_cond_res_3310 = _test_3311;
									}
									return _cond_res_3310;
								}
							}
							else
							{
							}
							_cond_res_3309 = lst;
						}
						return _cond_res_3309;
					}
				}
				else
				{
				}
			}
			// An empty list returns false rather than an empty list, so callers can test the
			// result for a match.
			return false;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object p(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return o(args[0], args[1], args[2]);
		}
		/// <summary>
		/// Association search: returns the first entry whose car matches obj under cmp, or false.
		/// Every entry is passed to Car, so each must be a pair.
		/// </summary>
		public object q(object obj, object lst, object cmp) {
			Environment env2 = new Environment(this, 0);
			{
				object _test_3312;
				var _fn_3312 = new Func<object[], object>(Lists.NullCheck);
				if(_fn_3312 is Func<object[], object>)
					_test_3312 = ((Func<object[], object>)_fn_3312)(new object[] {lst});
				else
					throw new Exception("Target is not a function and can't be applied");
				if(_test_3312 is bool) {
					if(!(bool)_test_3312) {
						object _cond_res_3312;
						{
							object kar;
							var _fn_3313 = new Func<object[], object>(Lists.Car);
							if(_fn_3313 is Func<object[], object>)
								kar = ((Func<object[], object>)_fn_3313)(new object[] {lst});
							else
								throw new Exception("Target is not a function and can't be applied");
							object _test_3314;
							var _fn_3314 = cmp;
							if(_fn_3314 is Func<object[], object>)
								_test_3314 = ((Func<object[], object>)_fn_3314)(new object[] {new Func<object[], object>(Lists.Car)(new object[] {kar}), obj});
							else 
								throw new Exception("Target is not a function and can't be applied");
							if(_test_3314 is bool) {
								if(!(bool)_test_3314) {
									object _cond_res_3314;
									{
										object _test_3315;
										var _fn_3315 = slots[0];
										if(_fn_3315 is Func<object[], object>)
											_test_3315 = ((Func<object[], object>)_fn_3315)(new object[] {
												obj,
												new Func<object[],object>(Lists.Cdr)(new object[] {lst}),
												cmp
											});
										else 
											throw new Exception("Target is not a function and can't be applied");
										_cond_res_3314 = _test_3315;
									}
									return _cond_res_3314;
								}
							}
							else
							{
							}
							// The whole entry is returned, not just its value, so the caller can
							// read both key and value.
							_cond_res_3312 = kar;
						}
						return _cond_res_3312;
					}
				}
				else
				{
				}
			}
			return false;
			
		}
		[DebuggerNonUserCode, DebuggerStepThroughAttribute]
		public object r(object[] args) {
			if(args.Length!=3) throw new Exception("Expected exactly 3 arguments"); 
			return q(args[0], args[1], args[2]);
		}
	}
}
