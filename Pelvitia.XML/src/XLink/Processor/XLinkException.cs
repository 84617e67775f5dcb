/*
 * Carries a kind and a message code, and builds its Message from them each time it is read. The
 * kind picks a bracketed prefix, and the code picks text from a static table filled once. The
 * constructor does not check the kind against the code, and a code missing from the table still
 * yields a message.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XLink.Processor
{
	/// <summary>
	/// Error in building an XLink data set. The kind is 1 for an XLink markup error, 2 for a
	/// resource that cannot be had, 3 for an internal error and 4 for an unsupported value; the
	/// code selects the message.
	/// </summary>
	public class XLinkException : SystemException
	{
		/// <summary>
		/// The keys are boxed ints. Lookups with the int code match them because boxed ints compare
		/// by value. A short key would not match an int key.
		/// </summary>
		private static readonly Hashtable messages = new Hashtable();

		private short type;
		private int code;

		static XLinkException()
		{
			messages[4097] = "The locator has no xlink:href.";
			messages[4098] = "The xlink:label is not an NCName.";
			messages[4099] = "The xlink:from is not an NCName.";
			messages[4100] = "The xlink:to is not an NCName.";
			messages[4101] = "An arc with the same xlink:from and xlink:to already exists.";
			messages[4102] = "No locator or resource has the label named by xlink:from.";
			messages[4103] = "No locator or resource has the label named by xlink:to.";
			messages[8193] = "The linked resource has no address.";
			messages[8194] = "No document is given.";
			messages[8195] = "The system identifier is not a valid URI.";
			messages[8196] = "The xlink:href cannot be resolved to an absolute URI.";
			messages[8197] = "The linked document cannot be loaded.";
			messages[12289] = "No message reporter is given.";
			messages[12291] = "No document builder is given.";
			messages[12293] = "The document URI is not valid.";
			messages[16385] = "The xlink:actuate value is not supported.";
			messages[16386] = "The xlink:show value is not supported.";
			messages[16387] = "The XPointer of the xlink:href cannot be resolved; the whole document is used.";
		}

		public XLinkException(short type, int code)
		{
			this.type = type;
			this.code = code;
		}

		public virtual int Code
		{
			get { return code; }
		}

		public override string Message
		{
			get
			{
				string kind;
				// Kind 3, and any kind other than 1, 2 or 4, falls to the default and is labelled
				// fatal; kind 4 is labelled a warning.
				switch (type)
				{
					case 1:
						kind = "[XLINK ERROR] ";
						break;
					case 2:
						kind = "[XLINK RESOURCE ERROR] ";
						break;
					case 4:
						kind = "[XLINK WARNING] ";
						break;
					default:
						kind = "[XLINK FATAL ERROR] ";
						break;
				}
				string text = (string)messages[code];
				// An unknown code still gives text. For example, kind 3 with code 12290 yields
				// "[XLINK FATAL ERROR] Error 12290."
				return kind + ((text == null) ? "Error " + code + "." : text);
			}
		}
	}
}
