internal class frmBlank : System.Windows.Forms.Form
{
    public frmBlank() { }
}
