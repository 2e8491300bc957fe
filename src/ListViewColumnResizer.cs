/// <summary>
/// Stretches list view columns to fill the control while keeping each column's share of the total
/// width recorded at construction. Example: widths of 100 and 300 give shares of 0.25 and 0.75, so
/// a client width of 800 gives columns of 200 and 600.
/// </summary>
internal class ListViewColumnResizer
{
   private System.Windows.Forms.ListView listView;
   private System.Windows.Forms.Form parentForm;
   private int originalTotalWidth;
   private System.Collections.Generic.Dictionary<int, double> columnProportions = new System.Collections.Generic.Dictionary<int, double>();

   internal ListViewColumnResizer(System.Windows.Forms.ListView listView, System.Windows.Forms.Form parentForm)
   {
      this.listView = listView;
      this.parentForm = parentForm;

      originalTotalWidth = 0;
      for (int i = 0; i < listView.Columns.Count; i++)
      {
         originalTotalWidth += listView.Columns[i].Width;
      }

      for (int i = 0; i < listView.Columns.Count; i++)
      {
         columnProportions.Add(i, (double)listView.Columns[i].Width / (double)originalTotalWidth);
      }
   }

   internal void ResizeColumns()
   {
      if (parentForm.WindowState != System.Windows.Forms.FormWindowState.Minimized)
      {
         // Columns are only widened, never shrunk below their first widths, and nothing changes
         // while the form is minimized. Shares are keyed by column index, so a column added after
         // construction has none.
         if (listView.ClientSize.Width > originalTotalWidth)
         {
            int clientWidth = listView.ClientSize.Width;
            for (int i = 0; i < listView.Columns.Count; i++)
            {
               listView.Columns[i].Width = (int)(columnProportions[i] * clientWidth);
            }
         }
      }
   }
}
