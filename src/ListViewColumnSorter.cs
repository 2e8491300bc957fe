/// <summary>
/// Compares list view items by the text of one subitem column, ignoring case, in the order set by
/// Order. SortByColumn picks the column and the order, then re-sorts the list view, whose Sort uses
/// the control's item sorter.
/// </summary>
internal class ListViewColumnSorter : System.Collections.IComparer
{
   private int sortColumn;
   private System.Windows.Forms.SortOrder order;
   private System.Collections.CaseInsensitiveComparer comparer;
   private System.Windows.Forms.ListView listView;

   public ListViewColumnSorter(System.Windows.Forms.ListView listView)
   {
      sortColumn = 0;
      order = System.Windows.Forms.SortOrder.None;
      comparer = new System.Collections.CaseInsensitiveComparer();
      this.listView = listView;
   }

   public int Compare(object x, object y)
   {
      System.Windows.Forms.ListViewItem itemX = (System.Windows.Forms.ListViewItem)x;
      System.Windows.Forms.ListViewItem itemY = (System.Windows.Forms.ListViewItem)y;

      // Every item must have a subitem at sortColumn.
      int result = comparer.Compare(itemX.SubItems[sortColumn].Text, itemY.SubItems[sortColumn].Text);

      if (order == System.Windows.Forms.SortOrder.Ascending)
      {
         return result;
      }
      if (order == System.Windows.Forms.SortOrder.Descending)
      {
         return -result;
      }
      // With SortOrder.None, every pair compares as equal.
      return 0;
   }

   public int SortColumn
   {
      get
      {
         return sortColumn;
      }
      set
      {
         sortColumn = value;
      }
   }

   public System.Windows.Forms.SortOrder Order
   {
      get
      {
         return order;
      }
      set
      {
         order = value;
      }
   }

   public void SortByColumn(int column, bool descending, bool toggle)
   {
      // Sorting the same column again with toggle set flips ascending to descending. In every
      // other case, including a toggle while descending, the descending flag alone decides the
      // order.
      if (column == SortColumn)
      {
         if (toggle && Order == System.Windows.Forms.SortOrder.Ascending)
         {
            Order = System.Windows.Forms.SortOrder.Descending;
         }
         else if (descending)
         {
            Order = System.Windows.Forms.SortOrder.Descending;
         }
         else
         {
            Order = System.Windows.Forms.SortOrder.Ascending;
         }
      }
      else
      {
         SortColumn = column;
         if (descending)
         {
            Order = System.Windows.Forms.SortOrder.Descending;
         }
         else
         {
            Order = System.Windows.Forms.SortOrder.Ascending;
         }
      }

      // BeginUpdate and EndUpdate keep the control from repainting during the sort.
      listView.BeginUpdate();
      listView.Sort();
      listView.EndUpdate();
   }
}
