using System;
using System.Collections.Generic;
using System.Linq;

class ObjectManager
    : ObjectManagerBase
{
    /// <summary>
    /// Returns false when the catalog could not be loaded. A catalog already in the list is not
    /// added twice, but the call still returns true.
    /// </summary>
    internal bool AddSource(string source, bool fromFile)
    {
        TypeCatalog catalog = new TypeCatalog(source, fromFile, out bool loaded);
        if (loaded && catalog is not null)
        {
            if (!catalogs.Contains(catalog))
                catalogs.Add(catalog);
            return true;
        }
        return false;
    }

    internal void PrepareCatalogs()
    {
        foreach (TypeCatalog catalog in catalogs)
            catalog.Prepare();
    }

    /// <summary>
    /// Each catalog links against the built-in library members and the merged source members.
    /// MembersByName is built once here, before the loop, so it reflects catalog order at that
    /// moment.
    /// </summary>
    internal void LinkInheritance()
    {
        Dictionary<string, List<MemberEntry>> builtInMembers = SystemTypeLibrary.Default.MembersByName;
        Dictionary<string, List<MemberEntry>> sourceMembers = MembersByName;
        foreach (TypeCatalog catalog in catalogs)
            catalog.LinkInheritance(builtInMembers, sourceMembers);
    }
}
