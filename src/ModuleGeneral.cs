/*
 * Scans strings character by character to test for and pull out identifiers. IsLetter counts '$'
 * and every character above 127 as a letter. The other methods build on it, with '@' allowed only
 * at a name's start or right after a dot, and the "ValidCase" versions letting dotted names run
 * through.
 */
using System;

internal static class ModuleGeneral
{
    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool IsIdentifierStart( char test )
    {
        if( IsLetter( test ) ) return true;
        if( test == '_' ) return true;
        if( test == '@' ) return true;
        return false;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool IsLetterDigit( char test )
    {
        return IsLetter( test ) || char.IsDigit( test ) || test == '_';
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool IsLetter( char test )
    {
        if( test == 0 ) return false;
        if( test == '$' ) return true;
        // Any non-ASCII character counts as a letter here, without asking char.IsLetter.
        if( test > (char) 127 ) return true;
        return char.IsLetter( test );
    }

    private static readonly char[] InvalidNameCharList = new char[] { ' ', '{', '}', '[', ']', '(', ')', '=', ',', '/', '<', '>', '+', '*', '-', ';', ':', '"', '^', '~', '#', '%', '&', '|', '\'', '\\', '?' };

    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool LooksLikeValidName( string test )
    {
        if( test.Length == 0 ) return false;

        int atLocation = test.LastIndexOf( '@' );
        // '@' must be the first character or follow a dot. "x.@y" and "@a" pass, while "a@b"
        // returns false.
        if( atLocation > 0 && test[atLocation - 1] != '.' ) return false;
        if( char.IsDigit( test[0] ) ) return false;
        // Only this check uses the trimmed text. Length and the first-character test see the
        // original, so " 1a" is not caught by the digit rule. Dots and '$' are not in the list, so
        // dotted names pass.
        if( test.Trim().IndexOfAny( InvalidNameCharList ) > -1 ) return false;
        return true;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static string GetTailEnd( string test )
    {
        test = test.TrimEnd();
        if( test.Length == 0 ) return "";
        for( int left = test.Length - 1; left > -1; left-- )
        {
            if( test[left] == '@' )
            {
                return test.Substring( left );
            }
            else if( IsLetter( test[left] ) == false && char.IsDigit( test, left ) == false && test[left] != '_' )
            {
                return test.Substring( left + 1 );
            }
        }
        return test;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static string GetTailEndValidCase( string test )
    {
        test = test.TrimEnd();
        if( test.Length == 0 ) return "";
        for( int left = test.Length - 1; left > -1; left-- )
        {
            // Unlike GetTailEnd, dots are skipped. For "y = Me.Text" the scan passes the dot and
            // stops at the space, returning "Me.Text".
            if( IsLetter( test[left] ) == false && char.IsDigit( test, left ) == false && test[left] != '_' )
            {
                if( test[left] == '@' )
                {
                    // An '@' that follows a dot, or sits at index 0 or 1, does not end the name,
                    // and the scan continues past it.
                    if( left > 1 && test[left - 1] != '.' ) return test.Substring( left );
                }
                else if( left > 0 && test[left] == '.' )
                {
                    continue;
                }
                else
                {
                    // A dot at index 0 lands here, so ".a" returns "a".
                    return test.Substring( left + 1 );
                }
            }
        }
        return test;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool PartnerIsSpecial( string test, int location )
    {
        if( location > 0 && test[location - 1] == '.' ) return true;
        return false;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static bool PartnerIsSpecial( string test, int location, out int newLocation )
    {
        if( location > 0 && test[location - 1] == '.' )
        {
            newLocation = location - 1;
            return true;
        }
        newLocation = -1;
        return false;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static string GetWord( string test )
    {
        test = test.TrimStart();
        if( test.Length == 0 ) return "";
        if( IsIdentifierStart( test[0] ) == false ) return "";
        for( int right = 1; right < test.Length; right++ )
        {
            if( IsLetter( test[right] ) == false && char.IsDigit( test, right ) == false && test[right] != '_' )
            {
                return test.Substring( 0, right );
            }
        }
        return test;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static string GetWordValidCase( string test )
    {
        test = test.TrimStart();
        if( test.Length == 0 ) return "";
        if( IsIdentifierStart( test[0] ) == false ) return "";
        // A dot lets the name continue, and '@' is allowed only right after a dot. "a.b.@c d"
        // yields "a.b.@c", while a trailing dot is kept, as in "a.".
        bool lastCharWasDot = false;
        for( int right = 1; right < test.Length; right++ )
        {
            if( IsLetter( test[right] ) == false && char.IsDigit( test, right ) == false && test[right] != '_' )
            {
                if( lastCharWasDot == true && test[right] == '@' ) lastCharWasDot = false;
                else if( test[right] == '.' ) lastCharWasDot = true;
                else return test.Substring( 0, right );
            }
            else lastCharWasDot = false;
        }
        return test;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    internal static string FilterToLetterDigitUnderscore( string test )
    {
        string catcher = "";
        for( int left = 0; left < test.Length; left++ )
        {
            if( IsLetter( test[left] ) || char.IsDigit( test[left] ) || test[left] == '_' )
            {
                catcher += test[left];
            }
        }
        return catcher;
    }
}
