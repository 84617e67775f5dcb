/*
 * Holds Documentation items: add one, insert one given a second Documentation as reference, remove
 * one, and read them back as a DocumentationList.
 */
namespace Pelvitia.XML.XBRL.XWand.Common
{
    using System;
    using System.Runtime.InteropServices;
    [Guid("818A62E7-3724-4f19-990A-9C630679A0B7")]
    public interface DocumentationHolder
    {
        void addDocumentation(Documentation documentation);
        void insertDocumentation(Documentation documentation, Documentation ref_Renamed);
        /// <summary>
        /// Only removal reports a result as a bool; add and insert return nothing.
        /// </summary>
        bool removeDocumentation(Documentation documentation);
        DocumentationList Documentations { get; }
    }
}
