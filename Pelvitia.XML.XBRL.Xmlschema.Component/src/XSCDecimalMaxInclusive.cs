
namespace Pelvitia.XML.XBRL.Xmlschema.Component {
	/// <summary>Class XSCDecimalMaxInclusive.</summary>
	public class XSCDecimalMaxInclusive:XSCMaxInclusive {
		/// <summary>Declaring XSCDecimalMaxInclusive.m_value.</summary>
        protected internal decimal m_value;

		/// <summary>Constructor.</summary>
		internal XSCDecimalMaxInclusive():base() {
		}

		/// <summary>Method setting attributes.</summary>
		internal virtual void  setValue(decimal value_Renamed)
		{
			// Stored as given; nothing here checks the bound against any paired minimum facet, so
			// ordering is left to the caller.
			m_value = value_Renamed;
		}
		
		/// <summary>Method that get values.</summary>
		/// <returns>XSCDecimalMaxInclusive.m_value.</returns>
        public virtual decimal getValue() {
			return m_value;
		}
		
		/// <summary>Method that get Value Type.</summary>
		/// <returns>4</returns>
		public override int getValueType() {
			// Type code 4 marks this facet as holding a decimal, so callers know getDecimalValue
			// is meaningful here.
			return 4;
		}
		
		/// <summary>Method that get Decimal Value.</summary>
		/// <returns>value to return.</returns>
		public override decimal getDecimalValue() {
			// Delegates to getValue so a subclass overriding getValue also changes the reported
			// bound.
			return getValue();
		}
	}
}
