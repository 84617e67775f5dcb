using System;
using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
using NamespacePrefixMap = Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	internal class XSCDoubleTypeDefinition : XSCAtomicSimpleTypeDefinition
	{
		/// <summary>
		/// Static, so every instance reports the same collapse value, whatever text was validated
		/// by setWhiteSpaceFacet.
		/// </summary>
		protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;

		/// <summary>
		/// Cache filled by getFacets; m_facetset marks it stale.
		/// </summary>
		protected internal FacetCollection m_facetlist;
		protected internal bool m_facetset;

		/// <summary>
		/// deriveByRestriction sets these two flags on the new type and clears them on this one.
		/// </summary>
		protected internal bool m_maxfacetInfo;
		protected internal bool m_minfacetInfo;
		/// <summary>
		/// Once true, setWhiteSpaceFacet rejects any later call that passes false.
		/// </summary>
		protected internal bool m_whiteSpaceFixed;

		protected internal XSCAnnotation m_whiteSpaceAnnotation;

		/// <summary>
		/// Name, namespace and both type links are fixed here; root is null when the public
		/// constructor is used.
		/// </summary>
		internal XSCDoubleTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames) : base(namespaceNames)
		{
			setName("double");
			setTargetNamespace("http://www.w3.org/2001/XMLSchema");
			m_basetype = namespaceNameList.anySimpleTypeInstance;
			m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
			m_root = root;
		}
		public XSCDoubleTypeDefinition(NamespaceNameList namespaceNames) : this(null,namespaceNames)
		{
		}

		public override FacetCollection getFacets()
		{
			// The list is cached, and is rebuilt when a facet has been set since the last call.
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = new FacetCollection();

				XSCConstraintFacet tmpCF = new XSCWhiteSpace();
				((XSCWhiteSpace)(object)tmpCF).setValue(m_whiteSpace);
				((XSCWhiteSpace)(object)tmpCF).setFixed(m_whiteSpaceFixed);
				((XSCWhiteSpace)(object)tmpCF).setAnnotation(m_whiteSpaceAnnotation);
				m_facetlist.Add(tmpCF);
				m_facetset = false;
			}
			return m_facetlist;
		}
		internal override BaseTypeDependValue evaluateString(XSQName str)
		{
			XSCEnumeration tmpValue = new XSCEnumeration();
			tmpValue.setValue(toDouble(str.QualifiedName));
			tmpValue.setValueType(3);
			return tmpValue;
		}

		internal override void setWhiteSpaceFacet(string facetValue,bool fixed_Renamed,XSCAnnotation annotation)
		{
			// Validation runs first, so the annotation is stored only if the facet is accepted.
			setWhiteSpaceFacet(facetValue,fixed_Renamed);
			m_whiteSpaceAnnotation = annotation;
		}

		internal override void setWhiteSpaceFacet(string facetValue,bool fixed_Renamed)
		{
			// A null value skips this check, and surrounding spaces are trimmed, so " collapse "
			// is accepted.
			if (facetValue != null && !facetValue.Trim().Equals("collapse"))
			{
				throw new XMLSchemaException(6175);
			}
			// For example, a call with fixed true followed by one with fixed false throws 5970,
			// while true after false is allowed.
			if (m_whiteSpaceFixed && !fixed_Renamed)
			{
				throw new XMLSchemaException(5970);
			}
			this.m_whiteSpaceFixed = fixed_Renamed;
			m_facetset = true;
		}

		public override int getBasePrimitiveType()
		{
			return 6;
		}
		public override string toCanonicalRepresentation(double doubleValue)
		{
			if (Double.IsPositiveInfinity(doubleValue))
			{
				return "INF";
			}
			else if (Double.IsNegativeInfinity(doubleValue))
			{
				return "-INF";
			}
			else if (Double.IsNaN(doubleValue))
			{
				return "NaN";
			}
			else
			{
				// One digit before the point, at least one after, and an exponent with a sign only
				// when negative. For example, 1234.5 gives "1.2345E3", 0.001 gives "1.0E-3" and 1
				// gives "1.0E0".
				string format = "0.0##############E0;-0.0##############E0";
				return doubleValue.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
			}
		}

		public override double toDouble(string str)
		{
            // Collapsing first lets " INF " match the literal below.
            string rawStr = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (rawStr.Equals("INF"))
			{
				return Double.PositiveInfinity;
			}
			else if (rawStr.Equals("-INF"))
			{
				return Double.NegativeInfinity;
			}
			else if (rawStr.Equals("NaN"))
			{
				return Double.NaN;
			}
			else
			{
				try
				{
                    // Malformed text and out-of-range text both end in the same schema error
                    // below, and so does the runtime's own infinity word.
                    double value = Double.Parse(rawStr, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
                    // Text with no digit that still parses to infinity, such as "Infinity", is
                    // sent to the FormatException handler. Text with digits, such as "1E400", is
                    // returned as infinity when Parse yields infinity instead of throwing
                    // OverflowException.
                    if (Double.IsInfinity(value) && rawStr.IndexOfAny("0123456789".ToCharArray()) < 0)
                    {
                        throw new System.FormatException();
                    }
                    return value;
				}
				catch (System.FormatException ex)
				{
					string[] tmpargs;
					if (getName() != null)
					{
                        string[] tmp = { getName() };
                        tmpargs = tmp;
					}
					else
					{
                        string[] tmp = { ANONYMOUS_TYPE_NAME };
                        tmpargs = tmp;
					}
					throw new XMLSchemaException(6174,tmpargs);
				}
                catch (System.OverflowException ex)
                {
                    string[] tmpargs;
                    if (getName() != null)
                    {
                        string[] tmp = { getName() };
                        tmpargs = tmp;
                    }
                    else
                    {
                        string[] tmp = { ANONYMOUS_TYPE_NAME };
                        tmpargs = tmp;
                    }
                    throw new XMLSchemaException(6174, tmpargs);
                }
			}
		}

		public override XSQName validateSimpleTypeXMLRepresentation(string str,NamespacePrefixMap nspm)
		{
			string rawStr = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str,m_whiteSpace);
			double val = 0.0d;
			if (rawStr.Equals("INF"))
			{
				val = Double.PositiveInfinity;
			}
			else if (rawStr.Equals("-INF"))
			{
				val = Double.NegativeInfinity;
			}
			else if (rawStr.Equals("NaN"))
			{
				val = Double.NaN;
			}
			else
			{
				try
				{
                    val = Double.Parse(rawStr, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
				catch (System.FormatException ex)
				{
					string[] tmpargs;
					if (getName() != null)
					{
                        string[] tmp = { getName() };
                        tmpargs = tmp;
					}
					else
					{
                        string[] tmp = { ANONYMOUS_TYPE_NAME };
                        tmpargs = tmp;
					}
					throw new XMLSchemaException(6174,tmpargs);
				}
                catch (System.OverflowException ex)
                {
                    string[] tmpargs;
                    if (getName() != null)
                    {
                        string[] tmp = { getName() };
                        tmpargs = tmp;
                    }
                    else
                    {
                        string[] tmp = { ANONYMOUS_TYPE_NAME };
                        tmpargs = tmp;
                    }
                    throw new XMLSchemaException(6174, tmpargs);
                }
				// A literal that Parse turns into an infinity without matching "INF" or "-INF" is
				// refused when it has no digits, as the runtime's own infinity word; an overflow
				// gives the canonical literal.
				if ((val == Double.PositiveInfinity || val == Double.NegativeInfinity) && rawStr.IndexOfAny("0123456789".ToCharArray()) < 0)
				{
					throw new XMLSchemaException(6174, new string[] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME });
				}
			}
			// For example, "  1234.5 " is collapsed, parsed and returned as the name "1.2345E3".
			return XSQName.valueOf(toCanonicalRepresentation(val),nspm);
		}
		protected internal override XSCSimpleTypeDefinition deriveByRestriction()
		{
			// Clone copies the whiteSpace state first, and the links set below then replace
			// anything the copy brought over.
			XSCDoubleDerivedTypeDefinition tmpRetTypeDef = new XSCDoubleDerivedTypeDefinition(namespaceNameList);
			tmpRetTypeDef.Clone(this);
			tmpRetTypeDef.m_basetype = this;
			tmpRetTypeDef.m_primitiveTypeDefinition = namespaceNameList.doubleTypeInstance;
			tmpRetTypeDef.m_derivedByUser = true;

			tmpRetTypeDef.m_maxfacetInfo = true;
			tmpRetTypeDef.m_minfacetInfo = true;
			// After a derivation the parent reports both flags false, even though it did not
			// change otherwise.
			this.m_maxfacetInfo = false;
			this.m_minfacetInfo = false;
			return tmpRetTypeDef;
		}
		public override int getBuiltInType()
		{
			// A derived instance walks up its base chain until a built-in type answers.
			if (isBuiltIn())
			{
				return 6;
			}
			XSCSimpleTypeDefinition tmpBaseTypeDef = getBaseTypeDefinition();
			return tmpBaseTypeDef.getBuiltInType();
		}
		public override int getOrdered()
		{
			return 1;
		}
		public override bool isBounded()
		{
			return true;
		}
		public override int getCardinality()
		{
			return 2;
		}
		public override bool isNumeric()
		{
			return true;
		}
		internal override int getEnumerationType()
		{
			return 3;
		}
		/// <summary>
		/// Copies the fixed flag and annotation of the whiteSpace facet, then lets the base class
		/// copy its own state.
		/// </summary>
		internal virtual void Clone(XSCDoubleTypeDefinition sc)
		{
			this.m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
			this.m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
			base.Clone(sc);
		}
	}

}
