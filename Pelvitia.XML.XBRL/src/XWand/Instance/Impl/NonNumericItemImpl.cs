/*
 * Non-numeric item fact that adds an optional language value and a lazily created attribute list.
 * Equality comes in two forms. s_equals compares contexts and raw specified values, while v_equals
 * compares contexts and trimmed values. Neither looks at the language or the user attributes.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class NonNumericItemImpl : ItemImpl, NonNumericItem
    {
        
        /// <summary>
        /// 自然言語の値を設定する場合は，この attribute を設定してください．
        /// 
        /// @since 1.4.0
        /// </summary>
        private String lang = null;
        public String Language
        {
            get
            {
                return lang;
            }



            set
            {
                XBRLValidator validator = this.Validator;
                XBRLDataProperties xdProps = this.DataProperties;

                // With a validator, the value is checked as xs:language. The normalized, interned
                // form is stored only when normalization is enabled; otherwise the value is stored
                // as given, including null.
                if (validator != null)
                {
                    String normalized = validator.validate(
                            value, XBRLValidator.XML_SCHEMA_NS_URI, "language");
                    if (normalized != null && xdProps.NormalizeValueEnabled)
                    {
                        value = String.Intern(normalized);
                    }
                }
                this.lang = value;
            }
        }

        private UserAttrList m_atts = null;
        public override UserAttrList UserAttrs
        {
            get
            {

                // Once the list exists it is returned without locking. Creation happens under a
                // lock on this item and is rechecked inside it, so only one list is ever assigned.
                if (m_atts != null)
                {
                    return m_atts;
                }

                lock (this)
                {
                    if (m_atts == null)
                    {
                        m_atts = new NonNumericItemAttrListImpl(this);
                    }
                    return m_atts;
                }

            }
        }

        
        public override InstanceElementType ElementType
        {
            get
            {
                return InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM;
            }
        }


        

        public NonNumericItemImpl(Instance instance,
                ElementDecl elemDecl)
            : base(instance, elemDecl)
        {
            // The base constructor already refuses non-item declarations; this one also refuses
            // numeric item declarations.
            if (!elemDecl.ItemDecl || elemDecl.NumericItemDecl)
            {
                throw new XBRLDataException(4104, null, null);
            }
        }


        
        public override bool hasUserAttrs()
        {
            // Reading the field directly avoids creating the list just to learn that it is empty.
            if (m_atts == null)
            {
                return false;
            }
            return m_atts.Length > 0;
        }



        // implements UserElement#s_equals
        public override bool s_equals(UserElement elem)
        {
            return s_equals(elem, null);
        }


        // implements UserElement#s_equals
        public override bool s_equals(UserElement elem, IDictionary compCache)
        {
            // Only another non-numeric item can be equal.
            if (elem == null ||
                elem.ElementType != InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM)
            {

                return false;
            }

            // Contexts are compared first, with the other item's c_equals applied to this one. A
            // mismatch returns before the values are compared.
            NonNumericItem nnItem = (NonNumericItem)elem;

            // Item のチェック
            bool b = nnItem.c_equals(this, compCache);
            if (!b)
            {
                return false;
            }

            // 値のチェック
            bool sb = x_equals(nnItem.SpecifiedValue, SpecifiedValue);
            if (!sb)
            {
                return false;
            }

            return true;
        }


        // implements Item#v_equals(Item)
        public override bool v_equals(Item item)
        {
            return v_equals(item, null);
        }

        
        public override bool v_equals(Item item, IDictionary compCache)
        {
            if (item == null ||
                    item.ElementType != InstanceElementType.ELEMENT_TYPE_NON_NUMERIC_ITEM)
            {
                return false;
            }

            // Unlike s_equals, both values pass through Utils.trim before the type-aware
            // comparison. So two values that differ only in what trim removes compare equal here
            // even if s_equals reports them unequal.
            return item.c_equals(this, compCache) &&
                    x_equals(Utils.trim(item.SpecifiedValue),
                    Utils.trim(this.SpecifiedValue));
        }
    }
}
