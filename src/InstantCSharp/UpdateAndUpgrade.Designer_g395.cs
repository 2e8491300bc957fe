/*
 * Declares the update dialog's controls. InitializeComponent in UpdateAndUpgrade.cs creates them,
 * and Dispose releases components when it is not null.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;

namespace InstantCSharp
{
    partial class UpdateAndUpgrade
    {
        private Button cmdClose;
        private LinkLabel linkUpdateOrUpgrade;
        private Label lblLatestBuildDate;
        private Button cmdRegCode;
        private Label lblBuildDateOfUserVersion;
        private Label lblCaption;
        private CheckBox chkBypassUpgradeNotification;
        private Label lblRegCode;
        private System.ComponentModel.Container components;
    }
}
