/*
 * Resolves a complex type that extends another type through complex content, once its base type
 * can be found. The constructor records the derived type, the base's expanded name, the derived
 * particle, attribute uses, attribute group references, wildcard and annotation. resolve finds the
 * base and reports self-reference, a simple base, a missing base or a content-type mismatch,
 * replacing the base with anyType or an unknown type. Otherwise it merges base and derived
 * particles, gathers attribute uses from groups and local declarations, and combines the
 * wildcards. The inherited m_resolved state becomes TRYING on entry and SOLVED on every true
 * return. It becomes UNSOLVED on every false return, such as when the base is not yet complete or
 * a copy step fails, so a later call can try again.
 */
using System;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/*------------------------------------------------------------------*/
	/* UnsolvedExtentedComplexContent                                   */
	/*------------------------------------------------------------------*/
	/// <summary>
	/// Title : UnsolvedExtentedComplexContent
	/// Detail : ComplexType が ComplexContentType#extention である状態
	/// </summary>
	public class UnsolvedExtentedComplexContent : UnsolvedComplexType
	{
		/******************************************************/
		/* 定数                                                                                                                       */
		/******************************************************/
		/// <summary>参照先の AttributeGroup が見つからない (名前空間なし)</summary>
		private const short ERR_UNKNOWN_ATTRGROUP = 5925;
		/// <summary>参照先の AttributeGroup が見つからない (名前空間あり)</summary>
		private const short ERR_UNKNOWN_ATTRGROUP_NS = 5926;
		/// <summary>派生型の AttributeWildcard がベースの AttributeWildcard の部分集合でない</summary>
		private const short ERR_ATTRWC_NOT_SUBSET = 5954;

		/******************************************************/
		/* メンバー変数                                                                                                               */
		/******************************************************/
		/// <summary>検査対象の XSCParticle オブジェクト</summary>
		private XSCParticle m_particle;

		/// <summary>要素内にローカル AttributeDeclaration 参照が存在した場合、そのローカル AttributeDeclaration 名前保管用リスト</summary>
		private System.Collections.ArrayList m_attrUseVec;

		/// <summary>検査対象の XSCAttributeGroup オブジェクトのリスト</summary>
		/// <remarks>ComplexTypeDefinition/AttributeUses中に AttributeGroupDefinition が存在した場合は、そのリストへの参照。それ以外は null</remarks>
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
		/// <param name="target">処理対象の XSCComplexTypeDefinition オブジェクト</param>
		/// <param name="expandedName">ComplexTypeDefinition/ComplexContentType/BaseType の 展開名（0：namespace, 1:name）</param>
		/// <param name="particle">ComplexTypeDefinition/Particle オブジェクト。ContentModel が存在しない時は null</param>
		/// <param name="attrUseVec">AttributeUse のリスト。ComplexTypeDefinition/AttributeUses が存在しない場合は null</param>
		/// <param name="attrGroupVec">AttributeGroup のリスト。ComplexTypeDefinition/AttributeUses の attributeGroup を保持する場合は null</param>
		/// <param name="wildcard">ComplexTypeDefinition/AttributeUses/Wildcard オブジェクト。存在しない時は null</param>
		/// <param name="annotation">ComplexType の Annotation。存在しない時は null</param>
		/// <param name="isRedefineBase">BaseType 参照が Redefine 由来の SimpleType または ComplexType 参照かどうか</param>
		/// <param name="locator">target の位置情報。不明時は null</param>
		public UnsolvedExtentedComplexContent(XSCComplexTypeDefinition target, string[] expandedName,
			XSCParticle particle, System.Collections.ArrayList attrUseVec, System.Collections.ArrayList attrGroupVec,
			XSCWildcard wildcard, XSCAnnotation annotation, bool isRedefineBase, bool isRedefined, Pelvitia.XML.XBRL.Sax.Locator locator):base(target.namespaceNameList)
		{
			// The fields set here, such as m_complex, m_namespaceURI, m_localName, m_locator and
			// the redefine flags, are inherited from UnsolvedComplexType. The namespace is kept as
			// the value returned by intern and turned back into the URI through the list's indexer
			// at the start of resolve.
			m_complex = target;
			m_namespaceURI = namespaceNameList.intern(expandedName[0]);
			m_localName = expandedName[1];
			m_particle = particle;
			m_attrUseVec = attrUseVec;
			m_attrGroupVec = attrGroupVec;
			m_wildcard = wildcard;
			m_annotation = annotation;
			m_isRedefineBase = isRedefineBase;
			m_isRedefined = isRedefined;
			m_locator = locator;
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
		public override bool resolve (XSCSchema dummySchema, Pelvitia.XML.XBRL.Xmlschema.Parser.XMLSchemaParser parser) 
		{
			string nsURI = namespaceNameList[m_namespaceURI];
			if( m_resolved == SOLVED )
			{
				// 既に検索済み 探せた。
				return true;
			}
			// TRYING marks resolution as in progress. Only SOLVED takes the early return above, so
			// any other state runs the whole method again.
			m_resolved = TRYING;
			XSCSchema foundSchema = null;
			// A base in the XML Schema namespace is looked up in m_schema. Any other namespace
			// needs its schema from getReferencedSchema; when there is none, the type is finished
			// as unknown content with an error and still reported as resolved.
			if( XMLSchemaComponent.W3C_2001_SchemaNS != nsURI )
			{
				foundSchema = this.getReferencedSchema();
				if( null == foundSchema )
				{
					// 見つからなかった。
					parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_UNKNOWN_BASETYPE , m_locator );
					setUnknownComplexContent( null, parser );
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
						parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_CIRC_BASETYPE, m_locator );
						m_complex.setBaseTypeDefinition( new XSCAnyType( parser.namespaceNameList) );
						setDummyParticle( m_complex, foundSchema );
						replaceComplexType( null, null, parser );
						// 解決済みとして登録し、true を返却する。
						m_resolved = SOLVED;
						return true;
					}
				}
			}
			//
			XSCDataTypeDefinition co = foundSchema.getTypeDefinitionVector( nsURI, m_localName );
			if( null == co )
			{
				co = getTypeDefinition( foundSchema );
			}
			if( (XSCSchema.W3C_2001_SchemaNS.Equals(nsURI)) && (XSCSchema.ANY_TYPE.Equals(m_localName) ) )
			{
				// Base type の any type
				co = new XSCAnyType( parser.namespaceNameList);
			}
			if( co == null )
			{
				// エラー 参照先の XSCComplexTypeDefinition が見つからない。
				// -fx ComplexType#extention の BaseType の 参照先未解決
				parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_UNKNOWN_BASETYPE , m_locator );
				setUnknownComplexContent( null, parser );
				m_resolved = SOLVED;
				return true;
			}
			// Extension through complex content needs a complex base, so a simple base is reported
			// and replaced by anyType with a dummy particle, which leaves the derived type usable.
			if( co.isSimpleTypeDefinition() )
			{
				// error !!
				// -fx ComplexType#extention の BaseType が unsolved ではあるが SimpleType であった
				// 基本型 xs:AnyType を設定して、置き換えて終了する。
				parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_NOT_COMPLEX, m_locator );
				m_complex.setBaseTypeDefinition( new XSCAnyType( parser.namespaceNameList) );
				setDummyParticle( m_complex, foundSchema );
				replaceComplexType( null, null, parser );
				m_resolved = SOLVED;
				return true;
			}
			//
			if( m_isRedefined && (((XSCComplexTypeDefinition)co).getBuildPosition() != ParseObject.POS_REDEFINE) )
			{
				if( ((XSCComplexTypeDefinition)co).getTargetNamespace() == null)
				{
					parser.OnError( XMLSchemaError.ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NOT_NS, new string[]{((XSCComplexTypeDefinition)co).getName()}, m_locator );
				}
				else
				{
					parser.OnError( XMLSchemaError.ERR_RDF_COMPLEX_NOT_REDEFINED_BASETYPE_NS, new string[]{((XSCComplexTypeDefinition)co).getTargetNamespace(),((XSCComplexTypeDefinition)co).getName()}, m_locator );
				}
			}
			// ベースタイプをコピーする。
			XSCDataTypeDefinition newBaseType = ((XSCComplexTypeDefinition)co).getBaseTypeDefinition();
			// A null base on the found type means that type is still unresolved, so its own base
			// is resolved first. An exception from resolveBaseType signals a base cycle, which
			// ends here with anyType; under a redefine the exception is dropped and the null test
			// below decides.
			if( newBaseType == null )
			{
				// XSCComplexTypeDefinition::getBaseTypeDefinition() の実体は UnsolvedComplexType を実装したオブジェクト
				try
				{
					resolveBaseType( ((XSCComplexTypeDefinition)co).getTargetNamespace(), ((XSCComplexTypeDefinition)co).getName(), foundSchema, parser );
				}
				catch( XMLSchemaException se )
				{
					// -fx BaseType の循環参照
					if( false == m_isRedefined )
					{
						parser.OnError( se.ErrorCode, se.Message, m_locator );
						m_complex.setBaseTypeDefinition( new XSCAnyType(parser.namespaceNameList) );
						setDummyParticle( m_complex, foundSchema );
						m_resolved = SOLVED;
						return true;
					}
				}
			}
			newBaseType = ((XSCComplexTypeDefinition)co).getBaseTypeDefinition();
			if( newBaseType == null )
			{
				// 参照先の ComplexType に BaseType が未設定だった、参照先が Solve でない
				parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_UNKNOWN_BASETYPE , m_locator );
				XSCUnknownComplexTypeDefinition exttype = new XSCUnknownComplexTypeDefinition( foundSchema, parser.namespaceNameList );
				m_complex.setBaseTypeDefinition( exttype );
				setDummyParticle( m_complex, foundSchema );
				replaceComplexType( null, null, parser );
				m_resolved = SOLVED;
				return true;
			}
			// -fx ContentType が user-type でないのに定義が書かれていたら、Error
			if( (((XSCComplexTypeDefinition)co).getContentType() == XSCComplexTypeDefinition.TYPE_SIMPLE ) && (null != m_complex.getContentModel() ) )
			{
				parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_ILLEGAL_CONTENTTYPE, m_locator );
				m_complex.setBaseTypeDefinition( new XSCAnyType(parser.namespaceNameList) );
				setDummyParticle( m_complex, foundSchema );
				replaceComplexType( null, null, parser );
				m_resolved = SOLVED;
				return true;
			}
			//
			if( (((XSCComplexTypeDefinition)co).getFinal() & XMLSchemaComponent.DERIVATION_EXTENSION) == XMLSchemaComponent.DERIVATION_EXTENSION )
			{
				parser.OnError( XMLSchemaError.ERR_DERIVATION_INVALID_BASE_EXTENSION, m_locator );
			}
			//
			try
			{
				// If checkCompleteComplex returns true or copyAttributeUses returns false, the
				// base cannot be used yet, so false is returned as UNSOLVED before the base type
				// is set. An exception is reported and processing continues as if both steps had
				// passed.
				if( this.checkCompleteComplex( (XSCComplexTypeDefinition)co, parser) )
				{
					m_resolved = UNSOLVED;
					return false;
				}
				else if( false == XSCComplexTypeDefinitionFactory.copyAttributeUses( (XSCComplexTypeDefinition)co, m_complex, parser.m_context.m_root) )
				{
					m_resolved = UNSOLVED;
					return false;
				}
			}catch( XMLSchemaException me )
			{
				parser.OnError( me.ErrorCode, me.Message, m_locator );
			}
			m_complex.setBaseTypeDefinition( co );
			XSCComplexTypeDefinition bctd = (XSCComplexTypeDefinition)co;
			// An empty sequence or choice adds nothing, and neither does an empty all with
			// minOccurs 0, so the derived particle is dropped. For example, a sequence with zero
			// particles sets m_particle to null, and the content then comes from the base alone.
			if( m_particle != null && m_particle.getTerm() is XSCModelGroup  )
			{
				XSCModelGroup mg = (XSCModelGroup)m_particle.getTerm();
				int comp = mg.getCompositor();
				if(  ( (comp == XSCModelGroup.COMPOSITOR_CHOICE) || (comp == XSCModelGroup.COMPOSITOR_SEQUENCE) )
				   &&(mg.ParticlesVector.Count == 0) )
				{
					m_particle = null;
				}
				else if( comp == XSCModelGroup.COMPOSITOR_ALL && m_particle.getMinOccurs() == 0 && mg.ParticlesVector.Count == 0 )
				{
					m_particle = null;
				}
			}
			if( null == m_particle )
			{
				// With no derived particle the content follows the base. Empty stays empty unless
				// the derived type is mixed, simple keeps the base's simple type, and element or
				// mixed content copies the base particles. If copyParticles returns false, the
				// type is left UNSOLVED for a later call.
				switch( bctd.getContentType() )
				{
					case XSCComplexTypeDefinition.TYPE_EMPTY:	// -fx もしContentTypeがemptyならparticleは無いのでベースのContentModel無視
						if( XSCComplexTypeDefinition.TYPE_MIXED != m_complex.getContentType() )
						{
							m_complex.setContentModel( XSCComplexTypeDefinition.TYPE_EMPTY, null );
						}
						break;
					case XSCComplexTypeDefinition.TYPE_SIMPLE:	// -fx もしContentTypeがsimpleならparticleは無いのでベースのContentModelを継承
						m_complex.setContentModel( XSCComplexTypeDefinition.TYPE_SIMPLE, bctd.getContentModel() );
						break;
					case XSCComplexTypeDefinition.TYPE_CHILDELEMENT:
					case XSCComplexTypeDefinition.TYPE_MIXED:
					{
						try
						{
							if( !XSCComplexTypeDefinitionFactory.copyParticles( bctd, m_complex, foundSchema ) )
							{
								m_resolved = UNSOLVED;
								return false;
							}
						}
						catch( XMLSchemaException me )
						{
							parser.OnError( me.ErrorCode, me.Message, m_locator );
							setDummyParticle( m_complex, foundSchema );
						}
					}
						break;
					default:
						break;
				}
			}
			else
			{
				switch( bctd.getContentType() )
				{
					// An empty base contributes no particles, so the derived particle alone
					// becomes the content model.
					case XSCComplexTypeDefinition.TYPE_EMPTY:	// -fx もしベースのContentTypeがemptyならparticleが結合
						m_complex.setContentModel( m_particle );
						break;
					case XSCComplexTypeDefinition.TYPE_CHILDELEMENT:
					case XSCComplexTypeDefinition.TYPE_MIXED:	// -fx もしベースのContentTypeがchildelmentかmixedならスロットしてからparticleが結合
					{
						try
						{
							if( !XSCComplexTypeDefinitionFactory.copyParticles( bctd, m_complex, foundSchema ) )
							{
								m_resolved = UNSOLVED;
								return false;
							}
						}
						catch( XMLSchemaException me )
						{
							parser.OnError( me.ErrorCode, me.Message, m_locator );
							setDummyParticle( m_complex, foundSchema );
						}
						// After copyParticles the content model holds the base particles. If
						// either the base term or the derived term is a choice, the combination is
						// reported as an error but is still built.
						XMLSchemaComponent bct = ((XSCParticle)bctd.getContentModel()).getTerm();
						XMLSchemaComponent derivedp = m_particle.getTerm();
						if( ( ( bct is XSCModelGroup ) && ( ((XSCModelGroup)bct).getCompositor() == XSCModelGroup.COMPOSITOR_CHOICE ) )
							||( ( derivedp is XSCModelGroup ) && ( ((XSCModelGroup)derivedp).getCompositor() == XSCModelGroup.COMPOSITOR_CHOICE ) ) )
						{
							parser.OnError( XMLSchemaError.ERR_XSC_SEQ_WITH_CHOICE, m_locator );
						}
						//
						XSCParticle p = new XSCParticle( foundSchema, m_complex, parser.namespaceNameList);
						XSCModelGroup mg = new XSCModelGroup( foundSchema, m_complex, parser.namespaceNameList);
						try
						{
							p.setMinOccurs( 1 );
							p.setMaxOccurs( 1 );
						}
						catch( XMLSchemaException ) {}
						p.setTerm( mg );
						mg.setCompositor( XSCModelGroup.COMPOSITOR_SEQUENCE );
						if( null != m_complex.getContentModel() )
						{
							mg.addParticle( (XSCParticle)m_complex.getContentModel() );
						}
						mg.addParticle( m_particle );
						m_complex.setContentModel( p );
					}
						break;
					default:
						break;
				}
			}
			//
			if( XSCComplexTypeDefinition.TYPE_CHILDELEMENT == bctd.getContentType() )
			{
				if( XSCComplexTypeDefinition.TYPE_CHILDELEMENT != m_complex.getContentType() )
				{
					parser.OnError( XMLSchemaError.ERR_DERIVED_TYPE_WITHOUT_CONTENT_MODEL, m_locator );
				}
			}
			if( XSCComplexTypeDefinition.TYPE_MIXED == bctd.getContentType() )
			{
				if( XSCComplexTypeDefinition.TYPE_MIXED != m_complex.getContentType() )
				{
					parser.OnError( XMLSchemaError.ERR_THESE_PARTICLE_MUST_BE_MIXED, m_locator );
				}
			}
			//
			m_complex.addAnnotation( m_annotation );
			//
			// Attribute を集めて登録する。
			int idx = m_attrGroupVec.Count;
			XSCWildcard gwc = null;
			while( (--idx) >= 0 ) 
			{
				// Each reference carries a namespace and a local name. The group is looked up
				// first in the schema for that namespace and then through
				// getAttributeGroupDefinition; a group found by neither is reported and skipped.
				QNameChameleon aname = (QNameChameleon)m_attrGroupVec[idx];
				XSCSchema group_schema = base.getReferencedSchema( aname.NamespaceURI );
				XSCAttributeGroupDefinition ag = null;
				if( null != group_schema )
				{
					ag = group_schema.getAttributeGroupDefinitionVector( aname.NamespaceURI, aname.LocalName );
				}
				if( null == ag )
				{
					ag = getAttributeGroupDefinition( aname.NamespaceURI, aname.LocalName, group_schema );
				}
				if( null == ag ){
					if( null == aname.NamespaceURI){
						parser.OnError( ERR_UNKNOWN_ATTRGROUP, new string[]{aname.LocalName}, m_locator );
					}else{
						parser.OnError( ERR_UNKNOWN_ATTRGROUP_NS, aname.toStringArray(), m_locator );
					}
					continue;
				}
				//
				System.Collections.ArrayList atlist = ag.AttributeUse;
				int atcnt = atlist.Count;
				// copyAttributeUses fills newAttrUse with one use per entry of the group's list,
				// made for m_complex. If it returns false, the type is left UNSOLVED for a later
				// call.
				XSCAttributeUse[] newAttrUse = new XSCAttributeUse[atcnt];
				if( atcnt > 0)
				{
					try
					{
						if( false == XSCComplexTypeDefinitionFactory.copyAttributeUses( m_complex, atlist, newAttrUse, group_schema ) )
						{
							m_resolved = UNSOLVED;
							return false;
						}
					} catch( XMLSchemaException me )
					{
						parser.OnError( me.ErrorCode, me.Message, m_locator );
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
			// ローカルの attribute declaration を ComplexType に設定する。
			idx = m_attrUseVec.Count;
			System.Collections.ArrayList cattrUseVec = m_complex.getAttributeUse();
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
						XSCWildcard bwc = bctd.getAttributeWildcard();
						// The base wildcard is checked as a subset of the local wildcard
						// (isSubset tests its argument) before the local one is intersected with
						// the group wildcards.
						if( null != bwc && !m_wildcard.isSubset( bwc ) )
						{
							parser.OnError( ERR_ATTRWC_NOT_SUBSET, m_locator );
						}
					}catch( XMLSchemaException me )
					{
						parser.OnError( me.ErrorCode, me.Message, m_locator );
					}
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
			XSCWildcard base_wildcard = bctd.getAttributeWildcard();
			if( null == base_wildcard )
			{
				// ベースに WCC が無い場合
				if( null != m_wildcard)
				{
					m_complex.setAttributeWildcard( m_wildcard );
				}
			}
			else
			{
				// ベースに WCC が有る場合
				if( null != m_wildcard)
				{
					try
					{
						m_wildcard.union( base_wildcard );
						m_complex.setAttributeWildcard( m_wildcard);
					}catch( XMLSchemaException )
					{
						// A failed union is reported, and the local wildcard is widened by
						// clearing its namespace constraint.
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
			// Only this final path passes the found schema and base to replaceComplexType; the
			// fallback paths above that call it pass null for both.
			replaceComplexType( foundSchema, co, parser );
			m_resolved = SOLVED;
			return true;
		}
	}

}
