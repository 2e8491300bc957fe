using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;

internal class StringParser
{
	internal const char LineFeed = '\n';
	internal const char Return = '\r';
	internal const char Tab = '\t';
	internal const string TabStr = "\t";
	internal const string DbleQuoteStr = "\"";
	internal static readonly string ReturnLineFeed;

	/// <summary>
	/// These are token boundary characters: whitespace, brackets, operators and the double quote.
	/// Dot counts here, but the word extractors treat it as part of a word, so "a.b" stays one
	/// word.
	/// </summary>
	private const string m_cIsolationKeys = "\n\r\t {}[]().=,/<>+*-;:\"";//what can mark the start or end of a variable or part of an expression
	internal enum BracketType {Round, Square, Curly}

	private static bool m_bBoundsMessageShown;

	static StringParser()
	{
		// Windows line ending, CR then LF. IsWithinComment uses it to find where the current line
		// starts.
		ReturnLineFeed = Return.ToString() + LineFeed.ToString();
	}

	internal static string GetLeadingSpaces( string p_strContent ) //returns the white spaces in the front of a string
	{
		// Only ' ' counts here, not tabs. For example, "  \tx" gives two spaces.
		return "".PadLeft( p_strContent.Length - p_strContent.TrimStart( ' ' ).Length );
	}

	internal static bool IsEnclosedInParentheses( string p_strText )
	{
		//if whole first argument is enclosed in parentheses then return true
		if( p_strText.Trim().StartsWith( "(" ) && FindClosingBracket( p_strText.Trim(), 0, BracketType.Round ) == p_strText.Trim().Length-1 ) 
			return true;
		else return false;
	}

	internal static string ResolveParentPath( string p_strDirPath, string p_strFileName ) //returns the path including dots
	{
		string strPath = "";
		// Each pass drops one leading "..\" (three characters) or a bare "..", and then moves up
		// one directory. For example, dir C:\a\b with "..\..\f.cs" gives C:\f.cs.
		while( p_strFileName.IndexOf( ".." ) >= 0 )
		{
			if( p_strFileName == ".." ) p_strFileName = "";
			else p_strFileName = p_strFileName.Substring( 3 );
			DirectoryInfo diDirParent = null;
			if( strPath.Length == 0 ) diDirParent = Directory.GetParent( p_strDirPath );
			else diDirParent = Directory.GetParent( strPath );
			strPath = diDirParent.FullName;
		}
		// If the name was only "..", the parent directory itself is returned with no trailing
		// separator.
		if( p_strFileName.Length == 0 ) return strPath;
		else return strPath + "\\" + p_strFileName;
	}

	internal static bool ContainsDigit( string p_strContent )
	{
		foreach( char cCurrChar in p_strContent.ToCharArray( 0, p_strContent.Length ) )
		{
			if( Char.IsDigit( cCurrChar ) ) return true;
		}
		return false;
	}

	internal static string CapitalizeWords( string p_strContent ) //make just the first letter of every word upper case 
	{
		char[] chrArrContent = p_strContent.ToCharArray( 0, p_strContent.Length );
		bool bSpaceFound = false; //initialize variable
		for( int intCharNum=0; intCharNum < chrArrContent.Length; intCharNum++ ) //scan each letter in the string
		{
			string strCurrChar = chrArrContent[intCharNum].ToString();
			// Only the first character of each space-separated word is upper-cased, and other
			// letters keep their case. "foo bAR" becomes "Foo BAR".
			if( intCharNum == 0 || bSpaceFound ) //if the first character or a character after a space
				//then make it upper case and proceed
				p_strContent = p_strContent.Remove( intCharNum, 1 ).Insert( intCharNum, strCurrChar.ToUpper() );
			if( strCurrChar == " " ) bSpaceFound = true; //if a space was found indicate it
			else bSpaceFound = false;
		}
		return p_strContent;
	}

	internal static string TakeAlternateChars( string p_strContent ) //removes double characters
	{
		char[] chrArrContent = p_strContent.ToCharArray( 0, p_strContent.Length );
		string strD = ""; //initialize variable
		bool bAlt = false; //initialize variable
		for( int intCharNum = 0; intCharNum < chrArrContent.Length; intCharNum++ ) //scan each character in the string
		{
			// This keeps the characters at even indexes 0, 2, 4 and so on. "aabbcc" becomes "abc",
			// and "abc" becomes "ac".
			bAlt = !bAlt;
			if( bAlt ) strD = strD + chrArrContent[intCharNum].ToString();
		}
		return strD;
	}

	internal static string ReverseString( string p_strC ) //reverses a string
	{
		char[] chrArr = p_strC.ToCharArray( 0, p_strC.Length );
		string strD = ""; //initialize variable
		Array.Reverse( chrArr );
		for( int intLtrNum = 0; intLtrNum < chrArr.Length; intLtrNum++ ) //scan each character in the array
		{
			strD = strD + chrArr[intLtrNum].ToString();
		}		
		return strD;
	}

	internal static bool IsAnyCharMissing( string p_strPattern, string p_strContent ) 
	{
		for( int intChrNum = 0; intChrNum < p_strPattern.Length; intChrNum++ )
		{
			// This is true when any single character of the pattern is absent from the content. An
			// empty pattern gives false.
			if( p_strContent.IndexOf( p_strPattern.Substring( intChrNum, 1 ) ) == -1 ) return true; 
		}
		return false;
	}

	internal static string KeepOnlyChars( string p_strContent, string p_strPattern )
	{
		// The loop walks backwards so that each Remove shifts only characters already checked.
		for( int intChrNum = p_strContent.Length - 1; intChrNum >= 0; intChrNum-- )
		{
			if( p_strPattern.IndexOf( p_strContent.Substring( intChrNum, 1 ) ) == -1 )
				p_strContent = p_strContent.Remove( intChrNum, 1 );
		}
		return p_strContent;
	}

	[System.Diagnostics.DebuggerHiddenAttribute]
	internal static void LimitToLetters( TextBox p_txtEdit, int p_intMaxLetters )
	{
		// This guards against nested calls. Assigning Text below can trigger change events, so if
		// this method runs from such a handler, the nested call returns here.
		if( m_bBoundsMessageShown ) return; //if the message was already shown ignore this call
		m_bBoundsMessageShown = true; //inidicate the message of invalid length has been shown
		// The character class also allows comma and space, not only letters. The maximum length is
		// the count of characters of that class.
		Regex objRegEx = new Regex( "^[a-z, A-Z]{0," + p_intMaxLetters.ToString() + "}$" );
		string strValid = "";
		string strContent = p_txtEdit.Text; //get the text from the text box

		//from the entire text starting from the end keep checking if any of the substrings within the text are valid
		for( int intLen = strContent.Length; intLen > 0; intLen-- )
		{
			if( objRegEx.IsMatch( strContent.Substring( 0, intLen ) ) )
			{
				strValid = strContent.Substring( 0, intLen );
				break;
			}
		}

		if( strValid != strContent ) //if the whole text is not valid
		{
			int intCursPos = p_txtEdit.SelectionStart; //save the position of the cursor
			p_txtEdit.Text = strValid; //replace the text with the substring of maximum size that is valid
			// The cursor is put back at its old index. Assigning Text would otherwise move it.
			p_txtEdit.SelectionStart = intCursPos; //restore the position of the cursor
		}
		m_bBoundsMessageShown = false; //message is no longer shown
	}

	internal static string GetWordBefore( string p_strText, int p_intPos ) //extract the word before the double click
	{
		//get the position of the closing parenthesis before p_intPos
		int intClosePrns = FindIsolatedBackwards( p_strText, ")",p_intPos );
		int intPos;
		if( intClosePrns > 0 && intClosePrns < p_intPos )
		{
			//get the length of the substring after the parentheses and before the current position 
			//when wanting to extract before the current position
			//if this length is 1, or the substring is empty when trimmed, and the current double-click position is not empty
			//(has a letter or number in it)
			//then the parentheses were probably clicked and the substring can be extracted.
			if( p_intPos - intClosePrns == 1 || ( p_strText.Substring( intClosePrns + 1, p_intPos - intClosePrns - 1 ).Trim().Length == 0 ) )
			{
				intPos = FindOpeningParenthesis( p_strText, intClosePrns ); //get the opening parenthesis that matches with the closing parenthesis
				// The result runs from the matching "(" up to, but not including, p_intPos.
				return p_strText.Substring( intPos, p_intPos - intPos ); //cut the selected parenthesis plus the substring before it
			}
		}

		//extract the letters between the first non-space char before p_intPos 
		//and the first space-char, line feed, tab, operator or isolator mark after it

		bool bAnyChar = false; //initialize variable as a flag that will be set to true once the first non-space char is detected
		int intStart = 0; //initialize variable
		string strChar; //initialize variable
		for( int intCurrPos = p_intPos - 1; intCurrPos >= 0; intCurrPos-- )
		{
			strChar = p_strText.Substring( intCurrPos, 1 ); //extract the current character
			if( !bAnyChar && ( strChar != " " ) ) bAnyChar = true;
			// Dot and double quote do not end the word, so qualified names and quoted parts stay
			// whole.
			if( bAnyChar && (m_cIsolationKeys.IndexOf( strChar ) >= 0) && (strChar != ".") && (strChar != "\"" )) 
			{
				intStart = intCurrPos + 1;
				break;
			}
		}
		// If no boundary is found, everything from the string start is returned.
		if( intStart == 0 ) return p_strText.Substring( 0 , p_intPos );
		else return p_strText.Substring( intStart, p_intPos - intStart );
	}

	internal static string GetWordAfter( string p_strText, int p_intPos ) //extract the word after the double click
	{
		//get the position of the opening parenthesis after p_intPos
		int intOpenNextPrns = FindIsolated( p_strText, "(", p_intPos );
		int intPos;
		if( intOpenNextPrns > 0 && intOpenNextPrns > p_intPos ) 
		{
			//get the length of the substring after the p_intPos and before the parentheses 
			//when wanting to extract after the current position
			//if this length is 1, or the substring is empty when trimmed, and the current double-click position is not empty
			//(has a letter or number in it)
			//then the parentheses were probably clicked and the substring can be extracted.
			if( intOpenNextPrns - p_intPos == 1 || ( p_strText.Substring( p_intPos + 1, intOpenNextPrns - p_intPos - 1 ).Trim().Length == 0 ) )
			{
				intPos = FindClosingBracket( p_strText, intOpenNextPrns, BracketType.Round ); //get the closing parenthesis that matches hte opening
				// The result runs from p_intPos + 1 through the matching ")".
				return p_strText.Substring( p_intPos + 1, intPos - p_intPos ); //cut the word after the parenthesis
			}
		}

		//extract the letters between the first non-space char after p_intPos 
		//and the first space-char, line feed, tab, operator or isolator mark after it

		bool bAnyChar = false; //initialize variable as a flag that will be set to true once the first non-space char is detected
		int intEnd = 0; //initialize variable
		string strChar; //initialize variable to store the char in the current position

		//scan all the characters from the current position until
		//we reach a space-char, line feed, tab, operator or isolator mark
		for( int intCurrPos = p_intPos + 1; intCurrPos <= p_strText.Length - 1; intCurrPos++ )
		{
			strChar = p_strText.Substring( intCurrPos, 1 ); //extract the current character
			if( !bAnyChar && ( strChar != " " ) ) bAnyChar = true;
			if( bAnyChar && (m_cIsolationKeys.IndexOf( strChar ) >= 0) && (strChar!=".") && (strChar != "\"" )) 
			{
				// intEnd is inclusive, so the substring length is intEnd - p_intPos.
				intEnd = intCurrPos - 1; //mark the end of the selected word one character before this mark
				break;
			}
		}
		// If no boundary is found, the rest of the string after p_intPos is returned.
		if( intEnd == 0 ) return p_strText.Substring( p_intPos + 1 );
		else return p_strText.Substring( p_intPos + 1, intEnd - p_intPos );
	}

	internal static void ReplaceAt( ref string p_strContent, int p_intStart, int p_intLength, string p_strReplace )
	{
		// This is the same as Remove followed by Insert at one index. The start and length must
		// lie inside the string, or Remove throws.
		p_strContent = p_strContent.Remove( p_intStart, p_intLength ).Insert( p_intStart, p_strReplace );
	}

	internal static void ReplaceAt( StringBuilder p_strContent, int p_intStart, int p_intLength, string p_strReplace )
	{
		p_strContent = p_strContent.Remove( p_intStart, p_intLength ).Insert( p_intStart, p_strReplace );
	}

	internal static void ReplaceOutsideComments( ref string p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bMatchCase )
	{
		int intPos = FindIsolated( p_strContent, p_strSearchFor, 0, false, p_bMatchCase ); //get the first isolated match outside strings
		while( intPos >= 0 ) //while a match was found
		{
			// A match counts as commented when a "//" appears after the last CRLF before it. A
			// "//" inside a string literal on that line also counts.
			if( !IsWithinComment( p_strContent, intPos ) ) //if the match was not within a comment
			{
				//replace the item in the string
				p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
				// The search resumes after the inserted text, so a replacement that contains the
				// search term is not matched again.
				intPos = FindIsolated( p_strContent, p_strSearchFor, intPos + p_strReplaceWith.Length, false, p_bMatchCase ); //get next isolated match outside strings
			}
			else
				intPos = FindIsolated( p_strContent, p_strSearchFor, intPos + p_strSearchFor.Length, false, p_bMatchCase ); //ignore match and get next isolated match outside strings
		}
	}

	internal static void ReplaceOutsideComments( StringBuilder p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bMatchCase )
	{
		int intPos = FindIsolated( p_strContent.ToString(), p_strSearchFor, 0, false, p_bMatchCase ); //get the first isolated match outside strings
		while( intPos >= 0 ) //while a match was found
		{
			if( !IsWithinComment( p_strContent.ToString(), intPos ) ) //if the match was not within a comment
			{
				//replace the item in the string
				p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
				intPos = FindIsolated( p_strContent.ToString(), p_strSearchFor, intPos + p_strReplaceWith.Length, false, p_bMatchCase ); //get next isolated match outside strings
			}
			else
				intPos = FindIsolated( p_strContent.ToString(), p_strSearchFor, intPos + p_strSearchFor.Length, false, p_bMatchCase ); //ignore match and get next isolated match outside strings
		}
	}

	internal static void ReplaceAll( ref string p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bMatchCase )
	{
		int intPos = FindIsolated( p_strContent, p_strSearchFor, 0, false, p_bMatchCase ); //get the first isolated match outside strings
		while( intPos >= 0 ) //while a match was found
		{
			//replace the item in the string
			p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
			// Resuming past the replacement keeps the loop finite even when the replacement
			// contains the search term. For example, replacing "x" with "x1" stops.
			intPos = FindIsolated( p_strContent, p_strSearchFor, intPos + p_strReplaceWith.Length, false, p_bMatchCase ); //get next isolated match outside strings
		}
	}

	internal static void ReplaceAll( StringBuilder p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bMatchCase )
	{
		int intPos = FindIsolated( p_strContent.ToString(), p_strSearchFor, 0, false, p_bMatchCase ); //get the first isolated match outside strings
		while( intPos >= 0 ) //while a match was found
		{
			//replace the item in the string
			p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
			intPos = FindIsolated( p_strContent.ToString(), p_strSearchFor, intPos + p_strReplaceWith.Length, false, p_bMatchCase ); //get next isolated match outside strings
		}
	}

	internal static void ReplaceIsolated( ref string p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bProcessAll )
	{
		// This overload uses the case-insensitive, isolation-checked search.
		int intPos = FindIsolated( p_strContent, p_strSearchFor, 0 ); //get the first isolated match outside strings
		if( intPos >= 0 ) //while the item was found in the program
		{
			if( p_bProcessAll ) //if the process all option is selected (ReplaceAll)
			{
				do
				{
					//replace the item in the program with the new value
					p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
					intPos = FindIsolated( p_strContent, p_strSearchFor, intPos + p_strReplaceWith.Length); //get next isolated match outside strings
				}
				while( intPos >= 0 ); //while the item to search was found repeat the process
			}
			else
				p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
		}
	}

	internal static void ReplaceIsolated( ref string p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bProcessAll, bool p_bSearchOutsideComment, bool p_bMatchCase )
	{
		// When p_bSearchOutsideComment is true, FindIsolated skips the isolation check. Strings
		// are still skipped either way.
		int intPos = FindIsolated( p_strContent, p_strSearchFor, 0, p_bSearchOutsideComment, p_bMatchCase ); //get the first match with specified skipping options
		if( intPos >= 0 ) //while the item was found in the program
		{
			if( p_bProcessAll ) //if the replace all option is selected
			{
				do
				{
					//replace the item in the program with the new value
					p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
					intPos = FindIsolated( p_strContent, p_strSearchFor, intPos + p_strReplaceWith.Length, p_bSearchOutsideComment, p_bMatchCase ); //get next match with specified skipping options
				}
				while( intPos >= 0 ); //while the item to search was found repeat the process
			}
			else
				p_strContent = p_strContent.Remove( intPos, p_strSearchFor.Length ).Insert( intPos, p_strReplaceWith );
		}
	}

	internal static string ReplaceIsolatedString( string p_strContent, string p_strSearchFor, string p_strReplaceWith, bool p_bProcessAll ) //return the changed string
	{
		ReplaceIsolated( ref p_strContent, p_strSearchFor, p_strReplaceWith, p_bProcessAll );
		return p_strContent;
	}

	/// <summary>
	/// This splits on the separator only outside string literals and round brackets. "a,f(b,c),d"
	/// on ',' gives "a", "f(b,c)" and "d".
	/// </summary>
	internal static string[] SplitOutsideStringsAndParentheses( string strContent, char chrLeaderTag )
	{
		string strPart = "";
		string[] arrParts = new string[1];
		string[] arrTemp;
		int intNumEntries = 0;
		int intLast;
		int intPos = -1;
		int intStart = -1;

		while( true )
		{
			// intLast is where the current part starts, one character past the previous accepted
			// separator.
			if( intStart == -1 ) intLast = 0;
			else intLast = intStart + 1;
			intPos = strContent.IndexOf( chrLeaderTag, intPos + 1 );
			if( intPos < 0 ) break;

			if( !IsWithinString( strContent , intPos ) && !IsWithinBrackets( strContent, intPos, BracketType.Round ) )
			{
				intNumEntries++;
				intStart = intPos;
				strPart = strContent.Substring( intLast, intStart - intLast );
				if( intNumEntries == 1 ) arrParts[0] = strPart;
				else
				{
					// The array grows by one element for each part.
					arrTemp = new string[intNumEntries];
					Array.Copy( arrParts, arrTemp, arrParts.Length );
					arrTemp[intNumEntries - 1] = strPart;
					arrParts = arrTemp;
				}
			}
		}

		// The text after the last accepted separator becomes the final part, which is empty if the
		// text ends with the separator.
		if( intNumEntries > 0 )
		{
			intNumEntries++;
			strPart = strContent.Substring( intLast );
			arrTemp = new string[intNumEntries];
			Array.Copy( arrParts, arrTemp, arrParts.Length );
			arrTemp[intNumEntries - 1] = strPart;
			arrParts = arrTemp;
			return arrParts;
		} 
		else
		{
			// With no accepted separator, the whole text is the only element.
			string[] arrOnlyOneEntry = new string[1];
			arrOnlyOneEntry[0] = strContent;
			return arrOnlyOneEntry;
		}
	}

	internal static int FindIsolated( string p_strContent, string p_strSearchWhat, int p_intStart, bool p_bSearchOutsideComment, bool p_bMatchCase )
	{
		int intPos;
		if( p_bMatchCase ) intPos = p_strContent.IndexOf( p_strSearchWhat, p_intStart );
		else intPos = p_strContent.ToUpper().IndexOf( p_strSearchWhat.ToUpper(), p_intStart );

		while( intPos != -1 ) //if the item to search is found in the program
		{
			// When p_bSearchOutsideComment is true, any non-string occurrence is accepted,
			// including one inside a longer word.
			if( p_bSearchOutsideComment || IsIsolated( p_strContent, p_strSearchWhat, intPos ) ) //if the item is isolated or isolation is not required
			{
				if( !IsWithinString( p_strContent , intPos ) ) return intPos; //if the item is not within a string it is valid here
			}

			// The search steps by one, so overlapping occurrences are also tried.
			if( p_bMatchCase ) intPos = p_strContent.IndexOf( p_strSearchWhat, intPos + 1 ); //start from the position of the item plus 1
			else intPos = p_strContent.ToUpper().IndexOf( p_strSearchWhat.ToUpper(), intPos + 1 ); //start from the position of the item plus 1
		}
		return -1; //if the item was not found return -1
	}

	internal static int FindIsolated( string p_strContent, string p_strSearchWhat, int p_intStart ) //case insensitive search
	{
		int intPos = p_strContent.ToUpper().IndexOf( p_strSearchWhat.ToUpper(), p_intStart );
		while( intPos != -1 ) //if the item to search is found in the program
		{
			if( IsIsolated( p_strContent, p_strSearchWhat, intPos ) ) //if the item is isolated
				if( !IsWithinString( p_strContent , intPos ) ) return intPos; //if the item is not within a string it is valid here
			intPos = p_strContent.ToUpper().IndexOf( p_strSearchWhat.ToUpper(), intPos + 1 ); //start from the position of the item plus 1
		}
		return -1; //if the item was not found return -1
	}

	internal static int FindClosingBracket( string p_strContent, int p_intStart, BracketType p_enmBracket )
	{
		//this function searches for a line ending like )
		//from between the brackets, text or class name ( ...
		bool bLineEndFound = false;
		// p_intStart should be the opening bracket, so the search begins at level 1. For "(a(b)c)"
		// from 0: the "(" at 2 gives level 2, the ")" at 4 gives level 1, and the ")" at 6 gives
		// level 0, so 6 is returned.
		int intLevel = 1;
		int intOp = -1;
		int intCl = -1;
		int intPos = p_intStart;
		do //search until the last )
		{
			switch( p_enmBracket )
			{
				case BracketType.Round:
					// Brackets inside string literals are ignored, because FindIsolated skips
					// them.
					intOp = FindIsolated( p_strContent, "(", intPos + 1, false, true );
					intCl = FindIsolated( p_strContent, ")", intPos + 1, false, true );
					break;
				case BracketType.Square:
					intOp = FindIsolated( p_strContent, "[", intPos + 1, false, true );
					intCl = FindIsolated( p_strContent, "]", intPos + 1, false, true );
					break;
				case BracketType.Curly:
					intOp = FindIsolated( p_strContent, "{", intPos + 1, false, true );
					intCl = FindIsolated( p_strContent, "}", intPos + 1, false, true );
					break;
			}
			// A nested opener counts only when it comes before the next closer.
			if( intOp >= 0 && intOp < intCl ) //if another opening parenthesis is found
			{
				if( intOp < intCl ) //if the next letter after the current isn't )
				{
					intLevel ++; //one more level is started
					intPos = intOp; //proceed with the parenthes found
				}
			}
			else
			{
				//if another opening parenthesis is not found
				//there would be a closing parenthesis because the class name is always detected after an opening parenthesis
				intLevel --; //close the level

				if( intLevel == 0 ) //if no more levels are required
				{
					bLineEndFound = true; //indicate the find
					break;
				}
				else intPos = intCl; //if more levels were required then indicate the find

			}
		}
		while( !bLineEndFound );

		// This is the closer that brought the level to zero.
		return intCl; //return the position found
	}

	internal static int FindOpeningParenthesis( string p_strContent, int p_intStart ) //start phrase going backwards
	{
		bool bLineStartFound = false;
		int intLevel = 1;
		int intPosOp, intPosCl;
		int intPos = p_intStart;
		do
		{
			// This mirrors FindClosingBracket backwards. p_intStart is the ")" position, and each
			// ")" found before the next "(" adds a level.
			intPosOp = FindIsolatedBackwards( p_strContent, "(", intPos - 1 );
			intPosCl = FindIsolatedBackwards( p_strContent, ")", intPos - 1 );

			if( intPosCl >= 0 && intPosCl > intPosOp )
			{
				intLevel++;
				intPos = intPosCl;
			}
			else
			{
				intLevel--;
				if( intLevel == 0 )
				{
					bLineStartFound = true;
					break;
				}
				else intPos = intPosOp;
			}
		}
		while( !bLineStartFound );

		// This is the "(" that brought the level to zero.
		return intPosOp;
	}

	internal static void CollapseSpaces( ref string p_strContent )
	{
		// Trailing spaces are removed first, and an all-space string ends up empty.
		p_strContent = p_strContent.TrimEnd(' ');
		if( p_strContent.Length == 0 ) return;//handles for division part
		// The search starts after the leading spaces, so indentation is kept.
		int intCharNum = p_strContent.Length - p_strContent.TrimStart(' ').Length;
		while( (intCharNum = p_strContent.IndexOf( "  ", intCharNum )) >= 0 ) 
		{
			if( IsWithinString( p_strContent, intCharNum ) ) intCharNum++;
			else p_strContent = p_strContent.Remove( intCharNum, 1 );
		}
	}

	internal static int FindIsolatedBackwards( string p_strContent, string p_strSearchWhat, int p_intStart )
	{
		// LastIndexOf with a start index finds a match that begins at or before p_intStart.
		int intPos = p_strContent.ToUpper().LastIndexOf( p_strSearchWhat.ToUpper(), p_intStart );
		while( intPos != -1 ) //if the expression to search is found in the program
		{
			if( IsIsolated( p_strContent, p_strSearchWhat, intPos )  ) //if the item is isolated
				if( !IsWithinString( p_strContent , intPos ) ) return intPos; //if the expression is not within a string it is valid here
			intPos = p_strContent.ToUpper().LastIndexOf( p_strSearchWhat.ToUpper(), intPos - 1 ); //start from the position of the item minus 1
		}
		return -1; //if the item was not found return -1
	}

	internal static bool IsWithinComment( string p_strContent, int p_intPos ) //check whether a position is within a comment
	{
		// Only "//" comments on the current CRLF-delimited line are detected.
		if( p_strContent.LastIndexOf( "//", p_intPos ) > p_strContent.LastIndexOf( ReturnLineFeed, p_intPos ) ) return true;
		return false;
	}

	internal static bool IsWithinString( string p_strContent, int p_intPos ) //check whether a position is within a string
	{
		//returns true if p_intPos is within quote pairs
		bool bGoSearch = false;
		// Quotes are counted only from the start of the current LF-delimited line. An odd number
		// of quotes before p_intPos means it is inside a string. In a"b"c, position 2 is inside
		// and 4 is not.
		int intStart = p_strContent.LastIndexOf( LineFeed, p_intPos );
		intStart = p_strContent.IndexOf( DbleQuoteStr, intStart + 1 ); 
		while( intStart < p_intPos && intStart >= 0 )
		{
			bGoSearch = !bGoSearch;
			intStart = p_strContent.IndexOf( DbleQuoteStr, intStart + 1 ); 
		}
		return bGoSearch;
	}

	internal static bool IsWithinBrackets( string p_strText, int p_intPos, BracketType p_enmBracket, int p_intStart )
	{
		//Check whether a position is within a bracket where you specify both the start and end positions.
		//This is useful for checking between two semi-colons using the ;, start as the following position 
		//after the last  bracket of the selected type and the end position as the current item 
		//by counting the number of the specific type of brackets between the two positions.
		int intOpenBracket = 0; //initialize variable
		int intCloseBracket = 0; //initialize variable
		switch( p_enmBracket )
		{
			case BracketType.Round:
				// Openers are counted before p_intPos, and closers up to and including it. A
				// closing bracket at p_intPos therefore counts as outside.
				intOpenBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart ), "(", false );
				intCloseBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart + 1 ), ")", false );;
				break;
			case BracketType.Square:
				intOpenBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart ), "[", false );
				intCloseBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart + 1 ), "]", false );;
				break;
			case BracketType.Curly:
				intOpenBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart ), "{", false );
				intCloseBracket = CountOccurrences( p_strText.Substring(p_intStart, p_intPos - p_intStart + 1 ), "}", false );;
				break;
		}
		if( intOpenBracket > intCloseBracket ) return true; //if the number of opening brackets is greater than closing brackets
		else return false; //count wasn't higher then return false
	}

	internal static bool IsWithinBrackets( string p_strText, int p_intPos, BracketType p_enmBracket )
	{
		//Check whether a position is within a bracket where you specify only the end positions
		//while the start is implicitly set to the beginning of the string to be checked.
		int intOpenBracket = 0; //initialize variable
		int intCloseBracket = 0; //initialize variable
		switch( p_enmBracket )
		{
			case BracketType.Round:
				// The count starts at the beginning of the text. Brackets in string literals are
				// not counted because CountOccurrences is passed false.
				intOpenBracket = CountOccurrences( p_strText.Substring( 0 , p_intPos ), "(", false );
				intCloseBracket = CountOccurrences( p_strText.Substring( 0, p_intPos + 1 ), ")", false );
				break;
			case BracketType.Square:
				intOpenBracket = CountOccurrences( p_strText.Substring( 0, p_intPos ), "[", false );
				intCloseBracket = CountOccurrences( p_strText.Substring( 0, p_intPos + 1 ), "]", false );
				break;
			case BracketType.Curly:
				intOpenBracket = CountOccurrences( p_strText.Substring( 0, p_intPos ), "{", false );
				intCloseBracket = CountOccurrences( p_strText.Substring( 0, p_intPos + 1 ), "}", false );
				break;
		}
		if( intOpenBracket > intCloseBracket ) return true; //if open parentheses are still deeper indicate so
		else return false; //count wasn't higher then return false
	}

	internal static int CountOccurrences( string p_strContent, string p_strWhat, bool p_bServeStringsAndComments )
	{
		if( p_strContent.Length == 0 ) return 0;
		int intCount = 0; //initialize the count variable
		int intPos = -1; //initialize the position variable
		do
		{
			intPos = p_strContent.IndexOf( p_strWhat, intPos + 1 ); //get the start position of occurance search
			// When the flag is false, occurrences inside string literals are skipped. The search
			// steps by one, so "aa" is counted twice in "aaa".
			if( intPos >= 0 && !p_bServeStringsAndComments && IsWithinString( p_strContent, intPos ) )
				continue; //avoid strings

			if( intPos >= 0 ) intCount = intCount + 1; //keep track of the total number of occurances
		}
		while( intPos >= 0 ); //if there are any occurances of the search string available
		return intCount; //return the total count of occurances
	}

	internal static string GetNextNonSpaceChar( string p_strContent, int p_intPos )
	{
		string strPart;
		for( int intCurrPos = p_intPos; intCurrPos <= p_strContent.Length - 1; intCurrPos++ )
		{
			strPart = p_strContent.Substring( intCurrPos, 1 );
			// Any whitespace is skipped. An empty string is returned when none is left.
			if( strPart.Trim().Length > 0 ) return strPart;
		}
		return "";
	}

	internal static string GetNextWord( string p_strContent, int p_intPos ) //get the next word from a given position
	{
		bool bAnyChar = false; //initialize variable
		string strChar;
		int intLen = 0; //initialize variable
		int intStart = -1; //initialize variable

		for( int intCurrPos = p_intPos; intCurrPos <= p_strContent.Length - 1; intCurrPos++ )
		{
			strChar = p_strContent.Substring( intCurrPos, 1 ); //store the current character
			// Leading boundary characters are skipped, and the word starts at the first other
			// character.
			if( !bAnyChar && m_cIsolationKeys.IndexOf( strChar ) == -1 )
			{
				bAnyChar = true;
				intStart = intCurrPos;
			}//if a any character is found that is not one of the special chars

			if( (bAnyChar) && (m_cIsolationKeys.IndexOf( strChar ) >= 0)&&( strChar != "." ) )
			{
				intLen = intCurrPos - intStart;
				break;
			}
		}

		// If no ending boundary is found, the trimmed rest of the text from p_intPos is returned.
		if( intLen == 0 ) return p_strContent.Substring( p_intPos ).Trim();
		else return p_strContent.Substring( intStart, intLen ).Trim();
	}

	internal static string GetPreviousWord( string p_strContent, int p_intPos ) //get the previous word
	{
		bool bAnyChar = false; //initialize variable
		string strChar; 
		int intLen = 0; 
		int intEnd = -1;  

		// The scan includes the character at p_intPos itself.
		for( int intCurrPos = p_intPos; intCurrPos >= 0; intCurrPos-- ) //begin the checking backwards
		{
			strChar = p_strContent.Substring( intCurrPos, 1 ); //store the current character
			if( !bAnyChar && m_cIsolationKeys.IndexOf( strChar ) == -1 ) //if a character was not already found
			{
				bAnyChar = true;
				intEnd = intCurrPos;
			}//if a any character is found that is not one of the special chars

			if( (bAnyChar) && (m_cIsolationKeys.IndexOf( strChar ) >= 0) && (strChar!="." ))
			{
				intLen = intEnd - intCurrPos; //find the length of the selected string
				break;
			}
		}

		// If no starting boundary is found, the trimmed text from the start through p_intPos is
		// returned.
		if( intLen == 0 ) return p_strContent.Substring( 0, p_intPos + 1 ).Trim();
		else return p_strContent.Substring( 1 + intEnd - intLen, intLen ).Trim();
	}

	internal static string GetParenthesesContent( string p_strContent, int p_intPos )
	{
		// p_intPos should be the opening "(". The result excludes both brackets.
		int intClPrnthInCalled = FindClosingBracket( p_strContent, p_intPos, BracketType.Round ); 
		if( intClPrnthInCalled != -1 )
			return p_strContent.Substring( p_intPos + 1, intClPrnthInCalled - p_intPos - 1 ); //cut the called portion
		return "";
	}

	private static bool IsIsolated( string p_strText, string p_strSearchWhat, int p_intPos )
	{
		//the character before and after the found pattern must be an isolation character
		if( p_intPos > 0 && m_cIsolationKeys.IndexOf( p_strText.Substring( p_intPos - 1, 1 ) ) == -1 && m_cIsolationKeys.IndexOf( p_strSearchWhat.Substring( 0, 1 ) ) == -1 ) return false;
		if( p_intPos + p_strSearchWhat.Length < p_strText.Length && m_cIsolationKeys.IndexOf( p_strText.Substring( p_intPos + p_strSearchWhat.Length, 1 ) ) == -1 && m_cIsolationKeys.IndexOf( p_strSearchWhat.Substring( p_strSearchWhat.Length - 1, 1 ) ) == -1 ) return false;
		return true;
	}
}
