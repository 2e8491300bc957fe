/*
 * Rewrites single lines, or whole StringBuilder buffers, of VB.NET source into C# form: keywords,
 * declarations, casts, operators, event wiring, preprocessor directives, Select Case branches, For
 * and For Each headers, and Declare statements. Each static method takes the text by ref or as a
 * builder and edits it in place. Text searching and splicing go through z_a248. Type mapping goes
 * through z_a129, symbol registration through z_a167, and warnings and to-do notes through z_a221.
 * Several methods report facts back through ref parameters, such as the category flags of z_a45 or
 * the return type of z_a55, for the caller to act on. Some methods call others: z_a44 feeds a
 * generated signature to z_a55, z_a48 ends with z_a50, and z_a71 runs z_a65 and z_a70 before its
 * operator rewrites.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Holds no fields and keeps no state between calls, so each result depends only on the arguments
/// and on the z_a82 switches that z_a65, z_a66 and z_a80 read.
/// </summary>
internal class z_a41
{
    /// <summary>
    /// For each of the four z_a292 constants z_a404, z_a401, z_a358 and z_a403, asks z_a248.z_a271
    /// to turn "keyword X" into "X keyword" across the builder, so the given keyword ends up after
    /// them. For example, keyword + " " + z_a292.z_a358 becomes z_a292.z_a358 + " " + keyword.
    /// </summary>
    internal static void z_a42(StringBuilder builder, string keyword)
    {
        z_a248.z_a271(builder, keyword + " " + z_a292.z_a404,
                    z_a292.z_a404 + " " + keyword, false);
        z_a248.z_a271(builder, keyword + " " + z_a292.z_a401,
                    z_a292.z_a401 + " " + keyword, false);
        z_a248.z_a271(builder, keyword + " " + z_a292.z_a358,
                    z_a292.z_a358 + " " + keyword, false);
        z_a248.z_a271(builder, keyword + " " + z_a292.z_a403,
                    z_a292.z_a403 + " " + keyword, false);
    }

    /// <summary>
    /// Builds a C# entry point that runs a new instance of the type named by z_a236.z_a237, and
    /// splices it into the builder at insertPos.
    /// </summary>
    internal static void z_a43(StringBuilder builder, int insertPos)
    {
        string appRunStatement =
            "Application.Run(new " + z_a236.z_a237 + "());";

        // Lines are joined with CRLF and the Application.Run call is indented by one tab. The
        // [STAThread] attribute comes first, on its own line, above Main.
        string mainDecl = "[STAThread]\r\nstatic void Main()\r\n{\r\n\t"
            + appRunStatement + "\r\n}";

        // The inserted block is framed by z_a248.z_a254 on both sides. insertPos must lie between
        // 0 and builder.Length, or StringBuilder.Insert throws ArgumentOutOfRangeException.
        builder.Insert(insertPos, z_a248.z_a254 + mainDecl + z_a248.z_a254);
    }

    /// <summary>
    /// Rewrites a declaration built around z_a292.z_a345 in one of two ways. If a " z_a300 " clause
    /// comes before the parameter list, the type text after it is moved next to the name. Otherwise
    /// the line becomes two statements: a generated signature run through z_a55, then a z_a345
    /// declaration that uses the generated name as its type.
    /// </summary>
    internal static void z_a44(string modifier, ref string line)
    {
        string z_declVarType = "";
        // With an explicit modifier, the mapped modifier from z_a129.z_a144 replaces it in front
        // of z_a345, and the same mapped text becomes the declared type used further down.
        if (modifier.Length > 0)
        {
            z_declVarType = z_a129.z_a144(modifier);
            z_a248.z_a273(ref line,
                    modifier + " " + z_a292.z_a345 + " ",
                    z_declVarType + " " + z_a292.z_a345 + " ", false);
        }
        else
        {
            // With no modifier, z_a0.z_a37 edits the line first. The declared type falls back to
            // z_a292.z_a404, and the modifier used in the generated signature becomes
            // z_a248.z_a259 of that constant.
            z_a0.z_a37(ref line);
            z_declVarType = z_a292.z_a404;
            modifier = z_a248.z_a259(z_a292.z_a404);
        }

        int parenPos = line.IndexOf("(");
        int newPos = z_a248.z_a277(line, " " + z_a292.z_a300 + " ", 0);
        // A " z_a300 " found after the first "(" belongs to the parameter list or to a return
        // clause, so it is ignored and newPos becomes -1.
        if (parenPos >= 0 && newPos > parenPos)
        {
            newPos = -1;
        }

        if (newPos >= 0)
        {
            string newFullTypeStr = "";
            string newTypeStr = "";
            int typeStartPos = 0;

            // newPos + 4 skips the matched " z_a300 " text by a fixed count of four characters, so
            // typeStartPos lands on the first character of the type.
            typeStartPos = newPos + 4;
            newFullTypeStr = line.Substring(typeStartPos);
            newTypeStr = z_a129.z_a141(newFullTypeStr);
            // Removes the whole " z_a300 <type>" tail. The next call then writes the type mapped
            // by z_a129.z_a141 right after the z_a345 keyword, so the declaration reads modifier,
            // z_a345, type, name.
            z_a248.z_a273(ref line,
                    " " + z_a292.z_a300 + " " + newFullTypeStr, "");
            z_a248.z_a273(ref line,
                z_declVarType + " " + z_a292.z_a345 + " ",
                z_declVarType + " " + z_a292.z_a345 + " " + newTypeStr + " ");
            return;
        }

        // On this path the line must contain "(" after the name, because the name runs from just
        // past "z_a345 " up to parenPos. Without it the Substring length is negative and throws.
        int namePos = z_a248.z_a277(line, z_a292.z_a345 + " ", 0);
        int nameStartPos = namePos + z_a292.z_a345.Length + 1;
        string declVarName = line.Substring(nameStartPos, parenPos - nameStartPos).Trim();
        // The generated type name is the declared name followed by z_a248.z_a259(z_a292.z_a313).
        // The second statement reuses this exact text as its type, so both statements must be
        // built from the same declVarPrefix.
        string declVarPrefix =
            declVarName + z_a248.z_a259(z_a292.z_a313);
        // The text z_a248.z_a291 returns for the parenthesis at parenPos, trimmed, becomes the
        // parameter list of the generated signature.
        string declVarSuffix = z_a248.z_a291(line, parenPos).Trim();

        // The generated signature is the modifier, z_a259 of z_a313, z_a259 of z_a422, the
        // generated name, and the parameters in parentheses. Its shape lets z_a55 treat it like
        // any other member signature.
        string declStatement = modifier + " " + z_a248.z_a259(z_a292.z_a313) + " " +
                      z_a248.z_a259(z_a292.z_a422) + " " +
                      declVarPrefix + "(" + declVarSuffix + ")";

        // These locals only satisfy z_a55's ref parameters. In order they receive its
        // returns-value flag, its return type, its return-type attributes and its null-reference
        // flag, and none of them is read afterwards.
        bool z_ignoreRestrictions = false;
        string z_newArrayType = "";
        string z_newArraySubscriptValues = "";
        bool z_convertNullable = false;

        z_a55(modifier, ref declStatement, false, ref z_ignoreRestrictions,
                    ref z_newArrayType, ref z_newArraySubscriptValues,
                    false, false, ref z_convertNullable );

        // The second statement declares a member of the generated type under the original name:
        // declared type, z_a345, generated type name, then name.
        string z_newFirstCodeLine = z_declVarType + " " + z_a292.z_a345 + " " +
                declVarPrefix + " " + declVarName;

        // Both statements go back through the ref line, separated by ";" and z_a248.z_a254.
        line = declStatement + ";" + z_a248.z_a254 + z_newFirstCodeLine;
    }

    /// <summary>
    /// Classifies a whole line by comparing its trimmed upper-case text with z_a292 keyword
    /// constants. On a match it rewrites the line, often to a lone "}" that closes a block, and
    /// raises or clears category flags for the caller. Only the flags named in the matching branch
    /// are written; all others keep the values the caller passed in. z_keywordFound is set true up
    /// front and cleared only when nothing matches.
    /// </summary>
    internal static void z_a45(
                            ref string line, ref bool z_keywordFound,
                            ref bool z_functionCall,
                            ref bool z_selectCategory,
                            ref bool z_loopCategory,
                            ref bool z_continueIfCategory,
                            ref bool z_loopStartCategory,
                            ref bool z_ifCategory,
                            ref bool z_ifNeedsClosingBrace,
                            ref bool z_functionOrSubCategory,
                            ref bool z_arrayCategory,
                            ref bool z_arrayNeedsStatic,
                            ref bool z_loopOnCategory,
                            ref bool z_retunCategory,
                            ref bool z_whileOnCategory,
                            ref bool z_doMultLoopCategory)
    {
        // Trimming and upper-casing both sides makes each comparison independent of indentation
        // and letter case. Because the tests are exact equality, a line carrying any extra text
        // matches nothing here, apart from the z_a413 forms handled below.
        string upStr = line.Trim().ToUpper();

        z_keywordFound = true;

        if (upStr == z_a292.z_a329.ToUpper())
        {
            // The matched keyword becomes "}" and the function-or-sub flag is cleared, which tells
            // the caller that a block has closed.
            z_a248.z_a273(ref line, z_a292.z_a329, "}");
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a337.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a337, "}");
            z_ifCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a322.ToUpper())
        {
            // Search and replacement are the same constant in this branch. What matters is the
            // flags: z_arrayCategory and z_arrayNeedsStatic are raised and the function-or-sub
            // flag is cleared.
            z_a248.z_a273(ref line, z_a292.z_a322, z_a292.z_a322);
            z_arrayCategory = true;
            z_arrayNeedsStatic = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a333.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a333, "}");
            z_ifCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a327.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a327, "}");
            z_ifCategory = true;
            z_ifNeedsClosingBrace = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a410.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a410, z_a292.z_a410);
            z_loopOnCategory = true;
        }
        else if (upStr == z_a292.z_a340.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a340, "}");
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a360.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a360, z_a292.z_a360);
            z_retunCategory = true;
            z_arrayCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a328.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a328, "}");
            z_ifNeedsClosingBrace = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a413.ToUpper()
                || upStr.StartsWith(z_a292.z_a413.ToUpper() + "(")
                || upStr.StartsWith(z_a292.z_a413.ToUpper() + " ("))
        {
            // This keyword also matches when followed by "(" or " (". The line is then cut right
            // after the keyword, so with keyword K the text "K (x)" is reduced to "K" before the
            // flags are set.
            int returnPos = line.ToUpper().IndexOf(z_a292.z_a413.ToUpper());
            line = line.Substring(0, returnPos + z_a292.z_a413.Length);
            z_a248.z_a273(ref line, z_a292.z_a413,
                            z_a292.z_a413);
            z_arrayCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a335.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a335, "}");
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a352.ToUpper())
        {
            // z_a352, z_a350 and z_a349 are each rewritten to z_a410 and raise z_loopOnCategory,
            // the same result as the z_a410 branch above.
            z_a248.z_a273(ref line, z_a292.z_a352, z_a292.z_a410);
            z_loopOnCategory = true;
        }
        else if (upStr == z_a292.z_a350.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a350, z_a292.z_a410);
            z_loopOnCategory = true;
        }
        else if (upStr == z_a292.z_a349.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a349, z_a292.z_a410);
            z_loopOnCategory = true;
        }
        else if (upStr == z_a292.z_a325.ToUpper())
        {
            // No text change: only z_continueIfCategory is raised and the function-or-sub flag
            // cleared. The z_a338 branch below likewise only changes flags, clearing
            // z_functionCall.
            z_functionOrSubCategory = false;
            z_continueIfCategory = true;
        }
        else if (upStr == z_a292.z_a338.ToUpper())
        {
            z_functionCall = false;
            z_functionOrSubCategory = false;
            z_loopStartCategory = true;
        }
        else if (upStr == z_a292.z_a326.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a326, "}");
            z_selectCategory = false;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a330.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a330, "}");
            z_loopCategory = false;
            z_functionOrSubCategory = false;
            z_doMultLoopCategory = true;
        }
        else if (upStr == z_a292.z_a331.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a331, "}");
            z_continueIfCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a332.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a332, "}");
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a336.ToUpper())
        {
            // This keyword becomes a call that ends the process with exit code 0.
            z_a248.z_a273(ref line, z_a292.z_a336,
                        "System.Environment.Exit(0)");
        }
        else if (upStr == z_a292.z_a419.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a419,
                        "System.Diagnostics.Debugger.Break()");
        }
        else if (upStr == z_a292.z_a351.ToUpper())
        {
            // Sets only z_whileOnCategory. The line is left as it is.
            z_whileOnCategory = true;
        }
        else if (upStr == z_a292.z_a429.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a429, z_a292.z_a429);
            z_arrayCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a356.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a356, z_a292.z_a356);
            z_arrayNeedsStatic = true;
            z_arrayCategory = true;
            z_functionOrSubCategory = false;
        }
        else if (upStr == z_a292.z_a339.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a339, "}");
            z_functionOrSubCategory = false;
        }
        else
        {
            // No constant matched. The line and every flag except z_keywordFound are left
            // untouched.
            z_keywordFound = false;
        }
    }

    /// <summary>
    /// Rewrites every call of one conversion function in the builder as a call on VBCasts. For
    /// example, with castFunction "CInt", "CInt (x)" becomes "VBCasts.CInt(x)".
    /// </summary>
    internal static void z_a46(StringBuilder builder, string castFunction)
    {
        // Removing the space before "(" first lets the single "name(" pattern below catch both
        // spellings.
        z_a248.z_a271(builder, castFunction + " (", castFunction + "(");
        // CSng is the one name mapped to a different target, VBCasts.CFloat; every other name
        // keeps its own name on VBCasts.
        if (castFunction == "CSng")
        {
            z_a248.z_a271(builder, castFunction + "(", "VBCasts.CFloat(");
        }
        else
        {
            z_a248.z_a271(builder, castFunction + "(", "VBCasts." + castFunction + "(");
        }
    }

    /// <summary>
    /// Rewrites each object-creation expression that starts with z_a292.z_a384 and a space. The
    /// type after the keyword is mapped through z_a129.z_a141. "()" is added when no argument list
    /// follows, and a list followed by "{" is passed through z_a0.z_a26. Any " {}" left over is
    /// dropped at the end.
    /// </summary>
    internal static void z_a47(ref string line)
    {
        string newKeyword = z_a292.z_a384 + " ";

        int newPos = -1;
        string z_oldTypeStr = "";
        string z_newTypeStr = "";

        // Normalises empty braces so the " {}" removed at the end matches the forms "{ }" and
        // "){}" as well.
        line = line.Replace("{ }", "{}");
        line = line.Replace("){}", ") {}");

        // Each search starts one past the previous hit, so the loop moves forward through the line
        // and stops once z_a248.z_a277 returns -1.
        while ((newPos = z_a248.z_a277(line, newKeyword, newPos + 1)) >= 0)
        {
            // z_a248.z_a289 reads the type word that starts right after the keyword and its space.
            z_oldTypeStr = z_a248.z_a289(line, newPos + newKeyword.Length);
            z_newTypeStr = z_a129.z_a141(z_oldTypeStr);

            // z_postText is what z_a248.z_a288 finds right after the type. It picks the case: "("
            // means an argument list, "[" means an array creation that is left alone, and anything
            // else means "()" must be added.
            string z_postText = z_a248.z_a288(
                        line, newPos + newKeyword.Length + z_oldTypeStr.Length);

            if (z_postText == "(")
            {                
                int parenParenPos = line.IndexOf(
                                        "(", newPos + newKeyword.Length +
                                        z_oldTypeStr.Length);

                // z_a0.z_a25 gives the index of the ")" that closes the argument list opened at
                // parenParenPos.
                int parenParenCloseIndex = z_a0.z_a25(line, parenParenPos);

                if ( z_a248.z_a288(line, parenParenCloseIndex + 1) == "{" )
                {
                    string addedText = "";

                    // Takes the span from the keyword through the closing parenthesis. For
                    // example, newPos 10 and a closing index of 25 give 1 + 15 = 16 characters.
                    string prenewStatement = line.Substring(
                            newPos, 1 + (parenParenCloseIndex - newPos));

                    // The original length is kept before z_a0.z_a26 changes the text, so z_a267
                    // replaces exactly the old span with the longer one.
                    int addedlen = prenewStatement.Length;

                    z_a0.z_a26(ref prenewStatement,
                            out addedText, "");

                    // The text z_a0.z_a26 hands back through addedText is appended to the creation
                    // expression, ahead of the "{" that follows.
                    prenewStatement += addedText;

                    z_a248.z_a267(ref line,
                        newPos, addedlen, prenewStatement);
                }

                // With an argument list, only the type name is swapped; the existing parentheses
                // stay.
                z_a248.z_a273(ref line, newKeyword + z_oldTypeStr,
                                        newKeyword + z_newTypeStr);
            }
            else if (z_postText != "[")
            {
                // No argument list and no "[": C# requires parentheses on a constructor call, so
                // "()" is appended after the mapped type.
                z_a248.z_a273(ref line, newKeyword + z_oldTypeStr,
                                        newKeyword + z_newTypeStr + "()");
            }
        }

        // Clean up any remaining empty braces with a space
        z_a248.z_a273(ref line, " {}", "", true);
    }

    /// <summary>
    /// Applies expression-level rewrites: Single type characters in Font constructor calls, MyClass
    /// qualifiers, hexadecimal literals and the string-concatenation operator. It ends by running
    /// the integer-division rewrite in z_a50.
    /// </summary>
    internal static void z_a48(ref string line)
    {
        // Only on lines that build a System.Drawing.Font, a VB single-precision type character "!"
        // before "," or ")" becomes the C# float suffix F.
        if (line.IndexOf("System.Drawing.Font(") >= 0)
        {
            line = line.Replace("!,", "F,");
            line = line.Replace("!)", "F)");
        }

        // Quickly check for MyClass for
        // a warning since C# doesn't have it
        if (z_a248.z_a277(line, "MyClass.", 0) >= 0)
        {
            // The warning is recorded and z_a221.z_a235 is called before the qualifier is removed
            // from the line.
            z_a221.z_a233(z_a221.z_a225.Warning,
                "C# does not have an equivalent to VB.NET's 'MyClass' keyword");
            z_a221.z_a235();
            z_a248.z_a273(ref line, "MyClass.", "", true);
        }

        // "&H" must become "0X" before the next call turns each remaining "&" into "+"; in the
        // opposite order a hexadecimal literal would end up starting with "+H".
        z_a248.z_a273(ref line, "&H", "0X", true, true, true);
        z_a248.z_a273(ref line, "&", "+", true, true, false);

        // Integer division - split off to its own function
        z_a50(ref line);
    }

    internal static void z_a49(ref string line)
    {

        int z_startScanPos = -1;
        // Scanning resumes one past the last "[" found. The two true arguments are passed on to
        // z_a248.z_a277 unchanged.
        while ((z_startScanPos = z_a248.z_a277(line, "[",
                z_startScanPos + 1, true, true)) >= 0)
        {
            int origBracketClosePos = z_a248.z_a279(line,
                                z_startScanPos,
                                z_a248.z_a249.Square);

            if (origBracketClosePos >= 0)
            {
                // The opening bracket is swapped for "@" one character for one, so
                // origBracketClosePos still points at the closing bracket for the Remove that
                // follows.
                z_a248.z_a267(ref line, z_startScanPos, 1, "@");
                line = line.Remove(origBracketClosePos, 1);
            }
        }

    }

    /// <summary>
    /// Rewrites the VB integer-division operator "\" and its compound form "\=" outside string
    /// literals, then records one warning with the number of rewrites.
    /// </summary>
    internal static void z_a50(ref string line)
    {
        int pos = -1;
        int numres = 0;
        while ((pos = line.IndexOf(@"\", pos + 1)) > 0)
        {
            if (!z_a248.z_a284(line, pos))     // Common function to ignore strings
            {
                // "\=" becomes "/=" by changing only the backslash. No Floor call is added for the
                // compound form.
                if ( (pos + 1) < line.Length 
                     && z_a248.z_a288(line, pos + 1) == "=")
                {
                    z_a248.z_a267(ref line, pos, 1, "/");
                }
                else
                {
                    // z_a248.z_a265 and z_a248.z_a266 read the operands to the left and right of
                    // the operator. With operands L and R, the text "L\R" becomes
                    // "System.Math.Floor(L/R)".
                    string code = z_a248.z_a265(line, pos);
                    string divider = z_a248.z_a266(line, pos);
                    z_a248.z_a273(ref line, code + @"\" + divider,
                        "System.Math.Floor(" + code + "/" + divider + ")");
                }

                // Counts both forms of rewrite, for the message below.
                ++numres;

            }

        }

        // The warning is written only when at least one backslash outside a string was rewritten.
        if (numres > 0)
        {
            z_a221.z_a233(z_a221.z_a225.Warning,
                "The VB integer division operator \\ was replaced "
                + numres.ToString() +
                " time(s) by the regular division operator /");
        }
    }

    /// <summary>
    /// Maps the modifier in front of z_a292.z_a421 through z_a129.z_a144 and renames z_a421 to
    /// z_a420. With no modifier, z_a0.z_a37 edits the line first and only the keyword is renamed.
    /// </summary>
    internal static void z_a51(string modifier, ref string line)
    {
        if (modifier.Length > 0)
        {
            z_a248.z_a273(ref line,
                    modifier + " " + z_a292.z_a421 + " ",
                    z_a129.z_a144(modifier) + " " + z_a292.z_a420 + " ");
        }
        else
        {
            // With no modifier, the keyword is matched with a space on each side, so it must not
            // start the line.
            z_a0.z_a37(ref line);
            z_a248.z_a273(ref line,
                    " " + z_a292.z_a421 + " ",
                    " " + z_a292.z_a420 + " ");
        }
    }

    /// <summary>
    /// Rewrites the modifier and three z_a292 keyword pairs on a declaration line.
    /// z_functionCallFlag is set in both branches at the end, so the caller's value is always
    /// overwritten: true exactly when " z_a381 " appears.
    /// </summary>
    internal static void z_a52(string modifier, ref string line,
                            ref bool z_functionCallFlag)
    {
        if (modifier.Length > 0)
        {
            z_a248.z_a273(ref line,
                    modifier + " ",
                    z_a129.z_a144(modifier) + " ");
        }
        else
        {
            z_a0.z_a37(ref line);
        }

        // Search and replacement are the same here. The next two calls rename z_a382 to z_a294 and
        // z_a388 to z_a411.
        z_a248.z_a273(ref line,
                    " " + z_a292.z_a309 + " ",
                    " " + z_a292.z_a309 + " ");
        z_a248.z_a273(ref line,
                    " " + z_a292.z_a382 + " ",
                    " " + z_a292.z_a294 + " ");
        z_a248.z_a273(ref line,
                    " " + z_a292.z_a388 + " ",
                    " " + z_a292.z_a411 + " ");

        // The two-word form "z_a404 z_a381" is rewritten before the lone z_a381, because once
        // z_a381 has been renamed the two-word form can no longer be found.
        if (z_a248.z_a277(line, " " + z_a292.z_a381 + " ", 0) >= 0)
        {
            z_a248.z_a273(ref line,
                z_a292.z_a404 + " " + z_a292.z_a381 + " ",
                z_a292.z_a371 + " " + z_a292.z_a309 + " ");
            z_a248.z_a273(ref line,
                " " + z_a292.z_a381 + " ",
                " " + z_a292.z_a309 + " ");
            z_functionCallFlag = true;
        }
        else
        {
            z_functionCallFlag = false;
        }
    }

    /// <summary>
    /// Rewrites a declaration header built around z_a292.z_a342. The text after the keyword is
    /// replaced by a start value from z_a129.z_a158, a colon and a type picked from what follows
    /// z_a300 on the line.
    /// </summary>
    internal static void z_a53(string modifier, ref string line)
    {
        if (modifier.Length > 0)
        {
            z_a248.z_a273(ref line,
                    modifier + " " + z_a292.z_a342 + " ",
                    z_a129.z_a144(modifier) + " " + z_a292.z_a342 + " ");
        }
        else
        {
            z_a0.z_a37(ref line);
            z_a248.z_a273(ref line,
                    " " + z_a292.z_a342 + " ",
                    " " + z_a292.z_a342 + " ");
        }

        string z_start, z_stepVariable;

        // The keyword's position is found with a leading space. The line is later cut right after
        // the keyword.
        int z_toKeywordPos = line.IndexOf(" " + z_a292.z_a342);

        // The first of z_a375, z_a416 and z_a304 found after z_a300 wins. A match at index 0 is
        // not counted because the test is "> 0".
        if ((line.ToUpper().IndexOf(
                    z_a292.z_a300.ToUpper() + " " +
                    z_a292.z_a375.ToUpper())) > 0)
        {
            z_stepVariable = z_a292.z_a375;
        }
        else if ((line.ToUpper().IndexOf(
                    z_a292.z_a300.ToUpper() + " " +
                    z_a292.z_a416.ToUpper())) > 0)
        {
            z_stepVariable = z_a292.z_a416;
        }
        else if ((line.ToUpper().IndexOf(
                    z_a292.z_a300.ToUpper() + " " +
                    z_a292.z_a304.ToUpper())) > 0)
        {
            z_stepVariable = z_a292.z_a304;
        }
        else
        {
            // When none of the three appears after z_a300, the default z_a369 is used.
            z_stepVariable = z_a292.z_a369;
        }

        z_start = z_a129.z_a158(line);

        // Keeps the text up to and including the keyword, then appends " start: type". For
        // example, with " z_a342" found at index 6 and a four-character keyword, the first 11
        // characters are kept.
        line = line.Substring(0, z_toKeywordPos + 1 + z_a292.z_a342.Length)
                    + " " + z_start + ": " + z_stepVariable;
    }

    /// <summary>
    /// Rewrites a declaration around z_a292.z_a370. The modifier is mapped through z_a129.z_a144,
    /// or z_a0.z_a37 is run when there is none. If z_a414 appears anywhere on the line, the "z_a414
    /// z_a370" pair becomes "z_a384 z_a370".
    /// </summary>
    internal static void z_a54(string modifier, ref string line)
    {

        // True whenever z_a414 occurs anywhere on the line, not only right before z_a370.
        bool isStringType =
            !(z_a248.z_a277(line, z_a292.z_a414, 0) == -1);

        if (modifier.Length > 0)
        {
            if (isStringType)
            {
                z_a248.z_a273(ref line,
                    modifier + " " + z_a292.z_a414 + " " + z_a292.z_a370 + " ",
                    z_a129.z_a144(modifier) + " " + z_a292.z_a384 + " " +
                    z_a292.z_a370 + " ");
            }
            else
            {
                z_a248.z_a273(ref line,
                    modifier + " " + z_a292.z_a370 + " ",
                    z_a129.z_a144(modifier) + " " + z_a292.z_a370 + " ");
            }
        }
        else
        {
            z_a0.z_a37(ref line);

            if (isStringType)
            {
                z_a248.z_a273(ref line, z_a292.z_a414 + " " + z_a292.z_a370 + " ",
                    z_a292.z_a384 + " " + z_a292.z_a370 + " ");
            }
            else
            {
                z_a248.z_a273(ref line, " " + z_a292.z_a370 + " ",
                    " " + z_a292.z_a370 + " ");
            }
        }
    }

    /// <summary>
    /// Rewrites a member signature in place. It renames keywords and modifiers, reads read-only and
    /// write-only markers, adds static members in modules, and moves attributes that follow the
    /// parameter list into z_returnTypeAttributes. It also converts the parameter list through
    /// z_a129.z_a137, moves the return type in front of the name, turns a default property with
    /// parameters into an indexer, and adds accessor stubs where needed. z_returnType is assigned
    /// only on the function or property path.
    /// </summary>
    internal static void z_a55(string modifier, ref string line, bool z_interfaceMember,
                            ref bool z_returnsValue,
                            ref string z_returnType,
                            ref string z_returnTypeAttributes,
                            bool z_inModule, bool z_sharedDeclared, ref bool z_nullRefRequired)
    {
        bool z_functionOrProperty = false;
        string z_newParams = "";
        string z_keyword = "";
        bool z_readOnlyFlag = false;
        bool z_writeOnlyFlag = false;
        bool z_accessorsNeeded = false;
        bool z_abstractFlag = false;

        // z_a383 is looked for only after position 0. When found, it is renamed to z_a294 and the
        // member is marked abstract for the accessor decision further down.
        if (z_a248.z_a277(line, z_a292.z_a383 + " ", 0) > 0)
        {
            z_a248.z_a273(ref line, z_a292.z_a383 + " ", z_a292.z_a294 + " ");
            z_abstractFlag = true;
        }

        // Keyword renames are applied in a fixed order. The first one passes the same text as
        // search and replacement.
        z_a248.z_a273(ref line, z_a292.z_a313 + " ", z_a292.z_a313 + " ");
        z_a248.z_a273(ref line, z_a292.z_a398 + " ",
                                z_a292.z_a397 + " ");
        z_a248.z_a273(ref line, z_a292.z_a389 + " ",
                                z_a292.z_a411 + " ");
        z_a248.z_a273(ref line, z_a292.z_a396 + " ",
                                z_a292.z_a433 + " ");
        z_a248.z_a273(ref line, z_a292.z_a415 + " ",
                                z_a292.z_a417 + " ");

        // Only one of the two markers is recorded: z_a405 is checked first, so a line carrying
        // both counts only as read-only. The marker word is removed from the line either way.
        if (z_a248.z_a277(line, z_a292.z_a405, 0) >= 0)
        {
            z_readOnlyFlag = true;
            z_a248.z_a273(ref line, z_a292.z_a405 + " ", "");
        }
        else if (z_a248.z_a277(line, z_a292.z_a438, 0) >= 0)
        {
            z_writeOnlyFlag = true;
            z_a248.z_a273(ref line, z_a292.z_a438 + " ", "");
        }

        // An explicit modifier is mapped. Without one, z_a0.z_a37 runs unless the member belongs
        // to an interface or the line already starts with z_a417.
        if (modifier.Length > 0)
        {
            z_a248.z_a273(ref line, modifier + " ", z_a129.z_a144(modifier) + " ");
        }
        else if (!z_interfaceMember &&
                !line.Trim().StartsWith(z_a292.z_a417) )
        {
            z_a0.z_a37(ref line);
        }

        // In a module, a member that is not already shared and has no " z_a417 " gets z_a417
        // inserted after z_a371, z_a404 or z_a401. The z_a404 form is also changed to z_a371 on
        // the way.
        if (z_inModule && !z_interfaceMember && !z_sharedDeclared
                    && z_a248.z_a277(line, " " + z_a292.z_a417 + " ", 0) == -1)
        {
            z_a248.z_a273(ref line,
                z_a292.z_a371 + " ",
                z_a292.z_a371 + " " + z_a292.z_a417 + " ");
            z_a248.z_a273(ref line,
                z_a292.z_a404 + " ",
                z_a292.z_a371 + " " + z_a292.z_a417 + " ");
            z_a248.z_a273(ref line,
                z_a292.z_a401 + " ",
                z_a292.z_a401 + " " + z_a292.z_a417 + " ");
        }

        // z_a0.z_a38 edits the line before the parameter positions are measured, so the indexes
        // below refer to the edited text.
        z_a0.z_a38(ref line);

        // For example, in "F(a)" with "(" at index 1, paramStart is 2, the matching ")" is at 3
        // and paramEnd is 2. In "F()" paramEnd is 1, below paramStart, so the parameter rewrite is
        // skipped.
        int paramStart = line.IndexOf("(") + 1;
        int paramEnd = z_a248.z_a279(line, paramStart - 1, z_a248.z_a249.Round) - 1;
        // paramEnd + 2 is just past the closing parenthesis. Any "<" after it marks attributes,
        // which z_a0.z_a29 moves out into z_returnTypeAttributes before the line is rebuilt.
        string afterParams = line.Substring(paramEnd + 2);
        if (afterParams.Trim().IndexOf("<") != -1)
        {
            z_a0.z_a29(ref afterParams, ref z_returnTypeAttributes);
            line = line.Substring(0, paramEnd + 2) + afterParams;
        }

        if (paramEnd >= paramStart)
        {
            int paramLength = 1 + paramEnd - paramStart;
            string oldParams = line.Substring(paramStart, paramLength);
            // z_a129.z_a137 converts the parameter text and may set z_nullRefRequired. The
            // converted text then replaces the old span of the same start and original length.
            z_newParams = z_a129.z_a137(oldParams, ref z_nullRefRequired);
            z_a248.z_a267(ref line, paramStart, oldParams.Length, z_newParams);
        }

        // z_a359 and z_a402 mark members that return a value. Any other line has z_a422 renamed to
        // z_a434 and produces no return type.
        if (z_a248.z_a277(line, " " + z_a292.z_a359 + " ", 0) >= 0)
        {
            z_keyword = z_a292.z_a359;
            z_functionOrProperty = true;
        }
        else if (z_a248.z_a277(line, " " + z_a292.z_a402 + " ", 0) >= 0)
        {
            z_keyword = z_a292.z_a402;
            z_functionOrProperty = true;
        }
        else
        {
            z_a248.z_a273(ref line, z_a292.z_a422 + " ", z_a292.z_a434 + " ");
            z_keyword = z_a292.z_a422;
        }

        if (z_functionOrProperty)
        {
            string typeStr = "";
            // If the last space is inside the parentheses, no type follows the parameter list. The
            // default type z_a391 is mapped and put where the keyword stood.
            int lastSpacePos = 1 + line.LastIndexOf(" ");
            int openPos = line.IndexOf("(") + 1;
            int closePos = z_a248.z_a279(line, openPos - 1, z_a248.z_a249.Round) - 1;

            if (lastSpacePos <= closePos)
            {
                typeStr = z_a292.z_a391;
                z_returnType = z_a129.z_a141(typeStr);
                z_a248.z_a273(ref line, z_keyword, z_returnType);
            }
            else
            {
                // Otherwise the last word is the declared type. z_a0.z_a26 splits off an array
                // suffix, and the original word is replaced by the bare type only when a suffix
                // was found.
                typeStr = line.Substring(lastSpacePos);
                string oldTypeStr = typeStr;
                string arraySuffix = "";
                z_a0.z_a26(ref typeStr, out arraySuffix, "");
                if (arraySuffix.Length > 0)
                {
                    z_a248.z_a273(ref line, oldTypeStr, typeStr);
                }
                z_returnType = z_a129.z_a141(typeStr);
                // The keyword is replaced by the mapped return type plus any array suffix. Then
                // "z_a300 type" is removed and trailing spaces are trimmed.
                z_a248.z_a273(ref line, z_keyword, z_returnType + arraySuffix);
                z_a248.z_a273(ref line, z_a292.z_a300 + " " + typeStr, "");
                line = line.TrimEnd(' ');
            }

            // Extra handling for z_a402 members: an indexer when parameters and a default marker
            // are present, and accessor stubs when there are no parameters.
            if (z_keyword == z_a292.z_a402)
            {
                if (z_newParams.Length > 0)
                {
                    // The default marker is either a z_a374( call or the word z_a312 between
                    // spaces. Either one turns the parameter list into an indexer.
                    int defaultCallPos = z_a248.z_a277(line, z_a292.z_a374 + "(", 0);
                    int defaultKeywordPos = z_a248.z_a277(line, " " + z_a292.z_a312 + " ", 0);
                    if (defaultKeywordPos >= 0 || defaultCallPos > -1)
                    {
                        // "(params)" becomes " z_a424[params]". The name between the return type
                        // and the indexer keyword is then cut out, so "T Name z_a424[i]" becomes
                        // "T z_a424[i]".
                        line = line.Replace("(" + z_newParams + ")",
                                " " + z_a292.z_a424 + "[" + z_newParams + "]");
                        int indexerPos = line.IndexOf(" " + z_a292.z_a424 + "[");
                        int typePos = line.IndexOf(z_returnType);
                        line = line.Remove(typePos + z_returnType.Length,
                                indexerPos - (typePos + z_returnType.Length));
                        z_a248.z_a273(ref line, z_a292.z_a312 + " ", "");
                    }
                    else
                    {
                        // A parameterised member without the default marker keeps its parameter
                        // list and is reported as a warning.
                        z_a221.z_a233(z_a221.z_a225.Warning,
                            "The following VB property was changed to a C# function since C# does not support parameterized properties");
                    }
                }
                else
                {
                    // Without parameters, the empty parentheses are dropped. Accessor stubs are
                    // generated only for interface or abstract members, which have no body to
                    // convert.
                    line = line.Replace("()", "");
                    if (z_interfaceMember || z_abstractFlag)
                    {
                        z_accessorsNeeded = true;
                    }
                }

                // Read-only members get only the z_a360 stub, write-only members only the z_a413
                // stub, and all others get both.
                if (z_accessorsNeeded)
                {
                    if (z_readOnlyFlag)
                    {
                        line = line + " {" + z_a292.z_a360 + ";}";
                    }
                    else if (z_writeOnlyFlag)
                    {
                        line = line + " {" + z_a292.z_a413 + ";}";
                    }
                    else
                    {
                        line = line + " {" + z_a292.z_a360 + "; " + z_a292.z_a413 + ";}";
                    }
                }
            }
        }

        // A write-only member is not reported as returning a value, even though it took the
        // function-or-property path.
        z_returnsValue = z_functionOrProperty && !z_writeOnlyFlag;
    }

    /// <summary>
    /// Rewrites each occurrence of a binary operator outside strings as a call: "L op R" becomes
    /// "(fn(L, R))", or "(fn(L, R, extra))" when z_extraArgument is not empty.
    /// </summary>
    internal static void z_a56(ref string line, string z_operatorStr, string z_functionName,
                            string z_extraArgument, bool z_wholeWord)
    {
        int opPos = -1;
        // z_wholeWord and false are passed to z_a248.z_a277 unchanged. Each search starts one past
        // the previous hit, so a rewritten call is stepped over rather than matched again at the
        // same spot.
        while ((opPos = z_a248.z_a277(line, z_operatorStr, opPos + 1, z_wholeWord, false)) >= 0)
        {
            // Matches for which z_a248.z_a284 or z_a248.z_a283 returns true are skipped untouched.
            if (z_a248.z_a284(line, opPos) || z_a248.z_a283(line, opPos))
            {
                continue;
            }

            // An empty left or right operand means the operator cannot be used as a binary one
            // here, so the match is left as it is.
            string leftOperand = z_a248.z_a265(line, opPos);
            if (leftOperand.Trim().Length == 0)
            {
                continue;
            }

            // z_a266 is given the last character of the operator. For a one-character operator
            // this is opPos itself, the same way z_a50 calls it.
            string rightOperand = z_a248.z_a266(line, opPos + z_operatorStr.Length - 1);
            if (rightOperand.Trim().Length == 0)
            {
                continue;
            }

            // The exact text left operand, operator, right operand is replaced. The operands are
            // trimmed only inside the generated call.
            if (z_extraArgument.Length > 0)
            {
                z_a248.z_a273(ref line, leftOperand + z_operatorStr + rightOperand,
                    "(" + z_functionName + "(" + leftOperand.Trim() + ", " +
                    rightOperand.Trim() + ", " + z_extraArgument + "))");
            }
            else
            {
                z_a248.z_a273(ref line, leftOperand + z_operatorStr + rightOperand,
                    "(" + z_functionName + "(" + leftOperand.Trim() + ", " +
                    rightOperand.Trim() + "))");
            }
        }
    }

    /// <summary>
    /// Turns z_a292.z_a373 into "==" and then puts it back where it belongs to a z_a430 test. For
    /// each z_a430 not followed by "(", the next "==" becomes z_a373 again and the z_a430 word plus
    /// one following character is removed. GetType( calls become typeof( except when reached
    /// through a dot.
    /// </summary>
    internal static void z_a57(ref string line)
    {
        // Turns every z_a373 into "==" first, so the loop below can find the comparison that
        // belongs to each z_a430.
        z_a248.z_a273(ref line, z_a292.z_a373, "==", true);

        int typeOfPos = -1;
        while ((typeOfPos = z_a248.z_a277(line, z_a292.z_a430, typeOfPos + 1)) >= 0)
        {
            int afterPos = typeOfPos + z_a292.z_a430.Length;
            // z_a430 followed by "(" is treated as a call and left alone.
            if (z_a248.z_a288(line, afterPos) != "(")
            {
                // If no "==" follows this z_a430, the loop stops, since later matches cannot find
                // one either.
                int equalsPos = z_a248.z_a277(line, "==", typeOfPos);
                if (equalsPos <= typeOfPos)
                {
                    break;
                }

                // The "==" is edited before the earlier z_a430 text is removed, so equalsPos is
                // still correct when it is used. For example, "z_a430 x == T" becomes "x z_a373
                // T".
                z_a248.z_a267(ref line, equalsPos, 2, z_a292.z_a373);
                line = line.Remove(typeOfPos, 1 + z_a292.z_a430.Length);
            }
        }

        // Both spellings, with and without a space, become "typeof(".
        z_a248.z_a273(ref line, "GetType(", "typeof(", true);
        z_a248.z_a273(ref line, "GetType (", "typeof(", true);
        // Undoes the previous rewrite for member calls, so "obj.GetType(" keeps its method name.
        z_a248.z_a273(ref line, ".typeof(", ".GetType(", true);
    }

    /// <summary>
    /// Turns CObj calls in the builder into C# casts. The function name is replaced by "(" +
    /// z_a292.z_a391 + ")" and the original parentheses stay as the operand, so "CObj(a)" becomes
    /// "(z_a391)(a)".
    /// </summary>
    internal static void z_a58(StringBuilder builder)
    {
        string castFunction = "CObj";
        z_a248.z_a271(builder, castFunction + " (", castFunction + "(", false);

        // The search starts at the end of the text, and each later search starts one before the
        // last match, so matches are visited from the end toward the start. Edits then never shift
        // the positions of matches still to visit.
        int castPos = builder.Length + 1;
        while ((castPos = z_a248.z_a282(builder.ToString(), castFunction + "(", castPos - 1)) >= 0)
        {
            if (!z_a248.z_a283(builder.ToString(), castPos))
            {
                // Only matches for which z_a248.z_a283 returns false are rewritten.
                z_a248.z_a267(builder, castPos, castFunction.Length, "(" + z_a292.z_a391 + ")");
            }
        }
    }

    /// <summary>
    /// Turns each "K(expr, Type)" call, with K the z_a292.z_a311 keyword, into the cast
    /// "((Type)(expr))". The type is mapped through z_a129.z_a141 and its round parentheses become
    /// square brackets.
    /// </summary>
    internal static void z_a59(StringBuilder builder)
    {
        string castKeyword = z_a292.z_a311;
        int castPos = -1;
        int parenPos = 0;
        int closePos = 0;

        z_a248.z_a271(builder, castKeyword + " (", castKeyword + "(", false);

        while ((castPos = z_a248.z_a277(builder.ToString(), castKeyword + "(", castPos + 1)) >= 0)
        {
            if (!z_a248.z_a283(builder.ToString(), castPos))
            {
                parenPos = castPos + castKeyword.Length;
                closePos = z_a248.z_a279(builder.ToString(), parenPos, z_a248.z_a249.Round);
                string arguments = z_a248.z_a291(builder.ToString(), parenPos);
                // z_a248.z_a276 splits the argument text on commas. Calls that do not give exactly
                // two parts are left unchanged.
                string[] parts = z_a248.z_a276(arguments, ',');
                if (parts.Length == 2)
                {
                    string expression = parts[0].Trim();
                    string typeName = parts[1].Trim();
                    string newType = z_a129.z_a141(typeName);
                    // Round parentheses in the mapped type become square brackets, the C# array
                    // notation.
                    newType = newType.Replace("(", "[");
                    newType = newType.Replace(")", "]");
                    // The later span is edited first: the argument text becomes "expr)". Then "K("
                    // at castPos becomes "((Type)(". The earlier edit comes second so it cannot
                    // shift the later one. "K(a, B)" becomes "K(a))" and then "((B')(a))".
                    z_a248.z_a267(builder, parenPos + 1, closePos - parenPos - 1, expression + ")");
                    z_a248.z_a267(builder, castPos, castKeyword.Length + 1, "((" + newType + ")(");
                }
            }
        }
    }

    /// <summary>
    /// Same cast rewrite as z_a59, for the z_a292.z_a317 keyword: "K(expr, Type)" becomes
    /// "((Type)(expr))" when exactly two arguments are found.
    /// </summary>
    internal static void z_a60(StringBuilder builder)
    {
        string castKeyword = z_a292.z_a317;
        int castPos = -1;
        int parenPos = 0;
        int closePos = 0;

        z_a248.z_a271(builder, castKeyword + " (", castKeyword + "(", false);

        while ((castPos = z_a248.z_a277(builder.ToString(), castKeyword + "(", castPos + 1)) >= 0)
        {
            if (!z_a248.z_a283(builder.ToString(), castPos))
            {
                parenPos = castPos + castKeyword.Length;
                closePos = z_a248.z_a279(builder.ToString(), parenPos, z_a248.z_a249.Round);
                string arguments = z_a248.z_a291(builder.ToString(), parenPos);
                string[] parts = z_a248.z_a276(arguments, ',');
                if (parts.Length == 2)
                {
                    string expression = parts[0].Trim();
                    string typeName = parts[1].Trim();
                    string newType = z_a129.z_a141(typeName);
                    newType = newType.Replace("(", "[");
                    newType = newType.Replace(")", "]");
                    z_a248.z_a267(builder, parenPos + 1, closePos - parenPos - 1, expression + ")");
                    z_a248.z_a267(builder, castPos, castKeyword.Length + 1, "((" + newType + ")(");
                }
            }
        }
    }

    /// <summary>
    /// Rewrites a catch clause. A bare keyword is kept as it is. Otherwise the variable and its
    /// type are rebuilt as "z_a308 (Type var)", and a " When " filter, which has no direct C#
    /// counterpart here, is kept as a trailing comment and recorded as a to-do.
    /// </summary>
    internal static void z_a61(ref string line)
    {
        // The bare keyword alone on the line returns early, before any search for a variable.
        if (line.Trim().ToUpper() == z_a292.z_a308.ToUpper())
        {
            z_a248.z_a273(ref line, z_a292.z_a308, z_a292.z_a308);
            return;
        }

        int catchPos = z_a248.z_a277(line, z_a292.z_a308, 0);
        int whenPos = z_a248.z_a277(line, " When ", 0);
        string whenClause = "";
        bool hasWhenClause = false;

        // Everything from " When " on is cut off before parsing and appended again at the end,
        // after "//".
        if (whenPos >= 0)
        {
            whenClause = line.Substring(whenPos);
            hasWhenClause = true;
            line = line.Substring(0, whenPos);
            z_a221.z_a233(z_a221.z_a225.ToDo, "No C# equivalent to 'When'");
        }

        string exceptionVar = "";
        string exceptionType = "";
        // catchPos + 6 skips the keyword and the following character by a fixed count.
        // z_a129.z_a135 splits the rest into the variable name and its type.
        z_a129.z_a135(line.Substring(catchPos + 6).Trim(), out exceptionVar, out exceptionType);

        // Everything from the keyword to the end of the line is replaced, so any earlier text on
        // the line is kept.
        string newCatchStr = z_a292.z_a308 + " (" + exceptionType + " " + exceptionVar + ")";
        z_a248.z_a267(ref line, catchPos, line.Length - catchPos, newCatchStr);

        if (hasWhenClause)
        {
            line = line + " //" + whenClause;
        }
    }

    /// <summary>
    /// Rewrites an event wiring statement that starts with z_a292.z_a297 or z_a292.z_a409 into C#
    /// "+=" or "-=" form. The statement's leading keyword is removed and the comma between event
    /// and handler becomes the operator. A handler given through z_a295 is wrapped in a new
    /// delegate whose type comes from z_a167.z_a201.
    /// </summary>
    internal static void z_a62(ref string line)
    {
        string handlerKeyword = z_a292.z_a297;
        // z_a297 is tried first and z_a409 only when it is absent. The line must contain one of
        // the two followed by a space, because Remove runs without a check.
        int keywordPos = z_a248.z_a277(line, handlerKeyword + " ", 0);
        if (keywordPos == -1)
        {
            handlerKeyword = z_a292.z_a409;
            keywordPos = z_a248.z_a277(line, handlerKeyword + " ", 0);
        }

        // Removing the keyword and collapsing ", " to "," gives one exact "," to replace in either
        // branch below.
        line = line.Remove(keywordPos, (handlerKeyword + " ").Length);
        z_a248.z_a273(ref line, ", ", ",", false, true, false);

        // When a z_a384 creation already supplies the handler, only the comma is turned into " +=
        // " or " -= ".
        if (z_a248.z_a277(line, z_a292.z_a384 + " ", 0) > 0)
        {
            if (handlerKeyword == z_a292.z_a297)
            {
                z_a248.z_a273(ref line, "," + z_a292.z_a384 + " ",
                        " += " + z_a292.z_a384 + " ", false, true, false);
            }
            else
            {
                z_a248.z_a273(ref line, "," + z_a292.z_a384 + " ",
                        " -= " + z_a292.z_a384 + " ", false, true, false);
            }
        }
        else
        {
            // Otherwise the handler name is the word after z_a295 and a space, found
            // case-insensitively. z_a167.z_a201 gives the delegate type to construct.
            int addressOfPos = line.ToUpper().IndexOf(z_a292.z_a295.ToUpper() + " ");
            string handlerName = z_a248.z_a289(line, addressOfPos + z_a292.z_a295.Length + 1);
            string delegateType = z_a167.z_a201(handlerName);
            string operatorStr;

            if (handlerKeyword == z_a292.z_a297)
            {
                operatorStr = " += ";
            }
            else
            {
                operatorStr = " -= ";
            }

            // The comma becomes " += z_a384 D(" or " -= z_a384 D(" and ")" closes the call at the
            // end of the line. For example, "e,z_a295 h" becomes "e += z_a384 D(z_a295 h)" before
            // the last step.
            z_a248.z_a273(ref line, ",",
                    operatorStr + z_a292.z_a384 + " " + delegateType + "(", false, true, false);
            line = line + ")";
        }

        // Removing "z_a295 " leaves just the handler name inside the delegate call.
        z_a248.z_a273(ref line, z_a292.z_a295 + " ", "");
    }

    /// <summary>
    /// Rewrites a variable, field or constant declaration into C# order: modifier, type, name, then
    /// any initializer. It works out whether there is a "z_a300 z_a384" creation, an "="
    /// initializer, braces, array subscripts or a rank-only array, and maps the type. It then
    /// registers the name in z_a167 under one of several categories and returns the declared name
    /// through z_declaredType.
    /// </summary>
    internal static void z_a63(string modifier, ref string line, bool z_memberLevel,
                            bool z_sharedDeclared, bool z_inModule,
                            ref string z_declaredType,
                            string[] z_lines, int z_lineIndex,
                            string z_parentName, bool z_ignoreRestrictions)
    {
        string z_newModifier = "";
        bool z_constFlag = false;
        string z_newInstanceValue = "";
        string z_restOfStatement = "";
        bool z_asNewFlag = false;
        bool z_bracesFlag = false;
        bool z_hasInitializer = false;
        string z_initializer = "";
        bool z_arrayFlag = false;
        bool z_rankFlag = false;
        string z_arrayRankSubscriptChars = "";
        string z_arrayRankSubscriptValues = "";
        bool z_staticFlag = false;
        bool z_readOnlyFlag = false;

        // Member-level declarations in a module that are not already shared get z_a259(z_a358) in
        // place of a z_a404 or z_a316 modifier, and are checked for z_a310 after the modifier.
        if (z_memberLevel)
        {
            if (z_inModule && !z_sharedDeclared)
            {
                string z_sharedModifier = z_a248.z_a259(z_a292.z_a358);
                if (modifier.ToUpper() == z_a292.z_a404.ToUpper())
                {
                    modifier = z_sharedModifier;
                    z_a248.z_a273(ref line, z_a292.z_a404 + " ", z_sharedModifier + " ");
                }
                else if (modifier.ToUpper() == z_a292.z_a316.ToUpper())
                {
                    modifier = z_sharedModifier;
                    z_a248.z_a273(ref line, z_a292.z_a316 + " ", z_sharedModifier + " ");
                }
            }

            if (z_a248.z_a277(line, modifier + " " + z_a292.z_a310 + " ", 0) >= 0)
            {
                z_constFlag = true;
            }

            z_newModifier = z_a129.z_a144(modifier);
        }
        else
        {
            // Local declarations count as constants only when the trimmed line starts with z_a310
            // followed by a space.
            if (line.Trim().ToUpper().StartsWith(z_a292.z_a310.ToUpper() + " "))
            {
                z_constFlag = true;
            }
        }

        // Non-constant members lose the words z_a414 and z_a436. z_a415 is renamed to z_a417 and
        // marks the member static.
        if (z_memberLevel && !z_constFlag)
        {
            z_a248.z_a273(ref line, z_a292.z_a414 + " ", "");
            z_a248.z_a273(ref line, z_a292.z_a436 + " ", "");

            if (z_a248.z_a277(line, z_a292.z_a415 + " ", 0, false, false) >= 0)
            {
                z_staticFlag = true;
                z_a248.z_a273(ref line, z_a292.z_a415 + " ", z_a292.z_a417 + " ");
            }

            if (z_a248.z_a277(line, z_a292.z_a405 + " ", 0, false, false) >= 0)
            {
                z_readOnlyFlag = true;
                z_a248.z_a273(ref line, z_a292.z_a405 + " ", z_a292.z_a405 + " ");
                // The read-only marker is moved after z_a417, so "z_a405 z_a417" becomes "z_a417
                // z_a405".
                z_a248.z_a273(ref line, z_a292.z_a405 + " " + z_a292.z_a417,
                                        z_a292.z_a417 + " " + z_a292.z_a405);
            }

            // A module member that is neither static nor shared gets z_a417 added after z_a358 or
            // z_a401, and is treated as static below.
            if (z_inModule && !z_staticFlag && !z_sharedDeclared)
            {
                z_staticFlag = true;
                z_a248.z_a273(ref line, z_a292.z_a358 + " ",
                                z_a292.z_a358 + " " + z_a292.z_a417 + " ");
                z_a248.z_a273(ref line, z_a292.z_a401 + " ",
                                z_a292.z_a401 + " " + z_a292.z_a417 + " ");
            }
        }

        // A trailing "= z_a390" is dropped and remembered in z_nothingFlag, so it can be written
        // back once the type has moved. "=z_a390" without a space is normalised first so both
        // spellings are caught.
        bool z_nothingFlag = false;
        line = line.Replace("=" + z_a292.z_a390, "= " + z_a292.z_a390);
        if (line.EndsWith("= " + z_a292.z_a390))
        {
            line = line.Replace("= " + z_a292.z_a390, "").TrimEnd(' ');
            z_nothingFlag = true;
        }

        bool z_equalsFlag = false;
        int z_afterNewPos = 0;

        // A creation clause counts only when " z_a300 z_a384 " starts at the same index as the
        // first " z_a300 ".
        int z_asPos = z_a248.z_a277(line, " " + z_a292.z_a300 + " ", 0);
        if (z_asPos > 0 && z_asPos == z_a248.z_a277(line,
                " " + z_a292.z_a300 + " " + z_a292.z_a384 + " ", 0))
        {
            z_equalsFlag = true;
            // z_asPos + 8 skips the creation clause by a fixed count. The type is the text from
            // there up to the first "(", or to the end when no "(" follows.
            z_afterNewPos = z_asPos + 8;

            int z_parenPos = line.IndexOf("(", z_afterNewPos);

            if (z_parenPos > z_afterNewPos)
            {
                z_newInstanceValue = line.Substring(
                                z_afterNewPos, z_parenPos - z_afterNewPos);
            }
            else
            {
                z_newInstanceValue = line.Substring(z_afterNewPos);
            }

            z_asNewFlag = true;
        }
        else
        {
            // Without a creation clause, an "=" at an index above 0 marks an initializer. Three
            // cases follow: braces at the end, parentheses before "=", or a plain value.
            int eqPos = line.IndexOf("=");
            z_equalsFlag = eqPos > 0;

            if (z_equalsFlag)
            {
                // A line ending in "}" is an array with braces. An "= z_a384" part is split off
                // into z_initializer with empty braces removed; otherwise z_a0.z_a26 pulls the
                // subscripts out of the line.
                if (line.EndsWith("}"))
                {
                    z_bracesFlag = true;
                    z_arrayFlag = true;

                    int z_nextEqualPos = z_a248.z_a277(line,
                                    "= " + z_a292.z_a384, 0);

                    if (z_nextEqualPos > 0)
                    {
                        z_hasInitializer = true;
                        z_initializer = " " + line.Substring(z_nextEqualPos);
                        line = line.Substring(0, z_nextEqualPos).TrimEnd(' ');
                        z_initializer = z_initializer.Replace("{}", "").TrimEnd(' ');
                        z_equalsFlag = false;
                    }
                    else
                    {
                        z_a0.z_a26(ref line, out z_arrayRankSubscriptValues, "");
                    }
                }
                else if ( (line.ToUpper().IndexOf(
                            ") " + z_a292.z_a300.ToUpper()) > 0)
                            || line.IndexOf(") =") > 0
                            || line.IndexOf(")=") > 0)
                {
                    // Parentheses before "z_a300" or "=" mark an array. Everything from "=" on
                    // becomes the initializer and is appended again at the very end.
                    z_arrayFlag = true;

                    eqPos = line.IndexOf("=");

                    z_hasInitializer = true;
                    z_initializer = " " + line.Substring(eqPos);

                    line = line.Substring(0, eqPos).TrimEnd(' ');
                    z_equalsFlag = false;
                }

                // A plain "=" initializer: the type is the text between z_a300 and "=", or z_a391
                // when there is no z_a300.
                if (z_equalsFlag)
                {
                    z_asPos = z_a248.z_a277(line, " " + z_a292.z_a300 + " ", 0);
                    if (z_asPos > 0)
                    {
                        z_afterNewPos = z_asPos + 2 + z_a292.z_a300.Length;
                    }

                    eqPos = line.IndexOf("=");

                    if (z_afterNewPos == 0)
                    {
                        z_newInstanceValue = z_a292.z_a391;
                    }
                    else
                    {
                        z_newInstanceValue =
                            line.Substring(z_afterNewPos,
                                        eqPos - z_afterNewPos).Trim();
                    }

                    // "=z_a295" is spaced out. A "= z_a295 x" value then becomes "= z_a384
                    // Type(z_a295 x)", and the closing parenthesis is appended below.
                    z_a248.z_a273(ref line, "=" + z_a292.z_a295,
                                            "= " + z_a292.z_a295);

                    int z_inPos = z_a248.z_a277(line,
                            "= " + z_a292.z_a295, eqPos);

                    if (z_inPos >= 0)
                    {
                        z_a248.z_a273(ref line,
                                "= " + z_a292.z_a295 + " ",
                                "= " + z_a292.z_a384 + " " + z_newInstanceValue
                                + "(" + z_a292.z_a295 + " ");

                        line = line + ")";
                    }
                }
            }

            // No initializer: a "(" marks an array. z_a0.z_a26 splits off the subscripts and
            // z_a248.z_a262 decides whether they are rank-only.
            if (!z_equalsFlag)
            {
                int parenPos = line.IndexOf("(");

                z_arrayFlag = parenPos >= 0;

                if (z_arrayFlag)
                {
                    z_a0.z_a38(ref line);
                    string z_subscripts = "";
                    z_a0.z_a26(ref line, out z_subscripts, "");

                    // Subscripts that pass z_a248.z_a262 with "[] ," give a rank-only array: the
                    // subscript characters are kept for the creation appended later, and
                    // z_a248.z_a263 gives the declared shape.
                    if (z_a248.z_a262(z_subscripts, "[] ,"))
                    {
                        z_rankFlag = true;
                        z_arrayRankSubscriptChars = z_subscripts;
                        z_arrayRankSubscriptValues =
                                    z_a248.z_a263(z_subscripts, "[],");
                    }
                    else
                    {
                        z_arrayRankSubscriptValues = z_subscripts;
                    }
                }

                z_asPos = z_a248.z_a277(line, " " + z_a292.z_a300 + " ", 0);
                if (z_asPos > 0)
                {
                    z_afterNewPos = z_asPos + 2 + z_a292.z_a300.Length;
                }

                if (z_afterNewPos == 0)
                {
                    z_newInstanceValue = z_a292.z_a391;
                }
                else
                {
                    z_newInstanceValue = line.Substring(z_afterNewPos);
                }
            }
        }

        // The z_a295 word is removed once all the position-based parsing above is done.
        z_a248.z_a273(ref line, z_a292.z_a295 + " ", "");

        // When no type was written, z_a0.z_a32 may detect one from the name. The detected type is
        // then appended as " z_a300 type" so the type removal below finds it like a written one.
        if (z_newInstanceValue == z_a292.z_a391)
        {
            char parenChar = '\0';
            string detectedAD = "";
            if ( z_a0.z_a32(line, ref parenChar, ref detectedAD) )
            {
                z_newInstanceValue = detectedAD;
                line = line + " " + z_a292.z_a300 + " " + z_newInstanceValue;
                z_asPos = z_a248.z_a277(line, " " + z_a292.z_a300 + " ", 0);
                if (z_asPos > 0)
                {
                    z_afterNewPos = z_asPos + 2 + z_a292.z_a300.Length;
                }
            }
        }

        // The type text is mapped through z_a129.z_a141. A type that z_a129.z_a139 accepts becomes
        // Microsoft.VisualBasic.Collection; any other type is looked up by z_a167.z_a207.
        string z_memberTypeStr = z_a129.z_a141(z_newInstanceValue);

        string z_collOverride = "";
        bool z_collectionFlag = false;

        if (z_a129.z_a139(z_memberTypeStr))
        {
            z_memberTypeStr = "Microsoft.VisualBasic.Collection";
            z_collectionFlag = true;
        }
        else
        {
            z_collOverride = z_a167.z_a207(z_memberTypeStr);
        }

        // The value written after the name: z_a390 for an explicit "= z_a390". Locals with no
        // initializer and no lookup result get z_a390 for arrays without braces or rank, or the
        // default from z_a129.z_a140 for other types.
        if (z_nothingFlag)
        {
            z_restOfStatement = z_a292.z_a390;
        }
        else if (!z_memberLevel && !z_equalsFlag && !z_hasInitializer
                && z_collOverride.Length == 0)
        {
            if (z_arrayFlag)
            {
                if (!z_bracesFlag && !z_rankFlag)
                {
                    z_restOfStatement = z_a292.z_a390;
                }
            }
            else
            {
                z_restOfStatement = z_a129.z_a140(z_memberTypeStr);
            }
        }

        if (z_restOfStatement.Length > 0)
        {
            z_restOfStatement = " = " + z_restOfStatement;
        }

        // z_afterNewPos 0 means no type was written, so the value is simply appended. A creation
        // clause has "z_a300 z_a384" turned into "= z_a384". Otherwise " z_a300 type" is replaced
        // by the value or removed.
        if (z_afterNewPos == 0)
        {
            line = line + z_restOfStatement;
        }
        else if (z_asNewFlag)
        {
            z_a248.z_a273(ref line,
                " " + z_a292.z_a300 + " " + z_a292.z_a384 + " ",
                " = " + z_a292.z_a384 + " ");
        }
        else if (z_memberLevel || !z_equalsFlag)
        {
            z_a248.z_a273(ref line,
                        " " + z_a292.z_a300 + " " + z_newInstanceValue,
                        z_restOfStatement);
        }
        else
        {
            z_a248.z_a273(ref line,
                    " " + z_a292.z_a300 + " " + z_newInstanceValue, "");
        }

        // Constants are finished here. A type z_a0.z_a31 finds from the name's last character
        // replaces the mapped type and that character is dropped. The type goes after z_a310, the
        // name is registered as Constant, and the method returns.
        if (z_constFlag)
        {
            string z_tmpName = "";
            if (z_a0.z_a31(line, ref z_tmpName))
            {
                z_newInstanceValue = z_tmpName;
                line = line.Substring(0, line.Length - 1);
                z_memberTypeStr = z_a129.z_a141(z_newInstanceValue);
            }

            if (z_memberLevel)
            {
                z_a248.z_a273(ref line,
                            modifier + " " + z_a292.z_a310 + " ",
                            z_newModifier + " " + z_a292.z_a310 + " " +
                            z_memberTypeStr + " ");
            }
            else
            {
                z_a248.z_a273(
                        ref line, z_a292.z_a310 + " ",
                        z_a292.z_a310 + " " +
                                z_memberTypeStr + " ");
            }

            z_declaredType = z_a129.z_a157(line, z_memberTypeStr);

            z_a167.z_a214(z_declaredType, z_a167.z_a170.Constant,
                            z_memberLevel, z_newModifier,
                            z_memberTypeStr);
            return;
        }

        string z_remainderStr;

        // Puts the mapped modifier, the static and read-only markers, the type and any array
        // subscripts in front of the name. Each flag combination matches a different spelling of
        // the old modifier text.
        if (z_memberLevel)
        {
            if (modifier.Length == 0)
            {
                z_remainderStr = "";
            }
            else
            {
                z_remainderStr = modifier + " ";
            }

            if (z_staticFlag && z_readOnlyFlag)
            {
                z_a248.z_a273(ref line, z_remainderStr + z_a292.z_a417 + " "
                        + z_a292.z_a405 + " ",
                    z_newModifier + " " + z_a292.z_a417 + " " +
                    z_a292.z_a405 + " " + z_memberTypeStr +
                    z_arrayRankSubscriptValues + " ");
            }
            else if (z_staticFlag)
            {
                z_a248.z_a273(ref line, z_remainderStr + z_a292.z_a417 + " ",
                    z_newModifier + " " + z_a292.z_a417 + " " +
                    z_memberTypeStr + z_arrayRankSubscriptValues + " ");
            }
            else if (z_readOnlyFlag)
            {
                z_a248.z_a273(ref line, z_remainderStr + z_a292.z_a405 + " ",
                    z_newModifier + " " + z_a292.z_a405 + " " +
                    z_memberTypeStr + z_arrayRankSubscriptValues + " ");
            }
            else
            {
                z_a248.z_a273(ref line, z_remainderStr,
                        z_newModifier + " " +
                        z_memberTypeStr + z_arrayRankSubscriptValues + " ");
            }
        }
        else
        {

            // For locals, the mapped type and subscripts take the place of the modifier text.
            z_a248.z_a273(ref line, modifier + " ",
                        z_memberTypeStr + z_arrayRankSubscriptValues  + " ");
        }

        // A rank-only array gets an explicit creation: " = z_a384 Type" followed by the saved
        // subscript characters.
        if (z_rankFlag)
        {
            line = line + " = " + z_a292.z_a384 + " " + z_memberTypeStr +
                        z_arrayRankSubscriptChars;
        }

        // A creation expression without a trailing ")" and not built from braces gets "()".
        if ( !z_rankFlag &&
                z_a248.z_a277(line, z_a292.z_a384, 0) > 0
                && !line.EndsWith(")") && !z_bracesFlag)
        {
            line = line + "()";
        }

        // Arrays register the type with their subscripts attached.
        if (z_arrayFlag)
        {
            z_declaredType = z_a129.z_a157(line, z_memberTypeStr
                    + z_arrayRankSubscriptValues);
        }
        else
        {
            z_declaredType = z_a129.z_a157(line, z_memberTypeStr);
        }

        // The category checks run in order: collection, then z_a129.z_a138 types, then delegate
        // types found by z_a167.z_a208, arrays, a name equal to the enclosing type, and core types
        // last.
        if (z_collectionFlag)
        {
            z_a167.z_a214(z_declaredType,
                z_a167.z_a170.z_a139, z_memberLevel,
                z_newModifier, "");
        }
        else if (z_a129.z_a138(z_memberTypeStr))
        {
            z_a167.z_a214(z_declaredType, z_a167.z_a170.z_a138,
                            z_memberLevel, z_newModifier, "");
        }
        else
        {
            // With z_ignoreRestrictions set, the name is registered as non-member even at member
            // level.
            bool z_registerAsMember = (z_ignoreRestrictions) ? false : z_memberLevel;

            string z_strippedType = z_a167.z_a208(z_memberTypeStr);

            if (z_strippedType.Length > 0)
            {
                z_a167.z_a214(z_declaredType, z_a167.z_a170.Delegate,
                                            z_registerAsMember, z_newModifier, z_strippedType);
            }
            else if (z_arrayFlag)
            {
                z_a167.z_a214(z_declaredType, z_a167.z_a170.Array,
                                            z_registerAsMember, z_newModifier, z_memberTypeStr);
            }
            else if (z_declaredType == z_parentName)
            {
                z_a221.z_a233(z_a221.z_a225.Warning,
                    "Member names cannot be the same as their enclosing type:");
                // A member named like its enclosing type is commented out, and z_declaredType is
                // cleared so the caller gets an empty name.
                line = "//" + line;
                z_declaredType = "";
            }
            else
            {
                z_a167.z_a214(z_declaredType, z_a167.z_a170.CoreType,
                                            z_registerAsMember,
                                            z_newModifier, z_memberTypeStr);
            }
        }

        if (z_hasInitializer)
        {
            if (!z_arrayFlag)
            {
                // The placeholder "foo" is put in front so z_a167.z_a220 sees the initializer as
                // an assignment to a name. Afterwards every "foo" in the text is removed.
                z_initializer = "foo" + z_initializer;
                z_a167.z_a220(ref z_initializer, "foo", z_memberTypeStr);
                z_initializer = z_initializer.Replace("foo", "");
            }

            line = line + z_initializer;
        }
    }

    /// <summary>
    /// Turns a VB comment into a C# one. The first apostrophe becomes "//"; with no apostrophe, the
    /// first "Rem " is replaced by "//". The line must contain one of the two, since the Rem
    /// position is used without a check.
    /// </summary>
    internal static void z_a64(ref string line)
    {
        int newPos = line.IndexOf("'");
        if (newPos < 0)
        {
            newPos = z_a248.z_a277(line, "Rem ", 0);
            z_a248.z_a267(ref line, newPos, 4, "//");
        }
        else
        {
            z_a248.z_a267(ref line, newPos, 1, "//");
        }
    }

    /// <summary>
    /// Turns IIf calls into the conditional operator when the z_a82.z_a87 switch is on: three
    /// arguments a, b and c give "((a) ? b : c)". A warning is added when any were replaced and
    /// z_a82.z_a94 is set.
    /// </summary>
    internal static void z_a65(ref string line, string z_word)
    {
        if (!z_a82.z_a87)
        {
            return;
        }

        bool z_useNamespaceReferenceProcessed = false;
        bool z_conditionalOperatorsReplaced  = false;

        int initPos = -1;
        while ((initPos = z_a248.z_a277(line, z_a292.z_a363, initPos + 1)) >= 0)
        {
            // On the first match only, the space before "(" is removed, z_a0.z_a24 processes the
            // qualifier with "Interaction", and the search restarts from index 0 because the text
            // has shifted.
            if (!z_useNamespaceReferenceProcessed)
            {
                z_a248.z_a273(ref line, z_a292.z_a363 + " (", z_a292.z_a363 + "(", true);
                z_useNamespaceReferenceProcessed = true;
                z_a0.z_a24(ref line, z_a292.z_a363, "Interaction", z_word);
                initPos = z_a248.z_a277(line, z_a292.z_a363, 0);
            }

            // don't hurt any user functions
            if (initPos > 0 && line.Substring(initPos - 1).ToUpper().StartsWith("." + z_a292.z_a363.ToUpper()))
            {
                continue;
            }

            // Arguments are read from the first "(" after the name. Calls that do not split into
            // exactly three parts are left as they are.
            int parenPos = line.IndexOf("(", initPos);
            string str = z_a248.z_a291(line, parenPos);
            string[] sPart = z_a248.z_a276(str, ',');
            if (sPart.Length == 3)
            {
                string repStr = "((" + sPart[0].Trim() + ") ? " + sPart[1].Trim() + " : " + sPart[2].Trim() + ")";
                // The replaced span is the name, the argument text and its two parentheses. For
                // example, "K(x, a, b)" with a one-character name covers 1 + 7 + 2 = 10
                // characters.
                z_a248.z_a267(ref line, initPos, z_a292.z_a363.Length + str.Length + 2, repStr);
                z_conditionalOperatorsReplaced = true;
            }
        }

        if (z_conditionalOperatorsReplaced && z_a82.z_a94)
        {
            z_a221.z_a233(z_a221.z_a225.Warning, "C# only evaluates the first value of the '?' operator if the expression is true, while VB.NET always evaluates both values of an 'IIf' statement.");
        }
    }

    /// <summary>
    /// Turns MsgBox calls into MessageBox.Show when the z_a82.z_a88 switch is on. MsgBoxResult
    /// members become DialogResult members, and the style argument is mapped through z_a129.z_a142
    /// into the buttons position.
    /// </summary>
    internal static void z_a66(ref string line, string z_word)
    {
        if (!z_a82.z_a88)
        {
            return;
        }

        // Returns at once when "MSGBOX" does not appear in any letter case.
        if (line.ToUpper().IndexOf("MSGBOX") == -1)
        {
            return;
        }

        // first handle Microsoft.VisualBasic.MsgBoxResult and
        // VisualBasic.MsgBoxResult
        if (z_a248.z_a277(line, "MsgBoxResult", 0) >= 0)
        {
            // Only the seven MsgBoxResult members listed below are mapped. Any other member keeps
            // its name.
            z_a0.z_a24(ref line, "MsgBoxResult", "VisualBasic", z_word);

            z_a248.z_a273(ref line, "MsgBoxResult.OK", "DialogResult.OK");
            z_a248.z_a273(ref line, "MsgBoxResult.Cancel", "DialogResult.Cancel");
            z_a248.z_a273(ref line, "MsgBoxResult.Ignore", "DialogResult.Ignore");
            z_a248.z_a273(ref line, "MsgBoxResult.Yes", "DialogResult.Yes");
            z_a248.z_a273(ref line, "MsgBoxResult.No", "DialogResult.No");
            z_a248.z_a273(ref line, "MsgBoxResult.Retry", "DialogResult.Retry");
            z_a248.z_a273(ref line, "MsgBoxResult.Abort", "DialogResult.Abort");
        }

        int msgBoxPos = z_a248.z_a277(line, "MsgBox", 0);
        if (msgBoxPos >= 0)
        {
            z_a0.z_a24(ref line, "MsgBox", "Interaction",
                    z_word);

            // The position is found again because z_a0.z_a24 may have changed the text in front of
            // the call.
            msgBoxPos = z_a248.z_a277(line, "MsgBox", 0);

            int parenPos = line.IndexOf("(", msgBoxPos);
            int parenCloseIndex = z_a248.z_a279(line, parenPos, z_a248.z_a249.Round);
            string matchingParams = z_a248.z_a291(
                                    line.ToString(), parenPos);

            string[] parameters = z_a248.z_a276(matchingParams, ',');
            string message = "";
            string title = "";
            string style = "";
            string titleAsString = "";
            string replaceStatement = "";

            // One argument is passed through. Two give message, string.Empty and mapped style.
            // Three give message, title and mapped style, or only message and title when the style
            // is empty. Any other count leaves replaceStatement empty, so the call becomes
            // MessageBox.Show().
            switch (parameters.Length)
            {
                case 1: // message
                    replaceStatement = parameters[0];
                    break;
                case 2:
                    message = parameters[0].Trim();
                    style = parameters[1].Trim();
                    titleAsString = z_a129.z_a142(style);
                    replaceStatement = message + ", string.Empty, " + titleAsString;
                    break;
                case 3:
                    message = parameters[0].Trim();
                    style = parameters[1].Trim();
                    title = parameters[2].Trim();
                    if (style.Length > 0)
                    {
                        titleAsString = z_a129.z_a142(style);
                        replaceStatement = message + ", " + title + ", " + titleAsString;
                    }
                    else
                    {
                        replaceStatement = message + ", " + title;
                    }
                    break;
            }

            // The span from the name through the closing parenthesis, 1 + close - start
            // characters, is replaced by the new call.
            z_a248.z_a267(ref line, msgBoxPos, 1 + parenCloseIndex - msgBoxPos, "MessageBox.Show(" +
                            replaceStatement + ")");
        }
    }

    /// <summary>
    /// Renames each occurrence of z_oldName to z_newName. The first match triggers z_a0.z_a24 with
    /// z_className and a rescan. Matches at which z_a248.z_a283 returns true are skipped, as are
    /// matches that begin a line and member accesses written as ".name".
    /// </summary>
    internal static void z_a67(ref string line, string z_oldName, string z_className,
                            string z_newName, string z_word)
    {
        bool z_useNamespaceReferenceProcessed = false;

        int n1initPos = -1;
        while ((n1initPos = z_a248.z_a277(line, z_oldName, n1initPos + 1)) >= 0)
        {
            if (!z_useNamespaceReferenceProcessed)
            {
                z_useNamespaceReferenceProcessed = true;

                z_a0.z_a24(ref line, z_oldName, z_className, z_word);

                n1initPos = z_a248.z_a277(line, z_oldName, 0);
            }

            // Skipping with continue still advances, because the loop condition searches from one
            // past the current hit.
            if (z_a248.z_a283(line, n1initPos))   // Ignore strings
            {
                continue;
            }
            // When only whitespace lies between the previous newline and the match, the name
            // starts a line and is left alone. The first line of the text has no newline before
            // it, so this test does not apply there.
            int newlineInd = line.LastIndexOf('\n', n1initPos);
            if (newlineInd > -1 &&
                line.Substring(newlineInd, n1initPos-newlineInd).Trim().Length == 0)
            {
                continue;
            }

            // don't hurt any user functions
            if (n1initPos > 0 && line.Substring(n1initPos - 1).ToUpper().StartsWith("." + z_oldName.ToUpper()))
            {
                continue;
            }

            // Replaced by position and length, so only this occurrence changes.
            z_a248.z_a267(ref line, n1initPos, z_oldName.Length, z_newName);

        }
    }

    /// <summary>
    /// Converts VB preprocessor directives to C#: #If becomes #if, #ElseIf and #Else If become
    /// #elif, each with the trailing " z_a425" removed. #Const ... = True becomes #define. The
    /// remaining directives are renamed one by one.
    /// </summary>
    internal static void z_a68(ref string line)
    {
        if (line.Trim().ToUpper().StartsWith("#IF"))
        {
            z_a248.z_a273(ref line, "#If", "#if");
            // z_a248.z_a282 is started at the last character, and only a hit above index 0 is
            // removed, together with its leading space.
            int thenInd = z_a248.z_a282(line, " " + z_a292.z_a425, line.Length - 1);
            if (thenInd > 0)
            {
                line = line.Remove(thenInd,1+z_a292.z_a425.Length);
            }
        }
        else if (line.Trim().ToUpper().StartsWith("#ELSEIF"))
        {
            z_a248.z_a273(ref line, "#ElseIf", "#elif");
            int thenInd = z_a248.z_a282(line, " " + z_a292.z_a425, line.Length - 1);
            if (thenInd > 0)
            {
                line = line.Remove(thenInd, 1 + z_a292.z_a425.Length);
            }
        }
        else if (line.Trim().ToUpper().StartsWith("#ELSE IF"))
        {
            z_a248.z_a273(ref line, "#Else If", "#elif");
            int thenInd = z_a248.z_a282(line, " " + z_a292.z_a425, line.Length - 1);
            if (thenInd > 0)
            {
                line = line.Remove(thenInd, 1 + z_a292.z_a425.Length);
            }
        }
        else
        {
            if (z_a248.z_a277(line, "#Const", 0) > -1)
            {
                // Only constants set to True can become #define. Other values leave the line
                // unchanged and record a to-do.
                if (line.Trim().ToUpper().EndsWith("= TRUE") || line.Trim().ToUpper().EndsWith("=TRUE"))
                {
                    z_a248.z_a273(ref line, "#Const", "#define");
                    z_a248.z_a273(ref line, "= TRUE", "");
                    z_a248.z_a273(ref line, "=TRUE", "");
                    line = line.TrimEnd(' ');
                }
                else
                {
                    z_a221.z_a233(z_a221.z_a225.ToDo, "C# compiler constants can only be 'true'");
                }

                return;
            }

            // Renames run only on lines that are not #If, #ElseIf or #Const. "#Else" is matched as
            // written, so the mixed-case spelling must be used.
            z_a248.z_a273(ref line, "#Else", "#else");
            z_a248.z_a273(ref line, "#Region", "#region");
            z_a248.z_a273(ref line, "#End Region", "#endregion");
            z_a248.z_a273(ref line, "#End If", "#endif");
            z_a248.z_a273(ref line, "#EndIf", "#endif");
        }
    }

    /// <summary>
    /// Turns a Case clause into a C# condition on z_varNameString, starting with z_a362 when
    /// z_isWhileTrue and with z_a323 otherwise. Comma-separated parts are joined with "||", one per
    /// line. A range "a To b" uses two CompareTo tests, a z_a373 form uses CompareTo with its
    /// operator, and anything else becomes "var == part".
    /// </summary>
    internal static void z_a69(ref string line, string z_varNameString,
                            bool z_isWhileTrue, string z_indentString)
    {
        string z_outStr = "";
        // Parts come from z_a248.z_a276 splitting on commas.
        string[] parts = z_a248.z_a276(line, ',');

        if (z_isWhileTrue)
        {
            z_outStr = z_indentString + z_a292.z_a362 + " (";
        }
        else
        {
            // Outside the z_isWhileTrue form, a bare z_a307 becomes z_a322 at the given indent and
            // nothing else is produced.
            if (line.Trim().ToUpper() == z_a292.z_a307.ToUpper())
            {
                line = z_indentString + z_a292.z_a322;
                return;
            }
            else
            {
                z_outStr = z_indentString + z_a292.z_a323 + " (";
            }
        }

        for (int i = 0; i < parts.Length; ++i)
        {
            string thisPart = parts[i];
            string z_start, z_end, iseqstr, otherside;

            // Only the first part carries the clause keyword, which is removed before parsing.
            if (i == 0)
            {
                z_a248.z_a273(ref thisPart, z_a292.z_a306 + " ", "");
            }

            // Later parts start on a new line, indented by z_indentString plus z_a0.z_a5, after
            // "|| ".
            if (i > 0)
            {
                z_outStr = z_outStr + z_a248.z_a254 + z_indentString + z_a0.z_a5 + "|| ";
            }

            // Each part is wrapped in its own parentheses when there are several. For example, "1
            // To 5, 9" gives "((v.CompareTo(1) >= 0 && v.CompareTo(5) <= 0)" and then "|| (v ==
            // 9))".
            if (parts.Length > 1)
            {
                z_outStr = z_outStr + "(";
            }

            // The range word is matched with a space on each side, in any letter case.
            int toPos = thisPart.ToUpper().IndexOf(" " + z_a292.z_a427.ToUpper() + " ");

            if (toPos > 0)
            {
                z_start = thisPart.Substring(0, toPos).Trim();
                z_end = thisPart.Substring(
                            toPos + z_a292.z_a427.Length + 1).Trim();

                z_outStr = z_outStr + z_varNameString +
                    ".CompareTo(" + z_start + ") >= 0 && " + z_varNameString +
                    ".CompareTo(" + z_end + ") <= 0";
            }
            else if ( (thisPart.Trim().ToUpper().StartsWith(
                        z_a292.z_a373.ToUpper() + " ")))
            {
                // Two-character operators are tested before "<", ">" and "=", because each shorter
                // operator is contained in a longer one.
                if (thisPart.IndexOf("<>") >= 0)
                {
                    iseqstr = "<>";
                }
                else if (thisPart.IndexOf("<=") >= 0)
                {
                    iseqstr = "<=";
                }
                else if (thisPart.IndexOf("<") >= 0)
                {
                    iseqstr = "<";
                }
                else if (thisPart.IndexOf(">=") >= 0)
                {
                    iseqstr = ">=";
                }
                else if (thisPart.IndexOf(">") >= 0)
                {
                    iseqstr = ">";
                }
                else if (thisPart.IndexOf("=") >= 0)
                {
                    iseqstr = "=";
                }
                else
                {
                    iseqstr = "";
                }
                // The operand starts after the z_a373 keyword, one space and the operator.
                otherside = z_a248.z_a289(thisPart.Trim(),
                                    (1 + z_a292.z_a373.Length) + iseqstr.Length);

                // With no operator found, iseqstr is empty, no case matches, and nothing is
                // written for this part.
                switch (iseqstr)
                {
                    case "<>":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") <> 0";
                        break;

                    case "=":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") = 0";
                        break;

                    case "<=":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") <= 0";
                        break;

                    case "<":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") < 0";
                        break;

                    case ">=":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") >= 0";
                        break;

                    case ">":

                        z_outStr = z_outStr + z_varNameString +
                            ".CompareTo(" + otherside + ") > 0";
                        break;
                }
            }
            else
            {
                z_outStr = z_outStr + z_varNameString + " == " +
                            thisPart.Trim();
            }

            if (parts.Length > 1)
            {
                z_outStr = z_outStr + ")";
            }
        }

        // One closing parenthesis ends the condition opened after the keyword.
        line = z_outStr + ")";
    }

    /// <summary>
    /// Turns z_a292.z_a372(x) into "x == z_a390" outside member calls. The first match triggers
    /// z_a0.z_a24 with "Information" and a rescan from index 0.
    /// </summary>
    internal static void z_a70(ref string line, string z_word)
    {
        bool z_useNamespaceProcessedFlag = false;

        int nullFuncPos = -1;
        while ((nullFuncPos = z_a248.z_a277(line,
                z_a292.z_a372, nullFuncPos + 1)) >= 0)
        {
            // The space before "(" is removed first, so the name is directly followed by its
            // parenthesis when the argument is read.
            if (!z_useNamespaceProcessedFlag)
            {
                z_a248.z_a273(ref line,
                    z_a292.z_a372 + " (", z_a292.z_a372 + "(",
                        true);

                z_useNamespaceProcessedFlag = true;

                z_a0.z_a24(ref line, z_a292.z_a372,
                    "Information", z_word);

                nullFuncPos = z_a248.z_a277(line, z_a292.z_a372, 0);
            }

            // don't hurt any user functions
            if (nullFuncPos > 0 && line.Substring(nullFuncPos - 1).ToUpper().StartsWith("."
                    + z_a292.z_a372.ToUpper()))
            {
                continue;
            }

            // The argument text is read from the first "(" after the name. An empty argument
            // leaves the call untouched.
            int parenPos = line.IndexOf("(", nullFuncPos);
            string exprVarStr = z_a248.z_a291(line, parenPos);

            if (exprVarStr.Length > 0)
            {
                string newCheckStr = exprVarStr + " == " + z_a292.z_a390;
                // The span is the name, the argument and both parentheses.
                z_a248.z_a267(ref line, nullFuncPos, z_a292.z_a372.Length + exprVarStr.Length + 2, newCheckStr);
            }
        }
    }

    /// <summary>
    /// Converts the operators of a VB expression. It runs the IIf and z_a372 rewrites, maps the
    /// logical keyword operators to "^", "&amp;", "&amp;&amp;", "|" and "||", and turns z_a386 into
    /// "!" with its operand wrapped when needed. Then every "=" except the first one outside
    /// parentheses becomes "==", and "&lt;&gt;" and "&gt;&lt;" become "!=".
    /// </summary>
    internal static void z_a71(ref string line, string z_word)
    {
        // Lines starting with "[" are attributes and are returned unchanged.
        if (line.Trim().StartsWith("["))
        {
            return;     // it's an attribute and would throw everything off.
        }

        z_a65(ref line, z_word);

        z_a70(ref line, z_word);

        // The logical keywords are mapped before the z_a386 loop, whose terminal set includes "&",
        // "|" and "^", so the operand scan can stop at them.
        z_a248.z_a273(ref line, z_a292.z_a439, "^", true);
        z_a248.z_a273(ref line, z_a292.z_a298, "&", true);
        z_a248.z_a273(ref line, z_a292.z_a299, "&&", true);
        z_a248.z_a273(ref line, z_a292.z_a393, "|", true);
        z_a248.z_a273(ref line, z_a292.z_a394, "||", true);

        int fixOrPos = -1;
        while ((fixOrPos = z_a248.z_a277(line,
                z_a292.z_a386, fixOrPos + 1)) >= 0)
        {
            // z_a386 directly followed by "(" already has a parenthesised operand, so only the
            // keyword itself is replaced below.
            if (z_a248.z_a288(line, fixOrPos + z_a292.z_a386.Length) == "(")
            {
                // skip function calls

            }
            else
            {
                char[] orterminals = { '[', '(', '&', '|', '^', ',' };

                // The operand starts one character past the keyword, skipping a single space. The
                // scan for its end starts at the same place.
                int subst_start = 
                    fixOrPos + z_a292.z_a386.Length + 1;
                int term_pos = subst_start - 1;
                
                bool orxprHasContent = false;
                string z_xterm;
                string z_actualterm;
                int am = subst_start - 1;

                // Scans for the first terminal after the operand start. A "(" or "[" makes the
                // scan jump past its matching closer and keep going, so nested groups stay inside
                // the operand.
                while ((term_pos = line.IndexOfAny(orterminals,
                            1 + am)) > am)
                {
                    z_xterm = line.Substring(term_pos, 1);
                    if (z_xterm == "(" || z_xterm == "[")
                    {
                        if (z_xterm == "(")
                        {
                            term_pos = 1 + z_a248.z_a279(line, 
                                term_pos, z_a248.z_a249.Round);
                        }
                        else if (z_xterm == "[")
                        {
                            term_pos = 1 + z_a248.z_a279(line, 
                                term_pos, z_a248.z_a249.Square);
                        }
                        
                        // If a group closes at the end of the line, the scan stops with no
                        // terminal found and the no-content case below handles it.
                        if (term_pos >= line.Length)
                        {
                            break;
                        }
                        am = term_pos;
                        continue;
                    }

                    orxprHasContent = true;
                    z_actualterm = line.Substring(subst_start, term_pos - subst_start).Trim();
                    
                    // If the text before the terminal is just the single word z_a248.z_a289 reads
                    // at the operand start, no parentheses are needed.
                    if (!(z_actualterm != z_a248.z_a289(
                            line, subst_start)))
                    {
                        break;
                    }
                    
                    // ")" goes in at the terminal before "(" goes in at the earlier subst_start,
                    // so term_pos is still valid when it is used. For example, "K x + y && z"
                    // becomes "! (x + y) && z" when z_a289 yields only x.
                    line = line.Insert(term_pos, ") ");
                    line = line.Replace(") )", "))");
                    line = line.Replace(") ,", "),");

                    // A space left in front of the inserted ")" is removed, so "y )" reads "y)".
                    if (line.Substring(term_pos - 1, 1) == " ")
                    {
                        line = line.Remove(term_pos - 1, 1);
                    }

                    line = line.Insert(subst_start, "(");
                    break;
                }

                // No terminal was found, so the operand runs to the end of the line. It is wrapped
                // only when it is more than one word once trailing ")" characters are ignored.
                if (!orxprHasContent)
                {
                    string z_newfunctioncall = z_a248.z_a289(
                                            line, subst_start);

                    string z_fncall = line.Substring(
                                        subst_start).TrimEnd(')');

                    if (z_fncall != z_newfunctioncall)
                    {
                        line = line + ")";
                        line = line.Insert(subst_start, "(");
                    }
                }
            }

            // The keyword is replaced last. All inserts so far were at or after subst_start, so
            // fixOrPos has not moved.
            z_a248.z_a267(ref line, fixOrPos, z_a292.z_a386.Length, "!");

        }

        // fix equals-signs for boolean statements

        int my_done = -2;
        // Holds the index of the first "=" found, which is kept as an assignment unless
        // z_a248.z_a285 reports it inside round parentheses.
        int my_last = -1;
        int my_start;
        do
        {
            // Each search starts two past the last hit, so an "=" that has just become "==" is not
            // matched again.
            my_start = my_done + 2;
            my_done = z_a248.z_a277(line, "=", my_start, true, false);

            if (my_done > 0)
            {
                if (my_last == -1)
                {
                    my_last = my_done;
                }

                // An "=" is rewritten only if it does not belong to "==", "!=", "<=" or ">=", and
                // the line does not start with z_a357. It must also be inside round parentheses or
                // not the first "=". For example, "x = a = b" becomes "x = a == b".
                if (my_done != z_a248.z_a277(
                            line, "==", my_start, true, false)
                        && my_done != z_a248.z_a277(
                                line, "!=", my_start, true, false) + 1
                        && my_done != z_a248.z_a277(
                                line, "<=", my_start, true, false) + 1
                        && my_done != z_a248.z_a277(
                                line, ">=", my_start, true, false) + 1
                        && (z_a248.z_a285(line, my_done, z_a248.z_a249.Round)
                            || my_done != my_last)
                        && !line.Trim().ToUpper().StartsWith(
                                z_a292.z_a357.ToUpper() + " "))
                {
                    z_a248.z_a267(ref line, my_done, 1, "==");
                }
            }
        } while (my_done >= 0);

        // NE operator
        z_a248.z_a273(ref line, "<>", "!=", true, true, false);
        // The "><" spelling is also mapped to "!=".
        z_a248.z_a273(ref line, "><", "!=", true, true, false);
    }

    /// <summary>
    /// Prepares a condition line led by z_a292.z_a362. " z_a425" is removed, and the condition is
    /// wrapped in parentheses unless z_a248.z_a256 accepts the text after the keyword as it stands.
    /// </summary>
    internal static void z_a72(ref string line)
    {
        z_a248.z_a273(ref line, " " + z_a292.z_a425, "", false);
        // The trimmed line must start with the keyword, because the keyword's length is used as a
        // fixed offset.
        if (z_a248.z_a256(line.Trim().Substring(z_a292.z_a362.Length)))
        {
            z_a248.z_a273(ref line,
                    z_a292.z_a362 + " ", z_a292.z_a362 + " ");
        }
        else
        {
            z_a248.z_a273(ref line,
                    z_a292.z_a362 + " ", z_a292.z_a362 + " (");
            line = line + ")";
        }
    }

    /// <summary>
    /// Same preparation for conditions led by z_a323 or z_a324. z_a324 is renamed to z_a323, and
    /// parentheses are added unless z_a248.z_a256 accepts the remaining text.
    /// </summary>
    internal static void z_a73(ref string line)
    {
        z_a248.z_a273(ref line, " " + z_a292.z_a425, "", false);
        if (z_a248.z_a256(line.Trim().Substring(z_a292.z_a323.Length)))
        {
            z_a248.z_a273(ref line,
                    z_a292.z_a323 + " ", z_a292.z_a323 + " ");
            z_a248.z_a273(ref line,
                    z_a292.z_a324 + " ", z_a292.z_a323 + " ");
        }
        else
        {
            z_a248.z_a273(ref line,
                    z_a292.z_a323 + " ", z_a292.z_a323 + " (");
            z_a248.z_a273(ref line,
                    z_a292.z_a324 + " ", z_a292.z_a323 + " (");
            line = line + ")";
        }
    }

    /// <summary>
    /// Prepares a loop condition that starts with z_a320, z_a435 or z_a319, writing z_a435 in each
    /// case. The z_a319 form is negated as "( ! ...)". Parentheses are added unless z_a248.z_a256
    /// accepts the text after the keyword.
    /// </summary>
    internal static void z_a74(ref string line)
    {
        bool z_nullColls = false;

        if (line.Trim().ToUpper().StartsWith(
                        z_a292.z_a320.ToUpper()))
        {
            // z_nullColls true means the remaining text is kept as it is and no extra parenthesis
            // is opened for it.
            z_nullColls = z_a248.z_a256(line.Trim().Substring(
                        z_a292.z_a320.Length));
            if (z_nullColls)
            {
                z_a248.z_a273(ref line,
                        z_a292.z_a320 + " ", z_a292.z_a435 + " ");
            }
            else
            {
                z_a248.z_a273(ref line,
                         z_a292.z_a320 + " ", z_a292.z_a435 + " (");
            }
        }
        else if (line.Trim().ToUpper().StartsWith(
                        z_a292.z_a435.ToUpper() + " "))
        {
            z_nullColls = z_a248.z_a256(line.Trim().Substring(
                        z_a292.z_a435.Length));
            if (z_nullColls)
            {
                z_a248.z_a273(ref line,
                        z_a292.z_a435 + " ", z_a292.z_a435 + " ");
            }
            else
            {
                z_a248.z_a273(ref line,
                         z_a292.z_a435 + " ", z_a292.z_a435 + " (");
            }
        }
        else if (line.Trim().ToUpper().StartsWith(
                    z_a292.z_a319.ToUpper()))
        {
            z_nullColls = z_a248.z_a256(line.Trim().Substring(
                        z_a292.z_a319.Length));
            if (z_nullColls)
            {
                z_a248.z_a273(ref line, z_a292.z_a319 + " ",
                                    z_a292.z_a435 + " ( ! ");
            }
            else
            {
                z_a248.z_a273(ref line, z_a292.z_a319 + " ",
                                    z_a292.z_a435 + " ( ! (");
            }

            // Closes the "( !" opened for the negated form. When the condition also got its own
            // "(", the check below adds a second ")".
            line = line + ")" ;
        }

        if (!z_nullColls)
        {
            line = line + ")";
        }
    }

    /// <summary>
    /// Turns a z_a292.z_a377 line into "} z_a435 ( ! ...)": it closes the open block and starts a
    /// negated loop condition. Without z_a248.z_a256 accepting the text, the condition gets its own
    /// parentheses and "))" closes both.
    /// </summary>
    internal static void z_a75(ref string line)
    {
        if (z_a248.z_a256(line.Trim().Substring(z_a292.z_a377.Length)))
        {
            z_a248.z_a273(ref line, z_a292.z_a377 + " ",
                                "} " + z_a292.z_a435 + " ( ! ");
            line = line + ")";
        }
        else
        {
            z_a248.z_a273(ref line, z_a292.z_a377 + " ",
                                "} " + z_a292.z_a435 + " ( ! (");
            line = line + "))";
        }
    }

    /// <summary>
    /// Turns a z_a292.z_a378 line into "} z_a435" followed by the condition, wrapped in parentheses
    /// unless z_a248.z_a256 accepts it.
    /// </summary>
    internal static void z_a76(ref string line)
    {
        if (z_a248.z_a256(line.Trim().Substring(z_a292.z_a378.Length)))
        {
            z_a248.z_a273(ref line, z_a292.z_a378 + " ",
                            "} " + z_a292.z_a435 + " ");
        }
        else
        {
            z_a248.z_a273(ref line, z_a292.z_a378 + " ",
                            "} " + z_a292.z_a435 + " (");
            line = line + ")";
        }
    }

    /// <summary>
    /// Writes a marker prefix joined to z_a292.z_a423 in place of the z_a412 keyword, with the
    /// condition parenthesised unless z_a248.z_a256 accepts it.
    /// </summary>
    internal static void z_a77(ref string line)
    {
        if ( z_a248.z_a256(line.Trim().Substring(z_a292.z_a412.Length)) )
        {
            z_a248.z_a273(ref line, z_a292.z_a412 + " ", "InstantC#TempFlag_" + z_a292.z_a423 + " ");
        }
        else
        {
            z_a248.z_a273(ref line, z_a292.z_a412 + " ", "InstantC#TempFlag_" + z_a292.z_a423 + " (");
            line = line + ")";
        }
    }

    /// <summary>
    /// Turns a case line into a C# label. A bare z_a307 becomes z_a312, other lines keep their
    /// z_a306 keyword, and ":" is appended in both cases.
    /// </summary>
    internal static void z_a78(ref string line)
    {
        // SelectCase
        if (line.Trim().ToUpper() == z_a292.z_a307.ToUpper())
        {
            z_a248.z_a273(ref line,
                        z_a292.z_a307, z_a292.z_a312);
        }
        else
        {
            z_a248.z_a273(ref line, z_a292.z_a306 + " ",
                            z_a292.z_a306 + " ");
        }
        line = line + ":";
    }

    /// <summary>
    /// Rewrites a loop header "z_a357 z_a321 var ... z_a365 coll" as "z_a357z_a321 (Type var z_a365
    /// coll)". The element type comes from an inline " z_a300 Type" or, failing that, from the
    /// first word of the nearest earlier line in lines that assigns to the variable.
    /// </summary>
    internal static void z_a79(string [] lines, int pos, ref string line)
    {
        int parsePos = z_a248.z_a277(line, z_a292.z_a357 + " "
                    + z_a292.z_a321 + " ", 0);
        // The variable name starts right after the two keywords and their two spaces.
        string varName = z_a248.z_a289(line, parsePos
                    + z_a292.z_a357.Length
                    + z_a292.z_a321.Length + 2);
        string checkStr = "";

        int checkPos = z_a248.z_a277(line, z_a292.z_a365, parsePos);
        int forwardCommentPos =
            z_a248.z_a277(line, z_a292.z_a300, parsePos);

        // An inline type is used only when z_a300 lies between the variable and z_a365. The span
        // removed covers the space before z_a300, the keyword, a space and the type.
        if (forwardCommentPos > parsePos && forwardCommentPos < checkPos)
        {
            checkStr = z_a248.z_a289(line,
                    forwardCommentPos + z_a292.z_a300.Length + 1);
            line = line.Remove(forwardCommentPos - 1,
                    2 + z_a292.z_a300.Length + checkStr.Length);
        }
        else
        {
            // Searches backward from the line before pos and takes the first word of the first
            // earlier line containing " var = ". If no line matches, the header gets no type.
            for (int i = pos - 1; i >= 0; --i)
            {
                if (z_a248.z_a277(lines[i].Trim(), " "
                                + varName +
                                " = ", 0) > 0)
                {
                    checkStr =
                        z_a248.z_a289(lines[i], 0);
                    break;
                }
            }
        }

        if (checkStr.Length > 0)
        {
            // The two keywords are joined without a space, and "(" is opened with the type, if
            // any, in front of the variable.
            z_a248.z_a273(ref line,
                z_a292.z_a357 + " "
                + z_a292.z_a321 + " ", z_a292.z_a357
                + z_a292.z_a321 + " (" + checkStr + " ");
        }
        else
        {
            z_a248.z_a273(ref line,
                z_a292.z_a357 + " "
                + z_a292.z_a321 + " ", z_a292.z_a357
                + z_a292.z_a321 + " (");
        }

        z_a248.z_a273(ref line,
            " " + z_a292.z_a365 + " ",
            " " + z_a292.z_a365 + " ");
        // Closes the parenthesis opened after the keywords.
        line = line + ")";
    }

    /// <summary>
    /// Rewrites a counted loop header into a three-part C# for header. It reports the loop
    /// variable's type through z_varTypeStr and, when the z_a82.z_a90 switch is on and
    /// z_a167.z_a192 rejects the end value, that end value through z_constValue.
    /// </summary>
    internal static void z_a80(ref string line, ref string z_varTypeStr,
                            ref string z_constValue)
    {
        // for

        int startpos = z_a248.z_a277(line, z_a292.z_a357 + " ", 0);

        string incr = "";

        // Positions of the first "=", " z_a427 " and " z_a418 " divide the header into variable,
        // start, end and step.
        int eqpos = line.IndexOf("=");
        int tpos = z_a248.z_a277(line, " " + z_a292.z_a427 + " ", 0);
        int steppos = z_a248.z_a277(line, " " + z_a292.z_a418 + " ", 0);

        // startpos + 3, tpos + 3 and steppos + 5 skip each keyword by fixed character counts.
        int eqindex = eqpos - (startpos + 3);
        int toindex = tpos - (eqpos + 1);

        bool hasVariableInit;

        string declpart = line.Substring(startpos + 3, eqindex).Trim();
        string s = line.Substring(eqpos + 1, toindex).Trim();

        int sp = z_a248.z_a277(declpart, z_a292.z_a300, 0);

        // A written type is read and removed from the variable part, and the type is declared in
        // the header. Otherwise z_a167.z_a195 looks up the variable's type and the header only
        // assigns.
        if (sp > 0)
        {
            z_varTypeStr = z_a248.z_a289(declpart, sp
                        + z_a292.z_a300.Length + 1);
            declpart = declpart.Remove(sp - 1,
                                2 + z_a292.z_a300.Length
                                + z_varTypeStr.Length);
            hasVariableInit = true;
        }
        else
        {
            z_varTypeStr = z_a167.z_a195(declpart);
            hasVariableInit = false;
        }

        string e = "";
        int stepindex;

        // A step exists only when " z_a418 " comes after " z_a427 ". The end value then stops at
        // the step keyword and the step is the rest of the line.
        if (steppos > tpos)
        {
            stepindex = steppos - (tpos + 3);
            e = line.Substring(tpos + 3, stepindex).Trim();
            incr = line.Substring(steppos + 5).Trim();
        }
        else
        {
            e = line.Substring(tpos + 3).Trim();
        }

        if (z_a82.z_a90 && !z_a167.z_a192(e))
        {
            z_constValue = e;
        }

        // The new header keeps the original indent: startpos spaces.
        string beginStr = "".PadLeft(startpos, ' ');
        string finc;
        string comparatorStr = "";

        // A negative step counts down and uses " >= ": -1 becomes "i--" and any other step is
        // appended, as in "i = i-2". With no step, the search returns -1 and the loop counts up by
        // "i++" with " <= ".
        if (z_a248.z_a277(line, " " + z_a292.z_a418 + " -", 0) >= line.IndexOf(e))
        {
            if (incr == "-1")
            {
                finc = declpart + "--";
            }
            else
            {
                finc = declpart + " = " + declpart + incr;
            }

            comparatorStr = " >= ";
        }
        else
        {
            if (z_a248.z_a277(line, " " + z_a292.z_a418 + " ", 0) >= line.IndexOf(e))
            {
                finc = declpart + " = " + declpart + " + " + incr;
            }
            else
            {
                finc = declpart + "++";
            }

            comparatorStr = " <= ";
        }

        // For example, an untyped header with variable i, start 1 and end 10 becomes "z_a357 (i =
        // 1; i <= 10; i++)".
        if (hasVariableInit)
        {
            line = beginStr + z_a292.z_a357 + " (" + z_varTypeStr +
                    " " + declpart + " = " + s + "; "
                        + declpart + comparatorStr + e + "; "
                        + finc + ")";
        }
        else
        {
            line = beginStr + z_a292.z_a357 + " (" + declpart + " = " + s + "; "
                        + declpart + comparatorStr
                        + e + "; "
                        + finc + ")";
        }

    }

    /// <summary>
    /// Turns a Declare statement into a DllImport attribute line followed by a static extern
    /// method. It reads the character set, function name, library and optional entry point from the
    /// space-separated words before "(". The return type comes from the "z_a300" clause of a
    /// function form, or is z_a434 otherwise. functionName is returned through its ref parameter.
    /// </summary>
    internal static void z_a81(string modifier, ref string line, ref string functionName)
    {
        // Without a modifier, z_a259(z_a404) is put in front, so the word positions used below are
        // the same in both cases.
        if (modifier.Length == 0)
        {
            modifier = z_a248.z_a259(z_a292.z_a404);
            line = modifier + " " + line.TrimStart(' ');
        }
        else
        {
            line = line.TrimStart(' ');
        }

        string paramStr = "";

        int ofpos = line.IndexOf("(");
        int cfpos = z_a248.z_a279(line, ofpos, z_a248.z_a249.Round);

        // Parameters are read only when the parentheses are not empty, then converted through
        // z_a129.z_a137.
        if (ofpos != cfpos - 1)
        {
            paramStr = line.Substring(ofpos + 1, cfpos - ofpos - 1);
        }

        bool nullRefRequired = false;
        string newParams = z_a129.z_a137(paramStr, ref nullRefRequired);
        string suffixStrx = "";

        string z_upperCode = line.Trim().ToUpper();
        // Only the function forms have a return type. A line ending at ")" gets z_a391; otherwise
        // the text after " z_a300 " is mapped and its round parentheses become square brackets.
        if (z_a248.z_a277(z_upperCode, "DECLARE FUNCTION ", 0) >= 0
             || z_a248.z_a277(z_upperCode, "DECLARE ANSI FUNCTION ", 0) >= 0
             || z_a248.z_a277(z_upperCode, "DECLARE UNICODE FUNCTION ", 0) >= 0
             || z_a248.z_a277(z_upperCode, "DECLARE AUTO FUNCTION ", 0) >= 0)
        {
            if (cfpos + 1 == line.Length)
            {
                suffixStrx = z_a292.z_a391;
            }
            else
            {
                string unn = line.Substring(cfpos + 1);
                int newpos = z_a248.z_a277(unn, " "
                        + z_a292.z_a300 + " ", 0);
                suffixStrx = unn.Substring(newpos + 4);
            }
            suffixStrx = z_a129.z_a141(suffixStrx);
            suffixStrx = suffixStrx.Replace("(", "[");
            suffixStrx = suffixStrx.Replace(")", "]");
        }
        else
        {
            suffixStrx = z_a292.z_a434;
        }

        string restOfStatement =
                z_a129.z_a144(modifier);

        // Word indexes: 0 modifier, 1 Declare, 2 either the function keyword or a character set.
        // With no character set, 3 is the name, 5 the library and 7 the entry point, a total of 8
        // words. A character set moves each of these one place to the right.
        string[] arr = z_a248.z_a276(line.Substring(
                0, ofpos), ' ');

        string charSetStr = "";
        bool useUnicode = false;

        int idnt = 0;
        // A missing character set gives CharSet Ansi. An explicit one maps UNICODE, ANSI or AUTO,
        // and any other word falls back to Auto.
        if (arr[2].ToUpper() == z_a292.z_a359.ToUpper()
             || arr[2].ToUpper() == z_a292.z_a422.ToUpper())
        {
            // no charset specified so it's Ansi
            useUnicode = false;
            charSetStr = "Ansi";
            idnt = 8;
        }
        else
        {
            // a charset was specified
            useUnicode = true;
            idnt = 9;

            switch (arr[2].ToUpper())
            {
                case "UNICODE":
                    charSetStr = "Unicode";
                    break;

                case "ANSI":
                    charSetStr = "Ansi";
                    break;

                case "AUTO":
                default:
                    charSetStr = "Auto";
                    break;
            }
        }

        string libNameStr;
        if (useUnicode)
        {
            functionName = arr[4];
            libNameStr = arr[6];
        }
        else
        {
            functionName = arr[3];
            libNameStr = arr[5];
        }

        string entryPointStr = "";
        // The entry point is read only when all idnt words are present; its quotes are removed.
        if (arr.Length >= idnt)
        {
            entryPointStr = arr[idnt - 1];
            entryPointStr = entryPointStr.Replace("\"", "");
        }

        string interopNamespace = "System.Runtime.InteropServices";

        // With no entry point, EntryPoint is set to the function name. Both forms set
        // ExactSpelling=false and SetLastError=true.
        if (entryPointStr.Length == 0)
        {
            line = "[" + interopNamespace + ".DllImport(" + libNameStr + ", " +
                        "EntryPoint=\"" + functionName + "\", " +
                        "ExactSpelling=false, " +
                        "CharSet=" + interopNamespace + ".CharSet." +
                        charSetStr + ", SetLastError=true)]";
        }
        else
        {
            line = "[" + interopNamespace + ".DllImport(" + libNameStr + ", " +
                        "EntryPoint=\"" + entryPointStr + "\", " +
                        "ExactSpelling=false, " +
                        "CharSet=" + interopNamespace + ".CharSet." +
                        charSetStr + ", SetLastError=true)]";
        }

        // The attribute and the extern declaration are separated by z_a248.z_a254. The modifier is
        // the one mapped through z_a129.z_a144.
        line = line + z_a248.z_a254 + restOfStatement + " static extern "
            + suffixStrx + " " + functionName + "(" + newParams + ")";
    }
}
