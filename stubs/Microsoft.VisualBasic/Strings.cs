// Replaces Microsoft.VisualBasic.Strings, Information and Conversion of the Visual Basic
// runtime, which Debian's Mono does not ship: only the members LogPlot calls, as VB does them.
using System;

namespace Microsoft.VisualBasic
{
	public enum CompareMethod
	{
		Binary = 0
	}

	public static class Strings
	{
		// 1-based position of String2 in String1; 0 when absent or when String1 is null.
		public static int InStr(string String1, string String2, CompareMethod Compare)
		{
			return String1 == null ? 0 : String1.IndexOf(String2, StringComparison.Ordinal) + 1;
		}

		// Empty fields are kept; a null or empty string gives one empty element.
		public static string[] Split(string Expression, string Delimiter, int Limit, CompareMethod Compare)
		{
			if (String.IsNullOrEmpty(Expression))
				return new string[] {""};
			// Limit and Compare are ignored in this stub, unlike VB's Split, where a positive
			// Limit caps the number of elements returned.
			return Expression.Split(new string[] {Delimiter}, StringSplitOptions.None);
		}

		public static int Len(string Expression)
		{
			return Expression == null ? 0 : Expression.Length;
		}

		public static string Format(object Expression, string Style)
		{
			return ((IFormattable) Expression).ToString(Style, null);
		}
	}

	public static class Information
	{
		public static int UBound(Array Array, int Rank)
		{
			return Array.GetUpperBound(Rank - 1);
		}
	}

	public static class Conversion
	{
		public static double Int(double Number)
		{
			return Math.Floor(Number);
		}

		public static decimal Int(decimal Number)
		{
			return Decimal.Floor(Number);
		}
	}
}
