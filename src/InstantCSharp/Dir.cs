/*
 * Keeps a static cache of FullConversionOption lists keyed by the value of
 * PreprocessDirectiveStack.TypeAndNamespaceNesting when each entry is added, plus a set of scan
 * keys taken from PreprocessDirectiveStack.GetTypeName. AddRecursiveCacheEntry fills both
 * collections. Each lookup first requires the scan key to be in the set, then matches the base
 * path exactly or through TypeInference. The state is shared by all callers until
 * ClearRecursiveCache empties both collections.
 */
using System;
using System.Collections.Generic;

namespace InstantCSharp
{
    internal static class Dir
    {
        private static Dictionary<string, List<Com.LorriVik.FullConversionOption>> _recursiveDirCache = new Dictionary<string, List<Com.LorriVik.FullConversionOption>>();
        private static HashSet<string> _recursiveDirKeys = new HashSet<string>();

        internal static void ClearRecursiveCache()
        {
            _recursiveDirCache.Clear();
            _recursiveDirKeys.Clear();
        }

        internal static void AddRecursiveCacheEntry(int nodeID, int parentDepth, string fileHit, string basePath, bool dirsOnly)
        {
            string key = PreprocessDirectiveStack.TypeAndNamespaceNesting;
            string scanKey;

            // The scan key is recorded only when a nesting key is seen for the first time, so a
            // different type name under an existing nesting key is not added to the set.
            if (!_recursiveDirCache.ContainsKey(key))
            {
                _recursiveDirCache.Add(key, new List<Com.LorriVik.FullConversionOption>());

                scanKey = PreprocessDirectiveStack.GetTypeName();

                if (!_recursiveDirKeys.Contains(scanKey))
                    _recursiveDirKeys.Add(scanKey);
            }

            int nextStart, nextEnd;
            // Only the start position parsed from basePath goes into the entry.
            IndexParser.TryParsePrimary(basePath, "", out nextStart, out nextEnd);

            _recursiveDirCache[key].Add(new Com.LorriVik.FullConversionOption(fileHit, nodeID, parentDepth, basePath, nextStart, dirsOnly));
        }

        internal static bool HasRecursiveScanHit(string basePath, string scanKey)
        {
            if (!_recursiveDirKeys.Contains(scanKey))
                return false;

            // An exact key match returns at once; otherwise every key is tried with
            // TypeInference.MatchesQualifiedName against the current nesting, stopping at the
            // first match.
            if (_recursiveDirCache.ContainsKey(basePath))
                return true;

            bool isThere = false;
            foreach (string key in _recursiveDirCache.Keys)
            {
                if (TypeInference.MatchesQualifiedName(basePath, key, PreprocessDirectiveStack.TypeAndNamespaceNesting))
                {
                    isThere = true;
                    break;
                }
            }
            return isThere;
        }

        internal static List<Com.LorriVik.FullConversionOption> GetRecursiveDirCacheEntries(string basePath, string scanKey)
        {
            // Null means the scan key was never recorded, and callers must handle it.
            if (!_recursiveDirKeys.Contains(scanKey))
                return null;

            return TypeInference.FindType<List<Com.LorriVik.FullConversionOption>>(basePath, _recursiveDirCache);
        }

        internal static List<Com.LorriVik.FullConversionOption> GetRecursiveDirCacheEntriesExact(string basePath)
        {
            if (_recursiveDirCache.ContainsKey(basePath))
                return _recursiveDirCache[basePath];

            return null;
        }
    }

}
