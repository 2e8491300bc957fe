/*
 * Keeps one shared nesting depth for the converter: Reset sets it to zero and Increment raises it
 * by one.
 */
namespace VBConverter
{
    internal static class NestingCounter
    {
        private static int count;

        internal static int Count
        {
            get
            {
                return count;
            }
        }

        internal static void Reset()
        {
            count = 0;
        }

        internal static void Increment()
        {
            count++;
        }

        internal static void Decrement()
        {
            // Locals recorded at the level being left are removed before the count drops, and at
            // zero Decrement does nothing.
            if (count > 0)
            {
                GlobalVars.RemoveLocalsFromLevel(count);
                count--;
            }
        }
    }
}
