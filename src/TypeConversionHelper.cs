using System;

internal static class TypeConversionHelper
{
	internal static void AddLambdaCast(ref string expression, out bool changed)
	{
		changed = false;

		if (_g1228.Copyright_LorriVik_g1230(expression.TrimStart(null), '('))
		{
			int openIndex = _g1228._g1236(expression, '(');
			int closeIndex = _g123._g128(expression, openIndex, _g122.Round);

			if (closeIndex > -1 && closeIndex + 1 < expression.Length && _g1228._g1232(expression.Substring(closeIndex + 1).TrimStart(null), "=>"))
			{
				int arrowIndex = _g1228._g1234(expression, "=>", closeIndex + 1);
				string body = _g844.Copyright_LorriVik_g880(expression, arrowIndex + 1, _g843.None);
				if (body.Length > 0)
				{
					Copyright_LorriVik_g2295 signature = _g2322.Copyright_LorriVik_g835(body);
					if (signature != null)
					{
						// Func is chosen when signature._g499 is set and then takes _g1817 as its
						// last type argument. Each of the _g503 parameters adds its three
						// concatenated parts, so one parameter p and return r give (System.Func<p,
						// r>).
						string cast = "(" + (signature._g499 ? "System.Func" : "System.Action");

						if (!signature._g499 && signature._g503 == 0)
						{
							cast += ")";
							return;
						}
						cast += "<";
						int index;
						for (index = 0; index < signature._g503; index++)
						{
							if (index > 0)
							{
								cast += ", ";
							}
							cast += signature.Copyright_LorriVik_g705[index].Copyright_LorriVik_g1425 + signature.Copyright_LorriVik_g705[index]._g714 + signature.Copyright_LorriVik_g705[index]._g1024;
						}
						if (signature._g499)
						{
							if (signature._g503 > 0)
							{
								cast += ", ";
							}
							cast += signature._g1817.Copyright_LorriVik_g1425 + signature._g1817._g2249 + signature._g1817._g1024;
						}
						cast += ">)";

						// The closing bracket goes in after the body first, so the earlier
						// openIndex stays valid. Inserting "(" and then the cast at the same index
						// puts the cast in front: (x) => x + 1 becomes CAST((x) => x + 1).
						int bodyIndex = _g1228._g1234(expression, body, arrowIndex + 1);
						int bodyEnd = bodyIndex + body.Length;
						expression = expression.Insert(bodyEnd, ")");

						// Add parenthesis for cast
						expression = expression.Insert(openIndex, "(");
						expression = expression.Insert(openIndex, cast);
						changed = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// A non-nullable _g2057._g2244 becomes 0M, and trimmed text that _g596._g597 accepts gets an M
	/// suffix; both happen before the flag checks. A String source is passed trimmed to ToDecimal,
	/// while Object, Double and Float sources are passed as written. Other kinds are left alone.
	/// </summary>
	internal static void ConvertToDecimal(ref string expression, bool isNullable, out bool changed)
	{
		changed = false;

		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "0M";
			changed = true;
			return;
		}

		if (_g596._g597(expression.Trim()))
		{
			expression = expression.Trim() + "M";
			changed = true;
			return;
		}


		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (_g1852._g1873)
		{
			return;
		}


		_g899 sourceKind = _g903._g947(expression);

		if (sourceKind == _g899.String)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDecimal(" + expression.Trim() + ")";
			changed = true;
			return;
		}
		else if (sourceKind == _g899.Object || sourceKind == _g899.Double || sourceKind == _g899.Float)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDecimal(" + expression + ")";
			changed = true;
		}
	}

	internal static void ConvertToIntegral(ref string expression, string targetType, bool isExplicitCast, bool skipNumericCheck, bool isNullable, out bool changed)
	{
		changed = false;

		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "0";
			changed = true;
			return;
		}


		_g899 targetKind = _g903._g941(targetType);



		if (_g1852._g1873)
		{
			return;
		}

		if (_g1888._g116(expression))
		{
			if (_g844._g886(expression))
			{
				expression = "(" + targetType + ")(" + expression + ")";
			}
			else
			{
				expression = "(" + targetType + ")" + expression;
			}
			changed = true;
			return;
		}



		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		_g899 sourceKind = _g903._g947(expression);
		if (sourceKind == _g899.Boolean)
		{
			// Exact, untrimmed true and false become -1 and 0, and any other boolean becomes a
			// conditional. That conditional is an int, so every target except Int and Long needs
			// an outer cast: a short target gives (short)(b ? -1 : 0).
			if (expression == "true")
			{
				expression = "-1";
			}
			else if (expression == "false")
			{
				expression = "0";
			}
			else
			{
				if (_g844._g886(expression))
				{
					expression = "(" + expression + ") ? -1 : 0";
				}
				else
				{
					expression = expression + " ? -1 : 0";
				}

				if (targetKind != _g899.Int && targetKind != _g899.Long)
				{
					expression = "(" + targetType + ")(" + expression + ")";
				}
			}
			changed = true;
		}
		else if (sourceKind == _g899.Object)
		{
			// Object and String sources call the member name that _g1101._g1138 returns for the
			// target kind. An empty name leaves the text as written, but changed is still set.
			string objectConverter = _g1101._g1138(targetKind);
			if (objectConverter.Length > 0)
			{
				expression = objectConverter + "(" + expression + ")";
			}
			changed = true;
		}
		else if (sourceKind == _g899.String)
		{
			string stringConverter = _g1101._g1138(targetKind);
			if (stringConverter.Length > 0)
			{
				expression = stringConverter + "(" + expression.Trim() + ")";
			}
			changed = true;
		}
		else if (sourceKind == _g899.Double || sourceKind == _g899.Float || sourceKind == _g899.Decimal)
		{
			// Floating sources get the converter only when isExplicitCast is false.
			if (!isExplicitCast)
			{
				string floatingConverter = _g1101._g1138(targetKind);
				if (floatingConverter.Length > 0)
				{
					expression = floatingConverter + "(" + expression + ")";
					changed = true;
				}
			}
		}
		else if (_g903._g928(sourceKind) || _g903._g929(sourceKind))
		{
			if (_g844._g886(expression))
			{
				expression = "(" + targetType + ")(" + expression + ")";
			}
			else
			{
				expression = "(" + targetType + ")" + expression;
			}
			changed = true;
		}
		else if (!skipNumericCheck && _g903._g919(sourceKind))
		{
			if (targetKind == _g899.None)
			{
				return;
			}

			_g899 literalKind;
			bool needsCast;
			if (_g596.Copyright_LorriVik_g600(expression, out literalKind, out needsCast))
			{
				if (isExplicitCast)
				{
					return;
				}
				else
				{
					if (!needsCast)
					{
						return;
					}
				}
			}

			bool addCast = false;
			// Under an explicit cast, a cast is added only between UnsignedLong and Int, Long or
			// Short, in either direction (Int into UnsignedLong, for example). Without one, it is
			// added whenever _g903._g948 rejects the pair.
			if (isExplicitCast)
			{
				if ((targetKind == _g899.UnsignedLong && (sourceKind == _g899.Int || sourceKind == _g899.Long || sourceKind == _g899.Short)) || (sourceKind == _g899.UnsignedLong && (targetKind == _g899.Int || targetKind == _g899.Long || targetKind == _g899.Short)))
				{
					addCast = true;
				}
			}
			else
			{
				addCast = !_g903._g948(sourceKind, targetKind);
			}

			if (addCast)
			{
				if (_g844._g886(expression))
				{
					expression = "(" + targetType + ")(" + expression + ")";
				}
				else
				{
					expression = "(" + targetType + ")" + expression;
				}
				changed = true;
			}
		}
	}

	internal static void ConvertToEnum(ref string expression, string targetType, bool isNullable, out bool changed)
	{
		changed = false;
		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "0";
			changed = true;
			return;
		}
		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (_g1852._g1873)
		{
			return;
		}

		// In C# the literal 0 converts implicitly to any enum, so it stays bare; other text that
		// _g903._g924 accepts is cast.
		if (_g903._g924(expression))
		{
			if (expression.Trim() == "0")
			{
				changed = false;
				return;
			}
			else
			{
				if (_g844._g886(expression))
				{
					expression = "(" + targetType + ")(" + expression + ")";
				}
				else
				{
					expression = "(" + targetType + ")" + expression;
				}
				changed = true;
				return;
			}
		}
		else if (!expression.Contains(_g446._g451(targetType) + "."))
		{
			_g899 sourceKind = _g903._g947(expression);

			if (sourceKind == _g899.String)
			{
				expression = "(" + targetType + ")" + _g292._g299(_g291._g1828) + ".ToInt32(" + expression + ")";
				changed = true;
				return;
			}
			else if (sourceKind == _g899.Object)
			{
				if (_g844._g886(expression))
				{
					expression = "(" + targetType + ")(" + expression + ")";
				}
				else
				{
					expression = "(" + targetType + ")" + expression;
				}
				changed = true;
			}
		}
	}

	internal static void ConvertToString(ref string expression, bool convertBoolean, bool unusedFlag, out bool changed)
	{
		changed = false;

		// _g2057._g2244 is kept as it is here; no default is substituted.
		if (expression.Trim() == _g2057._g2244)
		{
			return;
		}


		_g899 sourceKind;
		string typeName;
		string typeModifier;
		string typeSuffix;

		if (_g903._g118(expression, true, out typeName, out typeModifier, out typeSuffix))
		{
			sourceKind = _g903._g941(typeName);
		}
		else
		{
			sourceKind = _g899.None;
		}

		// A Char whose _g903._g118 suffix is non-empty is wrapped in new string(...), even when
		// _g1852._g1873 is set.
		if (sourceKind == _g899.Char && typeSuffix.Length > 0)
		{
			expression = "new string(" + expression + ")";
			changed = true;
			return;
		}

		if (_g1852._g1873)
		{
			return;
		}

		if (sourceKind == _g899.Object)
		{
			if (_g1101.Copyright_LorriVik_g1105)
			{
				return;
			}


			if (_g844._g886(expression))
			{
				expression = "(" + expression + ").ToString()";
			}
			else
			{
				expression = expression + ".ToString()";
			}
			changed = true;
			return;
		}


		if (sourceKind == _g899.Boolean)
		{
			if (_g1101.Copyright_LorriVik_g1105)
			{
				return;
			}

			if (convertBoolean)
			{
				expression = expression + ".ToString()";
				changed = true;
			}
			return;
		}


		if (_g903._g932(sourceKind))
		{
			if (_g1101.Copyright_LorriVik_g1105)
			{
				return;
			}

			if (_g596._g598(expression))
			{
				expression = expression + ".ToString()";
			}
			else if (_g844._g886(expression))
			{
				expression = "(" + expression + ").ToString()";
			}
			else
			{
				expression = expression + ".ToString()";
			}
			changed = true;
			return;
		}


		// Text that _g1888._g116 accepts is cast to int before ToString: ((int)e).ToString().
		if (_g1888._g116(expression))
		{
			if (_g1101.Copyright_LorriVik_g1105)
			{
				return;
			}

			expression = "((int)" + expression + ").ToString()";
			changed = true;
			return;
		}


		// The text is split at '+' by _g1238._g1272, each part is classified, and the parts are
		// rebuilt with " + " between them. Any of these abandons the rewrite: an unknown part, a
		// Char and a String in either order, a String after two adjacent numerics, or two adjacent
		// numerics after a String. C# adds a and b in a + b + "s" before it concatenates.
		bool allNumeric = true;
		bool hasNumeric = false;
		bool hasAdjacentNumerics = false;
		bool hasString = false;
		bool hasChar = false;

		string result = "";
		string[] parts = _g1238._g1272(expression, '+', false);

		for (int index = 0; index < parts.Length; index++)
		{
			if (index > 0)
			{
				result += " + ";
			}

			string part = parts[index].Trim();
			_g899 partKind = _g903._g947(part);

			// Char parts get .ToString(), in parentheses when _g844._g886 says so, unless
			// _g1238._g1252 accepts the part.
			if (partKind == _g899.Char)
			{
				hasChar = true;
				allNumeric = false;
				if (hasString)
				{
					return;
				}
				if (_g1238._g1252(part))
				{
					result = result + part + ".ToString()";
				}
				else if (_g844._g886(part))
				{
					result = result + "(" + part + ").ToString()";
				}
				else
				{
					result = result + part + ".ToString()";
				}

			}
			else if (partKind == _g899.String)
			{
				if (hasChar)
				{
					return;
				}

				if (hasAdjacentNumerics)
				{
					return;
				}
				hasString = true;
				hasNumeric = false;
				allNumeric = false;
				result += part;
			}
			else if (_g903._g932(partKind))
			{
				if (hasNumeric)
				{
					if (hasString)
					{
						return;
					}
					hasAdjacentNumerics = true;
				}
				else
				{
					hasNumeric = true;
				}

				result += part;
			}
			else
			{
				return;
			}
		}

		// An all-numeric chain needs one ToString. A single part gets .ToString() appended, and
		// several parts go whole into the To call, so a + b becomes X.ToString(a + b).
		if (allNumeric)
		{
			if (_g1101.Copyright_LorriVik_g1105)
			{
				return;
			}

			if (parts.Length == 1)
			{
				if (_g596._g598(expression))
				{
					expression = expression + ".ToString()";
				}
				else if (_g844._g886(expression))
				{
					expression = "(" + expression + ").ToString()";
				}
				else
				{
					expression = expression + ".ToString()";
				}
			}
			else
			{
				expression = _g292._g299(_g291._g1828) + ".ToString(" + expression + ")";
			}
			changed = true;
			return;
		}

		// Mixed chains are replaced only when the rebuilt text differs, and respacing alone can
		// cause that: "id"+n becomes "id" + n.
		if (expression != result)
		{
			expression = result;
			changed = true;
		}
	}

	internal static void ConvertToSingle(ref string expression, bool isNullable, out bool changed)
	{
		changed = false;
		string trimmed = expression.Trim();

		if (!isNullable && trimmed == _g2057._g2244)
		{
			expression = "0F";
			changed = true;
			return;
		}

		if (_g596._g597(trimmed))
		{
			expression = trimmed + "F";
			changed = true;
			return;
		}

		if (_g1852._g1873)
		{
			return;
		}


		_g899 sourceKind = _g903._g947(trimmed);

		if (sourceKind == _g899.Double || sourceKind == _g899.Decimal)
		{
			if (_g844._g886(expression))
			{
				expression = "(float)(" + expression + ")";
			}
			else
			{
				expression = "(float)" + expression;
			}
			changed = true;
			return;
		}

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (sourceKind == _g899.Object)
		{
			expression = _g292._g299(_g291._g1828) + ".ToSingle(" + trimmed + ")";
			changed = true;
		}
		else if (sourceKind == _g899.String)
		{
			expression = _g292._g299(_g291._g1828) + ".ToSingle(" + trimmed + ")";
			changed = true;
		}
	}

	internal static void ConvertToDouble(ref string expression, bool isNullable, out bool changed)
	{
		changed = false;
		string trimmed = expression.Trim();

		if (!isNullable && trimmed == _g2057._g2244)
		{
			expression = "0";
			changed = true;
			return;
		}


		if (_g1852._g1873)
		{
			return;
		}

		_g899 sourceKind = _g903._g947(trimmed);
		if (sourceKind == _g899.Decimal)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDouble(" + trimmed + ")";
			changed = true;
			return;
		}

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (sourceKind == _g899.Object)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDouble(" + trimmed + ")";
			changed = true;
		}
		else if (sourceKind == _g899.String)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDouble(" + trimmed + ")";
			changed = true;
		}
	}

	internal static void ConvertToChar(ref string expression, bool isNullable, out bool changed)
	{
		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "\"\\0\"c";
			changed = true;
			return;
		}

		// Text that _g1238._g1253 accepts gets a c suffix unless it already ends in c or C,
		// ignoring trailing blanks. This method checks neither flag.
		if (_g1238._g1253(expression) && !_g1228._g1231(expression.TrimEnd(null), 'c') && !_g1228._g1231(expression.TrimEnd(null), 'C'))
		{
			expression = expression + "c";
			changed = true;
			return;
		}

		changed = false;
	}

	internal static void ConvertToBoolean(ref string expression, out bool changed)
	{
		changed = false;

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (expression.Trim() == "0")
		{
			expression = "false";
			changed = true;
			return;
		}

		if (_g596.Copyright_LorriVik_g600(expression))
		{
			expression = "true";
			changed = true;
			return;
		}

		// Text with no | or & found by _g1238._g1274, and accepted by _g903._g924, is compared
		// with zero: n becomes n != 0.
		if (_g1238._g1274(expression, '|', 0) == -1 && _g1238._g1274(expression, '&', 0) == -1)
		{
			if (_g903._g924(expression))
			{
				if (_g844._g886(expression))
				{
					expression = "(" + expression + ") != 0";
				}
				else
				{
					expression = expression + " != 0";
				}
				changed = true;
			}
		}
	}

	internal static void ConvertToDateTime(ref string expression, out bool changed)
	{
		changed = false;

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}

		if (_g1852._g1873)
		{
			return;
		}

		_g899 sourceKind = _g903._g947(expression.Trim());
		// String and Object sources are wrapped in ToDateTime with their untrimmed text.
		if (sourceKind == _g899.String || sourceKind == _g899.Object)
		{
			expression = _g292._g299(_g291._g1828) + ".ToDateTime(" + expression + ")";
			changed = true;
		}
	}

	internal static void ConvertToIntPtr(ref string expression, bool isNullable, out bool changed)
	{
		changed = false;

		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "System.IntPtr.Zero";
			changed = true;
			return;
		}

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}


		if (_g1852._g1873)
		{
			return;
		}

		// Text that _g903._g916 accepts gets a bare cast prefix, without the parentheses check the
		// other methods make.
		if (_g903._g916(expression))
		{
			expression = "(System.IntPtr)" + expression;
			changed = true;
		}
	}

	internal static void ConvertToUIntPtr(ref string expression, bool isNullable, out bool changed)
	{
		changed = false;

		if (!isNullable && expression.Trim() == _g2057._g2244)
		{
			expression = "System.UIntPtr.Zero";
			changed = true;
			return;
		}

		if (_g1101.Copyright_LorriVik_g1105)
		{
			return;
		}


		if (_g1852._g1873)
		{
			return;
		}

		// Mirrors the IntPtr conversion, using System.UIntPtr in both rewrites.
		if (_g903._g916(expression))
		{
			expression = "(System.UIntPtr)" + expression;
			changed = true;
		}
	}
}
