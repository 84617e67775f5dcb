using System;
using System.Collections;

using Pelvitia.XML.XBRL.Xmlschema.Util;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	///
	/// <summary>	
	///	The component of long type derived type.	
	/// </summary>
	///
    class XSCLongDerivedTypeDefinition : XSCLongTypeDefinition
	{
		/// <summary>
		/// The default bounds are the full long range; they are only enforced while the matching
		/// range flag is set and no explicit bound was given.
		/// </summary>
		protected internal long m_maxInclusive = long.MaxValue;
		/// <summary>
		/// fractionDigits is always 0 for a long-derived type, so it is a constant and only its
		/// fixed flag and annotation can change.
		/// </summary>
		protected internal const int m_fractionDigits = 0;
		protected internal long m_minInclusive = long.MinValue;
		protected internal int m_totalDigits;
		protected internal bool m_totalDigitsFixed; 
		private void InitBlock()
		{
			// -1 marks totalDigits as not set; getFacets and checkValidationValue skip it in that
			// case.
			m_totalDigits = - 1;
		}
		protected internal bool m_fractionDigitsFixed;
		protected internal XSCAnnotation m_totalDigitsAnnotation;
		protected internal bool m_maxInclusiveFixed;
		protected internal XSCAnnotation m_fractionDigitsAnnotation;
		protected internal bool m_maxExclusiveFixed;
		protected internal XSCAnnotation m_maxInclusiveAnnotation;
		protected internal long m_maxExclusive;
		protected internal XSCAnnotation m_maxExclusiveAnnotation;
		protected internal bool m_minInclusiveFixed;
		protected internal XSCAnnotation m_minInclusiveAnnotation;
		protected internal long m_minExclusive;
		protected internal bool m_minExclusiveFixed;
		protected internal bool m_maxInclusiveRange = true;
		protected internal XSCAnnotation m_minExclusiveAnnotation;
		protected internal bool m_minInclusiveRange = true;
		protected internal bool m_maxInclusiveSpecified;
		protected internal bool m_maxExclusiveSpecified;
		protected internal bool m_minInclusiveSpecified;
		protected internal bool m_minExclusiveSpecified;
		protected internal ArrayList m_pattern;
		protected internal ArrayList m_patternAnnotation;
		protected internal ArrayList m_repPattern;

		protected internal long[] m_enumeration;

		protected internal ArrayList m_enumerationAnnotation;

		protected internal FacetCollection m_facetlist;

        internal XSCLongDerivedTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames): base(namespaceNames)
		{
			InitBlock();
            // Every instance starts out derived directly from the built-in long type; callers may
            // set another base later.
            m_basetype = namespaceNameList.longTypeInstance;
			m_root = root;
		}
		///
		/// <summary>   コンストラクタ
		///				Constructor. </summary>
		/// 
		///
        public XSCLongDerivedTypeDefinition(NamespaceNameList namespaceNames) : this(null, namespaceNames)
		{
		}
		///
		/// <summary>	Facet情報を受け取る。
		///				Takes over a Facet information. </summary>
		/// 
        public override FacetCollection getFacets()
		{
			// The list is rebuilt only when none exists yet or a setter has raised m_facetset
			// since the last build; otherwise the cached list is returned as is, so every setter
			// must set m_facetset for its change to show up here.
			if (m_facetlist == null || m_facetset)
			{
				m_facetlist = new FacetCollection();
                XSCConstraintFacet facet;
				if (m_totalDigits != - 1)
				{
					facet = new XSCTotalDigits();
					((XSCTotalDigits) facet).setValue(m_totalDigits);
					((XSCTotalDigits) facet).setFixed(m_totalDigitsFixed);
					((XSCTotalDigits) facet).setAnnotation(m_totalDigitsAnnotation);
					m_facetlist.Add(facet);
				}
				facet = new XSCFractionDigits();
				((XSCFractionDigits) facet).setValue(m_fractionDigits);
				((XSCFractionDigits) facet).setFixed(m_fractionDigitsFixed);
				((XSCFractionDigits) facet).setAnnotation(m_fractionDigitsAnnotation);
				m_facetlist.Add(facet);
				// A maxInclusive facet is emitted either when one was set explicitly or when no
				// max facet of any kind was set here; in the second case it carries the default
				// long.MaxValue, so a facet list always has an upper bound.
				if (m_maxInclusiveSpecified || (!m_maxInclusiveSpecified && m_maxInclusiveRange))
				{
					facet = new XSCLongMaxInclusive();
					((XSCLongMaxInclusive) facet).setValue(m_maxInclusive);
					((XSCLongMaxInclusive) facet).setFixed(m_maxInclusiveFixed);
					((XSCLongMaxInclusive) facet).setAnnotation(m_maxInclusiveAnnotation);
					m_facetlist.Add(facet);
				}
				if (m_maxExclusiveSpecified)
				{
					facet = new XSCLongMaxExclusive();
					((XSCLongMaxExclusive) facet).setValue(m_maxExclusive);
					((XSCLongMaxExclusive) facet).setFixed(m_maxExclusiveFixed);
					((XSCLongMaxExclusive) facet).setAnnotation(m_maxExclusiveAnnotation);
					m_facetlist.Add(facet);
				}
				// Same rule as the upper bound: with no min facet set, minInclusive is reported
				// with the default long.MinValue.
				if (m_minInclusiveSpecified || (!m_minInclusiveSpecified && m_minInclusiveRange))
				{
					facet = new XSCLongMinInclusive();
					((XSCLongMinInclusive) facet).setValue(m_minInclusive);
					((XSCLongMinInclusive) facet).setFixed(m_minInclusiveFixed);
					((XSCLongMinInclusive) facet).setAnnotation(m_minInclusiveAnnotation);
					m_facetlist.Add(facet);
				}
				if (m_minExclusiveSpecified)
				{
					facet = new XSCLongMinExclusive();
					((XSCLongMinExclusive) facet).setValue(m_minExclusive);
					((XSCLongMinExclusive) facet).setFixed(m_minExclusiveFixed);
					((XSCLongMinExclusive) facet).setAnnotation(m_minExclusiveAnnotation);
					m_facetlist.Add(facet);
				}
				if (m_pattern != null)
				{
					int size = m_pattern.Count;
					for (int i = 0; i < size; i++)
					{
						facet = new XSCPattern();
						((XSCPattern) facet).setValue((string) m_pattern[i]);
						((XSCPattern) facet).setAnnotation(m_patternAnnotation == null ? null : (XSCAnnotation) m_patternAnnotation[i]);
						m_facetlist.Add(facet);
					}
				}
				if (m_enumeration != null)
				{
					int size = m_enumeration.Length;
					for (int i = 0; i < size; i++)
					{
						facet = new XSCEnumeration();
						((XSCEnumeration) facet).setValue(m_enumeration[i]);
                        ((XSCEnumeration)facet).setValueType(6);
						((XSCEnumeration) facet).setAnnotation(m_enumerationAnnotation == null ? null : (XSCAnnotation) m_enumerationAnnotation[i]);
						m_facetlist.Add(facet);
					}
				}
                // white sapce
                facet = new XSCWhiteSpace();
                ((XSCWhiteSpace)facet).setValue(m_whiteSpace);
                ((XSCWhiteSpace)facet).setFixed(m_whiteSpaceFixed);
                ((XSCWhiteSpace)facet).setAnnotation(m_whiteSpaceAnnotation);
                m_facetlist.Add(facet);

                // Clearing the flag marks the cache as current; the next setter call raises it
                // again.
                m_facetset = false;
			}
			return m_facetlist;
		}
		///
		/// <summary>	totalDigitsを設定する。
		///				It sets totalDigits. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setTotalDigitsFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setTotalDigitsFacet(facetValue, fixed_Renamed);
			m_totalDigitsAnnotation = annotation;
		}
		///
		/// <summary>	totalDigitsを設定する。アノテーション指定不要の場合に使用。
		///				It sets totalDigits. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setTotalDigitsFacet(System.String facetValue, bool fixed_Renamed)
		{
			int value_Renamed;
			try
			{
                value_Renamed = namespaceNameList.positiveIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				// totalDigits.value exception
                System.String[] args = new System.String[2];
				args[0] = "totalDigits";
				args[1] = "positiveInteger";
                throw new XMLSchemaException(6172, args);
			}
			// A fixed totalDigits may be restated only with the same value; any other value raises
			// 6034.
			if (m_totalDigitsFixed && value_Renamed != m_totalDigits)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "totalDigits";
                throw new XMLSchemaException(6034, arg);
			}
			if (value_Renamed < 0)
			{
                throw new XMLSchemaException(6041);
			}
			// totalDigits may only be narrowed: with 5 already in effect, 3 is accepted and 6
			// raises 6169. The value -1 means no limit yet.
			if (m_totalDigits != - 1 && value_Renamed > m_totalDigits)
			{
                throw new XMLSchemaException(6169);
			}
			// The value is stored before the fixed check below, so the error 5970 leaves the new
			// value in place.
			m_totalDigits = value_Renamed;
			if (!fixed_Renamed)
			{
				if (m_totalDigitsFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			m_totalDigitsFixed = fixed_Renamed;
			m_facetset = true;
		}
		///
		/// <summary>	fractionDigitsを設定する。
		///				It sets fractionDigits. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setFractionDigitsFacet(facetValue, fixed_Renamed);
			m_fractionDigitsAnnotation = annotation;
		}
		///
		/// <summary>	fractionDigitsを設定する。アノテーション指定不要の場合に使用。
		///				It sets fractionDigits. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setFractionDigitsFacet(System.String facetValue, bool fixed_Renamed)
		{
			int value_Renamed;
			try
			{
                value_Renamed = namespaceNameList.nonNegativeIntegerTypeInstance.toInt(facetValue);
			}
			catch (XMLSchemaException)
			{
				// fractionDigits.value exception
                System.String[] args = new System.String[2];
				args[0] = "fractionDigits";
				args[1] = "nonNegativeInteger";
                throw new XMLSchemaException(6172, args);
			}
			if (m_fractionDigitsFixed && value_Renamed != m_fractionDigits)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "fractionDigits";
                throw new XMLSchemaException(6034, arg);
			}
			// fractionDigits of a long-derived type must always equal 0; any other value raises
			// 6042 naming the type, or ANONYMOUS_TYPE_NAME when it has no name.
			if (value_Renamed != m_fractionDigits)
			{
                System.String[] arg = new System.String[] { getName() };
                if (arg[0] == null) arg[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6042, arg);
			}
			if (!fixed_Renamed)
			{
				if (m_fractionDigitsFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			m_fractionDigitsFixed = fixed_Renamed;
			m_facetset = true;
		}
		///
		/// <summary>	maxInclusiveを設定する。
		///				It sets maxInclusive. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setMaxInclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxInclusiveFacet(facetValue, fixed_Renamed);
			m_maxInclusiveAnnotation = annotation;
		}
		///
		/// <summary>	maxInclusiveを設定する。アノテーション指定不要の場合に使用。
		///				It sets maxInclusive. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setMaxInclusiveFacet(System.String facetValue, bool fixed_Renamed)
		{
            // Whitespace is normalized before parsing, and toLongNoValid is used so the bound
            // itself is not checked against this type's own facets while they are still being set
            // up.
            long value_Renamed = toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace));
			if (m_maxInclusiveFixed && value_Renamed != m_maxInclusive)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "maxInclusive";
                throw new XMLSchemaException(6034, arg);
			}
			// After this setter runs, m_maxfacetInfo is cleared, so a maxExclusive already set in
			// the same state means both max facets were given together, which is rejected with
			// 6060.
			if (!m_maxfacetInfo && m_maxExclusiveSpecified)
			{
                throw new XMLSchemaException(6060);
			}
			// With m_maxfacetInfo and m_minfacetInfo cleared, the stored bounds were set at the
			// same level, so the new maximum only has to stay on the right side of the minimum:
			// 6079 when it is below minInclusive, 6076 when it is at or below minExclusive.
			if (!m_minfacetInfo)
			{
				if (m_minInclusiveSpecified && value_Renamed < m_minInclusive)
				{
                    throw new XMLSchemaException(6079);
				}
				if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive)
				{
                    throw new XMLSchemaException(6076);
				}
			}
			// While m_maxfacetInfo is set, the stored max bounds act as limits the new value may
			// only tighten: for example, with maxInclusive 100 a new maxInclusive of 50 passes and
			// 150 raises 6037.
			if (m_maxfacetInfo)
			{
				if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "maxInclusive";
					args[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, args);
				}
				if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "maxInclusive";
					arg[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, arg);
				}
			}
			if (m_minfacetInfo)
			{
				if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "maxInclusive";
					args[1] = "minExclusive";
                    throw new XMLSchemaException(6039, args);
				}
				if (m_minInclusiveSpecified && value_Renamed < m_minInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "maxInclusive";
					arg[1] = "minInclusive";
                    throw new XMLSchemaException(6040, arg);
				}
			}
			// Clearing the range flag stops getFacets from emitting the default bound and stops
			// checkValidationValue from running its fallback range check, since an explicit bound
			// now applies.
			m_maxInclusiveRange = false;
			m_maxInclusive = value_Renamed;
			m_maxInclusiveSpecified = true;
			// maxInclusive and maxExclusive are kept mutually exclusive; setting one always unsets
			// the other.
			m_maxExclusiveSpecified = false;
			if (!fixed_Renamed)
			{
				if (m_maxInclusiveFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			// The fixed flag is stored last; a later call with a different value is then refused
			// with 6034, and a later non-fixed call with 5970.
			m_maxInclusiveFixed = fixed_Renamed;
			m_facetset = true;
			// Cleared so any further max facet is checked as one given at the same level.
			m_maxfacetInfo = false;
		}
		///
		/// <summary>	maxExclusiveを設定する。
		///				It sets maxExclusive. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setMaxExclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMaxExclusiveFacet(facetValue, fixed_Renamed);
			m_maxExclusiveAnnotation = annotation;
		}
		///
		/// <summary>	maxExclusiveを設定する。アノテーション指定不要の場合に使用。
		///				It sets maxExclusive. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setMaxExclusiveFacet(System.String facetValue, bool fixed_Renamed)
		{
            long value_Renamed = toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace));
			if (m_maxExclusiveFixed && value_Renamed != m_maxExclusive)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "maxExclusive";
                throw new XMLSchemaException(6034, arg);
			}
			// Mirror of the maxInclusive rule: an unconsumed m_maxfacetInfo with maxInclusive
			// already set means both max facets were given together.
			if (!m_maxfacetInfo && m_maxInclusiveSpecified)
			{
                throw new XMLSchemaException(6060);
			}
			if (!m_minfacetInfo)
			{
				// An exclusive maximum must lie strictly above an inclusive minimum: with
				// minInclusive 10, maxExclusive 10 raises 6078 and 11 passes.
				if (m_minInclusiveSpecified && value_Renamed <= m_minInclusive)
				{
                    throw new XMLSchemaException(6078);
				}
				if (m_minExclusiveSpecified && value_Renamed < m_minExclusive)
				{
                    throw new XMLSchemaException(6077);
				}
			}
			if (m_maxfacetInfo)
			{
				if (m_maxExclusiveSpecified && value_Renamed > m_maxExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "maxExclusive";
					args[1] = "maxExclusive";
                    throw new XMLSchemaException(6037, args);
				}
				if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "maxExclusive";
					arg[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, arg);
				}
			}
			if (m_minfacetInfo)
			{
				if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "maxExclusive";
					args[1] = "minExclusive";
                    throw new XMLSchemaException(6039, args);
				}
				if (m_minInclusiveSpecified && value_Renamed <= m_minInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "maxExclusive";
					arg[1] = "minInclusive";
                    throw new XMLSchemaException(6039, arg);
				}
			}
			// The inclusive default range is dropped here too, so no implicit long.MaxValue bound
			// remains next to the exclusive one.
			m_maxInclusiveRange = false;
			m_maxExclusive = value_Renamed;
			m_maxExclusiveSpecified = true;
			m_maxInclusiveSpecified = false;
			if (!fixed_Renamed)
			{
				if (m_maxExclusiveFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			m_maxExclusiveFixed = fixed_Renamed;
			m_facetset = true;
			m_maxfacetInfo = false;
		}
		///
		/// <summary>	minInclusiveを設定する。
		///				It sets minInclusive. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setMinInclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinInclusiveFacet(facetValue, fixed_Renamed);
			m_minInclusiveAnnotation = annotation;
		}
		///
		/// <summary>	minInclusiveを設定する。アノテーション指定不要の場合に使用。
		///				It sets minInclusive. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setMinInclusiveFacet(System.String facetValue, bool fixed_Renamed)
		{
            long value_Renamed = toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace));
			if (m_minInclusiveFixed && value_Renamed != m_minInclusive)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "minInclusive";
                throw new XMLSchemaException(6034, arg);
			}
			// Only one of minInclusive and minExclusive may be given at the same level; the second
			// raises 6080.
			if (!m_minfacetInfo && m_minExclusiveSpecified)
			{
                throw new XMLSchemaException(6080);
			}
			// The new minimum must not pass an upper bound set at the same level: above
			// maxInclusive raises 6079, at or above maxExclusive raises 6078.
			if (!m_maxfacetInfo)
			{
				if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
				{
                    throw new XMLSchemaException(6079);
				}
				if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive)
				{
                    throw new XMLSchemaException(6078);
				}
			}
			if (m_maxfacetInfo)
			{
				if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "minInclusive";
					args[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, args);
				}
				if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "minInclusive";
					arg[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, arg);
				}
			}
			if (m_minfacetInfo)
			{
				if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "minInclusive";
					args[1] = "minExclusive";
                    throw new XMLSchemaException(6039, args);
				}
				if (m_minInclusiveSpecified && value_Renamed < m_minInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "minInclusive";
					arg[1] = "minInclusive";
                    throw new XMLSchemaException(6040, arg);
				}
			}
			// Clearing the range flag removes the default long.MinValue bound from facets and from
			// the fallback check.
			m_minInclusiveRange = false;
			m_minInclusive = value_Renamed;
			m_minInclusiveSpecified = true;
			// minInclusive and minExclusive are kept mutually exclusive, as with the max pair.
			m_minExclusiveSpecified = false;
			if (!fixed_Renamed)
			{
				if (m_minInclusiveFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			m_minInclusiveFixed = fixed_Renamed;
			m_facetset = true;
			m_minfacetInfo = false;
		}
		///
		/// <summary>	minExclusiveを設定する。
		///				It sets minExclusive. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setMinExclusiveFacet(System.String facetValue, bool fixed_Renamed, XSCAnnotation annotation)
		{
			setMinExclusiveFacet(facetValue, fixed_Renamed);
			m_minExclusiveAnnotation = annotation;
		}
		///
		/// <summary>	minExclusiveを設定する。アノテーション指定不要の場合に使用。
		///				It sets minExclusive. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="fixed">	固定可能性
		///							Possibility of fixation </param>
        internal override void setMinExclusiveFacet(System.String facetValue, bool fixed_Renamed)
		{
            long value_Renamed = toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(facetValue, m_whiteSpace));
			if (m_minExclusiveFixed && value_Renamed != m_minExclusive)
			{
                System.String[] arg = new System.String[1];
				arg[0] = "minExclusive";
                throw new XMLSchemaException(6034, arg);
			}
			if (!m_minfacetInfo && m_minInclusiveSpecified)
			{
                throw new XMLSchemaException(6080);
			}
			// An exclusive minimum must sit strictly below an inclusive maximum: with maxInclusive
			// 10, minExclusive 10 raises 6076.
			if (!m_maxfacetInfo)
			{
				if (m_maxInclusiveSpecified && value_Renamed >= m_maxInclusive)
				{
                    throw new XMLSchemaException(6076);
				}
				if (m_maxExclusiveSpecified && value_Renamed > m_maxExclusive)
				{
                    throw new XMLSchemaException(6077);
				}
			}
			if (m_maxfacetInfo)
			{
				if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "minExclusive";
					args[1] = "maxExclusive";
                    throw new XMLSchemaException(6036, args);
				}
				if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "minExclusive";
					arg[1] = "maxInclusive";
                    throw new XMLSchemaException(6037, arg);
				}
			}
			if (m_minfacetInfo)
			{
				if (m_minExclusiveSpecified && value_Renamed < m_minExclusive)
				{
                    System.String[] args = new System.String[2];
					args[0] = "minExclusive";
					args[1] = "minExclusive";
                    throw new XMLSchemaException(6040, args);
				}
				if (m_minInclusiveSpecified && value_Renamed < m_minInclusive)
				{
                    System.String[] arg = new System.String[2];
					arg[0] = "minExclusive";
					arg[1] = "minInclusive";
                    throw new XMLSchemaException(6040, arg);
				}
			}
			// The min default range is dropped, so only the exclusive bound applies from here on.
			m_minInclusiveRange = false;
			m_minExclusive = value_Renamed;
			m_minExclusiveSpecified = true;
			m_minInclusiveSpecified = false;
			if (!fixed_Renamed)
			{
				if (m_minExclusiveFixed)
				{
                    throw new XMLSchemaException(5970);
				}
			}
			m_minExclusiveFixed = fixed_Renamed;
			m_facetset = true;
			m_minfacetInfo = false;
		}
		///
		/// <summary>	パターンを設定する。
		///				It sets pattern. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setPatternFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
            XMLSchemaException exception = null;
            // Without regex support the patterns are stored unconverted and never checked, since
            // checkValidationString returns at once in that mode.
            if (!XSCSimpleTypeDefinition.m_regexSupport)
            {
                m_pattern = facetValue;
                m_patternAnnotation = annotation;
            }
            else
            {
                int size = facetValue.Count;
                if (size != 0)
                {
                    // m_repPattern is only created when there is at least one pattern; for an
                    // empty list it keeps its previous value.
                    m_repPattern = new ArrayList(10);
                }
                ArrayList pattern = new ArrayList(10);
                ArrayList patternAnnotation = new ArrayList(10);
                // A pattern that fails conversion is left out of all three lists, so m_pattern,
                // m_patternAnnotation and m_repPattern stay index-aligned; the remaining patterns
                // are still kept.
                for (int i = 0; i < size; i++)
                {
                    try
                    {
                        System.String strFacet = (System.String)facetValue[i];
                        m_repPattern.Add(Pelvitia.XML.XBRL.Xmlschema.Util.XSRegex.toJavaRegex(strFacet));
                        pattern.Add(strFacet);
                        patternAnnotation.Add(annotation == null ? null : annotation[i]);
                    }
                    catch (XMLSchemaException e)
                    {
                        if (exception == null)
                        {
                            exception = e;
                        }
                    }
                }
                m_pattern = pattern;
                m_patternAnnotation = patternAnnotation;
            }
			m_facetset = true;
            // Only the first conversion error is rethrown, and only after the good patterns and
            // m_facetset are stored, so the type stays usable with the patterns that did convert.
            if (exception != null)
            {
                throw exception;
            }
		}
		///
		/// <summary>	パターンを設定する。アノテーション指定不要の場合に使用。
		///				It sets pattern. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
        internal override void setPatternFacet(System.Collections.ArrayList facetValue)
		{
			setPatternFacet(facetValue, null);
		}
		///
		/// <summary>	列挙を設定する。
		///				It sets enumeration. </summary>
		///	<param name="value">	値
		///							value </param>
		///	<param name="annotation">	アノテーション
		///								Annotation </param>
        internal override void setEnumerationFacet(System.Collections.ArrayList facetValue, System.Collections.ArrayList annotation)
		{
			setEnumerationFacet(facetValue);
			m_enumerationAnnotation = annotation;
		}
		///
		/// <summary>	列挙を設定する。アノテーション指定不要の場合に使用。
		///				It sets enumeration. Uses it when designation of an annotation is unnecessary. </summary>
		///	<param name="value">	値
		///							value </param>
        internal override void setEnumerationFacet(System.Collections.ArrayList facetValue)
		{
			// A null or empty list leaves any earlier enumeration untouched and does not mark the
			// facets as changed.
			if (facetValue == null)
			{
				return ;
			}
            int counts = facetValue.Count;
			if (counts == 0)
			{
				return ;
			}
            long[] enumeration = new long[counts];
			for (int i = 0; i < counts; i++)
			{
                // Each enumeration value goes through toLong, so it must already satisfy the
                // whitespace, pattern, range and digit facets set before it; facets set afterwards
                // are not re-checked against it.
                enumeration[i] = _evaluateString((XSQName)facetValue[i]);
			}
			// The array is replaced only when every value parsed; one bad value throws and leaves
			// the previous enumeration in place.
			m_enumeration = enumeration;
			m_facetset = true;
		}
		///
		/// <summary>	データを評価する。
		///				It evaluates the data. </summary>
		///	<param name="str">	検査したいデータ
		///						Data that wants to examine </param>
		///	<returns>	評価結果
		///				It is an evaluation result. </returns>
        private long _evaluateString(XSQName qname)
		{
            return toLong(qname.QualifiedName);
		}
		///
		/// <summary>	データを評価する。
		///				It evaluates the data. </summary>
		///	<param name="str">	検査したいデータ
		///						Data that wants to examine </param>
		///	<returns>	評価結果
		///				It is an evaluation result. </returns>
        internal override BaseTypeDependValue evaluateString(XSQName str)
		{
            // The parsed value is wrapped in an XSCEnumeration so callers get it in the same form
            // getFacets uses for enumeration entries.
            XSCEnumeration returnValue = new XSCEnumeration();
            returnValue.setValue(_evaluateString(str));
            returnValue.setValueType(6);
			return returnValue;
		}
		///
		/// <summary>	データを評価する。
		///				It evaluates the data. </summary>
		///	<param name="value">	検査したいデータ
		///						Data that wants to examine </param>
		///	<returns>	評価結果
		///				It is an evaluation result. </returns>
        public override System.String toCanonicalRepresentation(long l)
		{
			// The value is checked against every facet before formatting, so only values valid for
			// this type get a canonical form.
			checkValidationValue(l);
			if (!isInEnumeration(l))
			{
                System.String[] str = new System.String[]{getName(), "enumeration"};  
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, str);
			}
			// The format gives the canonical integer form with no plus sign or leading zeros: 0
			// gives "0", -42 gives "-42".
			return l.ToString("#0;-#0");
		}
		///
		/// <summary>	データを評価する。
		///				It evaluates the data. </summary>
		///	<param name="str">	検査したいデータ
		///						Data that wants to examine </param>
		///	<returns>	評価結果
		///				It is an evaluation result. </returns>
        public override long toLong(System.String str)
		{
            // Patterns are matched against the whitespace-normalized text before it is parsed, so
            // a lexical form such as "+007" must itself match every pattern.
            System.String value_Renamed = XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace);
			if (XSCSimpleTypeDefinition.m_regexSupport)
			{
				checkValidationString(value_Renamed);
			}
			long result = toLongNoValid(value_Renamed);
			// Value checks run after parsing, and enumeration last; an empty enumeration is never
			// stored, so null means any value is allowed.
			checkValidationValue(result);
			if (!isInEnumeration(result))
			{
                System.String[] s = new System.String[]{getName(), "enumeration"};  
                if (s[0] == null) s[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, s);
			}
			return result;
		}
		///
		/// <summary>	内部表現を外部表現に変換する。
		///				It changes internal expression at external expression. </summary>
		///	<param name="str">		表現
		///							Expression </param>
		///	<param name="NamespacePrefixMapping">名前空間プレフィックスのマッピング
		///							Correspondence of a name space prefix </param>
		///	<returns>変換されたオブジェクト
		///			Object by which it was changed </returns>
        public override XSQName validateSimpleTypeXMLRepresentation(System.String str, NamespacePrefixMap nspm)
		{
			// Without patterns the result is the canonical form, so "+007" comes back as "7"; with
			// patterns the normalized input text is returned unchanged after full validation.
			if (m_pattern == null)
			{
				return XSQName.valueOf(toCanonicalRepresentation(toLongNoValid(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace))), nspm);
			}
			else
			{
				toLong(str);
                return XSQName.valueOf(XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str, m_whiteSpace), nspm);
			}
		}
		///
		/// <summary>	検査データにおいて、Facetによって検査する。
		///				It examines by the Facet in examination data. </summary>
		///	<param name="value_Renamed">	検査したい値
		///							Value that wants to examine </param>
		///	<exception cref="XMLSchemaException">検査した結果,
		///			エラー場合に発生する(XMLSchemaMessage.cvc_datatype_valid_1_2_1, cvc_maxlength_valid, cvc_minlength_valid, cvc_totaldigits_valid, cvc_minexclusive_valid, cvc_maxexclusive_valid, cvc_mininclusive_valid, cvc_maxinclusive_valid) <br>
        ///		    Cvc-datatype-valid.1.2.1. This is generated when it is an error as a result of examining cvc-maxlength-valid, cvc-minlength-valid, cvc-totaldigits-valid, cvc-minexclusive-valid, cvc-maxexclusive-valid, cvc-mininclusive-valid, cvc-maximum-valid.  </exception>
        internal virtual void checkValidationValue(long value_Renamed)
		{
			// The digit count ignores the sign: -1234 has the string "-1234" of length 5 and
			// counts as 4 digits.
			if (m_totalDigits != - 1)
			{
                System.String numStr = value_Renamed.ToString();
				int size = numStr.Length;
				if (numStr[0] == '-')
				{
					size--;
				}
				if (numStr.IndexOf(".") != - 1)
				{
					size--;
				}
				if (size > m_totalDigits)
				{
					System.String[] s = new System.String[]{getName(), "totalDigits"};
					if (s[0] == null)
					{
						s[0] = ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, s);
				}
			}
            {
                System.String tmpVal = value_Renamed.ToString();
				if (tmpVal.IndexOf(".") != - 1)
				{
					System.String[] s = new System.String[]{getName(), "fractionDigits"};
					if (s[0] == null)
					{
						s[0] = ANONYMOUS_TYPE_NAME;
					}
					throw new XMLSchemaException(6187, s);
				}
			}
			if (m_maxInclusiveSpecified && value_Renamed > m_maxInclusive)
			{
                System.String[] str = new System.String[]{getName(), "maxInclusive"};  
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, str);
			}
			if (m_maxExclusiveSpecified && value_Renamed >= m_maxExclusive)
			{
                System.String[] str = new System.String[]{getName(), "maxExclusive"};  
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, str);
			}
			if (m_minInclusiveSpecified && value_Renamed < m_minInclusive)
			{
                System.String[] str = new System.String[]{getName(), "minInclusive"};  
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, str);
			}
			if (m_minExclusiveSpecified && value_Renamed <= m_minExclusive)
            {
                System.String[] str = new System.String[] { getName(), "minExclusive" };
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6187, str);
            }
            // total要素の最大カウントを超えていた場合はエラーとする
            if (!m_maxInclusiveSpecified && m_maxInclusiveRange && value_Renamed > m_maxInclusive)
            {
                XSCSimpleTypeDefinition baseType = this;
                // The walk stops at the first built-in type in the base chain, so it ends as long
                // as that chain leads to a built-in type.
                while (!baseType.isBuiltIn())
                {
                    baseType = baseType.getBaseTypeDefinition();
                }
                string[] str = new System.String[] { baseType.getName(), m_maxInclusive.ToString(), value_Renamed.ToString() };
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6064, str);
            }
            // total要素の最小カウント未満だった場合はエラーとする
            if (!m_minInclusiveSpecified && m_minInclusiveRange && value_Renamed < m_minInclusive)
            {
                XSCSimpleTypeDefinition baseType = this;
                while (!baseType.isBuiltIn())
                {
                    baseType = baseType.getBaseTypeDefinition();
                }
                string[] str = new System.String[] { baseType.getName(), m_minInclusive.ToString(), value_Renamed.ToString() };
                if (str[0] == null) str[0] = ANONYMOUS_TYPE_NAME;
                throw new XMLSchemaException(6085, str);
            }
        }
		///
		/// <summary>	検査により、指定された値が列挙に示されているか否かを判定する。
		///				It is decided whether the specified value is shown to the enumeration by a check. </summary>
		///	<param name="value_Renamed">	検査したい値
		///							Value that wants to examine </param>
		///	<returns>	真ー指定された値が列挙にある
		///				True is in the enumeration as for a value specified. </returns>
        internal virtual bool isInEnumeration(long value_Renamed)
		{
			// No enumeration means every value is accepted.
			if (m_enumeration == null)
			{
				return true;
			}
            int counts = m_enumeration.Length;
			for (int i = 0; i < counts; i++)
			{
				if (m_enumeration[i] == value_Renamed)
				{
					return true;
				}
			}
			return false;
		}
		///
		/// <summary>	検査データ全体において、Facetによって検査する。
		///				It examines Facet in the whole examination data. </summary>
		///	<param name="str">	検査したい全体のデータ
		///						The whole data that wants to examine </param>
		///	<exception cref="XMLSchemaException">検査した結果,
		///			エラー場合に発生する(XMLSchemaMessage.cvc_datatype_valid_1_2_1, cvc_pattern_valid) <br>
        ///		    Cvc-datatype-valid.1.2.1. This is generated when it is an error as a result of examining cvc-pattern-valid. </exception>
        internal virtual void checkValidationString(System.String str)
		{
			if (!XSCSimpleTypeDefinition.m_regexSupport)
			{
				return ;
			}
            // Patterns from every long-derived ancestor are checked first, recursively, so a value
            // must match the patterns of each derivation step, not just this one.
            XSCSimpleTypeDefinition mybase = getBaseTypeDefinition();
            if (mybase is XSCLongDerivedTypeDefinition)
            {
                ((XSCLongDerivedTypeDefinition)mybase).checkValidationString(str);
            }
			validationPattern(str, m_repPattern);
		}
		///
		/// <summary>	set内部情報clone
		///				set内部情報clone </summary>
		///	<param name="sc">	SimpleContent
		///						SimpleContent </param>
        internal virtual void Clone(XSCLongDerivedTypeDefinition sc)
		{
			// set attribute
			m_totalDigits = sc.m_totalDigits;
			m_maxInclusive = sc.m_maxInclusive;
			m_maxExclusive = sc.m_maxExclusive;
			m_minInclusive = sc.m_minInclusive;
			m_minExclusive = sc.m_minExclusive;
			// Lists and arrays are shared by reference with the source, so changing one in place
			// would affect both types.
			m_pattern = sc.m_pattern;
			m_repPattern = sc.m_repPattern;
			m_enumeration = sc.m_enumeration;
			// set attribute fixed
			m_totalDigitsFixed = sc.m_totalDigitsFixed;
			m_fractionDigitsFixed = sc.m_fractionDigitsFixed;
			m_maxInclusiveFixed = sc.m_maxInclusiveFixed;
			m_maxExclusiveFixed = sc.m_maxExclusiveFixed;
			m_minInclusiveFixed = sc.m_minInclusiveFixed;
			m_minExclusiveFixed = sc.m_minExclusiveFixed;
			// set annotation
			m_totalDigitsAnnotation = sc.m_totalDigitsAnnotation;
			m_fractionDigitsAnnotation = sc.m_fractionDigitsAnnotation;
			m_maxInclusiveAnnotation = sc.m_maxInclusiveAnnotation;
			m_maxExclusiveAnnotation = sc.m_maxExclusiveAnnotation;
			m_minInclusiveAnnotation = sc.m_minInclusiveAnnotation;
			m_minExclusiveAnnotation = sc.m_minExclusiveAnnotation;
			m_patternAnnotation = sc.m_patternAnnotation;
			m_enumerationAnnotation = sc.m_enumerationAnnotation;
			// set specified
			m_minInclusiveSpecified = sc.m_minInclusiveSpecified;
			m_minExclusiveSpecified = sc.m_minExclusiveSpecified;
			m_maxInclusiveSpecified = sc.m_maxInclusiveSpecified;
			m_maxExclusiveSpecified = sc.m_maxExclusiveSpecified;
			// The range flags are copied too, so a clone keeps or drops the default long bounds
			// exactly as the source does.
			m_maxInclusiveRange = sc.m_maxInclusiveRange;
			m_minInclusiveRange = sc.m_minInclusiveRange;
			// The base state is copied after the facets of this class.
			base.Clone(sc);
		}

        internal override void Clone(XSCLongTypeDefinition sc)
        {
            // Facet state is copied only from another long-derived definition; from any other long
            // type only the base state is copied and this type keeps its own facets.
            if (sc is XSCLongDerivedTypeDefinition)
            {
                XSCLongDerivedTypeDefinition st = (XSCLongDerivedTypeDefinition)sc;

                // set attribute
                m_totalDigits = st.m_totalDigits;
                m_maxInclusive = st.m_maxInclusive;
                m_maxExclusive = st.m_maxExclusive;
                m_minInclusive = st.m_minInclusive;
                m_minExclusive = st.m_minExclusive;
                m_pattern = st.m_pattern;
                m_repPattern = st.m_repPattern;
                m_enumeration = st.m_enumeration;
                // set attribute fixed
                m_totalDigitsFixed = st.m_totalDigitsFixed;
                m_fractionDigitsFixed = st.m_fractionDigitsFixed;
                m_maxInclusiveFixed = st.m_maxInclusiveFixed;
                m_maxExclusiveFixed = st.m_maxExclusiveFixed;
                m_minInclusiveFixed = st.m_minInclusiveFixed;
                m_minExclusiveFixed = st.m_minExclusiveFixed;
                // set annotation
                m_totalDigitsAnnotation = st.m_totalDigitsAnnotation;
                m_fractionDigitsAnnotation = st.m_fractionDigitsAnnotation;
                m_maxInclusiveAnnotation = st.m_maxInclusiveAnnotation;
                m_maxExclusiveAnnotation = st.m_maxExclusiveAnnotation;
                m_minInclusiveAnnotation = st.m_minInclusiveAnnotation;
                m_minExclusiveAnnotation = st.m_minExclusiveAnnotation;
                m_patternAnnotation = st.m_patternAnnotation;
                m_enumerationAnnotation = st.m_enumerationAnnotation;
                // set specified
                m_minInclusiveSpecified = st.m_minInclusiveSpecified;
                m_minExclusiveSpecified = st.m_minExclusiveSpecified;
                m_maxInclusiveSpecified = st.m_maxInclusiveSpecified;
                m_maxExclusiveSpecified = st.m_maxExclusiveSpecified;
                m_maxInclusiveRange = st.m_maxInclusiveRange;
                m_minInclusiveRange = st.m_minInclusiveRange;
            }
            base.Clone(sc);
        }

    }
} // end of namespace
