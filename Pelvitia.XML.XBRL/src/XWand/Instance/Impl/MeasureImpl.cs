/*
 * Represents one unit measure as a namespace URI plus a local name, validated and optionally
 * normalized when set. setValue applies its checks in a fixed order. Namespaces for which
 * isPhNsURI is true are refused. The empty or XBRL instance namespace allows only the local names
 * in a static set. ISO 4217 names must be currency codes. Both parts then go through the
 * validator. Equality compares both parts and ignores any comparison cache.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
    [Serializable]
    public sealed class MeasureImpl : Measure, XBRLComparable
    {
        /// <summary>
        /// Local names allowed for a measure with no namespace or the XBRL instance namespace: pure
        /// and shares, added by the static constructor.
        /// </summary>
        private static readonly HashSetSupport insLocalNameSet;

        /// <summary>
        /// この Measure の名前空間 URI.
        /// </summary>
        private String namespaceURI = null;
        public String NamespaceURI
        {
            get
            {
                return namespaceURI;
            }
        }

        /// <summary>
        /// この Measure のローカル名．
        /// </summary>
        private String localName = null;
        public String LocalName
        {
            get
            {
                return localName;
            }
        }

        /// <summary>
        /// The validator and data properties are fixed at construction. With no validator, setValue
        /// skips normalization and never reads the properties.
        /// </summary>
        private XBRLValidator m_validator;
        private XBRLDataProperties m_xdProps;

        
        public MeasureImpl(XBRLValidator validator, XBRLDataProperties xdProps)
        {
            m_validator = validator;
            m_xdProps = xdProps;
        }

        
        /// <summary>
        /// Nothing is stored until every check has passed, so a rejected call leaves the previous
        /// namespace and local name in place.
        /// </summary>
        public void setValue(String namespaceURI, String localName)
        {
            String[] param;

            // nameaspace URI チェック
            if (namespaceURI != null && XBRLStringManager.isPhNsURI(namespaceURI))
            {
                String[] a = { namespaceURI };
                param = a;
                throw new XBRLIllegalArgumentException(
                    4118, param);
            }

            /**
             * namespaceURI=null/""/xbrli の場合は値のチェックを行います.
             * Spec.2.0 以前では pure, shares のみを設定可能にしていましたが
             * Spec.2.0 以降では null/""/xbrli/任意の値 が設定可能になるため
             * null/""/xbrli の場合は pure, shares のみ設定可能にする変更を行いました.
             * （2006/06/20版Spec2.0.34ページの<measure>を参照）
             */
            if ((namespaceURI == null || 
                    namespaceURI.Length == 0 ||
                    XBRLStringManager.isXbrlInsNsURI(namespaceURI))
                    && localName != null && !insLocalNameSet.Contains(localName))
            {

                // Reached when the namespace is null, empty or the XBRL instance namespace and the
                // local name is neither pure nor shares. A null local name skips this check. For
                // example, no namespace with pure passes, while no namespace with meter throws.
                String[] msg = {
                        Utils.getNonNullString(namespaceURI),
                        Utils.getNonNullString(localName),
                        XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI,
                        XBRLWords_Fields.W_MEASURE
                    };
                param = msg;
                throw new XBRLIllegalArgumentException(
                    4154, param);
            }

            /**
             * iso4217 の場合は値をチェック.
             */
            if (XBRLStringManager.isIso4217NsURI(namespaceURI)
                    && !XBRLStringManager.isISO4217CurrencyCode(localName))
            {

                // Reached when the namespace is ISO 4217 and the local name is not recognized as a
                // currency code. This uses the same message code and argument layout as the
                // previous rejection.
                String[] msg = {
                        Utils.getNonNullString(namespaceURI),
                        Utils.getNonNullString(localName),
                        XBRLNamespaceURIs_Fields.XBRL_INSTANCE_NS_URI,
                        XBRLWords_Fields.W_MEASURE
                    };
                param = msg;
                throw new XBRLIllegalArgumentException(
                    4154, param);
            }

            // 値の正規化
            if (m_validator != null)
            {
                // The namespace is validated as xs:anyURI and the local name as an NCName. Each
                // normalized result is interned and used only when normalization is enabled.
                String n1 = m_validator.validate(namespaceURI,
                        XBRLValidator.XML_SCHEMA_NS_URI, "anyURI");
                if (n1 != null && m_xdProps.NormalizeValueEnabled)
                {
                    namespaceURI = String.Intern(n1);
                }
                String n2 = m_validator.validateNCName(localName);
                if (n2 != null && m_xdProps.NormalizeValueEnabled)
                {
                    localName = String.Intern(n2);
                }
            }

            this.namespaceURI = namespaceURI;
            this.localName = localName;

        }

        /// <summary>
        /// 引数 measure で指定された値と等しければ true を返します．
        /// </summary>
        public bool s_equals(Measure measure)
        {
            if ( measure == null ) 
            {
                return false;
            }

            // The namespaces are compared first with XBRLUtils.equals, so a mismatch there returns
            // false before the local names are looked at.
            bool b = XBRLUtils.equals( measure.NamespaceURI, NamespaceURI );
            if ( ! b ) 
            {
                return false;
            }
            
            b = XBRLUtils.equals( measure.LocalName, LocalName );
            if ( ! b ) 
            {
                return false;
            }
            
            return true;
        }
        /// <summary>
        /// 引数 comparable で指定された値と等しければ true を返します．
        /// </summary>
        public bool s_equals(XBRLComparable comparable, IDictionary compCache) 
        {
            // Null or any comparable that is not a Measure is unequal. The cache is unused because
            // the comparison covers only two strings.
            if ( comparable == null || ! (comparable is Measure) ) 
            {
                return false;
            }

            return s_equals( (Measure) comparable );
        }

        static MeasureImpl()
        {
            insLocalNameSet = new HashSetSupport();
            insLocalNameSet.Add(XBRLWords_Fields.W_PURE);
            insLocalNameSet.Add(XBRLWords_Fields.W_SHARES);
        }
    }
}
