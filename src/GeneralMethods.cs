internal static class GeneralMethods
{
	/// <summary>
	/// Returns the index of the "End Class" that closes the class at startLine, or -1. Nested
	/// classes are counted so that an inner "End Class" is not taken.
	/// </summary>
	internal static int FindEndClass(System.Collections.Generic.List<string> lines, int startLine)
	{
		//2 possibilities:  (1) Class ... End Class; (2) Class ... Structure/Class ... End Structure/End Class
		int _firstLine = startLine + 1;
		// Starts at 1 for the class at startLine.
		int _nestedClassDeclarationsCount = 1;
		for (int _lineIndex = _firstLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			// The trailing comment is removed first, so a keyword inside a comment does not change
			// the count.
			_g844._g866(ref _trimmedLine, out _comment);

			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Class"))
			{
				_nestedClassDeclarationsCount--;
				if (_nestedClassDeclarationsCount == 0)
					return _lineIndex;
			}
			else if (_g1238.Copyright_LorriVik_g1275(_trimmedLine, "Class ", 0) > -1)
			{
				_nestedClassDeclarationsCount++;
				continue;
			}

			// A namespace end reached first means the class is not closed within it.
			if (_g1238._g1249(_trimmedLine, "End Namespace")) //abort if you reach end of namespace w/o finding end statement
				return -1;
		}
		return -1;
	}

	internal static int FindEndStructure(System.Collections.Generic.List<string> lines, int startLine)
	{
		//2 possibilities:  (1) Structure ... End Structure; (2) Structure ... Class/Structure ... End Class/End Structure
		int _firstLine = startLine + 1;
		int _nestedStructureDeclarationsCount = 1;
		for (int _lineIndex = _firstLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Structure"))
			{
				_nestedStructureDeclarationsCount--;
				if (_nestedStructureDeclarationsCount == 0)
					return _lineIndex;
			}
			else if (_g1238.Copyright_LorriVik_g1275(_trimmedLine, "Structure ", 0) > -1)
			{
				_nestedStructureDeclarationsCount++;
				continue;
			}

			// Also stops at "End Class", because a structure cannot run past the type that
			// contains it.
			if (_g1238._g1249(_trimmedLine, "End Namespace") || _g1238._g1249(_trimmedLine, "End Class")) //abort if you reach end of namespace or class w/o finding end statement
				return -1;
		}
		return -1;
	}

	internal static int FindEndInterface(System.Collections.Generic.List<string> lines, int startLine)
	{
		//2 possibilities:  (1) Interface ... End Interface; (2) Interface ... Interface ... End Interface ... End Interface
		int _firstLine = startLine + 1;
		int _nestedInterfaceDeclarationsCount = 1;
		for (int _lineIndex = _firstLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Interface"))
			{
				_nestedInterfaceDeclarationsCount--;
				if (_nestedInterfaceDeclarationsCount == 0)
					return _lineIndex;
			}
			else if (_g1238.Copyright_LorriVik_g1275(_trimmedLine, "Interface ", 0) > -1)
			{
				_nestedInterfaceDeclarationsCount++;
				continue;
			}

			if (_g1238._g1249(_trimmedLine, "End Namespace") || _g1238._g1249(_trimmedLine, "End Class")) //abort if you reach end of namespace or class w/o finding end statement
				return -1;
		}
		return -1;
	}

	internal static int FindEndEnum(System.Collections.Generic.List<string> lines, int startLine)
	{
		//2 possibilities:  (1) Enum ... End Enum; (2) Enum ... Enum ... End Enum ... End Enum
		int _firstLine = startLine + 1;
		int _nestedEnumDeclarationsCount = 1;
		for (int _lineIndex = _firstLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Enum"))
			{
				_nestedEnumDeclarationsCount--;
				if (_nestedEnumDeclarationsCount == 0)
					return _lineIndex;
			}
			else if (_g1238.Copyright_LorriVik_g1275(_trimmedLine, "Enum ", 0) > -1)
			{
				_nestedEnumDeclarationsCount++;
				continue;
			}

			if (_g1238._g1249(_trimmedLine, "End Namespace") || _g1238._g1249(_trimmedLine, "End Class")) //abort if you reach end of namespace or class w/o finding end statement
				return -1;
		}
		return -1;
	}

	/// <summary>
	/// Returns the first member end outside any multiline lambda, or -1 once a type end is reached
	/// first.
	/// </summary>
	internal static int FindEndMethod(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			// The member-end test uses the lambda state from the lines before, so a line that
			// closes a lambda is still seen as inside it.
			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Stop if you find the end of a member outside of a multiline lambda block.
				return _lineIndex; //The method is found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);

			// Runs after lambda tracking, so a type end always stops the search whether or not a
			// lambda is open.
			if (IsTypeEnd(_trimmedLine)) //Stop if you reach a "End Class", "End Structure", or "End Module".
				break;
		}

		return -1; //The method isn't found
	}

	/// <summary>
	/// This search does not track lambdas and does not count nested events.
	/// </summary>
	internal static int FindEndEvent(System.Collections.Generic.List<string> lines, int startLine)
	{
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Event"))
				return _lineIndex; //The event is found

			if (IsTypeEnd(_trimmedLine)) //Stop if you reach a "End Class", "End Structure", or "End Module".
				break;
		}

		return -1; //The event isn't found
	}

	/// <summary>
	/// Counts nested Do lines so that an inner "Loop While" is not taken as the end. Each Do line
	/// adds to the count and each Loop line takes from it.
	/// </summary>
	internal static int FindLoopWhile(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		//Handle a Do/Loop While inside the Do/Loop.
		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			//Find the Loop While with help from the Do if in the case of a nested Do/Loop While.
			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "Loop While") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Loop Until") || _g1238._g1249(_trimmedLine, "Loop"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The loop is found
			}
			else if (_g1238._g1249(_trimmedLine, "Do") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Do While") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Do Until")) //Handle a nested Do/Loop While or Do/Loop Until.
			{
				_nestingCount++;
				continue;
			}

			// A member end reached first means the loop has no "Loop While" within its member.
			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The loop isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The loop isn't found
	}

	internal static int FindEndUsing(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);
			// The end keyword must be the whole line, while any line starting with the opening
			// keyword adds a level. The same pattern is used for Select, If and While.
			if (_g1238._g1249(_trimmedLine, "End Using"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The End Using is found
			}
			else if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "Using"))
			{
				_nestingCount++;
				continue;
			}

			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The End Using isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The End Using isn't found
	}

	internal static int FindEndSelect(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);
			if (_g1238._g1249(_trimmedLine, "End Select"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The End Select is found
			}
			else if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "Select"))
			{
				_nestingCount++;
				continue;
			}

			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The End Select isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The End Select isn't found
	}

	internal static int FindEndIf(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);
			if (_g1238._g1249(_trimmedLine, "End If"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The End If is found
			}
			else if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "If"))
			{
				_nestingCount++;
				continue;
			}

			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The End If isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The End If isn't found
	}

	internal static int FindEndWhile(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);
			// "Loop" and "End While" each close one level, because Do While and Do Until loops
			// also end with "Loop".
			if (_g1238._g1249(_trimmedLine, "Loop") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Loop While") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Loop Until") || _g1238._g1249(_trimmedLine, "End While"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The End While is found
			}
			else if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "While") || _g1238._g1249(_trimmedLine, "Do") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Do While") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "Do Until"))
			{
				_nestingCount++;
				continue;
			}

			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The End While isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The End While isn't found
	}

	/// <summary>
	/// Pairs "For" and "Next" lines to find the Next that closes the loop at startLine.
	/// </summary>
	internal static int FindNext(System.Collections.Generic.List<string> lines, int startLine)
	{
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;

		int _nestingCount = 1;
		for (int _lineIndex = startLine + 1; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);
			if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "Next"))
			{
				_nestingCount--;
				if (_nestingCount == 0)
					return _lineIndex; //The Next is found
			}
			else if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "For"))
			{
				_nestingCount++;
				continue;
			}

			if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null)) //Abort if you find the end of a member outside of a multiline lambda block.
				return -1; //The Next isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);
		}

		return -1; //The Next isn't found
	}

	/// <summary>
	/// Any line starting with End, Loop or Next closes one level of nesting for FindLine.
	/// </summary>
	internal static bool IsBlockEnd(string line)
	{
		bool _matchCase = true;

		return _g1238.Copyright_LorriVik_g1250(line, "End", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "Loop", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "Next", false, !_matchCase);
	}

	/// <summary>
	/// Always returns false inside a multiline lambda, so an "End Sub" that closes a lambda body is
	/// not taken as the end of the member.
	/// </summary>
	internal static bool IsMemberEnd(string line, bool insideLambdaBlock)
	{
		bool _matchCase = true;

		if (insideLambdaBlock) //don't process since within a multiline lambda block
			return false;

		if (_g1238.Copyright_LorriVik_g1250(line, "End", false, !_matchCase)) //only bother if it starts with "End "
		{
			if (_g1238.Copyright_LorriVik_g1250(line, "End Sub", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "End Function", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "End Property", false, !_matchCase))
				return true;
			else if (_g1888._g1893 != Copyright_LorriVik_g1315.JavaCode)
			{
				if (_g1238.Copyright_LorriVik_g1250(line, "End Event", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "End Operator", false, !_matchCase))
					return true;
			}
		}

		return false;
	}

	internal static bool IsTypeEnd(string line)
	{
		bool _matchCase = true;

		return _g1238.Copyright_LorriVik_g1250(line, "End", false, !_matchCase) && (_g1238.Copyright_LorriVik_g1250(line, "End Class", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "End Structure", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "End Module", false, !_matchCase));
	}

	/// <summary>
	/// Cast keywords checked by IsCastTypeArgument.
	/// </summary>
	internal static readonly System.Collections.Generic.List<string> CastOperators = new System.Collections.Generic.List<string>() { "CType", "CTypeDynamic", "DirectCast", "TryCast" };

	/// <summary>
	/// Looks for a line from startLine onward. It returns true and sets foundLine only on a match;
	/// otherwise foundLine stays -1. For Method scope it gives up at a member end or when leaving
	/// the block it began in. Other non-Global scopes give up at a type end.
	/// </summary>
	internal static bool FindLine(System.Collections.Generic.List<string> lines, string searchText, _g1317 scope, int startLine, bool matchWholeLine, bool matchStart, out int foundLine, string excludedStart)
	{
		foundLine = -1;
		bool _matchCase = true;
		// Counts blocks entered since startLine. A block end seen at depth 0 closes the block the
		// search began in.
		int _levelsDeepCount = 0; //depth in blocks that the search has entered
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;
		for (int _lineIndex = startLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			// In Method scope the member end is checked before the match, so an "End Sub" line
			// itself is never returned.
			if (scope == _g1317.Method) //only track member ends within a method
				if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null))
					return false; //The line isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			if (scope == _g1317.Method) //only track lambda blocks within a method
				TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);

			if (matchWholeLine)
			{
				if (_g1238._g1249(_trimmedLine, searchText))
				{
					foundLine = _lineIndex;
					return true;
				}
			}
			else if (matchStart)
			{
				if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, searchText, false, !_matchCase))
				{
					// A line that also starts with excludedStart is passed over, for example when
					// searching "Else" while skipping "ElseIf". An empty excludedStart disables
					// this check.
					if (excludedStart.Length > 0)
					{
						if (!_g1238.Copyright_LorriVik_g1250(_trimmedLine, excludedStart, false, !_matchCase))
						{
							foundLine = _lineIndex;
							return true;
						}
					}
					else
					{
						foundLine = _lineIndex;
						return true;
					}
				}
			}
			else if (_g1238._g1274(_trimmedLine, searchText, 0, false, !_matchCase) > -1)
			{
				foundLine = _lineIndex;
				return true;
			}

			// Nesting is updated after the match test, so a matching block-start line is returned
			// before it can change the depth.
			if (scope == _g1317.Method) //only track nested blocks within a method
			{
				if (IsBlockStart(_trimmedLine, false))
					++_levelsDeepCount;
				else if (IsBlockEnd(_trimmedLine))
				{
					if (_levelsDeepCount == 0) //abort if you reach end of preceding block w/o finding the line
						return false;
					--_levelsDeepCount;
				}
			}
			else if (scope != _g1317.Global) //abort if you reach end of block w/o finding the line
				if (IsTypeEnd(_trimmedLine))
					return false;
		}

		return false; //The line isn't found
	}

	/// <summary>
	/// Adds to foundLines each untrimmed original line between startLine and endLine, both ends
	/// included. endLine must be a valid index, because it is not checked against lines.Count.
	/// </summary>
	internal static void CollectLines(System.Collections.Generic.List<string> lines, string searchText, int startLine, int endLine, bool matchWholeLine, bool matchStart, System.Collections.Generic.List<string> foundLines)
	{
		for (int _lineIndex = startLine; _lineIndex <= endLine; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0 || _g1228._g1232(_trimmedLine, _g1888._g1891))
				continue;

			// Trailing comments are removed except in start-matching mode. At the start of the
			// line they cannot get in the way.
			if (!matchStart)
			{
				string _comment = "";
				_g844._g866(ref _trimmedLine, out _comment);
			}

			bool _matchCase = true;
			if (matchWholeLine)
			{
				// Whole-line matching here is an exact, case-sensitive string comparison of the
				// trimmed line.
				if (_trimmedLine == searchText)
					foundLines.Add(lines[_lineIndex]);
			}
			else if (matchStart)
			{
				if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, searchText, false, _matchCase))
					foundLines.Add(lines[_lineIndex]);
			}
			else if (_g1238._g1274(_trimmedLine, searchText, 0, false, _matchCase) > -1)
				foundLines.Add(lines[_lineIndex]);
		}
	}

	/// <summary>
	/// Searches only the comment text that _g866 splits off each line, a comment on a line of its
	/// own included. The code of the line is used only for the stop checks.
	/// </summary>
	internal static bool FindComment(System.Collections.Generic.List<string> lines, string searchText, _g1317 scope, int startLine, out int foundLine)
	{
		foundLine = -1;
		bool _matchCase = true;
		System.Collections.Generic.Stack<string> _lambdaBlocks = null;
		for (int _lineIndex = startLine; _lineIndex < lines.Count; _lineIndex++)
		{
			string _trimmedLine = lines[_lineIndex].Trim();
			if (_trimmedLine.Length == 0)
				continue;

			string _comment = "";
			_g844._g866(ref _trimmedLine, out _comment);

			if (scope == _g1317.Method) //only track member ends within a method
				if (IsMemberEnd(_trimmedLine, _lambdaBlocks != null))
					return false; //The text isn't found

			//Track multiline lambda blocks.
			bool _lambdaStarted = false;
			if (scope == _g1317.Method) //only track lambda blocks within a method
				TrackLambdaBlocks(_trimmedLine, ref _lambdaBlocks, out _lambdaStarted);

			// Outside Global scope the search stops at "End Class" or "End Namespace", and that
			// line's own comment is not searched.
			if (scope != _g1317.Global)
				if (_g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Class") || _g1238.Copyright_LorriVik_g1250(_trimmedLine, "End Namespace"))
					return false;

			if (_g1238._g1274(_comment, searchText, 0, false, _matchCase) > -1)
			{
				foundLine = _lineIndex;
				return true;
			}
		}

		return false; //The text isn't found
	}

	/// <summary>
	/// Decides whether a line opens a nested block. Else, Catch and Finally count only when
	/// includeBlockContinuations is true, because they continue an open block instead of adding a
	/// level.
	/// </summary>
	internal static bool IsBlockStart(string line, bool includeBlockContinuations)
	{
		bool _matchCase = true;

		if (_g1238.Copyright_LorriVik_g1250(line, "If", false, !_matchCase))
			return true;
		else if (_g1238.Copyright_LorriVik_g1250(line, "Else", false, !_matchCase))
			return includeBlockContinuations;
		else if (_g1238.Copyright_LorriVik_g1250(line, "Catch", false, !_matchCase))
			return includeBlockContinuations;
		else if (_g1238._g1249(line, "Try"))
			return true;
		else if (_g1238._g1249(line, "Finally"))
			return includeBlockContinuations;
		else if (_g1238.Copyright_LorriVik_g1250(line, "Select", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "For", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "With", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "Do", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "While", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "Using", false, !_matchCase) || _g1238.Copyright_LorriVik_g1250(line, "SyncLock", false, !_matchCase))
			return true;

		return false;
	}

	/// <summary>
	/// Lists each name with and without the "System." prefix. GetConversionMethodType removes that
	/// prefix before matching, so it handles only the short forms.
	/// </summary>
	internal static readonly System.Collections.Generic.List<string> ConversionMethods = new System.Collections.Generic.List<string>() { "Convert.ToInt32", "Convert.ToUInt32", "Convert.ToInt64", "Convert.ToUInt64", "Convert.ToInt16", "Convert.ToUInt16", "Convert.ToBoolean", "Convert.ToString", "Convert.ToDouble", "Convert.ToSingle", "Convert.ToChar", "Convert.ToDateTime", "Convert.ToByte", "Convert.ToSByte", "Convert.ToDecimal", "System.Convert.ToInt32", "System.Convert.ToUInt32", "System.Convert.ToInt64", "System.Convert.ToUInt64", "System.Convert.ToInt16", "System.Convert.ToUInt16", "System.Convert.ToBoolean", "System.Convert.ToString", "System.Convert.ToDouble", "System.Convert.ToSingle", "System.Convert.ToChar", "System.Convert.ToDateTime", "System.Convert.ToByte", "System.Convert.ToSByte", "System.Convert.ToDecimal", "int.Parse", "uint.Parse", "long.Parse", "ulong.Parse", "short.Parse", "ushort.Parse", "bool.Parse", "double.Parse", "float.Parse", "char.Parse", "byte.Parse", "sbyte.Parse", "decimal.Parse", "Int32.Parse", "UInt32.Parse", "Int64.Parse", "UInt64.Parse", "Int16.Parse", "UInt16.Parse", "Boolean.Parse", "Double.Parse", "Single.Parse", "Char.Parse", "DateTime.Parse", "Byte.Parse", "SByte.Parse", "Decimal.Parse", "System.Int32.Parse", "System.UInt32.Parse", "System.Int64.Parse", "System.UInt64.Parse", "System.Int16.Parse", "System.UInt16.Parse", "System.Boolean.Parse", "System.Double.Parse", "System.Single.Parse", "System.Char.Parse", "System.DateTime.Parse", "System.Byte.Parse", "System.SByte.Parse", "System.Decimal.Parse" };

	/// <summary>
	/// True when word is the last argument of a cast call, as in "CType(x, word)": a ',' just
	/// before it and a ')' just after it. The word before the matching '(' must be one of
	/// CastOperators.
	/// </summary>
	internal static bool IsCastTypeArgument(string line, string word, int position)
	{
		// The test position > 0 comes before reading position - 1.
		if (line.Length > position + word.Length && _g1238._g1288(line, position + word.Length) == ')' && position > 0 && _g1238.Copyright_LorriVik_g1290(line, position - 1) == ',')
		{
			int _leftParenPos = _g123._g129(line, position + word.Length, _g122.Round);
			if (_leftParenPos > -1)
			{
				string _precedingWord = _g446._g451(line.Substring(0, _leftParenPos));
				foreach (string _castOperator in CastOperators)
					if (_g1238._g1249(_precedingWord, _castOperator))
						return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gives the VB type name for a VB conversion function, such as "CInt" giving "Integer". Any
	/// unknown name gives "".
	/// </summary>
	internal static string GetConversionFunctionType(string conversionFunction)
	{
		switch (conversionFunction)
		{
			case "CInt": return "Integer";
			case "CUInt": return "UInteger";
			case "CLng": return "Long";
			case "CULng": return "ULong";
			case "CShort": return "Short";
			case "CUShort": return "UShort";
			case "CBool": return "Boolean";
			case "CStr": return "String";
			case "CDbl": return "Double";
			case "CSng": return "Single";
			case "CChar": return "Char";
			case "CDate": return "Date";
			case "CByte": return "Byte";
			case "CSByte": return "SByte";
			case "CDec": return "Decimal";
			default: return "";
		}
	}

	/// <summary>
	/// Removes the first &lt;...&gt; group and the spaces after it. Requires the text to contain a
	/// '&lt;' with a matching '&gt;'.
	/// </summary>
	internal static void RemoveTypeArguments(ref string text)
	{
		int _lessThanPos = _g1228._g1236(text, '<');
		int _greaterThanPos = Copyright_LorriVik_g1640._g1703(text, _lessThanPos);
		text = text.Substring(0, _lessThanPos) + text.Substring(_greaterThanPos + 1/* +1 over ">" */).TrimStart(new char[] { });
	}

	/// <summary>
	/// Also returns the contents of the group. Adjacent groups such as "&lt;A&gt;&lt;B&gt;" become
	/// "A, B" in the returned text.
	/// </summary>
	internal static void RemoveTypeArguments(ref string text, out string typeArguments)
	{
		int _lessThanPos = _g1228._g1236(text, '<');
		int _greaterThanPos = Copyright_LorriVik_g1640._g1703(text, _lessThanPos);
		typeArguments = text.Substring(_lessThanPos + 1, _greaterThanPos - _lessThanPos - 1).TrimEnd(new char[] { });
		_g1238._g1267(ref typeArguments, "><", ", ", true);
		_g1238._g1267(ref typeArguments, "> <", ", ", true);
		text = text.Substring(0, _lessThanPos) + text.Substring(_greaterThanPos + 1/* +1 over ">" */).TrimStart(new char[] { });
	}

	private static readonly System.Collections.Generic.List<string> ConversionFunctions = new System.Collections.Generic.List<string>() { "CInt", "CUInt", "CLng", "CULng", "CShort", "CUShort", "CBool", "CStr", "CDbl", "CSng", "CChar", "CDate", "CByte", "CSByte", "CDec" };
	private static readonly System.Collections.Generic.List<string> LambdaKeywords = new System.Collections.Generic.List<string>() { "Function", "Sub" };

	/// <summary>
	/// Rewrites each CType( or DirectCast( call in place. The line is edited while it is scanned,
	/// so every position after an edit is measured against the new text.
	/// </summary>
	internal static void ConvertCastCalls(ref string line)
	{
		if (_g1228._g1236(line, '(') == -1) //if no left parenthesis, then the line doesn't contain an invocation
			return;

		int _initialPosition = -1, _cTypePos = -1, _directCastPos = -1;
		// Each pass searches again from one past the last handled cast, so a rewrite that changes
		// the line length still moves forward. A CType found anywhere in the rest of the line is
		// taken before any DirectCast.
		while ((_cTypePos = _g1238.Copyright_LorriVik_g1275(line, "CType(", _initialPosition + 1, false, true)) > -1 || (_directCastPos = _g1238.Copyright_LorriVik_g1275(line, "DirectCast(", _initialPosition + 1, false, true)) > -1)
		{
			//Take the next CType if there is one, otherwise the next DirectCast.
			if (_cTypePos > -1)
				_initialPosition = _cTypePos;
			else if (_directCastPos > -1)
				_initialPosition = _directCastPos;
			else
				break;

			// Handles a cast wrapped in its own parentheses, as in "(CType(x, T)).Member". Only
			// the enclosing pair is looked at.
			if (_initialPosition > 0 && _g1238.Copyright_LorriVik_g1290(line, _initialPosition - 1) == '(')
			{
				int _leftParenPos = _g1228._g1236(line, '(', _initialPosition);
				int _rightParenPos = _g123._g128(line, _leftParenPos, _g122.Round);
				if (_rightParenPos > -1)
				{
					int _enclosingLeftParenPos = _g1228._g1237(line, '(', _initialPosition);
					int _enclosingRightParenPos = _g123._g128(line, _enclosingLeftParenPos, _g122.Round);
					// The outer pair is removed only when its closing parenthesis comes right
					// after the cast's own closing one, so the cast is its only content.
					if (_enclosingRightParenPos == _rightParenPos + 1)
					{
						char _nextChar = _g1238._g1288(line, _enclosingRightParenPos + 1);
						switch (_nextChar)
						{
							case '.':
							case '[':
							case '(':
								// The parentheses stay when the character before them is a digit
								// or passes the _g449 test, because there they may belong to a
								// call such as "Foo(CType(x, T))". Removing them would change that
								// call.
								if (0 == _enclosingLeftParenPos || (!_g446._g449(line[_enclosingLeftParenPos - 1]) && !char.IsDigit(line[_enclosingLeftParenPos - 1])))
								{
									line = line.Remove(_enclosingRightParenPos, 1);
									line = line.Remove(_enclosingLeftParenPos, 1);
									// Removing the outer "(" moves the cast one place to the left.
									--_initialPosition;
								}
								break;
							default:
								break;
						}
					}
				}
			}

			int _argumentsStart = _g1228._g1236(line, '(', _initialPosition);
			int _argumentsEnd = _g123._g128(line, _argumentsStart, _g122.Round);
			// Stops the whole line when a cast's parentheses are unbalanced, because later
			// positions cannot be trusted.
			if (_argumentsEnd == -1)
				return;

			int _afterCastPos = _argumentsEnd + 1;
			string _castArguments = _g123._g124(line, _argumentsStart, _argumentsEnd).Trim();
			if (_castArguments.Length > 0)
			{
				string[] _argumentParts = _g1238._g1272(_castArguments, ',', false);
				// Only two-argument calls (value, type) are rewritten. Anything else is left as it
				// is.
				if (_argumentParts.Length == 2) //just in case not the CType and thus no replacement necessary
				{
					string _castType = _argumentParts[1].Trim();
					// Square brackets in the type are swapped back to parentheses before the type
					// is split into head, middle and tail.
					_g1238._g1267(ref _castType, "[", "(", true, false, true);
					_g1238._g1267(ref _castType, "]", ")", true, false, true);
					string _typeHead = "", _typeMiddle = "", _typeTail = "";
					_g844._g852(_castType, out _typeHead, out _typeMiddle, out _typeTail);
					_g2248._g2279(ref _typeMiddle, ref _typeTail);
					string _convertedTypeHead = _g1888._g1902(_typeHead);
					_g2248 _convertStatement = new _g2248(_convertedTypeHead, _typeMiddle, _typeTail, false, new _g398(), false);
					_convertStatement.Copyright_LorriVik_g2280(ref line, "", ref _initialPosition, ref _afterCastPos, "", null, false);
				}
			}
		}
	}

	/// <summary>
	/// Keeps a stack of open multiline lambdas ("Function" or "Sub") across calls. The stack is
	/// null whenever no lambda is open, and callers use that null test as "outside any lambda".
	/// </summary>
	internal static void TrackLambdaBlocks(string line, ref System.Collections.Generic.Stack<string> lambdaBlocks, out bool lambdaStarted)
	{
		lambdaStarted = false;

		if (lambdaBlocks != null && lambdaBlocks.Count > 0)
		{
			// Only the innermost open lambda can be closed, and only by "End " plus its own
			// keyword. So an "End Sub" inside an open "Function" lambda does not pop it.
			if (_g1238.Copyright_LorriVik_g1250(line.TrimStart(new char[] { }), "End " + lambdaBlocks.Peek())) //we found the appropriately named block's "End", so we pop the corresponding block
			{
				lambdaBlocks.Pop();

				// Reset to null rather than left empty, so that the callers' null checks stay
				// correct.
				if (lambdaBlocks.Count == 0)
					lambdaBlocks = null;
			}
		}

		// One line can open several nested lambdas, and each one is pushed in order.
		foreach (string _keyword in LambdaKeywords)
		{
			int _keywordPos = -1;
			while ((_keywordPos = _g1238.Copyright_LorriVik_g1275(line, _keyword, _keywordPos + 1)) > -1)
			{
				// A keyword counts only when "(" follows it straight away, as in "Function(x)". A
				// member header such as "Function Foo(" has a space instead and is skipped.
				if (_g1238._g1288(line, _keywordPos + _keyword.Length) == '(')
				{
					int _leftParenPos = _g1228._g1236(line, '(', _keywordPos);
					int _rightParenPos = _g123._g128(line, _leftParenPos, _g122.Round);
					if (_rightParenPos > -1)
					{
						// For "Iterator Function(...)" the word is removed from the local copy of
						// the line, and all saved positions move left by its 8 characters to stay
						// in step.
						bool _isIterator = _g1238._g1251(line.Substring(0, _leftParenPos).TrimEnd(new char[] { }), "Iterator Function");
						if (_isIterator)
						{
							int _iteratorPos = _g1238._g1278(line, "Iterator", _leftParenPos);
							line = line.Remove(_iteratorPos, "Iterator".Length);
							_keywordPos -= "Iterator".Length;
							_leftParenPos -= "Iterator".Length;
							_rightParenPos -= "Iterator".Length;
						}

						// A lambda counts as multiline only when its parameter list closes the
						// line. "Sub(x) Foo(x)" has text after the ")" and is a single-line
						// lambda, so nothing is pushed.
						if (_rightParenPos == line.Length - 1)
						{
							lambdaStarted = true;
							if (lambdaBlocks == null)
								lambdaBlocks = new System.Collections.Generic.Stack<string>();
							lambdaBlocks.Push(_keyword); //"Function" or "Sub"
						}
					}
				}
			}
		}
	}

	internal static string GetConversionMethodType(string conversionMethod)
	{
		// Removes every "System." in the name, so "System.Int32.Parse" becomes "Int32.Parse".
		// Names that do not match any case give "".
		conversionMethod = conversionMethod.Replace("System.", "");
		switch (conversionMethod)
		{
			case "Convert.ToInt32":
			case "Int32.Parse":
			case "int.Parse":
				return _g903._g944(_g899.Int);
			case "Convert.ToUInt32":
			case "UInt32.Parse":
			case "uint.Parse":
				return _g903._g944(_g899.UnsignedInt);
			case "Convert.ToInt64":
			case "Int64.Parse":
			case "long.Parse":
				return _g903._g944(_g899.Long);
			case "Convert.ToUInt64":
			case "UInt64.Parse":
			case "ulong.Parse":
				return _g903._g944(_g899.UnsignedLong);
			case "Convert.ToInt16":
			case "Int16.Parse":
			case "short.Parse":
				return _g903._g944(_g899.Short);
			case "Convert.ToUInt16":
			case "UInt16.Parse":
			case "ushort.Parse":
				return _g903._g944(_g899.UnsignedShort);
			case "Convert.ToBoolean":
			case "Boolean.Parse":
			case "bool.Parse":
				return _g903._g944(_g899.Boolean);
			case "Convert.ToString":
				return _g903._g944(_g899.String);
			case "Convert.ToDouble":
			case "Double.Parse":
			case "double.Parse":
				return _g903._g944(_g899.Double);
			case "Convert.ToSingle":
			case "Single.Parse":
			case "float.Parse":
				return _g903._g944(_g899.Float);
			case "Convert.ToChar":
			case "Char.Parse":
			case "char.Parse":
				return _g903._g944(_g899.Char);
			case "Convert.ToDateTime":
			case "DateTime.Parse":
				return _g903._g944(_g899.Date);
			case "Convert.ToByte":
			case "Byte.Parse":
			case "byte.Parse":
				return _g903._g944(_g899.Byte);
			case "Convert.ToSByte":
			case "SByte.Parse":
			case "sbyte.Parse":
				return _g903._g944(_g899.SByte);
			case "Convert.ToDecimal":
			case "Decimal.Parse":
			case "decimal.Parse":
				return _g903._g944(_g899.Decimal);
			default:
				return "";
		}
	}
}
