/*
 * Pairs an options page name with an optional image.
 */
using System.Drawing;
class OptionsPage {
    public string Name;
	public Bitmap Image;

	public OptionsPage(string name, Bitmap image) {
		Name = name;
		Image = image;
	}
}
