/// <summary>
/// Counts nested wait requests. Each Add shows the wait cursor, and the default cursor returns only
/// once Remove has balanced every Add; the count never drops below zero. Reset clears the count
/// outright.
/// </summary>
internal static class WaitCursor
{
   private static int waitCount;

   [System.Diagnostics.DebuggerHidden]
   internal static void Add()
   {
      waitCount++;
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
   }

   [System.Diagnostics.DebuggerHidden]
   internal static void Remove()
   {
      waitCount--;
      if (waitCount < 0)
      {
         waitCount = 0;
      }
      if (waitCount == 0)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
   }

   [System.Diagnostics.DebuggerHidden]
   internal static void Reset()
   {
      waitCount = 0;
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
   }
}
