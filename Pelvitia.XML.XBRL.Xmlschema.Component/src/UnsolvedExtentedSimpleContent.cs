/*
 * Resolves a complex type with simple content that extends a base, either a simple type or a
 * complex type with simple content. The constructor records the derived type, the base's expanded
 * name, attribute uses, attribute group references, wildcard and annotation, and marks the entry
 * as simple content. resolve finds the base, picks the simple type that becomes the content model,
 * and copies attribute uses from a complex base. It then merges group and local attribute uses and
 * combines the wildcards. A missing, circular or non-simple base is reported and falls back to
 * anySimpleType or an unknown simple type. m_resolved becomes TRYING on entry, SOLVED on each true
 * return, and UNSOLVED on each false return so a later call can retry.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/*------------------------------------------------------------------*/
	/* UnsolvedExtentedSimpleContent                                    */
	/*------------------------------------------------------------------*/
	/// <summary>
	/// Title : UnsolvedExtentedSimpleContent
	/// Detail : SimpleContent/Extention の 状態
	/// </summary>
	public class UnsolvedExtentedSimpleContent : UnsolvedComplexType
	{
		/******************************************************/
		/* 定数                                                                                                                       */
		/******************************************************/
		/// <summary>参照先の AttributeGroup が見つからない (名前空間なし)</summary>
		private const short ERR_UNKNOWN_ATTRGROUP = 5925;
		/// <summary>参照先の AttributeGroup が見つからない (名前空間あり)</summary>
		private const short ERR_UNKNOWN_ATTRGROUP_NS = 5926;
		/// <summary>ベースの SimpleType の final で派生が禁止されていることを示すビット</summary>
		private const int SIMPLE_FINAL_MASK = 8;

		/******************************************************/
		/* メンバー変数                                                                                                               */
		/******************************************************/
		/// <summary>要素内にローカル AttributeDeclaration 参照が存在した場合、そのローカル AttributeDeclaration 名前保管用リスト</summary>
		private System.Collections.ArrayList m_attrUseVec;
		/// <summary>検査対象の XSCAttributeGroup オブジェクトのリスト</summary>
		/// <remarks>ComplexTypeDefinition/AttributeUses 中に AttributeGroupDefinition が存在した場合は、そのリストへの参照。それ以外は null</remarks>
		private System.Collections.ArrayList m_attrGroupVec;
		/// <summary>検査対象の XSCWildcard オブジェクト</summary>
		/// <remarks>要素が anyAttribute を持たない場合は null</remarks>
		private XSCWildcard m_wildcard;
		/// <summary>検査対象の XSCAnnotation オブジェクト</summary>
		/// <remarks>要素が annotation を持たない場合は null</remarks>
		private XSCAnnotation m_annotation;

		/*------------------------------------------------------*/
		/* コンストラクタ                                                                                    */
		/*------------------------------------------------------*/
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="target">紐付け対象の XSCComplexTypeDefinition オブジェクト</param>
		/// <param name="expandedName">ComplexTypeDefinition/SimpleContentType/BaseType の 展開名（0：namespace, 1:name）</param>
		/// <param name="attrUseVec">AttributeUse のリスト。ComplexTypeDefinition/AttributeUses が存在しない場合は null</param>
		/// <param name="attrGroupVec">AttributeGroup のリスト。ComplexTypeDefinition/AttributeUses の attributeGroup を保持する場合は null</param>
		/// <param name="wildcard">ComplexTypeDefinition/AttributeUses/Wildcard オブジェクト。存在しない時は null</param>
		/// <param name="annotation">ComplexType の Annotation。存在しない時は null</param>
		/// <param name="isRedefineBase">BaseType 参照が Redefine 由来の SimpleType または ComplexType 参照かどうか</param>
		/// <param name="locator">target の位置情報。不明時は null</param>
		public UnsolvedExtentedSimpleContent(XSCComplexTypeDefinition target, string[] expandedName, 
			System.Collections.ArrayList attrUseVec, System.Collections.ArrayList attrGroupVec,
			XSCWildcard wildcard, XSCAnnotation annotation, bool isRedefineBase, bool isRedefined, Pelvitia.XML.XBRL.Sax.Locator locator) 
			:base(target.namespaceNameList)
		{
			m_complex = target;
			m_namespaceURI = namespaceNameList.intern( expandedName[0] );
			m_localName = expandedName[1];
			m_attrUseVec = attrUseVec;
			m_attrGroupVec = attrGroupVec;
			m_wildcard = wildcard;
			m_annotation = annotation;
			m_isRedefineBase = isRedefineBase;
			m_isRedefined = isRedefined;
			m_locator = locator;
			// Marks this unresolved entry as simple content; the flag is declared in
			// UnsolvedComplexType.
			m_isSimpleContent = true;
		}
		
		/*------------------------------------------------------*/
		/* 解決処理                                                                                                    */
		/*------------------------------------------------------*/
		/// <summary>
		/// XSCComplexTypeDefinition に対する名前空間スキーマ情報をセットしなおす。
		/// </summary>
		/// <param name="dummySchema">使用しない文字列リストを所有するダミー XSCSchema オブジェクト</param>
		/// <param name="parser">XMLSchemaParser オブジェクト 解決不可状態の時にエラー通知に使用する</param>
		/// <returns>解決した場合は true to solved, 未解決の場合は false.</returns>
		public override bool resolve(XSCSchema dummySchema, Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser parser)
		{
			string nsURI = namespaceNameList[m_namespaceURI];
			if( SOLVED == m_resolved )
			{
				// 既に検索済み 探せた。
				return true;
			}
			// TRYING marks resolution as in progress; the early return above happens only for
			// SOLVED.
			m_resolved = TRYING;
			XSCSchema foundSchema = null;
			// The base's schema is m_schema for the XML Schema namespace and otherwise comes from
			// getReferencedSchema. An unknown schema ends with an error and
			// setUnknownSimpleContent, and the method still returns true.
			if( W3C_2001_SchemaNS != nsURI )
			{
				foundSchema = this.getReferencedSchema();
				if( null == foundSchema )
				{
					// 見つからなかった。
					parser.OnError( XMLSchemaError.ERR_SIMPLECONTENT_TYPE_UNKNOWN_BASETYPE , m_locator );
					setUnknownSimpleContent( null, parser );
					m_resolved = SOLVED;
					return true;
				}
			}
			else
			{
				foundSchema = m_schema;
			}
			//
			if( (m_complex.getName() != null) && (m_localName.Equals( m_complex.getName()) ) )
			{
				// Base と Derived の name が等しい場合のみ循環参照
				if(   (nsURI == null && nsURI == m_complex.getTargetNamespace())
					||(nsURI != null && nsURI.Equals(m_complex.getTargetNamespace())) )
				{	// namespace も等しい場合のみ循環参照
					if( false == m_isRedefined )
					{
						// 循環参照エラー
						parser.OnError( XMLSchemaError.ERR_SIMPLECONTENT_TYPE_CIRC_BASETYPE, m_locator );
						m_complex.setBaseTypeDefinition( new XSCAnyType( parser.namespaceNameList) );
						m_complex.setContentModel( new XSCAnySimpleType( parser.namespaceNameList) );
						replaceComplexType( null, null, parser );
						// 解決済みとして登録し、true を返却する。
						m_resolved = SOLVED;
						return true;
					}
				}
			}
			//
			XSCDataTypeDefinition targetType = foundSchema.getTypeDefinitionVector( nsURI, m_localName );
			if( null == targetType )
			{
				targetType = getTypeDefinition( foundSchema );
			}
			if( targetType == null )
			{
				// エラー 参照先の XSCComplexTypeDefinition が見つからない。
				// -fx SimpleContent#extention の BaseType の 参照先未解決
				parser.OnError( XMLSchemaError.ERR_SIMPLECONTENT_TYPE_UNKNOWN_BASETYPE , m_locator );
				setUnknownSimpleContent( null, parser );
				m_resolved = SOLVED;
				return true;
			}
			XSCComplexTypeDefinition foundComplex = null;
			//
			if( targetType.isComplexTypeDefinition() )
			{
				if( ((XSCComplexTypeDefinition)targetType).getContentType() != XSCComplexTypeDefinition.TYPE_SIMPLE )
				{
					// error !!
					// -fx SimpleContent/Extention の BaseType が SimpleContent でない ComplexType を参照している。
					// 基本型 xs:AnySimpleType を設定して終了する。
					parser.OnError( XMLSchemaError.ERR_BASETYPE_NOT_SIMPLE_TYPE, m_locator );
					XSCAnySimpleType anySType = new XSCAnySimpleType( parser.namespaceNameList);
					m_complex.setBaseTypeDefinition( anySType );
					m_complex.setContentModel( anySType );
					m_resolved = SOLVED;
					return true;
				}
				//
				if( m_isRedefined && (((XSCComplexTypeDefinition)targetType).getBuildPosition() != ParseObject.POS_REDEFINE) )
				{
					if( ((XSCComplexTypeDefinition)targetType).getTargetNamespace() == null)
					{
						parser.OnError( XMLSchemaError.ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NOT_NS, new string[]{((XSCComplexTypeDefinition)targetType).getName()}, m_locator );
					}
					else
					{
						parser.OnError( XMLSchemaError.ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NS, new string[]{((XSCComplexTypeDefinition)targetType).getTargetNamespace(),((XSCComplexTypeDefinition)targetType).getName()}, m_locator );
					}
				}
				// ベースタイプをコピーする。
				XSCDataTypeDefinition newBaseType = ((XSCComplexTypeDefinition)targetType).getBaseTypeDefinition();
				// A null base on the found type means it is still unresolved, so resolveBaseType
				// resolves it first. An exception is a base cycle, settled with anyType and
				// anySimpleType; when the type is redefined the exception is dropped and the null
				// test below decides.
				if( newBaseType == null )
				{
					// XSCComplexTypeDefinition::getBaseTypeDefinition() の実体は UnsolvedComplexType を実装したオブジェクト
					try
					{
						resolveBaseType( ((XSCComplexTypeDefinition)targetType).getTargetNamespace(), ((XSCComplexTypeDefinition)targetType).getName(), foundSchema, parser );
					}
					catch( XMLSchemaException se )
					{
						// -fx BaseType の循環参照
						if( false == m_isRedefined )
						{
							parser.OnError( se.ErrorCode, se.Message, m_locator );
							m_complex.setBaseTypeDefinition( new XSCAnyType(parser.namespaceNameList) );
							m_complex.setContentModel( new XSCAnySimpleType(parser.namespaceNameList) );
							m_resolved = SOLVED;
							return true;
						}
					}
				}
				newBaseType = ((XSCComplexTypeDefinition)targetType).getBaseTypeDefinition();
				if( newBaseType == null )
				{
					// 参照先の ComplexType に BaseType が未設定だった、参照先が Solve でない
					parser.OnError( XMLSchemaError.ERR_SIMPLECONTENT_TYPE_UNKNOWN_BASETYPE , m_locator );
					XSCUnknownSimpleTypeDefinition anySType = new XSCUnknownSimpleTypeDefinition( foundSchema, m_schema.namespaceNameList );
					m_complex.setBaseTypeDefinition( anySType );
					m_complex.setContentModel( anySType );
					replaceComplexType( null, null, parser );
					m_resolved = SOLVED;
					return true;
				}
				XSCSimpleTypeDefinition newBaseStype = null;
				// The content simple type comes from the base. When the base's own base is
				// complex, the base's content model holds the simple type, and a null there
				// returns false as UNSOLVED. Otherwise the base's base is itself that type; for
				// example, a base extending a simple type S yields S as content.
				if( newBaseType.isComplexTypeDefinition() )
				{
					XSCSimpleTypeDefinition sTypeDefinition = (XSCSimpleTypeDefinition)((XSCComplexTypeDefinition)targetType).getContentModel();
					if( sTypeDefinition == null )
					{
						// error
						m_resolved = UNSOLVED;
						return false;
					}
					newBaseStype = sTypeDefinition;
				}
				else
				{
					newBaseStype = (XSCSimpleTypeDefinition)newBaseType;
				}
				//
				if( (((XSCComplexTypeDefinition)targetType).getFinal() & XMLSchemaComponent.DERIVATION_EXTENSION) == XMLSchemaComponent.DERIVATION_EXTENSION )
				{
					// Error !!
					parser.OnError( XMLSchemaError.ERR_DERIVATION_INVALID_BASE_EXTENSION, m_locator );
				}
				//
				try{
					// A base that checkCompleteComplex finds incomplete, or whose attribute uses
					// cannot yet be copied, makes the method return false before anything of the
					// base is set here. An exception is reported and processing goes on.
					if( this.checkCompleteComplex( (XSCComplexTypeDefinition)targetType, parser ) )
					{
						m_resolved = UNSOLVED;
						return false;
					}
					else if( false == XSCComplexTypeDefinitionFactory.copyAttributeUses( (XSCComplexTypeDefinition)targetType, m_complex, parser.m_context.m_root) )
					{
						m_resolved = UNSOLVED;
						return false;
					}
				}catch( XMLSchemaException me )
				{
					parser.OnError( me.ErrorCode, me.Message, m_locator );
				}		
				//
				m_complex.setBaseTypeDefinition( targetType );
				foundComplex = (XSCComplexTypeDefinition)targetType;
				m_complex.setContentModel( newBaseStype );
			}else{
				// A simple base is checked for redefine origin and for SIMPLE_FINAL_MASK in its
				// final value, each problem only reported. It then becomes both the base type and
				// the content model.
				if( m_isRedefined && (((XSCSimpleTypeDefinition)targetType).getBuildPosition() != ParseObject.POS_REDEFINE) )
				{
					if( ((XSCSimpleTypeDefinition)targetType).getTargetNamespace() == null)
					{
						parser.OnError( XMLSchemaError.ERR_RDF_SIMPLE_NOT_REDEFINED_BASETYPE_NOT_NS, new string[]{((XSCSimpleTypeDefinition)targetType).getName()}, m_locator );
					}
					else
					{
						parser.OnError( XMLSchemaError.ERR_RDF_SIMPLE_NOT_REDEFINED_BASETYPE_NS, new string[]{((XSCSimpleTypeDefinition)targetType).getTargetNamespace(),((XSCSimpleTypeDefinition)targetType).getName()}, m_locator );
					}
				}
				if( (((XSCSimpleTypeDefinition)targetType).getFinal() & SIMPLE_FINAL_MASK) == SIMPLE_FINAL_MASK )
				{
					// Error !!
					parser.OnError( XMLSchemaError.ERR_DERIVATION_INVALID_BASE_EXTENSION, m_locator );
				}
				// SimpleType
				XSCSimpleTypeDefinition fs = null;
				fs = (XSCSimpleTypeDefinition)targetType;
				m_complex.setBaseTypeDefinition( targetType);
				m_complex.setContentModel( fs );
			}
			//
			m_complex.addAnnotation( m_annotation );
			//
			// Attribute を集めて登録する。
			int idx = m_attrGroupVec.Count;
			// 
			XSCWildcard gwc= null;
			// Each group reference is read as a string array, with the namespace at index 0 and
			// the local name at index 1. Walking the references from last to first and inserting
			// each accepted use at index 0 puts group uses ahead of local ones; for example,
			// groups G1(a) and G2(b) over local x give [a, b, x].
			while( (--idx) >= 0 ) 
			{
				string[] groupref = (string[])m_attrGroupVec[idx];
				XSCSchema group_schema = base.getReferencedSchema(groupref[0] );
				XSCAttributeGroupDefinition ag = null;
				if( null != group_schema )
				{
					ag = group_schema.getAttributeGroupDefinitionVector( groupref[0], groupref[1] );
				}
				if( null == ag )
				{
					ag = getAttributeGroupDefinition( groupref[0], groupref[1], group_schema );
				}
				// A group found neither in its namespace's schema nor through
				// getAttributeGroupDefinition is reported and skipped. The namespaced error gets
				// the whole reference array.
				if( null == ag ){
					if( null == groupref[0]){
						parser.OnError( ERR_UNKNOWN_ATTRGROUP, new string[]{groupref[1]}, m_locator );
					}else{
						parser.OnError( ERR_UNKNOWN_ATTRGROUP_NS, groupref, m_locator );
					}
					continue;
				}
                //
				System.Collections.ArrayList atlist = ag.AttributeUse;
				int atcnt = atlist.Count;
				XSCAttributeUse[] newAttrUse = new XSCAttributeUse[atcnt];
                // copyAttributeUses fills newAttrUse with one use per group entry, made for
                // m_complex. If it returns false, the type is left UNSOLVED for a later call; an
                // exception is only reported.
                if (atcnt > 0)
                {
                    try
                    {
                        if (false == XSCComplexTypeDefinitionFactory.copyAttributeUses(m_complex, atlist, newAttrUse, group_schema))
                        {
                            m_resolved = UNSOLVED;
                            return false;
                        }
                    }catch( XMLSchemaException me )
                    {
                        parser.OnError(me.ErrorCode, me.Message, m_locator);
                    }
                }
				// attribute declaration の重複をチェック
				for( int i = 0; i < atcnt; ++i )
				{
					string name = newAttrUse[i].getAttributeDeclaration().getName();
					string tns = newAttrUse[i].getAttributeDeclaration().getTargetNamespace();
					for( int j = m_attrUseVec.Count, k = 0; k < j; ++k )
					{
						XSCAttributeUse ause = (XSCAttributeUse)m_attrUseVec[k];
						XSCAttributeDeclaration adecl = ause.getAttributeDeclaration();
						if( null == adecl ) continue;
						if( name.Equals( adecl.getName() ) )
						{
							// match name
							if(   ( ( null == tns ) && ( null == adecl.getTargetNamespace() ) )
								||( ( null != tns ) && ( tns.Equals( adecl.getTargetNamespace() ) ) ) )
							{
								if( null == tns )
								{
									parser.OnError( XMLSchemaError.ERR_DUPLICATED_LOCAL_ATTRIBUTE, new string[]{name},m_locator );
								}
								else
								{
									parser.OnError( XMLSchemaError.ERR_DUPLICATED_LOCAL_ATTRIBUTE_NS, new string[]{tns,name},m_locator );
								}
								newAttrUse[i] = null;
								break;
							}
						}
					}
					if( null != newAttrUse[i] )
					{
						m_attrUseVec.Insert( 0, newAttrUse[i] );
					}
				}
				//
				XSCWildcard gw = ag.getAttributeWildcard();
				if( null != gw )
				{
					if( null != gwc )
					{
						try
						{
							gwc.intersection( gw );
						}catch( XMLSchemaException )
						{
							parser.OnError( XMLSchemaError.ERR_ATTRGROUP_ATTRIBUTE_WILDCARD_FAILURE, m_locator );
						}
					}
					else
					{
						gwc = XSCWildcardFactory.makeClone( gw, group_schema );
					}
				}
			}
			//
			idx = m_attrUseVec.Count;
			System.Collections.ArrayList cattrUseVec = m_complex.getAttributeUse();
			// ローカルの attribute declaration を ComplexType に設定する。
			while( (--idx) >= 0 ) 
			{
				XSCAttributeUse nause = (XSCAttributeUse)m_attrUseVec[idx];
				string name = nause.getAttributeDeclaration().getName();
				string tns = nause.getAttributeDeclaration().getTargetNamespace();
				for( int i = cattrUseVec.Count, j = 0; j < i; ++j )
				{
					XSCAttributeDeclaration am = ((XSCAttributeUse)cattrUseVec[j]).getAttributeDeclaration();
					if( null == am ) continue;
					// match name
					if( name.Equals( am.getName() ) )
					{
						if( (null == tns) && (null == am.getTargetNamespace()) )
						{
							parser.OnError( XMLSchemaError.ERR_DUPLICATED_LOCAL_ATTRIBUTE, new string[]{name},m_locator );
							nause = null;
							break;
						}
						else if( (null != tns) && ( tns.Equals( am.getTargetNamespace() ) ) )
						{
							parser.OnError( XMLSchemaError.ERR_DUPLICATED_LOCAL_ATTRIBUTE_NS, new string[]{tns,name},m_locator );
							nause = null;
							break;
						}
					}
				}
				if( null != nause )
				{
					m_complex.addAttributeUsePair( nause );
				}
			}
			//
			if( null != gwc )
			{
				if( null == m_wildcard )
				{
					gwc.setAnnotation( null );
					m_wildcard = gwc;
				}
				else
				{
					try
					{
						m_wildcard.intersection( gwc );
					}catch( XMLSchemaException )
					{
						parser.OnError( XMLSchemaError.ERR_ATTRGROUP_ATTRIBUTE_WILDCARD_FAILURE, m_locator );
					}
				}
			}
			//
			if( targetType.isSimpleTypeDefinition() )
			{
				if( null != m_wildcard )
				{
					m_complex.setAttributeWildcard( m_wildcard );
				}
				replaceComplexType( foundSchema, targetType, parser );
				m_resolved = SOLVED;
				return true;
			}
			//
			XSCWildcard base_wildcard = foundComplex == null ? null : foundComplex.getAttributeWildcard();
			if( base_wildcard == null )
			{
				// ベースに WCC が無い場合
				if( m_wildcard != null)
				{
					m_complex.setAttributeWildcard( m_wildcard );
				}
			}
			else
			{
				// ベースに WCC が有る場合
				if( m_wildcard != null)
				{
					try{
						m_wildcard.union( base_wildcard );
						m_complex.setAttributeWildcard( m_wildcard);
					}catch( XMLSchemaException )
					{
						parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_ATTRWC_INTER_FAILURE, m_locator);
						m_wildcard.setNamespaceConstraintValue( (string[]) null );// ##any
						m_complex.setAttributeWildcard( m_wildcard );
					}
				}
				else
				{
					m_complex.setAttributeWildcard( XSCWildcardFactory.makeClone( base_wildcard, foundSchema ) );
				}
			}
			// replaceComplexType gets the found schema and base only on the two successful
			// endings; the fallback paths that call it pass null for both.
			replaceComplexType( foundSchema, targetType, parser );
			m_resolved = SOLVED;
			return true;
		}
	}
}
