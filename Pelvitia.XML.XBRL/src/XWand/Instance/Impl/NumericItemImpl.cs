/*
 * Represents one numeric XBRL fact, held either as a decimal value with precision and decimals or,
 * for fraction items, as a numerator and denominator pair, alongside a second NumericValue that
 * receives summation results. The calculate overloads all funnel into calculate_sub. It finds the
 * calculation link anchored at this item's declaration and gathers the matching items of each
 * child declaration under the same parent. It then adds their weighted values, recursing into
 * children when asked, rounds the total, and compares it with the reported value. Items whose
 * totals disagree are collected into the returned list. Lookup caches and the path list of links
 * being evaluated are shared through the whole recursion, and the equality methods compare items
 * by structure, value and unit.
 */
using System;
using System.Collections;
using System.Globalization;

using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Instance;
using Pelvitia.XML.XBRL.XWand.Math;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	/// <summary>
	/// The isFraction flag, fixed in the constructor, decides which representation is live. Value,
	/// Precision, Decimals, Infinity, NegativeInfinity, NaN and SpecifiedValue setters silently do
	/// nothing for fraction items, while Numerator and Denominator throw NotSupportedException for
	/// non-fraction items.
	/// </summary>
	[Serializable]
	public sealed class NumericItemImpl : ItemImpl, NumericItem
	{
		/// <summary>
		/// Scale used when a fraction is divided out to feed a sum or to fill the calculated value.
		/// </summary>
		private const int FRAC_SCALE_01 = 28;
		/// <summary>
		/// Scale to which both the calculated total and the divided-out specified fraction are set
		/// before they are compared.
		/// </summary>
		private const int FRAC_SCALE_02 = 22;
		private Unit unit = null;
		/// <summary>
		/// The reported value; its textual form lives in base.SpecifiedValue and the setters keep
		/// the two in step.
		/// </summary>
		private NumericValue specified;
		/// <summary>
		/// Result of the most recent calculate_sub run, replaced through setCalculated or by
		/// setting one of its infinity/NaN flags.
		/// </summary>
		private NumericValue calculated;
		private BigDecimal numerator;
		private BigDecimal denominator;
		private bool isFraction;
		/// <summary>
		/// Created lazily by UserAttrs; hasUserAttrs reads it without creating it.
		/// </summary>
		private UserAttrList m_atts = null;
		/// <summary>
		/// Cleared at the start of every calculation and set only when the result covers all child
		/// declarations without duplicates or a detected mismatch.
		/// </summary>
		private bool m_isCalcCompleted = false;

		//-----------------------------------------------
		// NumericItem interfaceのメソッド（XWand固有以外）
		//-----------------------------------------------
		public Unit Unit
		{
			get	{ return unit; }
			set
			{
				// Null is accepted and clears the unit; a non-null unit must belong to this item's
				// own instance and be registered in its Units list, or an XBRLDataException is
				// thrown.
				if( value != null )
				{
					Instance tmpInst = OwnerInstance;
					if( value.OwnerInstance != tmpInst )
					{
						throw new XBRLDataException( 4195,
							null, null );
					}
					if( ! tmpInst.Units.contains( value ) )
					{
						throw new XBRLDataException( 4146,
							null, null );
					}
				}
				unit = value;
			}
		}

		public BigDecimal Value
		{
			// Fraction items have no single decimal value, so this reads null for them and ignores
			// writes.
			get {	return isFraction ? null : specified.Value; }
			set
			{
				if( isFraction ) { return; }
				if( value != null )
				{
					// The string form is written first so that SpecifiedValue and the parsed value
					// describe the same number.
					base.SpecifiedValue = Utils.ToString( value );
				}
				else
				{
					base.SpecifiedValue = null;
				}
				specified.Value = value;
			}
		}

		public NumericValue CalculatedValue
		{
			get { return calculated; }
		}

		public string Precision
		{
			// A fraction is an exact ratio, so it reports INF precision and never exposes a stored
			// precision.
			get { return isFraction ? NumericValue_Fields.INF : specified.Precision; }
			set
			{
				if( isFraction ) { return; }
				// A nil item may not carry precision, but null is still accepted so that precision
				// can be cleared on a nil item.
				if( value != null && Nil )
				{
					throw new XBRLIllegalStateException( 4167, null);
				}
				specified.Precision = value;
			}
		}

		public string Decimals
		{
			get { return isFraction ? null : specified.Decimals; }
			set
			{
				if( isFraction ) { return; }
				// Same rule as Precision: a nil item takes no decimals, though null may still be
				// written.
				if( value != null && Nil )
				{
					throw new XBRLIllegalStateException( 4168, null);
				}
				specified.Decimals = value;
			}
		}

		public string InferredPrecision
		{
			// Fraction items are exact, so INF is returned without running the derivation below.
			get { return isFraction ? NumericValue_Fields.INF : InferredPrecision_sub; }
		}

		/// <summary>
		/// Derives a precision from decimals and the lexical value. For "123.45" with decimals "2":
		/// no exponent, dot at index 3, magnitude at least 1, so 3 + 0 + 2 = 5. For "0.00123" with
		/// decimals "5": the first nonzero digit sits at index 4, so -(4 - 1 - 1) + 0 + 5 = 3.
		/// </summary>
		public string InferredPrecision_sub
		{
			get
			{
				string p = Precision;
				string d = Decimals;
				string sv = SpecifiedValue;
				BigDecimal v = Value;
				
				// An explicit precision always wins over inference.
				if( p != null ){ return p; }
				if( ! ValueSpecified ){ return null; }
				// Missing or INF decimals means every digit is exact, so INF is returned.
				if( d == null || d.Equals( NumericValue_Fields.INF ) ){ return NumericValue_Fields.INF; }
				// No numeric value (for example an infinity or NaN word) also yields INF.
				if( v == null ){ return NumericValue_Fields.INF; }
				
				// The mantissa and exponent are split at the first 'e', or at 'E' when no
				// lowercase one exists.
				int index = sv.IndexOf( 'e' );
				if( index < 0 ){ index = sv.IndexOf( 'E' ); }
				string fractionDigits = index < 0 ? sv :
					sv.Substring( 0, index );
				// The sign is dropped through the absolute value so that a leading minus does not
				// count as a digit position.
				fractionDigits = Utils.ToString( (BigDecimal)System.Math.Abs( new
					BigDecimal( fractionDigits ).GetDecimal() ) );
				// A missing exponent, or an 'e' that is the last character, is treated as exponent
				// 0.
				string exponent = index >= 0 && index != sv.Length - 1 ?
					sv.Substring( index + 1, sv.Length - (index + 1) ) : "0";
				exponent = Utils.ToString( new BigDecimal( exponent ) );
				
				int dotIndex = fractionDigits.IndexOf('.');
				// A mantissa with no decimal point counts all of its characters as integer digits.
				if( dotIndex < 0 ){ dotIndex = fractionDigits.Length; }
				// When the magnitude is at least 1, every integer digit is significant, so
				// precision starts from the count of digits before the point.
				if( double.Parse( fractionDigits,
					NumberFormatInfo.InvariantInfo ) >= 1 )
				{
					int prec = dotIndex + int.Parse( exponent,
						NumberFormatInfo.InvariantInfo ) +
						int.Parse( d, NumberFormatInfo.InvariantInfo );
					// A negative result, as with "5" and decimals "-3", is clamped to 0.
					return ((prec < 0) ? 0 : prec).ToString();
				}
				else
				{
					// When the magnitude is below 1, each leading zero after the point lowers the
					// precision by one until the first nonzero digit.
					for( int i = dotIndex + 1, len = fractionDigits.Length; i < len; ++i )
					{
						char ch = fractionDigits[i];
						if( ch != '0' )
						{
							int prec = -(i - dotIndex - 1) +
								int.Parse( exponent,
								NumberFormatInfo.InvariantInfo ) +
								int.Parse( d, NumberFormatInfo.InvariantInfo );
							return ((prec < 0) ? 0 : prec).ToString();
						}
					}
					// Reached when no nonzero digit follows the point, as for "0" or "0.00". Then
					// only exponent plus decimals counts; "0" with decimals "2" gives 2.
					int defprec = int.Parse( exponent,
						NumberFormatInfo.InvariantInfo ) +
						int.Parse( d, NumberFormatInfo.InvariantInfo );
					return ((defprec < 0) ? 0 : defprec).ToString();
				}
			}
		}

		public BigDecimal Numerator
		{
			get
			{
				// Numerator and denominator exist only for fraction declarations.
				if (!isFraction)
				{
					throw new System.NotSupportedException();
				}
				return numerator;
			}
			set
			{
				if (!isFraction)
				{
					throw new System.NotSupportedException();
				}
				// A nil fraction cannot receive a numerator, but null is still allowed to clear
				// it.
				if (Nil && value != null)
				{
					throw new XBRLIllegalStateException(4161, null);
				}
				numerator = value;
			}
		}

		public BigDecimal Denominator
		{
			get
			{
				if (!isFraction)
				{
					throw new System.NotSupportedException();
				}
				return denominator;
			}
			set
			{
				if (!isFraction)
				{
					throw new System.NotSupportedException();
				}
				// A zero denominator is rejected by numeric comparison, so "0.00" is refused just
				// as "0" is.
				if (value != null && value.compareTo(ZERO) == 0)
				{
					throw new XBRLIllegalArgumentException(4120, null);
				}
				if (Nil && value != null)
				{
					throw new XBRLIllegalStateException(4161, null);
				}
				denominator = value;
			}
		}

		/// <summary>
		/// Shared zero used to seed each Calculation's sum and error and returned by getError when
		/// no allowance applies.
		/// </summary>
		private static readonly BigDecimal ZERO = new BigDecimal("0");

		public override UserAttrList UserAttrs
		{
			get
			{
				// The attribute list is created once under a lock on this item; the unlocked read
				// only shortcuts the case where it already exists.
				if( m_atts != null ){ return m_atts; }
				lock( this )
				{
					if( m_atts == null )
					{
						m_atts = new NumericItemAttrListImpl( this );
					}
					return m_atts;
				}
			}
		}

		//------------------------------------------------------
		// Item interfaceのメソッド（XWand固有以外）
		//------------------------------------------------------
		public override InstanceElementType ElementType
		{
			get	{ return InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM; }
		}

		public bool CalculationCompleted
		{
			// True after a calculation that covered every child declaration and found no mismatch
			// or duplicates.
			get { return m_isCalcCompleted; }
		}

		// 以下、NumericValue interfaceからのRedirct
		public bool Infinity
		{
			// Fraction items report no infinity.
			get { return isFraction ? false : specified.Infinity; }
			set
			{
				if( isFraction ) { return; }
				// Setting true also rewrites the stored text to W_INF; setting false leaves the
				// text unchanged.
				if( value == true )
				{
					base.SpecifiedValue = XBRLWords_Fields.W_INF;
				}
				specified.Infinity = value;
			}
		}

		public bool NegativeInfinity
		{
			get { return isFraction ? false : specified.NegativeInfinity; }
			set
			{
				if( isFraction ) { return; }
				// Setting true rewrites the stored text to W_NINF; false only clears the flag.
				if( value == true )
				{
					base.SpecifiedValue = XBRLWords_Fields.W_NINF;
				}
				specified.NegativeInfinity = value;
			}
		}

		public bool NaN
		{
			get { return isFraction ? false : specified.NaN; }
			set
			{
				if( isFraction ) { return; }
				// Setting true rewrites the stored text to W_NAN; false only clears the flag.
				if( value == true )
				{
					base.SpecifiedValue = XBRLWords_Fields.W_NAN;
				}
				specified.NaN = value;
			}
		}

		public bool ValueSpecified
		{
			// Delegates to the specified value even for fraction items, whose setters never fill
			// it.
			get { return specified.ValueSpecified; }
		}

		public bool FractionSpecified
		{
			// A fraction counts as specified only when both parts are present, which also makes it
			// safe to divide them.
			get { return isFraction &&
				Numerator != null && Denominator != null; }
		}

		//-----------------------------------------------
		// factory専用
		//-----------------------------------------------
		public NumericItemImpl( Instance instance, ElementDecl elemDecl ) :
			base( instance, elemDecl )
		{
			// Only numeric item declarations may back this class; anything else throws an
			// XBRLDataException before any field is set.
			if( ! elemDecl.NumericItemDecl )
			{
				throw new XBRLDataException( 4104,
					null, null );
			}

			// The fraction flag is taken from the declaration once and never changes afterward.
			isFraction = elemDecl.FractionItemDecl;
			specified = new NumericValueImpl();
			calculated = new NumericValueImpl();
			m_isCalcCompleted = false;
		}
		
		//-----------------------------------------------
		// インターフェース以外のpublicメソッド
		//-----------------------------------------------
		public override string SpecifiedValue
		{
			// Parses text into the specified value. The W_INF, W_NINF and W_NAN words set the
			// matching flag, and any other text is parsed as a BigDecimal.
			get	{ return isFraction ? null : base.SpecifiedValue; }
			set
			{
				string svalue = value;
				// Fraction items keep no textual value, so a write is ignored.
				if( isFraction ){ return; }
				// The raw text is stored before parsing, so it stays in place even when parsing
				// fails below.
				base.SpecifiedValue = svalue;
				if( svalue != null )
				{
					try
					{
						if( XBRLWords_Fields.W_INF.Equals( svalue ) )
						{
							specified.Infinity = true;
						}
						else if( XBRLWords_Fields.W_NINF.Equals( svalue ) )
						{
							specified.NegativeInfinity = true;
						}
						else if( XBRLWords_Fields.W_NAN.Equals( svalue ) )
						{
							specified.NaN = true;
						}
						else
						{
							specified.Value = new BigDecimal( svalue );
						}
					}
					catch( FormatException )
					{
						// Unparseable text throws an XBRLDataException only when a validator is
						// attached; otherwise the numeric value is cleared and the raw text
						// remains.
						XBRLValidator v = Validator;
						if( v != null )
						{
							throw new XBRLDataException(
								4226,
								new string[]{ svalue }, null );
						}
						specified.Value = null;
					}
				}
				else
				{
					// Null text clears the numeric value as well as the stored string.
					specified.Value = null;
				}
			}
		}

		public BigDecimal RoundedValue
		{
			get { return specified.RoundedValue; }
		}

		public BigDecimal getRoundedValue( RoundingMode roundingMode )
		{
			return specified.getRoundedValue( roundingMode );
		}

		/// <summary>
		/// The shorter overloads all default to ROUND_HALF_UP rounding and to the ROLE_LINK role.
		/// </summary>
		public InstanceElementList calculate()
		{
			return calculate( RoundingMode.ROUND_HALF_UP );
		}

		public InstanceElementList calculate( string role )
		{
			return calculate( role, RoundingMode.ROUND_HALF_UP );
		}

		public InstanceElementList calculate( RoundingMode roundingMode )
		{
			return calculate( XLinkDecl_Fields.ROLE_LINK, roundingMode );
		}

		public InstanceElementList calculate( string role,
			RoundingMode roundingMode )
		{
			// A fresh CalculationOption is built so that only the rounding mode differs from the
			// defaults.
			CalculationOption option = new CalculationOption();
			option.RoundingMode = roundingMode;
			return calculate( role, option );
		}

		public InstanceElementList calculate( string role,
			CalculationOption option )
		{
			return calculate( role, option, null);
		}

		/// <summary>
		/// The compCache dictionary is passed down to every c_equals, u_equals and duplicate check
		/// so that those comparisons can share it.
		/// </summary>
		public InstanceElementList calculate( string role,
			CalculationOption option, IDictionary compCache )
		{
			return calculate( role, option,
				null, null, null,
				null, compCache );
		}

		//-----------------------------------------------
		// implのメソッド
		//-----------------------------------------------
		public InstanceElementList calculate( string role,
			CalculationOption option,
			IDictionary elemToItemListMap,
			IDictionary elemDeclToCalLinkMap, IDictionary calLinkToChildModelListMap,
			RelationLinkMap roleToLinkListMap, IDictionary compCache )
		{
			// Entry point for a calculation. Null caches are replaced with new tables, but null
			// elemToItemListMap or roleToLinkListMap select the slower direct lookups in
			// calculate_sub. The returned list gathers this item and any recursively calculated
			// child whose reported value disagrees with its total.
			if( option == null )
			{
				option = new CalculationOption();
			}

			InstanceElementListImpl errItemList = new InstanceElementListImpl();

			if( elemDeclToCalLinkMap == null )
			{
				elemDeclToCalLinkMap = new Hashtable();
			}

			if( calLinkToChildModelListMap == null )
			{
				calLinkToChildModelListMap = new Hashtable();
			}

			calculate_sub( role, option, errItemList,
				elemToItemListMap, elemDeclToCalLinkMap, calLinkToChildModelListMap,
				roleToLinkListMap, compCache, new ArrayList() );
			return errItemList;
		}

		/// <summary>
		/// Recursive worker. It locks this item while computing its total, so during recursion a
		/// child's lock is taken while the parent's is still held. The path list carries the
		/// calculation links currently on the call stack.
		/// </summary>
		private void calculate_sub( string role,
			CalculationOption option, InstanceElementListImpl errItemList,
			IDictionary elemToItemListMap,
			IDictionary elemDeclToCalLinkMap, IDictionary calLinkToChildModelListMap,
			RelationLinkMap roleToLinkListMap, IDictionary compCache, ArrayList path )
		{
			lock( this )
			{
				m_isCalcCompleted = false;

				InstanceElement parentItem = Parent;
				// Children are searched among the descendants of this item's parent, so an item
				// with no parent cannot be calculated and throws.
				if( parentItem == null )
				{
					throw new XBRLDataException(
						4186,
						null, new object[]{ this } );
				}

				// 演算対象とする要素か否かの判定
				CalculationFilter filter = option.CalculationFilter;
				// The accept-all filter is recognised by reference and skips the accept call; any
				// other filter may reject this item, leaving the calculated value as just reset.
				if( (object)filter != (object)CalculationOption.FILTER_ACCEPT_ALL &&
					! filter.accept( this, role, option ) ){ return; }

				ElementDecl elemDecl = ElementDecl;
				// Links are cached per declaration. Only found links are stored, so a declaration
				// without a link repeats the taxonomy search on each call.
				CalculationLink calLink = (CalculationLink)elemDeclToCalLinkMap[
					elemDecl];

				if( calLink == null )
				{
					// 演算リンクの検索
					TaxonomySet txdmSet = elemDecl.OwnerXMLSchema.OwnerTaxonomySet;
					calLink = (CalculationLink)txdmSet.
						getRelationLinkByAnchor(
						LinkType.LINK_TYPE_CALCULATION, elemDecl );
					if( calLink != null )
					{
						elemDeclToCalLinkMap[elemDecl] = calLink;
					}
				}

				if( calLink == null )
				{
					// Without a calculation link there is nothing to sum; the calculated value is
					// cleared and completion stays false.
					setCalculated( null, null, null );
					return;
				}


				// 循環を検知した場合は、処理を終了する
				if( path.Contains( calLink ) ){ return; }
				// Pushed here and popped in the finally block, so the path is restored even when a
				// child throws.
				path.Add( calLink );

				try
				{

				RoundingMode roundingMode = option.RoundingMode;

				// 演算リンクの子要素関係情報リスト取得
				LinkModelList childModelList =
					(LinkModelList)calLinkToChildModelListMap[calLink];
				if( childModelList == null )
				{
					// With a role map, child models come from that map and prohibited arcs are
					// removed through resolve. Otherwise the link is asked for summation-item
					// children of the role. The result is cached per link.
					childModelList = ( roleToLinkListMap != null ) ?
						resolve( roleToLinkListMap.getChildModels(
						role, calLink ) ) :
						calLink.getChildModels( RelationLink_Fields.FILTER_RESOLVING,
						role,
						CalculationArc_Fields.ARCROLE_SUMMATION_ITEM );
					calLinkToChildModelListMap[calLink] = childModelList;
				}

				if( childModelList.size() == 0 )
				{
					// この要素が演算の単一要素の子の場合でInstanceItemの値が"0"
					// （reportingでやっていた）
					// であった場合に、演算できるようにします。
					// ※この処理は０が大好きな日本のお役所特有の処理です。

					// この要素が演算の単一要素の親かを判定する
					LinkModelList roleToLinkList = ( roleToLinkListMap != null ) ?
						resolve( roleToLinkListMap.getParentModels( role, calLink ) ) :
						calLink.getParentModels(
						RelationLink_Fields.FILTER_RESOLVING, role,
						CalculationArc_Fields.ARCROLE_SUMMATION_ITEM );
				
					// A leaf that appears as a child in some summation, and has a value, simply
					// copies its specified value into the calculated slot and counts as complete.
					if( roleToLinkList.size() > 0 &&
						( ValueSpecified || FractionSpecified ) )
					{
						copySpecifiedToCalculated( roundingMode );
						m_isCalcCompleted = true;
					}
					else
					{
						setCalculated( null, null, null );
					}
					return;
				}

				// 整合性チェック
				checkChildren( childModelList );

				// Groups the arcs by child declaration, because one declaration can be reached by
				// several arcs with different weights.
				IDictionary elemDeclToLinkInfoListMap =
					createElemDeclToLinkInfoListMap( childModelList );
				ElementDecl[] elemDecls = getElementDecls( childModelList );

				// The Calculation starts with every child declaration marked as not yet
				// calculated; contributions remove them one by one.
				Calculation cobj = createCalculation( childModelList );

				bool hasDuplicate = false;

				// 子要素のリストを取得する
				InstanceElementList children =
					( elemToItemListMap != null ) ?
						getDescendantAndSelf(
							parentItem, elemDecls, elemToItemListMap ) :
						InstanceUtils.getDescendantAndSelf(
							parentItem, elemDecls );

				// 計算要素に足りない要素を配置する
				if( option.ContributingItemType != CalculationOption_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY )
				{
					// Unless only specified items may contribute, empty items are created for
					// child declarations that have no matching fact. With Recursive set, these can
					// then obtain a total from their own children.
					addLackingItems( (InstanceElementListImpl)children,
						cobj.notCalculatedChildren, compCache );
				}

				for( int i = 0, len = children.size(); i < len; i++ )
				{
					NumericItemImpl child = (NumericItemImpl)children.get( i );
					// Only children whose c_equals and u_equals hold against this item contribute.
					if( child.c_equals( this, compCache ) &&
						child.u_equals( this, compCache ) )
					{
						// A duplicated child is left out of the sum and marks the result as
						// unreliable, which later suppresses completion and the accuracy check.
						if( containsDuplicateItem( children, child, compCache ) )
						{
							hasDuplicate = true;
							continue;
						}

						LinkInformationList infList = (LinkInformationList)
							elemDeclToLinkInfoListMap[child.ElementDecl];

						// Children are calculated first when Recursive is set, except while the
						// instance is loading and a child already holds a calculated value, which
						// is then reused.
						if( option.Recursive && !( isLoading() && child.CalculatedValue.ValueSpecified ) )
						{
							child.calculate_sub( role, option, errItemList,
								elemToItemListMap,
								elemDeclToCalLinkMap, calLinkToChildModelListMap,
								roleToLinkListMap, compCache, path );
						}

						int infListLen = infList.size();
						// Each arc is applied separately, so a declaration linked twice with
						// weight 1 contributes its value twice.
						for( int j = 0; j < infListLen; j++ )
						{
							LinkInformation inf = infList.get(j);
							CalculationArc arc = (CalculationArc)inf.Arc;
							BigDecimal weight = arc.Weight;

							// CALCULATED_EXCLUDE_NONZERO prefers the child's calculated total,
							// provided it is complete or incomplete totals are not ignored, and
							// falls back to the specified value or fraction.
							if( option.ContributingItemType == CalculationOption_Fields.CONTRIBUTING_ITEM_TYPE_CALCULATED_EXCLUDE_NONZERO )
							{
								if( ( child.CalculationCompleted ||
									! option.IncompleteCalculationIgnored ) &&
									child.CalculatedValue.ValueSpecified )
								{
									calculateByCalculated( cobj, child, weight, option );
								}
								else if( child.ValueSpecified )
								{
									calculateBySpecified( cobj, child, weight, option );
								}
								else if( child.FractionSpecified )
								{
									calculateByFraction( cobj, child, weight, option );
								}
							}
							else if( option.ContributingItemType == CalculationOption_Fields.CONTRIBUTING_ITEM_TYPE_SPECIFIED_INCLUDE_ZERO )
							{
								if( child.ValueSpecified )
								{
									calculateBySpecified( cobj, child, weight, option );
								}
								else if( child.FractionSpecified )
								{
									calculateByFraction( cobj, child, weight, option );
								}
								else if( ( child.CalculationCompleted ||
									! option.IncompleteCalculationIgnored ) &&
									child.CalculatedValue.ValueSpecified )
								{
									calculateByCalculated( cobj, child, weight, option );
								}
							}
							else
							{
								// All other modes use only reported values or fractions and never
								// the calculated totals.
								if( child.ValueSpecified )
								{
									calculateBySpecified( cobj, child, weight, option );
								}
								else if( child.FractionSpecified )
								{
									calculateByFraction( cobj, child, weight, option );
								}
							}
						}
					}
				}
			
				// When no child contributed at all, the item's own reported value becomes its
				// calculated value and counts as complete; with no reported value, calculated is
				// cleared.
				if( ! cobj.calced )
				{
					if( ValueSpecified || FractionSpecified )
					{
						copySpecifiedToCalculated( roundingMode );
						m_isCalcCompleted = true;
					}
					else
					{
						setCalculated( null, null, null );
					}
					return;
				}
			
				// 精度に関する算出
				BigDecimal specifiedValue = null;
				BigDecimal calculatedValue = null;
				if( cobj.valueStatus == Calculation_Fields.STATUS_NORMAL )
				{
					// The sum is rounded to this item's own precision or decimals so that it is
					// compared at the reported accuracy.
					cobj.value_Renamed = NumericValueImpl.
						getRoundedValue( cobj.value_Renamed,
						Precision, Decimals, roundingMode );
					specifiedValue = getRoundedValue( roundingMode );
					calculatedValue = cobj.value_Renamed;
					// Fraction items are compared at scale 22 on both sides. A missing numerator
					// or denominator leaves specifiedValue null, which skips the difference test
					// below.
					if( isFraction )
					{
						specifiedValue = ( Numerator != null &&
							Denominator != null ) ? Numerator.divide(
							Denominator, FRAC_SCALE_02, roundingMode ) : null;
						calculatedValue = calculatedValue.
							setScale( FRAC_SCALE_02, roundingMode );
					}
					// The calculated value takes this item's precision and decimals together with
					// the rounded sum.
					setCalculated( Precision, Decimals, cobj.value_Renamed );
				}
				else if( cobj.valueStatus == Calculation_Fields.STATUS_POSITIVE_INFINITY )
				{
					// Infinite and NaN totals only set the matching flag on the calculated value.
					calculated.Infinity = true;
				}
				else if( cobj.valueStatus == Calculation_Fields.STATUS_NEGATIVE_INFINITY )
				{
					calculated.NegativeInfinity = true;
				}
				else if( cobj.valueStatus == Calculation_Fields.STATUS_NOT_A_NUMBER )
				{
					calculated.NaN = true;
				}

				// ファクトに重複する要素があった場合は精度保証できないので、Calculation
				// Completedの判定はしません。
				if( ! hasDuplicate && ! InstanceUtils.hasDuplicateSiblings(
					this, compCache ) )
				{
					// Completion requires that every child declaration was removed from
					// notCalculatedChildren, that is, covered by a specified value, a fraction or
					// a completed calculated total.
					if( cobj.notCalculatedChildren.Count == 0 )
					{
						m_isCalcCompleted = true;
					}

					// An incomplete total is checked only when the option does not ignore
					// incomplete calculations.
					if( m_isCalcCompleted || ! option.IncompleteCalculationIgnored )
					{
						bool isErroneous = false;

						// 正確性の判定
						if( cobj.valueStatus == Calculation_Fields.STATUS_NORMAL )
						{
							if( specifiedValue != null )
							{
								// Mismatch means the absolute difference exceeds the accumulated
								// error allowance. With calculated 101, specified 100 and no
								// allowance, 1 > 0 marks the item erroneous.
								BigDecimal err = (BigDecimal)System.Math.Abs(
									calculatedValue.subtract( specifiedValue ).GetDecimal() );
								BigDecimal permit = cobj.error;
								isErroneous = err.GetDecimal().CompareTo(
									permit.GetDecimal() ) > 0;
							}
							else if( ValueSpecified )
							{
								// A finite total set against a specified value that produced no
								// rounded number is treated as a mismatch.
								isErroneous = true;
							}
						}
						else
						{
							// For infinite or NaN totals, each of the three flags must agree with
							// the reported ones.
							isErroneous = calculated.Infinity != Infinity ||
								calculated.NegativeInfinity != NegativeInfinity ||
								calculated.NaN != NaN;
						}

						if( isErroneous )
						{
							// A mismatching item is reported and loses its completed state, so
							// parents using calculated totals will not see it as complete.
							errItemList.add( this );
							m_isCalcCompleted = false;
						}
					}
				}
			
				}
				finally
				{
					// Removes the link pushed above, keeping the path limited to the links of the
					// active call chain.
					Support.Support.StackPop( path );
				}
			}
		}

		/// <summary>
		/// Callers check first that a value or a fraction is present. A decimal value is copied
		/// rounded with this item's precision and decimals, while infinity and NaN copy only the
		/// flag.
		/// </summary>
		private void copySpecifiedToCalculated( RoundingMode roundingMode )
		{
			if( ! isFraction )
			{
				if( Value != null )
				{
					setCalculated( Precision, Decimals, getRoundedValue( roundingMode ) );
				}
				else if( Infinity )
				{
					calculated.Infinity = true;
				}
				else if( NegativeInfinity )
				{
					calculated.NegativeInfinity = true;
				}
				else if( NaN )
				{
					calculated.NaN = true;
				}
			}
			else
			{
				// A fraction is divided out at scale 28, and its INF precision and null decimals
				// go with it.
				BigDecimal tmp = Numerator.divide(
					Denominator, FRAC_SCALE_01, roundingMode );
				setCalculated( Precision, Decimals, tmp );
			}
		}

		/// <summary>
		/// Throws for any child arc whose target is missing, not a numeric item, or has a weight
		/// sign that contradicts the balances.
		/// </summary>
		private void checkChildren( LinkModelList childModelList )
		{
			for( int i = 0, len = childModelList.size(); i < len; i++ )
			{
				RelationLinkModel rcmodel = (RelationLinkModel)childModelList.get(i);
				RelationLink parentRcl = rcmodel.ParentRelationLink;
				RelationLink childRcl = rcmodel.ChildRelationLink;
				ElementDecl parentElemDecl = (ElementDecl)parentRcl.Anchor;
				ElementDecl childElemDecl = (ElementDecl)childRcl.Anchor;
				LinkInformation inf = rcmodel.LinkInformation;

				if( childElemDecl == null )
				{
					throw new XBRLDataException( 4187,
						null, null );
				}

				if( ! childElemDecl.NumericItemDecl )
				{
					string tns = childElemDecl.OwnerXMLSchema.
						getTargetNamespaceOfIncludingSchema();
					string en = childElemDecl.Name;
					
					string[] args = new string[]{ tns, en };
					object[] oargs = new object[]{ childElemDecl };
					throw new XBRLDataException( 4188,
						args, oargs );
				}

				// With both balances declared, equal balances forbid a negative weight and
				// differing balances forbid a positive one. A credit parent with a debit child and
				// weight 1 throws, while a zero weight passes either way.
				if( parentElemDecl.Balance != null &&
					childElemDecl.Balance != null )
				{
					CalculationArc arc = (CalculationArc)inf.Arc;
					BigDecimal weight = arc.Weight;
					if( parentElemDecl.Balance.Equals( childElemDecl.Balance ) )
					{
						if( System.Math.Sign( weight.GetDecimal() ) < 0 )
						{
							string[] args = new string[]{
								parentElemDecl.Balance, childElemDecl.Balance,
								Utils.ToString( weight ) };
							object[] oargs = new object[]{ parentRcl,
								childRcl, arc };
							throw new XBRLDataException(
								4189, args, oargs );
						}
					}
					else
					{
						if( System.Math.Sign( weight.GetDecimal() ) > 0 )
						{
							string[] args = new string[]{
								parentElemDecl.Balance, childElemDecl.Balance,
								Utils.ToString( weight ) };
							object[] oargs = new object[]{ parentRcl,
								childRcl, arc };
							throw new XBRLDataException(
								4189, args, oargs );
						}
					}
				}
			}
		}

		/// <summary>
		/// Child declaration maps to the link information of every arc reaching it, kept in arc
		/// order.
		/// </summary>
		private IDictionary createElemDeclToLinkInfoListMap(
			LinkModelList childModelList )
		{
			IDictionary elemDeclToLinkInfoListMap = new Hashtable();

			for( int i = 0, len = childModelList.size(); i < len; i++ )
			{
				RelationLinkModel rcmodel = (RelationLinkModel)childModelList.get(i);
				ElementDecl childElemDecl = (ElementDecl)
					rcmodel.ChildRelationLink.Anchor;
				LinkInformation inf = rcmodel.LinkInformation;
				LinkInformationListImpl infList =
					(LinkInformationListImpl)elemDeclToLinkInfoListMap[
						childElemDecl];

				if( infList == null )
				{
					infList = new LinkInformationListImpl();
					elemDeclToLinkInfoListMap[childElemDecl] = infList;
				}
				infList.add( inf );
			}

			return elemDeclToLinkInfoListMap;
		}

		/// <summary>
		/// Returns the distinct child declarations in first-seen order; it drives which facts are
		/// searched under the parent.
		/// </summary>
		private ElementDecl[] getElementDecls( LinkModelList childModelList )
		{
			ArrayList lst = new ArrayList();

			for( int i = 0, len = childModelList.size(); i < len; i++ )
			{
				RelationLinkModel rcmodel = (RelationLinkModel)childModelList.get(i);
				ElementDecl childElemDecl = (ElementDecl)
					rcmodel.ChildRelationLink.Anchor;
				if( ! lst.Contains( childElemDecl ) )
				{
					lst.Add( childElemDecl );
				}
			}

			ElementDecl[] elemDecls = new ElementDecl[lst.Count];
			lst.CopyTo( elemDecls );
			return elemDecls;
		}

		/// <summary>
		/// Returns a Calculation whose notCalculatedChildren set holds every child declaration.
		/// </summary>
		private Calculation createCalculation( LinkModelList childModelList )
		{
			Calculation cobj = new Calculation();

			// 必要な子要素で一致する要素がなかったことを判定できるように、key情報として設定しておく
			for( int i = 0, len = childModelList.size(); i < len; i++ )
			{
				RelationLinkModel rcmodel = (RelationLinkModel)childModelList.get(i);
				ElementDecl childElemDecl = (ElementDecl)
					rcmodel.ChildRelationLink.Anchor;
				cobj.notCalculatedChildren.Add( childElemDecl );
			}
			return cobj;
		}

		/// <summary>
		/// Works on a copy of the target set, so the Calculation's own set is untouched.
		/// Declarations that already have an item with matching c_equals and u_equals are removed
		/// from the copy.
		/// </summary>
		private void addLackingItems( InstanceElementListImpl insElemList,
			HashSetSupport targetElemSet, IDictionary compCache )
		{
			InstanceElement parentElem = Parent;

			// NSなので targetElemSet に シングルトンなものは個別に
			// constructしておく必要がある
			SetSupport notUsedSet =
				new HashSetSupport( targetElemSet );

			for( int i = 0, len = insElemList.size(); i < len; i++ )
			{
				NumericItemImpl item =
					(NumericItemImpl)insElemList.get(i);
				if( item.c_equals( this, compCache ) &&
					item.u_equals( this, compCache ) )
				{
					ElementDecl itemed = item.ElementDecl;
					notUsedSet.Remove( itemed );
				}
			}

			foreach( ElementDecl ed in notUsedSet )
			{
				// Each remaining declaration gets a new item with this item's context and unit and
				// no value, parented under the same element and appended to the candidate list.
				NumericItemImpl item = (NumericItemImpl)OwnerInstance.createNumericItem(
					ed, Context, Unit, null );
				item.Parent = parentElem;
				insElemList.add( item );
			}
		}

		/// <summary>
		/// Adds a child's calculated total times the weight, or lets processInfinityAndNaN update
		/// the status instead. With ComputationErrorAllowed, an error allowance from the child's
		/// inferred precision is also added.
		/// </summary>
		private void calculateByCalculated( Calculation calculation,
			NumericItem nItem, BigDecimal weight, CalculationOption option )
		{
			if( ! processInfinityAndNaN( calculation, nItem.CalculatedValue, weight ) )
			{
				RoundingMode roundingMode = option.RoundingMode;
				BigDecimal roundedValue = nItem.CalculatedValue.getRoundedValue(
					roundingMode );
				calculation.value_Renamed = calculation.value_Renamed.add(
					roundedValue.multiply( weight ) );

				if( option.ComputationErrorAllowed )
				{
					calculation.error = calculation.error.add( getError(
						roundedValue,
						nItem.CalculatedValue.InferredPrecision ) );
				}
			}

			// Only a completed child counts as covered, so an incomplete child total keeps this
			// item incomplete.
			if( nItem.CalculationCompleted )
			{
				calculation.notCalculatedChildren.Remove( nItem.ElementDecl );
			}
			calculation.calced = true;
		}

		private void calculateBySpecified( Calculation calculation,
			NumericItem nItem, BigDecimal weight, CalculationOption option )
		{
			// Infinite and NaN children change the status rather than the sum; they still count as
			// covered below.
			if( ! processInfinityAndNaN( calculation, nItem, weight ) )
			{
				RoundingMode roundingMode = option.RoundingMode;
				BigDecimal roundedValue = nItem.getRoundedValue( roundingMode );
				calculation.value_Renamed = calculation.value_Renamed.add(
					roundedValue.multiply( weight ) );

				if( option.ComputationErrorAllowed )
				{
					calculation.error = calculation.error.add( getError(
						roundedValue, nItem.InferredPrecision ) );
				}
			}

			// A specified value always covers its declaration, unlike a calculated total.
			calculation.notCalculatedChildren.Remove( nItem.ElementDecl );
			calculation.calced = true;
		}

		private void calculateByFraction( Calculation calculation,
			NumericItem nItem, BigDecimal weight, CalculationOption option )
		{
			// Fractions are divided at scale 28 and added without an infinity check or any error
			// allowance.
			RoundingMode roundingMode = option.RoundingMode;
			calculation.value_Renamed = calculation.value_Renamed.add(
				nItem.Numerator.divide( nItem.Denominator,
				FRAC_SCALE_01, roundingMode ).multiply( weight ) );

			calculation.notCalculatedChildren.Remove( nItem.ElementDecl );
			calculation.calced = true;
		}

		/// <summary>
		/// Returns true when the value does not contribute a finite number and records the effect
		/// in valueStatus. A negative weight flips the sign of an infinity, and a zero weight on an
		/// infinity gives NaN.
		/// </summary>
		private bool processInfinityAndNaN( Calculation calculation,
			NumericValue value, BigDecimal weight )
		{
			bool vinf = value.Infinity;
			bool vninf = value.NegativeInfinity;
			int wSign = System.Math.Sign( weight.GetDecimal() );
			bool isPositiveInfinite = ( vinf && wSign > 0 ) ||
				( vninf && wSign < 0 );
			bool isNegativeInfinite = ( vinf && wSign < 0 ) ||
				( vninf && wSign > 0 );
			bool isNaN = value.NaN ||
				( ( vinf || vninf ) && ! isPositiveInfinite && ! isNegativeInfinite );

			// Adding positive infinity keeps a normal or positive status as positive infinity, and
			// turns a negative-infinity or NaN status into NaN. So +INF with weight -1 on an
			// already +INF total yields NaN.
			if( isPositiveInfinite )
			{
				if( calculation.valueStatus == Calculation_Fields.STATUS_NORMAL ||
					calculation.valueStatus == Calculation_Fields.STATUS_POSITIVE_INFINITY )
				{
					calculation.valueStatus = Calculation_Fields.STATUS_POSITIVE_INFINITY;
				}
				else if( calculation.valueStatus == Calculation_Fields.STATUS_NEGATIVE_INFINITY ||
					calculation.valueStatus == Calculation_Fields.STATUS_NOT_A_NUMBER )
				{
					calculation.valueStatus = Calculation_Fields.STATUS_NOT_A_NUMBER;
				}
				return true;
			}
			else if( isNegativeInfinite )
			{
				if( calculation.valueStatus == Calculation_Fields.STATUS_NORMAL ||
					calculation.valueStatus == Calculation_Fields.STATUS_NEGATIVE_INFINITY )
				{
					calculation.valueStatus = Calculation_Fields.STATUS_NEGATIVE_INFINITY;
				}
				else if( calculation.valueStatus == Calculation_Fields.STATUS_POSITIVE_INFINITY ||
					calculation.valueStatus == Calculation_Fields.STATUS_NOT_A_NUMBER )
				{
					calculation.valueStatus = Calculation_Fields.STATUS_NOT_A_NUMBER;
				}
				return true;
			}
			else if( isNaN )
			{
				// NaN absorbs every other status, and nothing in these methods moves the status
				// back to normal.
				calculation.valueStatus = Calculation_Fields.STATUS_NOT_A_NUMBER;
				return true;
			}
			return false;
		}

		/// <summary>
		/// All three fields are cleared before the new ones are assigned, so each assignment is
		/// made while the others are still empty. Passing three nulls clears the calculated result.
		/// </summary>
		private void setCalculated( string precision, string decimals, BigDecimal value_Renamed )
		{
			calculated.Precision = null;
			calculated.Decimals = null;
			calculated.Value = null;
			calculated.Precision = precision;
			calculated.Decimals = decimals;
			calculated.Value = value_Renamed;
		}

		private bool containsDuplicateItem( InstanceElementList insElemList,
			NumericItem nItem, IDictionary compCache )
		{
			// True as soon as any item in the list reports isDuplicate against the given item.
			for( int i = 0, len = insElemList.size(); i < len; i ++ )
			{
				NumericItem cItem = (NumericItem)insElemList.get( i );
				if( cItem.isDuplicate( nItem, compCache ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Converts an inferred precision into an error allowance via Utils.getMaximumError. INF,
		/// null, zero, negative or unparseable precision contribute zero.
		/// </summary>
		private BigDecimal getError( BigDecimal rValue, string ip )
		{
			try
			{
				if( ip != null && ! NumericValue_Fields.INF.Equals( ip ) )
				{
					int precision = int.Parse( ip,
						NumberFormatInfo.InvariantInfo );
					if( precision > 0 )
					{
						return Utils.getMaximumError( rValue, precision );
					}
				}
			}
			catch( FormatException )
			{
			}
			return ZERO;
		}

		//------------------------------------------------------
		// SOAPの標準でないと思われるメッソド
		//------------------------------------------------------
		public override bool hasUserAttrs()
		{
			// Does not create the attribute list; an item whose list was never requested reports
			// none.
			if( m_atts == null )
			{
				return false;
			}
			return m_atts.Length > 0;
		}

		public override bool s_equals( UserElement elem )
		{
			return s_equals( elem, null);
		}

		/// <summary>
		/// Structural equality requires the same item type plus matching c_equals and u_equals.
		/// Fractions then compare numerator and denominator, while decimals compare decimals,
		/// precision and lexical value. A fraction never equals a non-fraction.
		/// </summary>
		public override bool s_equals( UserElement elem, IDictionary compCache )
		{
			if( elem == null ||
				elem.ElementType != InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM )
			{
				return false;
			}
			NumericItemImpl nItem = (NumericItemImpl)elem;
			bool c = nItem.c_equals( this, compCache );
			if( ! c ) { return false; }
			bool u = nItem.u_equals( this, compCache );
			if( ! u ) { return false; }

			if( isFraction && nItem.isFraction )
			{
				bool n = XBRLUtils.s_equals( nItem.Numerator, Numerator );
				if( ! n ) { return false; }
				bool d = XBRLUtils.s_equals( nItem.Denominator, Denominator );
				if( ! d ) { return false; }
				return true;

			}
			else
			{
				if( ! isFraction && ! nItem.isFraction )
				{
					bool dec = XBRLUtils.equals( nItem.Decimals, Decimals );
					if( ! dec ) { return false; }
					bool sig = XBRLUtils.equals( nItem.Precision, Precision );
					if( ! sig ) { return false; }
					bool spe = XBRLUtils.d_equals( nItem.SpecifiedValue, SpecifiedValue );
					if( ! spe ) { return false; }
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public override bool v_equals( Item item )
		{
			return v_equals( item, null);
		}

		/// <summary>
		/// Value equality; after the type, c_equals and u_equals checks, it compares fractions by
		/// ratio and decimals by value at the lower precision.
		/// </summary>
		public override bool v_equals( Item item,
			IDictionary compCache )
		{
			if( item == null ||
				item.ElementType != InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM )
			{
				return false;
			}
			NumericItemImpl nItem = (NumericItemImpl)item;
			if( ! nItem.c_equals( this, compCache ) ||
				! nItem.u_equals( this, compCache ) )
			{
				return false;
			}

			if( isFraction && nItem.isFraction )
			{
				return v_equals_fraction( nItem );
			}
			else if( ! isFraction && ! nItem.isFraction )
			{
				return v_equals_others( nItem );
			}
			else
			{
				return false;
			}
		}

		private bool v_equals_fraction( NumericItem nItem )
		{
			BigDecimal n1 = Numerator;
			BigDecimal n2 = nItem.Numerator;
			BigDecimal d1 = Denominator;
			BigDecimal d2 = nItem.Denominator;

			// Identical parts, including both null, are equal without arithmetic.
			if( ( n1 == n2 || ( n1 != null && n1.compareTo( n2 ) == 0 ) ) &&
				( d1 == d2 || ( d1 != null && d1.compareTo( d2 ) == 0 ) ) )
			{
				return true;
			}
			else if( n1 == null || n2 == null ||
				d1 == null || d2 == null )
			{
				return false;
			}

			// Cross-multiplying compares the ratios, so 1/2 and 2/4 match because 1*4 equals 2*2.
			BigDecimal cb = n1.multiply( d2 );
			BigDecimal ab = n2.multiply( d1 );

			return cb.compareTo( ab ) == 0;
		}

		private bool v_equals_others( NumericItem nItem )
		{
			// Two items with no text are equal, while one with text and one without are not.
			if( nItem.SpecifiedValue == null && SpecifiedValue == null )
			{
				return true;
			}
			else if( nItem.SpecifiedValue == null ||
				SpecifiedValue == null )
			{
				return false;
			}
			// Each side uses its explicit precision or, failing that, its inferred one.
			string precision = Precision;
			precision = precision == null ? InferredPrecision : precision;
			string newPrecision = nItem.Precision;
			newPrecision = newPrecision == null ?
				nItem.InferredPrecision : newPrecision;
			string ip;
			// An INF or missing precision on one side defers to the other; otherwise the smaller
			// wins, so "3" against "5" compares at 3.
			if( precision == null || precision.Equals( NumericValue_Fields.INF ) )
			{
				ip = newPrecision;
			}
			else if( newPrecision == null ||
				newPrecision.Equals( NumericValue_Fields.INF ) )
			{
				ip = precision;
			}
			else
			{
				int p_value1 = int.Parse( precision,
					NumberFormatInfo.InvariantInfo );
				int p_value2 = int.Parse( newPrecision,
					NumberFormatInfo.InvariantInfo );
				ip = p_value1 < p_value2 ? precision : newPrecision;
			}

			BigDecimal value1 = Value;
			BigDecimal value2 = nItem.Value;

			if( value1 == null || value2 == null )
			{
				// When either side has no parsed number (an infinity or NaN word, or unparseable
				// text), the lexical strings are compared instead.
				return nItem.SpecifiedValue.Equals( SpecifiedValue );
			}

			// Both values go through InstanceUtils.convertPrecision with the same precision and
			// ROUND_HALF_UP before the numeric comparison.
			BigDecimal tgt1 =
				Pelvitia.XML.XBRL.XWand.Helper.InstanceUtils.convertPrecision(
				value1, ip, RoundingMode.ROUND_HALF_UP );
			BigDecimal tgt2 =
				Pelvitia.XML.XBRL.XWand.Helper.InstanceUtils.convertPrecision(
				value2, ip, RoundingMode.ROUND_HALF_UP );
			return tgt1.compareTo( tgt2 ) == 0;
		}

		public bool u_equals( NumericItem nItem )
		{
			return u_equals( nItem, null);
		}

		public bool u_equals( NumericItem nItem, IDictionary compCache )
		{
			if( nItem == null )
			{
				return false;
			}
			Unit thatUnit = nItem.Unit;
			Unit u = Unit;
			// Units match when they are the same reference, including both null, or when the other
			// unit's s_equals accepts this one.
			bool uequal = thatUnit == u || ( thatUnit != null &&
				thatUnit.s_equals( u, compCache ) );
			return uequal;
		}

		public override bool isDuplicate_NPE( UserElement elem, IDictionary compCache )
		{
			// Duplicates are judged only by c_equals and u_equals, not by value; the cast assumes
			// the element is a NumericItem.
			NumericItem nItem = (NumericItem)elem;
			return nItem.c_equals( this, compCache ) && nItem.u_equals( this,
				compCache );
		}

		public override bool Nil
		{
			get { return base.Nil; }
			set
			{
				bool no = value;
				// Counterpart of the Precision and Decimals setters: a non-fraction item must drop
				// precision and decimals before it can be made nil.
				if( no == true && ! isFraction &&
					( Precision != null || Decimals != null ) )
				{
					throw new XBRLIllegalStateException(
						4166, null);
				}
				base.Nil = no;
			}
		}

		/// <summary>
		/// The methods down to calculateSpecificRoleAndRound are aliases that forward to
		/// RoundedValue, getRoundedValue and the calculate overloads.
		/// </summary>
		public BigDecimal getRoundedValueWithSpecifiedRoundMode()
		{
			return RoundedValue;
		}

		public BigDecimal getRoundedValueWithRoundMode( RoundingMode
			roundingMode )
		{
			return getRoundedValue( roundingMode );
		}

		public InstanceElementList calculateByDefaultRound()
		{
			return calculate();
		}

		public InstanceElementList calculateSpecificRole( string role )
		{
			return calculate( role );
		}

		public InstanceElementList calculateSpecificRound(
			RoundingMode roundingMode )
		{
			return calculate( roundingMode );
		}

		public InstanceElementList calculateSpecificRoleAndRound(
			string role, RoundingMode roundingMode )
		{
			return calculate( role, roundingMode );
		}

		private bool isLoading()
		{
			// Assumes the owning instance is an InstanceImpl; the flag lets calculate_sub reuse
			// child totals during loading.
			return ((InstanceImpl)OwnerInstance).isLoading();
		}

		/// <summary>
		/// Drops models whose arc use is prohibited. The input list itself is returned when none
		/// is, and the disabled array is allocated only on the first prohibited arc.
		/// </summary>
		private LinkModelList resolve( LinkModelList modelList )
		{
			bool[] disabled = null;
			int len = modelList.size();
			for( int i = 0; i < len; i++ )
			{
				RelationLinkModel rcmodel = (RelationLinkModel)modelList.get( i );
				LinkInformation info = rcmodel.LinkInformation;
				string use = info.Arc.Use;
				if( XBRLStringManager.isUseProhibited( use ) )
				{
					if( disabled == null ){ disabled = new bool[len]; }
					disabled[i] = true;
				}
			}

			if( disabled != null )
			{
				LinkModelListImpl ret = new LinkModelListImpl( len );
				for( int i = 0; i < len; i++ )
				{
					if( ! disabled[i] )
					{
						RelationLinkModel rcmodel = (RelationLinkModel)modelList.get( i );
						ret.add( rcmodel );
					}
				}
				return ret;
			}
			else
			{
				return modelList;
			}
		}

		/// <summary>
		/// Collects, declaration by declaration, the prebuilt items that isDescendantOfSelf places
		/// under the given element; results are grouped in declaration order.
		/// </summary>
		private InstanceElementList getDescendantAndSelf(
			InstanceElement insElem, ElementDecl[] elemDecls,
			IDictionary elemToItemListMap )
		{
			InstanceElementListImpl insElemList = new InstanceElementListImpl();

			int len = elemDecls.Length;
			for( int i = 0; i < len; i++ )
			{
				ElementDecl ed = elemDecls[i];
				InstanceElementList delemList = (InstanceElementList)
					elemToItemListMap[ed];
				if( delemList != null )
				{
					for( int j = 0, maxj = delemList.size(); j < maxj; j++ )
					{
						NumericItem ie = (NumericItem)delemList.get( j );
						if( isDescendantOfSelf( insElem, ie ) )
						{
							insElemList.add( ie );
						}
					}
				}
			}
			return insElemList;
		}

		public InstanceElementList calculateSpecificRoleAndCalculationOption( 
			string role, CalculationOption option )
		{
			// Alias for calculate with an explicit role and option.
			return calculate( role, option );
		}

		//------------------------------------------------------
		// 自動計算の際の内部状態を表すクラス
		//------------------------------------------------------
		private class Calculation
		{
			internal BigDecimal value_Renamed = ZERO;
			internal BigDecimal error = ZERO;
			internal HashSetSupport notCalculatedChildren = new HashSetSupport();
			internal bool calced = false;
			internal short valueStatus = Calculation_Fields.STATUS_NORMAL;
		}
	}
}
