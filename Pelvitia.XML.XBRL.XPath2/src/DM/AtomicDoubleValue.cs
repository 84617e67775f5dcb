using System;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;



namespace Pelvitia.XML.XBRL.XPath2.DM
{
	
	/// <summary>   
	/// An implementation for atomic values of type xs:double.
	/// The double type shall be implemented as the IEEE's "double precision floating point type", which is a 64 bit floating-point number.
	/// </summary>
	/// <since>1.3</since>
	public sealed class AtomicDoubleValue : AtomicNumericValue
	{
	    // Fields.
		
	    // Static constant fields.
		
		/// <summary>
		/// Represents "not a number."
		/// </summary>
		public static readonly AtomicDoubleValue NaN = valueOf(double.NaN);
		
		/// <summary>
		/// Represents a positive zero value.
		/// </summary>
		private static readonly AtomicDoubleValue POSITIVE_ZERO = valueOf(0d);
		
		/// <summary>
		/// Represents a negative zero value.
		/// </summary>
		public static readonly AtomicDoubleValue NEGATIVE_ZERO = valueOf(-0d);

		// The double value.
		private readonly double m_value;

		/// <inheritdoc />
		/// <since>1.5</since>
		public override string StringValue
		{
		    // Uses the invariant culture's formatting of double.
		    get { return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
		}

        /// <inheritdoc />
		public override bool isInfinity()
		{
            return double.IsInfinity(m_value);
		}

        /// <inheritdoc />
		/// <since>1.5</since>
		internal override object ValidatableObject
		{
		    get { return m_value; }
		}

		/// <inheritdoc />
		/// <since>1.10</since>
		public override object Value
		{
		    get { return m_value; }
		}
		

		/// <inheritdoc />
		/// <since>1.10</since>
		public AtomicDoubleValue(SchemaCorpus corpus, int type, double val) : base(corpus, type, NUMERIC_DOUBLE, val)
		{
            if(m_xpathPrimTypeId != XPathPrimitiveType.DOUBLE)
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a double type.");
			m_value = val;
		}

		/// <summary>   
		/// Gets an instance of this class.
		/// </summary>
		/// <param name="val">          a value
		/// </param>
		/// <since>1.3</since>
		public static AtomicDoubleValue valueOf(double val)
		{
		    return new AtomicDoubleValue(val);
		}

		/// <summary>   
		/// Gets an instance of this class.
		/// </summary>
		/// <param name="val">          a value
		/// </param>
		/// <since>1.5</since>
		public static AtomicDoubleValue valueOf(ref double val)
		{
		    return new AtomicDoubleValue(ref val);
		}


		/// <summary>
		/// Gets an instance of this class.
		/// </summary>
		/// <param name="text">         a text
		/// </param>
		/// <since>1.3</since>
		public static AtomicDoubleValue valueOf(System.String text)
		{
		    Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo t = new Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo();
		    try 
		    {
		        m_vanillaValidator.validate(text, VANILLA_DOUBLE_TYPE, t);
		    }
		    catch(Pelvitia.XML.XBRL.Xsc.SchemaValidatorException) 
		    {
		        throw new XPathDataModelException(XPathDataModelException.FORG0001, new string[]{text});
		    }
		    double val = (double) ((Pelvitia.XML.XBRL.Xsc.AtomicTypedValue) t.TypedValue).Value;
		    return valueOf(ref val);
		}
		
		/// <summary>   
		/// Creates an atomic double value.
		/// </summary>
		/// <param name="corpus">       schema corpus. </param>
		/// <param name="type">         schema type ID. </param>
		/// <param name="val">          a value </param>
		/// <since>1.5</since>
        internal AtomicDoubleValue(double val, SchemaCorpus corpus, int type) : base(corpus, type, NUMERIC_DOUBLE)
		{
            if(m_xpathPrimTypeId != XPathPrimitiveType.DOUBLE)
				throw new XPathRuntimeException("The primitive type of id " + m_xpathPrimTypeId + " is not a double type.");
		    m_value = val;
		}

		/// <summary>
		/// Creates an atomic double value.
		/// </summary>
		/// <param name="val">          a value
		/// </param>
		/// <since>1.3</since>
		private AtomicDoubleValue(double val) : this(ref (new double[]{val})[0]) {}
		
		/// <summary>
		/// Creates an atomic double value.
		/// </summary>
		/// <param name="val">          reference to the double value
		/// </param>
		/// <since>1.5</since>
        private AtomicDoubleValue(ref double val) : this(val, m_vanillaCorpus, m_vanillaCorpus.getTypeOfSchema(AtomicValue.m_vanillaSchema, XPathPrimitiveType.DOUBLE)) {}
	

        /// <summary>   
		/// Gets generalized atomic value. 
		/// </summary>
		/// <param name="corpus">           schema corpus.
		/// </param>
		/// <param name="ancestorType">		a type whose is an ancestor of this atomic value type.
		/// </param>
		/// <returns>		a general atomic value.
		/// </returns>
		/// <since>1.7</since>
		protected internal override AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			return new AtomicDoubleValue(m_value, corpus, ancestorType);
		}

		/// <inheritdoc />
		/// <since>1.3</since>
		public override int toInt()
		{
		    // The cast truncates toward zero, and the result is unspecified for NaN or values
		    // outside the int range.
		    return (int) m_value;
		}

		/// <inheritdoc />
		/// <exception cref="XPathDataModelException">
		/// thrown when the value is out of the range of decimal
		/// </exception>
		/// <since>1.7</since>
		public override int toRoundedInt()
		{
		    // Values outside the decimal range, as well as NaN and infinity, raise FODC0002 from
		    // toDecimal before rounding.
		    return decimal.ToInt32(decimal.Round(toDecimal(), 0));
		}

		/// <inheritdoc />
		/// <since>1.5</since> 
		public override AtomicBooleanValue toEBV()
		{
		    double val = m_value;
		    // Both positive and negative zero, and NaN, give false.
		    return AtomicBooleanValue.valueOf((val != 0.0f) && !double.IsNaN(val));
		} 

		/// <inheritdoc />
		/// <since>1.3</since>
		public override double toDouble()
		{
		    return m_value; 
		}

		/// <inheritdoc />
		/// <since>1.3</since>
		public override float toFloat()
		{
		    return (float) m_value;
		}

		/// <inheritdoc />
		/// <exception cref="XPathDataModelException">A fatal error(error out of ranging)</exception>
		/// <since>1.10</since>
		public override decimal toDecimal()
		{
		    try
		    {
		        // The decimal(double) constructor keeps at most 15 significant digits and throws
		        // OverflowException for NaN, infinity or values outside the decimal range.
		        return new decimal(m_value);
		    }
		    catch(System.OverflowException e)
		    {
		        // out of range of decimal.
		        throw new XPathDataModelException(XPathDataModelException.FODC0002, new string[]{}, null, e);
		    }
		}

		/// <inheritdoc />
		/// <exception cref="XPathDataModelException">A fatal error(error out of ranging)</exception>
		/// <since>1.10</since>
		public override decimal toInteger()
		{
		    try
		    {
		        return decimal.Truncate(new decimal(m_value));
		    }
		    catch(System.OverflowException e)
		    {
		        // out of range of decimal.
		        throw new XPathDataModelException(XPathDataModelException.FODC0003, new string[]{}, null, e);
		    }
		}
		
		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue abs()
		{
		    double val;
		    if((val = m_value) < 0)
		        return valueOf(System.Math.Abs(val));
		    // A negative zero is not caught by the < 0 test above, so it is mapped here to the
		    // positive zero constant.
		    if(isZero())
		        return POSITIVE_ZERO;
		    return this;
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override bool isNaN()
		{
		    return double.IsNaN(m_value);
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicQuantity multiply(AtomicNumericValue numericValue)
		{
			// The operand is converted to double whatever its type, so the result is always a
			// double.
			return new AtomicDoubleValue(m_value*numericValue.toDouble());
		}

		/// <inheritdoc />
        /// <exception cref="XPathDataModelException">thrown when the quantity is not a numeric</exception>
		/// <since>1.5</since>
		public override AtomicQuantity divide(AtomicQuantity quantity)
		{
			if(quantity.IsNumeric())
			    return new AtomicDoubleValue(m_value/((AtomicNumericValue) quantity).toDouble());
			throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, 
				new ArrayItemIterator(new Item[]{this, quantity}));
		}
		
		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue _add(AtomicNumericValue numericValue)
		{
		    return valueOf(m_value+numericValue.toDouble());
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue _subtract(AtomicNumericValue numericValue)
		{
		    return valueOf(m_value-numericValue.toDouble());
		}

		/// <inheritdoc />
		/// <since>1.5</since>
		public override AtomicNumericValue negate()
		{
		    return valueOf(-m_value);
		}

		/// <inheritdoc />
		/// <since>1.10</since>
		public override int compareTo(AtomicNumericValue obj)
		{
            AtomicDoubleValue am = (AtomicDoubleValue) obj;
            // double.CompareTo treats NaN as smaller than any number and NaN as equal to NaN.
            // numericCompare screens out NaN before calling this.
            return m_value.CompareTo(am.m_value);
		}

		/// <inheritdoc />
        /// <since>1.10</since>
        public override bool equalsTo(AtomicNumericValue obj)
        {
            return compareTo((AtomicDoubleValue) obj) == 0;
        }

		/// <inheritdoc />
		/// <since>1.3</since>
		public override bool isZero()
		{
		    // True for both +0 and -0, since -0 == 0 in IEEE comparison.
		    return m_value == 0;
		}
	}
	// end of AtomicDoubleValue
}
