using  System;
using  System.Xml;
using  System.Runtime.Serialization;
using  Pelvitia.XML.XBRL.Support;
using  Pelvitia.XML.XBRL.XWand.Common;
using  Pelvitia.XML.XBRL.XWand.Common.Impl;
using  Pelvitia.XML.XBRL.XWand.Helper;
using  Pelvitia.XML.XBRL.XWand.Taxonomy.Impl;
using  Pelvitia.XML.XBRL.XWand.Taxonomy;
using  Pelvitia.XML.XBRL.XWand.Util;

namespace  Pelvitia.XML.XBRL.XWand.Instance.Impl
{

    /// <summary>
    /// <para>
    /// ScenarioImpl is object of concrete class Scenario.
    /// </para>
    /// <para>
    /// Scenario elements are located on context part.
    /// Please see details in below:
    /// http://www.xbrl.org/specification/revision-history/ArchiveV21Errata.htm#8.3.5_Scenario
    /// </para>
    /// <para>
    /// THIS SPECIFICATION SPECIFIES NEITHER SEMANTICS NOR CONSTRAINTS ON THE MEANING AND USAGE OF THE SCENARIO. SCENARIO INFORMATION MUST BE UNDERSTOOD BY THE RECEIVING APPLICATION.
    /// </para>
    /// </summary>
    /// <seealso cref="ContextImpl"/>
    /// <seealso cref="SegmentImpl"/>
    /// <seealso cref="SSBase"/>
    /// <seealso cref="Scenario"/>
    /// <seealso cref="SSBase"/>
    /// <version> Prototype JavaAPI for XBRL 0.81a </version>
    [Serializable]
    public sealed class ScenarioImpl : SSBase, Scenario, ISerializable
    {
        /// <summary>
        /// XmlDocumentFragment is not serializable; it travels as the buf byte array instead.
        /// </summary>
        [NonSerialized]
        private XmlDocumentFragment scenarioElems;
        private sbyte[] buf;
        /// <summary>
        /// <para>
        /// Returns scenario elements specified in the scenario element.
        /// </para>
        /// </summary>
        /// <returns>
        /// The value of scenario elements specified in the scenario element
        /// (Do not include scenario element).
        /// </returns>
        /// <seealso cref="setScenarioElements(XmlDocumentFragment)" />
        /// <seealso cref="XmlDocumentFragment" />
        /// <seealso cref="XmlDocumentFragment" />
        public XmlDocumentFragment ScenarioElements
        {
            get
            {
                return scenarioElems;
            }
            set
            {
                if (value != null)
                {
                    // <context id="example">:
                    //   <entity>:
                    //   <period>:
                    //   <scenario>:
                    //     <segh:myExampleAB xmlns:segh="http://www.example.com/exampleab2005-06-28">
                    //       <segh:c>val1</segh:c>
                    //       <segh:d>val2</segh:d>
                    //     </segh:myExampleAB>
                    //     <segi:myExampleXYZ xmlns:segi="http://www.example.com/examplexyz2005-06-18">
                    //       <segi:c>val2</segi:c>
                    //       <segi:d>val3</segi:d>
                    //     </segi:myExampleXYZ>
                    checkNamespace(value);
                    // The namespace check runs before the content and schema checks. A null value
                    // skips every check and clears the scenario.
                    checkChildren(value);
                }
                this.scenarioElems = value;
            }

        }

        //----------------------------------------------------------
        // Private or protected methods
        //----------------------------------------------------------

        protected internal override string LocalName
        {
            get
            {
                return XBRLWords_Fields.W_SCENARIO;
            }

        }


        //----------------------------------------------------------
        // Constructors
        //----------------------------------------------------------
        public ScenarioImpl(Instance instance, XBRLValidator validator, XBRLDataProperties xdProps) : base(instance, validator, xdProps)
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
                ValidationUtils.validateScenario(instance, node, m_validator);
            }
        }

        public bool s_equals(Scenario scenario)
        {
            if (scenario == null)
            {
                return false;
            }

            // The argument's elements are passed first and this scenario's elements second.
            return XBRLUtils.s_equals(instance, scenario.ScenarioElements, this.ScenarioElements, ExiElementMap, m_validator);
        }

        public void GetObjectData(SerializationInfo stream, StreamingContext context)
        {
            if (scenarioElems != null)
            {
                XMLUtils.NodeTypeResolver resolver = (m_validator == null) ? null : new NodeTypeResolverImpl(m_validator);
                // The fragment is stored in buf just before the default field write and cleared
                // afterwards, so buf holds data only during serialization.
                sbyte[] buf = XMLUtils.convertDocumentFragmentToByteArray(scenarioElems, resolver);
                this.buf = buf;
            }
            Support.Support.DefaultWriteObject(stream, context, this);
            this.buf = null;
        }

        /// <summary>
        /// The base receives nulls here, and the default read then fills in instance and the other
        /// fields.
        /// </summary>
        private ScenarioImpl(SerializationInfo stream, StreamingContext context) : base(null, null, null) //Dummy
        {
            Support.Support.DefaultReadObject(stream, context, this);
            if (buf != null)
            {
                // The fragment is rebuilt in the instance's empty document, so instance must
                // already be restored by the default read.
                XmlDocument doc = ((InstanceImpl)instance).EmptyDocument;
                this.scenarioElems = XMLUtils.convertByteArrayToDocumentFragment(doc, buf);
            }
            buf = null;
        }
        internal ScenarioImpl() : base(null, null, null) //Dummy
        {
        }

        //----------------------------------------------------------
        // Public methods
        //----------------------------------------------------------
        /// <summary>
        /// <para>
        /// Gets or sets the scenario elements as XML text.
        /// </para>
        /// </summary>
        /// <returns>
        /// The XML text of the scenario elements, or null if none are specified.
        /// </returns>
        public string ScenarioElementsAsXmlText
        {
            get
            {
                if (ScenarioElements == null)
                {
                    return null;
                }
                return ScenarioElements.OuterXml;
            }
            set
            {
                if (value == null)
                {
                    ScenarioElements = null;
                }
                else
                {
                    // The XML text is parsed into a fragment, then passes through the same checks
                    // as a direct assignment.
                    ScenarioElements = XMLUtils.getDocumentFragment(value);
                }
            }
        }
    }
}
