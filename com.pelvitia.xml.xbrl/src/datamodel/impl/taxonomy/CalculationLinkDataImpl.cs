/*
 * Runs summation over a tree of calculation link data, where each node is bound to an item
 * element. calculate first recurses into the resolved children, then resets the item's numeric
 * calculated values to zero and adds each child's calculated values multiplied by the arc weight.
 * A leaf instead takes its calculated values from its own parsed specified values. Only numeric
 * contexts are touched, and only those with the CWA flag set unless force is true; each result is
 * rounded to the context's precision with the chosen rounding mode, half-up by default. The insert
 * and link-information overrides keep other kinds of children and arcs out of the tree.
 */
using System;
using System.Collections;

using com.pelvitia.xml.xbrl.datamodel.common;
using com.pelvitia.xml.xbrl.datamodel.core;
using com.pelvitia.xml.xbrl.datamodel.instance;
using com.pelvitia.xml.xbrl.datamodel.taxonomy;
using com.pelvitia.xml.xbrl.math;
using com.pelvitia.xml.xbrl.util;

namespace com.pelvitia.xml.xbrl.datamodel.impl.taxonomy {
	[Serializable]
	public sealed class CalculationLinkDataImpl : RelationLinkDataImpl, CalculationLinkData {
		internal static ResourceBundle	res;
        /// <summary>
        /// Shared zero. Each qualifying calculated value is reset to it before children are summed,
        /// and values created for contexts the parent lacks start from it.
        /// </summary>
        private static BigDecimal		CALCULATED_INIT;

		static CalculationLinkDataImpl() {
			CALCULATED_INIT = ( BigDecimal )0.0m;
			// Message bundle. Its calculation entry is the parameter of the wrong-kind exceptions
			// below.
			res		= ResourceBundle.getBundle("com.pelvitia.xml.xbrl.datamodel.impl.mes.Res");
		}

		public override XBRLElement Element {
			get {
				return base.Element;
			}
			set {
				base.Element = value;
			}
		}
		public override XBRLLinkDataType LinkDataType {
			get {
				return XBRLLinkDataType.LINK_DATA_TYPE_CALCULATION;
			}
		}


		public CalculationLinkDataImpl( XBRLDocument xbrlDoc ) : base( xbrlDoc ) {}
		/// <summary>
		/// Refuses any child that is not calculation link data before the base loop check and
		/// insertion run.
		/// </summary>
		public override void insertChild( RelationLinkData child, RelationLinkData childRef ) {
			if ( child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_CALCULATION ) {
				string[]	p = new string[] { res.getString( "calculation" ) };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoSpecifiedChild, p );
			}
			base.insertChild( child, childRef );
		}
		/// <summary>
		/// Both the child and the arc of the link information must be of the calculation kind. The
		/// base then requires the child to be inserted already and the information to be owned by
		/// this node.
		/// </summary>
		public override bool addLinkInformation( RelationLinkData child, LinkInformation linkInfo ) {
			if ( child.LinkDataType != XBRLLinkDataType.LINK_DATA_TYPE_CALCULATION ) {
				string[]	p = new string[] { res.getString( "calculation" ) };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoSpecifiedChild, p );
			}
			if ( linkInfo.Arc.ArcType != XBRLArcType.ARC_TYPE_CALCULATION ) {
				string[]	p = new string[] { res.getString( "calculation" ) };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoSpecifiedLinkInformation, p );
			}
			return base.addLinkInformation( child, linkInfo );
		}

		/// <summary>
		/// 要素に対して、単項リンクを使用して足し上げを行う
		/// </summary>
        public void calculate(){
			calculate(RoundingMode.ROUND_HALF_UP);
        }


		/// <summary>
		/// 要素に対して、単項リンクを使用して足し上げを行う
		/// 引数丸め
		/// </summary>
		/// <param name="roundingMode">丸めモード</param>
		public void calculate(RoundingMode roundingMode, bool force) {
			// The bound element must be set and must be an item; otherwise this throws before any
			// value changes.
			XBRLElement	element	= Element;
			if ( element == null ) {
				object[]	p = new object[] { this };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NullElementReference, null, p );
			}
			if ( element.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM ) {
				string[]	q = new string[] { element.Name };
				object[]	p = new object[] { this };
				throw new XBRLDataException( XBRLDataExceptionEnum.XBRLDataException_NoItemLinkData, q, p );
			}
			Item	item	= ( Item )element;

			// The resolved children are copied into a list because they are walked twice, once to
			// recurse and once to sum. Reading them throws if any child has no link information,
			// and children whose winning arc has use prohibited are left out.
			ArrayList	children = new ArrayList();
			for ( IEnumerator i = ResolvedChildren; i.MoveNext(); ) {
				children.Add( i.Current );
			}

			// A node with no resolved children is a leaf, so its calculated values come from its
			// own specified values.
			if ( children.Count == 0 ) {
				copySpecifiedToCalculated( item, roundingMode, force );
				return;
			}
			// Children are computed first so that the sum below reads their finished values. The
			// same mode and force are passed down the whole tree.
			for ( int i = 0; i < children.Count; i ++ ) {
				CalculationLinkData	child = ( CalculationLinkData )( children[ i ] );
				child.calculate( roundingMode, force );
			}
			// The reset happens only here, after the recursion, so each call's totals start from
			// zero and do not add to an earlier result.
			initCalculated( item, force );
			sumUpChildren( item, children, roundingMode, force );
		}
		/// <summary>
		/// Leaf step: each specified string is whitespace-normalized, parsed and rounded to the
		/// context precision. A null or empty specified value leaves Calculated untouched.
		/// </summary>
		private void copySpecifiedToCalculated( Item item, RoundingMode roundingMode, bool force ) {
			for ( IEnumerator contexts = item.Contexts; contexts.MoveNext(); ) {
				Context	context = ( Context )contexts.Current;
				if ( context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC ) {
					NumericContext	numericContext = ( NumericContext )context;
					if ( numericContext.CWA || force ) {
						for ( IEnumerator xpaths = item.getXPaths( numericContext ); xpaths.MoveNext(); ) {
							string	xPath = ( string )xpaths.Current;
							for ( IEnumerator values = item.getValues( numericContext, xPath ); values.MoveNext(); ) {
								NumericValue	numericValue = ( NumericValue )values.Current;
								String	strValue = DOMUtils.normalizeSpace( numericValue.Specified );
								if ( strValue != null && strValue.Length > 0 ) {
									BigDecimal	value = BigDecimal.Parse(strValue);
									value = BigDecimal.convertPrecision( value, numericContext.Precision, roundingMode );
									numericValue.Calculated  = value;
								}
							}
						}
					}
				}
			}
		}
		private void initCalculated( Item item, bool force ) {
			for ( IEnumerator contexts = item.Contexts; contexts.MoveNext(); ) {
				Context	context = ( Context )contexts.Current;
				if ( context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC ) {
					NumericContext	numericContext = ( NumericContext )context;
					if ( numericContext.CWA || force ) {
						for ( IEnumerator xpaths = item.getXPaths( numericContext ); xpaths.MoveNext(); ) {
							string	xPath = ( string )xpaths.Current;
							for ( IEnumerator values = item.getValues( numericContext, xPath ); values.MoveNext(); ) {
								NumericValue	numericValue = ( NumericValue )values.Current;
								numericValue.Calculated = CALCULATED_INIT;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Adds children one at a time in list order. For each child it first gives the parent a
		/// value in every qualifying numeric context the child has, then adds weight times the
		/// child's calculated value and rounds the running total after each child. Example:
		/// children with 100 at weight 1 and 30 at weight -1 take the total from 0 to 100, then to
		/// 70.
		/// </summary>
		private void sumUpChildren( Item item, ArrayList children, RoundingMode roundingMode, bool force ) {
			for ( int i = 0; i < children.Count; i ++ ) {
				CalculationLinkData	child = ( CalculationLinkData )( children[ i ] );
				LinkInformation		linkInformation = getResolvedLinkInformation(child);
				if (linkInformation == null) {
					object[] p = new object[] {this};
					throw new XBRLDataException(XBRLDataExceptionEnum.XBRLDataException_Unknown, null, p);
				}
				CalculationArc	arc		= ( CalculationArc )linkInformation.Arc;
				BigDecimal		weight	= arc.Weight;
				XBRLElement    childElement = child.Element;
				if (childElement == null) {
					object[] p = new object[] {child};
					throw new XBRLDataException(XBRLDataExceptionEnum.XBRLDataException_NullElementReference, null, p);
				}
				if (childElement.ElementType != XBRLElementType.ELEMENT_TYPE_ITEM) {
					string[] p = new string[] { childElement.Name };
					object[] q = new object[] {child};
					throw new XBRLDataException(XBRLDataExceptionEnum.XBRLDataException_NoItemLinkData, p, q);
				}
				Item			childItem = (Item)childElement;
				for ( IEnumerator contexts = childItem.Contexts; contexts.MoveNext(); ) {
					Context	context = ( Context )contexts.Current;
					if ( context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC ) {
						NumericContext	numericContext = ( NumericContext )context;
						if ( numericContext.CWA || force ) {
							// When the parent has no value at all for this context, a zero-valued
							// one is created at a fixed path so the child's amount has a target.
							// An exception from addValue is swallowed, and the context is then
							// left without a value.
							if ( !item.getXPaths( numericContext ).MoveNext() ) {
								NumericValue	numericValue = ( NumericValue )item.createValue( XBRLValueType.VALUE_TYPE_NUMERIC );
								numericValue.Calculated = CALCULATED_INIT;
								try {
									item.addValue( numericContext, "/{http://www.xbrl.org/2001/instance}:group[1]", numericValue );
								} catch ( XBRLDataException ) {
								}
							}
						}
					}
				}
				for ( IEnumerator contexts = item.Contexts; contexts.MoveNext(); ) {
					Context	context = ( Context )contexts.Current;
					if ( context.ContextType == XBRLContextType.CONTEXT_TYPE_NUMERIC ) {
						NumericContext	numericContext = ( NumericContext )context;
						if ( numericContext.CWA || force ) {
							for ( IEnumerator xpaths = item.getXPaths( numericContext ); xpaths.MoveNext(); ) {
								string	xPath = ( string )xpaths.Current;
								for ( IEnumerator values = item.getValues( numericContext, xPath ); values.MoveNext(); ) {
									NumericValue	numericValue = ( NumericValue )values.Current;
									BigDecimal		value = null;
									// Every child value in the same context, across all of its
									// paths, feeds this one parent value. Child values with no
									// calculated value are skipped.
									for ( IEnumerator childXPaths = childItem.getXPaths( numericContext ); childXPaths.MoveNext(); ) {
										string	childXPath = ( string )childXPaths.Current;
										for ( IEnumerator childValues = childItem.getValues( numericContext, childXPath ); childValues.MoveNext(); ) {
											NumericValue	childNumericValue = ( NumericValue )childValues.Current;
											// For this arc role the child's value replaces the
											// total instead of adding to it. value keeps the last
											// non-null child value found, and no weight is
											// applied.
											if (arc.ArcRole != null && arc.ArcRole.Equals("http://www.xbrl.org/linkprops/arc/element-dimension") ) {
												if ( childNumericValue.Calculated != null ) {
													value = childNumericValue.Calculated;
												}
											} else {
												if ( childNumericValue.Calculated != null ) {
													numericValue.Calculated = numericValue.Calculated + weight * childNumericValue.Calculated;
												}
											}
										}
									}
									// Without a replacement, the running sum is kept. Either
									// result is rounded to the context precision and stored back.
									value = ( value == null ? numericValue.Calculated : value );
									if ( value != null ) {
										value = BigDecimal.convertPrecision( value, numericContext.Precision, roundingMode );
										numericValue.Calculated = value;
									}
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// The named variants below all reach calculate(RoundingMode, bool), with half-up as the
		/// default mode and false as the default force.
		/// </summary>
		public void calculateByDefaultRound() {
			calculate();
		}
		public void calculateBySpecifiedRound( RoundingMode roundingMode ) {
			calculate( roundingMode );
		}
		public void calculate( Boolean force ){
			calculate( RoundingMode.ROUND_HALF_UP, force );
		}
		public void calculate( RoundingMode roundingMode ) {
			calculate( roundingMode, false );
		}
		public void calculateForceByDefaultRound( Boolean force ) {
			calculate( force );
		}
		public void calculateForceBySpecifiedRound( RoundingMode roundingMode, Boolean force ) {
			calculate( roundingMode, force );
		}
	}
}
