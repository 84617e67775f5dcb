using System;

namespace Pelvitia.XML.XBRL.XWand.Taxonomy.Contentmodel.Impl
{
	/// <summary>
	/// A complex type with simple content: a simple value, restricted by facets, with
	/// attributes.
	/// </summary>
	[Serializable]
	public sealed class SimpleContentImpl : ContentTypeImpl, SimpleContent
	{
		public SimpleContentImpl(XMLSchema schema) : base(schema, true)
		{
		}

		public override ContentTypeType getContentType()
		{
			return ContentTypeType.CONTENT_TYPE_SIMPLE;
		}
	}
}
