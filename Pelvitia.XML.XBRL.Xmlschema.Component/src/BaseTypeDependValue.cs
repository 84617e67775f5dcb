/*
 * Declares integer codes for value kinds and an interface that reads a value in each kind. The
 * interface has two getters per kind: one for a single value and one for an enumeration value. The
 * codes skip the value 8, and the interface has no getter for the QName kind. getValueType returns
 * an int, and nothing shown ties that int to these codes.
 */
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    using Pelvitia.XML.XBRL.Xmlschema.Util;

    public struct BaseTypeDependValue_Fields
    {
        public const int ANYSIMPLETYPE = 0;
        public const int STRING_TYPE = 1;
        public const int FLOAT_TYPE = 2;
        public const int DOUBLE_TYPE = 3;
        public const int DECIMAL_TYPE = 4;
        public const int INT_TYPE = 5;
        public const int LONG_TYPE = 6;
        public const int DATETIME_TYPE = 7;
        public const int DURATION_TYPE = 9;
        public const int BYTE_TYPE = 10;
        public const int BOOLEAN_TYPE = 11;
        public const int QNAME_TYPE = 12;
    }

    public interface BaseTypeDependValue
    {
        string getStringValue();
        float getFloatValue();
        double getDoubleValue();
        decimal getDecimalValue();
        int getIntValue();
        long getLongValue();
        XSDateTime getDateTimeValue();
        XSDuration getDurationValue();
        sbyte getByteValue();
        bool getBooleanValue();
        string getStringValueEnumeration();
        float getFloatValueEnumeration();
        double getDoubleValueEnumeration();
        decimal getDecimalValueEnumeration();
        int getIntValueEnumeration();
        long getLongValueEnumeration();
        XSDateTime getDateTimeValueEnumeration();
        XSDuration getDurationValueEnumeration();
        /// <summary>
        /// Unlike getByteValue, which returns a single sbyte, this getter returns an sbyte array.
        /// </summary>
        sbyte[] getByteValueEnumeration();
        int getValueType();
    }

}
