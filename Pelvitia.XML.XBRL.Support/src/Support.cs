namespace Pelvitia.XML.XBRL.Support {
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;
	
	/// <summary>
	/// Helpers that stand in for Java library calls the port has no direct equivalent of: signed
	/// byte arrays, Stack.pop on a list, Map.putAll/containsValue, printStackTrace, object
	/// streams, and the default field-by-field serialization (defaultWriteObject/defaultReadObject).
	/// </summary>
	public class Support {
		public static byte[] ToByteArray(sbyte[] sbyteArray) {
			if (sbyteArray == null)
				return null;
			byte[] byteArray = new byte[sbyteArray.Length];
			Buffer.BlockCopy(sbyteArray, 0, byteArray, 0, sbyteArray.Length);
			return byteArray;
		}
		
		public static sbyte[] ToSByteArray(byte[] byteArray) {
			if (byteArray == null)
				return null;
			sbyte[] sbyteArray = new sbyte[byteArray.Length];
			Buffer.BlockCopy(byteArray, 0, sbyteArray, 0, byteArray.Length);
			return sbyteArray;
		}
		
		/// <summary>
		/// Removes and returns the last element of the list, which is used as a stack.
		/// </summary>
		public static Object StackPop(IList stack) {
			Object obj = stack[stack.Count - 1];
			stack.RemoveAt(stack.Count - 1);
			return obj;
		}
		
		public static bool ContainsValue(IDictionary map, Object value) {
			foreach (Object v in map.Values) {
				if (v == null ? value == null : v.Equals(value))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Copies every entry of source into target, replacing the values of keys it has.
		/// </summary>
		public static void PutAll(IDictionary target, IDictionary source) {
			foreach (DictionaryEntry entry in source)
				target[entry.Key] = entry.Value;
		}
		
		public static void WriteStackTrace(Exception throwable, TextWriter writer) {
			writer.WriteLine(throwable.ToString());
			writer.Flush();
		}
		
		/// <summary>
		/// Writes the object graph to the writer's stream with the binary formatter.
		/// </summary>
		public static void Serialize(BinaryWriter binaryWriter, Object objectToSend) {
			new BinaryFormatter().Serialize(binaryWriter.BaseStream, objectToSend);
		}
		
		/// <summary>
		/// Reads an object graph written by Serialize.
		/// </summary>
		public static Object Deserialize(BinaryReader binaryReader) {
			return new BinaryFormatter().Deserialize(binaryReader.BaseStream);
		}
		
		/// <summary>
		/// Writes every serializable instance field of the object (those of its serializable base
		/// classes included, except [NonSerialized] ones) into the serialization info.
		/// </summary>
		public static void DefaultWriteObject(SerializationInfo info, StreamingContext context, Object instance) {
			Type type = instance.GetType();
			for (Type t = type; t != null && t.IsSerializable && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsNotSerialized)
						info.AddValue(FieldKey(type, t, field), field.GetValue(instance), field.FieldType);
				}
			}
		}
		
		/// <summary>
		/// Sets the fields written by DefaultWriteObject back on the object.
		/// </summary>
		public static void DefaultReadObject(SerializationInfo info, StreamingContext context, Object instance) {
			Type type = instance.GetType();
			for (Type t = type; t != null && t.IsSerializable && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!field.IsNotSerialized)
						field.SetValue(instance, info.GetValue(FieldKey(type, t, field), field.FieldType));
				}
			}
		}
		
		/// <summary>
		/// Fields of base classes are named after their class, so that equal names do not clash.
		/// </summary>
		private static string FieldKey(Type type, Type declaring, FieldInfo field) {
			return declaring == type ? field.Name : declaring.FullName + "+" + field.Name;
		}
	}
}
