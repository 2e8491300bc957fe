using System.Diagnostics;
using System.Windows.Forms;

static class BusyCursor {
	#region Fields

	/// <summary>
	/// Counts nested operations so the wait cursor stays until the last one finishes.
	/// </summary>
	static int activeOperationCount;

	#endregion

	#region Public Methods

	[DebuggerHidden]
	internal static void Add() {
		activeOperationCount++;
		Cursor.Current = Cursors.WaitCursor;
	}

	/// <remarks>
	///    If no operation is currently using the mouse cursor, it will
	///    be changed to its default appearance.
	/// </remarks>
	[DebuggerHidden]
	internal static void Remove() {
		activeOperationCount--;

		// Extra Remove calls are clamped so later Add/Remove pairs still balance.
		if (activeOperationCount < 0)
			activeOperationCount = 0;

		if (activeOperationCount == 0)
			Cursor.Current = Cursors.Default;
	}

	[DebuggerHidden]
	internal static void Reset() {
		// Clears any unmatched Add calls, e.g. after an operation failed partway.
		activeOperationCount = 0;
		Cursor.Current = Cursors.Default;
	}

	#endregion
}
