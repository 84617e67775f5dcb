using System;
using System.IO;
using System.Xml;

namespace Pelvitia.XML.XBRL.Jaxp.Transform
{
	/// <summary>
	/// Input of a transformation (port of javax.xml.transform.Source).
	/// </summary>
	public interface Source
	{
		string SystemId { get; set; }
	}

	/// <summary>
	/// Holder of a transformation's result (port of javax.xml.transform.Result).
	/// </summary>
	public interface Result
	{
		string SystemId { get; set; }
	}

	/// <summary>
	/// An error while transforming (port of javax.xml.transform.TransformerException). It is an
	/// XmlException, so the callers that catch XML errors around a transformation take it.
	/// </summary>
	[Serializable]
	public class TransformerException : XmlException
	{
		public TransformerException(string message) : base(message)
		{
		}

		public TransformerException(Exception e) : base(e != null ? e.Message : null, e)
		{
		}

		public TransformerException(string message, Exception e) : base(message, e)
		{
		}

		public virtual Exception getException()
		{
			return InnerException;
		}
	}
}
