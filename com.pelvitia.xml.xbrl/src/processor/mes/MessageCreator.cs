/*
 * Builds localized messages from a resource bundle loaded once at class setup. A public call looks
 * up the text for a numeric code, then swaps the placeholders $1, $2 and so on for the given
 * strings in order.
 */
using System;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.processor.mes
{
	/// <summary>
	/// Message creater with multiple languages.
	/// </summary>
	public sealed class MessageCreator
	{
		public const string REP_WORD_PREFIX = "$";

		private static readonly ResourceBundle res;

		static MessageCreator()
		{
			res = ResourceBundle.getBundle("com.pelvitia.xml.xbrl.processor.mes.XBRLProcessorResource");
		}


		public MessageCreator()
		{
		}

		/// <summary>
		/// Gets a message, replacing all "$xx" by corresponding element of repStrs.
		/// </summary>
		public static string createMessage(int code, string[] repStrs)
		{
			string message = createMessage(code);
			return formatMessage(message, repStrs);
		}

		private static string createMessage(int code)
		{
			try
			{
				// The key is the code in lowercase hexadecimal, so 255 looks up "ff". If the
				// lookup throws MissingManifestResourceException, the entry keyed "0" is used
				// instead.
				return res.getString(Convert.ToString(code,16));
			}
			catch (System.Resources.MissingManifestResourceException)
			{
				return res.getString(Convert.ToString(0,16));
			}
		}

		private static string formatMessage(string message, string[] repStrs)
		{
			// For each $n, only its first occurrence is replaced, and a null entry inserts
			// UNKNOWN. A $n that is absent from the message is skipped.
			for (int i = 0; i < repStrs.Length; i++)
			{
				string key = REP_WORD_PREFIX + (i + 1);
				string @value = repStrs[i] != null ? repStrs[i] : "UNKNOWN";

				int index = message.IndexOf(key);
				if (index >= 0)
				{
					message = message.Substring(0, index) + @value + message.Substring(index + key.Length, message.Length - (index + key.Length));
				}
			}
			return message;
		}
	}
}
