/*
 * Attribute list for numeric items that reserves contextRef, unitRef, precision and decimals in
 * the empty namespace. Those four names cannot be set through the generic attribute API but are
 * reported valid without consulting the base rules. Any other name falls back to the base list.
 */
using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Helper;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class NumericItemAttrListImpl : ItemAttrListImpl
    {
        /// <summary>
        /// Names that cannot be set when the namespace is empty, added by the static constructor.
        /// </summary>
        private static readonly HashSetSupport phLNSet;
        /// <summary>
        /// Names reported valid when the namespace is empty. It holds the same four names as
        /// phLNSet.
        /// </summary>
        private static readonly HashSetSupport okLNSet;

        public NumericItemAttrListImpl(NumericItemImpl nItem)
            : base(nItem)
        { }

        /// <summary>
        /// NumericItem の属性の中で，XWandライブラリが
        /// 操作できないもの(contextRef, unitRef, precision, decimals)は
        /// セットしません．
        /// </summary>
        public override bool isSettableAttribute(
                String namespaceURI,
                String localName)
        {
            // A null local name skips the reserved check and goes straight to the base list.
            if (isEmpty(namespaceURI) && localName != null &&
                    phLNSet.Contains(localName))
            {
                return false;
            }
            return base.isSettableAttribute(namespaceURI, localName);
        }

        /// <summary>
        /// contextRef, unitRef, precision, decimals 属性は
        /// ここでは妥当なものとして知らせます．
        /// </summary>
        public override bool isValidAttribute(
                String namespaceURI,
                String localName)
        {
            if (isEmpty(namespaceURI) && localName != null && okLNSet.Contains(localName))
            {
                // contextRef, unitRef, precision, decimals 属性はここでは妥当なものとして知らせます．
                return true;
            }
            return base.isValidAttribute(namespaceURI, localName);
        }

        static NumericItemAttrListImpl()
        {
            phLNSet = new HashSetSupport();
            okLNSet = new HashSetSupport();

            phLNSet.Add(XBRLWords_Fields.W_CONTEXTREF);
            phLNSet.Add(XBRLWords_Fields.W_UNITREF);
            phLNSet.Add(XBRLWords_Fields.W_PRECISION);
            phLNSet.Add(XBRLWords_Fields.W_DECIMALS);

            okLNSet.Add(XBRLWords_Fields.W_CONTEXTREF);
            okLNSet.Add(XBRLWords_Fields.W_UNITREF);
            okLNSet.Add(XBRLWords_Fields.W_PRECISION);
            okLNSet.Add(XBRLWords_Fields.W_DECIMALS);
        }
    }
}
