using System;
using Pelvitia.XML.XBRL.Support;
using Pelvitia.XML.XBRL.XWand.Helper;
using Pelvitia.XML.XBRL.XWand.Taxonomy.Internal;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A simple type definition: a restriction of a base simple type by facets, or a type built
	/// on an anonymous child simple type.
	/// </summary>
	[Serializable]
	public sealed class SimpleTypeImpl : DerivedTypeImpl, SimpleType
	{
		public SimpleTypeImpl(XMLSchema schema) : base(schema, true)
		{
		}

		/// <summary>
		/// A new name is checked against the owner schema once the type is registered there.
		/// </summary>
		protected internal override void checkName(string name)
		{
			XMLSchemaInt owner = (XMLSchemaInt) OwnerXMLSchema;
			if (owner.SimpleTypes.contains(this))
				owner.checkSimpleType(this, name);
		}

		/// <summary>
		/// Only a simple type can be the base of a simple type.
		/// </summary>
		protected internal override bool acceptBaseType(int baseType, SchemaCorpus corpus)
		{
			return baseType != -1 && corpus.getNodeType(baseType) == SchemaCorpus.SIMPLE_TYPE_NODE;
		}
	}
}
