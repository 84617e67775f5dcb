/*
 * Attribute list for non-numeric items. It keeps contextRef and xml:lang out of reach of generic
 * attribute setting while still treating contextRef as a valid attribute. Three static sets,
 * filled once by the static constructor, are consulted before falling back to the base list's
 * rules.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class NonNumericItemAttrListImpl : ItemAttrListImpl
    {

        /// <summary>
        /// Local names that cannot be set when the namespace is empty: contextRef.
        /// </summary>
        private static readonly HashSetSupport phLNSet;
        /// <summary>
        /// Local names that cannot be set in the XML namespace: lang.
        /// </summary>
        private static readonly HashSetSupport phXmlLNSet;
        /// <summary>
        /// Local names reported valid in the empty namespace regardless of the base rules:
        /// contextRef.
        /// </summary>
        private static readonly HashSetSupport okLNSet;

        public NonNumericItemAttrListImpl(NonNumericItemImpl nnItem)
            : base(nnItem)
        { }

        /// <summary>
        /// NonNumericItem の属性の中で，XWandライブラリが
        /// 操作できないもの(contextRef, xml:lang)はセット
        /// しません．
        /// </summary>
        public override bool isSettableAttribute(
                String namespaceURI,
                String localName)
        {
            // A null local name never matches here, so it falls through to the base check.
            if ((isEmpty(namespaceURI) && localName != null &&
                    phLNSet.Contains(localName)) ||
                    (XBRLStringManager.isXmlNsURI(namespaceURI) &&
                    localName != null &&
                    phXmlLNSet.Contains(localName)))
            {
                return false;
            }
            return base.isSettableAttribute(namespaceURI, localName);
        }

        /// <summary>
        /// contextRef 属性はここでは妥当なものとして知らせます．
        /// </summary>
        public override bool isValidAttribute(
                String namespaceURI,
                String localName)
        {
            // xml:lang is not in this set, so its validity is left to the base list.
            if (isEmpty(namespaceURI) && localName != null && okLNSet.Contains(localName))
            {
                // contextRef 属性はここでは妥当なものとして知らせます．
                return true;
            }
            return base.isValidAttribute(namespaceURI, localName);
        }

        static NonNumericItemAttrListImpl()
        {
            phLNSet = new HashSetSupport();
            phXmlLNSet = new HashSetSupport();
            okLNSet = new HashSetSupport();

            phLNSet.Add(XBRLWords_Fields.W_CONTEXTREF);
            phXmlLNSet.Add(XBRLWords_Fields.W_LANG);
            okLNSet.Add(XBRLWords_Fields.W_CONTEXTREF);
        }
    }
}
