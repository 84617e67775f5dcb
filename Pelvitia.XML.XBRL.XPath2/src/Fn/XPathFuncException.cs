using System;
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.XPath2.Expr;

namespace Pelvitia.XML.XBRL.XPath2.Fn
{
	/// <summary>
	/// The exception class for errors on XPath function operations.
	/// </summary>
	internal class XPathFuncException : XPathExprException
	{
		private const long serialVersionUID = 7550123080746890085L;

		/// <summary>
		/// Carries a numbered error code with its message arguments, the items in error and an
		/// optional cause.
		/// </summary>
		internal XPathFuncException(int code, string[] texts, ItemIterator itemIter, Exception exc)
			: base(code, texts, itemIter, exc) { }

		internal XPathFuncException(AtomicQNameValue qname, string desc, ItemIterator iter)
			: base(qname, desc, iter) { }
	}
}
