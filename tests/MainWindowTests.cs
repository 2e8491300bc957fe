using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Resources;
using Xunit;

public class MainWindowTests
{
	// Start: the forms' designers read their images and icon from the .resx resources; under Mono
	// each must read back as the type the designer casts it to.
	[Fact]
	public void FormResourcesReadBackAsImagesIconAndTextUnderMono()
	{
		var assembly = typeof(Sample).Assembly;
		int images = 0;
		foreach (string name in assembly.GetManifestResourceNames())
		{
			var resources = new ResourceManager(name.Substring(0, name.Length - ".resources".Length), assembly);
			foreach (DictionaryEntry entry in resources.GetResourceSet(CultureInfo.InvariantCulture, true, false))
			{
				string key = (string)entry.Key;
				if (key == "$this.Icon")
					Assert.IsType<Icon>(entry.Value);
				else if (key.EndsWith(".Text"))
					Assert.IsType<string>(entry.Value);
				else
					images += Assert.IsAssignableFrom<Image>(entry.Value).Width > 0 ? 1 : 0;
			}
		}
		Assert.True(images >= 40);
		Assert.IsAssignableFrom<Image>(new ResourceManager("frmMain", assembly).GetObject("tbConvert.Image"));
		Assert.NotNull(InstantCSharp.Properties.Resources.FormattingPng);
	}
}
