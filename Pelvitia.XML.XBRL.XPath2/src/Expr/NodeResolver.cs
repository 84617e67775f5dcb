using Pelvitia.XML.XBRL.XPath2.DM;

namespace Pelvitia.XML.XBRL.XPath2.Expr
{
    public interface NodeResolver
    {
        /// <summary>
		/// resolves a argument value of fn:doc() to the root node.
		/// </summary>
		/// <param name="uri">uri to document</param>
		/// <returns>root node of the document</returns>
		RootNode resolveDocument(string uri);
    }
}
