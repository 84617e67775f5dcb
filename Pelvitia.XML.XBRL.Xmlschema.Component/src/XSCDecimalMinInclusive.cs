
namespace Pelvitia.XML.XBRL.Xmlschema.Component {
	/// <summary>Class XSCDecimalMinInclusive.</summary>
	public class XSCDecimalMinInclusive:XSCMinInclusive {
		/// <summary>Declaring XSCDecimalMinInclusive.m_value.</summary>
        protected internal decimal m_value;

		/// <summary>Constructor.</summary>
		internal XSCDecimalMinInclusive():base() {
		}

		/// <summary>Method setting attributes.</summary>
		/// <param name="minValue">The min value to set.</param>
		internal virtual void  setValue(decimal minValue)
		{
			// Inclusive lower bound: the stored value itself is allowed, so with 0 stored, 0
			// passes and -0.01 fails.
			m_value = minValue;
		}
		
		/// <summary>Method that get values.</summary>
		/// <returns>XSCDecimalMinInclusive.m_value.</returns>
		public virtual decimal getValue() {
			return m_value;
		}
		
		/// <summary>Method that get Value Type.</summary>
		/// <returns>4</returns>
		public override int getValueType() {
			// Shares type code 4 with the other decimal facets; callers read getDecimalValue when
			// they see it.
			return 4;
		}
		
		/// <summary>Method that get Decimal Value.</summary>
		/// <returns>value to return.</returns>
		public override decimal getDecimalValue() {
			// Goes through virtual getValue so subclass overrides carry into the decimal value
			// reported.
			return getValue();
		}
	}
}
