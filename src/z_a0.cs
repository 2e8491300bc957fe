/*
 * Rewrites Visual Basic source text into C# text, one line or one output buffer at a time, using
 * string searches and splices. Most methods take the line by ref and edit it in place through
 * z_a248 helpers. Others add entries to caller-owned lists, which z_a10 and z_a11 later insert
 * into the output buffer and then clear. z_a21 must run once before z_a16, z_a17 and z_a18,
 * because it fills the shared lists z_b3 to z_b7 with Microsoft.VisualBasic member and enum names
 * by reflection. The static constructor derives two integers from z_a292 text through z_b8 the
 * first time the class is used.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;

class z_a0
{
    /// <summary>
    /// z_a19 writes this text over a following line in the caller's line array after folding that
    /// line into the current one, so the slot holds this marker instead of its old source text.
    /// </summary>
    internal const string z_a1 = "ignore";
    internal const string z_a2 = "InstantC#TempFlag_";

    /// <summary>
    /// Runs once, before the first use of any member. Each value is a z_a292 text passed through
    /// z_b8, which turns every character into a digit, and then parsed. For example, an input "o.x"
    /// becomes "150", which parses to 150.
    /// </summary>
    static z_a0()
    {
        z_b1 = int.Parse(z_b8(z_a292.z_a3));
        z_b2 = int.Parse(z_b8(z_a292.z_a4));
    }
    internal static int z_a3
    {
        get
        {
            return z_b1;
        }
    }
    internal static int z_a4
    {
        get
        {
            return z_b2;
        }
    }
    /// <summary>
    /// Text written between the caller's line prefix z_c4 and each generated statement in z_a9, so
    /// it must be set before z_a9 runs. It is stored in the static field z_b0 and shared by all
    /// callers.
    /// </summary>
    internal static string z_a5
    {
        get
        {
            return z_b0;
        }
        set
        {
            z_b0 = value;
        }
    }

    /// <summary>
    /// Removes one pair of square brackets from the line when the keyword in z_a292.z_a300 is
    /// followed by '[' (with or without a space), or when '=' and the keyword in z_a292.z_a384 are
    /// followed by " [". The keyword tests use the uppercased line, and a match must start after
    /// position 0. For example, with K as that keyword, "x K [Foo]" becomes "x K Foo".
    /// </summary>
    internal static void z_a6(ref string z_c0)
    {
        // A line with no '[' skips both keyword searches.
        if (z_c0.IndexOf("[") > -1)
        {
            if (z_c0.ToUpper().IndexOf(" " + z_a292.z_a300.ToUpper() + " [") > 0 ||
                z_c0.ToUpper().IndexOf(" " + z_a292.z_a300.ToUpper() + "[") > 0)
            {
                // The pair removed starts at the first '[' anywhere in the line, not necessarily
                // the one after the keyword.
                int z_c29 = z_c0.IndexOf("[");
                int z_c30 = z_c0.IndexOf("]", z_c29 + 1);
                // When no ']' follows the '[', only the '[' is removed.
                if (z_c30 > 0)
                {
                    // The ']' is removed before the '[' so that z_c29 still points at the '['.
                    // Removing '[' first would shift ']' one place left.
                    z_c0 = z_c0.Remove(z_c30, 1);
                }
                z_c0 = z_c0.Remove(z_c29, 1);
            }
            // This test runs on the line as the first block left it, so both rules can remove a
            // pair from the same line, one pair each.
            if (z_c0.ToUpper().IndexOf("= " + z_a292.z_a384.ToUpper() + " [") > 0 ||
                z_c0.ToUpper().IndexOf("=" + z_a292.z_a384.ToUpper() + " [") > 0)
            {
                int z_c29 = z_c0.IndexOf("[");
                int z_c30 = z_c0.IndexOf("]", z_c29 + 1);
                if (z_c30 > 0)
                {
                    z_c0 = z_c0.Remove(z_c30, 1);
                }
                z_c0 = z_c0.Remove(z_c29, 1);
            }
        }
    }

    /// <summary>
    /// Applies fixed substitutions to the whole output buffer. It fixes the case of "system.",
    /// turns "new T()" arrays passed to AddRange into "new T[]", turns " Mod " into " % ", drops
    /// "RaiseEvent ", and replaces Visual Basic type names with C# keywords.
    /// </summary>
    internal static void z_a7(StringBuilder z_c0)
    {
        // Runs first so that a lowercase "system.windows.forms" has become "System.Windows.Forms"
        // before the four AddRange patterns below, which only match the capitalized form.
        z_a248.z_a271(z_c0, "system.", "System.", true);
        z_a248.z_a271(z_c0, ".AddRange(new System.Windows.Forms.ColumnHeader()", ".AddRange(new System.Windows.Forms.ColumnHeader[]", false);
        z_a248.z_a271(z_c0, ".AddRange(new System.Windows.Forms.Control()", ".AddRange(new System.Windows.Forms.Control[]", false);
        z_a248.z_a271(z_c0, ".AddRange(new System.Windows.Forms.MenuItem()", ".AddRange(new System.Windows.Forms.MenuItem[]", false);
        z_a248.z_a271(z_c0, ".AddRange(new System.Windows.Forms.ToolBarButton()", ".AddRange(new System.Windows.Forms.ToolBarButton[]", false);
        // The spaces are part of the pattern, so names such as "Module" or "Modulo" do not match.
        z_a248.z_a269(z_c0, " Mod ", " % ", false);
        z_a248.z_a269(z_c0, "RaiseEvent ", "", false);
        // This line and the next cover both spacings, "K T()" and "K T ()", so both become "K
        // T[]".
        z_a248.z_a271(z_c0, z_a292.z_a384 + " " + z_a292.z_a391 + "()", z_a292.z_a384 + " " + z_a292.z_a391 + "[]", false);
        z_a248.z_a271(z_c0, z_a292.z_a384 + " " + z_a292.z_a391 + " ()", z_a292.z_a384 + " " + z_a292.z_a391 + "[]", false);

        // Each Visual Basic type name is swapped for its C# keyword, for example "Integer" to
        // "int" and "Single" to "float". The final flag passed to z_a248.z_a269 differs from name
        // to name.
        z_a248.z_a269(z_c0, "Integer", "int", false);
        z_a248.z_a269(z_c0, "Double", "double", true);
        z_a248.z_a269(z_c0, "String", "string", true);
        z_a248.z_a269(z_c0, "Boolean", "bool", false);
        z_a248.z_a269(z_c0, "Object", "object", true);
        z_a248.z_a269(z_c0, "Short", "short", true);
        z_a248.z_a269(z_c0, "Long", "long", true);
        z_a248.z_a269(z_c0, "Decimal", "decimal", true);
        z_a248.z_a269(z_c0, "Single", "float", false);
        z_a248.z_a269(z_c0, "Char", "char", true);
        z_a248.z_a269(z_c0, "Byte", "byte", true);
    }

    /// <summary>
    /// Fixes up one line. It turns a character literal such as "a"c into 'a', drops a numeric type
    /// character that follows a digit, handles the keyword in z_a292.z_a295, and logs a note for
    /// any use of "Err.".
    /// </summary>
    internal static void z_a8(ref string z_c0)
    {
        if (z_c0.EndsWith(";"))
        {
            // Worked example: in x = "a"c; the uppercased line ends in "C;, the character at
            // Length-5 is the opening quote, and the character at Length-4 is 'a'. The four
            // characters "a"c are replaced by 'a', which gives x = 'a';.
            if (z_c0.ToUpper().EndsWith("\"C;") && z_c0.Substring(z_c0.Length - 5, 1) == "\"")
            {
                string z_c31 = z_c0.Substring(z_c0.Length - 4, 1);
                z_a248.z_a267(ref z_c0, z_c0.Length - 5, 4, "'" + z_c31 + "'");
            }
            // The character before the type character must be a digit, so 5%; becomes 5; while a
            // variable such as a%; is left as it is.
            if (z_c0.EndsWith("%;") || z_c0.EndsWith("&;") || z_c0.EndsWith("#;") || z_c0.EndsWith("!;") || z_c0.EndsWith("@;"))
            {
                string z_c32 = z_c0.Substring(z_c0.Length - 3, 1);
                if ("0123456789".IndexOf(z_c32) >= 0)
                {
                    z_c0 = z_c0.Substring(0, z_c0.Length - 2) + ";";
                }
            }
        }
        if (z_c0.ToUpper().IndexOf(z_a292.z_a295.ToUpper()) >= 0)
        {
            if (z_c0.ToUpper().IndexOf("= " + z_a292.z_a295.ToUpper()) >= 0)
            {
                z_a221.z_a233(z_a221.z_a225.ToDo, "Adjust the following line to replace 'AddressOf <method>' with 'new <delegate>(<method>)'.");
            }
            else
            {
                z_a248.z_a273(ref z_c0, z_a292.z_a295 + " ", "", true);
            }
        }
        // Only a note is logged here; the line itself is not changed.
        if (z_a248.z_a277(z_c0, "Err.", 0) > -1)
        {
            z_a221.z_a233(z_a221.z_a225.ToDo, "Calls to the VB 'Err' object are not converted by Instant C#:");
        }
    }
    /// <summary>
    /// Writes one wrapper method for each trailing parameter that can be left out. z_c0 supplies
    /// the signature text, and z_c2 supplies the call target (z_a176), the parameter names
    /// (z_a188), the default values (z_a187), the flags that force a temporary (z_a186), and the
    /// types and suffixes of those temporaries (z_a189, z_a190). The number of wrappers is z_a184
    /// minus z_a185. For example, with signature F(a, b, c) and two wrappers, the first keeps F(a,
    /// b) and calls z_a176(a, b, defaultC), and the second keeps F(a) and calls z_a176(a, defaultB,
    /// defaultC).
    /// </summary>
    internal static void z_a9(string z_c0, string z_c1, z_a167.z_a175 z_c2, StringBuilder z_c3, string z_c4)
    {
        int z_c33 = z_c1.IndexOf("(");
        string z_c34 = z_a248.z_a291(z_c1, z_c33);
        string[] z_c35 = z_a248.z_a276(z_c34, ',');
        // z_c39 is the signature text up to its first '(', and z_c38 holds its parameter texts,
        // split at the commas that z_a248.z_a276 recognizes.
        int z_c36 = z_c0.IndexOf("(");
        string z_c37 = z_a248.z_a291(z_c0, z_c36);
        string[] z_c38 = z_a248.z_a276(z_c37, ',');
        string z_c39 = z_c0.Substring(0, z_c36);

        z_c3.Append(z_a248.z_a254);
        int z_c40 = z_c2.z_a184 - z_c2.z_a185;
        for (int z_c41 = 1; z_c41 <= z_c40; z_c41++)
        {
            string z_c42 = "";
            string z_c43 = "";
            string z_c44 = "";
            // Wrapper number z_c41 keeps the first Length - z_c41 parameters, so each pass drops
            // one more trailing parameter.
            int z_c45 = z_c38.Length - z_c41;
            int z_c46;
            for (z_c46 = 0; z_c46 < z_c45; z_c46++)
            {
                if (z_c46 == 0)
                {
                    z_c42 += z_c38[z_c46].Trim();
                    z_c43 += z_c2.z_a188[z_c46];
                }
                else
                {
                    z_c42 += ", " + z_c38[z_c46].Trim();
                    z_c43 += ", " + z_c2.z_a188[z_c46];
                }
            }
            // Each dropped parameter is filled in at the call, either with its default value or
            // with a temporary that holds that value.
            for (int z_c47 = z_c45; z_c47 < z_c38.Length; z_c47++)
            {
                if (z_c2.z_a186[z_c47])
                {
                    // A shared counter keeps temporary names unique across all calls. For example,
                    // a parameter "p" becomes "p_temp4" when the counter reaches 4.
                    z_a167.z_a191++;
                    string z_c48 = z_c2.z_a188[z_c47] + "_temp" + z_a167.z_a191.ToString();

                    z_c44 += z_a248.z_a254 + z_c4 + z_a5 + z_c2.z_a189[z_c47] + " " + z_c48 + z_c2.z_a190[z_c47] + " = " + z_c2.z_a187[z_c47] + ";";
                    // Index 0 occurs only when every parameter has been dropped. Then nothing
                    // comes before it, so no comma is written.
                    if (z_c47 == 0)
                    {
                        z_c43 += z_c48;
                    }
                    else
                    {
                        z_c43 += ", " + z_c48;
                    }
                }
                else
                {
                    if (z_c47 == 0)
                    {
                        z_c43 += z_c2.z_a187[z_c47];
                    }
                    else
                    {
                        z_c43 += ", " + z_c2.z_a187[z_c47];
                    }
                }
            }

            string z_c49 = z_c39 + "(" + z_c42 + ")";
            z_c3.Append(z_a248.z_a254 + z_c49);
            z_c3.Append(z_a248.z_a254 + z_c4 + "{");

            if (z_c44.Length > 0)
            {
                z_c3.Append(z_c44);
            }
            string z_c50;
            // If the signature contains the keyword in z_a292.z_a434 surrounded by spaces, the
            // call is written as a bare statement. Otherwise it is prefixed with the keyword in
            // z_a292.z_a410.
            if (z_c0.IndexOf(" " + z_a292.z_a434 + " ", 0) >= 0)
            {
                z_c50 = z_c2.z_a176 + "(" + z_c43 + ");";
            }
            else
            {
                z_c50 = z_a292.z_a410 + " " + z_c2.z_a176 + "(" + z_c43 + ");";
            }
            z_c3.Append(z_a248.z_a254 + z_c4 + z_a5 + z_c50);

            z_c3.Append(z_a248.z_a254 + z_c4 + "}" + z_a248.z_a254);
        }
    }

    /// <summary>
    /// Inserts the collected static-local declarations at offset z_c2 of the buffer, under a note
    /// line, then clears the list so the entries cannot be inserted twice. Nothing happens when the
    /// offset is negative or the list is empty.
    /// </summary>
    internal static void z_a10(StringBuilder z_c0, ArrayList z_c1, int z_c2)
    {
        if (z_c2 >= 0 && z_c1.Count > 0)
        {
            string z_c51 = z_a248.z_a254 + "//INSTANT C# NOTE: These were formerly VB static local variables:";

            for (int z_c52 = 0; z_c52 < z_c1.Count; z_c52++)
            {
                z_c51 += z_a248.z_a254 + z_c1[z_c52].ToString();
            }

            z_c0.Insert(z_c2, z_c51 + z_a248.z_a254);
            z_c1.Clear();
        }
    }
    internal static void z_a11(StringBuilder z_c0, ArrayList z_c1, int z_c2, int z_c3)
    {
        if (z_c1.Count > 0)
        {
            string z_c53;
            if (z_c3 >= 0)
            {
                z_c53 = z_a248.z_a254 + "//INSTANT C# NOTE: Converted event handlers:";
                for (int z_c54 = 0; z_c54 < z_c1.Count; z_c54++)
                {
                    z_c53 += z_a248.z_a254 + z_c1[z_c54].ToString();
                }
                z_c0.Insert(z_c3, z_c53 + z_a248.z_a254);
            }
            else if (z_c2 >= 0)
            {
                z_c53 = z_a248.z_a254 + "//INSTANT C# TODO TASK: Insert the following converted event handlers at the end of the 'InitializeComponent' method for forms or into a constructor for other classes:";
                z_a221.z_a229(z_a221.z_a225.ToDo);
                for (int z_c55 = 0; z_c55 < z_c1.Count; z_c55++)
                {
                    z_c53 += z_a248.z_a254 + "//" + z_c1[z_c55].ToString();
                }
                z_c0.Insert(z_c2, z_c53 + z_a248.z_a254);
            }
            z_c1.Clear();
        }
    }
    /// <summary>
    /// Runs z_a13 once for each listed member name, so an argument list written in parentheses
    /// after any of these members is rewritten as a bracket index on this line.
    /// </summary>
    internal static void z_a12(ref string z_c0)
    {
        z_a13(ref z_c0, ".AcceptTypes");
        z_a13(ref z_c0, ".AddressList");
        z_a13(ref z_c0, ".Aliases");
        z_a13(ref z_c0, ".AllErrors");
        z_a13(ref z_c0, ".AllKeys");
        z_a13(ref z_c0, ".AppSettings");
        z_a13(ref z_c0, ".Attributes");
        z_a13(ref z_c0, ".BindingContext");
        z_a13(ref z_c0, ".Bindings");
        z_a13(ref z_c0, ".Buttons");
        z_a13(ref z_c0, ".BypassArrayList");
        z_a13(ref z_c0, ".BypassList");
        z_a13(ref z_c0, ".Captures");
        z_a13(ref z_c0, ".Cell");
        z_a13(ref z_c0, ".CheckedIndices");
        z_a13(ref z_c0, ".CheckedItems");
        z_a13(ref z_c0, ".ChildColumns");
        z_a13(ref z_c0, ".ChildRelations");
        z_a13(ref z_c0, ".ColumnMappings");
        z_a13(ref z_c0, ".Columns");
        z_a13(ref z_c0, ".Components");
        z_a13(ref z_c0, ".Constraints");
        z_a13(ref z_c0, ".Controls");
        z_a13(ref z_c0, ".Cookies");
        z_a13(ref z_c0, ".Counters");
        z_a13(ref z_c0, ".DataBindings");
        z_a13(ref z_c0, ".DataGrid");
        z_a13(ref z_c0, ".DataRow");
        z_a13(ref z_c0, ".DataView");
        z_a13(ref z_c0, ".DataViewSettings");
        z_a13(ref z_c0, ".Documents");
        z_a13(ref z_c0, ".Entries");
        z_a13(ref z_c0, ".EnvironmentVariables");
        z_a13(ref z_c0, ".ErrorList");
        z_a13(ref z_c0, ".Errors");
        z_a13(ref z_c0, ".EventHandlerList");
        z_a13(ref z_c0, ".FileNames");
        z_a13(ref z_c0, ".GridItems");
        z_a13(ref z_c0, ".Groups");
        z_a13(ref z_c0, ".Headers");
        z_a13(ref z_c0, ".Images");
        z_a13(ref z_c0, ".InnerList");
        z_a13(ref z_c0, ".Installers");
        z_a13(ref z_c0, ".ItemArray");
        z_a13(ref z_c0, ".Items");
        z_a13(ref z_c0, ".Lines");
        z_a13(ref z_c0, ".Links");
        z_a13(ref z_c0, ".List");
        z_a13(ref z_c0, ".Listeners");
        z_a13(ref z_c0, ".MdiChildren");
        z_a13(ref z_c0, ".MenuItems");
        z_a13(ref z_c0, ".Modules");
        z_a13(ref z_c0, ".Nodes");
        z_a13(ref z_c0, ".OwnedForms");
        z_a13(ref z_c0, ".Panels");
        z_a13(ref z_c0, ".Params");
        z_a13(ref z_c0, ".Parameters");
        z_a13(ref z_c0, ".ParentColumns");
        z_a13(ref z_c0, ".ParentRelations");
        z_a13(ref z_c0, ".PermissionEntries");
        z_a13(ref z_c0, ".Properties");
        z_a13(ref z_c0, ".PropertyItems");
        z_a13(ref z_c0, ".PropertyTabs");
        z_a13(ref z_c0, ".QueryString");
        z_a13(ref z_c0, ".References");
        z_a13(ref z_c0, ".RelatedColumns");
        z_a13(ref z_c0, ".Relations");
        z_a13(ref z_c0, ".ReplacementStrings");
        z_a13(ref z_c0, ".Row");
        z_a13(ref z_c0, ".Rows");
        z_a13(ref z_c0, ".SelectedIndices");
        z_a13(ref z_c0, ".SelectedItems");
        z_a13(ref z_c0, ".ServerVariables");
        z_a13(ref z_c0, ".SubItems");
        z_a13(ref z_c0, ".TableMappings");
        z_a13(ref z_c0, ".Tables");
        z_a13(ref z_c0, ".TableStyles");
        z_a13(ref z_c0, ".TabPages");
        z_a13(ref z_c0, ".Threads");
        z_a13(ref z_c0, ".UserLanguages");
        z_a13(ref z_c0, ".Values");
        z_a13(ref z_c0, ".XmlArrayItems");
        z_a13(ref z_c0, ".XmlElements");
    }
    /// <summary>
    /// Finds each occurrence of member z_c1. When it is followed by "." plus the name in
    /// z_a292.z_a374, or directly by "(", and the argument text is not empty and has no comma, the
    /// parentheses become brackets. For example, "t.Rows(2)" becomes "t.Rows[2]", while "t.Rows(1,
    /// 2)" stays as it is.
    /// </summary>
    internal static void z_a13(ref string z_c0, string z_c1)
    {
        int z_c56 = -1;
        while ((z_c56 = z_a248.z_a277(z_c0, z_c1, z_c56 + 1, false, false)) >= 0)
        {
            int z_c57 = -1;
            int z_c58 = -1;
            // In the z_a374 form, z_c57 marks the dot after the member, and z_c58 is the first '('
            // after it.
            if (z_a248.z_a277(z_c0, z_c1 + "." + z_a292.z_a374, z_c56, false, false) == z_c56)
            {
                z_c57 = z_c56 + z_c1.Length;
                if (z_c57 > 0)
                {
                    z_c58 = z_c0.IndexOf("(", z_c57);
                }
            }
            else if (z_a248.z_a288(z_c0, z_c56 + z_c1.Length) == "(")
            {
                z_c58 = z_c0.IndexOf("(", z_c56);
            }

            if (z_c58 > 0)
            {
                string z_c59 = z_a248.z_a291(z_c0, z_c58);
                if (z_c59.IndexOf(",") == -1 && z_c59.Trim().Length > 0)
                {
                    // z_a35 swaps single characters in place, so z_c57 and z_c56 still point at
                    // the same text when the two removals below use them.
                    z_a35(ref z_c0, z_c58);
                    if (z_c57 > 0)
                    {
                        // Removes "." plus the z_a374 name, so "t.Rows.K(2)" ends up as
                        // "t.Rows[2]", where K is that name.
                        z_c0 = z_c0.Remove(z_c57, z_a292.z_a374.Length + 1);
                    }
                    // The matched span is overwritten with z_c1 exactly as given. The length stays
                    // the same, so the search resumes correctly at z_c56 + 1.
                    z_c0 = z_c0.Remove(z_c56, z_c1.Length).Insert(z_c56, z_c1);
                }
            }
        }
    }
    /// <summary>
    /// Maps each character to a digit: 'o' becomes "1", '.' becomes "5", and every other character
    /// becomes "0". For example, "o.-" gives "150". The result has the same length as the input.
    /// </summary>
    static string z_b8(string z_c0)
    {
        string z_c60 = "";
        char[] z_c61 = z_c0.ToCharArray(0, z_c0.Length);
        for (int z_c62 = 0; z_c62 < z_c61.Length; z_c62++)
        {
            if (z_c61[z_c62] == 'o')
            {
                z_c60 += "1";
            }
            else if (z_c61[z_c62] == '.')
            {
                z_c60 += "5";
            }
            else
            {
                z_c60 += "0";
            }
        }
        return z_c60;
    }
    internal static string z_a14
    {
        get
        {
            return System.Environment.MachineName;
        }
    }
    /// <summary>
    /// Returns the account name after its last backslash and then after its last dot. For example,
    /// "DOMAIN\\a.b" becomes "b".
    /// </summary>
    internal static string z_a15
    {
        get
        {
            string z_c63 = System.Environment.UserName;
            int z_c64 = z_c63.LastIndexOf("\\");
            if (z_c64 >= 0)
            {
                z_c63 = z_c63.Substring(z_c64 + 1);
            }

            int z_c65 = z_c63.LastIndexOf(".");
            if (z_c65 >= 0)
            {
                z_c63 = z_c63.Substring(z_c65 + 1);
            }
            return z_c63;
        }
    }

    /// <summary>
    /// Adds the full Microsoft.VisualBasic module path to each bare call of a method registered in
    /// z_b3. When the flag z_a82.z_a86 is set, "Replace" and "Trim" are skipped. Each name is also
    /// skipped when z_a167.z_a193 returns true for it. For example, "Left(s, 2)" becomes
    /// "Microsoft.VisualBasic.Strings.Left(s, 2)".
    /// </summary>
    internal static void z_a16(ref string z_c0, string z_c1)
    {
        int z_c66 = z_b3.Count;
        bool z_c67 = z_a82.z_a86;
        for (int z_c68 = 0; z_c68 < z_c66; z_c68++)
        {
            string z_c69 = z_b3[z_c68].ToString();
            if ((z_c69 != "Replace" && z_c69 != "Trim") || z_c67 == false)
            {
                if (z_a248.z_a282(z_c0, z_c69, z_c0.Length - 1) > -1 && z_a167.z_a193(z_c69) == false)
                {
                    // Closing the gap in "Name (" first lets the "Name(" search below find these
                    // calls.
                    z_a248.z_a271(ref z_c0, z_c69 + " (", z_c69 + "(", false);
                    string z_c70 = z_b4[z_c68].ToString();
                    // Strips any existing qualifier first, so a call that was already qualified
                    // receives one uniform prefix and never a doubled one. The module's last
                    // segment, such as "Strings", is one of the qualifiers removed.
                    z_a24(ref z_c0, z_c69, z_c70.Substring(z_c70.LastIndexOf(".") + 1), z_c1);
                    string z_c71 = z_c70 + "." + z_c69;
                    int z_c72 = z_c0.Length;
                    int z_c73;
                    // Scans backwards from the end of the line. Each replacement lengthens the
                    // text only after the match, so the positions of earlier occurrences stay
                    // valid. z_c72 limits the next search to text before the current match.
                    while ((z_c73 = z_a248.z_a282(z_c0, z_c69 + "(", z_c72 - 1)) >= 0)
                    {
                        z_c72 = z_c73;
                        int z_c74 = z_a248.z_a282(z_c0, "." + z_c69 + "(", z_c73 + z_c69.Length);
                        // A dot directly before the name means it is a member of something else,
                        // so it is skipped.
                        if (z_c74 >= 0 && z_c74 == z_c73 - 1)
                        {
                            continue;
                        }
                        if (z_a248.z_a283(z_c0, z_c73))
                        {
                            continue;
                        }
                        int z_c75 = z_a248.z_a282(z_c0, " " + z_a292.z_a384 + " " + z_c69, z_c73 + z_c69.Length);
                        if (z_c75 >= 0)
                        {
                            // Skips the name when it comes directly after a space, the keyword in
                            // z_a292.z_a384 and another space, that is, when the match begins
                            // exactly the keyword's length plus two characters after that space.
                            if (z_c75 == z_c73 - (z_a292.z_a384.Length + 2))
                            {
                                continue;
                            }
                        }
                        z_a248.z_a267(ref z_c0, z_c73, z_c69.Length, z_c71);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Works like z_a16, but for the fields and properties in z_b5. No "(" is required after the
    /// name and there is no keyword test, so every occurrence not preceded by a dot is qualified.
    /// For example, vbTab becomes Microsoft.VisualBasic.Constants.vbTab.
    /// </summary>
    internal static void z_a17(ref string z_c0, string z_c1)
    {
        int z_c76 = z_b5.Count;
        for (int z_c77 = 0; z_c77 < z_c76; z_c77++)
        {
            string z_c78 = z_b5[z_c77].ToString();
            if (z_a248.z_a282(z_c0, z_c78, z_c0.Length - 1) > -1 && z_a167.z_a196(z_c78)  == false)
            {
                string z_c79 = z_b6[z_c77].ToString();
                z_a24(ref z_c0, z_c78, z_c79.Substring(z_c79.LastIndexOf(".") + 1), z_c1);
                string z_c80 = z_c79 + "." + z_c78;
                int z_c81 = z_c0.Length;
                int z_c82;
                while ((z_c82 = z_a248.z_a282(z_c0, z_c78, z_c81 - 1)) >= 0)
                {
                    z_c81 = z_c82;
                    int z_c83 = z_a248.z_a282(z_c0, "." + z_c78, z_c82 + z_c78.Length);
                    if (z_c83 >= 0 && z_c83 == z_c82 - 1)
                    {
                        continue;
                    }
                    if (z_a248.z_a283(z_c0, z_c82))
                    {
                        continue;
                    }
                    z_a248.z_a267(ref z_c0, z_c82, z_c78.Length, z_c80);
                }
            }
        }
    }

    /// <summary>
    /// Adds the "Microsoft.VisualBasic." prefix to enum names from z_b7, but only where the name is
    /// directly followed by "." and not preceded by a dot. For example, "MsgBoxStyle.OkOnly"
    /// becomes "Microsoft.VisualBasic.MsgBoxStyle.OkOnly". The z_b7 slots are empty until z_a21
    /// fills them.
    /// </summary>
    internal static void z_a18(ref string z_c0, string z_c1)
    {
        string z_c84 = "Microsoft.VisualBasic.";
        int z_c85 = z_b7.Length;
        for (int z_c86 = 0; z_c86 < z_c85; z_c86++)
        {
            string z_c87 = z_b7[z_c86];
            if (z_a248.z_a282(z_c0, z_c87, z_c0.Length - 1) > -1 && z_a167.z_a197(z_c87) == false)
            {
                // An empty module argument makes z_a24 strip only the namespace and z_c1
                // qualifiers in front of the enum name.
                z_a24(ref z_c0, z_c87, "", z_c1);
                string z_c88 = z_c84 + z_c87;
                int z_c89 = z_c0.Length;
                int z_c90;
                while ((z_c90 = z_a248.z_a282(z_c0, z_c87, z_c89 - 1)) >= 0)
                {
                    z_c89 = z_c90;
                    int z_c91 = z_a248.z_a282(z_c0, "." + z_c87, z_c90 + z_c87.Length);
                    if (z_c91 >= 0 && z_c91 == z_c90 - 1)
                    {
                        continue;
                    }
                    if (z_a248.z_a282(z_c0, z_c87 + ".", z_c90 + z_c87.Length) == z_c90 && z_a248.z_a283(z_c0, z_c90) == false)
                    {
                        z_a248.z_a267(ref z_c0, z_c90, z_c87.Length, z_c88);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Turns an assignment to z_c1 into the keyword in z_a292.z_a410 followed by the assigned
    /// value. The widest spacing is replaced first. If "name =" were replaced first, "name = x"
    /// would end up with a double space.
    /// </summary>
    static void z_b9(ref string z_c0, string z_c1)
    {
        z_c0 = z_c0.Replace(z_c1 + " = ", z_a292.z_a410 + " ");
        z_c0 = z_c0.Replace(z_c1 + " =", z_a292.z_a410 + " ");
        z_c0 = z_c0.Replace(z_c1 + "=", z_a292.z_a410 + " ");
    }
    /// <summary>
    /// Handles name z_c3 in the current line z_c1. It checks the next line (the index comes from
    /// z_a129.z_a133) for one of five z_a292 keywords. For the first three, assignments to the name
    /// are rewritten by z_b9. For the other two, they are rewritten and that next line is
    /// overwritten with z_a1. Otherwise z_c5 is set when an assignment to the name appears. In
    /// every case the name is then renamed to z_c4, except before "(".
    /// </summary>
    internal static void z_a19(string[] z_c0, ref string z_c1, int z_c2, string z_c3, string z_c4, ref bool z_c5)
    {
        if (z_a248.z_a277(z_c1, z_c3, 0) >= 0)
        {
            int z_c92 = z_a129.z_a133(z_c0, z_c2 + 1);
            string z_c93 = z_c0[z_c92].Trim().ToUpper();
            if (z_c93.StartsWith(z_a292.z_a327.ToUpper()) || z_c93.StartsWith(z_a292.z_a328.ToUpper()) || z_c93.StartsWith(z_a292.z_a333.ToUpper()))
            {
                z_b9(ref z_c1, z_c3);
            }
            else if (z_c93.StartsWith(z_a292.z_a349.ToUpper()) || z_c93.StartsWith(z_a292.z_a350.ToUpper()))
            {
                z_b9(ref z_c1, z_c3);
                z_c0[z_c92] = z_a1;
            }
            else if (z_a248.z_a277(z_c1, z_c3 + " =", 0) >= 0 || z_a248.z_a277(z_c1, z_c3 + "=", 0) >= 0)
            {
                {
                    z_c5 = true;
                }
            }
            // The second replacement undoes the first wherever "(" follows, so "name(" keeps the
            // original name and only the other uses become z_c4.
            z_a248.z_a273(ref z_c1, z_c3, z_c4, true);
            z_a248.z_a273(ref z_c1, z_c4 + "(", z_c3 + "(", true);
        }
    }

    /// <summary>
    /// Adds the reflected members of one Microsoft.VisualBasic type to the shared lists. Methods go
    /// to z_b3, fields and properties go to z_b5, and the owning type name goes into the parallel
    /// list at the same index. The names tested in the filter are left out, as is the method name
    /// "Lock". Members of any other kind are ignored.
    /// </summary>
    static void z_b10(string z_c0, MemberInfo[] z_c1)
    {
        for (int z_c94 = 0; z_c94 <= z_c1.Length - 1; z_c94++)
        {
            string z_c95 = z_c1[z_c94].Name;
            if (z_c95 != "Equals" && z_c95 != "ReferenceEquals" && z_c95 != "GetHashCode" && z_c95 != "GetType" &&
                z_c95 != "ToString" && z_c95 != "MemberwiseClone" && z_c95 != "Finalize" && z_c95 != "Now" &&
                z_c95 != "vbNewLine" && z_c95 != "vbCrLf" && z_c95 != "IsNothing" && z_c95 != "UBound" && z_c95 != "LBound")
            {
                // A name is skipped only when the member just before it has the same name, so
                // overloads that GetMembers returns next to each other are added once.
                if (z_c94 == 0 || z_c95 != z_c1[z_c94 - 1].Name)
                {
                    if (z_c1[z_c94].MemberType.ToString() == "Method")
                    {
                        if (z_c95 != "Lock")
                        {
                            z_b3.Add(z_c95);
                            z_b4.Add(z_c0);
                        }
                    }
                    else if (z_c1[z_c94].MemberType.ToString() == "Field" || z_c1[z_c94].MemberType.ToString() == "Property")
                    {
                        z_b5.Add(z_c95);
                        z_b6.Add(z_c0);
                    }
                }
            }
        }
    }

    internal static void z_a20(string z_c0)
    {
    }

    ///<summary>
    ///Initializes method names/property names into arrays from VB namespace.
    ///</summary>
    internal static void z_a21()
    {
        // Each call appends to the shared lists, so running z_a21 a second time adds every entry
        // again.
        z_b10("Microsoft.VisualBasic.Strings", typeof(Microsoft.VisualBasic.Strings).GetMembers());
        z_b10("Microsoft.VisualBasic.Interaction", typeof(Microsoft.VisualBasic.Interaction).GetMembers());
        z_b10("Microsoft.VisualBasic.Information", typeof(Microsoft.VisualBasic.Information).GetMembers());
        z_b10("Microsoft.VisualBasic.Financial", typeof(Microsoft.VisualBasic.Financial).GetMembers());
        z_b10("Microsoft.VisualBasic.FileSystem", typeof(Microsoft.VisualBasic.FileSystem).GetMembers());
        z_b10("Microsoft.VisualBasic.DateAndTime", typeof(Microsoft.VisualBasic.DateAndTime).GetMembers());
        z_b10("Microsoft.VisualBasic.Conversion", typeof(Microsoft.VisualBasic.Conversion).GetMembers());
        z_b10("Microsoft.VisualBasic.ControlChars", typeof(Microsoft.VisualBasic.ControlChars).GetMembers());
        z_b10("Microsoft.VisualBasic.Constants", typeof(Microsoft.VisualBasic.Constants).GetMembers());
        z_b10("Microsoft.VisualBasic.VBMath", typeof(Microsoft.VisualBasic.VBMath).GetMembers());
        // z_b7 has exactly 17 slots, and indices 0 to 16 fill all of them. Adding another enum
        // name means enlarging the array where z_b7 is declared.
        z_b7[0] = "AppWinStyle";
        z_b7[1] = "CallType";
        z_b7[2] = "CompareMethod";
        z_b7[3] = "DateFormat";
        z_b7[4] = "DateInterval";
        z_b7[5] = "DueDate";
        z_b7[6] = "FirstDayOfWeek";
        z_b7[7] = "FirstWeekOfYear";
        z_b7[8] = "FileAttribute";
        z_b7[9] = "MsgBoxResult";
        z_b7[10] = "MsgBoxStyle";
        z_b7[11] = "OpenAccess";
        z_b7[12] = "OpenMode";
        z_b7[13] = "OpenShare";
        z_b7[14] = "TriState";
        z_b7[15] = "VariantType";
        z_b7[16] = "VbStrConv";
    }
    /// <summary>
    /// Appends the compare argument z_c1 to each call of the Strings member named in z_a292.z_a368,
    /// unless the call's last argument already contains "CompareMethod.". For example, "(a, b)"
    /// becomes "(a, b, " followed by z_c1 and ")".
    /// </summary>
    static void z_b11(ref string z_c0, string z_c1)
    {
        string z_c98 = "VisualBasic.Strings." + z_a292.z_a368;
        int z_c99 = -1;
        while ((z_c99 = z_a248.z_a277(z_c0, z_c98, z_c99 + 1)) >= 0)
        {
            z_a248.z_a273(ref z_c0, z_c98 + " (", z_c98 + "(", true);
            int z_c100 = z_c99 + z_c98.Length;
            string z_c101 = z_a248.z_a291(z_c0, z_c100);
            string[] z_c102 = z_a248.z_a276(z_c101, ',');
            if (z_a248.z_a277(z_c102[z_c102.Length - 1], "CompareMethod.", 0) == -1)
            {
                int z_c103 = z_a248.z_a279(z_c0, z_c100, z_a248.z_a249.Round);
                string z_c104 = z_c101 + ", " + z_c1;
                // Replaces everything between the '(' at z_c100 and its matching ')' with the
                // extended argument list.
                z_a248.z_a267(ref z_c0, z_c100 + 1, z_c103 - z_c100 - 1, z_c104);
            }
        }
    }

    /// <summary>
    /// Writes out the default arguments for the listed Microsoft.VisualBasic functions through
    /// z_b12. Each call passes the number of arguments kept as written and the default texts for
    /// the parameters after them. z_c1 is used as the compare argument.
    /// </summary>
    internal static void z_a22(ref string z_c0, string z_c1)
    {
        z_b12(ref z_c0, "VisualBasic.DateAndTime.DateDiff", 3, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1" });
        z_b12(ref z_c0, "VisualBasic.DateAndTime.DatePart", 2, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday", "Microsoft.VisualBasic.FirstWeekOfYear.Jan1" });
        z_b12(ref z_c0, "VisualBasic.DateAndTime.MonthName", 1, new string[] { "false" });
        z_b12(ref z_c0, "VisualBasic.DateAndTime.Weekday", 1, new string[] { "Microsoft.VisualBasic.FirstDayOfWeek.Sunday" });
        z_b12(ref z_c0, "VisualBasic.DateAndTime.WeekdayName", 1, new string[] { "false", "Microsoft.VisualBasic.FirstDayOfWeek.System" });

        // Dir is left alone when it is called with empty parentheses, so "Dir()" keeps no
        // arguments.
        if (z_c0.ToUpper().IndexOf(".DIR()") == -1 && z_c0.ToUpper().IndexOf(".DIR( )") == -1)
        {
            z_b12(ref z_c0, "VisualBasic.FileSystem.Dir", 1, new string[] { "Microsoft.VisualBasic.FileAttribute.Normal" });
        }
        z_b12(ref z_c0, "VisualBasic.FileSystem.FilePut", 2, new string[] { "-1" });

        z_b12(ref z_c0, "VisualBasic.Financial.DDB", 4, new string[] { "2.0" });
        z_b12(ref z_c0, "VisualBasic.Financial.FV", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.IPmt", 4, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.IRR", 1, new string[] { "0.1" });
        z_b12(ref z_c0, "VisualBasic.Financial.NPer", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.Pmt", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.PPmt", 4, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.PV", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod" });
        z_b12(ref z_c0, "VisualBasic.Financial.Rate", 3, new string[] { "0.0", "Microsoft.VisualBasic.DueDate.EndOfPeriod", "0.1" });

        z_b12(ref z_c0, "VisualBasic.Interaction.GetObject", 0, new string[] { "null", "null" });
        z_b12(ref z_c0, "VisualBasic.Interaction.InputBox", 1, new string[] { "\"\"", "\"\"", "-1", "-1" });
        z_b12(ref z_c0, "VisualBasic.Interaction.Shell", 1, new string[] { "Microsoft.VisualBasic.AppWinStyle.MinimizedFocus", "false", "-1" });

        // z_b11 runs before the Strings entries, so its compare argument is already in place when
        // they run.
        z_b11(ref z_c0, z_c1);
        z_b12(ref z_c0, "VisualBasic.Strings.Filter", 2, new string[] { "true", z_c1 });
        z_b12(ref z_c0, "VisualBasic.Strings.Format", 1, new string[] { "\"\"" });
        z_b12(ref z_c0, "VisualBasic.Strings.FormatCurrency", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
        z_b12(ref z_c0, "VisualBasic.Strings.FormatDateTime", 1, new string[] { "Microsoft.VisualBasic.DateFormat.GeneralDate" });
        z_b12(ref z_c0, "VisualBasic.Strings.FormatNumber", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
        z_b12(ref z_c0, "VisualBasic.Strings.FormatPercent", 1, new string[] { "-1", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault", "Microsoft.VisualBasic.TriState.UseDefault" });
        z_b12(ref z_c0, "VisualBasic.Strings.InStrRev", 2, new string[] { "-1", z_c1 });
        z_b12(ref z_c0, "VisualBasic.Strings.Join", 1, new string[] { "\" \"" });
        // Replace is padded only when the flag z_a82.z_a86 is not set. This is the same flag that
        // makes z_a16 skip "Replace" and "Trim".
        if (z_a82.z_a86 == false)
        {
            z_b12(ref z_c0, "VisualBasic.Strings.Replace", 3, new string[] { "1", "-1", z_c1 });
        }
        z_b12(ref z_c0, "VisualBasic.Strings.Split", 1, new string[] { "\" \"", "-1", z_c1 });
        z_b12(ref z_c0, "VisualBasic.Strings.StrComp", 2, new string[] { z_c1 });
        z_b12(ref z_c0, "VisualBasic.Strings.StrConv", 2, new string[] { "0" });
    }
    /// <summary>
    /// Rebuilds each call's argument list to a fixed length of z_c2 plus the number of defaults in
    /// z_c3. Arguments that are written keep their trimmed text, while empty or missing ones take
    /// the default at index position - z_c2. For example, FV with z_c2 3 turns "FV(r, n, p)" into
    /// "FV(r, n, p, 0.0, Microsoft.VisualBasic.DueDate.EndOfPeriod)".
    /// </summary>
    static void z_b12(ref string z_c0, string z_c1, int z_c2, string[] z_c3)
    {
        int z_c105 = -1;
        while ((z_c105 = z_a248.z_a277(z_c0, z_c1, z_c105 + 1)) >= 0)
        {
            // The call name is closed up to "name(" first, so z_c106 lands on the '('.
            z_a248.z_a271(ref z_c0, z_c1 + " (", z_c1 + "(", false);
            int z_c106 = z_c105 + z_c1.Length;
            string z_c107 = z_a248.z_a291(z_c0, z_c106);
            string[] z_c108 = z_a248.z_a276(z_c107, ',');
            string z_c109 = "";
            int z_c110 = z_c108.Length;
            int z_c111 = z_c3.Length;
            int z_c112 = z_c2 + z_c111;
            for (int z_c113 = 0; z_c113 < z_c112; z_c113++)
            {
                if (z_c113 > 0)
                {
                    z_c109 += ", ";
                }
                if (z_c113 < z_c110)
                {
                    if (z_c108[z_c113].Length == 0)
                    {
                        z_c109 += z_c3[z_c113 - z_c2];
                    }
                    else
                    {
                        z_c109 += z_c108[z_c113].Trim();
                    }
                }
                else
                {
                    z_c109 += z_c3[z_c113 - z_c2];
                }
            }
            // The span between the '(' and its matching ')' is replaced by the rebuilt list.
            int z_c114 = z_a248.z_a279(z_c0, z_c106, z_a248.z_a249.Round);
            z_a248.z_a267(ref z_c0, z_c106 + 1, z_c114 - z_c106 - 1, z_c109);
        }
    }

    /// <summary>
    /// Searches the lines from index z_c3 for z_c1 and returns true on the first match. It stops at
    /// the block-end keywords for the chosen mode, All or File, and any other mode returns false.
    /// Blank lines and lines starting with "//" are skipped, and a trailing "//" comment is cut off
    /// before matching. The line is uppercased before z_c1 is searched for in it.
    /// </summary>
    internal static bool z_a23(string[] z_c0, string z_c1, z_a167.z_a168 z_c2, int z_c3)
    {
        for (int z_c115 = z_c3; z_c115 < z_c0.Length; z_c115++)
        {
            if (z_c2 == z_a167.z_a168.All || z_c2 == z_a167.z_a168.File)
            {
                string z_c116 = z_c0[z_c115].Trim();
                if (z_c116.Length != 0 && z_c116.StartsWith("//") == false)
                {
                    string z_c117;
                    z_a40(ref z_c116, out z_c117);
                    z_c116 = z_c116.Trim().ToUpper();
                    if (z_c2 == z_a167.z_a168.All)
                    {
                        if (z_c116 == z_a292.z_a337.ToUpper() || z_c116 == z_a292.z_a327.ToUpper() || z_c116 == z_a292.z_a333.ToUpper())
                        {
                            break;
                        }
                        if (z_a248.z_a277(z_c116, z_c1, 0) >= 0)
                        {
                            return true;
                        }
                    }
                    else if (z_c2 == z_a167.z_a168.File)
                    {
                        if (z_c116 == z_a292.z_a325.ToUpper() || z_c116 == z_a292.z_a331.ToUpper() || z_c116 == z_a292.z_a332.ToUpper())
                        {
                            break;
                        }
                        if (z_a248.z_a277(z_c116, z_c1, 0) >= 0)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Removes qualifiers before name z_c1: "Microsoft.VisualBasic.", "VisualBasic.", the prefix
    /// z_c3, and the same forms with module z_c2 in between, which leaves the bare name. Longer
    /// forms are removed before shorter ones. For example, "Microsoft.VisualBasic.Strings.Left" is
    /// stripped whole rather than leaving "Microsoft." behind after "VisualBasic.Strings.Left" is
    /// removed.
    /// </summary>
    internal static void z_a24(ref string z_c0, string z_c1, string z_c2, string z_c3)
    {
        z_a248.z_a273(ref z_c0, "Microsoft.VisualBasic." + z_c1, z_c1, true);
        z_a248.z_a273(ref z_c0, "VisualBasic." + z_c1, z_c1, true);
        if (z_c3.Length > 0)
        {
            z_a248.z_a273(ref z_c0, z_c3 + "." + z_c1, z_c1, true);
        }
        if (z_c2.Length > 0)
        {
            z_a248.z_a273(ref z_c0, "Microsoft.VisualBasic." + z_c2 + "." + z_c1, z_c1, true);
            z_a248.z_a273(ref z_c0, "VisualBasic." + z_c2 + "." + z_c1, z_c1, true);
            if (z_c3.Length > 0)
            {
                z_a248.z_a273(ref z_c0, z_c3 + "." + z_c2 + "." + z_c1, z_c1, true);
            }
            // The plain "module.name" form is removed last, after every longer form that contains
            // it.
            z_a248.z_a273(ref z_c0, z_c2 + "." + z_c1, z_c1, true);
        }
    }

    /// <summary>
    /// Returns the position of the last ')' in a chain of parenthesis groups that follow one
    /// another directly, starting at the '(' at z_c1. For example, in "f(1)(2) + x", starting at 1
    /// gives 3, then the '(' at 4 leads to 6, and the space after it stops the walk, so the result
    /// is 6. An input of -1 returns -1.
    /// </summary>
    internal static int z_a25(string z_c0, int z_c1)
    {
        if (z_c1 == -1)
        {
            return -1;
        }

        int z_c118 = z_a248.z_a279(z_c0, z_c1, z_a248.z_a249.Round);
        while (true)
        {
            if (z_c0.Length > z_c118 + 1)
            {
                if (z_c0.Substring(z_c118 + 1, 1) == "(")
                {
                    int z_c119 = z_c118 + 1;
                    z_c118 = z_a248.z_a279(z_c0, z_c119, z_a248.z_a249.Round);
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return z_c118;
    }

    /// <summary>
    /// Separates the trailing bounds of a declaration from the line. z_c0 loses the final
    /// parenthesis groups, and z_c1 receives them as bracket text with each numeric bound raised by
    /// one. For example, "x(5)" gives "x" and "[6]", "(2,3)" gives "[3,4]", and "(2)(3)" gives
    /// "[3][4]". A trailing "{...}" initializer is kept.
    /// </summary>
    internal static void z_a26(ref string z_c0, out string z_c1, string z_c2)
    {
        // Empty braces are removed first, so the only "{}" left is the placeholder made below, and
        // the Replace calls that restore the initializer cannot touch any other braces.
        z_c0 = z_c0.Replace("{}", "").TrimEnd(' ');
        z_c0 = z_c0.Replace("{ }", "").TrimEnd(' ');
        bool z_c120;
        int z_c121;
        int z_c122;
        int z_c123;
        string z_c124;
        if (z_c0.EndsWith("}"))
        {
            z_c120 = true;

            z_c121 = z_c0.LastIndexOf("{");
            z_c122 = z_c0.Length - 1;
            z_c123 = z_c122 - (z_c121 + 1);
            z_c124 = z_c0.Substring(z_c121 + 1, z_c123);

            // The initializer's contents are taken out, leaving "{}", and are put back on every
            // exit path.
            z_c0 = z_c0.Remove(z_c121 + 1, z_c123);
        }
        else
        {
            z_c120 = false;
            z_c124 = "";
        }

        int z_c125 = 0;
        if (z_c2.Length > 0)
        {
            z_c125 = z_a248.z_a277(z_c0, z_c2, 0);
        }
        int z_c126 = z_c0.LastIndexOf(")");

        // No bounds are taken when there is no ')', when the last ')' comes before the first
        // occurrence of z_c2, or when z_a285 reports the ')' as inside square brackets. In these
        // cases z_c1 is returned empty.
        if (z_c126 == -1 || z_c126 < z_c125 || z_a248.z_a285(z_c0, z_c126, z_a248.z_a249.Square) == true)
        {
            z_c1 = "";
            if (z_c120)
            {
                z_c0 = z_c0.Replace("{}", "{" + z_c124 + "}");
            }
            return;
        }

        int z_c127 = -1;
        int z_c128 = z_c126;
        bool z_c129 = true;
        // Walks left over groups that follow one another directly, so "(2)(3)" is taken whole.
        // z_c127 ends at the '(' of the first group.
        while (z_c129)
        {
            z_c127 = z_a248.z_a280(z_c0, z_c128);
            if (z_c0.Substring(z_c127 - 1, 1) == ")")
            {
                z_c128 = z_c127 - 1;
            }
            else
            {
                z_c129 = false;
            }
        }

        z_c1 = z_c0.Substring(z_c127, 1 + z_c126 - z_c127);
        z_c0 = z_c0.Remove(z_c127, z_c1.Length);

        z_a35(ref z_c1, 0);

        z_c1 = z_c1.Replace(" ", "");

        // Only when z_a262 accepts z_c1 with "[] ," is the text rebuilt as sizes. Otherwise z_c1
        // keeps the bracket form made by z_a35.
        if (z_a248.z_a262(z_c1, "[] ,") == true)
        {
            char[] z_c130 = z_c1.ToCharArray();

            for (int z_c131 = 1; z_c131 < z_c130.Length - 1; z_c131++)
            {
                // Brackets that z_a285 reports as inside an outer pair become '<' and '>' for now,
                // so the split below only breaks on the outer brackets. They are turned back at
                // the end.
                if (z_c130[z_c131] == '[' && z_a248.z_a285(z_c1, z_c131, z_a248.z_a249.Square) == true)
                {
                    z_c130[z_c131] = '<';
                }
                else if (z_c130[z_c131] == ']' && z_a248.z_a285(z_c1, z_c131, z_a248.z_a249.Square) == true)
                {
                    z_c130[z_c131] = '>';
                }
            }

            z_c1 = "";
            for (int z_c132 = 0; z_c132 < z_c130.Length; z_c132++)
            {
                z_c1 += z_c130[z_c132].ToString();
            }

            // Each '[' gets a "*" before it, so the split yields a "*" marker for every group. For
            // example, "*[2]*[3]" splits into "*", "2", "*", "3", "".
            z_c1 = z_c1.Replace("[", "*[");
            string[] z_c133 = z_c1.Split(new char[] { '[', ']', ',' });

            string z_c134 = "";
            bool z_c135 = false;
            string z_c136 = "";
            for (int z_c137 = 0; z_c137 < z_c133.Length; z_c137++)
            {
                z_c136 = z_c133[z_c137];
                if (z_c136.Trim().Length > 0)
                {
                    if (z_c136 == "*")
                    {
                        z_c134 += "][";
                        z_c135 = true;
                    }
                    else
                    {
                        // A bound that converts to 0 keeps its text with " + 1" appended, while
                        // any other value is written as the number plus one. For example, "0"
                        // becomes "0 + 1" and "5" becomes "6".
                        int z_c138 = VBCasts.CInt(z_c136);
                        if (z_c138 == 0)
                        {
                            z_c136 += " + 1";
                        }
                        else
                        {
                            z_c138++;
                            z_c136 = z_c138.ToString();
                        }

                        if (z_c135)
                        {
                            z_c134 += z_c136;
                            z_c135 = false;
                        }
                        else
                        {
                            z_c134 += "," + z_c136;
                        }
                    }
                }
            }

            z_c134 = z_c134.Replace("<", "[");
            z_c134 = z_c134.Replace(">", "]");
            // The "][" from the first marker leaves a stray ']' at the front, which is trimmed
            // off. The final ']' closes the last group, so "][3][4" becomes "[3][4]".
            z_c134 = z_c134.TrimStart(']');
            z_c134 += "]";

            z_c1 = z_c134;
        }

        if (z_c120)
        {
            z_c0 = z_c0.Replace("{}", "{" + z_c124 + "}");
        }
    }

    /// <summary>
    /// Moves the text after the split point found by z_a129.z_a132 into list z_c2. The entry
    /// consists of the line's leading text from z_a248.z_a255, the line text up to the first word
    /// after z_c0 that is not one of four z_a292 keywords, a space, and the moved tail. If no word
    /// follows, z_c0 itself is used. The line keeps only the text before the split point.
    /// </summary>
    internal static void z_a27(string z_c0, ref string z_c1, ArrayList z_c2)
    {
        int z_c139 = z_a129.z_a132(z_c1);
        if (z_c139 > 0)
        {
            string z_c140 = "";
            string z_c141 = z_c0;

            int z_c142 = z_c1.ToUpper().IndexOf(z_c141.ToUpper());

            // Finds the first word after z_c0 that is not one of the four skipped keywords. z_c140
            // ends as the trimmed line text before that word.
            bool z_c143 = true;
            do
            {
                int z_c144 = z_c142 + z_c141.Length;
                z_c141 = z_a248.z_a289(z_c1, z_c144);
                if (z_c141.Length == 0)
                {
                    z_c140 = z_c0;
                    z_c143 = false;
                }
                else if (z_c141.ToUpper() == z_a292.z_a414.ToUpper() ||
                    z_c141.ToUpper() == z_a292.z_a405.ToUpper() ||
                    z_c141.ToUpper() == z_a292.z_a415.ToUpper() ||
                    z_c141.ToUpper() == z_a292.z_a436.ToUpper())
                {
                    z_c142 = z_c1.ToUpper().IndexOf(z_c141.ToUpper(), z_c144);
                }
                else
                {
                    z_c142 = z_c1.ToUpper().IndexOf(z_c141.ToUpper(), z_c144);
                    z_c140 = z_c1.Substring(0, z_c142).Trim();
                    z_c143 = false;
                }
            }
            while (z_c143);

            string z_c145 = z_c1.Substring(z_c139 + 1).Trim();
            z_c1 = z_c1.Substring(0, z_c139).TrimEnd(' ');

            // When the kept line has no z_a300 keyword but the moved tail does, the keyword and
            // the word found after it are added to the end of the kept line.
            int z_c146 = z_a248.z_a277(z_c1, " " + z_a292.z_a300 + " ", 0);
            if (z_c146 == -1)
            {
                int z_c147 = z_a248.z_a282(z_c145, " " + z_a292.z_a300 + " ", z_c145.Length);
                if (z_c147 >= 0)
                {
                    string z_c148 = z_a248.z_a289(z_c145, z_c147 + 4);
                    z_c1 = z_c1 + " " + z_a292.z_a300 + " " + z_c148;
                }
            }
            string z_c149 = z_a248.z_a255(z_c1);
            z_c2.Add(z_c149 + z_c140 + " " + z_c145);
        }
    }


    /// <summary>
    /// Handles only lines that begin with the keyword in z_a292.z_a407, or with the keyword in
    /// z_a292.z_a406 followed by a space. The text after the split point from z_a129.z_a132 is
    /// moved into z_c1 as the line's leading text from z_a248.z_a255, the keyword, a space and the
    /// tail. The line keeps the part before the split point.
    /// </summary>
    internal static void z_a28(ref string z_c0, ArrayList z_c1)
    {
        if (z_c0.Trim().ToUpper().StartsWith(z_a292.z_a406.ToUpper()) == false)
        {
            return;
        }

        if (z_c0.Trim().ToUpper().StartsWith(z_a292.z_a407.ToUpper()) || z_c0.Trim().ToUpper().StartsWith(z_a292.z_a406.ToUpper() + " "))
        {
            int z_c150 = z_a129.z_a132(z_c0);
            if (z_c150 > 0)
            {
                string z_c151 = "";
                if (z_c0.Trim().ToUpper().StartsWith(z_a292.z_a407.ToUpper()))
                {
                    z_c151 = z_a292.z_a407;
                }
                else if (z_c0.Trim().ToUpper().StartsWith(z_a292.z_a406.ToUpper() + " "))
                {
                    z_c151 = z_a292.z_a406;
                }

                string z_c152 = z_c0.Substring(z_c150 + 1).Trim();
                z_c0 = z_c0.Substring(0, z_c150).TrimEnd(' ');

                string z_c153 = z_a248.z_a255(z_c0);
                z_c1.Add(z_c153 + z_c151 + " " + z_c152);
            }
        }
    }
    /// <summary>
    /// Takes the first "&lt;...&gt;" group out of the line and returns it in z_c1 as a C#
    /// attribute. For example, "&lt;Serializable()&gt; Public Class A" leaves "Public Class A" and
    /// gives "[Serializable()]". The line must contain a '&lt;' with a '&gt;' after it.
    /// </summary>
    internal static void z_a29(ref string z_c0, ref string z_c1)
    {
        int z_c154 = z_c0.IndexOf("<");
        int z_c155 = z_c0.IndexOf(">", z_c154 + 1);
        int z_c156 = 1 + z_c155 - z_c154;
        z_c1 = z_c0.Substring(z_c154, z_c156);
        // Drops the single space after '>', so the rest of the line does not begin with a space.
        if (z_c0.Substring(z_c155 + 1).StartsWith(" "))
        {
            z_c0 = z_c0.Remove(z_c155 + 1, 1);
        }
        // Every copy of the attribute text in the line is removed, not only the first.
        z_c0 = z_c0.Replace(z_c1.Trim(), "");

        z_c1 = z_c1.Replace("<", "[");
        z_c1 = z_c1.Replace(">", "]");
        // ":=" is the Visual Basic named-argument form. The next line catches the spaced form ":
        // =".
        z_c1 = z_c1.Replace(":=", "=");
        z_c1 = z_c1.Replace(": =", "=");

        z_c1 = z_c1.Replace("[Assembly:", "[assembly:");
        z_c1 = z_c1.Replace("[DebuggerHidden()]", "[System.Diagnostics.DebuggerHidden()]");
    }

    /// <summary>
    /// Rewrites each call of z_c1 ("UBound" or "LBound") as a call on the array. For example,
    /// "UBound(a)" becomes "a.GetUpperBound(0)", and "LBound(a, 2)" becomes "a.GetLowerBound(1)".
    /// </summary>
    static void z_b13(ref string z_c0, string z_c1, string z_c2)
    {
        string z_c157 = z_c1 + "(";
        int z_c158 = 0;
        string z_c159 = "";
        string z_c160 = "";
        int z_c161 = -1;
        bool z_c162 = false;
        while ((z_c161 = z_a248.z_a277(z_c0, z_c157, z_c161 + 1)) > -1)
        {
            // On the first match, the qualifiers before the name are stripped, which shifts text.
            // The search then restarts at 0 so that z_c161 points at the shortened call.
            if (!z_c162)
            {
                z_a24(ref z_c0, z_c1, "Information", z_c2);
                z_c162 = true;
                z_c161 = z_a248.z_a277(z_c0, z_c157, 0);
            }
            int z_c163 = z_c161 + z_c157.Length - 1;
            int z_c164 = z_a248.z_a279(z_c0, z_c163, z_a248.z_a249.Round);

            // Only the first top-level comma inside the call is treated as the dimension separator.
            int z_c165 = -1;
            bool z_c178 = false;
            for (int z_c179 = z_c163 + 1; z_c179 < z_c164; z_c179++)
            {
                if (z_c0[z_c179] == '"')
                {
                    z_c178 = !z_c178;
                }
                else if (z_c178)
                {
                    continue;
                }
                else if (z_c0[z_c179] == '(')
                {
                    z_c179 = z_a248.z_a279(z_c0, z_c179, z_a248.z_a249.Round);
                }
                else if (z_c0[z_c179] == ',')
                {
                    z_c165 = z_c179;
                    break;
                }
            }
            // With no comma, dimension 1 is used. Otherwise the dimension text is read and
            // converted, then removed together with its comma, and the array text is taken from
            // before the comma.
            if (z_c165 == -1)
            {
                z_c158 = 1;
                z_c160 = z_c0.Substring(z_c163 + 1, z_c164 - z_c163 - 1).Trim();
            }
            else
            {
                z_c159 = z_c0.Substring(z_c165 + 1, z_c164 - z_c165 - 1);
                z_c158 = VBCasts.CInt(z_c159);
                z_c0 = z_c0.Remove(z_c165, z_c164 - z_c165);
                z_c160 = z_c0.Substring(z_c163 + 1, z_c165 - z_c163 - 1).Trim();
            }

            string z_c166;
            // The dimension given is counted from 1, while GetUpperBound and GetLowerBound count
            // from 0, so one is subtracted. When the dimension converts to 0, its text is kept and
            // " - 1" is appended.
            if (z_c158 == 0)
            {
                z_c159 += " - 1";
            }
            else
                z_c159 = (z_c158 - 1).ToString();

            if (z_c1 == "UBound")
            {
                z_c166 = "GetUpperBound";
            }
            else
            {
                z_c166 = "GetLowerBound";
            }

            // The array text becomes "array.GetUpperBound(dim". The original closing ')' of the
            // call still closes it.
            z_a248.z_a267(ref z_c0, z_c163 + 1, z_c160.Length, z_c160 + "." + z_c166 + "(" + z_c159);

            // Removing the "UBound(" text last leaves the offsets used above valid.
            z_c0 = z_c0.Remove(z_c161, z_c157.Length);

            z_c0 = z_c0.Replace(" )", ")");
            z_c0 = z_c0.Replace("( ", "(");
        }
    }
    /// <summary>
    /// Converts UBound and LBound calls, which is attempted only when "BOUND" appears in the
    /// uppercased line. When the line starts with the keyword in z_a292.z_a343 and a space, that
    /// keyword is dropped and each comma-separated name is assigned the value in z_a292.z_a390. For
    /// example, "K a, b" gives one assignment line for a and one for b.
    /// </summary>
    internal static void z_a30(ref string z_c0, string z_c1)
    {
        if (z_c0.ToUpper().IndexOf("BOUND") > -1)
        {
            // Closing up the spacing first lets z_b13 find the exact "UBound(" and "LBound(" text.
            z_a248.z_a273(ref z_c0, "UBound (", "UBound(", true);
            z_a248.z_a273(ref z_c0, "UBound( ", "UBound(", true);
            z_a248.z_a273(ref z_c0, "LBound (", "LBound(", true);
            z_a248.z_a273(ref z_c0, "LBound( ", "LBound(", true);

            z_b13(ref z_c0, "UBound", z_c1);
            z_b13(ref z_c0, "LBound", z_c1);
        }

        if (z_c0.Trim().ToUpper().StartsWith(z_a292.z_a343.ToUpper() + " "))
        {
            z_a248.z_a273(ref z_c0, z_a292.z_a343 + " ", "", false);
            string[] z_c167 = z_a248.z_a276(z_c0, ',');

            // A single name is assigned without a trailing ';'. With several names, each goes on
            // its own line with the same leading text from z_a248.z_a255, and each ends in ';'.
            if (z_c167.Length == 1)
            {
                z_c0 = z_c0 + " = " + z_a292.z_a390;
                return;
            }

            string z_c168 = z_a248.z_a255(z_c0);
            z_c0 = "";
            for (int z_c169 = 0; z_c169 < z_c167.Length; z_c169++)
            {
                if (z_c169 > 0)
                {
                    z_c0 = z_c0 + z_a248.z_a254;
                }
                z_c0 = z_c0 + z_c168 + z_c167[z_c169].Trim() + " = " + z_a292.z_a390 + ";";
            }
        }
    }

    /// <summary>
    /// Maps the last character of a literal, compared without regard to case, to a Visual Basic
    /// type name. For example, "10L" gives "Long" and "2.5r" gives "Double". Any other ending
    /// returns false and leaves z_c1 unchanged. The text must not be empty.
    /// </summary>
    internal static bool z_a31(string z_c0, ref string z_c1)
    {
        switch (z_c0.Substring(z_c0.Length - 1, 1).ToUpper())
        {
            case "S":
                z_c1 = "Short";
                return true;
            case "L":
                z_c1 = "Long";
                return true;
            case "I":
                z_c1 = "Integer";
                return true;
            case "R":
                z_c1 = "Double";
                return true;
            case "F":
                z_c1 = "Single";
                return true;
            case "D":
                z_c1 = "Decimal";
                return true;
        }
        return false;
    }

    /// <summary>
    /// Maps a trailing type character to that character and its Visual Basic type name. For
    /// example, "name$" gives '$' and "String". Any other ending returns false and leaves both
    /// outputs unchanged.
    /// </summary>
    internal static bool z_a32(string z_c0, ref char z_c1, ref string z_c2)
    {
        switch (z_c0.Substring(z_c0.Length - 1, 1))
        {
            case "$":
                z_c1 = '$';
                z_c2 = "String";
                return true;
            case "%":
                z_c1 = '%';
                z_c2 = "Integer";
                return true;
            case "&":
                z_c1 = '&';
                z_c2 = "Long";
                return true;
            case "#":
                z_c1 = '#';
                z_c2 = "Double";
                return true;
            case "!":
                z_c1 = '!';
                z_c2 = "Single";
                return true;
            case "@":
                z_c1 = '@';
                z_c2 = "Decimal";
                return true;
        }
        return false;
    }

    /// <summary>
    /// Overwrites each occurrence of z_c1 with z_c1 exactly as given, skipping occurrences directly
    /// preceded by a dot. The length does not change, so the search resumes at the next position.
    /// </summary>
    internal static void z_a33(ref string z_c0, string z_c1)
    {
        int z_c170 = -1;
        while ((z_c170 = z_a248.z_a277(z_c0, z_c1, z_c170 + 1)) >= 0)
        {
            if (z_c170 > 0 && z_a248.z_a277(z_c0, "." + z_c1, z_c170 - 1) == z_c170 - 1)
            {
                continue;
            }
            else
            {
                z_a248.z_a267(ref z_c0, z_c170, z_c1.Length, z_c1);
            }
        }
    }

    /// <summary>
    /// Like z_a33, but every occurrence is overwritten, even one that follows a dot.
    /// </summary>
    internal static void z_a34(ref string z_c0, string z_c1)
    {
        int z_c171 = -1;
        while ((z_c171 = z_a248.z_a277(z_c0, z_c1, z_c171 + 1)) >= 0)
        {
            z_a248.z_a267(ref z_c0, z_c171, z_c1.Length, z_c1);
        }
    }

    /// <summary>
    /// Turns the parenthesis group starting at z_c1, and any groups that follow it directly, into
    /// brackets. For example, "a(1)(2)" starting at 1 becomes "a[1][2]". Each swap replaces one
    /// character, so the matching positions stay valid. An input of -1 does nothing.
    /// </summary>
    internal static void z_a35(ref string z_c0, int z_c1)
    {
        if (z_c1 == -1)
        {
            return;
        }

        int z_c172 = z_a248.z_a279(z_c0, z_c1, z_a248.z_a249.Round);

        z_a248.z_a267(ref z_c0, z_c1, 1, "[");
        z_a248.z_a267(ref z_c0, z_c172, 1, "]");
        while (true)
        {
            if (z_c0.Length > z_c172 + 1)
            {
                if (z_c0.Substring(z_c172 + 1, 1) == "(")
                {
                    int z_c173 = z_c172 + 1;
                    z_c172 = z_a248.z_a279(z_c0, z_c173, z_a248.z_a249.Round);

                    z_a248.z_a267(ref z_c0, z_c173, 1, "[");
                    z_a248.z_a267(ref z_c0, z_c172, 1, "]");
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Puts z_c1 in front of each member access that begins with a dot after a space or '('. For
    /// example, ".Text = .Name" with "tb" becomes "tb.Text = tb.Name".
    /// </summary>
    internal static void z_a36(ref string z_c0, string z_c1)
    {
        bool z_c174 = false;
        // A leading dot gets a temporary space so that " ." also matches at the start. The space
        // is removed at the end.
        if (z_c0.StartsWith("."))
        {
            z_c0 = " " + z_c0;
            z_c174 = true;
        }

        z_c0 = z_c0.Replace(" .", " " + z_c1 + ".");
        z_c0 = z_c0.Replace("(.", "(" + z_c1 + ".");

        if (z_c174)
        {
            z_c0 = z_c0.Substring(1);
        }
    }
    /// <summary>
    /// Inserts the keyword in z_a292.z_a404 after the leading spaces, so the indentation stays the
    /// same. For example, "    x" becomes "    K x".
    /// </summary>
    internal static void z_a37(ref string z_c0)
    {
        int z_c175 = z_c0.Length - z_c0.TrimStart(' ').Length;
        z_c0 = z_c0.Insert(z_c175, z_a292.z_a404 + " ");
    }
    /// <summary>
    /// Closes up spacing around empty arguments and before '('. For example, "f (a, , b)" becomes
    /// "f(a,,b)". The " (" rule applies everywhere in the line.
    /// </summary>
    internal static void z_a38(ref string z_c0)
    {
        z_c0 = z_c0.Replace("(, ", "(,");
        z_c0 = z_c0.Replace("( ,", "(,");
        z_c0 = z_c0.Replace(", )", ",)");
        z_c0 = z_c0.Replace(" ,)", ",)");
        z_c0 = z_c0.Replace(" (", "(");
        z_c0 = z_c0.Replace(", ,", ",,");
    }

    /// <summary>
    /// Splits off a Visual Basic apostrophe comment. For example, "x = 1 ' note" leaves "x = 1" and
    /// returns " note". Only the first apostrophe is tested, and the line is left whole when
    /// z_a248.z_a284 reports that position.
    /// </summary>
    internal static void z_a39(ref string z_c0, out string z_c1)
    {
        z_c1 = "";
        if (z_c0.IndexOf("'") == -1)
        {
            return;
        }

        int z_c176 = z_c0.IndexOf("'");
        if (z_c176 >= 0 && z_a248.z_a284(z_c0, z_c176) == false)
        {
            z_c1 = z_c0.Substring(z_c176 + 1);
            z_c0 = z_c0.Substring(0, z_c176).TrimEnd(' ');
        }
    }

    /// <summary>
    /// Does the same for a "//" comment. The returned text excludes the two slashes, and only the
    /// first "//" is tested.
    /// </summary>
    internal static void z_a40(ref string z_c0, out string z_c1)
    {
        z_c1 = "";
        if (z_c0.IndexOf("//") == -1)
        {
            return;
        }

        int z_c177 = z_c0.IndexOf("//");
        if (z_c177 >= 0 && z_a248.z_a284(z_c0, z_c177) == false)
        {
            z_c1 = z_c0.Substring(z_c177 + 2);
            z_c0 = z_c0.Substring(0, z_c177).TrimEnd(' ');
        }
    }

    /// <summary>
    /// Backing store for z_a5.
    /// </summary>
    private static string z_b0;
    /// <summary>
    /// Set only by the static constructor and read through z_a3. z_b2 is used the same way through
    /// z_a4.
    /// </summary>
    private static int z_b1;
    private static int z_b2;
    /// <summary>
    /// Method names for z_a16. z_b4 holds the owning type name at the same index, so the two lists
    /// must grow together.
    /// </summary>
    private static ArrayList z_b3 = new ArrayList();
    private static ArrayList z_b4 = new ArrayList();
    /// <summary>
    /// Field and property names for z_a17. z_b6 holds the owning type name at the same index.
    /// </summary>
    private static ArrayList z_b5 = new ArrayList();
    private static ArrayList z_b6 = new ArrayList();
    /// <summary>
    /// Enum names for z_a18. The array has 17 fixed slots that stay empty until z_a21 fills them.
    /// </summary>
    private static string[] z_b7 = new string[17];
}
