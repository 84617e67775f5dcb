/*
 * Looks up a localized message for a numeric error code, choosing the Japanese resource set for
 * Japanese cultures and the default set otherwise, and falling back to the message under key
 * "0000".
 */
using System;
using System.Globalization;
using System.Resources;

namespace Pelvitia.XML.XBase.Resolver.Helper
{
    /// <summary>
    /// Message Creator
    /// </summary>
    public class MessageCreator
    {
        public static String createMessage(int errorCode)
        {

            CultureInfo loc = CultureInfo.CurrentCulture;
            try
            {
                String msg;

                try
                {

                    // Both names are compared because a neutral "ja" culture is not equal to
                    // "ja-JP"; the key is the code in lowercase hexadecimal, so 255 becomes "ff".
                    if (loc.Equals(new CultureInfo("ja-JP")) ||
                     loc.Equals(new CultureInfo("ja")))
                        msg = XBaseResource_ja.getString(Convert.ToString(errorCode, 16));
                    else
                        msg = XBaseResource.getString(Convert.ToString(errorCode, 16));
                }
                catch (MissingManifestResourceException)
                {
                    // Get default/error message
                    if (loc.Equals(new CultureInfo("ja-JP")) ||
                        loc.Equals(new CultureInfo("ja")))
                        msg = XBaseResource_ja.getString("0000");
                    else
                        msg = XBaseResource.getString("0000");
                }
                return msg;
            }
            catch (MissingManifestResourceException)
            {
                // Reached only when the fallback "0000" lookup also throws.
                return "Error in localization or getting default error message!";
            }
        }
    }
}
