/*
 * Declares what callers can read and set on one report element: its identity, tuple placement,
 * type flags, value with context and unit, schema attributes, user-defined attributes, labels,
 * references, occurrence bounds and child elements. The interface holds no state of its own; every
 * member is left to an implementing class. Contexts and units are passed as the DRADATIXContext
 * and DRADATIXUnit interfaces from the same namespace.
 */
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Metadata
{
	/// <summary>
	/// Represents an element in the DRADATIX report, together with its value, context, unit, attributes and metadata.
	/// </summary>
	public interface DRADATIXElement
	{
		#region Identification
		string UniqueID { get;}
		
		string BaseUniqueID { get;}
		#endregion
		#region Tuple Information
		#region Is In Tuple
		bool IsInTuple { get;}
		#endregion
		#region Tuple Names
		IList<string> TupleNames { get;}
		
		IList<string> BaseTupleNames { get;}
		
		string TupleNamesString { get;}
		
		string BaseTupleNamesString { get;}
		#endregion
		#region Parent Tuple
		DRADATIXElement ParentTuple { get;}
		#endregion
		#endregion
		#region Type Information
		#region Numeric Type
		bool IsNumericType { get;}
		
		bool IsFractionNumericType { get;}
		#endregion
		#endregion

		#region Properties
		#region Value
		string Value {get; set;}
		#endregion
		#region Context
		DRADATIXContext Context {get; set;}
		#endregion
		#region Context For Tuple Items
		DRADATIXContext ContextForTupleItems {get; set;}
		#endregion
		#region Units
		DRADATIXUnit Unit {get; set;}
		#endregion
		#endregion

		#region Custom Attributes
		string Name { get;}
		
		string QualifiedName { get;}
		
		string Id { get;}
		
		string Type{ get;}
		
		DRADATIXElement_PeriodType PeriodType { get;}
		
		string Balance { get;}
		
		bool IsNillable { get;}
		
		bool IsTuple { get;}
		#endregion
		#region User-defined Attributes
		#region Setting
		/// <summary>
		/// Attributes are keyed by the pair of namespace URI and name, the same pair that
		/// GetUserDefinedAttributeValue takes to read one back.
		/// </summary>
		void SetUserDefinedAttribute(string namespaceURI, string name, string value);
		#endregion

		#region Obtaining
		IList<DRADATIXUserDefinedAttribute> UserDefinedAttributes { get;}
		
		string GetUserDefinedAttributeValue(string namespaceURI, string name);
		#endregion
		#endregion
		#region Nil
		bool IsNil {get; set;}
		#endregion
		#region Language
		string Language {get; set;}
		#endregion
		#region Precision
		/// <summary>
		/// Precision and Decimals are strings, not numbers, like the DefaultNumericPrecision and
		/// DefaultNumericDecimals properties on DRADATIXDocument.
		/// </summary>
		string Precision { get; set;}
		#endregion
		#region Decimals
		string Decimals {get; set;}
		#endregion
		#region Denominator
		/// <summary>
		/// Denominator and Numerator are decimals, held apart from the string Value and declared
		/// next to the IsFractionNumericType flag.
		/// </summary>
		decimal Denominator {get; set;}
		#endregion
		#region Numerator
		decimal Numerator {get; set;}
		#endregion
		#region Label Ops
		string DefaultLabel { get;}
		
		IList<string> Labels { get;}
		
		/// <summary>
		/// Looks up a single label by its role; LabelByRoleMap is keyed by role as well.
		/// </summary>
		string GetLabelByRole(string role);
		
		IDictionary<string, string> LabelByRoleMap {get;}
		#endregion
		#region Occurrences
		int MinOccurs { get;}
		
		int MaxOccurs { get;}
		#endregion
		#region Child Elements
		IList<DRADATIXElement> ChildElements {get;}
		
		IDictionary<string, DRADATIXElement> ChildElementsMap {get;}
		#endregion
		
		/// <summary>
		/// Takes a count and returns a list of DRADATIXElement, the same type that Occurrences
		/// lists, so each result has its own OccurrenceIndex.
		/// </summary>
		IList<DRADATIXElement> CreateOccurrences(int numOccurrences);
		
		IList<DRADATIXElement> Occurrences {get;}
		
		/// <summary>
		/// NumericValue is a settable decimal, declared beside the settable string Value.
		/// </summary>
		decimal NumericValue {get; set;}
		
		IList<DRADATIXReference> References {get;}
		
		bool IsMonetaryType {get;}
		
		bool IsEnumeratedType {get;}
		
		IList<string> EnumeratedValues {get;}
		
		string Namespace { get;
		}
		
		string NamespacePrefix { get;
		}
		
		string InstanceNamespacePrefix { get;
		}
		
		int OccurrenceIndex { get;}

		/// <summary>
		/// Reset is declared per element, alongside the document-wide Reset on DRADATIXDocument.
		/// </summary>
		void Reset();
	}

	/// <summary>
	/// An element's period type has no FOREVER value, unlike DRADATIXPeriod_PeriodType.
	/// </summary>
	public enum DRADATIXElement_PeriodType{INSTANT, DURATION};
}
