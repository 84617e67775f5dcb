/*
 * Base class for item facts: each holds one string value tied to a context and never has child
 * elements. The constructor refuses declarations that are not item declarations. The Context
 * setter accepts only contexts registered in the same owner instance. The SpecifiedValue setter
 * checks the nil state and can normalize the value through the element declaration. c_equals
 * compares contexts only and x_equals compares two value strings according to the declared type,
 * and subclasses combine the two in their own s_equals and v_equals.
 */
using System;
using System.Collections;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Common;
using Pelvitia.XML.XBRL.XWand.Common.Impl;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.XWand.Util;

namespace Pelvitia.XML.XBRL.XWand.Instance.Impl
{
	using NamespacePrefixMapImpl = Pelvitia.XML.XBRL.XWand.Helper.NamespacePrefixMapImpl;
    /// <summary>
    /// <tt>ItemImpl</tt> は，項目(すなわち，数値項目あるいは非数値項目)をＸＢＲＬインスタンスに
    /// 出力するために必要な情報を提供する抽象クラスです．
    /// </summary>
    [Serializable]
    public abstract class ItemImpl : UserElementImpl, Item
    {

        /// <summary>
        /// 値が等しければ true を返します．
        /// </summary>
        public abstract bool v_equals(Item param1);

        /// <summary>
        /// 値が等しければ true を返します．
        /// </summary>
        public abstract bool v_equals(Item param1, System.Collections.IDictionary param2);

        /// <summary>
        /// この ItemImpl のコンテキストの取得と設定
        /// </summary>
        private Context context = null;

        /// <summary>
        /// Null is always accepted and detaches the item from its context. A non-null context must
        /// belong to this item's owner instance and already be in that instance's Contexts
        /// collection. Otherwise XBRLDataException is thrown and the old context is kept.
        /// </summary>
        public virtual Context Context
        {
            get
            {
                return context;
            }

            set
            {
                if (value != null)
                {
                    Instance instance = this.OwnerInstance;
                    if (value.OwnerInstance != instance)
                    {
                        throw new XBRLDataException(4195, null, null);
                    }
                    if (instance.Contexts.contains(value) == false)
                    {
                        throw new XBRLDataException(4112, null, null);
                    }
                }
                context = value;
            }
        }

        /// <summary>
        /// 引数 instance, elemDecl を持つ ItemImpl オブジェクトを生成します．
        /// </summary>
        public ItemImpl(Instance instance, Pelvitia.XML.XBRL.XWand.Taxonomy.ElementDecl elemDecl)
            : base(instance, elemDecl)
        {

            // This check runs after the base constructor has finished. The error arguments are the
            // target namespace of the declaring schema and the element's local name.
            if (!elemDecl.ItemDecl)
            {
                String ns = elemDecl.OwnerXMLSchema.getTargetNamespaceOfIncludingSchema();
                String ln = elemDecl.Name;
                String[] args = { ns, ln };
                throw new XBRLDataException(4128, args, null);
            }
        }

        /// <summary>
        /// Item には子要素を指定できません．
        /// そのため，ItemImpl では，常に XBRLDataException を throws します．
        /// </summary>
        protected internal override void checkChild(InstanceElement child)
        {
            // A null child passes without error, so only an actual element is refused, which keeps
            // an item a leaf node.
            if (child != null)
            {
                throw new XBRLDataException(4103, null, null);
            }
        }

        /// <summary>
        /// 指定された値を返します．
        /// </summary>
        private string specified = null;
        public virtual string SpecifiedValue
        {
            get
            {
                return specified;
            }

            set
            {
                // While Nil is true, any non-null value throws before anything is validated or
                // stored.
                string ret = value;

                // 値の検証
                //  nil property が true の場合は，指定された値は
                // null でなければならない
                if (Nil && ret != null)
                {
                    String[] param = null;
                    throw new XBRLIllegalStateException(
                        4161, param);
                }

                // 値の正規化
                XBRLValidator validator = this.Validator;
                XBRLDataProperties xdProps = this.DataProperties;
                // Without a validator, the value is stored exactly as given and the data
                // properties are never read.
                if (validator != null)
                {
                    ElementDeclInt elemDecl = (ElementDeclInt)this.ElementDecl;
                    // A prefix map over the owner instance is passed only for QName-typed item
                    // declarations, so that prefixes inside the value can be resolved during
                    // validation; other types get null.
                    Pelvitia.XML.XBRL.Xsc.NamespacePrefixMap nspm =
                        elemDecl.QNameItemDecl ?
                            new NamespacePrefixMapImpl(this.OwnerInstance)
                            : null;
                    String normalized = elemDecl.validate(ret, nspm);
                    // The normalized form replaces the input only when validation returned one and
                    // normalization is enabled. It is interned so that equal values share one
                    // string instance.
                    if (normalized != null && xdProps.NormalizeValueEnabled)
                    {
                        ret = String.Intern(normalized);
                    }
                }

                specified = ret;
            }
        }

        /// <summary>
        /// <tt>compCache</tt> は，使用してはいけません．
        /// </summary>
        public bool c_equals(Item item)
        {
            // With no cache, each context comparison is computed afresh.
            return c_equals(item, null);
        }

        /// <summary>
        /// パラメータ２で指定された項目と rhs で指定された項目は
        /// Item 要素の共通的な内容において等しければ true を返します．
        /// 
        /// <b>Output Control</b>
        /// このメソッドは，コンテキストに記述されている必要はない
        /// 属性(context variant)を参照していません．
        /// </summary>
        public bool c_equals(Item item, IDictionary compCache)
        {

            if (item == null)
            {
                return false;
            }

            // コンテキストのチェック
            Context cx1 = item.Context;
            Context cx2 = this.Context;
            // Contexts match when both references are the same object, which includes both being
            // null, or when the other item's context is non-null and structurally equal to this
            // one. A null context on just one side gives false. Values are not compared here.
            bool cxb = (cx1 == cx2 ||
                    (cx1 != null && cx1.s_equals(cx2, compCache)));

            return cxb;
        }

        /// <summary>
        /// 文字列で指定された値が等しけば true を返します．
        /// 
        /// <pre>
        /// ItemImpl においては，指定された値の出力が通常の文字列として
        /// 行われるため，等しいかどうかのチェックを簡単に文字列の比較
        /// によってで行います．
        /// 但し，文字列の比較が自然な形で定義できない型(例：base64Binary)
        /// の場合は，このメソッドを拡張し，適切に実装を行うようにして
        /// ください．
        /// </pre>
        /// </summary>
        protected internal virtual bool x_equals(String value1, String value2)
        {
            String ens = null, eln = null; // element の型 namespace, localName
            ElementDecl elemDecl = this.ElementDecl;
            if (elemDecl != null)
            {
                // The type used for comparison is chosen in this order: the simple type's base,
                // then the content type's base, then the declared type name. With no declaration,
                // both namespace and local name stay null.
                if (elemDecl.SimpleType != null)
                {
                    ens = elemDecl.SimpleType.BaseNamespaceURI;
                    eln = elemDecl.SimpleType.BaseLocalName;
                }
                else if (elemDecl.ContentType != null)
                {
                    ens = elemDecl.ContentType.BaseNamespaceURI;
                    eln = elemDecl.ContentType.BaseLocalName;
                }
                else
                {
                    ens = elemDecl.TypeNamespaceURI;
                    eln = elemDecl.TypeLocalName;
                }
            }
            XBRLValidator validator = this.Validator;

            // The per-type comparison rules are delegated to XBRLUtils, together with the owner
            // instance and validator.
            return XBRLUtils.x_equals(this.OwnerInstance,
                value1, value2, ens, eln, validator);
        }

        public override bool isDuplicate_NPE(UserElement elem, IDictionary compCache)
        {
            // The cast throws for an element that is not an Item. Duplicate detection here rests
            // on contexts alone, through c_equals called on the other element with this item.
            Item item = (Item)elem;
            return item.c_equals(this, compCache);
        }

        // Each element can have atribtutes and child elements
        // but Item doesn't have child elements.
        protected internal override InstanceElementList createInstanceElementList()
        {
            // Every item returns the same shared empty list instead of allocating one.
            return InstanceElementImpl.EMPTY_INSTANCE_ELEMENT_LIST;
        }
    }
}
