/*
 * Links an attribute declaration to a required flag and an optional default or fixed value
 * constraint, caching the declaration's name and an interned namespace index.
 * `getValueConstraintValue` turns the stored constraint into a typed value through the
 * declaration's simple type, and falls back to a hard-coded enumeration when that evaluation
 * throws.
 */
using System;
using Pelvitia.XML.XBRL.Xmlschema.Util;
namespace Pelvitia.XML.XBRL.Xmlschema.Component
{
	
	public class XSCAttributeUse:XSCAbstractSchemaComponent
	{
		/// <summary>
		/// Value constraint kinds; `InitBlock` starts every instance at NONE.
		/// </summary>
		public const int DEFAULT = 1;
		public const int FIXED = 2;
		public const int NONE = 3;
		
		private const int ENUMERATION_HARDCODE = 1;
		
		private System.String m_name;
		/// <summary>
		/// Index into `namespaceNameList` obtained by `intern`; `getTargetNamespace` maps it back
		/// to the URI string.
		/// </summary>
		private int m_namespaceURI;
		
		private XSCAttributeDeclaration m_AttrDecl;
		private bool m_require = false;
		private XSQName m_constraintvalue = null;
		private int m_constrainttype;
		
		private void  InitBlock()
		{
			m_constrainttype = NONE;
		}
		internal XSCAttributeUse(NamespaceNameList namespaceNames):this((XSCAttributeDeclaration) null, false, namespaceNames)
		{
		}
		internal XSCAttributeUse(XSCAttributeDeclaration attrDecl, bool required, NamespaceNameList namespaceNames):base(namespaceNames)
		{
			InitBlock();
			setAttributeDeclaration(attrDecl);
			m_require = required;
		}
		
		protected internal virtual void  setAttributeDeclaration(XSCAttributeDeclaration attrDecl)
		{
			// A null declaration is stored, but the cached name and namespace keep their previous
			// values.
			if ((m_AttrDecl = attrDecl) != null)
			{
				m_name = m_AttrDecl.getName();
				m_namespaceURI = namespaceNameList.intern(m_AttrDecl.getTargetNamespace());
			}
		}
		public virtual XSCAttributeDeclaration getAttributeDeclaration()
		{
			return m_AttrDecl;
		}
		public System.String getName()
		{
			return m_name;
		}
		internal void  setName(System.String name)
		{
			m_name = name;
		}
		public System.String getTargetNamespace()
		{
			return namespaceNameList[m_namespaceURI];
		}
		internal void  setTargetNamespace(System.String namespaceURI)
		{
			m_namespaceURI = namespaceNameList.intern(namespaceURI);
		}
		protected internal virtual void  setRequired(bool required)
		{
			m_require = required;
		}
		public virtual bool isRequired()
		{
			return m_require;
		}
		internal virtual void  setValueConstraintString(XSQName value_Renamed)
		{
			m_constraintvalue = value_Renamed;
		}
		internal virtual void  setValueConstraintType(int constraint)
		{
			m_constrainttype = constraint;
		}
		internal virtual void  setValueConstraint(int constraint, XSQName value_Renamed)
		{
			setValueConstraintString(value_Renamed);
			setValueConstraintType(constraint);
		}
		/// <summary>
		/// Returns null when there is no declaration, no constraint value or no type definition.
		/// </summary>
		public BaseTypeDependValue getValueConstraintValue()
		{
			if (m_AttrDecl != null && m_constraintvalue != null)
			{
				XSCSimpleTypeDefinition typedef_Renamed;
				if ((typedef_Renamed = m_AttrDecl.getTypeDefinition()) != null)
				{
					try
					{
						return typedef_Renamed.evaluateString(m_constraintvalue);
					}
					catch (XMLSchemaException)
					{
						// When the type cannot evaluate the text, the raw qualified name is
						// returned as an enumeration value marked as hard-coded.
						XSCEnumeration enumer = new XSCEnumeration();
						enumer.setValue(m_constraintvalue.QualifiedName);
						enumer.setValueType(ENUMERATION_HARDCODE);
						return enumer;
					}
				}
			}
			return null;
		}
		public System.String getValueConstraintString()
		{
			if (m_constraintvalue == null)
				return null;
			return m_constraintvalue.QualifiedName;
		}
		public virtual int getValueConstraintType()
		{
			return m_constrainttype;
		}
		/// <summary>
		/// Copies from `sc` through the setter so that the name and namespace are refreshed, while
		/// the constraint value is shared as the same `XSQName` object.
		/// </summary>
		internal virtual void  Clone(XSCAttributeUse sc)
		{
			setAttributeDeclaration(sc.m_AttrDecl);
			m_require = sc.m_require;
			m_constraintvalue = sc.m_constraintvalue;
			m_constrainttype = sc.m_constrainttype;
		}
	}
}
