using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
using XSDecimal = Pelvitia.XML.XBRL.Xsc.XSDecimal;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	/// <summary>   
	/// An implementation for atomic values of type xs:decimal.
	/// </summary>
	/// <since>1.3</since>
	public sealed class AtomicDecimalValue : AtomicNumericValue
	{
	    // Fields.
		
	    // The scale to handle the result of division (Decimal division can not be terminated.)
		private const int SCALE_FOR_DIVISION = 30;
		
	    // A decimal value in the form of the .NET decimal value.
		private readonly decimal m_value;

		/// <summary>Represents the positive zero.</summary>
        public static AtomicDecimalValue ZERO = valueOf(new decimal(0));
		
		/// <inheritdoc />
		/// <summary>   
		/// Gets the string value. The overrider is required.
		/// </summary>
		/// <returns>   	the string value.
		/// </returns>
		/// <since>1.3</since>
		public override string StringValue
		{
		    // Uses the invariant culture and drops trailing zeros and a bare decimal point,
		    // so 1.50m shows as "1.5" and 2.00m as "2".
		    get { return m_value == 0m ? "0" : m_value.ToString("0.############################", System.Globalization.CultureInfo.InvariantCulture); }
		}

	    // Validation.

		/// <inheritdoc />
		/// <since>1.5</since>
		internal override object ValidatableObject
		{
		    get { return new XSDecimal(m_value); }
		}
		
		// Accessors.

		/// <summary>   
		/// Gets the value as the .NET decimal value.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.10</since>
		public override object Value
		{
		    get { return m_value; }
		}


		/// <inheritdoc />
		/// <summary>   
		/// Creates an atomic decimal value.
		/// </summary>
		/// <param name="corpus">			schema corpus.
		/// </param>
		/// <param name="type">             schema type ID.
		/// </param>
		/// <param name="val">			a value
		/// </param>
		/// <since>1.3</since>
        public AtomicDecimalValue(SchemaCorpus corpus, int type, decimal val) : base(corpus, type, NUMERIC_DECIMAL, new XSDecimal(val))
		{
            // Only types whose XPath primitive type is xs:decimal are accepted; integer subtypes
            // are rejected here.
            if(m_xpathPrimTypeId != XPathPrimitiveType.DECIMAL)
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a decimal type.");
			m_value = val;
		}

		/// <summary>   
		/// Gets an instance of this class.
		/// </summary>
		/// <inheritdoc />
		/// <param name="val">			a value
		/// </param>
		/// <since>1.3</since>
		public static AtomicDecimalValue valueOf(decimal val)
		{
		    return new AtomicDecimalValue(val);
		}

		/// <summary>   
		/// Gets an instance of this class. 
		/// </summary>
		/// <param name="text">a text</param>
		/// <since>1.3</since>
		public static AtomicDecimalValue valueOf(System.String text)
		{
		    // Strictly validate.
		    Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo t = new Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo();
		    try 
		    {
		        // The text is checked against the built-in decimal type; any validation failure is
		        // reported as FORG0001.
		        m_vanillaValidator.validate(text, VANILLA_DECIMAL_TYPE, t);
		    }
		    catch(Pelvitia.XML.XBRL.Xsc.SchemaValidatorException) 
		    {
		        throw new XPathDataModelException(XPathDataModelException.FORG0001, new string[]{text});
		    }

		    // Make value.
		    return valueOf(((XSDecimal) ((Pelvitia.XML.XBRL.Xsc.AtomicTypedValue) t.TypedValue).Value).Value);
		}
		
		/// <summary>   
		/// Create atomic value of xs:decimal type based on the value representing decimal values.
		/// </summary>
		/// <param name="corpus">       schema corpus. </param>
		/// <param name="type">         schema type ID of this atomic value. </param>
		/// <param name="val">          a value
		/// </param>
		/// <since>1.5</since>
        internal AtomicDecimalValue(decimal val, SchemaCorpus corpus, int type) : base(corpus, type, NUMERIC_DECIMAL)
		{
            if(m_xpathPrimTypeId != XPathPrimitiveType.DECIMAL)
                throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a decimal type.");
			m_value = val;
		}
		
		/// <summary>
		/// Create atomic value of xs:decimal type.
		/// </summary>
		/// <param name="val">          an atomic value. </param>
		/// <since>1.3</since>
        private AtomicDecimalValue(decimal val) : this(val, m_vanillaCorpus, VANILLA_DECIMAL_TYPE) {}
			
		/// <summary>   internal _makeGeneralized method for the XPath functions. </summary>
		/// <param name="corpus">           schema corpus.
		/// </param>
		/// <param name="ancestorType">		a type whose is an ancestor of this atomic value type.
		/// </param>
		/// <returns>		a general atomic value.
		/// </returns>
		/// <since>1.7</since>
		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicDecimalValue(m_value, corpus, ancestorType);
		}

		/// <summary>   
		/// Converts into a .NET integer.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.3</since>
		public override int toInt()
		{
		    return decimal.ToInt32(m_value);
		}

		/// <inheritdoc />
		/// <since>1.7</since>
		public override int toRoundedInt()
		{
		    // decimal.Round uses banker's rounding, so 2.5 becomes 2 and 3.5 becomes 4. A value
		    // outside the int range throws OverflowException.
		    return decimal.ToInt32(decimal.Round(m_value, 0));
		}

		/// <summary>   
		/// Converts into the EBV.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.5</since> 
		public override AtomicBooleanValue toEBV()
		{
		    bool val = (m_value == new decimal(0));
		    // The value is true when the decimal is not zero.
		    return AtomicBooleanValue.valueOf(val).negate();
		}

		/// <summary>   
		/// Converts into a .NET double.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.8</since>
		public override double toDouble()
		{
		    return decimal.ToDouble(m_value); 
		}

		/// <summary>   
		/// Converts into a .NET float.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.8</since>
		public override float toFloat()
		{
		    return decimal.ToSingle(m_value); 
		}

		/// <summary>   
		/// Converts into a .NET decimal.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.8</since>
		public override decimal toDecimal()
		{
		    return m_value; 
		}

		/// <summary>   
		/// Converts into an integral .NET decimal.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.3</since>
		public override decimal toInteger()
		{
		    return decimal.Truncate(m_value);
		}

		/// <summary>   
		/// Returns the absolute of this object.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.3</since>
		public override AtomicNumericValue abs()
		{
		    if(System.Math.Sign(m_value) < 0) 
		        return AtomicDecimalValue.valueOf(System.Math.Abs(m_value));
		    return this;
		}
		

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			switch(numericValue.m_numericType)
			{
		        case NUMERIC_INTEGER:
		        case NUMERIC_DECIMAL:
		            // An integer or decimal operand keeps the exact decimal arithmetic; a float or
		            // double operand promotes this value to that type.
		            return new AtomicDecimalValue(decimal.Multiply(m_value, numericValue.toDecimal()));
		        case NUMERIC_FLOAT:
		            return AtomicFloatValue.valueOf(toFloat()).multiply(numericValue);
		        case NUMERIC_DOUBLE:
		            return AtomicDoubleValue.valueOf(toDouble()).multiply(numericValue);
		    }
			// Null is returned for a numeric type code that is not one of the four listed.
			return null;
		}

	    /// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicQuantity divide(AtomicQuantity quantity)
		{
		    if(quantity.IsNumeric())
		    {
	            AtomicNumericValue numericValue = (AtomicNumericValue) quantity;
		        switch(numericValue.m_numericType)
		        {
		            case NUMERIC_INTEGER:
		            case NUMERIC_DECIMAL:
		                    // Only exact division checks for zero and raises FOAR0001; float and
		                    // double division by zero follow IEEE rules and give infinity or NaN.
		                    if(quantity.isZero())
		                        throw new XPathDataModelException(XPathDataModelException.FOAR0001, new string[]{StringValue},	
		                        											new ArrayItemIterator(new Item[]{this, quantity}));
		                    return new AtomicDecimalValue(divideDecimals(m_value, numericValue.toDecimal()));
		            case NUMERIC_FLOAT:
		                    return AtomicFloatValue.valueOf(toFloat()).divide(numericValue);
		            case NUMERIC_DOUBLE:
		                    return AtomicDoubleValue.valueOf(toDouble()).divide(numericValue);
		        }
		        return null;
		    }

		    throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, 
		        			new ArrayItemIterator(new Item[]{this, quantity}));
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue _add(AtomicNumericValue numericValue)
		{
			switch(numericValue.m_numericType)
			{
		        case NUMERIC_INTEGER:
		        case NUMERIC_DECIMAL:
		            return new AtomicDecimalValue(decimal.Add(m_value, numericValue.toDecimal()));
		        case NUMERIC_FLOAT:
		            return AtomicFloatValue.valueOf(toFloat())._add(numericValue);
		        case NUMERIC_DOUBLE:
		            return AtomicDoubleValue.valueOf(toDouble())._add(numericValue);
		    }
			return null;
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue _subtract(AtomicNumericValue numericValue)
		{
			switch(numericValue.m_numericType)
			{
		        case NUMERIC_INTEGER:
		        case NUMERIC_DECIMAL:
		            return new AtomicDecimalValue(decimal.Subtract(m_value, numericValue.toDecimal()));
		        case NUMERIC_FLOAT:
		            return AtomicFloatValue.valueOf(toFloat())._subtract(numericValue);
		        case NUMERIC_DOUBLE:
		            return AtomicDoubleValue.valueOf(toDouble())._subtract(numericValue);
		    }
			return null;
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue negate()
		{
		    return AtomicDecimalValue.valueOf(decimal.Negate(m_value));
		}

		/// <inheritdoc />
		/// <since>1.10</since>
		public override int compareTo(AtomicNumericValue obj)
		{
            // The cast assumes the caller already made both operands decimal, as numericCompare
            // does; any other subclass throws InvalidCastException.
            AtomicDecimalValue am = (AtomicDecimalValue) obj;
            return m_value.CompareTo(am.m_value);
		}
		
		/// <summary>   
		/// Divide the specified dividend by the specified divisor.
		/// </summary>
		/// <param name="dividend">an dividend
		/// </param>
        /// <param name="divisor">a divisor
		/// </param>
		/// <returns>an answer of divide.
		/// </returns>
		/// <since>1.3</since>
		private static decimal divideDecimals(decimal dividend, decimal divisor)
		{
			// SCALE_FOR_DIVISION is not applied here; decimal.Divide rounds to its own 28-29
			// significant digits. Example: 1/3 gives 0.3333333333333333333333333333.
			return decimal.Divide(dividend, divisor);
		}

		/// <summary>   
		/// Determines whether this decimal value is a zero.
		/// </summary>
		/// <inheritdoc />
		/// <since>1.3</since>
		public override bool isZero()
		{
		    // Equal whatever the scale, so 0.00m counts as zero.
		    return m_value == new decimal(0);
		}
	}
	// end of AtomicDecimalValue
}
