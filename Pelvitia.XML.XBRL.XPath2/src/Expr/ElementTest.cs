/*
 * A node-test pattern for elements that answers true or false instead of throwing. It accepts
 * nodes of type code 0 with the given name, or any name when the name is null. When a type is set,
 * the node's schema type or one of its base types must equal it, within the same corpus.
 */
namespace Pelvitia.XML.XBRL.XPath2.Expr
{
	using Pelvitia.XML.XBRL.XPath2.DM;
    using Pelvitia.XML.XBRL.Xsc;

	internal class ElementTest : PathPatternBase
	{
		internal override Name MatchName
		{
			get
			{
				return name;
			}
		}
		internal override byte MatchNodeType
		{
			get
			{
				return 0;
			}
		}
		private readonly Name                name;
        private readonly SchemaCorpus        corpus;
        private readonly int                 tp;
        private readonly bool                acceptNilled;

        internal ElementTest()
            : this(null)
        {}

		/// <summary>
		/// With only a name, the type is -1, so the test is by name alone and nilled state is never
		/// checked.
		/// </summary>
		internal ElementTest(Name name)
            : this(name, null, -1, true)
		{}
        
		internal ElementTest(Name name, SchemaCorpus corpus, int tp, bool acceptNilled)
		{
            this.name = name;
            this.corpus = corpus;
            this.tp = tp;
            this.acceptNilled = acceptNilled;
		}

        public override AtomicBooleanValue matches(Item item, ExprContext context)
		{
            // test node type
			if (!item.IsNode() || ((Node) item).Type != 0)
				return AtomicBooleanValue.FALSE;
			if (name != null && !name.Equals(((Node) item).Name))
				return AtomicBooleanValue.FALSE;
			if (tp == -1)
                return AtomicBooleanValue.TRUE;

            Node node = (Node) item;
            if(acceptNilled || !node.isNilled().booleanValue())
            {
                if(corpus == node.SchemaCorpus)
                {
                    int nodeTp;
                    // Prefers the node's own type and falls back to the type of its element
                    // declaration. If both are missing, the loop below never runs and the result
                    // is false.
                    if((nodeTp = node.SchemaTypeNode) == -1)
                    {
                        int nodeSchemaNode;
                        if((nodeSchemaNode = node.SchemaNode) != -1)
                            nodeTp = node.SchemaCorpus.getTypeOfElem(nodeSchemaNode);
                    }
				
                    int prevBaseTp = -1;
                    while(nodeTp != -1 && prevBaseTp != nodeTp)
                    {
                        if(tp == nodeTp)
                            return AtomicBooleanValue.TRUE;
				    
                        prevBaseTp = nodeTp;
                        nodeTp = node.SchemaCorpus.getBaseTypeOfType(nodeTp);
                    }
                }
            }
			return AtomicBooleanValue.FALSE;
		}
	}
}
