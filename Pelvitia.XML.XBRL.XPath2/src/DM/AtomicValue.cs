/*
 * Base class for XPath 2 atomic values, each tied to a schema corpus, a type node id in it, the
 * schema owning that type and the serial of its XPath 2 primitive ancestor, with -1 standing for
 * untypedAtomic. The constructors fill these fields, fall back to the vanilla corpus and can
 * validate the raw value. valueOf turns a validator's typed result into the subclass chosen by
 * primitive serial. cast exports the value into the target corpus and returns a generalized copy
 * when the target is among the source's ancestors. Otherwise cast generalizes to the primitive
 * ancestor and hands over to castPrimitiveToAtomic and castPrimitiveToPrimitive, which call each
 * other for string-like sources.
 */
using System;
using SchemaCorpus = Pelvitia.XML.XBRL.Xsc.SchemaCorpus;
using SchemaValidatorException = Pelvitia.XML.XBRL.Xsc.SchemaValidatorException;
using SimpleTypeValidationInfo = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidationInfo;
using SimpleTypeValidator = Pelvitia.XML.XBRL.Xsc.SimpleTypeValidator;
using VanillaSchema = Pelvitia.XML.XBRL.Xsc.VanillaSchema;
using AtomicTypedValue = Pelvitia.XML.XBRL.Xsc.AtomicTypedValue;
using TypedValue = Pelvitia.XML.XBRL.Xsc.TypedValue;
using XSDuration = Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration;
using Xsc = Pelvitia.XML.XBRL.Xsc;
namespace Pelvitia.XML.XBRL.XPath2.DM
{
	 public abstract class AtomicValue:AbstractAtomicValue, Item
	{
		/// <summary>
		/// Never null after construction, because a null corpus is replaced by the vanilla corpus.
		/// </summary>
		public virtual Xsc.SchemaCorpus SchemaCorpus
		{
			get
			{
				return m_corpus;
			}
			
		}
		/// <summary>
		/// Serial of the primitive ancestor as the corpus numbers types, or -1 for untypedAtomic
		/// and for atomic types with no XPath 2 primitive. Every switch in the cast code keys on
		/// this rather than on Type.
		/// </summary>
		public virtual int XPathPrimTypeId
		{
			get
			{
				return m_xpathPrimTypeId;
			}
			
		}
		/// <summary>
		/// Node id of the type within SchemaCorpus. -1 marks untypedAtomic and means no schema
		/// lookup is done for it.
		/// </summary>
		public virtual int Type
		{
			get
			{
				return m_stype;
			}
			
		}
		
		public abstract string StringValue
		{
			get;
			
		}
		/// <summary>
		/// Passed together with StringValue to validateAtomicValue when a cast targets a type
		/// derived from a primitive, so it must have the form the validator expects for that
		/// primitive.
		/// </summary>
		internal abstract object ValidatableObject
		{
			get;
			
		}
		public abstract object Value
		{
			get;
			
		}

		// protocol for Item
		
		public virtual bool IsNode()
		{
			return false;
		}
		
		/// <summary>
		/// Serials 4, 5, 6 and 30 are the ones valueOf turns into the decimal, float, double and
		/// integer classes. castPrimitiveToPrimitive casts to AtomicNumericValue whenever this
		/// returns true.
		/// </summary>
		public virtual bool IsNumeric()
		{
			switch (m_xpathPrimTypeId)
			{
				
                case 4: 
                case 5: 
                case 6: 
                case 30: 
				{
					
					return true;
				}
				
				default: 
				{
					return false;
				}
				
			}
		}
		
		public virtual bool IsQuantity()
		{
			// Decided by runtime class, unlike IsNumeric and IsStringy, which look at the
			// primitive serial.
			return this is AtomicQuantity;
		}
		
		public virtual bool IsStringy()
		{
			// True for untypedAtomic (-1) and string (2), the same two serials the cast methods
			// treat as lexical sources to be validated again as text.
			switch (m_xpathPrimTypeId)
			{
				
				case -1: 
				case 2: 
				{
					
					return true;
					
				}
				
				default: 
				{
					return false;
				}
				
			}
		}
		
		public virtual bool IsScalar()
		{
			return this is AtomicScalar;
		}

		// protocol for this
		
		/// <summary> Constructs this atomic value.
		/// 
		/// </summary>
		/// <param name="corpus">corpus contained this type, or <code>null</code>
		/// if the schemata based on didn't reference any corporations.

        /// </param>
        /// <param name="stype">the node id of the type of this particular atomic value
		/// which is placed in the corpus.

        /// </param>
		/// <param name="validatableObject">the value to check the validty of type.  
		/// With        AtomicValue(corpus, stype), 
		/// it is in most cases equal to the value obtained as the <code>getValue()</code> 
		/// method of this class, but when the relationship 
		/// is not so (e.g. <code>AtomicDecimalValue    </code>), use
		/// this constructor with      the method appropriate to obtain this value.
		/// And when to use the other constructor <code>AtomicValue(corpus, stype)     </code>?
		/// for primitive values, whatever is OK.
		/// But for the prevention of double validation we      distinguish the two
		/// constructors.  So you are only expected to use <code>null     </code>
		/// into the <code>initialStringValue</code>-like parameter when you          construct
		/// your atomic value with instantly obtained validated      value.

        /// </param>
		protected internal AtomicValue(SchemaCorpus corpus, int stype, object validatableObject):this(corpus, stype)
		{
			// Untyped values skip validation because there is no schema type to check against. A
			// rejected value surfaces as DATATYPE_VALIDATION_ERROR carrying its text, and the
			// validator's exception is not passed on as the cause. For typed values
			// validatableObject must be non-null, since its ToString() supplies the lexical form.
			if (m_stype != - 1)
			{
				try
				{
					m_corpus.SimpleTypeValidator.validateAtomicValue(validatableObject.ToString(), validatableObject, m_stype);
				}
				catch (SchemaValidatorException)
				{
					throw new XPathDataModelException(XPathDataModelException.DATATYPE_VALIDATION_ERROR, new string[]{validatableObject.ToString()}, toItemIterator(), null);
				}
			}
		}

		/// <summary> Constructs this atomic value.
		/// 
		/// </summary>
		/// <param name="corpus">corpus contained this type, or <code>null    </code>
		/// if the schemata based on didn't reference any corporations.


        /// </param>
        /// <param name="stype">the node id of the type of this particular atomic 
		/// value which is in placed the corpus.

        /// </param>
        protected internal AtomicValue(SchemaCorpus corpus, int stype)
		{
			
			// A null corpus falls back to the vanilla corpus before any lookup, so stype must then
			// be a type id of that corpus.
			corpus = corpus != null?corpus:m_vanillaCorpus;
			
			m_corpus = corpus;
			m_stype = stype;
			
			// untypedAtomic is expressed with type -1 in this program
			if (stype == - 1)
			{
				m_xpathPrimTypeId = - 1;
				
				// untypedAtomic has no type node, so its schema is taken as the corpus's first
				// schema.
				m_schema = (m_corpus != null)?m_corpus.getSchema(0):- 1;
			}
            // atomic type are not untypedAtomic nor anonymous types.  We assume
			// it's vanilla schema when it's nil.
			else if ((m_corpus.getNodeType(stype) == 257) && m_corpus.getVarietyOfSimpleType(stype) == 2)
			{
				int primTypeId = m_corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(stype);
				// When the corpus finds no XPath 2 primitive ancestor, the serial is -1. Such a
				// value then takes the untyped branches of IsStringy and the cast switches, even
				// though m_stype is a real type.
				m_xpathPrimTypeId = (primTypeId != - 1)?m_corpus.getSerialOfType(primTypeId):- 1;
				m_schema = m_corpus.getSchemaOfNode(stype);
			}
            else
            {
                throw new XPathRuntimeException("The type " + stype + " is not an atomic simple type.");
            }
		}
		/// <summary>
		/// Builds the subclass for a validator result: the primitive serial of its type selects the
		/// class and the cast applied to Value. For example, a type with primitive serial 4 needs
		/// an XSDecimal in Value and yields an AtomicDecimalValue with the same corpus and type.
		/// Serials 1 and 21 to 29 have no returning case, so, like type -1, they end up as an
		/// AtomicUntypedValue built from value.ToString().
		/// </summary>
		public static AtomicValue valueOf(AtomicTypedValue atomicTypedValue)
		{

			SchemaCorpus corpus = atomicTypedValue.SchemaCorpus;
			int stype = atomicTypedValue.Type;
			object value = atomicTypedValue.Value;
			if (stype != - 1)
			{
				int targetPrimitiveType;
				// The anyType test comes first, so getXPath2PrimitiveTypeOfAtomicSimpleType is
				// never asked about that type, and its -1 target leads to the untyped result.
				if (corpus.getSerialOfType(stype) == 1)
				{
					// if the type is XS_ANYTYPE
					targetPrimitiveType =- 1;
				}
				else
				{
					int primType = corpus.getXPath2PrimitiveTypeOfAtomicSimpleType(stype);
					targetPrimitiveType = (primType != - 1)?corpus.getSerialOfType(primType):- 1;
				}
				switch (targetPrimitiveType)
				{
					case 1: 
					{
						break;
					}
					case 21: 
					{
						break;
					}
					case 22: 
					{
						break;
					}
					case 23: 
					{
						break;
					}
					case 24: 
					{
						break;
					}
					case 25: 
					{
						break;
					}
					case 26: 
					{
						break;
					}
					case 27: 
					{
						break;
					}
					case 28: 
					{
						break;
					}
					case 29: 
					{
						break;
					}
					
					
					// XS_STRING
					case 2: 
					{
						return new AtomicSheerStringValue((string) value, corpus, stype);
						
					}
					
					case 19: 
					case 20: 
					{
						// Serials 19 and 20 are both built as AtomicQNameValue from the
						// validator's Xsc.QName.
						return new AtomicQNameValue( new QualifiedName((Xsc.QName) value), corpus, stype);
						
					}
					
					
					case 18: 
					{
						return new AtomicAnyURIValue((string) value, corpus, stype);
						
					}
					
					
					case 4: 
					{
						
						// Decimal and integer values both arrive as XSDecimal; only the wrapping
						// class differs.
						return new AtomicDecimalValue(((Xsc.XSDecimal) value).Value, corpus, stype);
						
					}
					
					
					case 30: 
					{
						return new AtomicIntegerValue(((Xsc.XSDecimal) value).Value, corpus, stype);
						
					}
					
					
					case 5: 
					{
						return new AtomicFloatValue((System.Single) value, corpus, stype);
						
					}
					
					
					case 6: 
					{
						return new AtomicDoubleValue((System.Double) value, corpus, stype);
						
					}
					
					
					case 3: 
					{
						return new AtomicBooleanValue((System.Boolean) value, corpus, stype);
						
					}
					
					
					case 8: 
					case 9: 
					case 10: 
					case 11: 
					case 12: 
					case 13: 
					case 14: 
					case 15: 
					{
						// Serials 8 through 15 all share AtomicDateTimeValue, and the stype passed
						// along keeps them apart.
						return new AtomicDateTimeValue((Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime) value, corpus, stype);
						
					}
					
					
					case 7: 
					{
						return new AtomicDurationValue((XSDuration) value, corpus, stype);
						
					}

					case 48:
					{
						// Only the sign, days, hours, minutes and seconds are copied, so any years
						// or months in the parsed duration are dropped for serial 48.
						XSDuration val = (XSDuration) value;
						return new AtomicDayTimeDurationValue(
							new XSDayTimeDuration(val.isNegative(), val.Days, val.Hours, val.Minutes, 
							val.Seconds),
							corpus, stype);
					}

					case 47:
					{
						// The mirror case keeps only the sign, years and months.
						XSDuration val = (XSDuration) value;
						return new AtomicYearMonthDurationValue( 
							new XSYearMonthDuration(val.isNegative(), val.Years, val.Months),
							corpus, stype);
					}

					
					case 16: 
					case 17: 
					{
						return new AtomicBinaryValue((sbyte[]) value, corpus, stype);
						
					}
				}
			}
			// "untypedAtomic" is expressed with type -1 in this program
			return new AtomicUntypedValue(value.ToString());
		}

		public SafeItemIterator toItemIterator()
		{
			// Each call makes a fresh one-shot iterator over this value, which is also what the
			// error objects in this class receive.
			return new SingleItemIterator(this);
		}
		
		public virtual AtomicNumericValue toNumeric()
		{
			// This base version never converts. It resolves the primitive type in the value's own
			// schema only to name it in the CAST_NOT_SUPPORTED message.
			int t = m_corpus.getTypeOfSchema(m_schema, m_xpathPrimTypeId);
			
			throw new XPathDataModelException(XPathDataModelException.CAST_NOT_SUPPORTED, new string[]{StringValue, m_corpus.getNameOfType(t), "numeric"}, toItemIterator(), null);
		}
		
		public AtomicDoubleValue toNumber()
		{
			// Goes through the full cast to the vanilla double type, so it raises the same errors
			// as an explicit cast to double.
			return (AtomicDoubleValue) cast(VANILLA_DOUBLE_TYPE, m_vanillaCorpus);
		}
		
		public virtual AtomicBooleanValue toEBV()
		{
			// Like toNumeric, the base version always throws, here ATOMIC_TO_BOOLEAN_ERROR.
			// AtomicAnyURIValue is one class shown that overrides it with a real answer.
			int t = m_corpus.getTypeOfSchema(m_schema, m_xpathPrimTypeId);
			
			throw new XPathDataModelException(XPathDataModelException.ATOMIC_TO_BOOLEAN_ERROR, new string[]{StringValue, m_corpus.getNameOfType(t)}, toItemIterator(), null);
		}
		
		/// <summary>
		/// Casting runs in three stages. First the value is exported into the target corpus and
		/// schema. Then comes a shortcut when the target is an ancestor of the source type.
		/// Otherwise the value is generalized to its primitive ancestor and passed to
		/// castPrimitiveToAtomic. For example, a value typed as xs:integer cast to xs:decimal is
		/// found on the first walk and comes back as a generalized copy, with no conversion.
		/// </summary>
		public AtomicValue cast(int targetType, SchemaCorpus targetCorpus)
		{
			// can't check validity since it will depend on the lexical representation of the target value


			AtomicValue sourceValue = export(targetCorpus, targetCorpus.getSchemaOfNode(targetType));
			
			// The walk stops at -1 or at the ur-type before comparing, so a cast to the ur-type
			// never takes this shortcut.
			for (int sourceType = sourceValue.Type; sourceType != - 1 && !targetCorpus.isUrType(sourceType); sourceType = targetCorpus.getBaseTypeOfType(sourceType))
			{
				if (sourceType == targetType)
					return sourceValue.makeGeneralized(targetCorpus, targetType);
			}

            int ancestorType = sourceValue.Type;
            // The empty loop body only climbs to the first XPath 2 primitive type. If the chain
            // runs out at -1, makeGeneralized with -1 throws TYPE_GENERALIZATION_ERROR for a typed
            // value.
            for (; ancestorType != - 1 && !targetCorpus.isXPath2PrimitiveSimpleType(ancestorType); ancestorType = targetCorpus.getBaseTypeOfType(ancestorType))
			{
			}
			if (ancestorType != sourceValue.Type)
				sourceValue = sourceValue.makeGeneralized(targetCorpus, ancestorType);

			return castPrimitiveToAtomic(sourceValue, targetType, targetCorpus);
		}
		
		/// <summary>
		/// Turns a primitive-typed value into any atomic target. Lexical sources (untyped or
		/// string) are validated as text against the target, so the validator decides success.
		/// Every other source is first converted primitive to primitive and then, if the target is
		/// derived, checked against the derived type.
		/// </summary>
		private static AtomicValue castPrimitiveToAtomic(AtomicValue sourceValue, int targetType, 
			SchemaCorpus targetCorpus)
		{
			// sourceValue is null when the cast fails by the invalid    source
			// value
			if (sourceValue == null)


				return null;
			
			// For a typed value already in the target corpus and schema, export returns it
			// unchanged, so exporting again costs nothing on that path.
			sourceValue = sourceValue.export(targetCorpus, 
				targetCorpus.getSchemaOfNode(targetType));
			// -----------------------------------------------------
            switch (sourceValue.XPathPrimTypeId)
            {
                case -1:
                case 2:
                    if (targetType != -1)
                    {
                        // if being cast from string to QName then
                        // we need to check whether prefix has been bound
                        // to a namespace correctly.
                        int primTargetType = targetCorpus.getPrimitiveTypeOfAtomicSimpleType(targetType);
                        // A string or untyped source cast to a target whose primitive serial is 19
                        // or 20 is refused before validation. When its type is -1, the source type
                        // is reported as untypedAtomic.
                        if (primTargetType != -1 &&
                            (targetCorpus.getSerialOfType(primTargetType) == 19 ||
                             targetCorpus.getSerialOfType(primTargetType) == 20))
                        {
                            int sourceValueType = sourceValue.Type;
                            string typeName =
                                ((sourceValueType == -1)
                                ? "untypedAtomic"
                                : targetCorpus.getNameOfType(sourceValueType));
                            throw new XPathDataModelException(XPathDataModelException.CAST_NOT_SUPPORTED,
                                new string[]
                                {
                                    sourceValue.StringValue, typeName,
                                    targetCorpus.getNameOfType(targetType)
                                },
                                sourceValue.toItemIterator(), null);
                        }

                        // validInfo receives the parsed typed value. The prefix map binds no
                        // prefix and no default namespace, which matters little because those
                        // QName-like targets were already refused.
                        SimpleTypeValidationInfo validInfo = new SimpleTypeValidationInfo();
                        Xsc.NamespacePrefixMap prefixMap = new XscNamespacePrefixMap();

                        // Any rejection by the validator becomes CAST_VALIDATION_ERROR, with the
                        // source text and the validator's exception as the cause.
                        try
                        {
                            targetCorpus.SimpleTypeValidator.
                                validate(sourceValue.StringValue, targetType, validInfo, prefixMap);
                        }
                        catch (SchemaValidatorException exception)
                        {
                            throw new XPathDataModelException(XPathDataModelException.CAST_VALIDATION_ERROR, new string[] { sourceValue.StringValue },
                                sourceValue.toItemIterator(), exception);
                        }

                        // valueOf then picks the result class from the target's primitive serial,
                        // so a target with serial 30 yields an AtomicIntegerValue.
                        return valueOf((AtomicTypedValue) validInfo.TypedValue);
                    }
                    else
                        return AtomicStringValue.untypedValueOf(sourceValue.StringValue);

                default:
                    // Primitive targets need no check beyond the conversion itself.
                    if (targetCorpus.isXPath2PrimitiveSimpleType(targetType))
                        // cast a primitive to another primitive
                        return castPrimitiveToPrimitive(sourceValue, targetType, targetCorpus);

                    else    // targetType is an atomic simple type other
                    // than primitive type
                    {
                        // A derived target is reached in two steps: convert to its XPath 2
                        // primitive, then validate that result against the derived type. For
                        // example, an xs:decimal 12.5 cast to a type restricted from decimal comes
                        // back unchanged from the primitive step because the serials match. The
                        // validator alone then decides whether 12.5 is allowed.
                        int targetPrimitive =
                            targetCorpus.getXPath2PrimitiveTypeOfAtomicSimpleType(targetType);
                        AtomicValue primitiveValue =
                            castPrimitiveToPrimitive(sourceValue, targetPrimitive, targetCorpus);

                        AtomicTypedValue validTargetValue = null;
                        try
                        {
                            validTargetValue =
                                targetCorpus.SimpleTypeValidator.validateAtomicValue(
                                primitiveValue.StringValue, primitiveValue.ValidatableObject, targetType);

                        }
                        catch (SchemaValidatorException exception)
                        {
                            throw new XPathDataModelException(XPathDataModelException.CAST_VALIDATION_ERROR, new string[] { primitiveValue.StringValue },
                                primitiveValue.toItemIterator(), exception);
                        }

                        return valueOf(validTargetValue);
                    }

        }
    }
		
		/// <summary> In order to "cast" a source value to another type, it is required
		/// that the value must exist in those classes.  This method defines
		/// how to "cast" between two primitive values.
		/// </summary>


        /// <param name="targetType"> the type to cast.

        /// </param>
        /// <param name="targetCorpus"> corpus to which this value belongs.

        /// </param>
		/// <returns> a new instance of AtomicValue class after converted, or null
		/// when the        <code>sourceValue</code>    cannot be converted to that of specified type.


		/// </returns>
		/// <throws>  Pelvitia.XML.XBRL.XPath2.DM.XPathDataModelException when no valid conversion is defined  between the supplied value and the target type. </throws>
		private static AtomicValue castPrimitiveToPrimitive(AtomicValue sourceValue, int targetType, 
			SchemaCorpus targetCorpus)
		{
			// we have to check validatation here?, it doesn't matter anyway since
			// any source value can be converted into primitive value.
			
			// sourceValue is null when the cast fails by the invalid    source
			// value
			if (sourceValue == null)
				return null;
			
			// Converts between two primitive types through a table keyed on the target serial,
			// with an inner test on the source serial. Every pairing that breaks out of its case
			// ends in CAST_NOT_SUPPORTED, and null is returned only for a null source.
			sourceValue = sourceValue.export(targetCorpus, targetCorpus.getSchemaOfNode(targetType));
			
			
			// -----------------------------------------------------
			int sourceType = sourceValue.Type;
			int sourcePrimType = sourceValue.XPathPrimTypeId;
			
			// Lexical sources go back to castPrimitiveToAtomic, which validates their text and
			// never calls back here for them, so the two methods cannot loop.
			switch (sourcePrimType)
			{
				
				
				
				case - 1: 
				case 2: 
				{
					// XSLT enforces the parse error when XS_STRING is cast
					// into other non-string type.?
					return castPrimitiveToAtomic(sourceValue, targetType, targetCorpus);
					
				}
				
				default: 
				{
					// targetType is primitive on every path into this method, so its own serial is
					// the target's primitive serial.
					int targetPrimType = targetCorpus.getSerialOfType(targetType);
					
					// For the same primitive, the exported source is returned as is and keeps
					// whatever type it already had.
					if (sourcePrimType == targetPrimType)
					{
						// should we export this value to the target corpus,
						// for referencing of this value is not restricted by a corpus
						// but we of course allow to return the same instance for the performance?

                        return sourceValue;

                    }
                    
                    switch (targetPrimType)
                    {

                        
                        // Any non-lexical source reaches untyped or string through its
                        // StringValue.
                        case - 1: 
                        {
                            return AtomicStringValue.untypedValueOf(sourceValue.StringValue);
                            
                        }
                        case 2: 
                        {
                            return AtomicStringValue.stringValueOf(sourceValue.StringValue);
                            
                        }
                        
                        
                        case 5: 
                        {
                            // Numeric sources convert through toFloat and a boolean gives 1 or 0.
                            // Anything else, such as a date, breaks out to the error.
                            if (sourceValue.IsNumeric())
                            {
                                return AtomicFloatValue.valueOf(((AtomicNumericValue) sourceValue).toFloat());
                            }
                            else if (sourcePrimType == 3)
                            {
                                return AtomicFloatValue.valueOf(((AtomicBooleanValue) sourceValue).booleanValue()?1:0);
                            }
                            
                            break;
                        }
                        
                        
                        case 6: 
                        {
                            if (sourceValue.IsNumeric())
                            {
                                return AtomicDoubleValue.valueOf(((AtomicNumericValue) sourceValue).toDouble());
                            }

                            else if (sourcePrimType == 3)
                            {
                                return AtomicDoubleValue.valueOf((((AtomicBooleanValue) sourceValue).booleanValue()) ? 1 : 0);
                            }
                            
                            break;
                        }
                        
                        
                        case 4: 
                        {
                            // An integer is only generalized to the decimal type. Other numerics
                            // convert through toDecimal, whose XPathException becomes CAST_ERROR
                            // with the source text, and booleans give 0 or 1.
                            if (sourcePrimType == 30)
                            {
                                return sourceValue.makeGeneralized(targetCorpus, targetType);
                                
                            }
                            else if (sourceValue.IsNumeric())
                            {
                                try
                                {
                                    return AtomicDecimalValue.valueOf(((AtomicNumericValue) sourceValue).toDecimal());
                                    
                                }
                                catch (XPathException exception)
                                {
                                    throw new XPathDataModelException(XPathDataModelException.CAST_ERROR, new string[] { sourceValue.StringValue },
                                        sourceValue.toItemIterator(), exception);
                                }

                            }
                            else if (sourcePrimType == 3)
                            {
                                return AtomicDecimalValue.valueOf(
                                    new System.Decimal(((AtomicBooleanValue) sourceValue).booleanValue() ? 1 : 0));
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 30: 
                        {
                            // Numerics convert through toInteger with the same CAST_ERROR
                            // wrapping, and booleans give 0 or 1.
                            if (sourceValue.IsNumeric())
                            {
                                try
                                {
                                    return AtomicIntegerValue.valueOf(((AtomicNumericValue) sourceValue).toInteger());
                                }
                                catch (XPathException exception)
                                {
                                    throw new XPathDataModelException(XPathDataModelException.CAST_ERROR, new string[] { sourceValue.StringValue },
                                        sourceValue.toItemIterator(), exception);
                                }
                                
                            }
                            else if (sourcePrimType == 3)
                            {
                                return AtomicIntegerValue.valueOf(
                                    new System.Decimal(((AtomicBooleanValue) sourceValue).booleanValue()?1:0));
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 48: 
                        {
                            // The day-time and year-month durations (48 and 47) come from the
                            // general duration or from each other through the AtomicDurationValue
                            // conversions. The general duration (7) is reached from either one by
                            // plain generalization.
                            if (sourcePrimType == 47 ||
                                sourcePrimType == 7)
                            {
                                return ((AtomicDurationValue) sourceValue).toDayTimeDuration();
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 47: 
                        {
                            if (sourcePrimType == 48 ||
                                sourcePrimType == 7)
                            {
                                return ((AtomicDurationValue) sourceValue).toYearMonthDuration();
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 7: 
                        {
                            if (sourcePrimType == 47 ||
                                sourcePrimType == 48)
                            {
                                return sourceValue.makeGeneralized(targetCorpus, targetType);
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 8: 
                        {
                            // A serial 10 source supplies year, month and day. The fields that the
                            // serial 9 case fills with hour and minute are set to 0 here, and so
                            // are the seconds.
                            if (sourcePrimType == 10) 
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(0, srcValue.Year);
                                newDtimeVal.@set(1, srcValue.Month);
                                newDtimeVal.@set(7, srcValue.Day);
                                newDtimeVal.@set(9, 0);
                                newDtimeVal.@set(4, 0);
                                newDtimeVal.setSec(new decimal(0));
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                // The timezone is copied only when the source has one, so a source
                                // without a timezone gives a result without one; each date/time
                                // case below repeats this.
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(1, newDtimeVal);
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 9: 
                        {
                            // From serial 8 only: hour, minute and seconds are copied, and no date
                            // fields are set.
                            if (sourcePrimType == 8)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(9, srcValue.Hour);
                                newDtimeVal.@set(4, srcValue.Minute);
                                newDtimeVal.setSec(srcValue.Second);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(3, newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 10: 
                        {
                            // From serial 8 only: year, month and day are kept and the time is
                            // dropped.
                            if (sourcePrimType == 8)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(0, srcValue.Year);
                                newDtimeVal.@set(1, srcValue.Month);
                                newDtimeVal.@set(7, srcValue.Day);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(2, newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 11: 
                        {
                            // From serial 8 or 10: only year and month are kept.
                            if (sourcePrimType == 8 || sourcePrimType ==
                                10)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(0, srcValue.Year);
                                newDtimeVal.@set(1, srcValue.Month);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(4, newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 12: 
                        {
                            // From serial 8 or 10: only the year is kept.
                            if (sourcePrimType == 8 || sourcePrimType ==
                                10)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(0, srcValue.Year);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(6,
                                    newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 13: 
                        {
                            // From serial 8 or 10: month and day are kept.
                            if (sourcePrimType == 8 || sourcePrimType ==
                                10)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                               Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(1, srcValue.Month);
                                newDtimeVal.@set(7, srcValue.Day);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(5, newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 14: 
                        {
                            // From serial 8 or 10: only the day is kept.
                            if (sourcePrimType == 8 || sourcePrimType ==
                                10)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(7, srcValue.Day);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(8,
                                    newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 15: 
                        {
                            // From serial 8 or 10: only the month is kept.
                            if (sourcePrimType == 8 || sourcePrimType ==
                                10)
                            {
                                AtomicDateTimeValue srcValue = (AtomicDateTimeValue) sourceValue;
                                Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime newDtimeVal = new Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime();
                                newDtimeVal.@set(1, srcValue.Month);
                                
                                // we must treat timezone
                                AtomicDayTimeDurationValue srcTimezone = srcValue.getTimeZone();
                                if (srcTimezone != null)
                                {
                                    newDtimeVal.setTimeSpan(srcTimezone.toTimeSpan());
                                }
                                
                                return new AtomicDateTimeValue(7, newDtimeVal);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 3: 
                        {
                            // Booleans from numbers: decimal and integer are false only for zero,
                            // while float and double are false for zero and NaN, so 0.5 gives TRUE
                            // and NaN gives FALSE. The shared TRUE and FALSE instances are
                            // returned, and any other source serial breaks out to the error.
                            switch (sourcePrimType)
                            {
                                
                                case 4: 
                                case 30: 
                                {
                                    
                                    return (((AtomicNumericValue) sourceValue).toDecimal() !=
                                           new System.Decimal(0))
                                               ? AtomicBooleanValue.TRUE
                                               : AtomicBooleanValue.FALSE;
                                    
                                }
                                
                                case 6: 
                                case 5: 
                                {
                                    double value = ((AtomicNumericValue) sourceValue).toDouble();
                                    return 
                                        (value != 0d && !System.Double.IsNaN(value)) 
                                        ? AtomicBooleanValue.TRUE :
                                        AtomicBooleanValue.FALSE;
                                    
                                }
                                
                            }
                            
                            break;

                        }


                        
                        case 17:
                        {
                            // Base64 and hex convert into each other by building a value of the
                            // other kind over the same byte array, which is shared rather than
                            // copied.
                            if (sourcePrimType == 16)
                            {
                                return new AtomicBinaryValue(AtomicBinaryValue.BINARY_BASE64, (sbyte[])sourceValue.Value);
                                
                            }
                            
                            break;
                            
                        }
                        
                        
                        case 16: 
                        {
                            if (sourcePrimType == 17)
                            {
                                return new AtomicBinaryValue(AtomicBinaryValue.BINARY_HEX,
                                    (sbyte[]) sourceValue.Value);
                                
                            }
                            
                            break;
                            
                        }
                        
                        default: 
                        {
                            break;
                        }
                        
                    }

                    // Every unsupported pairing ends here. sourceType was read after export, so
                    // the message names the type as found in the target corpus.
                    throw new XPathDataModelException(XPathDataModelException.CAST_NOT_SUPPORTED,
                        new string[]
                        {
                            sourceValue.StringValue,
                            targetCorpus.getNameOfType(sourceType),
                            targetCorpus.getNameOfType(targetType)
                        },
                        sourceValue.toItemIterator(), null);
                    
                }
                
            }
        }
        
		
		// private methods
		
		private AtomicValue export(SchemaCorpus targetCorpus, int targetSchema)
		{
			// Moves this value into a given corpus and schema. An untyped value is rebuilt from
			// its text, and a typed value already in that corpus and schema is returned itself.
			// Otherwise its type is climbed to the nearest fixture ancestor, the type with the
			// same serial is looked up in the target schema, and the value is generalized to that
			// type.
			SchemaCorpus baseCorpus = m_corpus;
			int baseType = m_stype;
			if (baseType == - 1)
			{
				// untypedAtomic
				return new AtomicUntypedValue(targetCorpus, StringValue);
			}
			
			if ((baseCorpus != targetCorpus) || (targetCorpus.getSchemaOfNode(baseType) != targetSchema))
			{
				// targetSchema, however, may reference target type whoes base type is not derived from vanilla.
				// In that case we're not authorized to export the atomic vanilla type.  For that reason we must
				// search for ancestor type which is derived from vanilla type.
				int resultType = baseType;
				// The loop has no body and ends only when the chain reaches a fixture type.
				for (; !baseCorpus.isFixtureType(resultType); resultType = baseCorpus.getBaseTypeOfType(resultType))
				{
				}
				int resultSerial = baseCorpus.getSerialOfType(resultType);
				int nativeType = targetCorpus.getTypeOfSchema(targetSchema, resultSerial);
				// With the same corpus but a different schema, makeGeneralized climbs from the
				// original type and throws TYPE_GENERALIZATION_ERROR unless the looked-up type
				// lies on that chain.
				return makeGeneralized(targetCorpus, nativeType);
			}
			else
			{
				return this;
			}
		}

		
		/// <summary> Denormalize or Upcast in another words. 
		/// Make atomic values belong to a specified corpus and schema.
		/// When the XS_TYPE is specified whether the value is allowed to belong to that type is
		/// guaranteed.
		/// </summary>


        /// <param name="corpus"> specified corpus with which <code>ancestorType</code> is to
        /// be consistent.
        /// </param>
        /// <returns> the <code>AtomicValue    </code> genearlized to a type
        /// <code>ancestorType</code>.

        /// </returns>
		/// <throws>  XPathDataModelException when this value is not typed consistently  with the browsed schema. </throws>
		/// <seealso cref="Pelvitia.XML.XBRL.XPath2.DM.AtomicValue._makeGeneralized(SchemaCorpus, int)">
		///     
		///     </seealso>
		internal AtomicValue makeGeneralized(SchemaCorpus corpus, int ancestorType)
		{
			// For typed values across corpora, the type is first translated, through its fixture
			// ancestor's serial, into the schema of ancestorType. The chain from that type is then
			// climbed until ancestorType or the ur-type, and success hands the work to
			// _makeGeneralized. For example, an integer value generalized to the decimal type of
			// the same corpus finds decimal one step up and gets a decimal-typed copy. An untyped
			// value can only be generalized to -1.
			if (m_stype != - 1)
			{
				int originalType = m_stype;
				if (m_corpus != corpus)
				{
					// See #export for the reason.
					int resultType = m_stype;
					for (; !m_corpus.isFixtureType(resultType); resultType = m_corpus.getBaseTypeOfType(resultType))
					{
					}
					int resultSerial = m_corpus.getSerialOfType(resultType);
					originalType = corpus.getTypeOfSchema(corpus.getSchemaOfNode(ancestorType), resultSerial);
				}
				
				if (ancestorType != - 1)
				{
					int t = originalType;
					// Stopping at the ur-type keeps the climb finite when ancestorType is not on
					// the chain.
					for (; t != ancestorType && !corpus.isUrType(t); t = corpus.getBaseTypeOfType(t))
					{
					}
					if (t == ancestorType)
					{
						return _makeGeneralized(corpus, ancestorType);
					}
				}
			}
			else if (ancestorType == - 1)
			{
				return _makeGeneralized(corpus, ancestorType);
			}
			
			// error
			throw new XPathDataModelException(XPathDataModelException.TYPE_GENERALIZATION_ERROR, new string[]{StringValue}, toItemIterator(), null);
		}

		// protocol for this

		/// <summary> create a new instance of this type with the values of the specified arguments
		/// Used for performing a "promotion".
		/// </summary>
		/// <seealso cref="Pelvitia.XML.XBRL.XPath2.DM.AtomicValue.makeGeneralized(SchemaCorpus, int)">
		///     
		///     </seealso>
		protected internal abstract AtomicValue _makeGeneralized(SchemaCorpus corpus, int ancestorType);
		
		
		protected internal readonly SchemaCorpus m_corpus;
		protected internal readonly int m_stype;
		/// <summary>
		/// Schema node owning m_stype, or the corpus's first schema for untyped values; toNumeric
		/// and toEBV use it to look up the primitive type by serial for their messages.
		/// </summary>
		protected internal readonly int m_schema;
		
		protected internal readonly int m_xpathPrimTypeId;
		
		
		/// <summary>
		/// Yields the enclosing value on the first next() and null after that, with no way to
		/// reset.
		/// </summary>
		protected internal class SingleItemIterator:SafeItemIterator, ItemIterator
		{
			private bool retrieved;
			
			public SingleItemIterator(AtomicValue enclosingInstance)
			{
				this.InitBlock(enclosingInstance);
			}
			private void  InitBlock(AtomicValue enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			public AtomicValue Enclosing_Instance
			{
				get
				{
					return enclosingInstance;

				}
				
			}
			public virtual Item next()
			{
				if (!retrieved)
				{
					retrieved = true;
					return Enclosing_Instance;
				}
				return null;
			}
			
			private AtomicValue enclosingInstance;
		}
		
		/// <summary>
		/// Static initializers run in textual order, so the vanilla corpus must stay first: the
		/// schema, validator and type ids below are all read from it.
		/// </summary>
		protected internal static SchemaCorpus m_vanillaCorpus =    VanillaSchema.SchemaCorpus;
		protected internal static int m_vanillaSchema =    m_vanillaCorpus.getSchema(0);
		protected internal static SimpleTypeValidator m_vanillaValidator =    m_vanillaCorpus.SimpleTypeValidator;
		protected internal static int VANILLA_INTEGER_TYPE =    m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.INTEGER);
		protected internal static int VANILLA_DECIMAL_TYPE =    m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.DECIMAL);
		protected internal static int VANILLA_DOUBLE_TYPE =    m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.DOUBLE);
		protected internal static int VANILLA_STRING_TYPE =    m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.STRING);
		protected internal static int VANILLA_QNAME_TYPE =    m_vanillaCorpus.getTypeOfSchema(m_vanillaSchema, XPathPrimitiveType.QNAME);
		/// <summary>
		/// Prefix map that resolves nothing, with no default namespace and null for every prefix.
		/// castPrimitiveToAtomic passes it to the validator only after refusing QName-like targets.
		/// </summary>
		private sealed class XscNamespacePrefixMap:Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap
		{
			public string DefaultNamespace
			{
				get
				{
					// needed when used for validation of QName.
					// Here I assume that validation of QName as xs:string in cast component is not
					// reasonable.
					return null;
				}
				
			}
			public string getNamespace(string prefix)
			{
				// assume no binding.
				return null;
			}
		}
	}
}
