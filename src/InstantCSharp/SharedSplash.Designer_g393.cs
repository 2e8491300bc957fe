/*
 * Declares the splash form's controls. InitializeComponent in SharedSplash.cs creates and lays
 * them out, and Dispose releases components when it is not null.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace InstantCSharp
{
    partial class SharedSplash
    {
        private PictureBox picLogo;
        private Label lblRegistrationCode;
        private Label lblProduct;
        private Label lblRegistrationCodeLabel;
        private LinkLabel linkEUA;
        private Label lblVersion;
        private Button cmdClose;
        private Label lblCopyright;
        private Label lblWarning;
        private Label lblBuildDate;
        private System.ComponentModel.Container components;
    }
}
