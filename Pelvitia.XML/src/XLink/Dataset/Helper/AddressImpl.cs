using System;

namespace Pelvitia.XML.XLink.Dataset.Helper
{
	/// <summary>
	/// The address of an xlink:href.
	/// </summary>
	public sealed class AddressImpl : Address
	{
		private String documentBaseURI;
		private String uri;
		private String fragmentIdentifier;
		private String encodedAbsoluteURI;

		/// <param name="documentBaseURI">the base URI of the document holding the href</param>
		/// <param name="uri">the href without its fragment</param>
		/// <param name="fragmentIdentifier">the fragment, "" when there is none</param>
		/// <param name="encodedAbsoluteURI">the href resolved against the XML base</param>
		internal AddressImpl(String documentBaseURI, String uri, String fragmentIdentifier, String encodedAbsoluteURI)
		{
			this.documentBaseURI = documentBaseURI;
			this.uri = uri;
			this.fragmentIdentifier = fragmentIdentifier;
			this.encodedAbsoluteURI = encodedAbsoluteURI;
		}

		public String URI
		{
			get { return uri; }
		}

		public String FragmentIdentifier
		{
			get { return fragmentIdentifier; }
		}

		public String EncodedAbsoluteURI
		{
			get { return encodedAbsoluteURI; }
		}
	}
}
