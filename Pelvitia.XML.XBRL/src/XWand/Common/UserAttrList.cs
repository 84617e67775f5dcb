/*
 * Extra attributes, addressed either by index or by namespace URI plus local name. getIndex
 * converts a name into the index that setValue and removeAttribute(int) take.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("2CF43C44-C956-4852-BCCD-0AF2CCDD3EB3")]
    public interface UserAttrList
    {
        string getNamespaceURI(int index);
        string getLocalName(int index);
        string getValue(string namespaceURI, string localName);
        string getValue(int index);
        /// <summary>
        /// getValueByIndex has the same signature as getValue(int), and getValueByName matches
        /// getValue(string, string).
        /// </summary>
        string getValueByIndex(int index);
        int getIndex(string namespaceURI, string localName);
        void clear();
        void setAttribute(string namespaceURI, string localName, string value_Renamed);
        void setValue(int index, string value_Renamed);
        /// <summary>
        /// Removing by index returns nothing; removing by name returns a bool.
        /// </summary>
        void removeAttribute(int index);
        string getValueByName(string namespaceURI, string localName);
        bool removeAttribute(string namespaceURI, string localName);
        /// <summary>
        /// Length is the count that the index-based methods work against.
        /// </summary>
        int Length { get; }
    }
}
