using System;
using System.IO;

namespace Pelvitia.XML.XBRL.Sax
{
	/// <summary>
	/// A single input source for an XML entity (port of org.xml.sax.InputSource): a character
	/// stream, else a byte stream, else the system identifier (a URI or a file path) is read.
	/// </summary>
	public class InputSource
	{
		private string publicId;
		private string systemId;
		private Stream byteStream;
		private TextReader characterStream;

		public InputSource()
		{
		}

		public InputSource(string systemId)
		{
			this.systemId = systemId;
		}

		public InputSource(Stream byteStream)
		{
			this.byteStream = byteStream;
		}

		public InputSource(TextReader characterStream)
		{
			this.characterStream = characterStream;
		}

		public virtual void setPublicId(string publicId)
		{
			this.publicId = publicId;
		}

		public virtual string getPublicId()
		{
			return publicId;
		}

		public virtual void setSystemId(string systemId)
		{
			this.systemId = systemId;
		}

		public virtual string getSystemId()
		{
			return systemId;
		}

		public virtual void setByteStream(Stream byteStream)
		{
			this.byteStream = byteStream;
		}

		public virtual Stream getByteStream()
		{
			return byteStream;
		}

		public virtual void setCharacterStream(TextReader characterStream)
		{
			this.characterStream = characterStream;
		}

		public virtual TextReader getCharacterStream()
		{
			return characterStream;
		}
	}
}
