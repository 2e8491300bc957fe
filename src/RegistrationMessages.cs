/// <summary>
/// Messages of the registration-code dialog when the code entered is refused.
/// </summary>
internal static class RegistrationMessages
{
	internal static string InvalidRegistrationCode()
	{
		return "The registration code is not valid";
	}

	internal static string ContactSupport()
	{
		return "Please check the code you received after ordering, or contact support at " + CompanyLinks.SupportEmail.Replace("mailto:", "");
	}
}
