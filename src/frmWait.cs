/// <summary>
/// Wait window that animates a progress bar on the UI thread until the supplied check returns true,
/// then closes itself.
/// </summary>
internal class frmWait : System.Windows.Forms.Form
{
    private System.Func<bool> isDone;
    private System.Windows.Forms.ProgressBar pgWait;
    private System.Windows.Forms.Label lblWait;
    private System.ComponentModel.Container components;

    internal frmWait(string caption, string message, System.Func<bool> doneCheck)
    {
        InitializeComponent();
        isDone = doneCheck;
        pgWait.Maximum = 10;
        Text = caption;
        lblWait.Text = message;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // ReSharper disable once UseNullPropagation
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.pgWait = new System.Windows.Forms.ProgressBar();
        this.lblWait = new System.Windows.Forms.Label();
        SuspendLayout();
        // 
        // pgWait
        // 
        this.pgWait.Location = new System.Drawing.Point(12, 40);
        this.pgWait.Name = "pgWait";
        this.pgWait.Size = new System.Drawing.Size(527, 24);
        this.pgWait.TabIndex = 0;
        // 
        // lblWait
        // 
        this.lblWait.Location = new System.Drawing.Point(12, 12);
        this.lblWait.Name = "lblWait";
        this.lblWait.Size = new System.Drawing.Size(527, 17);
        this.lblWait.TabIndex = 1;
        this.lblWait.Text = "Please wait for the extraction of .NET Framework type information";
        // 
        // frmWait
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.AutoSize = true;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(552, 82);
        this.ControlBox = false;
        this.Controls.Add(this.lblWait);
        this.Controls.Add(this.pgWait);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frmWait";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Extracting .NET Framework Type Information...";
        this.Activated += frmWait_Activated;
        // Shown as well: without a window manager (X11 under Mono) no Activated ever comes.
        this.Shown += frmWait_Activated;
        ResumeLayout(false);

    }
    #endregion

    private void frmWait_Activated(object sender, System.EventArgs e)
    {
        // Nothing in this loop changes what isDone reports, so work done elsewhere must make it
        // true.
        while (!isDone())
        {
            // The bar cycles through 1 to 10: from 9 the value becomes 10 % 10 = 0, which is shown
            // as 10, and from 10 it wraps to 1.
            var def = (pgWait.Value + 1) % pgWait.Maximum;
            pgWait.Value = def == 0 ? pgWait.Maximum : def;
            // The loop blocks the message pump, so Refresh repaints the window explicitly.
            Refresh();
            System.Threading.Thread.Sleep(200);
        }
        Close();
    }
}
