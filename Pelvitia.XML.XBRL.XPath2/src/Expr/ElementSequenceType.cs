/*
 * Checks an item against an element sequence type, returning it as a one-item iterator or throwing
 * a mismatch. The node needs type code 0 and the given name if one is set. When a corpus and a
 * type are both set, the node's declared type or one of its bases must equal that type.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using System;
	using Pelvitia.XML.XBRL.XPath2.DM;
    using Pelvitia.XML.XBRL.Xsc;

	internal sealed class ElementSequenceType : SequenceType
	{
        private readonly Name                m_elementName;
        private readonly SchemaCorpus        m_corpus;
        private readonly int                 m_tp;
        private readonly bool                m_nillable;

		/// <summary>
		/// No name, no corpus and type -1 means any node with type code 0 matches.
		/// </summary>
		internal ElementSequenceType()
            : this(null)
        {}

        internal ElementSequenceType(Name elementName)
            : this(elementName, null, -1, false)
		{}
        
		internal ElementSequenceType(Name elementName, SchemaCorpus corpus, int tp, bool nillable)
		{
			this.m_elementName = elementName;
            this.m_corpus = corpus;
            this.m_tp = tp;
            this.m_nillable = nillable;
		}

		internal override ItemIterator matches(Item item, ExprContext context)
		{
			if (item.IsNode())
			{
			    Node node = (Node) item;
				if (node.Type == 0)
				{
				    if(m_elementName != null)
				    {
                        Name name = node.Name;
                        if(!m_elementName.Equals(name))
                            throw new XPathExprException(XPathExprException.ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null,
                                                         item.toItemIterator(), null);
				    }

				    // If the node has no declaration, its declaration has no type, or it is nilled
				    // while nillable is false, the final throw is reached.
				    if(m_corpus != null && m_tp != -1)
				    {
				        int nodeTp = node.SchemaNode;
                        if(nodeTp != -1)
                        {
                            int nodeTypeTp = m_corpus.getTypeOfElem(nodeTp);
                            if(nodeTypeTp != -1)
                            {
                                bool bOK = m_nillable || !node.isNilled().booleanValue();
                                if(bOK)
                                {
								    if(m_corpus.isUrType(m_tp))
                                        return item.toItemIterator();
								    
								    int prevBaseTp = -1;
								    // Stops when the type is found, the chain ends at -1, or a
								    // type is its own base. For example, X with base Y, and Y with
								    // base Y, checks X then Y and stops.
								    while(nodeTypeTp != prevBaseTp && nodeTypeTp != -1)
								    {
								        if(nodeTypeTp == m_tp)
								            return item.toItemIterator();

								        prevBaseTp = nodeTypeTp;
								        nodeTypeTp = m_corpus.getBaseTypeOfType(nodeTypeTp);
								    }
                                }
                            }
                        }
				    }
				    else
				        return item.toItemIterator();
				}
			}
			throw new XPathExprException(XPathExprException.ELEMENT_SEQUENCE_TYPE_MISMATCH_ITEM_TYPE, null, item.toItemIterator(), null);
		}
	}
}
