internal static class CollectionExtensions
{
    internal static void AddToList<T>(this System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<T>> dictionary, T item, string key)
    {
        System.Collections.Generic.List<T> list;
        if (dictionary.TryGetValue(key, out list))
        {
            list.Add(item);
            return;
        }
        dictionary.Add(key, new System.Collections.Generic.List<T>() { item });
    }
    //Creates a new Stack with the same item order, 
    //optionally converting every item with the passed function:
    internal static System.Collections.Generic.Stack<T> Copy<T>
        (this System.Collections.Generic.Stack<T> stack, System.Func<T, T> transform)
    {
        //If the original stack (parameter) isn't allocated, just return back a null reference:
        if (stack == null)
            return null;

        //Create a new stack that will hold the copied (and possibly transformed) items:
        System.Collections.Generic.Stack<T> copy = new System.Collections.Generic.Stack<T>();

        //If there's elements inside the stack, loop through and copy/transform them:
        if (stack.Count > 0)
        {
            //Copy the original stack (parameter) into a new array, so we don't disturb it:
            T[] items = stack.ToArray();
            //Push the array elements from last to first so the new stack keeps the original order:
            for (int index = items.Length - 1; index >= 0; index--)
            {
                //Transform the item with the conversion function (if it wasn't null):
                if (transform == null)
                    copy.Push(items[index]);
                else
                    copy.Push(transform(items[index]));
            }
        }
        //Return the new stack back:
        return copy;
    }
    //Creates a new System.Collections.Generic.List<T> where every item has been converted using the passed lambda expression
    internal static System.Collections.Generic.List<T> Copy<T>
        (this System.Collections.Generic.List<T> list, System.Func<T, T> transform)
    {
        //Make sure the list is allocated:
        if (list == null)
            return null;

        //Simply construct and use the default list constructor if we don't need extra transformations with lambda:
        if (transform == null)
            return new System.Collections.Generic.List<T>(list);

        //If we reach this far, we need to loop through each item in the list and transform it with the lambda and put it in a new list:

        System.Collections.Generic.List<T> copy = new System.Collections.Generic.List<T>();
        // Keeps the original order, and duplicates produced by the transform are kept as well.
        for (int index = 0; index < list.Count; index++)
        {
            copy.Add(transform(list[index]));
        }
        return copy;
    }
    /// <summary>
    /// Creates a new HashSet where every item has been converted using the (optional) passed lambda expression.
    /// </summary>
    internal static System.Collections.Generic.HashSet<T> Copy<T>
        (this System.Collections.Generic.HashSet<T> set, System.Func<T, T> transform)
    {
        //Make sure the set is allocated:
        if (set == null)
            return null;

        //Simply construct and use the default set constructor if we don't need extra transformations with lambda:
        if (transform == null)
            return new System.Collections.Generic.HashSet<T>(set);

        //If we reach this far, we need to loop through each item in the set and transform it with the lambda and put it in a new set:

        System.Collections.Generic.HashSet<T> copy = new System.Collections.Generic.HashSet<T>();
        // Items the transform maps to equal values merge, so the copy can hold fewer items than
        // the source.
        foreach (T item in set)
        {
            copy.Add(transform(item));
        }
        return copy;
    }
}
