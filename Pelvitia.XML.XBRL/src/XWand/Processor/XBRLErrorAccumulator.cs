namespace Pelvitia.XML.XBRL.XWand.Processor
{
	using System.Collections;

	/// <summary>
	/// An error handler that keeps every report with its kind ("TYPE_MESSAGE", "TYPE_WARNING",
	/// "TYPE_ERROR", "TYPE_FATAL_ERROR") so that they can be passed on later, in order, from one
	/// thread. It never asks for the exception to be thrown.
	/// </summary>
	public class XBRLErrorAccumulator : XBRLErrorHandler
	{
		private readonly ArrayList m_errors = new ArrayList();
		private readonly ArrayList m_types = new ArrayList();

		public virtual int Count
		{
			get { lock (m_errors) { return m_errors.Count; } }
		}

		public virtual XBRLProcessorException getError(int index)
		{
			lock (m_errors) { return (XBRLProcessorException) m_errors[index]; }
		}

		public virtual string getType(int index)
		{
			lock (m_errors) { return (string) m_types[index]; }
		}

		private void add(string type, XBRLProcessorException exception)
		{
			lock (m_errors)
			{
				m_errors.Add(exception);
				m_types.Add(type);
			}
		}

		public virtual void error(XBRLProcessorException exception, ref bool throwFlag)
		{
			add("TYPE_ERROR", exception);
		}

		public virtual void fatalError(XBRLProcessorException exception, ref bool throwFlag)
		{
			add("TYPE_FATAL_ERROR", exception);
		}

		public virtual void warning(XBRLProcessorException exception, ref bool throwFlag)
		{
			add("TYPE_WARNING", exception);
		}

		public virtual void message(XBRLProcessorException exception, ref bool throwFlag)
		{
			add("TYPE_MESSAGE", exception);
		}
	}
}
