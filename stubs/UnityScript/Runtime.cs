// Stand-in for the UnityScript runtime that the compiled UnityScript files of 002 call.
using System;
using System.Collections;

namespace Boo.Lang
{
	internal static class Namespace { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object op_Addition(object left, object right) => string.Concat(left, right);
		public static string op_Addition(string left, object right) => string.Concat(left, right);
		public static object Coerce(object value, Type toType) =>
			value == null || toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType);
		public static int UnboxInt32(object value) => Convert.ToInt32(value);
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array) => array.Length;
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object collection) => ((IEnumerable)collection).GetEnumerator();
		public static void Update(IEnumerator enumerator, object value) { }
	}
}
