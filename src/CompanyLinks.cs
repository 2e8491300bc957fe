/*
 * Builds the web addresses the program opens and reads two pages from that site: the support page,
 * scanned for the newest build's date, and a list of banned license codes. Every page address is
 * WebsiteUrl plus a fixed path, so the environment override moves all of them together, and the
 * upgrade and update pages are picked by App.ProductName. Both downloads turn off the proxy, retry
 * once after a two-second pause, and bracket the network work with ConnectionList.Add and Remove.
 * OpenUrl hands any of these addresses to the shell and falls back to xdg-open when that start
 * fails.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;

internal static class CompanyLinks
{
    internal static void OpenUrl(string url)
    {
        try
        {
            // On .NET Framework, Process.Start with a bare string goes through the shell, so an
            // http address, a mailto: link or a folder path opens in whatever program is
            // registered for it.
            Process.Start(url);
        }
        catch (System.ComponentModel.Win32Exception)
        {
            // With no Windows shell to open it (Mono on Linux), the address, mailto: or folder
            // goes to the desktop opener.
            Process.Start(new ProcessStartInfo("xdg-open", "\"" + url + "\"") { UseShellExecute = false });
        }
    }

    internal static string WebsiteUrl
    {
        get
        {
            // The setting CONVERTER_SITE_URL points the site address at another server, such as
            // the stand-in site in stubs/site on this machine.
            string site = Environment.GetEnvironmentVariable("CONVERTER_SITE_URL");
            // An empty variable counts as unset, so the built-in address is used. Trailing slashes
            // are trimmed because every path below starts with '/': a value ending in 'site/' plus
            // '/support.html' would otherwise give 'site//support.html'.
            if (!string.IsNullOrEmpty(site))
                return site.TrimEnd('/');
            return "https://www.converter-vendor.example";
        }
    }

    internal static string HelpUrl
    {
        get
        {
            return WebsiteUrl + "/help/instant-csharp-help.html";
        }
    }

    internal static string OrderUrl
    {
        get
        {
            return WebsiteUrl + "/order/order.html";
        }
    }

    internal static string FreeEditionsUrl
    {
        get
        {
            return WebsiteUrl + "/free_editions.html";
        }
    }

    internal static string SupportUrl
    {
        get
        {
            return WebsiteUrl + "/support.html";
        }
    }

    internal static string SupportEmail
    {
        get
        {
            // Returned as a mailto: link so it can go straight to OpenUrl like the page addresses.
            return "mailto:support@converter-vendor.example";
        }
    }

    internal static string LatestBuildDate
    {
        get
        {
            try
            {
                string htmlCurrentSupport = "";

                using (var client = new System.Net.WebClient())
                {
                    // A null Proxy sends the request directly and skips any system proxy setup.
                    client.Proxy = null;

                    // Paired with the Remove in the finally below, so the connection is released
                    // whether the download succeeds, fails or returns early.
                    ConnectionList.Add();
                    try
                    {
                        try
                        {
                            htmlCurrentSupport = client.DownloadString(SupportUrl);
                        }
                        catch (Exception) //actual exceptions vary
                        {
                            System.Threading.Thread.Sleep(2000); //delay for connection to complete
                            try
                            {
                                // Only one retry is made. If it also fails, the property gives up
                                // with an empty string, and that return still passes through the
                                // finally.
                                htmlCurrentSupport = client.DownloadString(SupportUrl);
                            }
                            catch (Exception)
                            {
                                return "";
                            }
                        }
                    }
                    finally
                    {
                        ConnectionList.Remove();
                    }
                }

                // dateStart is the index just past the phrase that introduces the build date, or
                // -1 when neither page layout is found.
                int dateStart = FindLatestBuildStart(htmlCurrentSupport, App.ProductName);

                if (dateStart > -1)
                {
                    // The date text runs up to the next period. For example, dateStart 75 and a
                    // '.' at 90 give the 15 characters from 75 to 89. With no period after
                    // dateStart there is no result.
                    int maxLength = htmlCurrentSupport.IndexOf('.', dateStart);
                    if (maxLength > -1)
                    {
                        string temp = htmlCurrentSupport.Substring(dateStart, maxLength - dateStart);
                        try
                        {
                            // A date that parses is rewritten in the local long-date format. Text
                            // that DateTime.Parse rejects is returned exactly as it appears on the
                            // page.
                            return DateTime.Parse(temp).ToLongDateString();
                        }
                        catch (Exception)
                        {
                            return temp;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the phrase or the closing period is missing, or when anything above
            // throws and the outer catch discards the exception.
            return "";
        }
    }

    internal static string UpgradeOrderUrl
    {
        get
        {
            // The product name must match exactly and case-sensitively. An unlisted name yields an
            // empty string rather than a site address, so callers must check for it.
            switch (App.ProductName)
            {
                case "C++ to VB Converter":
                    return WebsiteUrl + "/order/order_upgrade_cplus_to_vb_converter.html";
                case "C++ to C# Converter":
                    return WebsiteUrl + "/order/order_upgrade_cplus_to_csharp_converter.html";
                case "C++ to Java Converter":
                    return WebsiteUrl + "/order/order_upgrade_cplus_to_java_converter.html";
                case "C# to C++ Converter":
                    return WebsiteUrl + "/order/order_upgrade_csharp_to_cplus_converter.html";
                case "VB to C++ Converter":
                    return WebsiteUrl + "/order/order_upgrade_vb_to_cplus_converter.html";
                case "Java to C++ Converter":
                    return WebsiteUrl + "/order/order_upgrade_java_to_cplus_converter.html";
                case "Java to C# Converter":
                    return WebsiteUrl + "/order/order_upgrade_java_to_csharp_converter.html";
                case "Java to VB Converter":
                    return WebsiteUrl + "/order/order_upgrade_java_to_vb_converter.html";
                case "C# to Java Converter":
                    return WebsiteUrl + "/order/order_upgrade_csharp_to_java_converter.html";
                case "VB to Java Converter":
                    return WebsiteUrl + "/order/order_upgrade_vb_to_java_converter.html";
                case "Instant C#":
                    return WebsiteUrl + "/order/order_upgrade_instant_csharp.html";
                case "Instant VB":
                    return WebsiteUrl + "/order/order_upgrade_instant_vb.html";
                default:
                    return "";
            }
        }
    }

    internal static string UpdateInfoUrl
    {
        get
        {
            // Same product list as UpgradeOrderUrl, but the update page names follow no single
            // pattern, so each one is spelled out. Unknown products get an empty string.
            switch (App.ProductName)
            {
                case "C++ to VB Converter":
                    return WebsiteUrl + "/updates/cplus_to_vb_converter_update.html";
                case "C++ to C# Converter":
                    return WebsiteUrl + "/updates/cplus_to_csharp_converter_update.html";
                case "C++ to Java Converter":
                    return WebsiteUrl + "/updates/cplus_to_java_converter_update.html";
                case "C# to C++ Converter":
                    return WebsiteUrl + "/updates/csharp_to_cplus_converter_update.html";
                case "VB to C++ Converter":
                    return WebsiteUrl + "/updates/vb_to_cplus_converter_update.html";
                case "Java to C++ Converter":
                    return WebsiteUrl + "/updates/java_to_cplus_converter_update.html";
                case "Java to C# Converter":
                    return WebsiteUrl + "/updates/java_to_csharp_update.html";
                case "Java to VB Converter":
                    return WebsiteUrl + "/updates/java_to_vb_update.html";
                case "C# to Java Converter":
                    return WebsiteUrl + "/updates/csharp_to_java_update.html";
                case "VB to Java Converter":
                    return WebsiteUrl + "/updates/vb_to_java_update.html";
                case "Instant C#":
                    return WebsiteUrl + "/updates/instant_csharp_update.html";
                case "Instant VB":
                    return WebsiteUrl + "/updates/instant_vb_update.html";
                default:
                    return "";
            }
        }
    }

    /// <summary>
    /// Chains the two lookups: the position of the version phrase, or -1, decides which page layout
    /// FindBuildInfoStart searches.
    /// </summary>
    private static int FindLatestBuildStart(string htmlCurrentSupport, string appName)
    {
        var buildStart = FindCurrentVersionStart(htmlCurrentSupport, appName);
        return FindBuildInfoStart(htmlCurrentSupport, appName, buildStart);
    }

    internal static int FindCurrentVersionStart(string htmlCurrentSupport, string appName)
    {
        string startText = "The current version of <b>" + appName + "</b> is ";
        return StringFunctions.IndexOfInCode(htmlCurrentSupport, startText, 0);
    }

    internal static int FindBuildInfoStart(string htmlCurrentSupport, string appName, int buildStart)
    {
        // When the page states a current version, the build phrase is searched only from that
        // position on, so only an occurrence at or after it counts.
        if (buildStart > -1)
        {
            var versionStart = StringFunctions.IndexOfInCode(htmlCurrentSupport, "The latest build is ", buildStart);
            
            if (versionStart > -1)
                return versionStart + "The latest build is ".Length;
        }
        else
        {
            // With no version phrase, the product-specific build-date phrase is searched from the
            // start of the page instead.
            string startText = "The latest build date for <b>" + appName + "</b> is ";
            int dateStart = StringFunctions.IndexOfInCode(htmlCurrentSupport, startText, 0);

            if (dateStart > -1)
                return dateStart + startText.Length;
        }
        // Also reached when the version phrase exists but no build phrase follows it. The
        // build-date phrase is not tried in that case.
        return -1;
    }

    /// <summary>
    /// Reports whether a license code is on the site's banned list, either banned for every product
    /// (a '-*' entry) or for this user's product ID.
    /// </summary>
    [DebuggerHidden]
    internal static bool IsCodeBanned(string code, string userProductID)
    {
        string bannedCodesURL = WebsiteUrl + "/banned_codes.html";
        string bannedCodes = "";

        using (var client = new System.Net.WebClient())
        {
            client.Proxy = null;

            try
            {
                // Add sits inside the try, so the finally's Remove runs even when the first
                // download throws. The retry in the catch falls inside the same Add/Remove span,
                // and if it also fails bannedCodes stays empty.
                ConnectionList.Add();
                bannedCodes = client.DownloadString(bannedCodesURL);
            }
            catch
            {
                System.Threading.Thread.Sleep(2000); //delay for connection to complete
                try
                {
                    bannedCodes = client.DownloadString(bannedCodesURL);
                }
                catch
                {
                }
            }
            finally
            {
                ConnectionList.Remove();
            }
        }

        // Only the first 10 characters are matched, and code must have at least 10 or Substring
        // throws. For example, 'ABCDEFGHIJ-XYZ' is looked up as 'ABCDEFGHIJ-*' and, with product
        // ID '7', as 'ABCDEFGHIJ-7'.
        string start = code.Substring(0, 10);
        if (Extensions.IndexOfOrdinal(bannedCodes, start + "-*") > -1)
            return true;
        // An empty product ID skips the per-product check, leaving only the wildcard entry.
        if (userProductID.Length > 0 && Extensions.IndexOfOrdinal(bannedCodes, start + "-" + userProductID) > -1)
            return true;

        return false;
    }
}
