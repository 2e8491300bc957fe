/*
 * Converts arbitrary objects to string, char, bool, the numeric types, DateTime and byte in the
 * manner of VB casts, and also returns the source text of the same conversions so it can be
 * emitted into converted output. Except for CDate and CByte, the conversions return a default
 * (empty string, '\0', false or 0) for null, DBNull, text that cannot be parsed or, where a range
 * is checked, an out-of-range value, instead of throwing. Numbers go through the value's text,
 * double.TryParse with NumberStyles.Any and the current culture. CDate and CByte have no guards,
 * so their parse errors reach the caller.
 */
using System;
using System.Globalization;

internal class VBCasts
{
	//prevent instancing by making constructor private
	private VBCasts()
	{
	}

	/// <summary>
	/// Null and DBNull give an empty string, and any exception thrown by the value's ToString is
	/// also turned into an empty string.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static string CStr(object oValue)
	{
		try
		{
			// System.Convert.IsDBNull makes a database null convert the same way as a plain null.
			if (oValue == null || System.Convert.IsDBNull(oValue))
				return string.Empty;
			else
				return oValue.ToString();
		}
		catch
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Works on the value's text and accepts exactly one character: "A" gives 'A', while "AB", an
	/// empty string or the number 65 (text "65") give '\0'.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static char CChar(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				return '\0';
			else
			{
				char[] CharArray = oValue.ToString().ToCharArray();
				if (CharArray.Length == 1)
					return CharArray[0];
				else
					return '\0';
			}
		}
		catch
		{
			return '\0';
		}
	}

	/// <summary>
	/// Only text equal to true, ignoring case, gives true. The bool true (text True) passes, but 1,
	/// -1 or yes give false, as do null and DBNull.
	/// </summary>
	internal static bool CBool(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				return false;
			else if (oValue.ToString().ToLower() == "true")
				return true;
			else
				return false;
		}
		catch
		{
			return false;
		}
	}
	
	/// <summary>
	/// Parses the text as a double, tests it against the int range and then rounds with Math.Round,
	/// which sends halves to the even neighbour: 2.5 gives 2 and 3.5 gives 4. Because the range
	/// test runs before rounding, 2147483647.4 gives 2147483647, while 2147483647.6 gives 0 instead
	/// of overflowing.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static int CInt(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			// NumberStyles.Any also admits thousands separators, currency symbols, exponents and
			// parenthesised negatives as the current culture defines them. Under a culture that
			// groups with commas, "(1,200)" gives -1200 and "1e3" gives 1000.
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				if (dValue <= int.MaxValue && dValue >= int.MinValue)
					return (int)(System.Math.Round(dValue));
				else
					return 0;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// Same path as CInt but with the short range: 32767.4 gives 32767, and 32767.5 lies above
	/// short.MaxValue before rounding, so it gives 0.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static short CShort(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				if (dValue <= short.MaxValue && dValue >= short.MinValue)
					return (short)(System.Math.Round(dValue));
				else
					return 0;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// Same path as CInt but with the long range. Because the text passes through a double, large
	/// inputs keep only a double's precision, so 9007199254740993 comes back as 9007199254740992.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static long CLng(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				if (dValue <= long.MaxValue && dValue >= long.MinValue)
					return (long)(System.Math.Round(dValue));
				else
					return 0;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// No rounding is done: the parsed double is narrowed to float after the range check, so digits
	/// beyond float precision are lost, and a value such as 1e39, which is above float.MaxValue,
	/// gives 0.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static float CFloat(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				if (dValue <= float.MaxValue && dValue >= float.MinValue)
					return (float)(dValue);
				else
					return 0;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// The double is cast to decimal before the comparisons. A value outside the decimal range,
	/// such as 1e30, makes that cast throw OverflowException, and the catch returns 0. Digits
	/// beyond a double's precision are lost before the value reaches decimal.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static decimal CDec(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				if ((decimal)dValue <= decimal.MaxValue && (decimal)dValue >= decimal.MinValue)
					return (decimal)(dValue);
				else
					return 0;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}

	/// <summary>
	/// No range check is done: whatever double.TryParse produces is returned, and 0 comes back only
	/// for null, DBNull or text it cannot parse.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static double CDbl(object oValue)
	{
		try
		{
			if (oValue == null || System.Convert.IsDBNull(oValue))
				//default null to 0:
				return 0;

			string sString = oValue.ToString().Trim();

			double dValue=0;
			if (double.TryParse(sString, NumberStyles.Any, 
				CultureInfo.CurrentCulture, out dValue))
				return dValue;
			else
				return 0;
		}
		catch
		{
			return 0;
		}
	}
	
	/// <summary>
	/// No null or parse guard: null throws NullReferenceException and text that DateTime.Parse
	/// rejects throws FormatException, both reaching the caller. Parsing follows the current
	/// culture.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static System.DateTime CDate(object oValue)
	{
		string sString = oValue.ToString().Trim();
		return System.DateTime.Parse(sString);
	}

	/// <summary>
	/// Also unguarded: byte.Parse takes integer text in 0 to 255 only, so "256" throws
	/// OverflowException, "1.5" throws FormatException, and null throws NullReferenceException.
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	internal static byte CByte(object oValue)
	{
		string sString = oValue.ToString().Trim();
		return byte.Parse(sString);
	}

	//source text of this helper class, for adding to converted projects
	internal static string ClassText()
	{
		// The returned text holds the same method bodies as the conversions above, with quotes and
		// backslashes escaped, so a change to any conversion must be made in both places for the
		// emitted class to behave alike. Lines end with CR LF and are indented with tabs.
		return "using System;\r\n" +
			"using System.Globalization;\r\n" +
			"\r\n" +
			"/// <summary>\r\n" +
			"/// Summary description for VBCasts.\r\n" +
			"/// </summary>\r\n" +
			"internal class VBCasts\r\n" +
			"{\r\n" +
			"\t//prevent instancing by making constructor private\r\n" +
			"\tprivate VBCasts()\r\n" +
			"\t{\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static string CStr(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\treturn string.Empty;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn oValue.ToString();\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn string.Empty;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static char CChar(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\treturn '\\0';\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t{\r\n" +
			"\t\t\t\tchar[] CharArray = oValue.ToString().ToCharArray();\r\n" +
			"\t\t\t\tif (CharArray.Length == 1)\r\n" +
			"\t\t\t\t\treturn CharArray[0];\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn '\\0';\r\n" +
			"\t\t\t}\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn '\\0';\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static bool CBool(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\treturn false;\r\n" +
			"\t\t\telse if (oValue.ToString().ToLower() == \"true\")\r\n" +
			"\t\t\t\treturn true;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn false;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn false;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\t\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static int CInt(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\tif (dValue <= int.MaxValue && dValue >= int.MinValue)\r\n" +
			"\t\t\t\t\treturn (int)(System.Math.Round(dValue));\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn 0;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static short CShort(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\tif (dValue <= short.MaxValue && dValue >= short.MinValue)\r\n" +
			"\t\t\t\t\treturn (short)(System.Math.Round(dValue));\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn 0;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static long CLng(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\tif (dValue <= long.MaxValue && dValue >= long.MinValue)\r\n" +
			"\t\t\t\t\treturn (long)(System.Math.Round(dValue));\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn 0;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static float CFloat(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\tif (dValue <= float.MaxValue && dValue >= float.MinValue)\r\n" +
			"\t\t\t\t\treturn (float)(dValue);\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn 0;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static decimal CDec(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\tif ((decimal)dValue <= decimal.MaxValue && (decimal)dValue >= decimal.MinValue)\r\n" +
			"\t\t\t\t\treturn (decimal)(dValue);\r\n" +
			"\t\t\t\telse\r\n" +
			"\t\t\t\t\treturn 0;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static double CDbl(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\ttry\r\n" +
			"\t\t{\r\n" +
			"\t\t\tif (oValue == null || System.Convert.IsDBNull(oValue))\r\n" +
			"\t\t\t\t//default null to 0:\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\r\n" +
			"\t\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\r\n" +
			"\t\t\tdouble dValue=0;\r\n" +
			"\t\t\tif (double.TryParse(sString, NumberStyles.Any, \r\n" +
			"\t\t\t\tCultureInfo.CurrentCulture, out dValue))\r\n" +
			"\t\t\t\treturn dValue;\r\n" +
			"\t\t\telse\r\n" +
			"\t\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t\tcatch\r\n" +
			"\t\t{\r\n" +
			"\t\t\treturn 0;\r\n" +
			"\t\t}\r\n" +
			"\t}\r\n" +
			"\t\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static System.DateTime CDate(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\t\treturn System.DateTime.Parse(sString);\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"\t[System.Diagnostics.DebuggerHidden]\r\n" +
			"\tinternal static byte CByte(object oValue)\r\n" +
			"\t{\r\n" +
			"\t\tstring sString = oValue.ToString().Trim();\r\n" +
			"\t\treturn byte.Parse(sString);\r\n" +
			"\t}\r\n" +
			"\r\n" +
			"}\r\n";
	}

}
