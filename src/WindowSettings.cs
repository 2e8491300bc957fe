/// <summary>
/// Saves and restores the main window's state and bounds, and the sizes of resizable dialogs, as
/// string user values through TorbeLio. Numbers are read back with NumberUtilities.ToInt.
/// </summary>
internal static class WindowSettings
{
   private const string WindowStateKey = "Main Window State";
   private const string WindowLeftKey = "Main Window Left";
   private const string WindowTopKey = "Main Window Top";
   private const string WindowWidthKey = "Main Window Width";
   private const string WindowHeightKey = "Main Window Height";

   internal static void RestoreMainWindow(System.Windows.Forms.Form form)
   {
      string state = TorbeLio.GetUserValue(WindowStateKey, "Normal");
      // A maximized window keeps its default bounds; the stored size and position are not applied.
      if (state == "Maximized")
      {
         form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
         return;
      }

      form.Width = NumberUtilities.ToInt(TorbeLio.GetUserValue(WindowWidthKey, form.Width.ToString()));
      form.Height = NumberUtilities.ToInt(TorbeLio.GetUserValue(WindowHeightKey, form.Height.ToString()));

      System.Drawing.Rectangle workingArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
      // The position set here stands: Mono places a form by its StartPosition after Load.
      form.StartPosition = System.Windows.Forms.FormStartPosition.Manual;

      // A stored position is applied only when the window, at its restored size, lies wholly
      // inside the primary screen's working area on that axis; otherwise the default stays.
      // Example: with a 1920-wide area starting at 0, a left of 1500 with a width of 600 ends at
      // 2100 and is ignored.
      int left = NumberUtilities.ToInt(TorbeLio.GetUserValue(WindowLeftKey, form.Left.ToString()));
      if (left >= workingArea.Left && left + form.Width <= workingArea.Left + workingArea.Width)
      {
         form.Left = left;
      }

      int top = NumberUtilities.ToInt(TorbeLio.GetUserValue(WindowTopKey, form.Top.ToString()));
      if (top >= workingArea.Top && top + form.Height <= workingArea.Top + workingArea.Height)
      {
         form.Top = top;
      }
   }

   internal static void SaveMainWindow(System.Windows.Forms.Form form)
   {
      TorbeLio.SetUserValue(WindowStateKey, form.WindowState.ToString());
      // Bounds are saved only in the normal state, so when the window closes maximized or
      // minimized, the values from the last normal save are kept.
      if (form.WindowState == System.Windows.Forms.FormWindowState.Normal)
      {
         TorbeLio.SetUserValue(WindowLeftKey, form.Left.ToString());
         TorbeLio.SetUserValue(WindowTopKey, form.Top.ToString());
         TorbeLio.SetUserValue(WindowWidthKey, form.Width.ToString());
         TorbeLio.SetUserValue(WindowHeightKey, form.Height.ToString());
      }
   }

   /// <summary>
   /// Dialog keys are built from the form's Name, so forms with the same Name share stored sizes.
   /// </summary>
   private static string WidthKey(System.Windows.Forms.Form form)
   {
      return form.Name + ".width";
   }

   private static string HeightKey(System.Windows.Forms.Form form)
   {
      return form.Name + ".height";
   }

   internal static void RestoreDialogSize(System.Windows.Forms.Form form)
   {
      // Stored sizes only ever enlarge a dialog; the "0" default or a smaller saved value leaves
      // the designed size.
      int width = NumberUtilities.ToInt(TorbeLio.GetUserValue(WidthKey(form), "0"));
      if (width > form.Width)
      {
         form.Width = width;
      }

      int height = NumberUtilities.ToInt(TorbeLio.GetUserValue(HeightKey(form), "0"));
      if (height > form.Height)
      {
         form.Height = height;
      }
   }

   internal static void SaveDialogSize(System.Windows.Forms.Form form)
   {
      // Only sizable dialogs in the normal state are saved.
      if (form.FormBorderStyle != System.Windows.Forms.FormBorderStyle.Sizable)
      {
         return;
      }

      if (form.WindowState == System.Windows.Forms.FormWindowState.Normal)
      {
         TorbeLio.SetUserValue(WidthKey(form), form.Width.ToString());
         TorbeLio.SetUserValue(HeightKey(form), form.Height.ToString());
      }
   }
}
