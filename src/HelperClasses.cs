/*
 * Holds the C# source of helper classes that converted code may need, as strings, plus the names
 * by which conversion refers to five of them. Each text is built once, when this class is first
 * used, by putting Header's comment block in front of a verbatim string. Inside those verbatim
 * strings each doubled quote becomes one quote in the emitted code, so """" writes an empty string
 * literal. Only the two My.Application texts depend on another text here: both call
 * ThreadSafeObjectProvider, so converted code that uses either compiles only if that text is
 * present too.
 */
using System;

/// <summary>
/// The names and source texts of the helper classes that conversion adds to converted code when a
/// Visual Basic feature has no direct C# form (VB string, casting, numeric and date functions, the
/// VB Collection, My.Computer and My.Application). HelperDefinitions writes the texts that a
/// conversion marked as used.
/// </summary>
internal static class HelperClasses
{
	/// <summary>
	/// Each name matches the public class declared in the corresponding text below (DateHelper,
	/// VBStrings and so on), so renaming one means renaming the class inside its text as well.
	/// </summary>
	internal const string ConversionHelperClassName = "ConversionHelper";
	internal const string NumericHelperClassName = "NumericHelper";
	internal const string DateHelperClassName = "DateHelper";
	internal const string VBStringsClassName = "VBStrings";
	internal const string VBCastingClassName = "VBCasting";

	/// <summary>
	/// The lines that start every helper text: who added the class, and the notice that lets
	/// anyone use it.
	/// </summary>
	private static string Header(string description)
	{
		// The year comes from DateTime.Now when the static fields are initialized, so it is fixed
		// for the rest of the run. The block ends with the description line, and every text then
		// continues with the closing dashed line that opens its verbatim string.
		return "// Helper class added by " + App.ProductName + ":" + "\n\n" +
			"// ----------------------------------------------------------------------------------------" + "\n" +
			"// Copyright \u00A9 2003 - " + DateTime.Now.Year + " Bluefern Labs Ltd." + "\n" +
			"// This class can be used by anyone provided that the copyright notice remains intact." + "\n" +
			"//" + "\n" +
			"// " + description + "\n";
	}

	/// <summary>
	/// Month and Year compare only calendar fields: from the last day of one month to the first day
	/// of the next, Month gives 1. Quarter takes the ceiling of month/3, so month 3 is quarter 1
	/// and month 4 is quarter 2. Weekday gives truncated whole weeks, so 13 days gives 1.
	/// WeekOfYear first moves both dates back to the current culture's first day of the week and
	/// then counts whole weeks. The out variable declaration needs C# 7 or later in the target
	/// project.
	/// </summary>
	internal static readonly string DateHelperClassText = Header("The methods in this class replicate the behavior of IsDate and DateDiff.") + @"// ----------------------------------------------------------------------------------------
using System;
using System.Globalization;

public static class DateHelper
{
	public static bool IsDate(object expression)
	{
		if (expression == null)
			return false;

		return DateTime.TryParse(expression.ToString(), out DateTime testDate);
	}

	public enum DateInterval
	{
		Day,
		DayOfYear,
		Hour,
		Minute,
		Month,
		Quarter,
		Second,
		Weekday,
		WeekOfYear,
		Year
	}

	public static long DateDiff(DateInterval intervalType, DateTime dateOne, DateTime dateTwo)
	{
		switch (intervalType)
		{
			case DateInterval.Day:
			case DateInterval.DayOfYear:
				TimeSpan spanForDays = dateTwo - dateOne;
				return (long)spanForDays.TotalDays;
			case DateInterval.Hour:
				TimeSpan spanForHours = dateTwo - dateOne;
				return (long)spanForHours.TotalHours;
			case DateInterval.Minute:
				TimeSpan spanForMinutes = dateTwo - dateOne;
				return (long)spanForMinutes.TotalMinutes;
			case DateInterval.Month:
				return ((dateTwo.Year - dateOne.Year) * 12) + (dateTwo.Month - dateOne.Month);
			case DateInterval.Quarter:
				long dateOneQuarter = (long)Math.Ceiling(dateOne.Month / 3.0);
				long dateTwoQuarter = (long)Math.Ceiling(dateTwo.Month / 3.0);
				return (4 * (dateTwo.Year - dateOne.Year)) + dateTwoQuarter - dateOneQuarter;
			case DateInterval.Second:
				TimeSpan spanForSeconds = dateTwo - dateOne;
				return (long)spanForSeconds.TotalSeconds;
			case DateInterval.Weekday:
				TimeSpan spanForWeekdays = dateTwo - dateOne;
				return (long)(spanForWeekdays.TotalDays / 7.0);
			case DateInterval.WeekOfYear:
				DateTime dateOneModified = dateOne;
				DateTime dateTwoModified = dateTwo;
				while (dateTwoModified.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
				{
					dateTwoModified = dateTwoModified.AddDays(-1);
				}
				while (dateOneModified.DayOfWeek != DateTimeFormatInfo.CurrentInfo.FirstDayOfWeek)
				{
					dateOneModified = dateOneModified.AddDays(-1);
				}
				TimeSpan spanForWeekOfYear = dateTwoModified - dateOneModified;
				return (long)(spanForWeekOfYear.TotalDays / 7.0);
			case DateInterval.Year:
				return dateTwo.Year - dateOne.Year;
			default:
				return 0;
		}
	}
}";

	/// <summary>
	/// Left and Right return the whole string when length reaches its size, so Left("abc", 5) is
	/// "abc". Mid is 1-based and clips to what is left: for Mid("abcdef", 3, 10), available is 6 -
	/// 3 + 1 = 4, which gives "cdef". A null expression gives "" except in Replace, which returns
	/// null for a null or empty expression, and treats a null replacement as "".
	/// </summary>
	internal static readonly string VBStringsClassText = Header("The methods in this class replicate the behavior of the VB functions Left, Right, Mid and Replace.") + @"// ----------------------------------------------------------------------------------------
using System;

public static class VBStrings
{
	public static string Left(string expression, int length)
	{
		if (length < 0)
			throw new ArgumentException(""Argument 'Length' must be greater or equal to zero."");
		if (length == 0 || expression == null)
			return """";
		if (length >= expression.Length)
			return expression;
		return expression.Substring(0, length);
	}

	public static string Right(string expression, int length)
	{
		if (length < 0)
			throw new ArgumentException(""Argument 'Length' must be greater or equal to zero."");
		if (length == 0 || expression == null)
			return """";
		if (length >= expression.Length)
			return expression;
		return expression.Substring(expression.Length - length);
	}

	public static string Mid(string expression, int start)
	{
		if (start <= 0)
			throw new ArgumentException(""Argument 'Start' must be greater than zero."");
		if (expression == null || start > expression.Length)
			return """";
		return expression.Substring(start - 1);
	}

	public static string Mid(string expression, int start, int length)
	{
		if (start <= 0)
			throw new ArgumentException(""Argument 'Start' must be greater than zero."");
		if (length < 0)
			throw new ArgumentException(""Argument 'Length' must be greater or equal to zero."");
		if (length == 0 || expression == null || start > expression.Length)
			return """";
		int available = expression.Length - start + 1;
		return expression.Substring(start - 1, length < available ? length : available);
	}

	public static string Replace(string expression, string find, string replacement)
	{
		if (string.IsNullOrEmpty(expression))
			return null;
		if (string.IsNullOrEmpty(find))
			return expression;
		return expression.Replace(find, replacement ?? """");
	}
}";

	internal static readonly string VBCastingClassText = Header("The methods in this class replicate the behavior of the VB numeric conversion functions.") + @"// ----------------------------------------------------------------------------------------
using System;
using System.Globalization;

public static class VBCasting
{
	// VB converts True to -1, parses strings in the current culture, and rounds halves to even.
	private static double ToDouble(object expression)
	{
		if (expression == null)
			return 0;
		if (expression is bool)
			return (bool)expression ? -1 : 0;
		string text = expression as string;
		if (text != null)
			return double.Parse(text, NumberStyles.Any, CultureInfo.CurrentCulture);
		return Convert.ToDouble(expression, CultureInfo.CurrentCulture);
	}

	public static double CDbl(object expression)
	{
		return ToDouble(expression);
	}

	public static float CSng(object expression)
	{
		return Convert.ToSingle(ToDouble(expression));
	}

	public static short CShort(object expression)
	{
		return Convert.ToInt16(ToDouble(expression));
	}

	public static int CInt(object expression)
	{
		return Convert.ToInt32(ToDouble(expression));
	}

	public static long CLng(object expression)
	{
		return Convert.ToInt64(ToDouble(expression));
	}

	public static ushort CUShort(object expression)
	{
		return Convert.ToUInt16(ToDouble(expression));
	}

	public static uint CUInt(object expression)
	{
		return Convert.ToUInt32(ToDouble(expression));
	}

	public static ulong CULng(object expression)
	{
		return Convert.ToUInt64(ToDouble(expression));
	}

	public static byte CByte(object expression)
	{
		return Convert.ToByte(ToDouble(expression));
	}

	public static sbyte CSByte(object expression)
	{
		return Convert.ToSByte(ToDouble(expression));
	}
}";

	/// <summary>
	/// Val drops blanks first, so " 12 3.4e2xyz" becomes "123.4e2xyz" and is read as "123.4E2" up
	/// to the 'x', giving 12340. A sign is kept only at the start or right after the exponent mark.
	/// A trailing exponent mark or sign is trimmed, so "1e" gives 1. "&amp;HFF" gives 255. "&amp;H"
	/// alone is too short for the radix branch, and the decimal loop stops at '&amp;', giving 0.
	/// IsNumeric parses strings in the current culture. Boxed numbers and bools count as numeric,
	/// while chars, DateTimes and any other objects do not.
	/// </summary>
	internal static readonly string NumericHelperClassText = Header("The methods in this class replicate the behavior of Val and IsNumeric.") + @"// ----------------------------------------------------------------------------------------
using System;
using System.Globalization;
using System.Text;

public static class NumericHelper
{
	// Val ignores blanks, reads &H and &O prefixes, and stops at the first character that
	// cannot continue the number.
	public static double Val(string expression)
	{
		if (expression == null)
			return 0;
		string text = expression.Replace("" "", """").Replace(""\t"", """").Replace(""\r"", """").Replace(""\n"", """");
		if (text.Length > 2 && text[0] == '&' && (text[1] == 'H' || text[1] == 'h' || text[1] == 'O' || text[1] == 'o'))
		{
			int radix = (text[1] == 'H' || text[1] == 'h') ? 16 : 8;
			string validDigits = radix == 16 ? ""0123456789ABCDEFabcdef"" : ""01234567"";
			int end = 2;
			while (end < text.Length && validDigits.IndexOf(text[end]) > -1)
				end++;
			return end == 2 ? 0 : Convert.ToInt64(text.Substring(2, end - 2), radix);
		}
		StringBuilder number = new StringBuilder();
		bool hasDigit = false, hasDot = false, hasExponent = false;
		foreach (char c in text)
		{
			if (char.IsDigit(c))
			{
				number.Append(c);
				hasDigit = true;
			}
			else if ((c == '+' || c == '-') && (number.Length == 0 || number[number.Length - 1] == 'E'))
				number.Append(c);
			else if (c == '.' && !hasDot && !hasExponent)
			{
				number.Append(c);
				hasDot = true;
			}
			else if ((c == 'E' || c == 'e' || c == 'D' || c == 'd') && hasDigit && !hasExponent)
			{
				number.Append('E');
				hasExponent = true;
			}
			else
				break;
		}
		string result = number.ToString().TrimEnd('E', '+', '-');
		double value;
		if (double.TryParse(result, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			return value;
		return 0;
	}

	public static bool IsNumeric(object expression)
	{
		if (expression == null || expression is char || expression is DateTime)
			return false;
		string text = expression as string;
		if (text != null)
		{
			double value;
			return double.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out value);
		}
		return expression is bool || expression is byte || expression is sbyte || expression is short || expression is ushort || expression is int || expression is uint || expression is long || expression is ulong || expression is float || expression is double || expression is decimal;
	}
}";

	/// <summary>
	/// CommandLineArgs drops element 0 of GetCommandLineArgs. LSet and RSet cut to length or pad:
	/// LSet("ab", 4) is "ab  ", RSet("ab", 4) is "  ab", and LSet("abcdef", 3) is "abc". The
	/// three-argument MidStatement passes int.MaxValue, so only the insert and the room left in
	/// target limit the count. For target "abcdef", start 2, insert "XYZ" and length 2, count is
	/// min(2, 3, 5) = 2, giving "aXYdef".
	/// </summary>
	internal static readonly string ConversionHelperClassText = Header("The members of this class replicate the behavior of My.Application.CommandLineArgs, LSet, RSet, StrReverse and the Mid statement.") + @"// ----------------------------------------------------------------------------------------
using System;
using System.Collections.ObjectModel;

public static class ConversionHelper
{
	// The command line arguments without the program's own path.
	public static ReadOnlyCollection<string> CommandLineArgs
	{
		get
		{
			string[] arguments = Environment.GetCommandLineArgs();
			string[] withoutProgram = new string[arguments.Length > 0 ? arguments.Length - 1 : 0];
			Array.Copy(arguments, 1, withoutProgram, 0, withoutProgram.Length);
			return new ReadOnlyCollection<string>(withoutProgram);
		}
	}

	public static string LSet(string source, int length)
	{
		if (source == null)
			source = """";
		return length <= source.Length ? source.Substring(0, length) : source.PadRight(length);
	}

	public static string RSet(string source, int length)
	{
		if (source == null)
			source = """";
		return length <= source.Length ? source.Substring(0, length) : source.PadLeft(length);
	}

	public static string StrReverse(string expression)
	{
		if (string.IsNullOrEmpty(expression))
			return """";
		char[] characters = expression.ToCharArray();
		Array.Reverse(characters);
		return new string(characters);
	}

	public static void MidStatement(ref string target, int start, string insert)
	{
		MidStatement(ref target, start, insert, int.MaxValue);
	}

	// Characters of target from position start (1-based) are overwritten by insert, never
	// changing the length of target.
	public static void MidStatement(ref string target, int start, string insert, int length)
	{
		if (target == null)
			throw new ArgumentNullException(""target"");
		if (start <= 0 || start > target.Length)
			throw new ArgumentException(""Argument 'Start' is not valid."");
		if (length < 0)
			throw new ArgumentException(""Argument 'Length' must be greater or equal to zero."");
		if (insert == null)
			insert = """";
		int count = Math.Min(Math.Min(length, insert.Length), target.Length - start + 1);
		target = target.Substring(0, start - 1) + insert.Substring(0, count) + target.Substring(start - 1 + count);
	}
}";

	/// <summary>
	/// Keys are kept in a list parallel to the items, with null for items added without a key, so
	/// every insert and remove changes both lists at the same index. Keys match without regard to
	/// case, and adding a key that already exists in any case throws. Before and after are resolved
	/// through IndexOf, so each may be a 1-based position or a key. Enumeration yields the items
	/// only.
	/// </summary>
	internal static readonly string VBCollectionClassText = Header("This class replicates the behavior of the VB Collection: items are numbered from 1 and may have a key.") + @"// ----------------------------------------------------------------------------------------
using System;
using System.Collections;
using System.Collections.Generic;

public class Collection : IEnumerable
{
	private readonly List<object> items = new List<object>();
	private readonly List<string> keys = new List<string>();

	public int Count
	{
		get
		{
			return items.Count;
		}
	}

	public void Add(object item, string key = null, object before = null, object after = null)
	{
		if (key != null && Contains(key))
			throw new ArgumentException(""Add failed. Duplicate key value supplied."");
		int index = items.Count;
		if (before != null)
			index = IndexOf(before);
		else if (after != null)
			index = IndexOf(after) + 1;
		items.Insert(index, item);
		keys.Insert(index, key);
	}

	public object this[int index]
	{
		get
		{
			return items[IndexOf(index)];
		}
	}

	public object this[string key]
	{
		get
		{
			return items[IndexOf(key)];
		}
	}

	public bool Contains(string key)
	{
		return keys.FindIndex(k => k != null && string.Equals(k, key, StringComparison.OrdinalIgnoreCase)) > -1;
	}

	public void Remove(int index)
	{
		int i = IndexOf(index);
		items.RemoveAt(i);
		keys.RemoveAt(i);
	}

	public void Remove(string key)
	{
		int i = IndexOf(key);
		items.RemoveAt(i);
		keys.RemoveAt(i);
	}

	public void Clear()
	{
		items.Clear();
		keys.Clear();
	}

	public IEnumerator GetEnumerator()
	{
		return items.GetEnumerator();
	}

	// A position (from 1) or a key, as VB accepts either.
	private int IndexOf(object indexOrKey)
	{
		string key = indexOrKey as string;
		if (key != null)
		{
			int i = keys.FindIndex(k => k != null && string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
			if (i == -1)
				throw new ArgumentException(""Argument 'Key' is not valid."");
			return i;
		}
		int position = Convert.ToInt32(indexOrKey);
		if (position < 1 || position > items.Count)
			throw new IndexOutOfRangeException(""Collection index must be in the range 1 to the size of the collection."");
		return position - 1;
	}
}";

	/// <summary>
	/// Every property forwards to one Microsoft.VisualBasic.Devices.Computer, created when the
	/// emitted class is first used. The converted project therefore needs references to
	/// Microsoft.VisualBasic and System.Windows.Forms.
	/// </summary>
	internal static readonly string MyComputerClassText = Header("This class replicates My.Computer for the members the conversion leaves as they are.") + @"// ----------------------------------------------------------------------------------------
namespace My
{
	internal static class Computer
	{
		private static readonly Microsoft.VisualBasic.Devices.Computer computer = new Microsoft.VisualBasic.Devices.Computer();

		internal static Microsoft.VisualBasic.Devices.Audio Audio
		{
			get { return computer.Audio; }
		}

		internal static Microsoft.VisualBasic.MyServices.ClipboardProxy Clipboard
		{
			get { return computer.Clipboard; }
		}

		internal static Microsoft.VisualBasic.Devices.Clock Clock
		{
			get { return computer.Clock; }
		}

		internal static Microsoft.VisualBasic.MyServices.FileSystemProxy FileSystem
		{
			get { return computer.FileSystem; }
		}

		internal static Microsoft.VisualBasic.Devices.ComputerInfo Info
		{
			get { return computer.Info; }
		}

		internal static Microsoft.VisualBasic.Devices.Keyboard Keyboard
		{
			get { return computer.Keyboard; }
		}

		internal static Microsoft.VisualBasic.Devices.Mouse Mouse
		{
			get { return computer.Mouse; }
		}

		internal static string Name
		{
			get { return computer.Name; }
		}

		internal static Microsoft.VisualBasic.Devices.Network Network
		{
			get { return computer.Network; }
		}

		internal static Microsoft.VisualBasic.Devices.Ports Ports
		{
			get { return computer.Ports; }
		}

		internal static Microsoft.VisualBasic.MyServices.RegistryProxy Registry
		{
			get { return computer.Registry; }
		}

		internal static System.Windows.Forms.Screen Screen
		{
			get { return computer.Screen; }
		}
	}
}";

	/// <summary>
	/// Application returns the instance that ThreadSafeObjectProvider keeps for the calling thread.
	/// This text declares WindowsFormsApplicationBase as the base class.
	/// </summary>
	internal static readonly string MyApplicationClassText = Header("This class replicates My.Application: the conversion writes My.Application members as My.MyApplication.Application.") + @"// ----------------------------------------------------------------------------------------
namespace My
{
	internal partial class MyApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
	{
		private static readonly ThreadSafeObjectProvider<MyApplication> provider = new ThreadSafeObjectProvider<MyApplication>();

		internal static MyApplication Application
		{
			get { return provider.GetInstance; }
		}
	}
}";

	/// <summary>
	/// This part names no base class, so it joins a My.MyApplication that the project declares
	/// elsewhere, and that declaration keeps its own base class.
	/// </summary>
	internal static readonly string MyApplicationPartialClassText = Header("This part adds the Application member to the project's own My.MyApplication class.") + @"// ----------------------------------------------------------------------------------------
namespace My
{
	internal partial class MyApplication
	{
		private static readonly ThreadSafeObjectProvider<MyApplication> provider = new ThreadSafeObjectProvider<MyApplication>();

		internal static MyApplication Application
		{
			get { return provider.GetInstance; }
		}
	}
}";

	/// <summary>
	/// Because the field is [ThreadStatic] and static, there is one instance for each thread and
	/// each closed type T, shared by every provider of that T. It is created on the first get in
	/// each thread, using the new() constraint.
	/// </summary>
	internal static readonly string ThreadSafeObjectProviderClassText = Header("This class replicates the VB ThreadSafeObjectProvider: one instance of T for each thread.") + @"// ----------------------------------------------------------------------------------------
using System;

internal sealed class ThreadSafeObjectProvider<T> where T : new()
{
	[ThreadStatic]
	private static T instance;

	internal T GetInstance
	{
		get
		{
			if (instance == null)
				instance = new T();
			return instance;
		}
	}
}";
}
