using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Object serialization of the processor (serializeDocument / deserializeDocument): the binary
	/// formatter over the stream of the writer or reader. Reading makes objects only of the types a
	/// document holds.
	/// </summary>
	public sealed class SupportClass
	{
		private SupportClass()
		{
		}

		public static void Serialize(BinaryWriter binaryWriter, object objectToSend)
		{
			new BinaryFormatter().Serialize(binaryWriter.BaseStream, objectToSend);
		}

		public static object Deserialize(BinaryReader binaryReader)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = new DocumentTypeBinder();
			return formatter.Deserialize(binaryReader.BaseStream);
		}

		/// <summary>
		/// Binds the types of this assembly and the Hashtable and ArrayList a document keeps its parts
		/// in. Any other type is refused before an object of it is made, as a cast that fails, so the
		/// processor reports data that does not represent an XBRL document.
		/// </summary>
		private sealed class DocumentTypeBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(Hashtable).FullName) return typeof(Hashtable);
				if (typeName == typeof(ArrayList).FullName) return typeof(ArrayList);
				Type type = typeof(SupportClass).Assembly.GetType(typeName);
				if (type == null)
				{
					throw new InvalidCastException(typeName + " is not a type of an XBRL document.");
				}
				return type;
			}
		}
	}
}
