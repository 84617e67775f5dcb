using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// An inclusive upper bound held as an Int32; valid values must be at most m_value.
    /// </summary>
    public class XSCIntMaxInclusive: XSCMaxInclusive
    {
        override internal short XSDisplay
        {
            get
            {
                return XSDIntMaxInclusive;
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
                return XSCConstants.MAXINCLUSIVE;
            }

        }
        /// <summary> Inclusive upper limit (real)</summary>
        /// <summary> Inclusive upper limit(dural)</summary>
        protected internal int m_value;			

        /// <summary> constructor
        /// IntMaxInclusive class create
        /// </summary>
        internal XSCIntMaxInclusive()
            : base()
        {
        }

        /// <summary> By approaching the inclusive upper limit, it sets.
        /// </summary>
        /// <param name="value_renamed"> Inclusive upper limit
        /// </param>
        internal virtual void  setValue(System.Int32 value_renamed)
        {
            m_value = value_renamed;
        }

        /// <summary> Inclusive upper limit is acquired.
        /// </summary>
        /// <returns> Inclusive upper limit return
        /// </returns>
        public virtual System.Int32 getValue()
        {
            return m_value;
        }

        /// <summary> Value returns a type.
        /// </summary>
        public override System.Int32 getValueType()
        {
            // This returns the same value-type code 5 as the other Int range facets, so callers
            // read the bound through getIntValue.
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
