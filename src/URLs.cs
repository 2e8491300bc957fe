/*
 * Builds page addresses from one site root, picks product-specific order and update pages by
 * App.ProductName, and downloads two pages: one to read a build date and one to check for a code.
 * Both downloads wrap the fetch with Request.Add and a Request.Remove in a finally block, and
 * retry once after a two-second pause. When both attempts fail they return an empty string or
 * false. The date lookup chains GetCurrentVersionUpdateDate into GetLatestBuildDate to find where
 * the date text starts.
 */
using System;

internal static class URLs
{
	public static string COMPANY_WEBSITE = "http://www.code-converter-vendor.example";

	public static string ONLINE_ORDER_PAGE = COMPANY_WEBSITE + "/order/order.html";
	public static string PRODUCT_PAGE = COMPANY_WEBSITE + "/free_editions.html";
	public static string SUPPORT_PAGE = COMPANY_WEBSITE + "/support.html";
	public static string SUPPORT_EMAIL = "mailto:support@code-converter-vendor.example";

	public static void OpenUrl(string sUrl)
	{
		// The address string goes to Process.Start unchanged.
		System.Diagnostics.Process.Start(sUrl);
	}

	public static string ThisProductUpdateDate
	{
		get
		{
			try
			{
				string sHtml = "";

				Request.Add();
				System.Net.WebClient myWebClient = new System.Net.WebClient();
				// A null Proxy makes the client connect directly instead of through a configured
				// default proxy.
				myWebClient.Proxy = null;
				try
				{
					sHtml = myWebClient.DownloadString(SUPPORT_PAGE);
				}
			#pragma warning disable 168
				catch (Exception e)
			#pragma warning restore 168
				{
					// maybe the server is busy or down - wait a few seconds and try again
					System.Threading.Thread.Sleep(2000);
					try
					{
						sHtml = myWebClient.DownloadString(SUPPORT_PAGE);
					}
				#pragma warning disable 168
					catch (Exception e2)
				#pragma warning restore 168
					{
						return "";
					}
				}
				finally
				{
					// This finally block runs even when the retry's catch returns early, so the
					// client is disposed and Request.Remove balances the Request.Add above.
					myWebClient.Dispose();
					Request.Remove();
				}

				// The date runs from the returned index up to the next period. For example, a
				// start of 120 and a period at 135 take the 15 characters at 120 through 134.
				int nStartIndex = GetThisProductUpdateDate(sHtml, App.ProductName);
				if (nStartIndex > -1)
				{
					int nEndIndex = sHtml.IndexOf('.', nStartIndex);
					if (nEndIndex > -1)
					{
						string sDate = sHtml.Substring(nStartIndex, nEndIndex - nStartIndex);
						try
						{
							// make sure it's a valid date
							return DateTime.Parse(sDate).ToLongDateString();
						}
					#pragma warning disable 168
						catch (FormatException exc)
					#pragma warning restore 168
						{
							// When the text does not parse as a date, it is returned unformatted
							// instead of being discarded.
							return sDate;
						}
					}
				}
			}
		#pragma warning disable 168
			catch (Exception e)
		#pragma warning restore 168
			{
			}
			// Reached when no marker or closing period is found, or when the outer catch swallows
			// an exception from the parsing steps.
			return "";
		}
	}

	public static string ONLINE_UPGRADE_ORDER_PAGE
	{
		get
		{
			// A product name with no case here yields an empty string instead of an address;
			// UPDATE_PAGE below behaves the same way.
			switch (App.ProductName)
			{
				case "C++ to VB Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_cplus_to_vb_converter.html";
				case "C++ to C# Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_cplus_to_csharp_converter.html";
				case "C++ to Java Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_cplus_to_java_converter.html";
				case "C# to C++ Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_csharp_to_cplus_converter.html";
				case "VB to C++ Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_vb_to_cplus_converter.html";
				case "Java to C++ Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_java_to_cplus_converter.html";
				case "Java to C# Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_java_to_csharp_converter.html";
				case "Java to VB Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_java_to_vb_converter.html";
				case "C# to Java Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_csharp_to_java_converter.html";
				case "VB to Java Converter":
					return COMPANY_WEBSITE + "/order/order_upgrade_vb_to_java_converter.html";
				case "Instant C#":
					return COMPANY_WEBSITE + "/order/order_upgrade_instant_csharp.html";
				case "Instant VB":
					return COMPANY_WEBSITE + "/order/order_upgrade_instant_vb.html";
				default:
					return "";
			}
		}
	}

	public static string UPDATE_PAGE
	{
		get
		{
			switch (App.ProductName)
			{
				case "C++ to VB Converter":
					return COMPANY_WEBSITE + "/updates/cplus_to_vb_converter_update.html";
				case "C++ to C# Converter":
					return COMPANY_WEBSITE + "/updates/cplus_to_csharp_converter_update.html";
				case "C++ to Java Converter":
					return COMPANY_WEBSITE + "/updates/cplus_to_java_converter_update.html";
				case "C# to C++ Converter":
					return COMPANY_WEBSITE + "/updates/csharp_to_cplus_converter_update.html";
				case "VB to C++ Converter":
					return COMPANY_WEBSITE + "/updates/vb_to_cplus_converter_update.html";
				case "Java to C++ Converter":
					return COMPANY_WEBSITE + "/updates/java_to_cplus_converter_update.html";
				case "Java to C# Converter":
					return COMPANY_WEBSITE + "/updates/java_to_csharp_update.html";
				case "Java to VB Converter":
					return COMPANY_WEBSITE + "/updates/java_to_vb_update.html";
				case "C# to Java Converter":
					return COMPANY_WEBSITE + "/updates/csharp_to_java_update.html";
				case "VB to Java Converter":
					return COMPANY_WEBSITE + "/updates/vb_to_java_update.html";
				case "Instant C#":
					return COMPANY_WEBSITE + "/updates/instant_csharp_update.html";
				case "Instant VB":
					return COMPANY_WEBSITE + "/updates/instant_vb_update.html";
				default:
					return "";
			}
		}
	}

	private static int GetThisProductUpdateDate(string sHtml, string sProductName)
	{
		// If the current-version phrase is missing, nIndex is -1, which makes GetLatestBuildDate
		// search for the product-specific build-date phrase instead.
		int nIndex = GetCurrentVersionUpdateDate(sHtml, sProductName);
		return GetLatestBuildDate(sHtml, sProductName, nIndex);
	}

	public static int GetCurrentVersionUpdateDate(string sHtml, string sProductName)
	{
		// example: The current version of <b>C++ to C# Converter</b> is 
		string s = "The current version of <b>" + sProductName + "</b> is ";
		return StringHelperClass.IndexOfIgnoreCase(sHtml, s);
	}

	/// <summary>
	/// Returns the index just past the matched phrase, where the date text begins, or -1. A hit of
	/// "The latest build is " at 200 returns 200 + 20 = 220. If nStartIndex is valid but that
	/// phrase is absent, the result is -1 without trying the fallback phrase.
	/// </summary>
	public static int GetLatestBuildDate(string sHtml, string sProductName, int nStartIndex)
	{
		// example: The latest build is 
		if (nStartIndex > -1)
		{
			int nTempIndex = StringHelperClass.IndexOfIgnoreCase(sHtml, "The latest build is ", nStartIndex);
			if (nTempIndex > -1)
			{
				return nTempIndex + ("The latest build is ").Length;
			}
		}
		else
		{
			// This phrase is searched from the start of the page, and it names the product.
			string sMessage = "The latest build date for <b>" + sProductName + "</b> is ";
			int nTempIndex = StringHelperClass.IndexOfIgnoreCase(sHtml, sMessage, 0);
			if (nTempIndex > -1)
			{
				return nTempIndex + sMessage.Length;
			}
		}

		return -1;
	}

	[System.Diagnostics.DebuggerHidden]
	public static bool IsCodeBanned(string sCode)
	{
		string sHtml = "";
		string sAddress = URLs.COMPANY_WEBSITE + "/banned_codes.html";

		System.Net.WebClient myWebClient = new System.Net.WebClient();
		myWebClient.Proxy = null;
		try
		{
			Request.Add();
			sHtml = myWebClient.DownloadString(sAddress);
			// The check is a plain substring test on the whole downloaded page text.
			return sHtml.Contains(sCode);
		}
	#pragma warning disable 168
		catch (Exception e)
	#pragma warning restore 168
		{
			// try again after a couple seconds
			System.Threading.Thread.Sleep(2000);
			try
			{
				// Same request as above. The finally block still disposes the client and calls
				// Request.Remove once, whichever attempt returns.
				sHtml = myWebClient.DownloadString(sAddress);
				return sHtml.Contains(sCode);
			}
		#pragma warning disable 168
			catch (Exception e2)
		#pragma warning restore 168
			{
			}
		}
		finally
		{
			myWebClient.Dispose();
			Request.Remove();
		}

		// Reached only when both downloads throw, so a failed download counts as the code not
		// being found.
		return false;
	}

}
