using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// An exclusive upper bound held as an Int32 for integer-based types; valid values must be less
    /// than m_value.
    /// </summary>
    public class XSCIntMaxExclusive : XSCMaxExclusive
    {
        override internal short XSDisplay
        {
            get
            {
                return XSDIntMaxExclusive;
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
                return XSCConstants.MAXEXCLUSIVE;
            }

        }
        /// <summary> Exclusive upper limit (real)</summary>
        protected internal int m_value; // Exclusive upper limit(dural)			

        /// <summary> constructor
        /// IntMaxExclusive class create 
        /// </summary>	
        internal XSCIntMaxExclusive()
            : base()
        {
        }

        /// <summary> By approaching the exclusive upper limit, it sets.
        /// </summary>
        /// <param name="value_renamed"> Exclusive upper limit
        /// </param>
        internal virtual void setValue(System.Int32 value_renamed)
        {
            m_value = value_renamed;
        }

        /// <summary> Exclusive upper limit is acquired.
        /// </summary>
        /// <returns> Exclusive upper limit return
        /// </returns>
        public virtual System.Int32 getValue()
        {
            return m_value;
        }

        /// <summary> Value returns a type.
        /// </summary>
        public override System.Int32 getValueType()
        {
            // 5 is the value-type code these Int facet classes share, telling callers to read the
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
