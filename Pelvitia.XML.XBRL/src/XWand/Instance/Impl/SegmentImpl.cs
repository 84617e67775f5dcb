using  System;
using  System.Runtime.Serialization;
using  System.Xml;
using  Pelvitia.XML.XBRL.Support;
using  Pelvitia.XML.XBRL.XWand.Common;
using  Pelvitia.XML.XBRL.XWand.Common.Impl;
using  Pelvitia.XML.XBRL.XWand.Helper;
using  Pelvitia.XML.XBRL.XWand.Taxonomy;
using  Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using  Pelvitia.XML.XBRL.XWand.Util;

namespace  Pelvitia.XML.XBRL.XWand.Instance.Impl
{

    /// <summary>
    /// <para>
    /// SegmentImpl is object of concrete class Segment. <br/>
    /// Segment element is used in context. Please see details in below: <br/>
    /// http://www.xbrl.org/specification/revision-history/ArchiveV21Errata.htm#8.3.4_Segment
    /// </para>
    /// <para>
    /// A context using the xbrli:segment element is considered equivalent to 
    /// another context with no segment information if they are reporting for the 
    /// same entity and time period, and all other aspects are identical.
    /// </para>
    /// </summary>
    /// <seealso cref="ContextImpl"/>
    /// <seealso cref="PeriodImpl"/>
    /// <seealso cref="SSBase"/>
    /// <seealso cref="Segment"/>
    /// <seealso cref="SSBase"/>
    /// <version> Prototype JavaAPI for XBRL 0.81a </version>
    [Serializable]
    public sealed class SegmentImpl : SSBase, Segment, ISerializable
    {
        /// <summary>
        /// XmlDocumentFragment is not serializable; it travels as the buf byte array instead.
        /// </summary>
        [NonSerialized]
        private XmlDocumentFragment segmentElems;
        private sbyte[] buf;
        /// <summary>
        /// <para>
        /// Returns segment elements specified in the segment element.
        /// </para>
        /// </summary>
        /// <returns>
        /// The value of segment elements specified in the segment element
        /// (Do not include segment element).
        /// </returns>
        /// <seealso cref="setSegmentElements(XmlDocumentFragment)" />
        /// <seealso cref="XmlDocumentFragment" />
        /// <seealso cref="XmlDocumentFragment" />
        public XmlDocumentFragment SegmentElements
        {
            get
            {
                return segmentElems;
            }
            set
            {
                if (value != null)
                {
                    // <context id="example">:
                    //   <entity>:
                    //     <identifier scheme="http://www.example.com">example</identifier>
                    //     <segment>:
                    //       <segh:myExampleAB xmlns:segh="http://www.example.com/exampleab2005-06-28">
                    //         <segh:c>val1</segh:c>
                    //         <segh:d>val2</segh:d>
                    //       </segh:myExampleAB>
                    //       <segi:myExampleXYZ xmlns:segi="http://www.example.com/examplexyz2005-06-18">
                    //         <segi:a>val3</segi:a>
                    //       </segi:myExampleXYZ>
                    checkNamespace(value);
                    // The namespace check runs before the content and schema checks. A null value
                    // skips every check and clears the segment.
                    checkChildren(value);
                }
                this.segmentElems = value;
            }
        }

        //----------------------------------------------------------
        // Private or protected methods
        //----------------------------------------------------------

        protected internal override string LocalName
        {
            get
            {
                return XBRLWords_Fields.W_SEGMENT;
            }

        }


        //----------------------------------------------------------
        // Constructors
        //----------------------------------------------------------

        public SegmentImpl(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps) : base(instance, validator, xdProps)
        {
        }

        protected internal override void checkChildren(XmlDocumentFragment node)
        {
            base.checkChildren(node);

            TaxonomySetImpl taxonomySet = instance.TaxonomySet is TaxonomySetImpl ? (TaxonomySetImpl)instance.TaxonomySet : null;
            // Schema validation is skipped without a validator, when the taxonomy set is not a
            // TaxonomySetImpl, or when it has been modified.
            if (m_validator != null && taxonomySet != null && !taxonomySet.isModified())
            {
                ValidationUtils.validateSegment(instance, node, m_validator);
            }
        }
        //----------------------------------------------------------
        // Public methods
        //----------------------------------------------------------

        public bool s_equals(Segment segment)
        {
            if (segment == null)
            {
                return false;
            }

            return XBRLUtils.s_equals(instance, segment.SegmentElements, this.SegmentElements, ExiElementMap, m_validator);
        }

        public void GetObjectData(SerializationInfo stream, StreamingContext context)
        {
            if (segmentElems != null)
            {
                XMLUtils.NodeTypeResolver resolver = (m_validator == null) ? null : new NodeTypeResolverImpl(m_validator);
                // The fragment is stored in buf just before the default field write and cleared
                // afterwards, so buf holds data only during serialization.
                sbyte[] buf = XMLUtils.convertDocumentFragmentToByteArray(segmentElems, resolver);
                this.buf = buf;
            }
            Support.Support.DefaultWriteObject(stream, context, this);
            this.buf = null;
        }

        /// <summary>
        /// The base receives nulls here, and the default read then fills in instance and the other
        /// fields.
        /// </summary>
        private SegmentImpl(SerializationInfo stream, StreamingContext context) : base(null, null, null) //Dummy
        {
            Support.Support.DefaultReadObject(stream, context, this);
            if (buf != null)
            {
                // The fragment is rebuilt in the instance's empty document, so instance must
                // already be restored by the default read.
                XmlDocument doc = ((InstanceImpl)instance).EmptyDocument;
                this.segmentElems = XMLUtils.convertByteArrayToDocumentFragment(doc, buf);
            }
            buf = null;
        }

        internal SegmentImpl() : base(null, null, null) //Dummy
        {
        }

        /// <summary>
        /// <para>
        /// Gets or sets the segment elements as XML text.
        /// </para>
        /// </summary>
        /// <returns>
        /// The XML text of the segment elements, or null if none are specified.
        /// </returns>
        public string SegmentElementsAsXmlText
        {
            get
            {
                if (SegmentElements == null)
                {
                    return null;
                }
                return SegmentElements.OuterXml;
            }
            set
            {
                if (value == null)
                {
                    SegmentElements = null;
                }
                else
                {
                    // The XML text is parsed into a fragment, then passes through the same checks
                    // as a direct assignment.
                    SegmentElements = XMLUtils.getDocumentFragment(value);
                }
            }
        }
    }
}
