/*
 * Keeps a fixed table of helper source files and records which ones the converted code needs. The
 * static constructor fills the table, and each entry carries a Used flag that MarkToBeUsed sets
 * and RemoveAllMarks clears. Later calls read the flags to write the helper files, emit project
 * compile items, or append the helper source to a string. GetProjectCompileIncludes clears each
 * flag it reads. Once it runs, WriteLanguageHelperClasses, GetCompileItemList and SomeAreUsed see
 * no used helpers until they are marked again.
 */
using System;

/// <summary>
/// The helper definitions needed to make converted code work.
/// </summary>
internal static class HelperDefinitions
{
    /// <summary>
    /// One helper file: its file name, full source text, a project-file snippet, and whether the
    /// current conversion needs it.
    /// </summary>
    private sealed class HelperDefinition
    {
        public bool Used;
        public string ShortFileName;
        public string Definition;
        public string CsProjSnippet;

        public HelperDefinition( string shortFileName, string definition )
        {
            this.ShortFileName = shortFileName;
            this.Definition = definition;
            // Built once per entry as a newline, an indent and a Compile element, so that
            // appending several snippets gives one element per line.
            this.CsProjSnippet = Environment.NewLine + SharedHelpers.Indent + "<Compile Include=\"" + this.ShortFileName + "\" />";
        }
    }

    private static System.Collections.Generic.Dictionary<HelperType, HelperDefinition> list = new System.Collections.Generic.Dictionary<HelperType, HelperDefinition>();

    static HelperDefinitions()
    {
        AddHelperDefinitions();
    }

    internal static void AddHelperDefinitions()
    {
        // Clearing first lets this run again without Add throwing on duplicate keys. The new
        // entries also start with Used false.
        list.Clear();

        list.Add( HelperType.Collection, new HelperDefinition( "Collection.cs", HelperClasses.VBCollectionClassText ) );
        list.Add( HelperType.MyComputer, new HelperDefinition( "MyComputer.cs", HelperClasses.MyComputerClassText ) );
        list.Add( HelperType.MyApplication, new HelperDefinition( "MyApplication.cs", HelperClasses.MyApplicationClassText ) );
        list.Add( HelperType.MyApplicationPartial, new HelperDefinition( "MyApplicationPartial.cs", HelperClasses.MyApplicationPartialClassText ) );
        list.Add( HelperType.ThreadSafeObjectProvider, new HelperDefinition( "ThreadSafeObjectProvider.cs", HelperClasses.ThreadSafeObjectProviderClassText ) );
        list.Add( HelperType.ConversionHelper, new HelperDefinition( HelperClasses.ConversionHelperClassName + ".cs", HelperClasses.ConversionHelperClassText ) );
        list.Add( HelperType.NumericHelper, new HelperDefinition( HelperClasses.NumericHelperClassName + ".cs", HelperClasses.NumericHelperClassText ) );
        list.Add( HelperType.DateHelper, new HelperDefinition( HelperClasses.DateHelperClassName + ".cs", HelperClasses.DateHelperClassText ) );
        list.Add( HelperType.VBStrings, new HelperDefinition( HelperClasses.VBStringsClassName + ".cs", HelperClasses.VBStringsClassText ) );
        list.Add( HelperType.VBCasting, new HelperDefinition( HelperClasses.VBCastingClassName + ".cs", HelperClasses.VBCastingClassText ) );
    }

    internal static void MarkToBeUsed( HelperType helperNeeded )
    {
        if( list.ContainsKey( helperNeeded ) )
        {
            // The MyComputer helper is never marked while its option is off, so it is left out of
            // every output.
            if( helperNeeded == HelperType.MyComputer && ConverterOptions.IncludeMyComputerHelper == false ) return;

            list[helperNeeded].Used = true;
        }
    }

    internal static bool IsUsed( HelperType member )
    {
        return ( list.ContainsKey( member ) && list[member].Used == true );
    }

    internal static void RemoveAllMarks()
    {
        foreach( HelperType member in list.Keys )
        {
            list[member].Used = false;
        }
    }

    /// <summary>
    /// Appends the source of each used helper to includeList, with a blank line before each one.
    /// </summary>
    internal static void GetProjectCompileIncludes( ref string includeList )
    {
        foreach( HelperType searchFile in list.Keys )
        {
            if( list[searchFile].Used == true )
            {
                includeList += Environment.NewLine + Environment.NewLine + list[searchFile].Definition;
                if( ConverterSettings.UseSlashNLineEndings )
                {
                    // The whole accumulated includeList is passed each time, not just the text
                    // added in this iteration.
                    StringFunctions.ReplaceWordAnywhere( ref includeList, "\r\n", "\n", true, false, true );
                }
                // Resetting here makes a second call append nothing unless helpers are marked
                // again.
                list[searchFile].Used = false;
            }
        }
    }

    internal static void WriteLanguageHelperClasses( string path, string rootNamespace )
    {
        if( path.EndsWith( "\\", StringComparison.InvariantCulture ) ) path = path.TrimEnd( new[] { '\\' } );
        else if( path.EndsWith( "/", StringComparison.InvariantCulture ) ) path = path.TrimEnd( new[] { '/' } );

        string fileName;
        string codeText;
        foreach( HelperType searchFile in list.Keys )
        {
            if( list[searchFile].Used == true )
            {
                fileName = path + System.IO.Path.DirectorySeparatorChar + list[searchFile].ShortFileName;
                codeText = list[searchFile].Definition;

                // With an empty root namespace, the My helpers keep their text unchanged.
                if( rootNamespace.Length > 0 )
                {
                    if( searchFile == HelperType.MyComputer || searchFile == HelperType.MyApplication || searchFile == HelperType.MyApplicationPartial )
                    {
                        // Every occurrence is replaced. For example, rootNamespace "App" turns
                        // "namespace My" into "namespace App.My".
                        codeText = codeText.Replace( "namespace My", "namespace " + rootNamespace + ".My" );
                    }
                }

                if( ConverterSettings.UseSlashNLineEndings )
                {
                    StringFunctions.ReplaceWordAnywhere( ref codeText, "\r\n", "\n", true, false, true );
                }
                FileUtility.WriteTextFile( fileName, codeText, System.Text.Encoding.UTF8 );
            }
        }
    }

    internal static bool SomeAreUsed
    {
        get
        {
            foreach( HelperType member in list.Keys )
            {
                if( list[member].Used == true )
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Appends a Compile element for each used helper and leaves the flags unchanged.
    /// </summary>
    internal static void GetCompileItemList( System.Text.StringBuilder itemGroup )
    {
        foreach( HelperType searchFile in list.Keys )
        {
            if( list[searchFile].Used == true )
            {
                itemGroup.Append( list[searchFile].CsProjSnippet );
            }
        }
    }
}
