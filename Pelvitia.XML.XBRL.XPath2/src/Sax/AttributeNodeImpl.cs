/*
 * Represents an attribute node. It stores the name, the string value and the typed values given by
 * its creator. At construction it asks the schema corpus whether the attribute's simple type marks
 * it as ID or IDREF, and caches the answers for IsId and IsIdRefs.
 */
using System;

using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	internal class AttributeNodeImpl : NodeImpl
	{
		private Name name;
		private String value_Renamed;
		private readonly bool isId_Renamed_Field;
		private readonly bool isIdRefs_Renamed_Field;

		internal AttributeNodeImpl(
			int index,
			ContainerNodeImpl parent,
			Name name,
			int attr,
			int stype,
			String value_Renamed,
			ItemSequence typedValues) : base(index, attr, stype, null)
		{
			//
			m_parent = parent;
			// The base receives a null parent, so the NodeImpl constructor neither sets root nor
			// appends this node to the parent's child chain. Both links are set here, which keeps
			// attributes out of the parent's Children.
			root = parent.root;
			this.name = name;
			this.value_Renamed = value_Renamed;
			this.typedValues = typedValues;

			//
			SchemaCorpus corpus = SchemaCorpus;
			// Locals collect the flags because the fields are readonly; they are copied into the
			// fields once, at the end.
			bool isId_Renamed_Field = false;
			bool isIdRefs_Renamed_Field = false;
			// With no corpus, no declaration (attr is -1) or no simple type (stype is -1), both
			// flags stay false.
			if (corpus != null && -1 != attr && stype != -1)
			{
				int variety = corpus.getVarietyOfSimpleType(stype);
				switch (variety)
				{
					case 2: //atomic
						{
							int type0 = corpus.getBuiltinTypeOfAtomicSimpleType(stype);
							if (type0 != -1)
							{
								int serial = corpus.getSerialOfType(type0);
								switch (serial)
								{
									case 29: // ID
										isId_Renamed_Field = true;
										break;
									case 28: // IDREF
										isIdRefs_Renamed_Field = true;
										break;
									default:
										break;
								}
							}
							break;
						}

					// A list type can set only the IDREFS flag, and only when the built-in type of
					// its item type is IDREF. A list of IDs sets neither flag.
					case 3: //list (-> anySimpleType)
						{
							int type0 = corpus.getItemTypeOfListSimpleType(stype);
							if (type0 != -1)
							{
								int b0 = corpus.getBuiltinTypeOfAtomicSimpleType(type0);
								if (b0 != -1)
								{
									int serial = corpus.getSerialOfType(b0);
									switch (serial)
									{
										case 28: // IDREF
											isIdRefs_Renamed_Field = true;
											break;
										default:
											break;
									}
								}
							}
							break;
						}

					default:
						break;
				}
			}
			this.isId_Renamed_Field = isId_Renamed_Field;
			this.isIdRefs_Renamed_Field = isIdRefs_Renamed_Field;
		}

		override public byte Type
		{
			get
			{
				return Node_Fields.ATTRIBUTE;
			}
		}

		override public String StringValue
		{
			get
			{
				return value_Renamed;
			}
		}

		override public Name Name
		{
			get
			{
				return name;
			}
		}

		override public SafeItemIterator Children
		{
			get
			{
				return new NodeIteratorImpl(null);
			}
		}

		override public bool IsId()
		{
			return isId_Renamed_Field;
		}

		override public bool IsIdRefs()
		{
			return isIdRefs_Renamed_Field;
		}

		public override int GetHashCode()
		{
			return index;
		}

		/// <summary>
		/// Equality and the hash code both use only index, so two attribute objects with the same
		/// index compare equal.
		/// </summary>
		public override bool Equals(Object obj)
		{
			return obj != null
				&& obj is AttributeNodeImpl
				&& ((AttributeNodeImpl)obj).index == index;
		}
	}
}
