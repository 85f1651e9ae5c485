// Replaces Microsoft.VisualBasic.CompilerServices of the Visual Basic runtime, which Debian's
// Mono does not ship: the conversions, error state and late binding that LogPlot's decompiled
// code calls, as VB does them.
using System;
using System.Globalization;
using System.Reflection;

namespace Microsoft.VisualBasic.CompilerServices
{
	public static class Conversions
	{
		// A null string is 0; an empty or non-numeric one is not a number.
		public static double ToDouble(string Value)
		{
			double result;
			if (Value == null)
				return 0;
			if (!Double.TryParse(Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result))
				throw new InvalidCastException("Conversion from string \"" + Value + "\" to type 'Double' is not valid.");
			return result;
		}

		// Rounds half to even, as CInt does.
		public static int ToInteger(string Value)
		{
			return checked((int) Math.Round(ToDouble(Value)));
		}

		public static long ToLong(string Value)
		{
			return checked((long) Math.Round(ToDouble(Value)));
		}

		public static string ToString(long Value)
		{
			return Value.ToString();
		}
	}

	public static class ProjectData
	{
		private static Exception projectError;

		public static void SetProjectError(Exception ex)
		{
			projectError = ex;
		}

		public static void ClearProjectError()
		{
			projectError = null;
		}

		public static void EndApp()
		{
			FileSystem.FileClose();
			Environment.Exit(0);
		}
	}

	// Reaches properties, indexed properties and methods by name, ignoring case as VB does.
	public static class NewLateBinding
	{
		private const BindingFlags PublicMembers = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;

		public static object LateGet(object Instance, Type Type, string MemberName, object[] Arguments, string[] ArgumentNames, Type[] TypeArguments, bool[] CopyBack)
		{
			return Instance.GetType().InvokeMember(MemberName, PublicMembers | BindingFlags.GetProperty | BindingFlags.InvokeMethod, null, Instance, Arguments);
		}

		// The last argument is the value; those before it are indexes.
		public static void LateSet(object Instance, Type Type, string MemberName, object[] Arguments, string[] ArgumentNames, Type[] TypeArguments)
		{
			Instance.GetType().InvokeMember(MemberName, PublicMembers | BindingFlags.SetProperty, null, Instance, Arguments);
		}
	}
}
