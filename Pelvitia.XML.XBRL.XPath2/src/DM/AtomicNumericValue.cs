using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;

namespace Pelvitia.XML.XBRL.XPath2.DM
{
	
	/// <summary> An implementation for atomic values whose types are derived from xs:numeric.</summary>
	/// <since> 1.3
	/// </since>
	/// <version>  1.10
	/// </version>
	public abstract class AtomicNumericValue : AtomicValue, AtomicQuantity
	{
		// Fields.
		
		/// <summary> Denote the numeric type "integer".</summary>
		public const short NUMERIC_INTEGER = 1;
		
		/// <summary> Denote the numeric type "decimal".</summary>
		public const short NUMERIC_DECIMAL = 2;
		
		/// <summary> Denote the numeric type "float".</summary>
		public const short NUMERIC_FLOAT = 3;
		
		/// <summary> Denote the numeric type "double".</summary>
		public const short NUMERIC_DOUBLE = 4;
		
		/// <summary> Compatible with Java Comparable.</summary>
		private const short COMPARE_EQUAL = 0;
		
		/// <summary> Compatible with Java Comparable.</summary>
		private const short COMPARE_ASCEND = 1;
		
		/// <summary> Compatible with Java Comparable.</summary>
		private const short COMPARE_DESCEND = 2;
		
		/// <summary> type of its numeric value.</summary>
		protected internal readonly short m_numericType; 

		// Abstract operations.

		/// <summary> Converts into a .NET integer.</summary>
		public abstract int toInt();

		/// <summary> Converts into a rounded .NET integer.</summary>
		public abstract int toRoundedInt();

		/// <summary> Converts into a .NET double.</summary>
		public abstract double toDouble();

		/// <summary> Converts into a .NET float.</summary>
		public abstract float toFloat();

		/// <summary> Converts into a .NET decimal.</summary>
		public abstract decimal toDecimal();

		/// <summary> Converts into an integral .NET decimal.</summary>
		public abstract decimal toInteger();

		/// <summary> Returns the absolute of this object.</summary>
		public abstract AtomicNumericValue abs();

		/// <summary> Adds the specified number to this number.</summary>
		public abstract AtomicNumericValue _add(AtomicNumericValue numericValue);

		/// <summary> Subtracts the specified number from this number.</summary>
		public abstract AtomicNumericValue _subtract(AtomicNumericValue numericValue);

		/// <summary> Returns the negation of this number.</summary>
		public abstract AtomicNumericValue negate();

		/// <summary> Compares this number against the given number.</summary>
		public abstract int compareTo(AtomicNumericValue obj);

		/// <summary> Multiplies this number by the specified number.</summary>
		public abstract AtomicQuantity multiply(AtomicNumericValue numericValue);

		/// <summary> Divides this number by the specified quantity.</summary>
		public abstract AtomicQuantity divide(AtomicQuantity quantity);

		/// <summary> Determines whether this number is a zero.</summary>
		public abstract bool isZero();

        /// <summary> 
		/// Get type of its numeric value.
		/// </summary>
		/// <since>1.10</since>
		public virtual short NumericType
		{
		    // This holds one of the NUMERIC_* codes, and the decimal arithmetic uses it to choose
		    // how to promote its operand.
		    get { return m_numericType; }
		}

		// Constructors.
		
		/// <summary> 
		/// Instantiate a atomic numeric value according to the given type.
		/// </summary>
		/// <param name="corpus">       schema corpus. </param>
		/// <param name="type">         XPath type ID </param>
		/// <param name="numericType">  numeric type </param>
		/// <param name="validatableNumber"> a number
		/// </param>
		/// <since> 1.6
		/// </since>
        protected internal AtomicNumericValue(SchemaCorpus corpus, int type, short numericType, object validatableNumber) : base(corpus, type, validatableNumber) 
		{
		    m_numericType = numericType;
		}
		
		/// <summary> 
		/// Instantiate a atomic numeric value according to the given type.
		/// </summary>
		/// <param name="corpus">       schema corpus. </param>
		/// <param name="type">         type ID </param>
		/// <param name="numericType">  numeric type </param>
		/// <since> 1.7
		/// </since>
        protected internal AtomicNumericValue(SchemaCorpus corpus, int type, short numericType) : base(corpus, type) 
		{
		    m_numericType = numericType;
		}
		
		/// <summary>   
        /// Instantiate an atomic value of numeric type.  
		/// The most of the general type is reasonably guessed.
		/// </summary>
        /// <param name="text">         characters
        /// </param>
        /// <returns>   an atomic value of numeric type
        /// </returns>
        /// <since>1.6</since>
        public static AtomicNumericValue numericValueOf(System.String text)
        {
            // Candidates are tried from narrowest to widest type: integer, then decimal, then
            // double. The first that validates wins, so "5" becomes an integer and "5.0" becomes a
            // decimal.
            if (text != null)
            {
                try
                {
                    return AtomicIntegerValue.valueOf(text);
                }
                catch (XPathException) {}
                try
                {
                    return AtomicDecimalValue.valueOf(text);
                }
                catch (XPathException) {}
                try
                {
                    return AtomicDoubleValue.valueOf(text);
                }
                catch (XPathException) {}
            }

            // Null is returned for null text and for text that no numeric type accepts.
            return null;
        }

        /// <summary>   
		/// Gets itself as an atomic numeric value.
		/// </summary>
		/// <since>1.9</since>
		public override AtomicNumericValue toNumeric()
		{
			return this;
		}

		/// <summary>   
        /// Instantiate an atomic value of numeric type.  
		/// </summary>
        /// <param name="atomicValue">  an atomic value
        /// </param>
        /// <returns>   an atomic value of numeric type; <b>null</b> when it cannot be cast to such a numeric
        /// </returns>
        /// <since>1.8</since>
        public static AtomicNumericValue numericValueOf(AtomicValue atomicValue)
        {
            // Numerics are returned unchanged, booleans become the integers 1 or 0, and
            // string-like values are parsed; every other type returns null.
            if(atomicValue.IsNumeric())
                return (AtomicNumericValue) atomicValue;
            
            // boolean
            if(atomicValue.XPathPrimTypeId == XPathPrimitiveType.BOOLEAN)
            {
                bool val = ((AtomicBooleanValue) atomicValue).BooleanValue;
                return AtomicIntegerValue.valueOf(val);
            }

            // string or its children, untypedAtomic
            if(atomicValue.IsStringy())
            {
                AtomicNumericValue ret;
                if ((ret = numericValueOf(atomicValue.StringValue)) != null)
                    return ret;
            }

            // other
            return null;
        }

		/// <summary> 
		/// Determines whether this value is NaN.
		/// </summary>
		/// <returns>  true if the val is NaN</returns>
		public virtual bool isNaN()
		{
		    return false;
		}
		
		/// <summary> 
		/// Determines whether this value is infinity.
		/// </summary>
		/// <returns>  true if the val is infinity</returns>
		public virtual bool isInfinity()
		{
		    return false;
		}

		/// <summary>   
		/// Adds the specified number to this number.
		/// </summary>
		/// <param name="quantity"> a quantity
		/// </param>
		/// <returns>		the sum of the two arguments
		/// </returns>
		/// <exception cref="XPathDataModelException">thrown when the quantity is not a numeric</exception>
		/// <since>1.10</since>
		public AtomicScalar add(AtomicQuantity quantity)
		{
			if(!quantity.IsNumeric())
				throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, 
					new ArrayItemIterator(new Item[]{this, quantity}));
			return _add((AtomicNumericValue) quantity);
		}

		/// <summary>   
		/// Subtracts the specified number from this number.
		/// </summary>
		/// <param name="quantity">		a quantity.
		/// </param>
		/// <returns>       difference atomic value.
		/// </returns>
		/// <exception cref="XPathDataModelException">thrown when the quantity is not a numeric</exception>
		/// <since>1.10</since>
		public AtomicScalar subtract(AtomicScalar quantity, int unused)
		{
			if(!quantity.IsNumeric())
				throw new XPathDataModelException(XPathDataModelException.INVALID_OPERAND, null, 
					new ArrayItemIterator(new Item[]{this, quantity}));
			return _subtract((AtomicNumericValue) quantity);
		}

		/// <summary>   
		/// Subtracts the specified number from this number.
		/// </summary>
		/// <param name="numericValue">		a numeric value.
		/// </param>
		/// <returns>       difference atomic value.
		/// </returns>
		/// <since>1.10</since>
		public AtomicScalar subtract(AtomicNumericValue numericValue)
		{
			return _subtract(numericValue);
		}


		/// <summary>   
		/// Determine whether the specified val is equal to the other value.
		/// </summary>
		/// <param name="val1">   a value to be compared
		/// </param>
		/// <param name="val2">   a value to be compared
		/// </param>
        /// <returns>		true when the specified val is equal to the other value,
		/// and false when its conformity fails or the specified val is not equal to the other value.
		/// </returns>
		/// <since>1.7</since>
		public static bool numericEqual(AtomicNumericValue val1, AtomicNumericValue val2)
		{
			// NaN is never equal to anything, itself included, and operands whose types cannot be
			// promoted to a common type compare false.
			return numericCompare(COMPARE_EQUAL, val1, val2);
		}

        /// <summary>   
		/// Compare between the two values.
		/// </summary>
		/// <param name="val1">   a value to be compared
		/// </param>
		/// <param name="val2">   a value to be compared
		/// </param>
		/// <param name="ascending"> orient ascending. </param>
        /// <returns>		true when the specified two atomic numeric values are equal and down-cast successfuly.
		/// </returns>
		/// <since>1.6</since>
		public static bool numericCompare(AtomicNumericValue val1, AtomicNumericValue val2, bool ascending)
		{
			// COMPARE_ASCEND tests val1 < val2, and COMPARE_DESCEND tests val1 > val2.
			return numericCompare(ascending ? COMPARE_ASCEND : COMPARE_DESCEND, val1, val2);
		}

        /// <summary>           compatible with Object.equals method. </summary>
        public virtual bool equalsTo(AtomicNumericValue obj)
        {
            // Uses the subclass compareTo, which casts its argument to the subclass type;
            // comparing mixed subclasses throws an invalid cast.
            return compareTo(obj) == COMPARE_EQUAL;
        }


        // Private methods.
		
		/// <summary>   
		/// Compare between the two values.
		/// Note: The compare between the NaN numbers is not considered.
		/// </summary>
		/// <param name="val1">   a value to be compared
		/// </param>
		/// <param name="val2">   a value to be compared
		/// </param>
		/// <param name="comparisonType">		a type for comparison
		/// </param>
        /// <returns>		true when the specified two atomic numeric values are equal and down-cast successfuly.
		/// </returns>
		/// <since>1.6</since>
		private static bool numericCompare(short comparisonType, AtomicNumericValue val1, AtomicNumericValue val2)
		{
			int typeOfVal1 = val1.m_xpathPrimTypeId;
			int typeOfVal2 = val2.m_xpathPrimTypeId;

			// Regard the xs:integer as the xs:decimal.
			if(typeOfVal1 == XPathPrimitiveType.INTEGER)
			{
				// Integers are widened to decimal first, so the same-type branch below can use the
				// decimal comparison.
				val1 = AtomicDecimalValue.valueOf(((AtomicIntegerValue) val1).toDecimal());
				typeOfVal1 = XPathPrimitiveType.DECIMAL;
			}
			if(typeOfVal2 == XPathPrimitiveType.INTEGER)
			{
				val2 = AtomicDecimalValue.valueOf(((AtomicIntegerValue) val2).toDecimal());
				typeOfVal2 = XPathPrimitiveType.DECIMAL;
			}

			if(typeOfVal1 == typeOfVal2)
			{
				// Any comparison that involves NaN is false, including equality.
				if(val1.isNaN() || val2.isNaN())
					return false;
                switch(comparisonType)
                {
                    case COMPARE_EQUAL:
                        // Both zeros count as equal up front, so positive and negative double zero
                        // compare equal even though double.CompareTo orders them.
                        return (val1.isZero() && val2.isZero()) ? true : val1.equalsTo(val2);
                    case COMPARE_ASCEND:
                        return val1.compareTo(val2) < 0;
                    case COMPARE_DESCEND:
                        return val1.compareTo(val2) > 0;
                }
			}

			// Promote xs:float to xs:double.
			if(typeOfVal1 == XPathPrimitiveType.FLOAT && typeOfVal2 == XPathPrimitiveType.DOUBLE)
				return numericCompare(comparisonType, AtomicDoubleValue.valueOf(val1.toDouble()), val2);
			if(typeOfVal1 == XPathPrimitiveType.DOUBLE && typeOfVal2 == XPathPrimitiveType.FLOAT)
				return numericCompare(comparisonType, val1, AtomicDoubleValue.valueOf(val2.toDouble()));

			// Promote xs:decimal to xs:float.
			if(typeOfVal1 == XPathPrimitiveType.DECIMAL && typeOfVal2 == XPathPrimitiveType.FLOAT)
				return numericCompare(comparisonType, AtomicFloatValue.valueOf(val1.toFloat()), val2);
			if(typeOfVal1 == XPathPrimitiveType.FLOAT && typeOfVal2 == XPathPrimitiveType.DECIMAL)
				return numericCompare(comparisonType, val1, AtomicFloatValue.valueOf(val2.toFloat()));

			// Promote xs:decimal to xs:double.
			if(typeOfVal1 == XPathPrimitiveType.DECIMAL && typeOfVal2 == XPathPrimitiveType.DOUBLE)
				return numericCompare(comparisonType, AtomicDoubleValue.valueOf(val1.toDouble()), val2);
			if(typeOfVal1 == XPathPrimitiveType.DOUBLE && typeOfVal2 == XPathPrimitiveType.DECIMAL)
				return numericCompare(comparisonType, val1, AtomicDoubleValue.valueOf(val2.toDouble()));
			
			// Any type pair not listed here, for example one that is not numeric, compares false.
			return false;
		}

		/// <summary>   
		/// Perform the integer division or raise exception.
		/// </summary>
		/// <param name="numericValue">		a numeric value if integer division was performed or throw exception.
		/// </param>
		/// <returns>		integer value, or throw exception.
		/// </returns>
		/// <since>1.10</since>
		public virtual AtomicIntegerValue idiv(AtomicNumericValue numericValue)
		{
			// div by 0?
			if(numericValue.isZero())
				throw new XPathDataModelException(XPathDataModelException.FOAR0001, new string[]{StringValue}, 
					new ArrayItemIterator(new Item[]{this, numericValue}));
			
			// one of the args was: NaN or INF?
			if(isNaN() || numericValue.isNaN() || isInfinity())
				throw new XPathDataModelException(XPathDataModelException.FOAR0002, null, 
					new ArrayItemIterator(new Item[]{this, numericValue}));
			
			// The quotient is taken in decimal when both operands are integer or decimal, else in
			// double, and then truncated toward zero, so 7 idiv -2 gives
			// -3. A double quotient too large for decimal makes the decimal constructor throw.
			if((m_numericType == NUMERIC_INTEGER || m_numericType == NUMERIC_DECIMAL) &&
				(numericValue.NumericType == NUMERIC_INTEGER || numericValue.NumericType == NUMERIC_DECIMAL))
				return AtomicIntegerValue.valueOf(decimal.Truncate(this.toDecimal()/numericValue.toDecimal()));
			return AtomicIntegerValue.valueOf(decimal.Truncate(new decimal(this.toDouble()/numericValue.toDouble())));
		}
		
	}
}
