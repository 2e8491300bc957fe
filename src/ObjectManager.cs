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
    internal bool LoadTypes(string source, bool fromFile)
    {
        _g1934 catalog = new _g1934(source, fromFile, out bool loaded);
        if (loaded && catalog is not null)
        {
            if (!catalogs.Contains(catalog))
                catalogs.Add(catalog);
            return true;
        }
        return false;
    }

    internal void _g131()
    {
        foreach (_g1934 catalog in catalogs)
            catalog._g818();
    }

    /// <summary>
    /// Each catalog links against the built-in library members and the merged source members.
    /// MembersByName is built once here, before the loop, so it reflects catalog order at that
    /// moment.
    /// </summary>
    internal void _g132()
    {
        Dictionary<string, List<_g266>> builtInMembers = FrameworkTypeInfo.AssemblyTypes.MembersByName;
        Dictionary<string, List<_g266>> sourceMembers = MembersByName;
        foreach (_g1934 catalog in catalogs)
            catalog.Copyright_LorriVik_g820(builtInMembers, sourceMembers);
    }

    /// <summary>
    /// The full name of the type that a name with the given number of type parameters stands for
    /// in the first catalog that holds it; empty when none does.
    /// </summary>
    internal string _g106(string typeName, int genericParameterCount)
    {
        foreach (_g1934 catalog in catalogs)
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
        return IsKnownType(typeName, -1);
    }
}
