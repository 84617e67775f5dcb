using System;
using Pelvitia.XML.XBRL.Dimension;
using Pelvitia.XML.XBRL.Dimension.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Common;

namespace Pelvitia.XML.XBRL.Dimension.Taxonomy.Impl
{

    /// <summary>
    /// HasHypercubeRelationshipImpl
    /// </summary>
    public class HasHypercubeRelationshipImpl : HasHypercubeRelationship, ArcroleHolder
    {
        private PrimaryItem primaryItem;
        private Hypercube hypercube;
        private HasHypercubeRelationshipType type;
        private ContextElementType contextElement;
        private bool closed;
		private UserAttrList attrs;

        /// <summary>
        /// Accessor for Hypercube property.
        /// </summary>
        public virtual Hypercube Hypercube
		{
			get
			{
				return hypercube;
			}
		}
        
        /// <summary>
        /// Accessor for TargetRole
        /// </summary>
        public virtual string TargetRole
		{
			get
			{
				if (attrs == null)
				{
					return null;
				}
				// Null when no arc attributes were given, as with the short constructor, or when
				// targetRole is absent.
				return attrs.getValue("http://xbrl.org/2005/xbrldt", "targetRole");
			}
		}

        /// <summary>
        /// method returns User attribute list of the arc.
        /// </summary>
        public virtual UserAttrList UserAttrList
		{
			get
			{
				return attrs;
			}
		}

        /// <summary>
        /// Accessor for Arcrole property.
        /// </summary>
        public virtual string Arcrole
        {
            get
            {
                // Only the two has-hypercube kinds map to an arcrole; any other type gives null.
                if (Type == HasHypercubeRelationshipType.ALL)
                {
                    return "http://xbrl.org/int/dim/arcrole/all";
                }
                if (Type == HasHypercubeRelationshipType.NOT_ALL)
                {
                    return "http://xbrl.org/int/dim/arcrole/notAll";
                }
                return null;
            }
        }

        /// <summary>
        /// Accessor for PrimaryItem property.
        /// </summary>
        public virtual PrimaryItem PrimaryItem
		{
			get
			{
				return primaryItem;
			}
			
		}

        // Constructor.
        public HasHypercubeRelationshipImpl(PrimaryItem primaryItem, Hypercube hypercube)
        {
			this.primaryItem = primaryItem;
			this.hypercube = hypercube;
			// The short constructor defaults to an open all relationship on the segment.
			contextElement = ContextElementType.SEGMENT;
			closed = false;
			type = HasHypercubeRelationshipType.ALL;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="primaryItem">Primary Item.</param>
        /// <param name="hypercube">Hypercube.</param>
        /// <param name="type">Hypercube Type.</param>
        /// <param name="ctxElemType">Context Element Type.</param>
        /// <param name="closed">Closed.</param>
        /// <param name="summable">Summable.</param>
        /// <param name="attrs">attributes related to the arc</param>
        public HasHypercubeRelationshipImpl(PrimaryItem primaryItem, Hypercube hypercube, 
                                                HasHypercubeRelationshipType type, 
                                                     ContextElementType ctxElemType, bool closed, 
                                                     bool summable, UserAttrList attrs)
        {
			// The summable argument is accepted but not kept, so it has no effect on the object.
			this.primaryItem = primaryItem;
			this.hypercube = hypercube;
			this.contextElement = ctxElemType;
			this.closed = closed;
			this.type = type;
			this.attrs = attrs;
        }

        /// <summary>
        /// Accessor for Type property.
        /// </summary>
        public virtual HasHypercubeRelationshipType Type
		{
			get
			{
				return type;
			}
		}
        

        /// <summary>
        /// Accessor for ContextElement property.
        /// </summary>
        public virtual ContextElementType ContextElement
		{
			get
			{
				return contextElement;
			}
		}
        

        /// <summary>
        /// Accessor for Closed property.
        /// </summary>
        public virtual bool Closed
		{
			get
			{
				return closed;
			}			
		}
    }
}
