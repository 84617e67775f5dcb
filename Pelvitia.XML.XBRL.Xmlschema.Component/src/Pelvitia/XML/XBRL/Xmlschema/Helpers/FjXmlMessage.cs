using System.Globalization;
using System.Reflection;

namespace Pelvitia.XML.XBRL.Xmlschema.Helpers
{



	/// <summary>
	/// Error message <br/>
	/// 
	/// Pelvitia.XML.XBRL.Xmlschema.Helpers.FjXmlMessage
	/// </summary>
	public class FjXmlMessage
	{
	   	/// <summary>
		/// English error message file. <br/>
		/// </summary>
		private const string MESSAGE_EN = "Pelvitia.XML.XBRL.Xmlschema.Helpers.FiXmlErrorMessage_en";
		/// <summary>
		/// Japanese error message file. <br/>
		/// 
		/// </summary>
		private const string MESSAGE_JA = "Pelvitia.XML.XBRL.Xmlschema.Helpers.FiXmlErrorMessage_ja";
		/// <summary>
		/// Language environment specified by the user <br/>
		/// </summary>
	   	private static CultureInfo m_locale = null;
		/// <summary>
		/// Constructor <br/>
		/// </summary>
	   	public FjXmlMessage()
		{
	    }

		/// <summary>
		/// Get an error message. <br/>
		/// </summary>
		/// <param name="localeObj">Language environment </param>
		/// <param name="errorCode">Error Code</param>
		/// <returns>Message corresponding to the language environment
		/// If error code is unknown, "missing the error message!" will be returned. </returns>
		virtual public string getMessage(short errorCode, CultureInfo localeObj)
		{
			// A locale set on the class overrides the argument; the argument is used only while
			// m_locale is null, and the current culture only when both are null.
			CultureInfo loc;
			if (m_locale == null)
			{
				loc = localeObj;
			}
			else
			{
				loc = m_locale;
			}
			if (loc == null)
			{
				loc = CultureInfo.CurrentCulture;
			}
			string content = null;
			Assembly p = Assembly.GetAssembly(typeof(FiXmlErrorMessage));
			// Only Japanese selects the Japanese table; every other language falls back to
			// English.
			if ("ja".Equals(loc.TwoLetterISOLanguageName))
			{
				FiXmlErrorMessage_ja fiXmlError = (FiXmlErrorMessage_ja)p.CreateInstance(MESSAGE_JA);
				// Resources are keyed by the code in lowercase hexadecimal, so code 5971 is looked
				// up as "1753".
				content = fiXmlError.getContents(System.Convert.ToString((int) errorCode, 16));
			}
			else
			{
				FiXmlErrorMessage_en fiXmlError = (FiXmlErrorMessage_en)p.CreateInstance(MESSAGE_EN);
				content = fiXmlError.getContents(System.Convert.ToString((int) errorCode, 16));
			}
			// An unknown code yields a fixed English text even when the Japanese table was chosen.
			if (content == null)
			{
				content = "missing the error message! ";
			}
			return content;
		}
	}
}
