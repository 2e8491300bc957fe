/// <summary>
/// Pairs a name with a bitmap in two public, mutable fields.
/// </summary>
internal class ImageEntry
{
	public string Name;
	public System.Drawing.Bitmap Image;

	public ImageEntry(string name, System.Drawing.Bitmap image)
	{
		Name = name;
		Image = image;
	}
}
