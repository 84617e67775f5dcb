namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
    /// <summary>
    /// プリミティブ型float型の定義.
    /// </summary>
    internal class XSCFloatTypeDefinition : XSCAtomicSimpleTypeDefinition
    {
        #region プロパティ
        /// <summary>
        /// 空白文字処理が固定しているどうかを指定するフラグ.
        /// </summary>
        protected internal bool m_whiteSpaceFixed;
        /// <summary>
        /// 空白文字をどう処理するかの値.
        /// </summary>
        protected internal static readonly int m_whiteSpace = WHITESPACE_COLLAPSE;
        /// <summary>
        /// 空白文字処理の注釈プロパティ.
        /// </summary>
        protected internal XSCAnnotation m_whiteSpaceAnnotation;
        /// <summary>
        /// ファセットリスト.
        /// </summary>
        protected internal FacetCollection m_facetlist;
        /// <summary>
        /// ファセットリストが設定されているかどうかを表すフラグ.
        /// </summary>
        protected internal bool m_facetset;
        /// <summary>
        /// Maxファセットが指定されたかどうかを示すフラグ.
        /// </summary>
        protected internal bool m_maxfacetInfo;
        /// <summary>
        /// Minファセットが指定されたかどうかを示すフラグ.
        /// </summary>
        protected internal bool m_minfacetInfo;
        #endregion

        #region オーバーライドされたメソッド

        #region getFacets()メソッド
        /// <summary>
        /// 輪郭フラグメントなどに記載されたファセット情報を、ファセットコレクションに変換して返す。.
        /// </summary>
        /// <returns>ファセットリスト.</returns>
        public override FacetCollection getFacets()
        {
            // The list is rebuilt on first use and after every setWhiteSpaceFacet call, which sets
            // m_facetset. Otherwise the cached list is returned and no other facets are added
            // here.
            if (m_facetlist == null || m_facetset)
            {
                m_facetlist = new FacetCollection();
                XSCConstraintFacet wsFacet = new XSCWhiteSpace();
                ((XSCWhiteSpace)wsFacet).setValue(m_whiteSpace);
                ((XSCWhiteSpace)wsFacet).setFixed(m_whiteSpaceFixed);
                ((XSCWhiteSpace)wsFacet).setAnnotation(m_whiteSpaceAnnotation);
                m_facetlist.Add(wsFacet);
                // Clearing the flag makes later calls reuse this list until the whitespace facet
                // is set again.
                m_facetset = false;
            }
            return m_facetlist;
        }
        #endregion

        #region evaluateString()メソッド
        /// <summary>
        /// that takes a string representation of float.
        /// </summary>
        /// <param name="str">an XQName string.</param>
        /// <returns>an enumeration specified by str.</returns>
        internal override BaseTypeDependValue evaluateString(Pelvitia.XML.XBRL.Xmlschema.Util.XSQName str)
        {
            XSCEnumeration enm = new XSCEnumeration();
            // Conversion goes through toFloat, so an invalid enumeration literal throws
            // XMLSchemaException 6174 here. Value type 2 matches getEnumerationType.
            enm.setValue(this.toFloat(str.QualifiedName));
            enm.setValueType(2);
            return enm;
        }
        #endregion

        #region setWhiteSpaceFacet()メソッド
        /// <summary>
        /// that sets whiteSpace facet with the annotation parameter.
        /// </summary>
        /// <param name="facetValue">空白文字の処理パラメータ.</param>
        /// <param name="isFixed">a boolean value to indicate the fixed status of this facet</param>
        /// <param name="annotation">a Text representation for an xs:annotation that appears as a child of
        /// the component corresponding to a datatype definition.
        /// This Text representaion map to the annotation property of a constraining facet.</param>
        internal override void setWhiteSpaceFacet(string facetValue, bool isFixed, XSCAnnotation annotation)
        {
            // The annotation is stored only after validation, so a rejected facet value leaves the
            // old annotation in place.
            setWhiteSpaceFacet(facetValue, isFixed);
            m_whiteSpaceAnnotation = annotation;
        }
        #endregion

        #region setWhiteSpaceFacet()メソッド
        /// <summary>
        /// 空白文字の処理パラメータを設定する.
        /// </summary>
        /// <param name="facetValue">空白文字の処理パラメータ.</param>
        /// <param name="isFixed">固定をフラグ.</param>
        internal override void setWhiteSpaceFacet(string facetValue, bool isFixed)
        {
            // 文字列が存在してかつCOLLAPSE以外ならエラー
            if (facetValue != null
                && !facetValue.Trim().Equals("collapse"))
            {
                // float only allows the collapse whitespace value. A null facetValue skips this
                // check and only updates the fixed flag.
                throw new XMLSchemaException(6175);
            }
            // 指示済みかつ文字列固定値以外ならエラー
            if (m_whiteSpaceFixed
                && !isFixed)
            {
                // Once fixed is set it cannot be cleared; passing isFixed=true again is allowed.
                throw new XMLSchemaException(5970);
            }
            // 固定フラグ設定
            m_whiteSpaceFixed = isFixed;
            m_facetset = true;
        }
        #endregion

        #region drivedByRestrictionメソッド
            /// <summary>
            /// That is defined for abstruct XSCSimpleTypeDefinition class.
            /// </summary>
            /// <returns>a new derived type.</returns>
        protected internal override XSCSimpleTypeDefinition deriveByRestriction()
        {
            // The derived type copies this type's whitespace settings through Clone, then points
            // back to this instance as its base type and to the shared float instance as its
            // primitive type.
            XSCFloatDerivedTypeDefinition decimalDerivedTypeDefinition = new XSCFloatDerivedTypeDefinition(
                                                namespaceNameList);
            decimalDerivedTypeDefinition.Clone(this);
            decimalDerivedTypeDefinition.m_basetype = this;
            decimalDerivedTypeDefinition.m_primitiveTypeDefinition = namespaceNameList.floatTypeInstance;
            decimalDerivedTypeDefinition.m_derivedByUser = true;
            // Max/min facet flags move to the derived type and are cleared on this instance, so
            // calling this method changes the receiver too.
            decimalDerivedTypeDefinition.m_maxfacetInfo = true;
            decimalDerivedTypeDefinition.m_minfacetInfo = true;
            this.m_maxfacetInfo = false;
            this.m_minfacetInfo = false;
            return decimalDerivedTypeDefinition;
        }
        #endregion
        #endregion
        #region 新規追加メソッド

        #region getBuiltInType()メソッド
        /// <summary>
        /// This method returns the build in type of this XSCSimpleTypeDefinition.
        /// </summary>
        /// <returns>an integer value which indicates the build in type of this instance.</returns>
        public override int getBuiltInType()
        {
            // The built-in type reports code 5. A user-derived type defers to its base chain,
            // which ends at a built-in type.
            if (isBuiltIn()) //プリミティブ型
            {
                return 5;
            }
            XSCSimpleTypeDefinition baseType = getBaseTypeDefinition();
            //ユーザ定義
            return baseType.getBuiltInType();
        }
        #endregion

        #region getBasePrimitiveType()メソッド
        /// <summary>
        /// 基底のプリミティブ型を返す.
        /// </summary>
        /// <returns>float型を示す値.</returns>
        public override int getBasePrimitiveType()
        {
            // This returns 5 even for derived types, since every restriction of float has float as
            // its primitive.
            return 5;
        }
        #endregion

        #region toCanonicalRepresentation()メソッド
        /// <summary>
        /// 浮動小数の正規化文字列を返す.
        /// </summary>
        /// <param name="floatValue">浮動小数点の数値.</param>
        /// <returns>正規化文字列.</returns>
        public override string toCanonicalRepresentation(float floatValue)
        {
            // Infinity and NaN are handled before formatting because the custom format pattern
            // would not produce the schema's literals "INF", "-INF" and "NaN".
            if (System.Single.IsPositiveInfinity(floatValue))
            {
                return "INF";
            }
            if (System.Single.IsNegativeInfinity(floatValue))
            {
                return "-INF";
            }
            if (System.Single.IsNaN(floatValue))
            {
                return "NaN";
            }

            // Positive and negative patterns are spelled out so negative values get a leading "-"
            // and one integer digit, as in 1234.5 -> "1.2345E3" and -0.5 -> "-5.0E-1". At most six
            // fraction digits are written, so more precise values are rounded in the text.
            string canonicalfloat = "0.0#####E0;-0.0#####E0";
            System.String returnvalue = floatValue.ToString(canonicalfloat,
                                                        System.Globalization.CultureInfo.InvariantCulture);

            return returnvalue;
        }
        #endregion

        #region toFloat()メソッド
        /// <summary>
        /// 文字列をfloat値に変換する.
        /// @version    1.00    2002/06/03
        /// </summary>
        /// <param name="str">変換する文字列.</param>
        /// <returns>変換されたfloat値.</returns>
        public override float toFloat(string str)
        {
            string[] args;
            string normstr = Pelvitia.XML.XBRL.Xmlschema.Component.XSCSimpleTypeDefinition.applyWhiteSpaceFacet(str,
                                                XSCFloatTypeDefinition.m_whiteSpace);

            // 特別な文字列
            if (normstr.Equals("INF"))
            {
                return System.Single.PositiveInfinity;
            }
            if (normstr.Equals("-INF"))
            {
                return System.Single.NegativeInfinity;
            }
            if (normstr.Equals("NaN"))
            {
                return System.Single.NaN;
            }
            // 値チェック
            try
            {
                // NumberStyles.Float admits only sign, digits, point and exponent; the runtime's
                // own infinity word is refused. The invariant culture keeps "." as the decimal
                // point whatever the thread culture is.
                float value = System.Single.Parse(normstr, System.Globalization.NumberStyles.Float,
                                                        System.Globalization.NumberFormatInfo.InvariantInfo);
                if (System.Single.IsInfinity(value) && normstr.IndexOfAny("0123456789".ToCharArray()) < 0)
                {
                    throw new System.FormatException();
                }
                return value;
            }
            catch (System.FormatException)
            {
                // Format and overflow errors are reported the same way, with the type name, or
                // ANONYMOUS_TYPE_NAME for a type with no name.
                args = new string[1] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME };
                throw new XMLSchemaException(6174, args);
            }
            catch (System.OverflowException)
            {
                args = new string[1] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME };
                throw new XMLSchemaException(6174, args);
            }
        }
        #endregion

        #region validateSimpleTypeのXML表現
        /// <summary>
        /// This method validates a string representation of float type,
        /// and returns a canonical string in the namespace prifix map. .
        /// @version    1.00    2002/06/15
        /// </summary>
        /// <param name="str">a string representation of a xs:float type.</param>
        /// <param name="nspm">a preifix map for namespaces.</param>
        /// <returns>validated  xs:float type.</returns>
        public override Pelvitia.XML.XBRL.Xmlschema.Util.XSQName
                    validateSimpleTypeXMLRepresentation(
                        string str,
                        Pelvitia.XML.XBRL.Xmlschema.Util.NamespacePrefixMap nspm)
        {
            // Here the instance field access path is used, but it is the same static collapse
            // value as in toFloat.
            string normstr = applyWhiteSpaceFacet(str, m_whiteSpace);
            // a special value
            float value = 0;
            if (normstr.Equals("INF"))
            {
                value = System.Single.PositiveInfinity;
            }
            else if (normstr.Equals("-INF"))
            {
                value = System.Single.NegativeInfinity;
            }
            else if (normstr.Equals("NaN"))
            {
                value = System.Single.NaN;
            }
            else
            {
                string[] args;

                // value check: convert str to float type
                try
                {
                    value = System.Single.Parse(normstr, System.Globalization.NumberStyles.Float,
                                                        System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                catch (System.FormatException)
                {
                    args = new string[1] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME };
                    throw new XMLSchemaException(6174, args);
                }
                catch (System.OverflowException)
                {
                    args = new string[1] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME };
                    throw new XMLSchemaException(6174, args);
                }

                // -INF, +INF
                if (value == System.Single.PositiveInfinity
                    || value == System.Single.NegativeInfinity)
                {
                    if (normstr.IndexOfAny("0123456789".ToCharArray()) < 0)
                    {
                        args = new string[1] { (getName() != null) ? getName() : ANONYMOUS_TYPE_NAME };
                        throw new XMLSchemaException(6174, args);
                    }
                    return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(value), nspm);
                }
            }

            // Finite values and NaN are returned in canonical form, so "  1.50 " becomes "1.5E0".
            return Pelvitia.XML.XBRL.Xmlschema.Util.XSQName.valueOf(toCanonicalRepresentation(value), nspm);
        }
        #endregion

        #region getOrdered()メソッド
        /// <summary>
        /// 完全に順序づけられているかどうかを判定する。
        /// </summary>
        /// <returns>
        /// 1:ordering="total"のみ
        /// </returns>
        public override int getOrdered()
        {
            return 1;
        }
        #endregion

        #region isBounded()メソッド
        /// <summary>
        /// 有界の判定
        /// @version    1.00    2002/08/05
        /// </summary>
        /// <returns>boundedなら"true"</returns>
        public override bool isBounded()
        {
            return true;
        }
        #endregion

        #region getCardinality()メソッド
        /// <summary>
        /// countable もしくはfinite かどうかを判定する。
        /// </summary>
        /// <returns>
        /// 2:cardinality="finite" と "countably infinite"の両方を含む
        /// </returns>
        public override int getCardinality()
        {
            return 2;
        }
        #endregion

        #region isNumeric()メソッド
        /// <summary>
        /// 数値型かどうかを判定する。
        /// </summary>
        /// <returns>数値ならば true, 非数値ならば false</returns>
        public override bool isNumeric()
        {
            return true;
        }
        #endregion

        #region getEnumerationType()メソッド
        /// <summary>
        /// Get the type of this number. The float type is always returned.
        /// </summary>
        /// <returns>the type of this number. The float type is always returned.</returns>
        internal override int getEnumerationType()
        {
            return 2;
        }
        #endregion

        #region Cloneメソッド
        /// <summary>
        /// 指定されたインスタンスの内容をコピーする
        /// </summary>
        /// <param name="sc">コピーするインスタンス</param>
        internal virtual void Clone(XSCFloatTypeDefinition sc)
        {
            // Only the whitespace settings are copied here. The facet list and the max/min flags
            // are not copied.
            m_whiteSpaceFixed = sc.m_whiteSpaceFixed;
            m_whiteSpaceAnnotation = sc.m_whiteSpaceAnnotation;
            base.Clone(sc);
        }
        #endregion
        #endregion

        #region コンストラクタ

        #region XSCFloatTypeDefinitionコンストラクタ
        /// <summary>
        /// Constructor for float type.
        /// </summary>
        /// <param name="root">current root.</param>
        /// <param name="namespaceNames">an instance for some type name and some namescape name.</param>
        internal XSCFloatTypeDefinition(XSCSchema root, NamespaceNameList namespaceNames)
            : base(namespaceNames)
        {
            setName("float");
            setTargetNamespace("http://www.w3.org/2001/XMLSchema");
            // The built-in float uses anySimpleType as both base and primitive. getBuiltInType
            // relies on isBuiltIn rather than on this primitive reference.
            m_basetype = namespaceNameList.anySimpleTypeInstance;
            m_primitiveTypeDefinition = namespaceNameList.anySimpleTypeInstance;
            this.m_root = root;
        }
        #endregion

        #region XSCFloatTypeDefinitionコンストラクタ
        /// <summary>
        /// Constructor for float type.
        /// </summary>
        /// <param name="namespaceNames">an instance for some type name and some namescape name.</param>
        public XSCFloatTypeDefinition(NamespaceNameList namespaceNames)
            : this((XSCSchema)null, namespaceNames)
        {
        }
        #endregion
        #endregion
    }
}
