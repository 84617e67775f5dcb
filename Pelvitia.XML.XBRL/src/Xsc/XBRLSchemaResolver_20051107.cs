using System;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Pelvitia.XML.XBRL;
using Pelvitia.XML.XBRL.Sax;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.Xsc {
internal class XBRLSchemaResolver_20051107 : EntityResolverEx, EntityResolver {

    private readonly String[] m_namespaceNames = {
        "http://www.xbrl.org/2003/instance",
        "http://www.xbrl.org/2003/linkbase",
        "http://www.xbrl.org/2003/ref",
        "http://www.xbrl.org/2003/XLink",
        "http://www.w3.org/1999/xlink",
        "http://www.w3.org/XML/1998/namespace",
        Pelvitia.XML.XBRL.Xsc.XBRLSchema.URN_XBRLSCHEMA_COMPILED,
    };

    private readonly String[] m_systemIds = {
        "http://www.xbrl.org/2003/xbrl-instance-2003-12-31.xsd",
        "http://www.xbrl.org/2003/xbrl-linkbase-2003-12-31.xsd",
        "http://www.xbrl.org/2003/xbrl-ref.xsd",
        "http://www.xbrl.org/2003/xl-2003-12-31.xsd",
        "http://www.xbrl.org/2003/xlink-2003-12-31.xsd",
        "http://www.w3.org/XML/1998/namespace.xsd",
        "http://pelvitia.com/xml/2003/xbrl-bootstrap.xsc",
    };

    private readonly String[] m_fileNames = {
        "xbrl-instance-2005-11-07.xsd",
        "xbrl-linkbase-2005-11-07.xsd",
        "xbrl-ref-2003-09-30.xsd",
        "xl-2005-11-07.xsd",
        "xlink-2005-11-07.xsd",
        "xml.xsd",
        "xbrl-bootstrap_20051107.xsc",
    };

    private readonly String[] m_resourceNames;

    internal XBRLSchemaResolver_20051107() {
        m_resourceNames = new String[m_systemIds.Length];
        String[] list = Assembly.GetExecutingAssembly().GetManifestResourceNames();
        for (int i = 0; i < m_systemIds.Length; i++) {
            String p = m_fileNames[i];
            for (int j = 0; j < list.Length; j++) {
                if (list[j].EndsWith(p)) {
                    m_resourceNames[i] = list[j];
                    break;
                }
            }
        }
    }

    public virtual InputSource resolveEntity(String publicId, String systemId, String namespaceURI) {

        int index;
        if ((index = matchName(namespaceURI, m_namespaceNames)) >= 0) {
            InputSource source = new InputSource(m_systemIds[index]);
            source.setByteStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(m_resourceNames[index]));
            return source;
        }
        return null;
    }

    public virtual InputSource resolveEntity(String publicId, String systemId) {
        return null;
    }

    private static int matchName(String name, String[] nameList) {
        int index = -1;

        if (name != null) {
            name = String.Intern(name);
            for (index = 0; index < nameList.Length; index++) {
                if (nameList[index] == name) {
                    break;
                }
            }
            if (index == nameList.Length) {
                index = -1;
            }
        }
        return index;
    }
}

}	// end of namespace
