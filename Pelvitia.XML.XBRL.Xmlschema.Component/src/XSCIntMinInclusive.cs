using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// An inclusive lower bound held as an Int32; valid values must be at least m_value.
    /// </summary>
    public class XSCIntMinInclusive: XSCMinInclusive
    {
        override internal short XSDisplay
        {
            get
            {
                return XSDIntMinInclusive;
            }

        }
        override protected internal System.String Value
        {
            get
            {
                return System.Convert.ToString(m_value);
            }

            set
            {
                // Int32.Parse throws on text that is not a number or is out of range, and m_value
                // is left unchanged when it does.
                m_value = System.Int32.Parse(value);
            }
        }
        override public System.String ValueName
        {
            get
            {
                return XSCDate.Int;
            }

        }
        override public System.String Name
        {
            get
            {
                return XSCConstants.MININCLUSIVE;
            }

        }
        /// <summary> Inclusion minimum (real)</summary>
        /// <summary> Inclusion minimum (dural)</summary>
        protected internal int m_value;			

        /// <summary> constructor
        /// IntMinInclusive class create 
        /// </summary>
        internal XSCIntMinInclusive()
            : base()
        {
        }

        /// <summary> Have the inclusion minimum value and consider.
        /// </summary>
        /// <param name="value_renamed"> Inclusion minimum
        /// </param>
        internal virtual void  setValue(System.Int32 value_renamed)
        {
            m_value = value_renamed;
        }

        /// <summary> Inclusion minimum is acquired.
        /// </summary>
        /// <returns> Return the inclusion minimum
        /// </returns>
        public virtual System.Int32 getValue()
        {
            return m_value;
        }

        /// <summary> Value returns a type.
        /// </summary>
        public override System.Int32 getValueType()
        {
            // This is the value-type code 5 shared by the Int range facets, so callers read the
            // bound through getIntValue.
            return 5;
        }

        /// <summary> Actual value is acquired.
        /// </summary>
        public override System.Int32 getIntValue()
        {
            return getValue();
        }
    }
}
