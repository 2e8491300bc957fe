using System.Windows.Forms;
using Xunit;

public class HistoryListTests
{
	// The history list sorts by the chosen column; choosing it again toggles the order.
	[Fact]
	public void SortingByAColumnTogglesBetweenAscendingAndDescending()
	{
		var list = new ListView();
		var unused = list.Handle; // Mono sorts only a created control, as it is on the shown window
		list.Columns.Add("Source");
		foreach (string name in new[] { "b.vbproj", "A.vbproj", "c.vbproj" })
			list.Items.Add(name);
		var sorter = new ListViewColumnSorter(list);
		list.ListViewItemSorter = sorter;

		sorter.SortByColumn(0, false, true);
		Assert.Equal(new[] { "A.vbproj", "b.vbproj", "c.vbproj" }, Texts(list));
		sorter.SortByColumn(0, false, true);
		Assert.Equal(new[] { "c.vbproj", "b.vbproj", "A.vbproj" }, Texts(list));
	}

	static string[] Texts(ListView list)
	{
		var texts = new string[list.Items.Count];
		for (int i = 0; i < texts.Length; i++)
			texts[i] = list.Items[i].Text;
		return texts;
	}
}
