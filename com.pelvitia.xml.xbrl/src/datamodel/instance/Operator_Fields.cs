/*
 * Holds the two string constants naming the operations an Operator can carry in Name.
 */
namespace com.pelvitia.xml.xbrl.datamodel.instance
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("79156CA7-902D-3E77-ABD5-4233D91F0453")]
    public struct Operator_Fields
    {
        public const string NAME_MULTIPLY = "multiply";
        public const string NAME_DIVIDE = "divide";
    }
}
