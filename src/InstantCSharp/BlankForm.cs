/*
 * Defines an empty Windows Forms window with no controls or behavior of its own.
 */
using System.Windows.Forms;

namespace InstantCSharp
{
	internal class BlankForm:System.Windows.Forms.Form
	{
		
		public BlankForm()
		{
		}
	}
}
