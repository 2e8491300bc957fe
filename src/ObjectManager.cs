/*
 * Keeps the ordered list of type catalogs that every type and member lookup walks, and decides
 * which .NET Framework assembly catalogs are in it. LoadTypes adds a catalog read from a source.
 * The framework catalogs are created once from a fixed name table, and SelectFrameworkAssemblies
 * rebuilds the active list, either from project references and web defaults or from the namespaces
 * a piece of code mentions. A newly activated catalog without an assembly is given one and then
 * processed in two passes on a worker thread, while the calling thread waits by polling or behind
 * a modal dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Adds catalog loading and framework selection to the inherited lookups. The inherited catalogs
/// list is the one that selection clears and refills, so every base-class lookup sees whatever the
/// most recent selection left active.
/// </summary>
class ObjectManager
    : ObjectManagerBase
{
    /// <summary>
    /// Builds a catalog from source, with fromFile telling the constructor how to read it. The
    /// catalog is added only when the constructor reports success, and Contains relies on
    /// TypeCatalog's own equality to skip a duplicate. Catalogs added here stay active only until
    /// the next _g141 or _g142 call, because selection clears the list and puts back only framework
    /// catalogs.
    /// </summary>
    internal bool LoadTypes(string source, bool fromFile)
    {
        TypeCatalog catalog = new TypeCatalog(source, fromFile, out bool loaded);
        if (loaded && catalog is not null)
        {
            if (!catalogs.Contains(catalog))
                catalogs.Add(catalog);
            // True is also returned when an equal catalog was already in the list and nothing was
            // added.
            return true;
        }
        // On failure the list is untouched, so a failed load never hides or reorders existing
        // catalogs.
        return false;
    }

    /// <summary>
    /// Calls _g818 on each active catalog in list order. ExtractTypeInformation runs the same call
    /// on every pending catalog before it starts its second pass.
    /// </summary>
    internal void _g131()
    {
        foreach (TypeCatalog catalog in catalogs)
            catalog._g818();
    }

    internal void _g132()
    {
        // Both member tables are read once, before the loop. MembersByName builds a new merged
        // dictionary on every read, so reading it inside the loop would rebuild it once per
        // catalog.
        Dictionary<string, List<IndexerInfo>> builtInMembers = FrameworkTypeInfo.ProjectTypes.MembersByName;
        Dictionary<string, List<IndexerInfo>> sourceMembers = MembersByName;
        // Each active catalog receives the project-type table and the table merged from the active
        // catalogs. This differs from background extraction, which passes null for the second
        // table.
        foreach (TypeCatalog catalog in catalogs)
            catalog.Copyright_LorriVik_g820(builtInMembers, sourceMembers);
    }

    /// <summary>
    /// The full name of the type that a name with the given number of type parameters stands for
    /// in the first catalog that holds it; empty when none does.
    /// </summary>
    internal string _g106(string typeName, int genericParameterCount)
    {
        // Catalogs are asked in list order and the first non-empty answer wins. When two active
        // catalogs hold the same name and arity, the one that appears earlier in
        // frameworkCatalogs, or was loaded earlier, decides the result.
        foreach (TypeCatalog catalog in catalogs)
        {
            string fullName = catalog._g113(typeName, genericParameterCount);
            if (fullName.Length > 0)
                return fullName;
        }
        return "";
    }

    /// <summary>
    /// A type of any arity by this name is held by one of the catalogs.
    /// </summary>
    internal bool IsKnownType(string typeName)
    {
        // The call passes -1 as the arity. The base overload caches by name only, so this call and
        // a call with an explicit arity share one cached answer for the same name, and whichever
        // runs first fixes it.
        return IsKnownType(typeName, -1);
    }

    /// <summary>
    /// The .NET Framework assemblies this cache can read, one catalog each, created on first use
    /// and given their assembly only when a conversion needs them; catalogs holds the active ones.
    /// </summary>
    private List<TypeCatalog> frameworkCatalogs = new List<TypeCatalog>();
    /// <summary>
    /// Holds the catalogs queued by the latest selection that found something to load. The worker
    /// thread reads them from here, and the field is null after a selection that queued nothing.
    /// </summary>
    private List<TypeCatalog> pendingCatalogs;
    /// <summary>
    /// The worker writes this flag in its finally block and the waiting thread reads it. Volatile
    /// keeps the polling loop and the dialog's check from reading a stale value without needing a
    /// lock.
    /// </summary>
    private volatile bool extractionDone;

    /// <summary>
    /// The framework assemblies: the ones always active, the common and web defaults, and every
    /// assembly that SelectFrameworkAssemblies activates by the namespaces a source uses.
    /// </summary>
    private static readonly string[] FrameworkAssemblyNames = new string[]
    {
        "mscorlib", "System", "System.Core", "System.Configuration", "System.Data", "System.Drawing",
        "System.Web", "System.Xml", "System.EnterpriseServices", "System.Web.Mobile", "System.Web.Services",
        "Microsoft.VisualBasic.Compatibility", "PresentationCore", "PresentationFramework", "System.AddIn",
        "System.Activities", "System.Activities.Core.Presentation", "System.Activities.DurableInstancing",
        "System.Activities.Presentation", "System.AddIn.Contract", "System.ComponentModel.Composition",
        "System.ComponentModel.DataAnnotations", "System.Configuration.Install",
        "System.Data.DataSetExtensions", "System.Data.Entity", "System.Data.Entity.Design",
        "System.Data.Linq", "System.Data.Services", "System.Data.Services.Client",
        "System.Data.Services.Design", "System.Data.SqlXml", "System.Deployment", "System.Design",
        "System.Device", "System.DirectoryServices", "System.DirectoryServices.Protocols",
        "System.DirectoryServices.AccountManagement", "System.Drawing.Design", "System.IdentityModel",
        "System.IdentityModel.Selectors", "System.IO.Compression", "System.IO.Compression.FileSystem",
        "System.IO.Log", "System.Management", "System.Management.Instrumentation", "System.Messaging",
        "System.Net", "System.Net.Http", "System.Net.Http.WebRequest", "System.Numerics", "System.Printing",
        "System.Reflection.Context", "System.Runtime.Caching", "System.Runtime.DurableInstancing",
        "System.Runtime.Remoting", "System.Runtime.Serialization",
        "System.Runtime.Serialization.Formatters.Soap", "System.Security", "System.ServiceModel",
        "System.ServiceModel.Activation", "System.ServiceModel.Activities", "System.ServiceModel.Channels",
        "System.ServiceModel.Discovery", "System.ServiceModel.Routing", "System.ServiceModel.Web",
        "System.ServiceProcess", "System.Speech", "System.Transactions", "System.Web.Abstractions",
        "System.Web.ApplicationServices", "System.Web.DataVisualization", "System.Web.Entity",
        "System.Web.Entity.Design", "System.Web.Extensions", "System.Web.Extensions.Design",
        "System.Web.RegularExpressions", "System.Web.Routing", "System.Windows.Forms",
        "System.Windows.Forms.DataVisualization", "System.Windows.Input.Manipulations",
        "System.Windows.Presentation", "System.Workflow.Activities", "System.Workflow.ComponentModel",
        "System.Workflow.Runtime", "System.WorkflowServices", "System.Xaml", "System.Xml.Linq", "WindowsBase"
    };

    /// <summary>
    /// Fills frameworkCatalogs once, one name-only catalog per table entry, in table order. The
    /// Count check makes later calls do nothing, so the same catalog objects, and any assembly they
    /// were given, persist across every selection. Because selection re-adds catalogs in this
    /// order, mscorlib always ends up first in the active list.
    /// </summary>
    private void CreateFrameworkCatalogs()
    {
        if (frameworkCatalogs.Count > 0)
            return;
        foreach (string name in FrameworkAssemblyNames)
            frameworkCatalogs.Add(new TypeCatalog(name));
    }

    /// <summary>
    /// Activates the framework assemblies that the project references, with the web defaults for
    /// a web folder, reading any that were not read before.
    /// </summary>
    internal void _g141(bool includeWebDefaults)
    {
        // Creation has to come first. Selection walks only frameworkCatalogs, so with none created
        // it would leave the active list empty.
        CreateFrameworkCatalogs();
        // With detection off and an empty source, the only catalogs activated are mscorlib,
        // System, the web defaults when requested, and names listed in
        // ProjectFileUtilities.KnownReferences. System.Core is active here only when it is one of
        // those known references.
        SelectFrameworkAssemblies(false, "", includeWebDefaults);
    }

    /// <summary>
    /// Activates the framework assemblies whose namespaces the code uses before it is converted.
    /// </summary>
    internal void _g142(string code)
    {
        CreateFrameworkCatalogs();
        // In detection mode the else-if chain in SelectFrameworkAssemblies never reaches the web
        // defaults or ProjectFileUtilities.KnownReferences. Only the code text,
        // FrameworkTypeInfo.IsWpfReferenced and the fixed defaults decide which assemblies are
        // active.
        SelectFrameworkAssemblies(true, code, false);
    }

    /// <summary>
    /// True when the name is one of the framework assemblies; the name is then given the casing
    /// the framework uses.
    /// </summary>
    internal bool TryGetFrameworkName(ref string assemblyName)
    {
        // Creating the catalogs first lets this work before any selection has run. It checks every
        // framework catalog, active or not.
        CreateFrameworkCatalogs();
        foreach (TypeCatalog catalog in frameworkCatalogs)
        {
            // The comparison is ordinal and ignores case, so "system.xml" matches and is rewritten
            // to "System.Xml". On a false result the ref argument is left as it was.
            if (string.Equals(catalog.AssemblyName, assemblyName, StringComparison.OrdinalIgnoreCase))
            {
                assemblyName = catalog.AssemblyName;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both tests are plain substring searches over the whole source, not parsed Imports lines. A
    /// name therefore also matches any longer name that starts with it: for example, "System.Xml"
    /// is found in "System.Xml.Linq". When both flags are false the result is false, whatever the
    /// source contains.
    /// </summary>
    private bool ReferencesNamespace(string sourceCode, List<string> namespaces, bool hasSystemPrefix, bool importsSystem) 
    {
        if (hasSystemPrefix) 
        {
            foreach (string name in namespaces) 
            {
                // Full-name test, used only when "System." occurs somewhere in the source. The
                // first listed namespace that is found ends the search.
                if (sourceCode.Contains(name)) 
                {
                    return true;
                }
            }
        }
        if (importsSystem) 
        {
            foreach (string name in namespaces) 
            {
                // Short-form test, used only when the source imports System bare.
                // "System.IO.Compression" becomes "IO.Compression." with a trailing dot, so a
                // source with "Imports System" and "IO.Compression.ZipFile" matches. A name that
                // does not start with "System." is never tried in this form.
                if (Extensions.StartsWithOrdinal(name, "System.") && sourceCode.Contains(name.Substring("System.".Length) + ".")) 
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// In detection mode these five assemblies are activated without any namespace test, because
    /// membership in this set is checked before the switch.
    /// </summary>
    readonly static HashSet<string> _commonFrameworkAssemblies = new HashSet<string>() {"System.Configuration", "System.Data", "System.Drawing", "System.Web", "System.Xml"};
    /// <summary>
    /// Used only outside detection mode, and only when web defaults are requested. It is the common
    /// five plus System.EnterpriseServices, System.Web.Mobile and System.Web.Services.
    /// </summary>
    readonly static HashSet<string> _webFrameworkAssemblies = new HashSet<string>() {"System.Configuration", "System.Data", "System.Drawing", "System.EnterpriseServices", "System.Web", "System.Web.Mobile", "System.Web.Services", "System.Xml"};

    /// <summary>
    /// Rebuilds the active catalog list from frameworkCatalogs according to the mode, queues every
    /// newly activated catalog that has no assembly yet, and blocks until the worker has processed
    /// them. The else-if chain gives each catalog one branch: always-on, detection, web defaults,
    /// then known references. A catalog matching several branches is added once.
    /// </summary>
    private void SelectFrameworkAssemblies(bool detectFromSource, string sourceCode, bool includeWebDefaults) 
    {
        // Computed once over the whole source and passed to every namespace test. With the empty
        // source that _g141 passes, it is false.
        bool hasSystemPrefix = sourceCode.Contains("System.");
        // The active list is rebuilt from scratch on every call. Assemblies are added back in the
        // order of frameworkCatalogs, and every lookup below stops at the first active assembly that
        // answers, so that order decides which one wins.
        catalogs.Clear();
        // Collects only catalogs activated for the first time. A catalog that already has an
        // assembly is activated again but not queued.
        List<TypeCatalog> toLoad = new List<TypeCatalog>();
        foreach (TypeCatalog assembly in frameworkCatalogs) 
        {
            // The mscorlib and System assemblies are always active, whatever the detection mode,
            // and are queued for loading the first time, as the others are.
            if (assembly.AssemblyName == "mscorlib" || assembly.AssemblyName == "System") 
            {
                // Added before any other framework catalog, because both names come first in the
                // table order.
                catalogs.Add(assembly);
                if (!assembly.HasAssembly) 
                {
                    toLoad.Add(assembly);
                    // The catalog is given the assembly that FrameworkTypeInfo.LoadAssembly
                    // returns for its name, here on the calling thread, before the worker is
                    // started.
                    assembly._g811(FrameworkTypeInfo.LoadAssembly(assembly.AssemblyName));
                }
            }
            else if (detectFromSource) 
            {
                bool include = false;
                // Like the common set, System.Core needs no namespace evidence in detection mode.
                if (assembly.AssemblyName == "System.Core") 
                {
                    include = true;
                }
                else if (_commonFrameworkAssemblies.Contains(assembly.AssemblyName)) 
                {
                    include = true;
                }
                else if (Extensions.IndexOfChar(sourceCode, '.') != -1) 
                {
                    // This checks for a bare "Imports System" followed by the line terminator from
                    // StringFunctions. Only then does ReferencesNamespace also accept names written without
                    // their "System." prefix, for example "IO.Compression." for
                    // System.IO.Compression.
                    bool importsSystem = sourceCode.Contains("Imports System" + StringFunctions.NewLine);
                    // Each case decides only for its own assembly, and an assembly with no case
                    // stays inactive in detection mode. Several cases test the same namespace, so
                    // one mention can activate a group. For example, any "System.Data" text in a
                    // source containing "System." also activates System.Data.DataSetExtensions and
                    // System.Data.Entity.
                    switch (assembly.AssemblyName) 
                    {
                        case "Microsoft.VisualBasic.Compatibility":
                            // Checked as a plain substring of the full name, so the bare "Imports
                            // System" short form does not apply to this assembly.
                            if (sourceCode.Contains("Microsoft.VisualBasic.Compatibility.VB6")) 
                            {
                                include = true;
                            }

                            break;
                        case "PresentationCore":
                            // When FrameworkTypeInfo.IsWpfReferenced is true, the assembly is
                            // activated without looking at the source. The same flag decides
                            // PresentationFramework and WindowsBase first.
                            if (FrameworkTypeInfo.IsWpfReferenced) 
                            {
                                include = true;
                            }
                            else if (ReferencesNamespace(sourceCode, new List<string>() {"System.IO.Packaging"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "PresentationFramework":
                            if (FrameworkTypeInfo.IsWpfReferenced) 
                            {
                                // With WPF referenced, the ComponentModel and Microsoft.Win32
                                // tests below are not reached.
                                include = true;
                            }
                            else if (ReferencesNamespace(sourceCode, new List<string>() {"System.ComponentModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }
                            else if (sourceCode.Contains("Microsoft.Win32")) 
                            {
                                include = true;
                            }

                            break;
                        case "System.AddIn":
                            // "System.AddIn" also matches "System.AddIn.Contract" and
                            // "System.AddIn.Pipeline", so a source using either of those activates
                            // this assembly as well as its own.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.AddIn"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Activities":
                            // This test also passes for any System.Activities sub-namespace, such
                            // as System.Activities.Presentation.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }
                            else if (sourceCode.Contains("Microsoft.VisualBasic.Activities")) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Activities.Core.Presentation":
                            // Any one of the three presentation namespaces is enough. A source
                            // naming "System.Activities.Presentation" therefore activates this
                            // assembly together with System.Activities.Presentation and
                            // System.Activities.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities.Core.Presentation", "System.Activities.Presentation", "System.ServiceModel.Activities.Presentation"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Activities.DurableInstancing":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities.DurableInstancing"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Activities.Presentation":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities.Presentation"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.AddIn.Contract":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.AddIn.Contract", "System.AddIn.Pipeline"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ComponentModel.Composition":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ComponentModel.Composition"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ComponentModel.DataAnnotations":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ComponentModel.DataAnnotations"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Configuration":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Configuration"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Configuration.Install":
                            // "System.Diagnostics" is in the list, so any source that mentions
                            // that namespace activates this assembly.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Configuration.Install", "System.Diagnostics"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data", "System.Xml"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }
                            else if (sourceCode.Contains("Microsoft.SqlServer.Server")) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.DataSetExtensions":
                            // The test is the same one used for System.Data. In detection mode,
                            // any "System.Data" text activates this assembly.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Entity":
                            // The test matches every "System.Data" text, so this assembly is
                            // activated whenever DataSetExtensions is.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Entity.Design":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data.Entity.Design"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Linq":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data.Linq"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Services":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data.Services"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Services.Client":
                            // Either of the two client namespaces is enough.
                            // "System.Data.Services" alone does not activate this assembly,
                            // although it does activate System.Data.Services.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data.Services.Client", "System.Data.Services.Common"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Services.Design":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data.Services.Design", "System.Data.Services.BuildProvider"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.SqlXml":
                            // Activated only by System.Xml.Xsl.Runtime, not by its own name.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Xml.Xsl.Runtime"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Deployment":
                            // Only the Application sub-namespace is tested. Text such as
                            // "System.Deployment.Internal" does not activate it.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Deployment.Application"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Design":
                            // Any of eight designer namespaces activates System.Design.
                            // "System.Windows.Forms.Design", for example, activates both
                            // System.Design and, through its leading part, System.Windows.Forms.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ComponentModel.Design", "System.Data.Design", "System.Diagnostics.Design", "System.Messaging.Design", "System.Resources.Tools", "System.ServiceProcess.Design", "System.Web.UI.Design", "System.Windows.Forms.Design"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Device":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Device.Location"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.DirectoryServices":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.DirectoryServices"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.DirectoryServices.Protocols":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.DirectoryServices.Protocols"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.DirectoryServices.AccountManagement":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.DirectoryServices.AccountManagement"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Drawing":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Drawing"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Drawing.Design":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Drawing.Design"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.EnterpriseServices":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.EnterpriseServices"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.IdentityModel":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.IdentityModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.IdentityModel.Selectors":
                            // The list is the same as System.IdentityModel's, so in detection mode
                            // the two assemblies are always activated together.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.IdentityModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.IO.Compression":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.IO.Compression"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.IO.Compression.FileSystem":
                            // The list is the same as System.IO.Compression's, so in detection
                            // mode both are always activated together.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.IO.Compression"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.IO.Log":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.IO.Log"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Management":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Management"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Management.Instrumentation":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Management.Instrumentation"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Messaging":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Messaging"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Net":
                            // "System.Net" also matches "System.Net.Http", so a source using only
                            // System.Net.Http activates System.Net, System.Net.Http and
                            // System.Net.Http.WebRequest.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Net"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Net.Http":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Net.Http"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Net.Http.WebRequest":
                            // This test is the same as System.Net.Http's, so in detection mode the
                            // two assemblies always go together.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Net.Http"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Numerics":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Numerics"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Printing":
                            // The Xps namespace is enough to activate System.Printing, even when
                            // "System.Printing" never appears.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Printing", "System.Windows.Xps"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Reflection.Context":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Reflection.Context"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Runtime.Caching":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.Caching"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Runtime.DurableInstancing":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.DurableInstancing"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Runtime.Remoting":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.Remoting"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Runtime.Serialization":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.Serialization", "System.Xml"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Runtime.Serialization.Formatters.Soap":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.Serialization.Formatters.Soap"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Security":
                            // Only the Cryptography and Permissions namespaces are tested.
                            // WindowsBase also lists System.Security.Permissions, so that
                            // namespace activates both.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Security.Cryptography", "System.Security.Permissions"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel":
                            // System.Collections.Generic and System.IO are in the list, so this
                            // assembly is activated for many sources. With "Imports System"
                            // present, text such as "IO.File.ReadAllText" matches "IO." and
                            // activates it.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Collections.Generic", "System.IO", "System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Activation":
                            // The same System.ServiceModel test is used for Activation, Activities
                            // and Channels, so in detection mode all three always follow one
                            // another.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Activities":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Channels":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Discovery":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel.Discovery"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Routing":
                            // System.ServiceModel.Dispatcher also activates Routing. It matches
                            // "System.ServiceModel" as well, so it activates the other
                            // ServiceModel assemblies too.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel.Routing", "System.ServiceModel.Dispatcher"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Web":
                            // Either the JSON serialization namespace or any System.ServiceModel
                            // text activates it.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Runtime.Serialization.Json", "System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceProcess":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceProcess"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Speech":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Speech"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Transactions":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Transactions"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Abstractions":
                            // The test is the same one used for System.Web, so any "System.Web"
                            // text activates Abstractions.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.ApplicationServices":
                            // Only the Configuration and Security sub-namespaces are tested. Other
                            // System.Web names do not activate this assembly.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.Configuration", "System.Web.Security"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.DataVisualization":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.UI.DataVisualization.Charting"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Entity":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.UI.WebControls"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Entity.Design":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.UI.Design.WebControls"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Extensions":
                            // Ten System.Web sub-namespaces activate Extensions. Because
                            // System.Web.UI is one of them, any Web Forms UI namespace, such as
                            // System.Web.UI.WebControls, is enough.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.ApplicationServices", "System.Web.ClientServices", "System.Web.Compilation", "System.Web.Configuration", "System.Web.DynamicData", "System.Web.Handlers", "System.Web.Management", "System.Web.Query.Dynamic", "System.Web.Script", "System.Web.UI"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Extensions.Design":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.UI.Design"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Mobile":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.Mobile", "System.Web.UI.Design.MobileControls", "System.Web.UI.MobileControls"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.RegularExpressions":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.RegularExpressions"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Routing":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.Routing"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.Services":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web.Services"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Windows.Forms":
                            // System.Resources also activates Windows Forms, even in a source that
                            // never mentions the forms namespace.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Windows.Forms", "System.Resources"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Windows.Forms.DataVisualization":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Windows.Forms.DataVisualization.Charting"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Windows.Input.Manipulations":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Windows.Input.Manipulations"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Windows.Presentation":
                            // The names tested are the AddIn pipeline and WPF threading, not the
                            // assembly's own name.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.AddIn.Pipeline", "System.Windows.Threading"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Workflow.Activities":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Workflow.Activities"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Workflow.ComponentModel":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Workflow.ComponentModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Workflow.Runtime":
                            // System.Activities also activates the older Workflow runtime, so a
                            // source using only the newer workflow namespaces gets both.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities", "System.Workflow.Runtime"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.WorkflowServices":
                            // Any ServiceModel text is enough, so this assembly is activated
                            // alongside the ServiceModel group.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel", "System.Workflow.Activities", "System.Workflow.Runtime.Hosting"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Xaml":
                            // System.Windows.Markup also activates System.Xaml, even without any
                            // "System.Xaml" text.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Windows.Markup", "System.Xaml"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Xml":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Xml"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Xml.Linq":
                            // Any of the three XML namespaces is enough. "System.Xml" alone does
                            // not activate this assembly.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Xml.Linq", "System.Xml.Schema", "System.Xml.XPath"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "WindowsBase":
                            // When FrameworkTypeInfo.IsWpfReferenced is true, WindowsBase is
                            // activated without reading the source.
                            if (FrameworkTypeInfo.IsWpfReferenced) 
                            {
                                include = true;
                            }
                            else if (ReferencesNamespace(sourceCode, new List<string>() {"System.Collections.ObjectModel", "System.Collections.Specialized", "System.ComponentModel", "System.Diagnostics", "System.IO", "System.Security.Permissions", "System.Security.RightsManagement"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                    }
                }
                // Detection-mode catalogs that pass are added in table order, after mscorlib and
                // System and among the common and other detected ones.
                if (include) 
                {
                    catalogs.Add(assembly);
                    // An assembly is queued only while the catalog has no assembly yet. Once it has been loaded,
                    // later calls reactivate it without extracting it again.
                    if (!assembly.HasAssembly) 
                    {
                        toLoad.Add(assembly);
                        // _g811 is given the assembly loaded for the catalog's name,
                        // before the worker starts, so each queued assembly is prepared on the
                        // calling thread.
                        assembly._g811(FrameworkTypeInfo.LoadAssembly(assembly.AssemblyName));
                    }
                }
            }
            else if (includeWebDefaults && _webFrameworkAssemblies.Contains(assembly.AssemblyName)) 
            {
                // Reached only outside detection mode, and only when web defaults are requested
                // and the name is in the web set.
                catalogs.Add(assembly);
                if (!assembly.HasAssembly) 
                {
                    toLoad.Add(assembly);
                    assembly._g811(FrameworkTypeInfo.LoadAssembly(assembly.AssemblyName));
                }
            }
            else if (ProjectFileUtilities.KnownReferences.Contains(assembly.AssemblyName)) 
            {
                // The last fallback outside detection mode is the project's known references. An
                // assembly in both the web set and this list is added once, by the web branch,
                // because the chain stops at the first branch that matches.
                catalogs.Add(assembly);
                if (!assembly.HasAssembly) 
                {
                    toLoad.Add(assembly);
                    assembly._g811(FrameworkTypeInfo.LoadAssembly(assembly.AssemblyName));
                }
            }
        }

        // When nothing is queued, no worker is started and there is no wait. Every active catalog
        // was given its assembly by an earlier call.
        if (toLoad != null && toLoad.Count > 0) 
        {
            // The flag must be cleared before the worker starts. Otherwise IsExtractionDone could report
            // completion from an earlier run, and the wait would end before the new assemblies are
            // processed.
            extractionDone = false;
            // The worker reads the pending list from this field rather than from a parameter. It
            // must therefore be assigned before Start, and it must not be replaced until IsExtractionDone
            // returns true.
            pendingCatalogs = toLoad;
            // The worker runs on its own thread, and this method blocks until the shared done flag
            // is set. It blocks either by polling below or through the modal dialog, which is
            // handed IsExtractionDone as its completion check. The cache dictionaries are therefore not
            // touched by the worker while extraction runs.
            System.Threading.Thread worker = new System.Threading.Thread(ExtractTypeInformation);
            // The worker is started only after both fields above are set. Its first read of
            // pendingCatalogs therefore sees this call's list.
            worker.Start();
            // Batch conversion has no dialog. The calling thread polls the flag every 200 ms, so
            // it can return up to about 200 ms after the worker finishes.
            if (AppUI.EnvIsBatchConversion) 
            {
                while (!IsExtractionDone()) 
                {
                    // Sleep(200) fixes the polling interval.
                    System.Threading.Thread.Sleep(200);
                }
            }
            else 
            {
                // The dialog receives IsExtractionDone as a delegate and is expected to close itself once it
                // returns true. ShowDialog keeps the main form modal while extraction runs.
                frmWait dialog = new frmWait(FrameworkTypeInfo.ExtractingTypeInfoCaption, FrameworkTypeInfo.ExtractingTypeInfoMessage, IsExtractionDone);
                // The owner is AppUI.MainForm, so the dialog stays in front of it while the wait
                // lasts.
                dialog.ShowDialog(AppUI.MainForm);
            }
        }
        else 
        {
            // Clearing the field when nothing was queued means the list a worker reads always
            // comes from the call that started that worker.
            pendingCatalogs = null;
        }
    }


    /// <summary>
    /// Background entry point for extraction. Every pending assembly gets _g818 before any assembly
    /// gets Copyright_LorriVik_g820. The second pass is handed the shared base member table, so it relies on all the
    /// first passes having finished.
    /// </summary>
    private void ExtractTypeInformation() 
    {
        try 
        {
            // The null and empty checks return early, and the finally block still sets the flag,
            // so any waiter is released.
            if (pendingCatalogs == null || pendingCatalogs.Count == 0) 
            {
                return;
            }
            // All first passes finish before any second pass starts. They run in the same order
            // that selection queued the catalogs.
            foreach (TypeCatalog assembly in pendingCatalogs) 
            {
                assembly._g818();
            }
            // The table is read only after every first pass has returned. It merges every active
            // catalog, not only the pending ones, and the earliest catalog wins for a shared key.
            Dictionary<string, List<IndexerInfo>> baseMembers = MembersByName;
            foreach (TypeCatalog assembly in pendingCatalogs) 
            {
                // Null is passed for the own-member table here, unlike in _g132. During background
                // extraction only the shared base table is used.
                assembly.Copyright_LorriVik_g820(baseMembers, null);
            }
        }
        finally 
        {
            // Set in the finally block, so an exception in either pass still ends the wait. The
            // exception itself is not caught here.
            extractionDone = true;
        }
    }

    /// <summary>
    /// Handed to frmWait as its completion check and polled in batch mode. It only reads the
    /// volatile flag.
    /// </summary>
    private bool IsExtractionDone() 
    {
        return extractionDone;
    }
    /// <summary>
    /// A delegate type of this name and arity is held by one of the catalogs (each catalog lists
    /// the delegate types it reads).
    /// </summary>
    internal bool IsDelegate(string typeName, int genericCount)
    {
        // Calls the same catalog method, _g94, as the base HasMethod. For the same name and count,
        // the two methods return the same answer.
        foreach (TypeCatalog catalog in catalogs)
        {
            if (catalog._g94(typeName, genericCount))
                return true;
        }
        return false;
    }

    /// <summary>
    /// A catalog records the type as a generic collection (it implements ICollection&lt;T&gt;).
    /// </summary>
    internal bool IsEnumerable(string typeName)
    {
        // The short name from GlobalMembers.GetLastMemberName is computed once and passed with the
        // full name to each catalog. The first catalog that reports true ends the search.
        string shortName = GlobalMembers.GetLastMemberName(typeName);
        foreach (TypeCatalog catalog in catalogs)
        {
            if (catalog._g92(typeName, shortName))
                return true;
        }
        return false;
    }

    /// <summary>
    /// The indexers that the catalogs hold for the type, as the records a variable's type info
    /// keeps; null when the type has none.
    /// </summary>
    internal List<IndexerRecord> GetIndexers(string typeName)
    {
        // Goes through the base GetMembersOf. That call remembers the catalog that answered for
        // this name, so later calls ask only that catalog.
        List<IndexerInfo> indexers = GetMembersOf(typeName);
        if (indexers == null)
            return null;
        List<IndexerRecord> records = new List<IndexerRecord>();
        // One record is built per IndexerInfo, with typeName and false filled in by this method.
        // The list is new on each call and has as many entries as the catalog's list.
        foreach (IndexerInfo indexer in indexers)
            records.Add(new IndexerRecord(indexer._g267, indexer._g268, indexer._g269, indexer._g272, typeName, indexer._g271, false));
        return records;
    }
}
