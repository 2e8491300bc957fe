/// <summary>
/// Saves and restores form sizes and positions as strings through TorbeLio.GetUserValue and
/// SetUserValue. For the main window, Maximized wins outright on restore; otherwise the size is
/// applied, and each saved coordinate is used only if the window then fits the primary screen's
/// working area on that axis. Other forms store width and height under their Name, and a saved size
/// only enlarges a form. Values go through int.Parse, so a non-numeric one throws FormatException.
/// </summary>
internal static class FormSettings
{
	private const string WindowStateKey = "Main Window State";
	private const string WindowLeftKey = "Main Window Left";
	private const string WindowTopKey = "Main Window Top";
	private const string WindowWidthKey = "Main Window Width";
	private const string WindowHeightKey = "Main Window Height";
	internal static void SetMainWindowSizeAndPosition(System.Windows.Forms.Form form1)
	{
		string winState = TorbeLio.GetUserValue(WindowStateKey, "Normal");
		if (winState == "Maximized")
		{
			form1.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			return;
		}

		// With nothing saved yet, the form opens at its MinimumSize.
		form1.Width = int.Parse(TorbeLio.GetUserValue(WindowWidthKey, form1.MinimumSize.Width.ToString()));
		form1.Height = int.Parse(TorbeLio.GetUserValue(WindowHeightKey, form1.MinimumSize.Height.ToString()));

		System.Drawing.Rectangle workArea = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;

		int gotLeft = int.Parse(TorbeLio.GetUserValue(WindowLeftKey, form1.Left.ToString()));
		// Example: work area left 0 and width 1920, saved left 1500, form width 600: 2100 passes
		// 1920, so the form keeps its current Left.
		if (gotLeft >= workArea.Left && gotLeft + form1.Width <= workArea.Left + workArea.Width)
		{
			form1.Left = gotLeft;
		}

		int gotTop = int.Parse(TorbeLio.GetUserValue(WindowTopKey, form1.Top.ToString()));
		if (gotTop >= workArea.Top && gotTop + form1.Height <= workArea.Top + workArea.Height)
		{
			form1.Top = gotTop;
		}
	}

	internal static void SetMainWindowSizeAndPositionVariables(System.Windows.Forms.Form form1)
	{
		TorbeLio.SetUserValue(WindowStateKey, form1.WindowState.ToString());

		// Bounds are not saved while maximized or minimized, so the last normal bounds survive.
		if (form1.WindowState == System.Windows.Forms.FormWindowState.Normal)
		{
			TorbeLio.SetUserValue(WindowLeftKey, form1.Left.ToString());
			TorbeLio.SetUserValue(WindowTopKey, form1.Top.ToString());
			TorbeLio.SetUserValue(WindowWidthKey, form1.Width.ToString());
			TorbeLio.SetUserValue(WindowHeightKey, form1.Height.ToString());
		}
	}

	private static string GetKeyFormWidth(System.Windows.Forms.Form form1)
	{
		return form1.Name + ".width";
	}

	private static string GetKeyFormHeight(System.Windows.Forms.Form form1)
	{
		return form1.Name + ".height";
	}

	internal static void SetExtraFormSize(System.Windows.Forms.Form form)
	{
		int gotWidth = int.Parse(TorbeLio.GetUserValue(GetKeyFormWidth(form), "0"));
		if (gotWidth > form.Width)
		{
			form.Width = gotWidth;
		}
		int gotHeight = int.Parse(TorbeLio.GetUserValue(GetKeyFormHeight(form), "0"));
		if (gotHeight > form.Height)
		{
			form.Height = gotHeight;
		}
	}

	internal static void SaveExtraFormSize(System.Windows.Forms.Form form)
	{
		if (form.FormBorderStyle != System.Windows.Forms.FormBorderStyle.Sizable)
		{
			return;
		}

		if (form.WindowState == System.Windows.Forms.FormWindowState.Normal)
		{
			TorbeLio.SetUserValue(GetKeyFormWidth(form), form.Width.ToString());
			TorbeLio.SetUserValue(GetKeyFormHeight(form), form.Height.ToString());
		}
	}
}
