/*
 * A static Hashtable, filled once from a flat array of key and text pairs, backs the lookup in
 * getMessage. Every XBRLDimensionMsg object shares that one table. The static constructor fills
 * the table before any instance exists, so it is complete before the first getMessage call.
 */
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension.Mes
{
	/// <summary>
	/// The messages of the dimension processor: progress messages, the descriptions of the
	/// XBRLDimensionException codes (key "prefix.LocalName", placeholders {0}... filled with the
	/// exception's parameters) and the texts of XBRLDimensionDataException.
	/// </summary>
	public class XBRLDimensionMsg
	{
		/// <summary>
		/// Written only by the static constructor and only read after that.
		/// </summary>
		private static readonly IDictionary MESSAGES = new Hashtable();

		static XBRLDimensionMsg()
		{
			// Entries alternate between key and text: each even index holds a key and the next odd
			// index holds its text. Placeholder numbers follow the order of the exception's
			// parameters, not reading order. For example, xbrldte.HypercubeDimensionSourceError
			// places the source {1} before the role {0}. The xbrldte texts describe taxonomy arcs
			// and elements, and the xbrldie texts describe instance contexts and items.
			// sche.XmlSchemaError is just {0}, so its first parameter becomes the whole message.
			string[] texts = {
				"msgProcessingDomainMembers", "Processing domain members.",
				"msgProcessingDimensions", "Processing dimensions.",
				"msgProcessingHypercubes", "Processing hypercubes.",
				"msgProcessingPrimaryItems", "Processing primary items.",
				"msgProcessingInstance", "Processing the instance.",

				"xbrldte.HypercubeElementIsNotAbstractError", "The hypercube element {0} is not abstract.",
				"xbrldte.HypercubeDimensionSourceError", "The source {1} of a hypercube-dimension arc in role {0} is not an abstract hypercube element.",
				"xbrldte.HypercubeDimensionTargetError", "The target {1} of a hypercube-dimension arc in role {0} is not an abstract dimension element.",
				"xbrldte.HasHypercubeSourceError", "The source {1} of a has-hypercube arc in role {0} is not a primary item.",
				"xbrldte.HasHypercubeTargetError", "The target {1} of a has-hypercube arc in role {0} is not an abstract hypercube element.",
				"xbrldte.HasHypercubeMissingContextElementAttributeError", "The has-hypercube arc from {1} to {2} in role {0} has no xbrldt:contextElement attribute.",
				"xbrldte.TargetRoleNotResolvedError", "The target role {0} of the arc from {2} to {3} in role {1} is not declared or not referenced.",
				"xbrldte.DRSDirectedCycleError", "The domain-member arc from {1} to {2} in role {0} makes a directed cycle.",
				"xbrldte.DimensionElementIsNotAbstractError", "The dimension element {0} is not abstract.",
				"xbrldte.OutOfDTSSchemaError", "The typed domain {0} of the dimension {1} is not in a schema of the DTS.",
				"xbrldte.TypedDomainRefError", "The element {0} has xbrldt:typedDomainRef but is not a dimension.",
				"xbrldte.TypedDimensionError", "The typed domain {0} of the dimension {1} is not a non-abstract element declaration.",
				"xbrldte.TypedDimensionURIError", "The typed domain reference {0} of the dimension {1} has no fragment identifier.",
				"xbrldte.DimensionDomainSourceError", "The source {1} of a dimension-domain arc in role {0} is not an explicit dimension.",
				"xbrldte.DimensionDomainTargetError", "The target {1} of a dimension-domain arc in role {0} is not a domain member.",
				"xbrldte.PrimaryItemPolymorphismError", "The primary item {2} is also a member of the dimension {1} in role {0}.",
				"xbrldte.DomainMemberSourceError", "The source {1} of a domain-member arc in role {0} is not a domain member.",
				"xbrldte.DomainMemberTargetError", "The target {1} of a domain-member arc in role {0} is not a domain member.",
				"xbrldte.DimensionDefaultSourceError", "The source {1} of a dimension-default arc in role {0} is not an abstract explicit dimension.",
				"xbrldte.DimensionDefaultTargetError", "The target {1} of a dimension-default arc in role {0} is not a domain member.",
				"xbrldte.TooManyDefaultMembersError", "The dimension {1} has a second default member {2} in role {0}.",

				"xbrldie.DefaultValueUsedInInstanceError", "The context {0} gives the default member of a dimension.",
				"xbrldie.PrimaryItemDimensionallyInvalidError", "The item {0} is not dimensionally valid in the context {1} (hypercube {2}).",
				"xbrldie.RepeatedDimensionInInstanceError", "The context {0} gives a dimension more than once.",
				"xbrldie.TypedMemberNotTypedDimensionError", "The context {0} has a typed member of a dimension that is not typed.",
				"xbrldie.ExplicitMemberNotExplicitDimensionError", "The context {0} has an explicit member of a dimension that is not explicit.",
				"xbrldie.ExplicitMemberUndefinedQNameError", "The context {0} has the explicit member {1}, which is not a declared element.",
				"xbrldie.IllegalTypedDimensionContentError", "The context {0} has the typed member content {1}, which is not the typed domain element.",

				"sche.XmlSchemaError", "{0}",

				"fje.ConsecutiveRelationshipNotFoundWarning", "No arc continues in the target role {0} from the arc from {2} to {3} in role {1}.",
				"fje.RoleRefElementForTargetRoleAddedWarning", "A roleRef for the target role {0} was added.",
				"fje.IllegalTypedDimensionContentError", "The context {0} has illegal typed member content.",
				"fje.InternalError", "Internal error: {0}.",
				"fje.ExceptionInErrorHandler", "The error handler threw {0}.",
				"fje.DifferentTaxonomySetsReferred", "The dimensional taxonomy and the instance refer to different taxonomy sets.",

				"LinkNotEditable", "The link cannot be edited.",
				"DuplicateDimensionItem", "The dimension item is already registered.",
				"DimensionItemReferedByHypercube", "The dimension item is referred to by a hypercube.",
				"ExplicitDimensionItemUnmatched", "The explicit dimension item does not match.",
				"HypercubeUnmatched", "The hypercube does not match.",
				"DuplicateHypercube", "The hypercube is already registered.",
				"HypercubeReferedByPrimaryItem", "The hypercube is referred to by a primary item.",
				"DomainMemberAlreadyRegistered", "The domain member is already registered.",
				"DomainMemberReferedByDimensionItem", "The domain member is referred to by a dimension item.",
				"PrimaryItemAlreadyRegistered", "The primary item is already registered.",
				"PrimaryItemUnmatched", "The primary item does not match.",
				"InvalidElement", "The element is invalid.",
				"NotExplicitDimensionItem", "The element is not an explicit dimension item.",
				"NotDomainMember", "The element is not a domain member.",
				"NotTypedDimensionItem", "The element is not a typed dimension item.",
				"NotTypedMemberElement", "The element is not a typed member element.",
				"OwnerInstancesAreNotIdentical", "The owner instances are not identical.",
				"SameIdAlreadyUsed", "The same id is already used.",
				"ReferedInformationNotFound", "The referred information was not found.",
				"ContextReferedByItem", "The context is referred to by an item.",
				"InvalidString", "The string is invalid.",
			};
			// Steps by two so each pass takes one pair. The array must have an even length;
			// otherwise texts[i + 1] runs past the end on the last pass and type initialization
			// fails.
			for (int i = 0; i < texts.Length; i += 2)
			{
				// The indexer adds or overwrites, so a key listed twice keeps its later text
				// instead of throwing as Hashtable.Add would.
				MESSAGES[texts[i]] = texts[i + 1];
			}
		}

		/// <summary>The message of the key; the key itself when it has none.</summary>
		public virtual string getMessage(string key)
		{
			// The cast holds because every stored value is a string. A missing key gives null,
			// which triggers the fallback: getMessage("InvalidString") returns "The string is
			// invalid.", and getMessage("NoSuchKey") returns "NoSuchKey". A null key throws
			// ArgumentNullException from the Hashtable.
			string message = (string)MESSAGES[key];
			return (message != null) ? message : key;
		}
	}
}
