/*
 * Object serialization: binary serialization carried as Base64 text, and XML files read back into
 * a given type.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Utils
{
	public class Serialization
	{
		public static string SerializeToString64(object o)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				new BinaryFormatter().Serialize(ms, o);
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		public static object DeserializeFromString64(string s)
		{
			using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(s)))
			{
				return new BinaryFormatter().Deserialize(ms);
			}
		}

		public static object DeserializeXMLData(string fileName, Type type)
		{
			using (StreamReader sr = new StreamReader(fileName))
			{
				return new XmlSerializer(type).Deserialize(sr);
			}
		}
	}
}
