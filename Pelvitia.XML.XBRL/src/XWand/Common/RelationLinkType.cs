/*
 * Builds one shared instance of each relation link filter in a static constructor and exposes them
 * through a sealed class whose properties return those same objects. Every caller of either type
 * therefore gets identical filter instances. The combined filter wraps the existing resolving and
 * ordering instances rather than new copies.
 */
using Pelvitia.XML.XBRL.XWand.Common.Filter;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.XWand.Common
{
    [Guid("A203F8AD-0D17-4e8a-B09B-6342BC79BFB4")]
	public struct RelationLink_Fields
	{
        public static readonly RelationLinkFilter FILTER_DO_NOTHING;
		public static readonly RelationLinkFilter FILTER_RESOLVING;
		/// <summary>
		/// Default filter for filter ordering
		/// </summary>
		public static readonly RelationLinkFilter FILTER_ORDERING;
		/// <summary>
		/// Default filter for filter resolving and ordering
		/// </summary>
		public static readonly RelationLinkFilter FILTER_RESOLVING_AND_ORDERING;

		/// <summary>
		/// Runs once, before any of these fields is first read. The union filter is built last
		/// because it takes the two filters assigned just above it, and those would still be null
		/// if the order were swapped.
		/// </summary>
		static RelationLink_Fields()
		{
		    FILTER_DO_NOTHING = new DoNothingFilter ();
		    FILTER_RESOLVING = new ResolvingFilter ();
		    FILTER_ORDERING = new OrderingFilter ();
            FILTER_RESOLVING_AND_ORDERING = new UnionFilter(FILTER_RESOLVING, FILTER_ORDERING);
		}
	}

    [GuidAttribute("A20061BC-9551-4391-97CE-9B3F7932684D")]
    public sealed class RelationLinkType
    {
        public RelationLinkFilter FILTER_RESOLVING
        {
            get { return RelationLink_Fields.FILTER_RESOLVING; }
        }
        public RelationLinkFilter FILTER_ORDERING
        {
            get { return RelationLink_Fields.FILTER_ORDERING; }
        }
        public RelationLinkFilter FILTER_RESOLVING_AND_ORDERING
        {
            get { return RelationLink_Fields.FILTER_RESOLVING_AND_ORDERING; }
        }
        /// <summary>
        /// Each property returns the shared static instance, so two RelationLinkType objects hand
        /// out the same filter.
        /// </summary>
        public RelationLinkFilter FILTER_DO_NOTHING
        {
            get { return RelationLink_Fields.FILTER_DO_NOTHING; }
        }
    }
}
