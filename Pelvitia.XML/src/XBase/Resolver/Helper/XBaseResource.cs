using System;
using System.Collections;
using System.Resources;

namespace Pelvitia.XML.XBase.Resolver.Helper
{
	/// <summary>
	/// The XBase messages, by error code in hexadecimal; "0000" is the default message.
	/// </summary>
	internal class XBaseResource
	{
		private static readonly Hashtable messages = new Hashtable();

		static XBaseResource()
		{
			messages["0000"] = "Unknown error.";
			messages["1"] = "The document base URI is not a valid absolute URI.";
		}

		/// <summary>
		/// A key without a message throws MissingManifestResourceException.
		/// </summary>
		internal static String getString(String key)
		{
			return lookup(messages, key);
		}

		internal static String lookup(Hashtable table, String key)
		{
			String msg = (String)table[key];
			if (msg == null)
			{
				throw new MissingManifestResourceException(key);
			}
			return msg;
		}
	}
}
