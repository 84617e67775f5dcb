using System;
using System.Collections;

namespace Pelvitia.XML.XLink.Processor
{
	/// <summary>
	/// Properties of the XLink and XPointer processors, by name:
	/// "http://www.pelvitia.com/xml/xlink/id-mode" ("loose" or "strict") and
	/// "http://www.pelvitia.com/xml/xlink/parser" (the Jaxp DocumentBuilder that loads linked
	/// documents).
	/// </summary>
	public class XLinkProperties
	{
		private Hashtable impl = new Hashtable();

		/// <summary>
		/// Sets the property and returns its previous value.
		/// </summary>
		public virtual Object put(String name, Object value_Renamed)
		{
			Object old = impl[name];
			impl[name] = value_Renamed;
			return old;
		}

		public virtual Object get(String name)
		{
			return impl[name];
		}
	}
}
