/*
 * Keeps a catalog of assembly wrappers and answers name, member and type questions about source
 * text by asking the active wrappers in list order until one answers. _allAssemblies holds every
 * known wrapper and _activeAssemblies the subset that lookups search. _g57 rebuilds that subset
 * from a piece of source text and, for chosen wrappers not yet loaded, runs a worker thread that
 * extracts their type data while the caller waits. Most lookups cache their answers in
 * per-question dictionaries, and several send repeat names straight to the wrapper that answered
 * first through _assemblyByName. The line-rewriting methods walk each '.' or '(' in a line and let
 * the first wrapper that claims a word edit the line in place.
 */
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;

class _g53
{
    /// <summary>
    /// _g57 returns at once unless this is true, and the assignment rewrite in the second stage of
    /// _g112 runs only when it is true. It is set by the constructor and not changed anywhere in
    /// this class.
    /// </summary>
    private bool _fullMode;
    /// <summary>
    /// Wrappers queued by _g57 for extraction. It is written on the calling thread just before the
    /// worker starts and read by ExtractTypeInformation on the worker. It is set to null when _g57
    /// finds nothing to load.
    /// </summary>
    private List<_g1818> _pendingAssemblies;
    /// <summary>
    /// Completion flag read through _g58. _g57 clears it before starting the worker, and the worker
    /// sets it in a finally block, so a failing extraction still ends the wait.
    /// </summary>
    private bool _extractionDone;
    /// <summary>
    /// Every wrapper known to this catalog. _g61 is the only method here that appends to it, and it
    /// never adds a duplicate. _g57 walks it in order, so its order decides the order of
    /// _activeAssemblies after a rebuild.
    /// </summary>
    private List<_g1818> _allAssemblies = new List<_g1818>();
    /// <summary>
    /// Subset that every lookup searches, in order. For lookups that stop at the first answer, an
    /// earlier wrapper hides a later one that would answer the same name.
    /// </summary>
    private List<_g1818> _activeAssemblies = new List<_g1818>();
    /// <summary>
    /// Answers of both overloads of the type check near the end. The key is the resolved name when
    /// _g903._g938 returns one, otherwise the name as given; kind is not part of the key.
    /// </summary>
    private Dictionary<string, bool> _typeCache = new Dictionary<string, bool>();
    /// <summary>
    /// Shared by _g81 and _g82. Whichever of the two sees a name first fixes the answer the other
    /// returns for that name, until the reset method after _g59 clears the caches.
    /// </summary>
    private Dictionary<string, bool> _memberCache = new Dictionary<string, bool>();
    /// <summary>
    /// Shared in the same way by _g84 and the method that follows it.
    /// </summary>
    private Dictionary<string, bool> _otherMemberCache = new Dictionary<string, bool>();
    /// <summary>
    /// Texts found by _g106, keyed as kind, colon, name. Misses are stored as empty strings, so
    /// they are not searched again either.
    /// </summary>
    private Dictionary<string, string> _textCache = new Dictionary<string, string>();
    /// <summary>
    /// Answers of _g87 by name, storing false as well as true.
    /// </summary>
    private Dictionary<string, bool> _flagCache = new Dictionary<string, bool>();
    /// <summary>
    /// Maps a name to the wrapper that answered it first in _g73, _g82, the method after _g84,
    /// _g107 or _g108. All five read and write this one map, so a name first found by one of them
    /// is afterwards sent only to that wrapper by the others. Neither clearing method in this class
    /// empties it.
    /// </summary>
    private Dictionary<string, _g1818> _assemblyByName = new Dictionary<string, _g1818>();
    /// <summary>
    /// Results of _g118 keyed by the text as it was passed in. A null value records text that no
    /// wrapper resolved.
    /// </summary>
    private Dictionary<string, _g1318> _memberInfoCache = new Dictionary<string, _g1318>();
    /// <summary>
    /// Fixed option set handed to _g506._g511 in the assignment rewrite of _g112. It is built once
    /// per catalog with constant arguments and not changed here.
    /// </summary>
    private _g498 _options = new _g498(true, false, false, false, 0, 0, false);

    /// <summary>
    /// Only records the mode. Both lists start empty; _g61 adds to them directly, while _g54 hands
    /// them to the shared static helper class.
    /// </summary>
    internal _g53(bool fullMode) 
    {
        _fullMode = fullMode;
    }

    internal void _g54() 
    {
        // Passes both list objects to the shared static helper class. Lists are reference types,
        // so the helper works on the same lists that every lookup here reads.
        Copyright_LorriVik_g230._g54(_allAssemblies, _activeAssemblies);
    }

    internal void Copyright_LorriVik_g55() 
    {
        // Passes only the active list to the shared static helper class.
        Copyright_LorriVik_g230.Copyright_LorriVik_g55(_activeAssemblies);
    }

    /// <summary>
    /// Returns null for a name not yet tied to a wrapper. Callers treat null as "search every
    /// active wrapper" and a non-null result as "ask only this one".
    /// </summary>
    private _g1818 FindCachedAssembly(string name) 
    {
        if (_assemblyByName.ContainsKey(name))
        {
            return _assemblyByName[name];
        }
        return null;
    }

    private void CacheAssembly(string name, _g1818 assembly) 
    {
        // Keeps the first wrapper recorded for a name. A later call with the same name leaves the
        // entry as it is instead of throwing, as Dictionary.Add would on a duplicate key.
        if (!_assemblyByName.ContainsKey(name))
            _assemblyByName.Add(name, assembly);
    }

    /// <summary>
    /// Decides whether the source mentions any of the namespaces, using plain substring search. The
    /// full-name pass runs only when the source contains "System." anywhere. The second pass serves
    /// Visual Basic code that imports System and then writes names without that prefix. Substring
    /// matching means "System.Data" also matches "System.Data.Linq" and any longer name that starts
    /// with it.
    /// </summary>
    private bool ReferencesNamespace(string sourceCode, List<string> namespaces, bool hasSystemPrefix, bool importsSystem) 
    {
        if (hasSystemPrefix) 
        {
            foreach (string name in namespaces) 
            {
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
                // For a namespace that _g1228._g1232 accepts against the "System." prefix, the
                // prefix is cut off and a dot is added. For example, "System.IO.Packaging" becomes
                // "IO.Packaging.", so a line with "IO.Packaging.Package" counts as a reference.
                // Because of the added dot, the shortened name must be followed by a dot to match.
                if (_g1228._g1232(name, "System.") && sourceCode.Contains(name.Substring("System.".Length) + ".")) 
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Assemblies that _g57 keeps whenever it detects from source, whatever the source says,
    /// alongside System.Core.
    /// </summary>
    readonly static HashSet<string> _commonFrameworkAssemblies = new HashSet<string>() {"System.Configuration", "System.Data", "System.Drawing", "System.Web", "System.Xml"};
    /// <summary>
    /// Assemblies that _g57 adds when source detection is off and web defaults are requested.
    /// </summary>
    readonly static HashSet<string> _webFrameworkAssemblies = new HashSet<string>() {"System.Configuration", "System.Data", "System.Drawing", "System.EnterpriseServices", "System.Web", "System.Web.Mobile", "System.Web.Services", "System.Xml"};

    /// <summary>
    /// Rebuilds _activeAssemblies for the given source text and loads type data for newly chosen
    /// wrappers. mscorlib and System are always kept. With detectFromSource, each other wrapper is
    /// kept by its namespace rules. Without it, the web set or the _g1182._g1191 check decides.
    /// Outside full mode nothing happens and the previous active list stays as it was.
    /// </summary>
    internal void _g57(bool detectFromSource, string sourceCode, bool includeWebDefaults) 
    {
        if (!_fullMode) 
        {
            return;
        }
        // Computed once and passed to every namespace check. When the source has no "System."
        // anywhere, full-name matching is skipped for every assembly.
        bool hasSystemPrefix = sourceCode.Contains("System.");
        // Clearing first means a wrapper chosen for earlier source but not for this source drops
        // out of the lookups. The caches are not cleared here, so answers from the earlier active
        // set remain until a clearing method runs.
        _activeAssemblies.Clear();
        // Collects wrappers that still need extraction. It stays empty when every chosen wrapper
        // is already loaded.
        List<_g1818> toLoad = new List<_g1818>();
        foreach (_g1818 assembly in _allAssemblies) 
        {
            // These two are added without the load check used below, so this method never queues
            // them for extraction.
            if (assembly.Copyright_LorriVik_g720 == "mscorlib" || assembly.Copyright_LorriVik_g720 == "System") 
            {
                _activeAssemblies.Add(assembly);
            }
            else if (detectFromSource) 
            {
                bool include = false;
                // System.Core and the common set are kept before any test on the text, so even
                // source with no '.' keeps them.
                if (assembly.Copyright_LorriVik_g720 == "System.Core") 
                {
                    include = true;
                }
                else if (_commonFrameworkAssemblies.Contains(assembly.Copyright_LorriVik_g720)) 
                {
                    include = true;
                }
                else if (_g1228._g1236(sourceCode, '.') != -1) 
                {
                    // Namespace rules apply only when the source contains a '.'; when the search
                    // returns -1, only the unconditional entries above are kept. The text after
                    // "Imports System" comes from _g1238._g1243, so the import test needs exactly
                    // that sequence.
                    bool importsSystem = sourceCode.Contains("Imports System" + _g1238._g1243);
                    // Each case names one assembly and the namespaces whose mention pulls it in.
                    // An assembly with no case is left out when detection is on.
                    switch (assembly.Copyright_LorriVik_g720) 
                    {
                        case "Microsoft.VisualBasic.Compatibility":
                            if (sourceCode.Contains("Microsoft.VisualBasic.Compatibility.VB6")) 
                            {
                                include = true;
                            }

                            break;
                        case "PresentationCore":
                            // A static flag on the shared helper class puts PresentationCore,
                            // PresentationFramework and WindowsBase in regardless of the source
                            // text.
                            if (Copyright_LorriVik_g230.Copyright_LorriVik_g285) 
                            {
                                include = true;
                            }
                            else if (ReferencesNamespace(sourceCode, new List<string>() {"System.IO.Packaging"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        // Besides System.ComponentModel, any occurrence of "Microsoft.Win32" keeps
                        // this assembly. Only namespace text is checked, so source that uses
                        // System.ComponentModel without any WPF code still keeps it.
                        case "PresentationFramework":
                            if (Copyright_LorriVik_g230.Copyright_LorriVik_g285) 
                            {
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.AddIn"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        // Also kept when the source contains "Microsoft.VisualBasic.Activities",
                        // matched as plain text.
                        case "System.Activities":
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
                            // Any one of the three namespaces is enough. Since matching is by
                            // substring, "System.Activities.Presentation" also covers text naming
                            // longer namespaces that start with it.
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
                            // System.Diagnostics is a broad namespace, so most source that
                            // mentions diagnostics keeps this assembly too.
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Data"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Data.Entity":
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Xml.Xsl.Runtime"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Deployment":
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Deployment.Application"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Design":
                            // Kept for any of the listed design namespaces, spread over several
                            // areas of the framework.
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Security.Cryptography", "System.Security.Permissions"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel":
                            // System.IO and System.Collections.Generic are very common, so almost
                            // any source that names them with the full prefix keeps ServiceModel.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Collections.Generic", "System.IO", "System.ServiceModel"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Activation":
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel.Routing", "System.ServiceModel.Dispatcher"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.ServiceModel.Web":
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
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Web"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Web.ApplicationServices":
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
                            // Ten namespaces are tried in order, and the first one found ends the
                            // search.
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
                            // System.Resources alone is enough to keep the Windows Forms assembly.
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
                            // Mentions of System.Activities also keep the workflow runtime.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Activities", "System.Workflow.Runtime"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.WorkflowServices":
                            // Kept for any of the service, workflow activity or hosting
                            // namespaces.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.ServiceModel", "System.Workflow.Activities", "System.Workflow.Runtime.Hosting"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        case "System.Xaml":
                            // System.Windows.Markup as well as System.Xaml pulls this assembly in.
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
                            // Schema and XPath namespaces also keep System.Xml.Linq.
                            if (ReferencesNamespace(sourceCode, new List<string>() {"System.Xml.Linq", "System.Xml.Schema", "System.Xml.XPath"}, hasSystemPrefix, importsSystem)) 
                            {
                                include = true;
                            }

                            break;
                        // Forced in by the same static flag as the other WPF assemblies; otherwise
                        // any of a long list of common namespaces keeps it. Because System.IO and
                        // System.ComponentModel are on that list, source naming them with the full
                        // prefix keeps WindowsBase.
                        case "WindowsBase":
                            if (Copyright_LorriVik_g230.Copyright_LorriVik_g285) 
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
                // Only wrappers whose _g719 is false are queued. Each receives, through _g717, the
                // shared helper's _g244 result for its own _g721 before the worker starts, so that
                // value is in place when extraction runs.
                if (include) 
                {
                    _activeAssemblies.Add(assembly);
                    if (!assembly._g719) 
                    {
                        toLoad.Add(assembly);
                        assembly._g717(Copyright_LorriVik_g230._g244(assembly._g721));
                    }
                }
            }
            else if (includeWebDefaults && _webFrameworkAssemblies.Contains(assembly.Copyright_LorriVik_g720)) 
            {
                // Reached only when source detection is off. The web set is added, and unloaded
                // wrappers are queued the same way as above.
                _activeAssemblies.Add(assembly);
                if (!assembly._g719) 
                {
                    toLoad.Add(assembly);
                    assembly._g717(Copyright_LorriVik_g230._g244(assembly._g721));
                }
            }
            else if (_g1182._g1191(assembly.Copyright_LorriVik_g720)) 
            {
                // Last fallback when detection is off and the web set does not apply. The wrapper
                // is kept when _g1182._g1191 accepts its name.
                _activeAssemblies.Add(assembly);
                if (!assembly._g719) 
                {
                    toLoad.Add(assembly);
                    assembly._g717(Copyright_LorriVik_g230._g244(assembly._g721));
                }
            }
        }

        // toLoad is created above and never null here; the Count test alone decides whether a
        // worker starts.
        if (toLoad != null && toLoad.Count > 0) 
        {
            // Cleared before the worker starts so a true left from an earlier run cannot end this
            // wait early. _pendingAssemblies is set before Start, so the worker sees this run's
            // list.
            _extractionDone = false;
            _pendingAssemblies = toLoad;
            // Extraction runs off the calling thread, and this method then waits for it in one of
            // the two ways below.
            System.Threading.Thread worker = new System.Threading.Thread(ExtractTypeInformation);
            worker.Start();
            // When the AppUI flag is set, the caller blocks and checks the flag every 200 ms, so
            // _g57 returns only after extraction is done. Otherwise a modal dialog owned by the
            // main form is shown, with _g58 as its callback.
            if (AppUI.Copyright_LorriVik_g955) 
            {
                while (!_g58()) 
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
            else 
            {
                _g397 dialog = new _g397("Extracting .NET Framework Type Information...", "Please wait for the extraction of .NET framework type information", _g58);
                dialog.ShowDialog(AppUI.MainForm);
            }
        }
        else 
        {
            // Nothing was queued, so no worker starts and the pending list is dropped.
            _pendingAssemblies = null;
        }
    }

    /// <summary>
    /// Worker body. All pending wrappers finish _g724 before any starts _g726, the same two-pass
    /// order as _g62 followed by _g63. Here null is passed where _g63 passes this catalog's merged
    /// table, and the first argument is the member table of the shared helper.
    /// </summary>
    private void ExtractTypeInformation() 
    {
        try 
        {
            // A null or empty list returns at once; the finally block still marks the run done, so
            // a waiting caller is released.
            if (_pendingAssemblies == null || _pendingAssemblies.Count == 0) 
            {
                return;
            }
            foreach (_g1818 assembly in _pendingAssemblies) 
            {
                assembly._g724();
            }
            Dictionary<string, List<_g202>> baseMembers = Copyright_LorriVik_g230._g233._g64;
            foreach (_g1818 assembly in _pendingAssemblies) 
            {
                assembly._g726(baseMembers, null);
            }
        }
        finally 
        {
            // Set on every exit, normal or by exception, because both the polling loop and the
            // dialog wait for it.
            _extractionDone = true;
        }
    }

    /// <summary>
    /// Completion test used by the polling loop and the wait dialog in _g57. It only reads the flag
    /// that the worker sets.
    /// </summary>
    internal bool _g58() 
    {
        return _extractionDone;
    }

    /// <summary>
    /// Clears only the results of _g118; every other cache, and _assemblyByName, is kept.
    /// </summary>
    internal void _g59() 
    {
        _memberInfoCache.Clear();
    }

    /// <summary>
    /// Clears the five name caches so the next lookups ask the wrappers again. _memberInfoCache and
    /// _assemblyByName are not touched here.
    /// </summary>
    internal void Copyright_LorriVik_g60() 
    {
        _typeCache.Clear();
        _memberCache.Clear();
        _otherMemberCache.Clear();
        _textCache.Clear();
        _flagCache.Clear();
    }

    /// <summary>
    /// Builds a wrapper from a file path. Only when its constructor reports it loaded is it added
    /// to both lists, each at most once by List.Contains equality. A new wrapper goes to the end of
    /// the active list, so earlier wrappers still answer first. Returns false and changes nothing
    /// when loading fails.
    /// </summary>
    internal bool _g61(string path, bool option) 
    {
        bool loaded;
        _g1818 assembly = new _g1818(path, option, out loaded);
        if (loaded && assembly != null) 
        {
            if (!_allAssemblies.Contains(assembly)) 
            {
                _allAssemblies.Add(assembly);
            }
            if (!_activeAssemblies.Contains(assembly)) 
            {
                _activeAssemblies.Add(assembly);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// First pass over the active wrappers. ExtractTypeInformation runs the same pass before its
    /// second pass, just as _g63 follows this method.
    /// </summary>
    internal void _g62() 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            assembly._g724();
        }
    }

    /// <summary>
    /// Second pass over the active wrappers. Each one receives the shared helper's member table and
    /// this catalog's merged table.
    /// </summary>
    internal void _g63() 
    {
        Dictionary<string, List<_g202>> baseMembers = Copyright_LorriVik_g230._g233._g64;
        // The merged table is built once here, before the loop, so every wrapper receives the same
        // dictionary object.
        Dictionary<string, List<_g202>> ownMembers = _g64;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            assembly._g726(baseMembers, ownMembers);
        }
    }

    /// <summary>
    /// Merges the member tables of the active wrappers into a new dictionary on every read. For a
    /// key held by several wrappers, the first in list order wins and later ones are skipped. For
    /// example, if the first and third wrappers both have key K, K maps to the first wrapper's
    /// list.
    /// </summary>
    internal Dictionary<string, List<_g202>> _g64 
    {
        get 
        {
            Dictionary<string, List<_g202>> result = new Dictionary<string, List<_g202>>();
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                // Each wrapper's _g64 is read once for its keys and again for each key that is
                // added.
                foreach (string key in assembly._g64.Keys) 
                {
                    if (!result.ContainsKey(key)) 
                    {
                        result.Add(key, assembly._g64[key]);
                    }
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Walks each '.' in the line and offers the word after it to the active wrappers. The first
    /// wrapper that returns true handles that word, and the rest are skipped for it. The line is
    /// passed by reference and may be rewritten, and each new search starts from the current
    /// position in the current line.
    /// </summary>
    internal void Copyright_LorriVik_g70(ref string line, bool optionA, bool optionB, string context) 
    {
        // A line without any dot has nothing to offer, so the method returns before scanning.
        if (_g1228._g1236(line, '.') == -1) 
        {
            return;
        }
        int position = -1;
        while ((position = _g1238._g1274(line, '.', position + 1)) > -1) 
        {
            // A dot at the very end has no word after it, so the scan ends there.
            if (position == line.Length - 1) 
            {
                return;
            }
            // _g446._g454 takes the word that starts right after the dot.
            string word = _g446._g454(line.Substring(position + 1));
            if (word.Length == 0) 
            {
                // An empty word leaves the position alone; the next search still starts one past
                // the dot, so the loop moves on.
                continue;
            }
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly.Copyright_LorriVik_g70(ref line, optionA, optionB, context, word, position + 1)) 
                {
                    break;
                }
            }
            // Moves past the word, so the next search starts at the dot's index plus the word's
            // length. For "a.Foo.Bar", the dot at 1 gives "Foo", the next search starts at 4 and
            // finds the dot at 5.
            position += word.Length - 1;
        }
    }

    /// <summary>
    /// True as soon as any active wrapper answers for the name and qualifier. False when none does,
    /// including when the active list is empty. Nothing is cached.
    /// </summary>
    internal bool _g71(string name, string qualifier) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g71(name, qualifier)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first non-null list in active order, or null.
    /// </summary>
    internal List<_g202> _g72(string name, string qualifier) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            List<_g202> members = assembly._g72(name, qualifier);
            if (members != null) 
            {
                return members;
            }
        }
        return null;
    }

    /// <summary>
    /// Uses _assemblyByName. A name seen before goes only to its recorded wrapper, and a null
    /// answer from that wrapper returns null without trying the others. A first-time name scans the
    /// active list and records the wrapper that answers.
    /// </summary>
    internal List<_g202> _g73(string name) 
    {
        _g1818 cached = FindCachedAssembly(name);
        if (cached != null) 
        {
            List<_g202> members = cached._g73(name);
            if (members != null) 
            {
                return members;
            }
        }
        else 
        {
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                List<_g202> found = assembly._g73(name);
                if (found != null) 
                {
                    // Recorded only on success, so a name no wrapper knows is scanned again on
                    // every call.
                    CacheAssembly(name, assembly);
                    return found;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Checks whether dotted text has a qualifier that some wrapper knows. The expression read from
    /// the start of the text by _g844 must be followed by nothing or by '|'. The part before its
    /// last dot, passed through _g844._g863, must then pass the name check below. Any failed step
    /// returns false.
    /// </summary>
    internal bool _g79(string text) 
    {
        if (_g1228._g1236(text, '.') == -1) 
        {
            return false;
        }
        // The expression is trimmed, so leading or trailing spaces also make it shorter than the
        // text and lead to the '|' test.
        string expression = _g844.Copyright_LorriVik_g880(text, -1, _g843.None).Trim();
        if (expression.Length == 0) 
        {
            return false;
        }
        // The expression ended before the text did. The text is accepted only if the character
        // right after the expression, read through _g1238._g1288, is '|'.
        if (expression.Length < text.Length) 
        {
            int end = expression.Length;
            char next = _g1238._g1288(text, end);
            if (next != '|') 
            {
                return false;
            }
        }
        // The qualifier is everything before the final dot. For "A.B.C" it is "A.B" before _g863
        // runs.
        int lastDot = _g1228._g1237(expression, '.');
        if (lastDot == -1) 
        {
            return false;
        }
        string qualifier = _g844._g863(expression.Substring(0, lastDot));
        // A qualifier that becomes empty after _g863 cannot name anything, so it returns false.
        if (qualifier.Length == 0) 
        {
            return false;
        }
        if (Copyright_LorriVik_g80(qualifier)) 
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when any active wrapper accepts the name. No caching, unlike the member checks that
    /// follow.
    /// </summary>
    internal bool Copyright_LorriVik_g80(string name) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly.Copyright_LorriVik_g80(name)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cache key is the full name. The short form from _g844._g863 is passed alongside so a
    /// wrapper can match either one. The answer, true or false, is stored once a wrapper answers or
    /// the whole list has been tried.
    /// </summary>
    internal bool _g81(string name) 
    {
        bool cachedResult;
        if (_memberCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        string shortName = _g844._g863(name);
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g81(name, shortName)) 
            {
                _memberCache.Add(name, true);
                return true;
            }
        }
        _memberCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Checks _memberCache first, then the wrapper recorded in _assemblyByName. A false from the
    /// recorded wrapper is cached as false without trying the others. Because the cache is shared
    /// with _g81, a result stored by _g81 for a name is returned here as well.
    /// </summary>
    internal bool _g82(string name) 
    {
        bool cachedResult;
        if (_memberCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        _g1818 cached = FindCachedAssembly(name);
        if (cached != null) 
        {
            if (cached._g82(name)) 
            {
                _memberCache.Add(name, true);
                return true;
            }
        }
        else 
        {
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly._g82(name)) 
                {
                    _memberCache.Add(name, true);
                    CacheAssembly(name, assembly);
                    return true;
                }
            }
        }
        // Reached both when no wrapper answered and when the recorded wrapper said no. Either way
        // false is cached, and later calls skip the search.
        _memberCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Same scheme as _g81, but it uses _otherMemberCache, which the next method shares.
    /// </summary>
    internal bool _g84(string name) 
    {
        bool cachedResult;
        if (_otherMemberCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        string shortName = _g844._g863(name);
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g84(name, shortName)) 
            {
                _otherMemberCache.Add(name, true);
                return true;
            }
        }
        _otherMemberCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Same scheme as _g82, using _otherMemberCache and _assemblyByName.
    /// </summary>
    internal bool Copyright_LorriVik_g85(string name) 
    {
        bool cachedResult;
        if (_otherMemberCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        _g1818 cached = FindCachedAssembly(name);
        if (cached != null) 
        {
            if (cached.Copyright_LorriVik_g85(name)) 
            {
                _otherMemberCache.Add(name, true);
                return true;
            }
        }
        else 
        {
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly.Copyright_LorriVik_g85(name)) 
                {
                    _otherMemberCache.Add(name, true);
                    CacheAssembly(name, assembly);
                    return true;
                }
            }
        }
        _otherMemberCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Returns the first non-null set in active order; kind is passed through unchanged and nothing
    /// is cached.
    /// </summary>
    internal HashSet<_g708> _g86(string name, int kind) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            HashSet<_g708> found = assembly._g86(name, kind);
            if (found != null) 
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Same caching as _g81, on _flagCache, with the short name from _g844._g863 passed alongside.
    /// </summary>
    internal bool _g87(string name) 
    {
        bool cachedResult;
        if (_flagCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        string shortName = _g844._g863(name);
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g87(name, shortName)) 
            {
                _flagCache.Add(name, true);
                return true;
            }
        }
        _flagCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// First non-null result in active order, or null; not cached.
    /// </summary>
    internal _g1809 _g88(string name, int kind) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            _g1809 found = assembly._g88(name, kind);
            if (found != null) 
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// True at the first wrapper that answers; not cached.
    /// </summary>
    internal bool _g89(string name, int kind) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g89(name, kind)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An empty string from a wrapper means not found. The first non-empty text wins, and "" means
    /// no wrapper had one. Nothing is cached, unlike _g106.
    /// </summary>
    internal string Copyright_LorriVik_g90(string name, string key) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            string found = assembly.Copyright_LorriVik_g90(name, key);
            if (found.Length > 0) 
            {
                return found;
            }
        }
        return "";
    }

    /// <summary>
    /// The line must contain both '(' and '.'. Unlike the word walkers, every active wrapper gets
    /// the line in turn, and each sees the changes made by the ones before it.
    /// </summary>
    internal void _g98(ref string line, bool option, string context) 
    {
        if (_g1228._g1236(line, '(') == -1) 
        {
            return;
        }
        if (_g1228._g1236(line, '.') == -1) 
        {
            return;
        }
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            assembly._g98(ref line, option, context);
        }
    }

    /// <summary>
    /// _g506._g512 splits the text into a member name and a qualifier, and it may rewrite the text,
    /// which the wrappers then receive. A failed parse, an empty member name or a set flag all
    /// return false before any wrapper is asked.
    /// </summary>
    internal bool _g103(string text) 
    {
        string memberName;
        bool valid;
        string qualifier;
        bool flag;
        _g506._g512(ref text, out memberName, out qualifier, out valid, out flag);
        if (!valid || memberName.Length == 0) 
        {
            return false;
        }
        if (flag) 
        {
            return false;
        }
        // resolved is passed by reference to each wrapper in turn, so a value one wrapper sets
        // reaches the next.
        string resolved = null;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g103(text, qualifier, ref resolved, memberName)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same parse and checks as _g103. result is false when the method returns before the loop.
    /// After the loop it holds the value written by the last wrapper asked, which is the one that
    /// returned true when the method returns true.
    /// </summary>
    internal bool _g104(string text, out bool result) 
    {
        result = false;
        string memberName;
        bool valid;
        string qualifier;
        bool flag;
        _g506._g512(ref text, out memberName, out qualifier, out valid, out flag);
        if (!valid || memberName.Length == 0) 
        {
            return false;
        }
        if (flag) 
        {
            return false;
        }
        string resolved = null;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g104(text, qualifier, ref resolved, memberName, out result)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A name with no text is cached as an empty string, so later calls return "" without searching
    /// again. The cache is keyed on both kind and name.
    /// </summary>
    internal string _g106(string name, int kind) 
    {
        string cachedText;
        // For kind 2 and name "Foo" the key is "2:Foo", so the same name asked with another kind
        // is cached separately.
        string cacheKey = kind.ToString() + ":" + name;
        if (_textCache.TryGetValue(cacheKey, out cachedText)) 
        {
            return cachedText;
        }
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            string found = assembly._g106(name, kind);
            if (found.Length > 0) 
            {
                _textCache.Add(cacheKey, found);
                return found;
            }
        }
        _textCache.Add(cacheKey, "");
        return "";
    }

    /// <summary>
    /// Same routing as _g73: a recorded wrapper is the only one asked. When nothing answers, values
    /// is set to null, replacing whatever the failed calls wrote.
    /// </summary>
    internal bool _g107(string name, int kind, out List<string> values) 
    {
        _g1818 cached = FindCachedAssembly(name);
        if (cached != null) 
        {
            if (cached._g107(name, kind, out values)) 
            {
                return true;
            }
        }
        else 
        {
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly._g107(name, kind, out values)) 
                {
                    CacheAssembly(name, assembly);
                    return true;
                }
            }
        }
        values = null;
        return false;
    }

    /// <summary>
    /// Same routing and failure handling as _g107, returning entries instead of strings.
    /// </summary>
    internal bool _g108(string name, int kind, out List<_g757> entries) 
    {
        _g1818 cached = FindCachedAssembly(name);
        if (cached != null) 
        {
            if (cached._g108(name, kind, out entries)) 
            {
                return true;
            }
        }
        else 
        {
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly._g108(name, kind, out entries)) 
                {
                    CacheAssembly(name, assembly);
                    return true;
                }
            }
        }
        entries = null;
        return false;
    }

    /// <summary>
    /// Same dot walk as the first walker above, but each wrapper's handler for this pass decides.
    /// The first that returns true stops the inner loop for that word.
    /// </summary>
    internal void Copyright_LorriVik_g110(ref string line, bool option, string context) 
    {
        if (_g1228._g1236(line, '.') == -1) 
        {
            return;
        }
        int position = -1;
        while ((position = _g1238._g1274(line, '.', position + 1)) > -1) 
        {
            if (position == line.Length - 1) 
            {
                return;
            }
            string word = _g446._g454(line.Substring(position + 1));
            if (word.Length == 0) 
            {
                continue;
            }
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly.Copyright_LorriVik_g110(ref line, option, context, word, position + 1)) 
                {
                    break;
                }
            }
            position += word.Length - 1;
        }
    }

    /// <summary>
    /// Runs up to three scans over the line. When it contains '(', first the word before each '('
    /// and then the name before each '.' are offered to each wrapper's _g1819. Afterwards, when the
    /// line contains '.', the word after each dot goes to each wrapper's _g111. Each scan reads the
    /// current line, so edits from one scan are seen by the next.
    /// </summary>
    internal void _g111(ref string line, bool option, string context) 
    {
        if (_g1228._g1236(line, '(') > -1) 
        {
            int parenPosition = -1;
            while ((parenPosition = _g1238._g1274(line, '(', parenPosition + 1)) > -1) 
            {
                // _g446._g451 takes the word that ends right before the paren, and the
                // start-position helper on _g1228 then finds where it begins. Words at which
                // _g446._g453 returns false are skipped.
                string word = _g446._g451(line.Substring(0, parenPosition));
                if (word.Length == 0) 
                {
                    continue;
                }
                int wordStart = _g1228.Copyright_LorriVik_g1235(line, word, parenPosition);
                if (!_g446._g453(line, wordStart)) 
                {
                    continue;
                }
                foreach (_g1818 assembly in _activeAssemblies) 
                {
                    if (assembly._g1819(ref line, context, option, word, wordStart)) 
                    {
                        break;
                    }
                }
            }
            int dotPosition = -1;
            while ((dotPosition = _g1238._g1274(line, '.', dotPosition + 1)) > -1) 
            {
                // Same idea for dots: the name that ends at each '.', with no _g453 test this
                // time.
                string prefix = _g446._g451(line.Substring(0, dotPosition));
                if (prefix.Length == 0) 
                {
                    continue;
                }
                int prefixStart = _g1228.Copyright_LorriVik_g1235(line, prefix, dotPosition);
                foreach (_g1818 assembly in _activeAssemblies) 
                {
                    if (assembly._g1819(ref line, context, option, prefix, prefixStart)) 
                    {
                        break;
                    }
                }
            }
        }
        if (_g1228._g1236(line, '.') > -1) 
        {
            int position = -1;
            while ((position = _g1238._g1274(line, '.', position + 1)) > -1) 
            {
                // A trailing dot ends the whole method, since this is the last scan.
                if (position == line.Length - 1) 
                {
                    return;
                }
                string word = _g446._g454(line.Substring(position + 1));
                if (word.Length == 0) 
                {
                    continue;
                }
                foreach (_g1818 assembly in _activeAssemblies) 
                {
                    if (assembly._g111(ref line, option, context, word, position + 1)) 
                    {
                        break;
                    }
                }
                // Same skip past the word as in the first dot walker.
                position += word.Length - 1;
            }
        }
    }

    /// <summary>
    /// Works in two stages. First comes the dot walk over the line. Then, in full mode and only for
    /// lines with '=', keywords from the shared helper's list are rewritten. The first stage breaks
    /// rather than returns on a trailing dot, so the second stage still runs.
    /// </summary>
    internal void _g112(ref string line, bool option, string context) 
    {
        if (_g1228._g1236(line, '.') > -1) 
        {
            int position = -1;
            while ((position = _g1238._g1274(line, '.', position + 1)) > -1) 
            {
                if (position == line.Length - 1) 
                {
                    break;
                }
                string word = _g446._g454(line.Substring(position + 1));
                if (word.Length == 0) 
                {
                    continue;
                }
                foreach (_g1818 assembly in _activeAssemblies) 
                {
                    if (assembly._g112(ref line, option, context, word, position + 1)) 
                    {
                        break;
                    }
                }
                position += word.Length - 1;
            }
        }
        if (_fullMode && _g1228._g1236(line, '=') > -1) 
        {
            // Each keyword occurrence at which _g446._g453 holds gets a qualifier from
            // _g844._g897. When _g506._g511 returns false for it, the range from the qualifier's
            // start to the end found by _g1101._g1158 is replaced, through _g1083._g1093, with the
            // qualifier, a dot and the keyword.
            foreach (string keyword in Copyright_LorriVik_g230._g234) 
            {
                int index = -1;
                while ((index = _g1238._g1274(line, keyword, index + 1)) > -1) 
                {
                    if (_g446._g453(line, index)) 
                    {
                        string qualifier = _g844._g897(line, index);
                        // Inside this branch _fullMode is true, so the cast always passes 2.
                        if (!_g506._g511(line, index, keyword, qualifier, false, false, option, (Copyright_LorriVik_g505) (_fullMode ? 2 : 1), _g1317.Global, _options, false)) 
                        {
                            int start = _g1228.Copyright_LorriVik_g1235(line, qualifier, index);
                            string unused;
                            int end = _g1101._g1158(line, keyword, index, false, out unused);
                            // An end of -1 means no range was found, and the line is left as it
                            // is.
                            if (end > -1) 
                            {
                                int oldStart = start;
                                _g1083._g1093(ref line, qualifier + "." + keyword, ref start, ref end);
                                // _g1093 moves start by reference, and the same shift is added to
                                // index so the next search from index + 1 lines up with the
                                // rewritten line.
                                index += start - oldStart;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dot walk for lines that contain both '(' and '.'. output, names and level are passed to each
    /// wrapper. changed is passed by reference, so a wrapper can set it for the caller.
    /// </summary>
    internal void _g113(ref string line, StringBuilder output, List<string> names, int level, bool option, string context, ref bool changed, bool flag) 
    {
        if (_g1228._g1236(line, '(') == -1 || _g1228._g1236(line, '.') == -1) 
        {
            return;
        }
        int position = -1;
        while ((position = _g1238._g1274(line, '.', position + 1)) > -1) 
        {
            if (position == line.Length - 1) 
            {
                return;
            }
            string word = _g446._g454(line.Substring(position + 1));
            if (word.Length == 0) 
            {
                continue;
            }
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly._g113(ref line, output, names, level, option, context, word, position + 1, ref changed, flag)) 
                {
                    break;
                }
            }
            position += word.Length - 1;
        }
    }

    /// <summary>
    /// Offers the word before each '(' to the wrappers, and the first that returns true handles it.
    /// The line must also pass the _g1238 search for _g2057._g2177, or nothing happens.
    /// </summary>
    internal void _g114(ref string line, StringBuilder output, List<string> names, int level, bool option, string context, ref bool changed, bool flag) 
    {
        if (_g1228._g1236(line, '(') == -1) 
        {
            return;
        }
        if (_g1238.Copyright_LorriVik_g1275(line, _g2057._g2177, 0, false, true) == -1) 
        {
            return;
        }
        int position = -1;
        while ((position = _g1238._g1274(line, '(', position + 1)) > -1) 
        {
            string word = _g446._g451(line.Substring(0, position));
            if (word.Length == 0) 
            {
                continue;
            }
            int wordStart = _g1228.Copyright_LorriVik_g1235(line, word, position);
            // Index 0 means nothing comes before the word, so a call at the very start of the line
            // is never offered to the wrappers.
            if (wordStart == 0) 
            {
                continue;
            }
            // Applies when _g446._g453 is false at the word, the word passes the helper-class test
            // next in the condition, and only whitespace comes before it; the listed control words
            // are then skipped. Inside a switch, continue goes to the next '(' of the while loop.
            // Any other word falls out of the switch and reaches the wrappers.
            if (!_g446._g453(line, wordStart) && Copyright_LorriVik_g465._g477(word) && line.Substring(0, wordStart).Trim().Length == 0) 
            {
                switch (word) 
                {
                    case "if":
                        continue;
                    case "while":
                        continue;
                    case "for":
                        continue;
                    case "foreach":
                        continue;
                    case "typeof":
                        continue;
                    case "await":
                        continue;
                    case "using":
                        continue;
                }
            }
            foreach (_g1818 assembly in _activeAssemblies) 
            {
                if (assembly._g114(ref line, output, names, level, option, context, word, wordStart, ref changed, flag)) 
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Empty text and text without '.' return false before parsing. Unlike _g103, the flag from the
    /// parse does not stop the search; it is handed to each wrapper.
    /// </summary>
    internal bool _g116(string text) 
    {
        if (text.Length == 0) 
        {
            return false;
        }
        if (_g1228._g1236(text, '.') == -1) 
        {
            return false;
        }
        string memberName;
        bool valid;
        string qualifier;
        bool flag;
        _g506._g512(ref text, out memberName, out qualifier, out valid, out flag);
        if (!valid || memberName.Length == 0) 
        {
            return false;
        }
        string resolved = null;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g116(text, qualifier, memberName, ref resolved, flag)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stops at the first wrapper that returns true. Nothing tells the caller whether any wrapper
    /// did.
    /// </summary>
    internal void _g117(string name, string first, string second) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g117(name, first, second)) 
            {
                return;
            }
        }
    }

    /// <summary>
    /// The cache key is the text as given, before _g512 may rewrite it. A hit holding null means an
    /// earlier search failed, so it returns false with empty strings. A hit holding data copies its
    /// three strings out.
    /// </summary>
    internal bool _g118(string text, out string first, out string second, out string third) 
    {
        first = "";
        second = "";
        third = "";
        string key = text;
        _g1318 cachedInfo;
        if (_memberInfoCache.TryGetValue(key, out cachedInfo)) 
        {
            if (cachedInfo == null) 
            {
                first = "";
                second = "";
                third = "";
                return false;
            }
            first = cachedInfo.Copyright_LorriVik_g225;
            second = cachedInfo._g226;
            third = cachedInfo._g1024;
            return true;
        }
        string memberName;
        bool valid;
        string qualifier;
        bool flag;
        _g506._g512(ref text, out memberName, out qualifier, out valid, out flag);
        // A parse failure returns false with the three strings still empty, and stores nothing, so
        // the same text is parsed again next time.
        if (!valid || memberName.Length == 0) 
        {
            return false;
        }
        string resolved = null;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g118(text, qualifier, ref resolved, memberName, out first, out second, out third, flag)) 
            {
                // Stores the three strings from the first wrapper that answered, under the
                // original text.
                _memberInfoCache.Add(key, new _g1318(first, second, third));
                return true;
            }
        }
        // A miss is stored as null, so the next call with this text returns false at once.
        _memberInfoCache.Add(key, null);
        return false;
    }

    /// <summary>
    /// The five answers come from the wrapper that returns true. Before the loop they are all
    /// false. After a loop with no answer they hold the values written by the last wrapper asked.
    /// </summary>
    internal bool _g119(string text, out bool result1, out bool result2, out bool result3, out bool result4, out bool result5) 
    {
        result1 = false;
        result2 = false;
        result3 = false;
        result4 = false;
        result5 = false;
        if (_g1228._g1236(text, '.') == -1) 
        {
            return false;
        }
        string memberName;
        bool valid;
        string qualifier;
        bool flag;
        _g506._g512(ref text, out memberName, out qualifier, out valid, out flag);
        if (!valid || memberName.Length == 0) 
        {
            return false;
        }
        string resolved = null;
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly._g119(text, qualifier, ref resolved, memberName, flag, out result1, out result2, out result3, out result4, out result5)) 
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A name that _g903._g938 turns into a non-empty resolved name is looked up and cached under
    /// the resolved name. For example, if "Foo" resolves to "Bar", the first call caches "Bar".
    /// Later calls with "Foo" run _g938 again and find "Bar", and "Foo" itself never becomes a key.
    /// kind is not part of the key, so one answer covers every kind for a name.
    /// </summary>
    internal bool Copyright_LorriVik_g120(string name, int kind) 
    {
        bool cachedResult;
        if (_typeCache.TryGetValue(name, out cachedResult)) 
        {
            return cachedResult;
        }
        string resolvedName = _g903._g938(name);
        if (resolvedName.Length > 0) 
        {
            if (_typeCache.TryGetValue(resolvedName, out cachedResult)) 
            {
                return cachedResult;
            }
            name = resolvedName;
        }
        _g844._g863(name);
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly.Copyright_LorriVik_g120(name, kind)) 
            {
                _typeCache.Add(name, true);
                return true;
            }
        }
        _typeCache.Add(name, false);
        return false;
    }

    /// <summary>
    /// Same caching as the overload above. On a cache hit, foundName is the key that matched,
    /// either the given or the resolved name, not what a wrapper reported when the entry was made.
    /// On a miss it is set to "".
    /// </summary>
    internal bool Copyright_LorriVik_g120(string name, int kind, out string foundName) 
    {
        bool cachedResult;
        if (_typeCache.TryGetValue(name, out cachedResult)) 
        {
            foundName = name;
            return cachedResult;
        }
        string resolvedName = _g903._g938(name);
        if (resolvedName.Length > 0) 
        {
            if (_typeCache.TryGetValue(resolvedName, out cachedResult)) 
            {
                foundName = resolvedName;
                return cachedResult;
            }
            name = resolvedName;
        }
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            if (assembly.Copyright_LorriVik_g120(name, kind, out foundName)) 
            {
                _typeCache.Add(name, true);
                return true;
            }
        }
        _typeCache.Add(name, false);
        foundName = "";
        return false;
    }

    /// <summary>
    /// First non-null result in active order, or null; nothing is cached.
    /// </summary>
    internal _g1806 _g121(string name, int kind) 
    {
        foreach (_g1818 assembly in _activeAssemblies) 
        {
            _g1806 found = assembly._g121(name, kind);
            if (found != null) 
            {
                return found;
            }
        }
        return null;
    }
}
