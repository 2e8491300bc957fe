/*
 * Produces lookup names from a dotted name, from most to least specific, with each one joined to a
 * leading prefix when that prefix is non-empty.
 */
using System.Collections.Generic;

internal static partial class PrefixSplitter
{
    public static IEnumerable<string> GetNameCandidates()
    {
        // An empty name yields no candidates at all.
        if (PrefixSplitter.aps().Length <= 0)
        {
            yield break;
        }
        string fullName = PrefixSplitter.aps();
        if (PrefixSplitter.apv().Length > 0)
        {
            yield return PrefixSplitter.apv() + StringLookup.ceq(-1954987596) + fullName;
        }
        else
        {
            yield return fullName;
        }
        int segmentEnd = fullName.Length;
        // Each pass searches left of the previous dot, so "A.B.C" gives "A.B.C", then "A.B", then
        // "A"; the loop ends when no dot remains.
        while ((segmentEnd = fullName.LastIndexOf('.', segmentEnd - 1)) > -1)
        {
            if (PrefixSplitter.apv().Length > 0)
            {
                yield return PrefixSplitter.apv() + StringLookup.ceq(-1954987596) + fullName.Substring(0, segmentEnd);
            }
            else
            {
                yield return fullName.Substring(0, segmentEnd);
            }
        }
    }
}
