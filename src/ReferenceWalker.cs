/*
 * Follows a chain of item definitions from a starting name and arity, yielding each resolved item
 * in turn. Each definition's link supplies the key, arity, name and context for the next lookup. A
 * static set of visited key and arity pairs is emptied when enumeration starts and stops the walk
 * when a pair repeats.
 */
using System.Collections.Generic;

internal static partial class ReferenceWalker
{
    public static IEnumerable<ResolvedItem> WalkReferences(string name, int arity)
    {
        ReferenceWalker.cpj.Clear();
        var key = KeyBuilder.aec(name);
        string currentName = name;
        int currentArity = arity;
        var prefixes = PrefixSplitter.apw();
        var session = SessionContext.dsk();
        var nestedPrefixes = PrefixSplitter.dqy();
        bool followBase = true;
        while (followBase)
        {
            // Resetting here means each continue below ends the walk, and only a link to a further
            // definition sets it again.
            followBase = false;
            ItemDefinition definition = null;
            if (!ReferenceWalker.cpd.TryGetValue(key, out var candidates))
            {
                continue;
            }
            definition = ReferenceResolver.cgz<ItemDefinition>(currentName, currentArity, candidates, prefixes, session, nestedPrefixes);
            if (definition == null)
            {
                continue;
            }
            yield return new ResolvedItem(definition, currentName, key, prefixes, session, nestedPrefixes);
            // Storing the key together with its arity lets the same key still be visited at a
            // different arity.
            ReferenceWalker.cpj.Add(key + StringLookup.ceq(-1954984624) + currentArity.ToString());
            if (definition.bmb != null)
            {
                key = definition.bmb.cjt;
                currentArity = definition.bmb.cjy;
                // A pair that was already recorded means the chain loops back, so the walk stops
                // here rather than cycling forever.
                if (ReferenceWalker.cpj.Contains(key + StringLookup.ceq(-1954984624) + currentArity.ToString()))
                {
                    yield break;
                }
                followBase = true;
                // The next pass resolves using the linked definition's own name and context rather
                // than the starting ones.
                currentName = definition.bmb.cju;
                prefixes = definition.bmb.cjz;
                session = definition.bmb.cka;
                nestedPrefixes = definition.bmb.ckb;
            }
        }
    }
}
