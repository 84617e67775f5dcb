using System;
using System.Runtime.InteropServices;
using Pelvitia.XML.XBRL.XWand.Instance.Impl;
using Pelvitia.XML.XBRL.XWand.Math;

namespace Pelvitia.XML.XBRL.XWand.Instance
{
    /// <summary> <p>
	/// This class manages contributing item type used when performing
	/// calculation defined in calculation linkbase. The contributing
	/// item type indicates whether the value of concept specified at
	/// 'order' attribute of Calculation element or the value obtained by
	/// performing the calculation is used when processing specified/calculated
	/// inconsitency.  
	/// </p><p>
	/// The following table summarizes possible values and its meaning. 
	/// <table border="4" CELLPADDING="2" cols="2">
	/// <tr>
	/// <th width="45%">
	/// Value
	/// </th>
	/// <th width="55%">
	/// Meaning
	/// </th>
	/// </tr>
	/// <tr>
	/// <th width="45%">
	/// CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED
	/// </th>
	/// <td width="55%">
	/// When processing specified/calculated inconsistency, the specified value is used by default.
	/// The specified value is replaced with the calculated value and contributes to calculation
	/// when the specified value is missing. 
	/// </td>
	/// </tr>
	/// <tr>
	/// <th width="45%">
	/// CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED
	/// </th>
	/// <td width="55%">
	/// When processing specified/calculated inconsistency, the calculated value is used by default. 
	/// The calculated value is replaced with the specified value and contributes to calculation 
	/// when the calculated value is missing. 
	/// </td>
	/// </tr>
	/// <tr>
	/// <th width="45%">
	/// CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY
	/// </th>
	/// <td width="55%">
	/// The specified value is always used when performing calculation. 
	/// This option is put default.
	/// </td>
	/// </tr>
	/// </table>
	/// </p>
	/// </summary>
	/// <remarks>
	/// In specific cases where the inconsistency does not occur among the XBRL instance documents 
	/// that an XBRL processor generates, this setting may not apply.
	/// There must be at least one XBRL instance document that the inconsistency among the 
	/// XBRL instance documents and this setting could apply.
	/// </remarks>
    [Guid("BFED6426-D76C-30C5-93ED-FAB4AE22B6F8")]
    public class CalculationOption
    {
        public virtual RoundingMode RoundingMode
        {
            set => m_roundingMode = value;
            get => m_roundingMode;
        }

        public const short CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY = 0;
        public const short CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED = 1;
        public const short CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED = 2;

        public virtual short ContributingItemType
        {
            set
            {
                // Only 0, 1 and 2 are accepted; any other value throws and leaves the current
                // setting unchanged.
                if (value < CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY || value > CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED)
                {
                    throw new ArgumentException();
                }
                m_conItemType = value;
            }
            get => m_conItemType;
        }

        public static readonly CalculationFilter FILTER_ACCEPT_ALL;
        private RoundingMode m_roundingMode;
        private short m_conItemType;
        private bool m_compErrorAllowed;
        private bool m_incompCalcIgnored;
        private bool m_recursive;
        private CalculationFilter m_calFilter;

        /// <summary>
        /// Constructs an instance of this class. The rounding mode is as follows. ROUND_HALF_UP, contributing item type is as follows. SPECIFIED_ONLY, computation error checking is as follows: off, incomplete calculation checking is as follows: off, recursive calculation checking is as follows: on, filter is as follows: accept all calculation.
        /// </summary>
        public CalculationOption()
        {
            m_roundingMode = RoundingMode.ROUND_HALF_UP;
            m_conItemType = CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY;
            m_compErrorAllowed = false;
            m_incompCalcIgnored = false;
            m_recursive = true;
            // FILTER_ACCEPT_ALL is set by the static constructor before any instance constructor
            // runs, so this field is never null here.
            m_calFilter = FILTER_ACCEPT_ALL;
        }

        /// <summary>
        /// Constructs an instance of this class to have the data from specified option.
        /// </summary>
        /// <param name="option">Instance of the source to be copied from.
		/// </param>
        public CalculationOption(CalculationOption option)
        {
            // Reads through the virtual properties, so a subclass that overrides them decides what
            // gets copied; a null option throws NullReferenceException.
            m_roundingMode = option.RoundingMode;
            m_conItemType = option.ContributingItemType;
            m_compErrorAllowed = option.ComputationErrorAllowed;
            m_incompCalcIgnored = option.IncompleteCalculationIgnored;
            m_recursive = option.Recursive;
            // The filter reference is shared with the source rather than copied, so both options
            // use the same filter object.
            m_calFilter = option.CalculationFilter;
        }

        static CalculationOption()
        {
            FILTER_ACCEPT_ALL = new AnonymousClassCalculationFilter();
        }

        /// <summary>
        /// Instance mirrors of the constants, for callers that can read properties but not static
        /// constants.
        /// </summary>
        public int PROP_CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY => CONTRIBUTING_ITEM_TYPE_SPECIFIED_ONLY;

        public int PROP_CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED => CONTRIBUTING_ITEM_TYPE_SPECIFIED_THEN_CALCULATED;

        public int PROP_CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED => CONTRIBUTING_ITEM_TYPE_CALCULATED_THEN_SPECIFIED;

        /// <summary>
        /// Sets or returns whether error checking is performed on computation defined in calculation linkbase.
        /// </summary>
		/// <value>
		/// <blockquote>
		/// true: indicates error checking is performend on computation defined i calculation linkbase; false: otherwise.
		/// </blockquote>
		/// </value>
        public virtual bool ComputationErrorAllowed
        {
            set => m_compErrorAllowed = value;
            get => m_compErrorAllowed;
        }

        /// <summary>
        /// Sets or returns whether to check the result of calculation. If some element used in the calculation define in the calculation linkbase does not exist when performing calculation and if the value of this parameter is true, esult of the calculation is reported as valid.
        /// </summary>
		/// <value>
		/// <blockquote>
		/// true: indicates result of calculation is valid when some element does not exist; false: otherwise(the result is reported as invalid).
		/// </blockquote>
		/// </value>
        public virtual bool IncompleteCalculationIgnored
        {
            set => m_incompCalcIgnored = value;
            get => m_incompCalcIgnored;
        }

        /// <summary>
        /// Sets or returns whether recursive calculation checking is performed.
        /// </summary>
        public virtual bool Recursive
        {
            set => m_recursive = value;
            get => m_recursive;
        }

        public virtual CalculationFilter CalculationFilter
        {
            set
            {
                if (value == null)
                {
                    // A null filter falls back to accepting everything, so m_calFilter never holds
                    // null after this setter.
                    value = FILTER_ACCEPT_ALL;
                }
                m_calFilter = value;
            }
            get => m_calFilter;
        }

        private class AnonymousClassCalculationFilter : CalculationFilter
        {
            public virtual bool accept(NumericItem nItem, string role, CalculationOption option)
            {
                // Accepts every item under every role, whatever the option says.
                return true;
            }
        }
    }

    [Guid("25851876-2CFD-4919-8C05-5BFC3BE72E3A")]
    public struct FootnoteArc_Fields
    {
        public static readonly string ARCROLE_FACT_FOOTNOTE = "http://www.xbrl.org/2003/arcrole/fact-footnote";
    }
    [Guid("59FA9704-F8C9-4f96-9117-C1DB10834342")]
    public sealed class FootnoteArcType
    {
        public string ARCROLE_FACT_FOOTNOTE => FootnoteArc_Fields.ARCROLE_FACT_FOOTNOTE;

    }

    [Guid("5F4132EB-F580-4bf5-BC33-79D172AFFDF7")]
    public struct FootnoteLocator_Fields
    {
        public static readonly string ROLE_FOOTNOTE = "http://www.xbrl.org/2003/role/footnote";

    }

    [Guid("BA77ACF0-23FE-4c91-B1A1-247BDA878576")]
    public sealed class FootnoteLocatorType
    {

        public string ROLE_FOOTNOTE => FootnoteLocator_Fields.ROLE_FOOTNOTE;

    }

    [Guid("57811785-D8BC-4a73-9038-3AB5889E10A1")]
    public struct Measure_Fields
    {
        /// <summary>
        /// Set in the static constructor from the helper constant, so it always matches the
        /// namespace used elsewhere in the library.
        /// </summary>
        public static readonly string ISO4217_NS_URI;
        static Measure_Fields()
        {
            ISO4217_NS_URI = Pelvitia.XML.XBRL.XWand.Helper.XBRLNamespaceURIs_Fields.ISO4217_NS_URI;
        }
    }

    [Guid("C435B651-957C-4263-83BD-D58B9390E4A7")]
    public sealed class MeasureType
    {
        public string ISO4217_NS_URI => Measure_Fields.ISO4217_NS_URI;

    }
    [Guid("D9900BDF-10F9-4c26-A4D8-EBA9CEC0ACF4")]
    public struct NumericValue_Fields
    {
        /// <summary>
        /// Literal marker used in place of a numeric value for infinite precision or decimals.
        /// </summary>
        public static readonly string INF = "INF";
    }

    [Guid("7D6D093C-812B-466a-88AE-F52726629BA6")]
    public sealed class NumericValueType
    {
        /// <summary>
        /// Instance mirror of NumericValue_Fields.INF, for callers that can read properties but not
        /// static fields.
        /// </summary>
        public string INF => NumericValue_Fields.INF;
    }

}
