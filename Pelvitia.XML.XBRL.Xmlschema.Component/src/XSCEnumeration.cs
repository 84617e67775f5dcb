using System;
using XSDateTime = Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime;
using XSQName = Pelvitia.XML.XBRL.Xmlschema.Util.XSQName;
using XSDuration = Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration;
using FiXmlStringType = Pelvitia.XML.XBRL.Xmlschema.Util.FiXmlStringType;

namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	/// <summary>
	/// Holds one enumeration facet value together with a type code. Each typed getter casts m_Obj
	/// only when its code matches and otherwise throws, so setValueType must agree with the runtime
	/// type of setValue's argument.
	/// </summary>
	public class XSCEnumeration:XSCConstraintFacet, BaseTypeDependValue
	{
		/// <summary> アノテーション JAXPはブロックを使用していない。
		/// 
		/// </summary>
		protected internal XSCAnnotation m_Annotation;
		
		/// <summary> 値 JAXPはブロックを使用していない。
		/// 
		/// </summary>
		protected internal System.Object m_Obj;
		
		/// <summary> JAXPはブロックを使用していない。</summary>
		private int Enumeration_type;
		/// <summary> それぞれのページも参照してください。
		/// それぞれ、組み込みか派生かなどは違うので、正直なところは、
		/// ここに書いてあるものはあまり当てにならない。
		/// それぞれのオブジェクトを見たほうがいい。
		/// </summary>
		private int[] ListUnion_Enumeration_type;
		private void  InitBlock()
		{
			// A code of 0 matches no typed getter, so until setValueType is called every
			// getXxxValueEnumeration throws and getListValueEnumeration returns m_Obj unchanged.
			Enumeration_type = 0;

		}
		/// <summary> XSCEnumerationコンストラクタ<p>
		/// XSCEnumerationを作成する。
		/// 
		/// </summary>
		internal XSCEnumeration()
		{
			InitBlock();
		}
		
		/// <summary> setterメソッド<p> Enumerationへの値を設定する。
		/// 
		/// </summary>
		/// <param name="value">  Enumerationの値
		/// </param>
		/// <since> 2002.01.15
		/// </since>
		internal virtual void  setValue(System.Object value_Renamed)
		{
			m_Obj = value_Renamed;
		}
		
		/// <summary> Enumerationの値を返す。
		/// 
		/// </summary>
		/// <returns> System.Object Enumerationの値
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		public virtual System.Object getValue()
		{
			return m_Obj;
		}
		
		/// <summary> setterメソッド<p> Enumerationへアノテーションを設定する。
		/// 
		/// </summary>
		/// <param name="annotation">  Enumerationのアノテーション
		/// </param>
		/// <since> 2002.01.15
		/// </since>
		internal virtual void  setAnnotation(XSCAnnotation annotation)
		{
			m_Annotation = annotation;
		}
		
		/// <summary> Enumerationのアノテーションを返す。
		/// 
		/// </summary>
		/// <returns> XSCAnnotation Enumerationのアノテーション
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		public virtual XSCAnnotation getAnnotation()
		{
			return m_Annotation;
		}
		
		/// <summary> ファセットの種類を取得する。
		/// [enumeration値域制限(値空間) (enumeration)] XSCEnumerationでは、OTHER_FACETSを返す。
		/// 
		/// </summary>
		/// <returns> OTHER_FACETS
		/// </returns>
		/// <since> 2002.12.23
		/// </since>
		public override int getFacetType()
		{
			// Returns the facet-kind code 5 for every enumeration.
			return 5;
		}
		
		/// <summary> Enumerationの値の型を設定する。<p> XSCEnumerationの型は、STRING型（ID型、Name型）のみが指定できる。
		/// 
		/// </summary>
		/// <param name="facet_type"> Enumerationの値の型
		/// </param>
		/// <since> 2002.01.15
		/// </since>
		internal virtual void  setValueType(int facet_type)
		{
			// The code written here decides which getter can read the value: 1 string, 2 float, 3
			// double, 4 decimal, 5 int, 6 long, 7 dateTime, 9 duration, 10 byte array, 11 boolean,
			// 12 QName.
			Enumeration_type = facet_type;
		}

		/// <summary> Enumerationの値の 値の型を返す。<p> JAXPはブロックを使用していない。
		/// 
		/// </summary>
		/// <returns> Enumerationの値の型
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		public virtual int getValueType()
		{
			return Enumeration_type;
		}
		
		/// <summary> EnumerationをListやUnionで使うときは、それぞれの項目の値の型を見る。<p> JAXPはブロックを使用していない。
		/// 
		/// </summary>
		/// <returns> EnumerationのListやUnionの項目の値の型
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		public virtual int[] getListUnionValueType()
		{
			return ListUnion_Enumeration_type;
		}
		
		/// <summary> ListやUnionの場合の各項目の値の型を設定する。<p>
		/// 
		/// </summary>
		/// <param name="facet_type">
		/// </param>
		/// <since> 2002.01.15
		/// </since>
		internal virtual void  setListUnionValueType(int[] facet_type)
		{
			// A non-null array here makes getListValueEnumeration return m_Obj without any typed
			// cast. The array is stored as given, not copied.
			ListUnion_Enumeration_type = facet_type;
		}

		/// <summary> Enumerationの値の取得<p> Enumerationが、Stringの場合の値を返す。
		/// 
		/// </summary>
		/// <returns> String Enumerationの値(Stringの場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がSTRINGでない場合
		/// 
		/// </exception>
		public virtual System.String getStringValueEnumeration()
		{
			if (Enumeration_type == 1)
			{
				// If the code is 1 but m_Obj is not a string, the cast throws InvalidCastException
				// rather than XMLSchemaException.
				return (System.String) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6030);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、ID型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> XSQName Enumerationの値（ID型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がQNAMEでない場合
		/// 
		/// </exception>
		public Pelvitia.XML.XBRL.Xmlschema.Util.XSQName getQNameValueEnumeration()
		{
			if (Enumeration_type == 12)
			{
				return (Pelvitia.XML.XBRL.Xmlschema.Util.XSQName) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(32516);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、Float型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> float Enumerationの値（Float型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がFLOATでない場合
		/// 
		/// </exception>
		public virtual float getFloatValueEnumeration()
		{
			if (Enumeration_type == 2)
			{
				// Unboxing requires a boxed float exactly. A boxed double stored under code 2
				// throws InvalidCastException.
				return (float) ((float) m_Obj);
			}
			else
			{
				throw new XMLSchemaException(6027);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、Double型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> double Enumerationの値（Double型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がDOUBLEでない場合
		/// 
		/// </exception>
		public virtual double getDoubleValueEnumeration()
		{
			if (Enumeration_type == 3)
			{
				return (double) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6025);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、BigDecimal型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> BigDecimal Enumerationの値（BigDecimal型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がdecimalでない場合
		/// 
		/// </exception>
		public virtual System.Decimal getDecimalValueEnumeration()
		{
			if (Enumeration_type == 4)
			{
				return (System.Decimal) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6024);
			}
		}

		/// <summary> Enumerationの値の取得<p> Enumerationが、Integer型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> int Enumerationの値（Integer型の場合）
		/// </returns>
		/// <CALLEDFROM> XSType, XSIntTypeDefinition, XSByteTypeDefinition, XS *TypeDefinition
		/// </CALLEDFROM>
		/// <calledby> XSCEnumeration. 
		/// </calledby>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がINTEGERでない場合
		/// 
		/// </exception>
		public virtual int getIntValueEnumeration()
		{
			if (Enumeration_type == 5)
			{
				// The same exact-type rule applies: a boxed long stored under code 5 fails to
				// unbox as int.
				return (int) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6028);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、long型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> long Enumerationの値（long型の場合）
		/// </returns>
		/// <calledby> XSCEnumeration. 
		/// </calledby>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がLONGでない場合
		/// 
		/// </exception>
		public virtual long getLongValueEnumeration()
		{
			if (Enumeration_type == 6)
			{
				return (long) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6029);
			}
		}

		/// <summary> Enumerationの値の取得<p> Enumerationが、DateTime型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> XSDateTime Enumerationの値（DateTime型の場合）
		/// </returns>
		/// <calledby> XSCEnumeration. 
		/// </calledby>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がDATETIMEでない場合
		/// 
		/// </exception>
		public virtual XSDateTime getDateTimeValueEnumeration()
		{
			if (Enumeration_type == 7)
			{
				return (XSDateTime) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6023);
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationが、Duration型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> XSDuration Enumerationの値（Duration型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がDURATIONでない場合
		/// 
		/// </exception>
		public virtual Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration getDurationValueEnumeration()
		{
			if (Enumeration_type == 9)
			{
				return (Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6026);
			}
		}

		/// <summary> Enumerationの値の取得<p> Enumerationが、Byte型である場合の値を返す。
		/// 
		/// </summary>
		/// <returns> byte Enumerationの値（Byte型の場合）
		/// </returns>
		/// <since> 2002.01.15
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がBYTEでない場合
		/// 
		/// </exception>
		public virtual sbyte[] getByteValueEnumeration()
		{
			if (Enumeration_type == 10)
			{
				return (sbyte[]) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(6022);
			}
		}

		public virtual System.Object getListValueEnumeration()
		{
			// For list or union item types the value is returned as stored, since the per-item
			// codes rather than Enumeration_type describe it.
			if (ListUnion_Enumeration_type != null)
			{
				// JAXP
				return m_Obj;
			}
			//*** [Objects ITEM_TYPE]
			switch (Enumeration_type)
			{
				
				// Each case casts to the array form of the item type, so a list enumeration must
				// store an array whose element type matches the code. Code 12 and unknown codes
				// fall to the default and are returned uncast.
				case 1: 
					return (System.String []) m_Obj;
				
				case 2: 
					return (float []) m_Obj;
				
				case 3: 
					return (Double []) m_Obj;
				
				case 4: 
					return (System.Decimal []) m_Obj;
				
				case 6: 
					return (System.Int64 []) m_Obj;
				
				case 5: 
					return (int []) m_Obj;
				
				case 7: 
					return (XSDateTime []) m_Obj;
				
				case 9: 
					return (XSDuration []) m_Obj;
				
				case 10: 
					// Byte-array items are jagged: one sbyte[] per list item.
					return (System.SByte[][]) m_Obj;
				
				case 11: 
					return (bool[]) m_Obj;
				
				// それ以外
				default: 
					return m_Obj;
				
			}
		}
		
		/// <summary> Enumerationの値の取得<p> Enumerationの値（Union型）を返す。
		/// 
		/// 
		/// ユニオンは常にリストの場合は、getListValueEnumerationを使用する。ユニオンのリストを使う場合はすこし違ったプログラミングが
		/// 必要になるので注意！ユニオンがListかどうかは、getListUnionValueType
		/// を確認するべしｗユニオンの場合の参照は（XSCEnumeration）のm_ListUnion_Enumeration_typeを確認する。
		/// 
		/// </summary>
		/// <returns> System.Object Enumerationの値（Union型の場合）
		/// </returns>
		/// <CALLEDFROM> XSType::getValue(Value value, XMLNSMap values, XSNamespaceInfoList
		/// nsList)
		/// </CALLEDFROM>
		/// <calledby> XMLSchema_component_node.
		/// </calledby>
		/// <since> 2002.01.15
		/// </since>
		public virtual System.Object getUnionValueEnumeration()
		{
			//*** [Objects ITEM_TYPE]
			return m_Obj;
		}

		/// <summary>
		/// These scalar getters always throw for an enumeration facet, whatever its value type.
		/// Callers have to use the getXxxValueEnumeration methods instead.
		/// </summary>
		public virtual System.String getStringValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"string"});
		}
		
		/// <summary> Floatの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> float Float の値
		/// </returns>
		/// <CALLEDFROM> XSDuration.compare, AG14_complianceAssertionTypeDefinitionCheck.
		/// compare,
		/// XSType.checkIsValid
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのFloat以外の場合
		/// 
		/// </exception>
		public virtual float getFloatValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"float"});
		}
		
		/// <summary> Doubleの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> double Doubleの値
		/// </returns>
		/// <CALLEDFROM> XSDuration.compare, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_12_MaxExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_13_MaxInclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_14_MinExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_15_MinInclusive, XSType.checkIsValid
		/// 
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのDouble以外の場合
		/// 
		/// </exception>
		public virtual double getDoubleValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"double"});
		}
		
		/// <summary> BigDecimalの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> BigDecimal BigDecimalの値
		/// </returns>
		/// <CALLEDFROM> XSDuration.compare, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_12_MaxExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_13_MaxInclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_14_MinExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_15_MinInclusive, XSType.checkIsValid
		/// 
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのdecimal以外の場合
		/// 
		/// </exception>
		public virtual decimal getDecimalValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"decimal"});
		}
		
		/// <summary> intの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue（2003/08/04 またはExceptionに修正
		/// 例外となる
		/// 
		/// </summary>
		/// <returns> int IntFacet の値
		/// </returns>
		/// <CALLEDFROM> XSIntTypeDefinition.getTotalDigitsFacet, XSIntTypeDefinition.
		/// getFractionDigitsFacet, AG14_complianceAssertionTypeDefinitionCheck.getTotalDigits,
		/// AG14_complianceAssertionTypeDefinitionCheck.getFractionDigits,
		/// XSIntTypeDefinition.getTotalDigitsFacet, XSIntTypeDefinition.
		/// getFractionDigitsFacet, AG14_complianceAssertionTypeDefinitionCheck.getLength,
		/// AG14_complianceAssertionTypeDefinitionCheck.getMaxLength,
		/// AG14_complianceAssertionTypeDefinitionCheck
		/// </CALLEDFROM>
		/// <since> 2002.09.26
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットとして設定されていない場合
		/// 
		/// </exception>
		public virtual int getIntValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"int"});
		}
		
		/// <summary> longの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue（2003/08/04 またはExceptionに修正
		/// 例外となる
		/// 
		/// </summary>
		/// <returns> long LongFacet の値
		/// </returns>
		/// <CALLEDFROM> XSType, XSIntTypeDefinition, XSByteTypeDefinition, XS *TypeDefinition
		/// </CALLEDFROM>
		/// <calledby> XSCEnumeration, XSCMinInclusive, XSCMinExclusive, XSCMaxInclusive,
		/// XSCMaxExclusive
		/// </calledby>
		/// <since> 2002.09.26
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットとして設定されていない場合
		/// 
		/// </exception>
		public virtual long getLongValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"long"});
		}
		
		/// <summary> DateTimeの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> XSDateTime DateTimeの値
		/// </returns>
		/// <CALLEDFROM> AG14_complianceAssertionTypeDefinitionCheck.getA14_12_MaxExclusive,
		/// AG14_complianceAssertionTypeDefinitionCheck.getA14_13_MaxInclusive,
		/// AG14_complianceAssertionTypeDefinitionCheck.getA14_14_MinExclusive,
		/// AG14_complianceAssertionTypeDefinitionCheck.getA14_15_MinInclusive,
		/// XSType.checkIsValid
		/// 
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのDateTime以外の場合
		/// 
		/// </exception>
		public virtual Pelvitia.XML.XBRL.Xmlschema.Util.XSDateTime getDateTimeValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"dateTime"});
		}
		
		/// <summary> Durationの値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> XSDuration Durationの値
		/// </returns>
		/// <CALLEDFROM> XSDuration.compare, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_12_MaxExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_13_MaxInclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_14_MinExclusive, AG14_complianceAssertionTypeDefinitionCheck.
		/// getA14_15_MinInclusive, XSType.checkIsValid
		/// 
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのDuration以外の場合
		/// 
		/// </exception>
		public virtual Pelvitia.XML.XBRL.Xmlschema.Util.XSDuration getDurationValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"duration"});
		}
		
		/// <summary> byte[]の値を返す。<p> 他のタイプのファセットが、getメソッドで呼ばれた場合、Continue例外となる
		/// 
		/// </summary>
		/// <returns> byte[] byteの値
		/// </returns>
		/// <CALLEDFROM> XSType.checkIsValid, XSType.isldIdentityConstraintValue
		/// </CALLEDFROM>
		/// <since> 2002.03.20
		/// </since>
		/// <exception cref="SchemaComponentException"> ファセットの型がEnumerationのbyte[]以外の場合
		/// 
		/// </exception>
		public virtual sbyte getByteValue()
		{
			throw new XMLSchemaException(5894, new System.String []{"byte"});
		}
		
		public virtual bool getBooleanValue()
		{
			// Unlike the other scalar getters, boolean is served here when the code is 11, and
			// there is no separate boolean enumeration getter.
			if (Enumeration_type == 11)
			{
				return (bool) m_Obj;
			}
			else
			{
				throw new XMLSchemaException(5894, new System.String []{"boolean"});
			}
		}
	}
}
