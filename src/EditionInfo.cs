/// <summary>
/// The edition in the older forms' terms: the free edition is their Demo edition, a registered
/// one their Standard edition.
/// </summary>
internal static class EditionInfo
{
	internal enum enumEdition
	{
		Demo,
		Promo,
		Standard,
		Snippet
	}

	internal static enumEdition Edition
	{
		get
		{
			return App.IsFreemium ? enumEdition.Demo : enumEdition.Standard;
		}
	}
}
