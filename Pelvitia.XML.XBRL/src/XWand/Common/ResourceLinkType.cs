/*
 * Creates one shared instance of each resource link filter when the type is first used and
 * publishes them as static read-only fields. The sealed class re-exposes the resolving, ordering
 * and combined filters as instance properties that return those same objects.
 */
using Pelvitia.XML.XBRL.XWand.Common.Filter;
using System.Runtime.InteropServices;

namespace Pelvitia.XML.XBRL.XWand.Common
{
    [GuidAttribute("05580DAE-4706-477b-BA07-F6EAC4BC70C1")]
	public struct ResourceLink_Fields
	{
		public static readonly ResourceLinkFilter FILTER_DO_NOTHING;
		/// <summary>
		/// Default filter
		/// </summary>
		public static readonly ResourceLinkFilter FILTER_RESOLVING;
		/// <summary>
		/// Default filter for filter ordering
		/// </summary>
		public static readonly ResourceLinkFilter FILTER_ORDERING;
		/// <summary>
		/// Default filter for filter resolving and ordering
		/// </summary>
		public static readonly ResourceLinkFilter FILTER_RESOLVING_AND_ORDERING;

		/// <summary>
		/// Runs once, before first use of any field. FILTER_RESOLVING and FILTER_ORDERING must be
		/// assigned before the union filter is constructed from them, otherwise it would receive
		/// nulls.
		/// </summary>
		static ResourceLink_Fields()
		{
		    FILTER_DO_NOTHING=new DoNothingFilter();
		    FILTER_RESOLVING=new ResolvingFilter();
		    FILTER_ORDERING=new OrderingFilter();
            FILTER_RESOLVING_AND_ORDERING = new UnionFilter(FILTER_RESOLVING, FILTER_ORDERING);
		}
	}

    [GuidAttribute("DD985FE9-3A9F-4672-B268-390B8935E2E2")]
    public sealed class ResourceLinkType
    {
        /// <summary>
        /// Returns the shared static object, not a new filter per call or per instance.
        /// </summary>
        public ResourceLinkFilter FILTER_RESOLVING
        {
            get { return ResourceLink_Fields.FILTER_RESOLVING; }
        }
        public ResourceLinkFilter FILTER_ORDERING
        {
            get { return ResourceLink_Fields.FILTER_ORDERING; }
        }
        public ResourceLinkFilter FILTER_RESOLVING_AND_ORDERING
        {
            get { return ResourceLink_Fields.FILTER_RESOLVING_AND_ORDERING; }
        }
    }
}
