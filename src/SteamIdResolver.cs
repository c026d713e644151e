/*
 * Turns a user-supplied identifier into a formatted account string by recognising three input
 * shapes: a colon-separated triple, a link containing a recognised fragment, and a bare number or
 * custom name. Numeric forms go straight to ConvertId. Links and names are resolved by downloading
 * an XML document and reading one number from it with an XPath query. Every literal, URL part and
 * message comes from StringDecoder.DecodeString by integer id, so the same id always yields the
 * same text. FetchProfileValue uses the same suffix and loading pattern to pull a single text
 * value for a profile.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

public sealed partial class SteamIdResolver
{
    public SteamIdResolver()
    {
    }

    /// <summary>
    /// Tries the input shapes in a fixed order and returns the conversion of the first match. The
    /// input is lowered first, so prefixes, fragments and custom names match regardless of case,
    /// and links are fetched in lower case.
    /// </summary>
    public static string ResolveSteamId(string input)
    {
        string lowered = input.ToLower();
        long parsedId = -1L;
        if (!lowered.Equals(string.Empty))
        {
            // Inputs longer than 80 characters are rejected before any parsing or network access.
            if (lowered.Length > 80)
            {
                return StringDecoder.DecodeString(-2132925206);
            }
            if (lowered.StartsWith(StringDecoder.DecodeString(-2132925229)))
            {
                // A triple whose middle and last parts are 1 and 5 gives universe 1 and account 5,
                // and ConvertId yields 5*2 + 1 + 76561197960265728 = 76561197960265739.
                string[] parts = lowered.Split(new char[]
                {
                    ':'
                });
                long universe = -1L;
                long accountNumber = -1L;
                if (parts.Length == 3 && (long.TryParse(parts[1], out universe) && long.TryParse(parts[2], out accountNumber)))
                {
                    return SteamIdResolver.ConvertId(SteamIdResolver.IdKind.SteamId, accountNumber.ToString(), universe.ToString());
                }
                // Any other part count or a non-numeric part lands here; ConvertId returns the
                // same decoded id for a non-positive account.
                return StringDecoder.DecodeString(-2132925279);
            }
            else
            {
                if (lowered.Contains(StringDecoder.DecodeString(-2132925308)))
                {
                    string[] segments = lowered.Split(new char[]
                    {
                        '/'
                    });
                    long segmentId = -1L;
                    // Takes the first '/'-separated segment that parses as a long.
                    foreach (string segment in segments)
                    {
                        if (long.TryParse(segment, out segmentId))
                        {
                            break;
                        }
                    }
                    // long.TryParse writes 0 when it fails, so if no segment is numeric, segmentId
                    // ends as 0 rather than -1, and the decoded-substring test alone decides
                    // whether it is used.
                    if (segmentId > -1L && segmentId.ToString().Contains(StringDecoder.DecodeString(-2132925300)))
                    {
                        return SteamIdResolver.ConvertId(SteamIdResolver.IdKind.CommunityId, segmentId.ToString(), string.Empty);
                    }
                    long profileId = -1L;
                    try
                    {
                        // Only absolute http or https links on the host accepted by IsProfileLink
                        // are fetched; other links are echoed back after a decoded prefix.
                        if (!SteamIdResolver.IsProfileLink(lowered))
                        {
                            return StringDecoder.DecodeString(-2132925320) + lowered;
                        }
                        // Appends a decoded suffix to the link, loads it as XML with DTDs ignored,
                        // and reads the first node matched by a decoded XPath as a long. Any load,
                        // parse or conversion failure goes to the catch.
                        using (XmlTextReader reader = new XmlTextReader(lowered + StringDecoder.DecodeString(-2132925294)))
                        {
                            reader.DtdProcessing = DtdProcessing.Ignore;
                            XPathDocument document = new XPathDocument(reader);
                            XPathNavigator navigator = document.CreateNavigator();
                            XPathNodeIterator iterator = navigator.Select(StringDecoder.DecodeString(-2132925343));
                            iterator.MoveNext();
                            profileId = iterator.Current.ValueAsLong;
                        }
                    }
                    catch
                    {
                        return StringDecoder.DecodeString(-2132925320) + lowered;
                    }
                    // The fetched number must contain the same decoded substring used for bare
                    // numbers before it is converted.
                    if (!profileId.ToString().Contains(StringDecoder.DecodeString(-2132925300)))
                    {
                        return StringDecoder.DecodeString(-2132925394);
                    }
                    return SteamIdResolver.ConvertId(SteamIdResolver.IdKind.CommunityId, profileId.ToString(), string.Empty);
                }
                else
                {
                    // A bare number that passes the same substring test is converted as it stands,
                    // with no network access.
                    if (long.TryParse(lowered, out parsedId) && parsedId.ToString().Contains(StringDecoder.DecodeString(-2132925300)))
                    {
                        return SteamIdResolver.ConvertId(SteamIdResolver.IdKind.CommunityId, lowered, string.Empty);
                    }
                    long customId = -1L;
                    try
                    {
                        // Anything else is treated as a custom name and placed between the shared
                        // suffix and the decoded base URL, which is the same URL whose host
                        // IsProfileLink compares against.
                        using (XmlTextReader reader = new XmlTextReader(StringDecoder.DecodeString(-2132925440) + lowered + StringDecoder.DecodeString(-2132925294)))
                        {
                            reader.DtdProcessing = DtdProcessing.Ignore;
                            XPathDocument document = new XPathDocument(reader);
                            XPathNavigator navigator = document.CreateNavigator();
                            XPathNodeIterator iterator = navigator.Select(StringDecoder.DecodeString(-2132925343));
                            iterator.MoveNext();
                            customId = iterator.Current.ValueAsLong;
                        }
                    }
                    catch
                    {
                        return StringDecoder.DecodeString(-2132924948);
                    }
                    if (!customId.ToString().Contains(StringDecoder.DecodeString(-2132925300)))
                    {
                        return StringDecoder.DecodeString(-2132924972);
                    }
                    return SteamIdResolver.ConvertId(SteamIdResolver.IdKind.CommunityId, customId.ToString(), string.Empty);
                }
            }
        }
        else
        {
            // Empty input returns the same decoded id that ConvertId uses for an unknown kind.
            return StringDecoder.DecodeString(-2132925015);
        }
    }

    /// <summary>
    /// Builds a URL from a decoded prefix, the profile text and the shared suffix, then returns the
    /// string value of the first node selected by a decoded XPath. Any exception yields a fixed
    /// decoded fallback.
    /// </summary>
    public static string FetchProfileValue(string profile)
    {
        string result;
        try
        {
            using (XmlTextReader reader = new XmlTextReader(StringDecoder.DecodeString(-2132925055) + profile + StringDecoder.DecodeString(-2132925294)))
            {
                reader.DtdProcessing = DtdProcessing.Ignore;
                XPathDocument document = new XPathDocument(reader);
                XPathNavigator navigator = document.CreateNavigator();
                XPathNodeIterator iterator = navigator.Select(StringDecoder.DecodeString(-2132925077));
                iterator.MoveNext();
                result = iterator.Current.Value;
            }
        }
        catch
        {
            result = StringDecoder.DecodeString(-2132925120);
        }
        return result;
    }

    /// <summary>
    /// Accepts only absolute http or https URIs whose host equals, ignoring case, the host of the
    /// decoded base URL.
    /// </summary>
    private static bool IsProfileLink(string link)
    {
        Uri linkUri;
        if (!Uri.TryCreate(link, UriKind.Absolute, out linkUri))
        {
            return false;
        }
        if (linkUri.Scheme != Uri.UriSchemeHttp && linkUri.Scheme != Uri.UriSchemeHttps)
        {
            return false;
        }
        Uri communityUri = new Uri(StringDecoder.DecodeString(-2132925440), UriKind.Absolute);
        return string.Equals(linkUri.Host, communityUri.Host, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// For SteamId, value is the account number and universe is added as the low bit. For
    /// CommunityId, value is the full decimal number and universe is unused.
    /// </summary>
    private static string ConvertId(SteamIdResolver.IdKind kind, string value, string universe)
    {
        switch (kind)
        {
            case SteamIdResolver.IdKind.SteamId:
                return (long.Parse(value) * 2L + long.Parse(universe) + 76561197960265728L).ToString();
            case SteamIdResolver.IdKind.CommunityId:
                {
                    // The last decimal digit has the same parity as the whole number, so this
                    // extracts the low bit; for 76561197960265739 the digit 9 gives 1.
                    long authServer = (long.Parse(value.Substring(value.Length - 1, 1)) % 2L == 0L) ? 0 : 1;
                    // Continuing that example, (76561197960265739 - 76561197960265728 - 1) / 2 =
                    // 5, which recovers the account from the triple example above.
                    long accountNumber = (long.Parse(value) - 76561197960265728L - authServer) / 2L;
                    // Numbers at or below the offset give a zero or negative account and return
                    // the same decoded id as a malformed triple.
                    if (accountNumber <= 0L)
                    {
                        return StringDecoder.DecodeString(-2132925279);
                    }
                    // The output is a decoded prefix, the low bit, a decoded separator and the
                    // account number, so the example gives 1 and then 5.
                    return StringDecoder.DecodeString(-2132925135) + authServer + StringDecoder.DecodeString(-2132925178) + accountNumber;
                }
            default:
                return StringDecoder.DecodeString(-2132925015);
        }
    }
}
