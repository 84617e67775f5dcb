using  System;
using  System.Collections;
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
    /// User Defined Tuple Class
    /// </summary>
    [Serializable]
    public sealed class TupleImpl : UserElementImpl, Tuple
    {
        // Fields defined in TupleImpl.
        // The field for the collection of user defined attributes.
        private UserAttrList m_atts;
        //---- implementation of Tuple Interface -----

        /// <summary>
        /// Returns a list of element declarations that can be added as child element.
        /// </summary>
        /// <returns>
        /// A list of element declarations.
        /// </returns>
        /// <seealso cref="Tuple#AddCandChildren()" />
        /// <seealso cref="InstanceElement" />
        /// <seealso cref="#getCandChildrenFromTaxonomySet()" />
        //----------------------------------------------------------
        public  ElementDeclList CandChildren
        {
            get
            {
                // Collects declarations only from the tuple's own schema and the schemas it
                // includes or derives from; each one is kept only if canAddAsChild accepts it.
                Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.ElementDeclListImpl ret = new Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.ElementDeclListImpl();
                IEnumerator itr = AllElementDecls;
                while (itr.MoveNext())
                {
                    ElementDecl ed = (ElementDecl)itr.Current;
                    if (canAddAsChild(ed))
                    {
                        ret.add(ed);
                    }
                }
                return ret;
            }

        }

        /// <summary>
        /// Returns a list of element declarations that can be added as
        /// child element. This method uses taxonomy set to gather the results.
        /// </summary>
        /// <returns>
        /// A list of element declarations.
        /// </returns>
        /// <seealso cref="Tuple#AddCandChildrenFromTaxonomySet()" />
        /// <seealso cref="InstanceElement#getCandChildrenFromTaxonomySet()" />
        /// <seealso cref="#getCandChildren()" />
        //----------------------------------------------------------
        public ElementDeclList CandChildrenFromTaxonomySet
        {
            get
            {
                // Like CandChildren, but collects from every primary schema of the taxonomy set.
                Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.ElementDeclListImpl ret = new Pelvitia.XML.XBRL.XWand.Taxonomy.Impl.ElementDeclListImpl();
                IEnumerator itr = AllElementDeclsFromTaxonomySet;
                while (itr.MoveNext())
                {
                    ElementDecl ed = (ElementDecl)itr.Current;
                    if (canAddAsChild(ed))
                    {
                        ret.add(ed);
                    }
                }
                return ret;
            }

        }
        private IEnumerator AllElementDecls
        {
            get
            {
                ArrayList elemDecls = new ArrayList();
                XMLSchema schema = ElementDecl.OwnerXMLSchema;
                addElementDecls(schema, elemDecls, new ArrayList());
                return elemDecls.GetEnumerator();
            }

        }

        private IEnumerator AllElementDeclsFromTaxonomySet
        {
            get
            {
                ArrayList elemDecls = new ArrayList();
                TaxonomySet ts = ElementDecl.OwnerXMLSchema.OwnerTaxonomySet;
                Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentList primarySchemas = ts.PrimarySchemas;
                for (int i = 0, n = primarySchemas.size(); i < n; i++)
                {
                    XMLSchema schema = (XMLSchema)primarySchemas.get(i);
                    // Each primary schema starts a new path list; elemDecls is shared, so a
                    // declaration reached from two schemas is listed once.
                    addElementDecls(schema, elemDecls, new ArrayList());
                }
                return elemDecls.GetEnumerator();
            }

        }
        public override UserAttrList UserAttrs
        {
            get
            {
                // Double-checked lazy creation: the unlocked read returns quickly once the list
                // exists, and the lock makes sure only one list is ever created.
                if (m_atts != null)
                {
                    //no lock
                    return m_atts;
                }
                lock (this)
                {
                    if (m_atts == null)
                    {
                        m_atts = new TupleAttrListImpl(this);
                    }
                    return m_atts;
                }
            }

        }
        public override InstanceElementType ElementType
        {
            get
            {
                return InstanceElementType.ELEMENT_TYPE_TUPLE;
            }

        }

        //----------------------------------------------------------
        // Constructors
        //----------------------------------------------------------
        /// <exception cref="XBRLDataException">
        ///         if the property of the element declaration is not tuple.
        /// </exception>
        /// <seealso cref="UserElementImpl#UserElementImpl(Instance, ElementDecl)" />
        public TupleImpl(Instance instance, ElementDecl elemDecl) : base(instance, elemDecl)
        {
            // D-0132:Definition of tuple element.STARTS
            if (!elemDecl.TupleDecl)
            {
                System.String schemaNs = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
                System.String name = elemDecl.Name;
                throw new XBRLDataException(ErrorInfo.EXP_4129, new System.String[] { schemaNs, name }, null);
            }
            // D-0132:Definition of tuple element.ENDS
        }


        /// <summary>
        /// Checks validation about the child element (library internal method).
        /// </summary>
        /// <param name="child">
        ///        Adding child.
        /// </param>
        /// <exception cref="XBRLDataException">
        ///         if the element is not an item or a tuple.
        /// </exception>
        /// <exception cref="XBRLIllegalStateException">
        ///         if this element has a nil attribute.
        /// </exception>
        /// <seealso cref="UserElementImpl#checkChild(InstanceElement)" />
        /// <seealso cref="#AddChildren(InstanceElement)" />
        //----------------------------------------------------------
        protected internal override void checkChild(InstanceElement child)
        {
            // Only items and tuples may be children, and a nil tuple accepts no children at all.
            if (!(child.ElementType == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM || child.ElementType == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM || child.ElementType == InstanceElementType.ELEMENT_TYPE_TUPLE))
            {
                throw new XBRLDataException(ErrorInfo.EXP_4103, null, null);
            }
            if (Nil)
            {
                String[] param = null;
                throw new XBRLIllegalStateException(ErrorInfo.EXP_4160, param);
            }
        }

        /// <summary>
        /// <para>
        /// This method checks whether the given element declaration can be added
        /// as child element or not.
        /// </para>
        /// <para>
        /// This method checks uniqueness of the output child element.
        /// </para>
        /// </summary>
        /// <param name="candChildElemDecl">
        ///        An element declaration of the adding child.
        /// </param>
        /// <returns>
        /// true; if the given element declaration can be added as child element
        /// </returns>
        /// <exception cref="NullReferenceException">if the element declaration is null</exception>
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Tuple#canAddAsChild(ElementDecl)" />
        //----------------------------------------------------------
        public bool canAddAsChild(ElementDecl candChildElemDecl)
        {
            if (candChildElemDecl == null)
            {
                throw new System.NullReferenceException();
            }
            XBRLValidator validator = Validator;
            // With no validator every candidate is accepted.
            if (validator == null)
            {
                return true;
            }
            return validator.canAddAsChild(this, candChildElemDecl);
        }

        /// <summary>
        /// <para>
        /// This method checks whether the tuple has all of its required child
        /// tuples and items.
        /// </para>
        /// </summary>
        /// <returns>
        /// true; if the tuple has all of its required child tuples and items.
        /// </returns>
        public bool hasAllRequiredChildren()
        {
            XBRLValidator validator = Validator;
            if (validator == null)
            {
                return true;
            }
            // Passing a null declaration asks the validator about completeness rather than about a
            // candidate child.
            return validator.canAddAsChild(this, null);
        }

        /// <summary>
        /// <para>
        /// This method validates the instance element itself and all of its descendant elements.
        /// </para>
        /// <para>
        /// This method returns the list of the invalid elements.
        /// </para>
        /// </summary>
        /// <returns>
        /// A list of invalid elements.
        /// </returns>
        public InstanceElementList validateChildren()
        {
            XBRLValidator validator = Validator;
            if (validator == null)
            {
                return InstanceElementImpl.EMPTY_INSTANCE_ELEMENT_LIST;
            }
            return validator.validateChildren(this);
        }

        //----------------------------------------------------------
        // Private methods
        //----------------------------------------------------------
        private void addElementDecls(XMLSchema schema, ArrayList elemDeclList, ArrayList path)
        {
            // path holds the schemas on the current recursion chain, which prevents cycles among
            // includes and bases. A schema reached again by a separate branch is walked again, but
            // the Contains check keeps duplicate declarations out.
            if (path.Contains(schema))
            {
                // in case of infinite loop.
                return ;
            }
            path.Add(schema);

            try
            {
                {
                    ElementDeclList eds = schema.ElementDecls;
                    int i = 0, n = eds.size();
                    for (; i < n; i++)
                    {
                        ElementDecl ed = eds.get(i);
                        if (!elemDeclList.Contains(ed))
                        {
                            elemDeclList.Add(ed);
                        }
                    }
                }
                {
                    Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentList includedSchemas = schema.IncludedSchemas;
                    int i = 0, n = includedSchemas.size();
                    for (; i < n; i++)
                    {
                        XMLSchema included = (XMLSchema)includedSchemas.get(i);
                        addElementDecls(included, elemDeclList, path);
                    }
                }
                {
                    Pelvitia.XML.XBRL.XWand.Common.XBRLDocumentList baseSchemas = schema.BaseSchemas;
                    int i = 0, n = baseSchemas.size();
                    for (; i < n; i++)
                    {
                        XMLSchema baseSchema = (XMLSchema)baseSchemas.get(i);
                        addElementDecls(baseSchema, elemDeclList, path);
                    }
                }
            }
            finally
            {
                // The schema is popped from the chain even when an exception is thrown, so sibling
                // branches see the correct path.
                Support.Support.StackPop(path);
            }
        }

        /// <summary>
        /// Determines existence of user defined attributes, calling UserAttrs.size()
        /// method.
        /// </summary>
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.UserAttrList#size()" />
        /// <seealso cref="Pelvitia.XML.XBRL.XWand.Common.UserAttrListImpl#getTupleAttrs()" />
        public override bool hasUserAttrs()
        {
            // Reads the field directly so that a query does not create an empty attribute list.
            if (m_atts == null)
            {
                return false;
            }
            return m_atts.Length > 0;
        }
        //----------------------------------------------------------
        // Implementation of UserElement interface
        //----------------------------------------------------------
        /// <summary>
        /// Compares user elements.
        /// User elements are equals if and if only the both objects are tuple and
        /// two children tuples are equals.
        /// </summary>
        /// <param name="elem">
        ///        The compared instance element.
        /// </param>
        /// <returns>
        /// The result of comparing; true/false.
        /// </returns>
        /// <seealso cref="UserElement#s_equals(UserElement)" />
        //----------------------------------------------------------
        public override bool s_equals(UserElement elem)
        {
            return s_equals(elem, null);
        }

        public override bool s_equals(UserElement elem, IDictionary compCache)
        {

            if (elem == null || elem.ElementType != InstanceElementType.ELEMENT_TYPE_TUPLE)
            {
                return false;
            }

            Tuple t = (Tuple)elem;
            InstanceElementListImpl children = (InstanceElementListImpl)t.Children;
            InstanceElementListImpl tchildren = (InstanceElementListImpl)this.Children;

            bool result = true;
            // The argument's children are compared against this tuple's children.
            result &= children.s_equals(tchildren, compCache);
            return result;
        }

        /// <summary>
        /// Matches children one to one, in any order: each child of this tuple must consume a
        /// distinct, not yet matched child of the other tuple with the same declaration. Casting
        /// elem to Tuple throws for a non-tuple argument.
        /// </summary>
        public override bool isDuplicate_NPE(UserElement elem, IDictionary compCache)
        {
            Tuple other = (Tuple)elem;
            InstanceElementList me_children = this.Children;
            InstanceElementList ot_children = other.Children;

            // Lists of different lengths can never pair up one to one.
            if (me_children.size() != ot_children.size())
            {
                return false;
            }

            ArrayList remainder = new ArrayList();
            {
                int i = 0, n = ot_children.size();
                for (; i < n; i++)
                {
                    remainder.Add(ot_children.get(i));
                }
            }

            {
                int i = 0, n = me_children.size();
                for (; i < n; i++)
                {
                    InstanceElement me_child = me_children.get(i);
                    InstanceElementType me_child_type = me_child.ElementType;

                    // Search other's child corresponding to me_child.
                    bool found = false;
                    {
                        int j = 0, m = remainder.Count;
                        for (; j < m; j++)
                        {
                            InstanceElement ot_child = (InstanceElement)remainder[j];
                            InstanceElementType ot_child_type = ot_child.ElementType;
                            if (me_child_type == InstanceElementType.ELEMENT_TYPE_TUPLE && ot_child_type == InstanceElementType.ELEMENT_TYPE_TUPLE)
                            {
                                TupleImpl mt = (TupleImpl)me_child;
                                TupleImpl ot = (TupleImpl)ot_child;
                                // Tuples are compared recursively, and an element is never matched
                                // with itself.
                                if (!ReferenceEquals(mt, ot) && ReferenceEquals(mt.ElementDecl, ot.ElementDecl) && mt.isDuplicate_NPE(ot, compCache))
                                {
                                    remainder.RemoveAt(j);
                                    found = true;
                                    break;
                                }
                            }
                            else if ((me_child_type == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM && ot_child_type == InstanceElementType.ELEMENT_TYPE_NUMERIC_ITEM) || (me_child_type == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM && ot_child_type == InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM))
                            {
                                ItemImpl mi = (ItemImpl)me_child;
                                ItemImpl oi = (ItemImpl)ot_child;
                                // Items must be equal in value and also duplicates; the value
                                // check comes first.
                                if (!ReferenceEquals(mi, oi) && ReferenceEquals(mi.ElementDecl, oi.ElementDecl) && mi.v_equals(oi, compCache) && mi.isDuplicate_NPE(oi, compCache))
                                {
                                    remainder.RemoveAt(j);
                                    found = true;
                                    break;
                                }
                            }
                            else
                            {
                                // A pair with a mismatched kind (tuple against item, or numeric
                                // against non-numeric) is skipped, and the search moves on to the
                                // next candidate.
                                continue;
                            }
                        }
                    }
                    // A child with no counterpart in the remainder means the tuples are not
                    // duplicates.
                    if (!found)
                    {
                        return false;
                    }
                }
            }


            return true;
        }
        protected internal override InstanceElementList createInstanceElementList()
        {
            return new InstanceElementListImpl();
        }
    }
}
