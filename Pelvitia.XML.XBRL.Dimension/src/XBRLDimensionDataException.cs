/*
 * Defines the exception raised for dimension data errors, where each error is identified by a
 * string name that maps to a message. A static table pairs each name constant with a message built
 * from that name, and the static constructor copies the table into a name-keyed map before any
 * instance exists. The public constructors look a name up in that map and reject unknown names,
 * while the protected constructors take an error-info object directly. The Message property
 * formats the stored message with optional arguments, and callers can also read the error name and
 * any supplementary objects passed at construction.
 */
using System;
using System.Collections;

namespace Pelvitia.XML.XBRL.Dimension
{

    /// <summary>
    /// Dimension関連のExceptionクラスです。
    /// <br></br>
    /// <br>Note       : Dimension関連のExceptionクラスです。</br>
    /// <br>Date       : 2005.11.14</br>
    /// <br>Version    : 1.0XXX</br>
    /// </summary>
    [Serializable()]
    internal class XBRLDimensionDataException : SystemException
    {

        /// <summary>
        /// Error names used as keys into the lookup map; every constant here has a matching entry
        /// in the error table below, so any of them can be passed to the name-based constructors.
        /// </summary>
        public const String LINK_NOT_EDITABLE = "LinkNotEditable";
        public const String DUPLICATE_DIMENSION_ITEM = "DuplicateDimensionItem";
        public const String DIMENSION_ITEM_REFERED_BY_HYPERCUBE = "DimensionItemReferedByHypercube";
        public const String EXPLICIT_DIMENSION_ITEM_UNMATCHED = "ExplicitDimensionItemUnmatched";
        public const String HYPERCUBE_UNMATCHED = "HypercubeUnmatched";
        public const String DUPLICATE_HYPERCUBE = "DuplicateHypercube";
        public const String HYPERCUBE_REFERED_BY_PRIMARY_ITEM = "HypercubeReferedByPrimaryItem";
        public const String DOMAIN_MEMBER_ALREADY_REGISTERED = "DomainMemberAlreadyRegistered";
        public const String DOMAIN_MEMBER_REFERED_BY_DIMENSION_ITEM = "DomainMemberReferedByDimensionItem";
        public const String PRIMARY_ITEM_ALREADY_REGISTERED = "PrimaryItemAlreadyRegistered";
        public const String PRIMARY_ITEM_UNMATCHED = "PrimaryItemUnmatched";
        public const String INVALID_ELEMENT = "InvalidElement";
        public const String NOT_EXPLICIT_DIMENSION_ITEM = "NotExplicitDimensionItem";
        public const String NOT_DOMAIN_MEMBER = "NotDomainMember";
        public const String NOT_TYPED_DIMENSION_ITEM = "NotTypedDimensionItem";
        public const String NOT_TYPED_MEMBER_ELEMENT = "NotTypedMemberElement";
        public const String OWNER_INSTANCES_ARE_NOT_IDENTICAL = "OwnerInstancesAreNotIdentical";
        public const String SAME_ID_ALREADY_USED = "SameIdAlreadyUsed";
        public const String REFERED_INFORMATION_NOT_FOUND = "ReferedInformationNotFound";
        public const String CONTEXT_REFERED_BY_ITEM = "ContextReferedByItem";
        public const String INVALID_STRING = "InvalidString";

        /// <summary>
        /// Each entry's message is the return value of the resource message creator, called with
        /// the same name as the entry's key; entry order does not matter because lookups go through
        /// the map, not by index.
        /// </summary>
        private static readonly DimensionDataErrorInfo[] ERRORS = new DimensionDataErrorInfo[]
        {
            new DimensionDataErrorInfo(LINK_NOT_EDITABLE
                                      ,res.XBRLDimensionMessageCreator.createMessage(LINK_NOT_EDITABLE)),
            new DimensionDataErrorInfo(DUPLICATE_DIMENSION_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(DUPLICATE_DIMENSION_ITEM)),
            new DimensionDataErrorInfo(DIMENSION_ITEM_REFERED_BY_HYPERCUBE
                                      ,res.XBRLDimensionMessageCreator.createMessage(DIMENSION_ITEM_REFERED_BY_HYPERCUBE)),
            new DimensionDataErrorInfo(EXPLICIT_DIMENSION_ITEM_UNMATCHED
                                      ,res.XBRLDimensionMessageCreator.createMessage(EXPLICIT_DIMENSION_ITEM_UNMATCHED)),
            new DimensionDataErrorInfo(HYPERCUBE_UNMATCHED
                                      ,res.XBRLDimensionMessageCreator.createMessage(HYPERCUBE_UNMATCHED)),
            new DimensionDataErrorInfo(DUPLICATE_HYPERCUBE
                                      ,res.XBRLDimensionMessageCreator.createMessage(DUPLICATE_HYPERCUBE)),
            new DimensionDataErrorInfo(HYPERCUBE_REFERED_BY_PRIMARY_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(HYPERCUBE_REFERED_BY_PRIMARY_ITEM)),
            new DimensionDataErrorInfo(DOMAIN_MEMBER_ALREADY_REGISTERED
                                      ,res.XBRLDimensionMessageCreator.createMessage(DOMAIN_MEMBER_ALREADY_REGISTERED)),
            new DimensionDataErrorInfo(DOMAIN_MEMBER_REFERED_BY_DIMENSION_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(DOMAIN_MEMBER_REFERED_BY_DIMENSION_ITEM)),
            new DimensionDataErrorInfo(PRIMARY_ITEM_UNMATCHED
                                      ,res.XBRLDimensionMessageCreator.createMessage(PRIMARY_ITEM_UNMATCHED)),
            new DimensionDataErrorInfo(PRIMARY_ITEM_ALREADY_REGISTERED
                                      ,res.XBRLDimensionMessageCreator.createMessage(PRIMARY_ITEM_ALREADY_REGISTERED)),
            new DimensionDataErrorInfo(INVALID_ELEMENT
                                      ,res.XBRLDimensionMessageCreator.createMessage(INVALID_ELEMENT)),
            new DimensionDataErrorInfo(NOT_EXPLICIT_DIMENSION_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(NOT_EXPLICIT_DIMENSION_ITEM)),
            new DimensionDataErrorInfo(NOT_DOMAIN_MEMBER
                                      ,res.XBRLDimensionMessageCreator.createMessage(NOT_DOMAIN_MEMBER)),
            new DimensionDataErrorInfo(NOT_TYPED_DIMENSION_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(NOT_TYPED_DIMENSION_ITEM)),
            new DimensionDataErrorInfo(NOT_TYPED_MEMBER_ELEMENT
                                      ,res.XBRLDimensionMessageCreator.createMessage(NOT_TYPED_MEMBER_ELEMENT)),
            new DimensionDataErrorInfo(OWNER_INSTANCES_ARE_NOT_IDENTICAL
                                      ,res.XBRLDimensionMessageCreator.createMessage(OWNER_INSTANCES_ARE_NOT_IDENTICAL)),
            new DimensionDataErrorInfo(SAME_ID_ALREADY_USED
                                      ,res.XBRLDimensionMessageCreator.createMessage(SAME_ID_ALREADY_USED)),
            new DimensionDataErrorInfo(REFERED_INFORMATION_NOT_FOUND
                                      ,res.XBRLDimensionMessageCreator.createMessage(REFERED_INFORMATION_NOT_FOUND)),
            new DimensionDataErrorInfo(CONTEXT_REFERED_BY_ITEM
                                      ,res.XBRLDimensionMessageCreator.createMessage(CONTEXT_REFERED_BY_ITEM)),
            new DimensionDataErrorInfo(INVALID_STRING
                                      ,res.XBRLDimensionMessageCreator.createMessage(INVALID_STRING))
        };

        /// <summary>
        /// Filled once by the static constructor; C# runs this initializer and the error table's
        /// initializer before the static constructor body, so both are ready when the loop reads
        /// them.
        /// </summary>
        private static IDictionary ERROR_MAP = new Hashtable();

        static XBRLDimensionDataException() 
        {
            // Assigning through the indexer rather than calling Add means a repeated name would
            // replace the earlier entry instead of throwing; the names in the table are all
            // distinct, so each one ends up in the map.
            for(int i = 0 ; i < ERRORS.Length ; i++) 
            {
                DimensionDataErrorInfo info = ERRORS[i];
                ERROR_MAP[info.Name] = info;
            }
        }

        /// <summary>
        /// Holds the name and message text for this error; the Message and ErrorName getters read
        /// through it, and instances created by name share the same table object.
        /// </summary>
        private DimensionDataErrorInfo info;
        /// <summary>エラー情報</summary>

        private Object[] msgArgs;
        /// <summary>メッセージ引数オブジェクト配列</summary>

        private Object[] supObjs;
        /// <summary>補足オブジェクト配列</summary>

        public override string Message { // プロパティ
            /// <summary>
            /// エラーメッセージを取得します。
            /// </summary>

            get{
                // The base exception is constructed without a message, so this override is what
                // supplies the text callers see.
                String msg = info.Message;
                // Without arguments the message is returned unchanged, so brace characters in it
                // are not treated as placeholders.
                if ( msgArgs == null ) 
                {
                    return msg;
                }
                // Placeholders are filled by position: a message containing {0} and {1} with
                // msgArgs of {"A", 3} yields the text with A and 3 substituted, while a
                // placeholder index at or beyond the array length makes String.Format throw
                // FormatException.
                return String.Format(info.Message, msgArgs);
            }
        }

        /// <summary>
        /// エラー名を取得します。
        /// </summary>
        virtual public String ErrorName {
            get 
            {
                // Returns the key under which the error info was registered, which is one of the
                // name constants for any exception built by name.
                return info.Name;
            }
        }

        /// <summary>
        /// 補足オブジェクト配列を取得します。
        /// </summary>
        virtual public Object[] SupplementObjects {
            get 
            {
                // Returns the array passed to the constructor itself, not a copy, so changes made
                // to that array after construction show through this property.
                return supObjs;
            }
        }

        /// <summary>
        /// 指定のエラーで初期化を行います。
        /// </summary>
        /// <param name="info">エラー</param>

        protected internal XBRLDimensionDataException(DimensionDataErrorInfo info) : this(info, null, null)
        {
        }

        /// <summary>
        /// 指定のパラメータで初期化を行います。
        /// </summary>
        /// <param name="info">エラー</param>
        /// <param name="msgArgs">メッセージ引数</param>
        /// <param name="supObjs">補足オブジェクト配列</param>

        protected internal XBRLDimensionDataException(DimensionDataErrorInfo info, Object[] msgArgs, Object[] supObjs)
        {
            // Takes the info as given without checking it against the map, so errors outside the
            // predefined table can be raised through this path.
            this.info = info;
            this.msgArgs = msgArgs;
            this.supObjs = supObjs;
        }


        /// <summary>
        /// 指定のパラメータで初期化を行います。
        /// </summary>
        /// <param name="name">エラー名</param>

        public XBRLDimensionDataException(String name)
            : this(name, null, null)
        {
        }

        /// <summary>
        /// 指定のパラメータで初期化を行います。
        /// </summary>
        /// <param name="name">エラー名</param>
        /// <param name="msgArgs">メッセージ引数</param>
        /// <param name="supObjs">補足オブジェクト配列</param>

        public XBRLDimensionDataException(String name, Object[] msgArgs, Object[] supObjs) 
        {
            // Hashtable returns null for a missing key rather than throwing, which is why the
            // result is checked below; a null name, however, makes the indexer throw
            // ArgumentNullException before that check is reached.
            DimensionDataErrorInfo ddei = (DimensionDataErrorInfo)ERROR_MAP[name];
            if ( ddei == null ) 
            {
                // An unknown name fails here, so no exception object is produced; for example,
                // "LinkNotEditable" is found in the map, while a misspelled "LinkNotEditible"
                // throws.
                throw new ArgumentException("Error name not found : " + name);
            }
            this.info = ddei;
            this.msgArgs = msgArgs;
            this.supObjs = supObjs;
        }


        /// <summary>
        /// Record pairing an error name with its message text and optional supplementary object
        /// types; the static table holds one instance per error name, and those instances are
        /// shared by every exception created by name.
        /// </summary>
        [Serializable()]
        protected internal class DimensionDataErrorInfo 
        {

            /// <summary>
            /// These fields are assigned only in the constructor, so each shared instance keeps the
            /// same values for as long as it lives.
            /// </summary>
            private string name;
            /// <summary>エラー名</summary>

            private string meaning;
            /// <summary>意味</summary>

            private Type[] supObjClasses;
            /// <summary>補足オブジェクトクラス</summary>
            
            virtual public string Meaning {
            /// <summary>
            /// エラーの意味を取得します。
            /// </summary>
                get 
                {
                    return meaning;
                }
            }

            /// <summary>
            /// Returns the same string as Meaning; the outer exception passes this text to
            /// String.Format when message arguments are supplied, so any braces in it are read as
            /// placeholders.
            /// </summary>
            virtual public string Message {
            /// <summary>
            /// エラーメッセージを取得します。
            /// </summary>

                get 
                {
                    return Meaning;
                }
            }

            virtual public string Name {
            /// <summary>
            /// エラー名を取得します。
            /// </summary>
                get 
                {
                    return name;
                }
            }

            /// <summary>
            /// 指定のパラメータで初期化を行います。
            /// </summary>
            /// <param name="name">エラー名</param>
            /// <param name="meaning">意味</param>

            protected internal DimensionDataErrorInfo(String name, String meaning) : this(name, meaning, null)
            {
            }

            /// <summary>
            /// 指定のパラメータで初期化を行います。
            /// </summary>
            /// <param name="name">エラー名</param>
            /// <param name="meaning">意味</param>
            /// <param name="supObjClasses">補足オブジェクトクラス</param>

            protected internal DimensionDataErrorInfo(String name, String meaning, Type[] supObjClasses) 
            {
                // The two-argument constructor chains here with a null type array, which is how
                // every entry in the static table is built.
                this.name = name;
                this.meaning = meaning;
                this.supObjClasses = supObjClasses;
            }
        }
    }
}
