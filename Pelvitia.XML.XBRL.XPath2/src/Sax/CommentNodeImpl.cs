/*
 * Stands for a comment in the node tree, with no name and no schema declaration. Passing -1 for
 * both schema indexes and the parent to the base constructor links it at the end of the parent's
 * child list, and its text serves as both string value and typed value.
 */
using Pelvitia.XML.XBRL.XPath2.DM;
using Pelvitia.XML.XBRL.Xsc;

namespace Pelvitia.XML.XBRL.XPath2.Sax
{
	internal sealed class CommentNodeImpl : NodeImpl
	{
		private string data;

		public CommentNodeImpl(
			string data,
			int index,
			ContainerNodeImpl parent) : base(index, -1, -1, parent)
		{
			this.data = data;
		}

		override public byte Type
		{
			get
			{
				return Node_Fields.COMMENT;
			}
		}

		override public Name Name
		{
			get
			{
				return null;
			}
		}

		// ********************************************************************
		// string

		override public string StringValue
		{
			get
			{
				return data;
			}
		}

		/// <summary>
		/// The typed value is a string built from the comment text, with string type 2, created
		/// fresh on each access.
		/// </summary>
		override public SafeItemIterator TypedValue
		{
			get
			{
				return new AnonymousClassAtomicStringValue(this).toItemIterator();
			}
		}

		private class AnonymousClassAtomicStringValue : AtomicStringValue
		{
			private CommentNodeImpl enclosingInstance;
			/// <summary>
			/// The base value gets the comment text here, and Value reads data again from the
			/// enclosing node; both agree because data is assigned only in the constructor.
			/// </summary>
			public AnonymousClassAtomicStringValue(
				CommentNodeImpl enclosingInstance
			) : base(2, enclosingInstance.data)
			{
				this.enclosingInstance = enclosingInstance;
			}

			override public object Value
			{
				get
				{
					return Enclosing_Instance.data;
				}
			}

			public CommentNodeImpl Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
			}
		}

		override public SafeItemIterator Children
		{
			get
			{
				return new NodeIteratorImpl(null);
			}
		}
	}
}
