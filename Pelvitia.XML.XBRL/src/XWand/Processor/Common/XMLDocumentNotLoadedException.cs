namespace Pelvitia.XML.XBRL.XWand.Processor.Common
{
	using System;

	/// <summary>
	/// Thrown when a document that a link refers to has not been loaded; the message is the
	/// system id of that document.
	/// </summary>
	[Serializable]
	public class XMLDocumentNotLoadedException : SystemException
	{
		public XMLDocumentNotLoadedException(string systemId) : base(systemId)
		{
		}

		public virtual string SystemId
		{
			get { return Message; }
		}
	}
}
