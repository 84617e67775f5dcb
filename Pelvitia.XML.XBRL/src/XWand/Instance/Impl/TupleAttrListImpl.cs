using  System;
using  Pelvitia.XML.XBRL.XWand.Common.Impl;
using  Pelvitia.XML.XBRL.XWand.Helper;

namespace  Pelvitia.XML.XBRL.XWand.Instance.Impl
{

    /// <summary>
    /// Tuple Attribute List Class
    /// </summary>
    [Serializable]
    public sealed class TupleAttrListImpl : UserElemAttrListImpl
    {
        /// <summary>
        /// A constructor of TupleAttrListImpl class.
        /// </summary>
        /// <param name="tuple">
        ///        Tuple instance.
        /// </param>
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.UserElemAttrListImpl#UserElemAttrListImpl(UserElementImpl)" />
        //----------------------------------------------------------
        public TupleAttrListImpl(TupleImpl tuple) : base(tuple)
        {
        }

        /// <summary>
        /// Checks required condition of the tuple attribute.
        /// </summary>
        /// <param name="namespaceURI">
        ///        Namespace URI.
        /// </param>
        /// <param name="localName">
        ///        Local name.
        /// </param>
        /// <returns>
        /// True; A tuple can add the attribute.
        /// False; A tuple cannot add the attribute.
        /// </returns>
        /// <remarks>
        ///         False; if the argument is one of follows:
        ///     <ol>
        ///         <li> "http://www.xbrl.org/2003/linkbase" </li>
        ///         <li> "http://www.w3.org/1999/xlink" </li>
        ///         <li>For an XBRL document whose syntax is XBRL 2.1,
        ///                 the name space "http://www.xbrl.org/2003/XLink" </li>
        ///     </ol>
        /// </remarks>
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.Impl.UserElemAttrListImpl#isValidAttribute(String, string)" />
        public override bool isValidAttribute(System.String namespaceURI, System.String localName)
        {
            // Linkbase and XLink namespaces are refused before the base rules are consulted; all
            // other namespaces are decided by the base.
            if (XBRLStringManager.isXbrlLinkbaseNsURI(namespaceURI) || XBRLStringManager.isXbrlXLinkNsURI(namespaceURI) || XBRLStringManager.isXLinkNsURI(namespaceURI))
            {
                return false;
            }
            return base.isValidAttribute(namespaceURI, localName);
        }
    }
}
