/*
 * Holds metadata for one database column, read once from a DataRow with length, name, prec,
 * object_name, type and caption fields. Afterwards only the caption, relation flag and class
 * number can change, and GetObjColKey joins table and column names into one key.
 */
using System;
using System.Data;

namespace Utils
{
	public class DBSMOColumnInfo
	{
		string type;
		string name;
		int len;
		int prec;
		string objName;
		string caption;
		bool isRel;
		int cislo_tridy;

		public string Type
		{
			get{ return type; }
		}
		public string Name
		{
			get{ return name; }
		}
		public int Length
		{
			get{ return len; }
		}
		public int Prec
		{
			get{ return prec; }
		}
		public string TableName
		{
			get{ return objName; }
		}

		public DBSMOColumnInfo(DataRow dr)
		{
			// A DBNull or non-numeric length makes int.Parse throw.
			len = int.Parse(dr["length"].ToString());
			name = dr["name"].ToString().Trim();
			object p = dr["prec"];
			// A DBNull prec leaves prec at 0.
			if(!Convert.IsDBNull(p))
				prec = int.Parse(p.ToString());
			objName = dr["object_name"].ToString().Trim();
			type = dr["type"].ToString().Trim();
			caption = dr["caption"].ToString().Trim();
		}

		public string Caption
		{
			get{ return caption; }
			set{ caption = value; }
		}

		internal string GetObjColKey()
		{
			// Table "Orders" and column "Id" give "Orders.Id".
			return this.objName + "." + this.name;
		}

		public bool IsRelation
		{
			get{ return isRel; }
			set{ isRel = value; }
		}

		public int CisloTridy
		{
			get{ return cislo_tridy; }
			set{ cislo_tridy = value; }
		}
	}
}
