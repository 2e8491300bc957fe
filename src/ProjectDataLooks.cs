/// <summary>
/// Keeps each column's share of the original total width. Ratios are fixed at construction, so
/// later manual column resizing is not kept.
/// </summary>
internal class ColumnHeaderAutoResizer
{
	private System.Windows.Forms.ListView list1;
	private System.Windows.Forms.Form form1;
	private int totalColumnWidth;
	private System.Collections.Generic.Dictionary<int, double> columnWidthDict = new System.Collections.Generic.Dictionary<int, double>();

	internal ColumnHeaderAutoResizer(System.Windows.Forms.ListView _list1, System.Windows.Forms.Form _form1)
	{
		list1 = _list1;
		form1 = _form1;

		// determine total column width
		totalColumnWidth = 0;
		for (int i = 0; i < _list1.Columns.Count; i++)
		{
			  totalColumnWidth += _list1.Columns[i].Width;
		}

		// calculate dictionary with percentages
		for (int i = 0; i < _list1.Columns.Count; i++)
		{
			  // If all columns are zero wide this divides by zero, giving NaN ratios in the double
			  // arithmetic.
			  columnWidthDict.Add(i, (double) _list1.Columns[i].Width / totalColumnWidth);
		}
	}

	internal void Resize()
	{
		if (form1.WindowState != System.Windows.Forms.FormWindowState.Minimized)
		{
			if (!list1.Visible)
			{
				return;
			}

			// Columns only grow with the list. Example: widths 100 and 300 (0.25 and 0.75) in a
			// 600-wide client become 150 and 450; below 400 the original widths are restored.
			if (list1.ClientSize.Width > totalColumnWidth)
			{
				// resize to client width
				int clientWidth = list1.ClientSize.Width;

				for (int i = 0; i < list1.Columns.Count; i++)
				{
					// Truncating to int can leave the sum a few pixels below the client width.
					list1.Columns[i].Width = (int)(columnWidthDict[i] * clientWidth);
				}
			}
			else
			{
				// resize using default columnWidths
				for (int i = 0; i < list1.Columns.Count; i++)
				{
					list1.Columns[i].Width = (int)(columnWidthDict[i] * totalColumnWidth);
				}
			}
		}
	}
}

/// <summary>
/// Compares list items by the text of one subitem column, case-insensitively, in the set order;
/// SortOrder.None makes all rows equal.
/// </summary>
internal class ListViewItemComparer : System.Collections.IComparer
{
	private int col;
	private System.Windows.Forms.SortOrder order;
	private System.Collections.CaseInsensitiveComparer ObjectCompare;
	private System.Windows.Forms.ListView lstView;
	private bool isNumericOrDateTime = false;

	public ListViewItemComparer(System.Windows.Forms.ListView _lstView)
	{
		col = 0;
		order = System.Windows.Forms.SortOrder.None;
		ObjectCompare = new System.Collections.CaseInsensitiveComparer();
		lstView = _lstView;
	}

	public bool IsNumericOrDateTime
	{
		set
		{
			isNumericOrDateTime = value;
		}
	}

	public int Compare(object x, object y)
	{
		System.Windows.Forms.ListViewItem itemx = (System.Windows.Forms.ListViewItem)x;
		System.Windows.Forms.ListViewItem itemy = (System.Windows.Forms.ListViewItem)y;

		int result;

		if (isNumericOrDateTime)
		{
			// Numeric mode compares as numbers, else as dates, else as text.
			decimal decX, decY;
			System.DateTime dateX, dateY;
			if (decimal.TryParse(itemx.SubItems[col].Text, out decX) && decimal.TryParse(itemy.SubItems[col].Text, out decY))
			{
				result = ObjectCompare.Compare(decX, decY);
			}
			else if (System.DateTime.TryParse(itemx.SubItems[col].Text, out dateX) && System.DateTime.TryParse(itemy.SubItems[col].Text, out dateY))
			{
				result = ObjectCompare.Compare(dateX, dateY);
			}
			else
			{
				result = ObjectCompare.Compare(itemx.SubItems[col].Text, itemy.SubItems[col].Text);
			}
		}
		else
		{
			result = ObjectCompare.Compare(itemx.SubItems[col].Text, itemy.SubItems[col].Text);
		}

		if (order == System.Windows.Forms.SortOrder.Ascending)
		{
			return result;
		}
		else if (order == System.Windows.Forms.SortOrder.Descending)
		{
			return -result;
		}
		else
		{
			return 0;
		}
	}

	public int Column
	{
		get
		{
			return col;
		}
		set
		{
			col = value;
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

	/// <summary>
	/// Same column toggles the order; a new column starts ascending, except with descending, which
	/// sets Descending in both branches (as the history list's SortByColumn).
	/// </summary>
	public void Sort(int newColumnIndex, bool descending, bool onlyDesc)
	{
		if (newColumnIndex == Column)
		{
			// With onlyDesc, an ascending column becomes descending, while any other order goes to
			// ascending in the last branch.
			if (onlyDesc && Order == System.Windows.Forms.SortOrder.Ascending)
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
			// Set the column number that is to be sorted; default to ascending.
			Column = newColumnIndex;

			if (descending)
			{
				Order = System.Windows.Forms.SortOrder.Descending;
			}
			else
			{
				Order = System.Windows.Forms.SortOrder.Ascending;
			}
		}

		// Perform the sort with these new sort options.
		lstView.BeginUpdate();
		// ListView.Sort uses this comparer only if it is set as the list's ListViewItemSorter.
		lstView.Sort();
		lstView.EndUpdate();
	}
}
