/*
 * Exposes the parts of a qualified XML name: namespace, local part, prefix and full qualified
 * form.
 */
using System;

namespace Pelvitia.XML.XBRL.Xsc
{
    /// <summary>
    /// 
    /// QName interface.
    /// </summary>
    public interface QName
    {
        String getNamespace();
        String getLocalPart();
        String getQualifiedName();
        String getPrefix();
    }
}
