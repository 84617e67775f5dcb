using System;

namespace Pelvitia.XML.XBRL.Sax
{
	/// <summary>
	/// A place in an XML document (the port of org.xml.sax.Locator with the setters of
	/// org.xml.sax.helpers.LocatorImpl). The event reader that it is given to keeps it on the
	/// current event; the copy constructor takes a snapshot. Lines and columns start at 1, and
	/// -1 means unknown.
	/// </summary>
	[Serializable]
	public class Locator
	{
		private string publicId;
		private string systemId;
		private int lineNumber = -1;
		private int columnNumber = -1;

		public Locator()
		{
		}

		public Locator(Locator locator)
		{
			if (locator != null)
			{
				publicId = locator.getPublicId();
				systemId = locator.getSystemId();
				lineNumber = locator.getLineNumber();
				columnNumber = locator.getColumnNumber();
			}
		}

		public virtual string getPublicId()
		{
			return publicId;
		}

		public virtual void setPublicId(string publicId)
		{
			this.publicId = publicId;
		}

		public virtual string getSystemId()
		{
			return systemId;
		}

		public virtual void setSystemId(string systemId)
		{
			this.systemId = systemId;
		}

		public virtual int getLineNumber()
		{
			return lineNumber;
		}

		public virtual void setLineNumber(int lineNumber)
		{
			this.lineNumber = lineNumber;
		}

		public virtual int getColumnNumber()
		{
			return columnNumber;
		}

		public virtual void setColumnNumber(int columnNumber)
		{
			this.columnNumber = columnNumber;
		}
	}
}
