// Stand-in for Boo.Lang.Runtime and UnityScript.Lang, the late-binding helpers that decompiled
// UnityScript calls, which no registry serves: public fields and methods found by reflection,
// operators bound at run time with numeric promotion, and values converted to a field's type on set.
using System;
using System.Reflection;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Only public fields are found; Boo's runtime also reaches properties, so a property name
		/// throws MissingFieldException here.
		/// </summary>
		static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance) ?? throw new MissingFieldException(target.GetType().Name, name);

		internal static object GetProperty(object target, string name) => Field(target, name).GetValue(target);

		public static object SetProperty(object target, string name, object value)
		{
			var field = Field(target, name);
			field.SetValue(target, value == null || field.FieldType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, field.FieldType));
			return value;
		}

		public static object Invoke(object target, string name, object[] args) => (target.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance) ?? throw new MissingMethodException(target.GetType().Name, name)).Invoke(target, args);

		public static object GetSlice(object target, string name, object[] args) => ((Array)GetProperty(target, name)).GetValue(Convert.ToInt32(args[0]));

		/// <summary>
		/// Only these three operators are bound; Boo's runtime handles the others too, which here
		/// throw NotSupportedException.
		/// </summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			dynamic a = lhs, b = rhs;
			switch (operatorName)
			{
				case "op_Addition": return a + b;
				case "op_Multiply": return a * b;
				case "op_GreaterThanOrEqual": return a >= b;
				default: throw new NotSupportedException(operatorName);
			}
		}

		public static bool EqualityOperator(object lhs, object rhs) => lhs is UnityEngine.Object || rhs is UnityEngine.Object ? lhs as UnityEngine.Object == rhs as UnityEngine.Object : Equals(lhs, rhs);

		public static bool ToBool(object value) => value is bool b ? b : value != null;

		public static string op_Addition(string lhs, string rhs) => lhs + rhs;
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
		public static string op_Addition(object lhs, string rhs) => lhs + rhs;
	}
}

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object GetProperty(object target, string name) => Boo.Lang.Runtime.RuntimeServices.GetProperty(target, name);
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType) => Boo.Lang.Runtime.RuntimeServices.Invoke(target, name, args);
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
