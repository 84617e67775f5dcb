using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// DRADATIXUnit represents the DRADATIX instance unit type (and consists of DRADATIXMultiplyUnit, DRADATIXDivideUnit and DRADATIXSimpleUnit subtypes).
	/// </summary>
	public interface DRADATIXUnit
	{
		/// <summary>
		/// Type says which subinterface, simple, multiply or divide, the unit implements.
		/// </summary>
		DRADATIXUnit_Type Type {get;}
		/// <summary>
		/// The id is the key in the document's UnitsMap.
		/// </summary>
		string Id {get;}
	}
	

	/// <summary>
	/// DRADATIXSimpleUnit represents a simple DRADATIX instance unit (i.e. one that simply uses one measure). It contains the measure referenced as well as inherits its ID from DRADATIXUnit.
	/// </summary>
	public interface DRADATIXSimpleUnit : DRADATIXUnit {
		DRADATIXMeasure Measure {
			get;
		}
	}

	/// <summary>
	/// DRADATIXMultiplyUnit represents an DRADATIX instance unit that multiplies its measures.
	/// </summary>
	public interface DRADATIXMultiplyUnit : DRADATIXUnit {
		IList<DRADATIXMeasure> Measures {
			get;
		}
	}

	/// <summary>
	/// DRADATIXDivideUnit represents an DRADATIX instance unit that divides its numerator measures by its denominator measures.
	/// </summary>
	public interface DRADATIXDivideUnit : DRADATIXUnit {
		IList<DRADATIXMeasure> NumeratorMeasures {
			get;
		}
		IList<DRADATIXMeasure> DenominatorMeasures {
			get;
		}
	}

	/// <summary>
	/// Each value matches one subinterface: SIMPLE is DRADATIXSimpleUnit, MULTIPLY is DRADATIXMultiplyUnit,
	/// DIVIDE is DRADATIXDivideUnit.
	/// </summary>
	public enum DRADATIXUnit_Type{SIMPLE, MULTIPLY, DIVIDE};
	
	/// <summary>
	/// These are the standard XBRLI types, defined in XBRL 2.1 itself, and the measures for each ISO4217 currency.
	/// </summary>
	public enum DRADATIXUnit_StandardMeasure
	{
		/// <summary>
		/// Only the two XBRLI measures here are not currencies; every other name is ISO4217_
		/// followed by a currency code.
		/// </summary>
		XBRLI_PURE, 
		XBRLI_SHARES, 
		/// <summary>
		/// Each name encodes a namespace and a local name, so ISO4217_AUD means the ISO 4217
		/// measure AUD. Code that maps these values may depend on their order, so new entries
		/// should go at the end.
		/// </summary>
		ISO4217_AED, 
		ISO4217_AFN, 
		ISO4217_ALL, 
		ISO4217_AMD, 
		ISO4217_ANG, 
		ISO4217_AOA, 
		ISO4217_ARS, 
		ISO4217_AUD, 
		ISO4217_AWG, 
		ISO4217_AZN, 
		ISO4217_BAM, 
		ISO4217_BBD, 
		ISO4217_BDT, 
		ISO4217_BGN, 
		ISO4217_BHD, 
		ISO4217_BIF, 
		ISO4217_BMD, 
		ISO4217_BND, 
		ISO4217_BOB, 
		ISO4217_BRL, 
		ISO4217_BSD, 
		ISO4217_BTN, 
		ISO4217_BWP, 
		ISO4217_BYR, 
		ISO4217_BZD, 
		ISO4217_CAD, 
		ISO4217_CDF, 
		ISO4217_CHF, 
		ISO4217_CLP, 
		ISO4217_CNY, 
		ISO4217_COP, 
		ISO4217_CRC, 
		ISO4217_CUP, 
		ISO4217_CVE, 
		ISO4217_CYP, 
		ISO4217_CZK, 
		ISO4217_DJF, 
		ISO4217_DKK, 
		ISO4217_DOP, 
		ISO4217_DZD, 
		ISO4217_EEK, 
		ISO4217_EGP, 
		ISO4217_ERN, 
		ISO4217_ETB, 
		ISO4217_EUR, 
		ISO4217_FJD, 
		ISO4217_FKP, 
		ISO4217_GBP, 
		ISO4217_GEL, 
		ISO4217_GGP, 
		ISO4217_GHS, 
		ISO4217_GIP, 
		ISO4217_GMD, 
		ISO4217_GNF, 
		ISO4217_GTQ, 
		ISO4217_GYD, 
		ISO4217_HKD, 
		ISO4217_HNL, 
		ISO4217_HRK, 
		ISO4217_HTG, 
		ISO4217_HUF, 
		ISO4217_IDR, 
		ISO4217_ILS, 
		ISO4217_IMP, 
		ISO4217_INR, 
		ISO4217_IQD, 
		ISO4217_IRR, 
		ISO4217_ISK, 
		ISO4217_JEP, 
		ISO4217_JMD, 
		ISO4217_JOD, 
		ISO4217_JPY, 
		ISO4217_KES, 
		ISO4217_KGS, 
		ISO4217_KHR, 
		ISO4217_KMF, 
		ISO4217_KPW, 
		ISO4217_KRW, 
		ISO4217_KWD, 
		ISO4217_KYD, 
		ISO4217_KZT, 
		ISO4217_LAK, 
		ISO4217_LBP, 
		ISO4217_LKR, 
		ISO4217_LRD, 
		ISO4217_LSL, 
		ISO4217_LTL, 
		ISO4217_LVL, 
		ISO4217_LYD, 
		ISO4217_MAD, 
		ISO4217_MDL, 
		ISO4217_MGA, 
		ISO4217_MKD, 
		ISO4217_MMK, 
		ISO4217_MNT, 
		ISO4217_MOP, 
		ISO4217_MRO, 
		ISO4217_MTL, 
		ISO4217_MUR, 
		ISO4217_MVR, 
		ISO4217_MWK, 
		ISO4217_MXN, 
		ISO4217_MYR, 
		ISO4217_MZN, 
		ISO4217_NAD, 
		ISO4217_NGN, 
		ISO4217_NIO, 
		ISO4217_NOK, 
		ISO4217_NPR, 
		ISO4217_NZD, 
		ISO4217_OMR, 
		ISO4217_PAB, 
		ISO4217_PEN, 
		ISO4217_PGK, 
		ISO4217_PHP, 
		ISO4217_PKR, 
		ISO4217_PLN, 
		ISO4217_PYG, 
		ISO4217_QAR, 
		ISO4217_RON, 
		ISO4217_RSD, 
		ISO4217_RUB, 
		ISO4217_RWF, 
		ISO4217_SAR, 
		ISO4217_SBD, 
		ISO4217_SCR, 
		ISO4217_SDG, 
		ISO4217_SEK, 
		ISO4217_SGD, 
		ISO4217_SHP, 
		ISO4217_SLL, 
		ISO4217_SOS, 
		ISO4217_SPL, 
		ISO4217_SRD, 
		ISO4217_STD, 
		ISO4217_SVC, 
		ISO4217_SYP, 
		ISO4217_SZL, 
		ISO4217_THB, 
		ISO4217_TJS, 
		ISO4217_TMM, 
		ISO4217_TND, 
		ISO4217_TOP, 
		ISO4217_TRY, 
		ISO4217_TTD, 
		ISO4217_TVD, 
		ISO4217_TWD, 
		ISO4217_TZS, 
		ISO4217_UAH, 
		ISO4217_UGX, 
		ISO4217_USD, 
		ISO4217_UYU, 
		ISO4217_UZS, 
		ISO4217_VEB, 
		ISO4217_VEF, 
		ISO4217_VND, 
		ISO4217_VUV, 
		ISO4217_WST, 
		ISO4217_XAF, 
		ISO4217_XAG, 
		ISO4217_XAU, 
		ISO4217_XCD, 
		ISO4217_XDR, 
		ISO4217_XOF, 
		ISO4217_XPD, 
		ISO4217_XPF, 
		ISO4217_XPT, 
		ISO4217_YER, 
		ISO4217_ZAR, 
		ISO4217_ZMK, 
		ISO4217_ZWD
	}

}
