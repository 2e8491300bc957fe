/*
 * Tracks four System types (Array, Convert, DateTime, Math) in a static dictionary. Each entry
 * holds a short name, a used flag and whether uses count only when followed by a dot. GetTypeName
 * returns the "System."-qualified name when ConverterOptions.FullyQualifySystemTypes is set or the
 * entry is marked used, and the short name otherwise. ShortenSystemTypes and HasUnqualifiedUsage
 * apply the same flags to a line of text, and the flags persist across calls until ResetUsage
 * clears them.
 */
using System;
using System.Collections.Generic;

namespace InstantCSharp
{
    internal static class SystemTypeQualifier
    {
        internal static void ResetUsage()
        {
            foreach (SystemTypeName typeName in _systemTypes.Keys)
            {
                _systemTypes[typeName].IsUsed = false;
            }
        }

        internal static void MarkAsUsed(string name)
        {
            // Every entry whose short name equals name exactly, case included, is marked; an
            // unknown name changes nothing.
            foreach (SystemTypeName typeName in _systemTypes.Keys)
            {
                if (_systemTypes[typeName].Name == name)
                    _systemTypes[typeName].IsUsed = true;
            }
        }

        internal static string GetTypeName(SystemTypeName typeName)
        {
            if (_systemTypes.ContainsKey(typeName))
            {
                // Marking a type as used switches it to the qualified form, so Math gives
                // "System.Math".
                if (ConverterOptions.FullyQualifySystemTypes || _systemTypes[typeName].IsUsed)
                    return "System." + _systemTypes[typeName].Name;

                return _systemTypes[typeName].Name;
            }
            return _systemTypes[typeName].Name;
        }

        internal static bool HasUnqualifiedUsage(string line)
        {
            if (ConverterOptions.FullyQualifySystemTypes)
                return false;

            foreach (SystemTypeName typeName in _systemTypes.Keys)
            {
                // Entries marked used are skipped. For the others, Array, Convert and Math count
                // only when followed by a dot, as in "Math.Abs(x)", while DateTime counts as a
                // bare word.
                if (!_systemTypes[typeName].IsUsed)
                {
                    bool found = false;
                    if (_systemTypes[typeName].AccessedWithDot)
                    {
                        if (StringFunctions.IndexOfUnqualifiedWord(line, _systemTypes[typeName].Name + ".", 0, false, true) > -1)
                            found = true;
                    }
                    else if (StringFunctions.IndexOfUnqualifiedWord(line, _systemTypes[typeName].Name, 0, false, true) > -1)
                        found = true;

                    // Type declarations themselves don't count as usages
                    if (found &&
                        StringFunctions.IndexOfUnqualifiedWord(line, "class", 0, false, true) == -1 &&
                        StringFunctions.IndexOfUnqualifiedWord(line, "struct", 0, false, true) == -1 &&
                        StringFunctions.IndexOfUnqualifiedWord(line, "enum", 0, false, true) == -1 &&
                        StringFunctions.IndexOfUnqualifiedWord(line, "interface", 0, false, true) == -1 &&
                        StringFunctions.IndexOfUnqualifiedWord(line, "delegate", 0, false, true) == -1)
                    {
                        // A single qualifying type is enough, and the remaining entries are not
                        // checked.
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the line's "System."-qualified tracked types (as the conversion writes them) by
        /// their short names, unless a name is marked as used; returns true when the line then
        /// needs "using System;". A type declaration line keeps its qualified names.
        /// </summary>
        internal static bool ShortenSystemTypes(ref string line)
        {
            string shortened = line;
            foreach (SystemTypeName typeName in _systemTypes.Keys)
            {
                if (!_systemTypes[typeName].IsUsed)
                    StringFunctions.ReplaceUnqualifiedWord(ref shortened, "System." + _systemTypes[typeName].Name, _systemTypes[typeName].Name, true, false, true);
            }
            // If the shortened text has no unqualified use, the change is discarded and the line
            // stays as it was.
            if (!HasUnqualifiedUsage(shortened))
                return false;

            line = shortened;
            return true;
        }

        /// <summary>
        /// The second constructor argument is AccessedWithDot, and this is the only place entries
        /// are created, so only these four types are ever handled.
        /// </summary>
        private static readonly Dictionary<SystemTypeName, SystemTypeEntry> _systemTypes = new Dictionary<SystemTypeName, SystemTypeEntry>()
        {
            { SystemTypeName.Array, new SystemTypeEntry("Array", true) },
            { SystemTypeName.Convert, new SystemTypeEntry("Convert", true) },
            { SystemTypeName.DateTime, new SystemTypeEntry("DateTime", false) },
            { SystemTypeName.Math, new SystemTypeEntry("Math", true) }
        };

        /// <summary>
        /// IsUsed starts false and is changed only by ResetUsage and MarkAsUsed; Name and
        /// AccessedWithDot are fixed at creation.
        /// </summary>
        private class SystemTypeEntry
        {
            public string Name;
            public bool IsUsed;
            public bool AccessedWithDot;

            public SystemTypeEntry(string name, bool accessedWithDot)
            {
                Name = name;
                IsUsed = false;
                AccessedWithDot = accessedWithDot;
            }
        }
    }

    /// <summary>
    /// The System types whose short names SystemTypeQualifier tracks.
    /// </summary>
    internal enum SystemTypeName
    {
        Array,
        Convert,
        DateTime,
        Math
    }
}
