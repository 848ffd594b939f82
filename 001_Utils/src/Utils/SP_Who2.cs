/*
 * The rows of sp_who2 as DbAccess.GetSpWho2 reads them back from the XML that DataSet.WriteXml
 * writes for data set "SP_Who2" with table "Item".
 */
using System.Xml.Serialization;

namespace Utils
{
	[XmlRoot("SP_Who2")]
	public class SP_Who2
	{
		[XmlElement("Item")]
		public SP_Who2Item[] Items;
	}

	public class SP_Who2Item
	{
		public string SPID;
		public string DBName;
	}
}
