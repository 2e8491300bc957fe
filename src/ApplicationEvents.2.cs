/*
 * Handles an exception reported through ThreadExceptionEventArgs. When AppUI.ElvaLin_g955 is false
 * it first calls _g984.ElvaLin_g985, then passes a one-line message built from the exception's
 * text to AppUI._g963.
 */
using System;
using System.Threading;

internal class ApplicationEvents
{
	[System.Diagnostics.DebuggerHidden]
	internal void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs args)
	{
		if (!AppUI.ElvaLin_g955) {
			_g984.ElvaLin_g985();
		}

		Exception e = args.Exception;
		string thisStr = "Exception:" + '\n' + "\t" + e.Message;

		AppUI._g963(thisStr);
	}
}
