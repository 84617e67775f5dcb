using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// An exclusive lower bound held as an Int32; valid values must be greater than m_value.
    /// </summary>
    public class XSCIntMinExclusive: XSCMinExclusive
    {
        override internal short XSDisplay
        {
            get
            {
                return XSDIntMinExclusive;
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
                return XSCConstants.MINEXCLUSIVE;
            }

        }
        /// <summary> Exclusion minimum (real)</summary>
        /// <summary> Exclusion minimum (dural)</summary>
        protected internal int m_value;			

        /// <summary> constructor
        /// IntMinExclusive class create 
        /// </summary>
        internal XSCIntMinExclusive()
            : base()
        {
        }

        /// <summary> By approaching the exclusion minimum, it sets.
        /// </summary>
        /// <param name="value_renamed"> Exclusion minimum value
        /// </param>
        internal virtual void  setValue(System.Int32 value_renamed)
        {
            m_value = value_renamed;
        }

        /// <summary> Exclusion minimum is acquired.
        /// </summary>
        /// <returns> Returns the exclusion minimum
        /// </returns>
        public virtual System.Int32 getValue()
        {
            return m_value;
        }

        /// <summary> Value returns a type.
        /// </summary>
        public override System.Int32 getValueType()
        {
            // Code 5 marks this facet as one of the Int facets, so callers read the bound through
            // getIntValue.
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
