/*
 * Instance-specific document information that keeps a back-reference to its owning document, fixed
 * in the constructor and exposed read-only; ContextImpl's Id setter reaches the document through
 * it to check for duplicate ids.
 */
namespace com.pelvitia.xml.xbrl.datamodel.impl.instance {

    using com.pelvitia.xml.xbrl.datamodel.common;
    using com.pelvitia.xml.xbrl.datamodel.core;
    using com.pelvitia.xml.xbrl.datamodel.impl.common;
    using com.pelvitia.xml.xbrl.datamodel.instance;

    using System;

    [Serializable] public sealed class InstanceInformationImpl : DocumentInformationImpl, InstanceInformation {

        private XBRLDocument xbrlDoc;

        public XBRLDocument OwnerDocument {
            get {
                return xbrlDoc;
            }
        }

        public override XBRLDocumentType DocumentType {
            get {
                return XBRLDocumentType.DOCUMENT_TYPE_INSTANCE;
            }
        }

        public InstanceInformationImpl(XBRLDocument xbrlDoc) : base() {
            this.xbrlDoc = xbrlDoc;
        }

    }

}
