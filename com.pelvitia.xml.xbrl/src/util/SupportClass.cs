using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace com.pelvitia.xml.xbrl.util
{
	/// <summary>
	/// Object serialization of the processor (serializeDocument / deserializeDocument): the binary
	/// formatter over the stream of the writer or reader.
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
			return new BinaryFormatter().Deserialize(binaryReader.BaseStream);
		}
	}
}
