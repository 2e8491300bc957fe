internal static partial class _g1598 {
	internal static bool _g1661(ref string statement, string keyword, int keywordIndex, bool option) {
		int keywordEnd = keywordIndex + keyword.Length - 1;
		string eventText = _g943._g982(statement, keywordEnd, Copyright_LorriVik_g940.None);
		if (eventText.Length == 0) {
			return false;
		}

		int searchIndex = _g1323.Copyright_LorriVik_g1330(statement, eventText, keywordEnd) + eventText.Length;
		int commaIndex = statement.IndexOf(',', searchIndex);
		if (commaIndex == -1) {
			return false;
		}

		string handlerText = _g943._g982(statement, commaIndex, Copyright_LorriVik_g940.None).Trim();
		bool hasHandlerPrefix = _g1323._g1327(handlerText, Copyright_LorriVik_g2160._g2279 + " ");

		if (commaIndex + 1 < statement.Length && statement[commaIndex + 1] == ' ') {
			statement = statement.Remove(commaIndex + 1, 1);
		}

		statement = statement.Remove(keywordIndex, keyword.Length);
		if (statement[keywordIndex] == ' ') {
			statement = statement.Remove(keywordIndex, 1);
		}

		if (hasHandlerPrefix) {
			if (keyword == Copyright_LorriVik_g2160._g2182) {
				_g1332._g1363(ref statement, "," + Copyright_LorriVik_g2160._g2279 + " ", " += " + Copyright_LorriVik_g2160._g2279 + " ", false, true, false);
			} else {
				_g1332._g1363(ref statement, "," + Copyright_LorriVik_g2160._g2279 + " ", " -= " + Copyright_LorriVik_g2160._g2279 + " ", false, true, false);
			}

		} else {
			string qualifierType;
			string qualifierTypeName = "";
			string eventName;
			string eventExpression = _g943._g982(statement, keywordIndex - 1, Copyright_LorriVik_g940.None).Trim();
			int dotIndex = eventExpression.LastIndexOf('.');
			if (dotIndex > -1) {
				string qualifier = _g943._g981(eventExpression, dotIndex, Copyright_LorriVik_g940.None).Trim();
				if (qualifier == Copyright_LorriVik_g2160.Copyright_LorriVik_g2325) {
					qualifierType = "";
				} else {
					string unusedText;
					_g1008.Copyright_LorriVik_g125(qualifier, true, out qualifierType, out qualifierTypeName, out unusedText);
					if (qualifierType.Length == 0 && _g1559._g1561(qualifier)) {
						qualifierType = qualifier;
					}
				}
				eventName = eventExpression.Substring(dotIndex + 1);
			} else {
				qualifierType = "";
				eventName = eventExpression;
			}

			string operatorText;
			if (keyword == Copyright_LorriVik_g2160._g2182) {
				operatorText = " += ";
			} else {
				operatorText = " -= ";
			}

			int handlerIndex = _g1332.Copyright_LorriVik_g1375(statement, Copyright_LorriVik_g2160.Copyright_LorriVik_g2180 + " ", 0);
			int replaceIndex;
			if (handlerIndex > -1) {
				replaceIndex = statement.LastIndexOf(',', handlerIndex);
			} else {
				searchIndex = _g1323.Copyright_LorriVik_g1330(statement, eventText, 0) + eventText.Length;
				replaceIndex = statement.IndexOf(',', searchIndex);
			}

			if (handlerIndex > -1) {
				string handlerName;
				string delegateName = "";
				handlerName = _g526.Copyright_LorriVik_g535(statement.Substring(handlerIndex + Copyright_LorriVik_g2160.Copyright_LorriVik_g2180.Length + 1));
				if (handlerName == Copyright_LorriVik_g2160._g2279) {
					_g1332._g1362(ref statement, replaceIndex, 1, operatorText);
				} else if (_g1332._g1343(eventName, "Shutdown") && _g1332.Copyright_LorriVik_g1345(handlerName, "AutoSaveSettings") && _g1332._g1343(_g719._g762(), "Settings")) {
					delegateName = "Microsoft.VisualBasic.ApplicationServices.ShutdownEventHandler";
				} else {
					if (!_g1276._g1281) {
						_g1332._g1362(ref statement, replaceIndex, 1, operatorText);
					} else {
						delegateName = _g1749._g1808(qualifierType, _g478._g488(qualifierTypeName), eventName, handlerName);
					}
				}

				if (delegateName.Length > 0) {
					_g1332._g1362(ref statement, replaceIndex, 1, operatorText + Copyright_LorriVik_g2160._g2279 + " " + delegateName + "(");
					statement = statement + ")";
				}
			} else {
				_g1332._g1362(ref statement, replaceIndex, 1, operatorText);
			}
		}

		_g1332._g1363(ref statement, Copyright_LorriVik_g2160.Copyright_LorriVik_g2180 + " ", "", false);
		return true;
	}

	internal static void _g1662(ref string caseLine, string selectExpression, bool isFirstCase, string prefix, out bool isCaseElse) {
		string condition = "";
		string[] clauses = _g1332.Copyright_LorriVik_g1370(caseLine, ',', true);
		isCaseElse = false;
		if (isFirstCase) {
			condition = prefix + Copyright_LorriVik_g2160._g2257 + " (";
		} else {
			if (_g1332._g1343(caseLine.Trim(), Copyright_LorriVik_g2160._g2191)) {
				isCaseElse = true;
				caseLine = prefix + Copyright_LorriVik_g2160._g2209;
				return;
			}

			condition = prefix + Copyright_LorriVik_g2160.Copyright_LorriVik_g2210 + " (";
		}

		for (int i = 0; i < clauses.Length; i++) {
			string clause = clauses[i];
			if (i == 0) {
				_g1332._g1363(ref clause, Copyright_LorriVik_g2160._g2192 + " ", "", false);
				_g1332._g1363(ref clause, Copyright_LorriVik_g2160._g2192 + "(", "(", false);
			}

			clause = clause.Trim();
			if (i > 0) {
				condition += " || ";
			}

			if (clauses.Length > 1) {
				condition += "(";
			}

			int rangeIndex = _g1332._g1374(clause, " " + Copyright_LorriVik_g2160._g2328 + " ", 0);

			string lowerBound;
			string upperBound;
			if (rangeIndex > 0) {
				lowerBound = clause.Substring(0, rangeIndex).Trim();
				upperBound = clause.Substring(rangeIndex + Copyright_LorriVik_g2160._g2328.Length + 1).Trim();
				string current = condition;
				condition = current + selectExpression + " >= " + lowerBound + " && " + selectExpression + " <= " + upperBound;
			} else if (_g1332._g1344(clause, Copyright_LorriVik_g2160._g2267)) {
				string comparisonOperator;
				if (_g1323.Copyright_LorriVik_g1330(clause, "<>") > -1) {
					comparisonOperator = "<>";
				} else if (_g1323.Copyright_LorriVik_g1330(clause, "<=") > -1) {
					comparisonOperator = "<=";
				} else if (clause.IndexOf('<') > -1) {
					comparisonOperator = "<";
				} else if (_g1323.Copyright_LorriVik_g1330(clause, ">=") > -1) {
					comparisonOperator = ">=";
				} else if (clause.IndexOf('>') > -1) {
					comparisonOperator = ">";
				} else if (clause.IndexOf('=') > -1) {
					comparisonOperator = "=";
				} else {
					comparisonOperator = "";
				}

				string comparedValue;
				if (comparisonOperator.Length == 0) {
					comparedValue = clause.Substring(1 + Copyright_LorriVik_g2160._g2267.Length).Trim();
					comparisonOperator = "Is";
				} else {
					comparedValue = clause.Substring(1 + Copyright_LorriVik_g2160._g2267.Length + comparisonOperator.Length).Trim();
				}

				string current = condition;
				condition = current + selectExpression + " " + comparisonOperator + " " + comparedValue;
			} else if (_g1332._g1374(clause, '=', 0, false) > -1 || _g1332._g1374(clause, '<', 0, false) > -1 || _g1332._g1374(clause, '>', 0, false) > -1 || _g1332.Copyright_LorriVik_g1375(clause, "IsNot", 0, false, true, false) > -1 || _g1332.Copyright_LorriVik_g1375(clause, "Is", 0, false, true, false) > -1) {
				condition = condition + selectExpression + " == (" + clause + ")";
			} else {
				if (!_g1323.Copyright_LorriVik_g1325(clause, '(')) {
					if (_g1332.Copyright_LorriVik_g1375(clause, Copyright_LorriVik_g2160._g2183, 0) > -1 || _g1332.Copyright_LorriVik_g1375(clause, Copyright_LorriVik_g2160.Copyright_LorriVik_g2290, 0) > -1 || _g1332.Copyright_LorriVik_g1375(clause, Copyright_LorriVik_g2160._g2344, 0) > -1) {
						clause = "(" + clause + ")";
					}
				}

				condition = condition + selectExpression + " == " + clause;
			}

			if (clauses.Length > 1) {
				condition += ")";
			}
		}

		caseLine = condition + ")";
	}

	internal static void _g1663(ref string line) {
		if (line.IndexOf('=') == -1) {
			return;
		}

		if (line.IndexOf('.') > -1) {
			_g1332._g1363(ref line, "System.String.Empty", "String.Empty", true, false, false);
			_g1332._g1363(ref line, "== String.Empty", "== \"\"", true, false, false);
			_g1332._g1363(ref line, "==String.Empty", "== \"\"", true, false, false);
			_g1332._g1363(ref line, "!= String.Empty", "!= \"\"", true, false, false);
			_g1332._g1363(ref line, "!=String.Empty", "!= \"\"", true, false, false);
			_g1332._g1363(ref line, ".Equals(\"\")", " == \"\"", true, false, false);
			_g1332._g1363(ref line, ".Equals(String.Empty)", " == \"\"", true, false, false);
		}

		_g1332._g1363(ref line, "==\"\"", "== \"\"", true);

		int index = -1;
		string operand, operandType, comparisonText;
		int operandIndex;
		string replacement;
		while ((index = _g1332._g1374(line, "== \"\"", index + 1)) > -1) {
			if (_g1323.Copyright_LorriVik_g1330(line, "== \"\"\"", index) > -1) {
				continue;
			}

			operand = _g943._g981(line, index, Copyright_LorriVik_g940.None).Trim();
			if (operand.Length > 0) {
				operandType = _g1008._g887(operand, true);
				if (operandType.Length > 0 && _g1008._g1048(operandType) == _g1004.String) {
					if (line[index - 1] != ' ') {
						line = line.Insert(index, " ");
						index++;
					}

					comparisonText = operand + " == \"\"";
					operandIndex = _g1323._g1331(line, operand, index);
					replacement = "string.IsNullOrEmpty(" + operand + ")";
					_g1332._g1362(ref line, operandIndex, comparisonText.Length, replacement);
				}
			}
		}

		_g1332._g1363(ref line, "!=\"\"", "!= \"\"", true, true, false);

		int notEqualIndex = -1;
		while ((notEqualIndex = _g1332._g1374(line, "!= \"\"", notEqualIndex + 1, true, false, false)) > -1) {
			if (_g1323.Copyright_LorriVik_g1330(line, "!= \"\"\"", notEqualIndex) > -1) {
				continue;
			}

			string notEqualOperand = _g943._g981(line, notEqualIndex, Copyright_LorriVik_g940.None).Trim();
			if (notEqualOperand.Length > 0) {
				string notEqualType = _g1008._g887(notEqualOperand, true);
				if (notEqualType.Length > 0 && _g1008._g1048(notEqualType) == _g1004.String) {
					if (line[notEqualIndex - 1] != ' ') {
						line = line.Insert(notEqualIndex, " ");
						notEqualIndex++;
					}

					string notEqualText = notEqualOperand + " != \"\"";
					int notEqualOperandIndex = _g1323._g1331(line, notEqualOperand, notEqualIndex);
					string notEqualReplacement = " ! string.IsNullOrEmpty(" + notEqualOperand + ")";
					_g1332._g1362(ref line, notEqualOperandIndex, notEqualText.Length, notEqualReplacement);
					_g1332._g1377(ref line);
				}
			}
		}
	}

	internal static void _g1664(ref string line, string fieldName, ref int startIndex, ref int endIndex, bool option, bool convertComparisons) {
		char nextChar = _g1332._g1388(line, endIndex);
		if (nextChar == '(') {
			int parenIndex = line.IndexOf('(', endIndex);
			line = line.Insert(parenIndex, ".Chars");
			nextChar = '.';
		}

		if (nextChar == '.') {
			if (endIndex < line.Length && _g1323._g1327(line.Substring(endIndex).TrimStart(null), ".Replace(")) {
				int openIndex = line.IndexOf('(', endIndex);
				int closeIndex = _g144._g149(line, openIndex, _g143.Round);
				if (closeIndex > -1) {
					string arguments = _g144.Copyright_LorriVik_g145(line, openIndex, closeIndex).Trim();
					if (arguments.Length > 0) {
						string[] argumentList = _g1332.Copyright_LorriVik_g1370(arguments, ',', false);
						if (argumentList.Length == 2) {
							string firstArgument = argumentList[0].Trim();
							string secondArgument = argumentList[1].Trim();
							_g1004 firstType = _g1008._g1054(firstArgument);
							_g1004 secondType = _g1008._g1054(secondArgument);
							if (firstType == _g1004.String && secondType == _g1004.Char) {
								string newArguments;
								if (_g1332._g1346(secondArgument)) {
									newArguments = firstArgument + ", \"" + secondArgument.Substring(1, secondArgument.Length - 2) + "\"";
								//Java has no string constructor with char argument
								} else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode) {
									newArguments = firstArgument + ", String.valueOf(" + secondArgument + ")";
								} else if (_g943._g989(secondArgument)) {
									newArguments = firstArgument + ", (" + secondArgument + ").ToString()";
								} else {
									newArguments = firstArgument + ", " + secondArgument + ".ToString()";
								}
								_g1332._g1362(ref line, openIndex + 1, closeIndex - openIndex - 1, newArguments);
								return;
							}

							if (firstType == _g1004.Char && secondType == _g1004.String) {
								string reorderedArguments;
								if (_g1332._g1346(firstArgument)) {
									reorderedArguments = "\"" + firstArgument.Substring(1, firstArgument.Length - 2) + "\", " + secondArgument;
								//Java has no string constructor with char argument
								} else if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.JavaCode) {
									reorderedArguments = "String.valueOf(" + firstArgument + "), " + secondArgument;
								} else if (_g943._g989(firstArgument)) {
									reorderedArguments = "(" + firstArgument + ").ToString(), " + secondArgument;
								} else {
									reorderedArguments = firstArgument + ".ToString(), " + secondArgument;
								}
								_g1332._g1362(ref line, openIndex + 1, closeIndex - openIndex - 1, reorderedArguments);
								return;
							}
						}
					}
				}
			} else if (endIndex < line.Length && _g1323._g1327(line.Substring(endIndex).TrimStart(null), ".Chars(")) {
				int charsOpen = line.IndexOf('(', endIndex);
				int charsClose = _g144._g149(line, charsOpen, _g143.Round);

				if (charsClose > -1) {
					int afterClose = charsClose + 1;
					string charTypeName = _g1008._g1052(_g1004.Char);
					_g1064._g1066(ref line, new _g1122(charTypeName, "", ""), "", ref startIndex, ref afterClose);
					endIndex = startIndex + fieldName.Length;
					charsOpen = line.IndexOf('(', endIndex);
					charsClose = _g144._g149(line, charsOpen, _g143.Round);

					//a character joined to text becomes a string
					if (charsClose + 1 < line.Length && _g1323.Copyright_LorriVik_g1325(line.Substring(charsClose + 1).TrimStart(null), '+')) {
						if (!_g1323._g1327(line.Substring(charsClose + 1), ".ToString")) {
							line = line.Insert(charsClose + 1, ".ToString()");
						}
					} else if (startIndex > 0) {
						char charBeforeField = _g1332.Copyright_LorriVik_g1390(line, startIndex - 1);
						if (charBeforeField == '+' && !_g1323._g1327(line.Substring(charsClose + 1), ".ToString")) {
							line = line.Insert(charsClose + 1, ".ToString()");
						}
					}

					_g1332._g1362(ref line, charsClose, 1, "]");
					_g1332._g1362(ref line, endIndex, ".Chars(".Length, "[");
					return;
				}
			}
		} else if (nextChar == '/' || nextChar == '*') {
			_g1332._g1362(ref line, startIndex, fieldName.Length, "System.Convert.ToSingle(" + fieldName + ")");
			return;

		// ==, !=, +=, + or = operators
		} else if (nextChar == '=' || nextChar == '+' || nextChar == '!') {
			int operatorIndex = line.IndexOf(nextChar, endIndex);
			string operatorText = "";

			if (operatorIndex + 1 < line.Length && line[operatorIndex + 1] == '=') {
				if (nextChar == '!') {
					operatorText = "!=";
				} else if (nextChar == '=') {
					operatorText = "==";
				} else if (nextChar == '+') {
					operatorText = "+=";
				}
			} else if (nextChar == '=') {
				operatorText = "=";
			} else if (nextChar == '+') {
				operatorText = "+";
			}

			if (operatorText == "==" || operatorText == "!=") {
				string rightOperand = _g943._g982(line, operatorIndex + operatorText.Length - 1, Copyright_LorriVik_g940.None).Trim();

				if (rightOperand.Length > 0) {
					if (_g1008._g1054(rightOperand) == _g1004.Boolean) {
						if (!_g1193._g1197) {
							string converted = "System.Convert.ToBoolean(" + fieldName + ")";
							_g1332._g1362(ref line, startIndex, endIndex - startIndex, converted);
							startIndex = _g1332.Copyright_LorriVik_g1375(line, fieldName, startIndex);
							endIndex = startIndex + fieldName.Length;
							return;
						}
					} else {
						int operandIndex = _g1323.Copyright_LorriVik_g1330(line, rightOperand, operatorIndex + operatorText.Length);
						string operandText = rightOperand;

						if (_g1122._g1153(ref operandText, false, false)) {
							_g1332._g1362(ref line, operandIndex, rightOperand.Length, operandText);
							return;
						}

						if (_g1961.Copyright_LorriVik_g1990 && !_g1008.Copyright_LorriVik_g1020(fieldName) && !_g1008.Copyright_LorriVik_g1020(operandText) && operandText != "null" && operandText != "\"\"") {
							if (!_g1332._g1349(operandText)) {
								_g1332._g1362(ref line, operandIndex, operandText.Length, _g1961._g1991(operandText));
							}
							_g1332._g1362(ref line, startIndex, fieldName.Length, _g1961._g1991(fieldName));
						}
					}
				}
			} else if (operatorText == "=" || operatorText == "+" || operatorText == "+=") {
				string rightSide = line.Substring(operatorIndex + operatorText.Length);

				_g1678.Copyright_LorriVik_g1700(ref rightSide, option);

				_g1633(ref rightSide);

				line = line.Substring(0, operatorIndex + operatorText.Length) + rightSide;
			}

			if (operatorText == "=" || operatorText == "+=") {
				string assignedText = _g943._g982(line, operatorIndex + operatorText.Length - 1, Copyright_LorriVik_g940.None).Trim();

				int assignedIndex;
				if (assignedText.Length > 0) {
					assignedIndex = _g1323.Copyright_LorriVik_g1330(line, assignedText, operatorIndex + operatorText.Length);
					int assignedEnd = assignedIndex + assignedText.Length;
					if (assignedText[assignedText.Length - 1] != ']' && (assignedEnd >= line.Length || !_g1323._g1327(line.Substring(assignedEnd).TrimStart(null), "as ")) && (assignedEnd >= line.Length || !_g1323.Copyright_LorriVik_g1325(line.Substring(assignedEnd).TrimStart(null), '?'))) {
						string convertedText = assignedText;
						if (_g1122._g1153(ref convertedText, operatorText == "=", operatorText == "+=")) {
							_g1332._g1362(ref line, assignedIndex, assignedText.Length, convertedText);
							return;
						}
					}
				}

				bool isCharArray = false;
				string assignedValue = line.Substring(operatorIndex + operatorText.Length);

				if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CPlusCode) {
					if (_g1323._g1327(assignedValue.TrimStart(null), "new array<Char>")) {
						isCharArray = true;
					}
				} else if (_g1323._g1327(assignedValue.TrimStart(null), "new char[]") || _g1323._g1327(assignedValue.TrimStart(null), "new System.Char[]")) {
					isCharArray = true;
				}

				if (isCharArray) {
					if (App.Copyright_LorriVik_g35 == Copyright_LorriVik_g0.CSharpCode) {
						line = line.Substring(0, operatorIndex + operatorText.Length) + " new string(" + assignedValue.Trim() + ")";
					} else {
						line = line.Substring(0, operatorIndex + operatorText.Length) + " new String(" + assignedValue.Trim() + ")";
					}
				}
			}

		} else if (convertComparisons) {
			string comparison = "";

			if (nextChar == '<') {
				_g1332._g1363(ref line, fieldName + "<", fieldName + " <", false);

				if (_g1332._g1374(line, fieldName + " <=", startIndex) == startIndex) {
					comparison = "<=";
				} else if (_g1332._g1374(line, fieldName + " <", startIndex) == startIndex) {
					comparison = "<";
				}
			} else if (nextChar == '>') {
				char charBefore;
				if (startIndex > 0) {
					charBefore = _g1332.Copyright_LorriVik_g1390(line, startIndex - 1);
				} else {
					charBefore = (char)0;
				}

				if (charBefore != '<' && charBefore != ',') {
					_g1332._g1363(ref line, fieldName + ">", fieldName + " >", false);

					if (_g1332._g1374(line, fieldName + " >=", startIndex) == startIndex) {
						comparison = ">=";
					} else if (_g1332._g1374(line, fieldName + " >", startIndex) == startIndex) {
						comparison = ">";
					}
				}
			}

			if (comparison.Length > 0) {
				int spaceIndex = startIndex + fieldName.Length + 1 + comparison.Length;
				if (line[spaceIndex] != ' ') {
					line = line.Insert(spaceIndex, " ");
				}

				int comparisonIndex = _g1323.Copyright_LorriVik_g1330(line, comparison, endIndex);
				string comparedText = _g943._g982(line, comparisonIndex + comparison.Length - 1, Copyright_LorriVik_g940.None);

				//don't do this to Nothing since it can be compared to a string unlike numeric types
				if (comparedText.Trim() != Copyright_LorriVik_g2160._g2346) {
					int comparedIndex = _g1323.Copyright_LorriVik_g1330(line, comparedText, comparisonIndex);
					int comparedEnd = comparedIndex + comparedText.Length;
					comparedText = comparedText.Trim();

					_g1122._g1153(ref comparedText, false, false);

					if (_g1193._g1199) {
						_g1332._g1362(ref line, startIndex, comparedEnd - startIndex, fieldName + ".CompareTo(" + comparedText + ") " + comparison + " 0");
					} else {
						_g1332._g1362(ref line, startIndex, comparedEnd - startIndex, "string.CompareOrdinal(" + fieldName + ", " + comparedText + ") " + comparison + " 0");
					}
				}
			}
		}
	}
}
