// Stand-in for the Boo and UnityScript runtimes that Unity's script compilers link against:
// generators as the Boo compiler emits them, Boo's dynamic operators and UnityScript's Array.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	// _state 0 is the first step; MoveNext goes on from the state the last Yield set.
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		T _current;
		protected int _state;

		public T Current { get { return _current; } }
		object IEnumerator.Current { get { return _current; } }

		public abstract bool MoveNext();

		public void Reset() { _state = 0; }

		public void Dispose() { }

		protected bool Yield(int state, T value)
		{
			_state = state;
			_current = value;
			return true;
		}

		protected bool YieldDefault(int state)
		{
			_state = state;
			_current = default(T);
			return true;
		}
	}

	public class Hash : Hashtable { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Equal when both are null or equal, numbers by value across their types.
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs)
				return true;
			if (lhs == null || rhs == null)
				return (lhs ?? rhs).Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		static bool IsNumber(object o) { return o is int || o is long || o is float || o is double || o is short || o is byte || o is decimal; }

		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType);
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }
		public static string op_Addition(string lhs, object rhs) { return lhs + rhs; }
		public static string op_Addition(object lhs, string rhs) { return lhs + rhs; }
	}
}

namespace UnityScript.Lang
{
	// UnityScript's growable array: writing at index length appends.
	public class Array : CollectionBase
	{
		public int length
		{
			get { return Count; }
			internal set
			{
				while (InnerList.Count > value)
					InnerList.RemoveAt(InnerList.Count - 1);
				while (InnerList.Count < value)
					InnerList.Add(null);
			}
		}

		public object this[int index]
		{
			get { return InnerList[index]; }
			set
			{
				if (index >= InnerList.Count)
					length = index + 1;
				InnerList[index] = value;
			}
		}
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }

		public static void Update(IEnumerator e, object newValue) { }
	}
}
