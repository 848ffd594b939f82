/*
 * Builds SQL insert scripts row by row from a DataTable. Overridable CreateRowScript or
 * CreateChildRowScript supply the content of each row by calling the AddInsert... methods, which
 * fill shared builders: a preamble, a statement head, the column list, the value list and a tail.
 * The builders are cleared before each row and joined by endInsertCommand, whose layout depends on
 * Mode. Every added column also updates per-column statistics keyed by lowercased name and a
 * duplicate-column check within each row. Recodings registered through AddRecode before
 * the script is built apply to string and relation values.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Generic;

namespace Utils.Import
{
	public class SQLScript
	{
		/// <summary>
		/// Text placed before the statement head, such as the DECLARE and lookup SELECT lines
		/// written by addRelation; endInsertCommand emits it first.
		/// </summary>
		protected StringBuilder InsertCmdInit;
		protected StringBuilder InsertCmdBegin;
		protected StringBuilder InsertCmdColList;
		protected StringBuilder InsertCmdValueList;
		protected StringBuilder InsertCmdEnd;
		/// <summary>
		/// Keyed by lowercased column name and filled once by initStat, from the import's column
		/// info or from the table's own columns.
		/// </summary>
		private Dictionary<string,StatColumn> stats;
		public Dictionary<string,StatColumn> Stats
		{
			get{ return stats;}
		}

		/// <summary>
		/// Maps "column|original value" to the replacement value; keys are case-sensitive.
		/// </summary>
		private Dictionary<string, string> recode = new Dictionary<string, string>();
		/// <summary>
		/// Receives every column name that checkDuplicity sees again within one row's insert;
		/// clear empties nrsColList for each row.
		/// </summary>
		private List<string> duplicity = new List<string>();
		/// <summary>
		/// Case-sensitive set of column names already added, used only by checkDuplicity; each key
		/// and its value are the same name.
		/// </summary>
		private System.Collections.Hashtable nrsColList = new System.Collections.Hashtable();
		
		private SQLScriptMode mode;
		private System.Data.DataTable dt;
		private string table;
		private ImportFileBase imp;
		/// <summary>
		/// One-based index of the row being scripted, set by the Create...Script loops so overrides
		/// can read it.
		/// </summary>
		private int rowNumber;

		public System.Data.DataTable DataTable{ get{return dt;}}
		public SQLScriptMode Mode{ get{return mode;}}
		public string TableName{ get{return table;}}
		public List<string> Duplicity{get{return duplicity;}}
		private bool skipGo = false;
		public bool SkipGO{get{return skipGo;} set{skipGo=value;}}
		public ImportFileBase ImportBase{ get{return imp;}}
		public int RowNumber{ get{ return rowNumber;} set{rowNumber=value;}}
		
		/// <summary>
		/// Takes the data, table name and column info from the import object; that column info
		/// drives the statistics and the text length limits.
		/// </summary>
		public SQLScript(SQLScriptMode mode, ImportFileBase imp)
		{
			this.imp = imp;
			this.mode = mode;
			this.dt = imp.DataTable;
			this.table = imp.TableName;

			InsertCmdBegin = new StringBuilder();
			InsertCmdInit = new StringBuilder();
			InsertCmdColList = new StringBuilder();
			InsertCmdValueList = new StringBuilder();
			InsertCmdEnd = new StringBuilder();

			initStat();
		}

		

		/// <summary>
		/// Works from a bare DataTable: column info is built from its DataColumns, and ImportBase
		/// stays null.
		/// </summary>
		public SQLScript(SQLScriptMode mode, System.Data.DataTable dt)
		{
			this.imp = null;
			this.mode = mode;
			this.dt = dt;
			this.table = dt.TableName;

			InsertCmdBegin = new StringBuilder();
			InsertCmdInit = new StringBuilder();
			InsertCmdColList = new StringBuilder();
			InsertCmdValueList = new StringBuilder();
			InsertCmdEnd = new StringBuilder();

			initStat();
		}

		/// <summary>
		/// Keys are lowercased, so two columns whose names differ only in case make Dictionary.Add
		/// throw.
		/// </summary>
		private void initStat()
		{
			stats = new Dictionary<string, StatColumn>();

			if(imp == null)
			{
				foreach(DataColumn column in dt.Columns)
				{
					ImportColumnInfo imColInfo = new ImportColumnInfo(column);
					stats.Add(imColInfo.Name.ToLower(), new StatColumn(imColInfo));
				}
			}
			else{
                foreach (ImportColumnInfo imColInfo in imp.ColumnsInfo)
                {
                    stats.Add(imColInfo.Name.ToLower(), new StatColumn(imColInfo));
                }
			}
		}

		/// <summary>
		/// For each row, rowNumber is raised, the builders are cleared, CreateRowScript fills them,
		/// and the assembled statement is appended. An empty table gives an empty string.
		/// </summary>
		public string CreateTableScript()
		{
			StringBuilder sb = new StringBuilder();
			rowNumber = 0;
			foreach(DataRow row in dt.Rows)
			{
				rowNumber++;
				createRowScript(row);
				sb.Append(endInsertCommand());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Runs the same loop as CreateTableScript but through CreateChildRowScript, and wraps the
		/// result between BeginMasterPart and EndMasterPart with line breaks.
		/// </summary>
		public string CreateMasterAndChildsTableScript()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine(BeginMasterPart());

			rowNumber = 0;
			foreach(DataRow row in dt.Rows)
			{
				rowNumber++;
				createChildRowScript(row);
				sb.Append(endInsertCommand());
			}
			sb.AppendLine();
			sb.Append(EndMasterPart());

			sb.AppendLine();

			return sb.ToString();
		}

		/// <summary>
		/// Hook for subclasses; the base returns empty text, as does EndMasterPart.
		/// </summary>
		public virtual string BeginMasterPart()
		{
			return "";
		}

		public virtual string EndMasterPart()
		{
			return "";
		}

		private void createRowScript(DataRow dr)
		{
			clear();
			CreateRowScript(dr);
		}

		/// <summary>
		/// Setting Length to zero empties each builder, so no text from the previous row reaches
		/// the next statement; the names seen by checkDuplicity are forgotten too.
		/// </summary>
		private void clear()
		{
			InsertCmdBegin.Length = 0;
			InsertCmdInit.Length = 0;
			InsertCmdColList.Length = 0;
			InsertCmdValueList.Length = 0;
			InsertCmdEnd.Length = 0;
			nrsColList.Clear();
		}

		private void createChildRowScript(DataRow dr)
		{
			clear();
			CreateChildRowScript(dr);
		}

		public virtual void CreateChildRowScript(DataRow dr)
		{
		}

		public virtual void CreateRowScript(DataRow dr)
		{
		}
	
		/// <summary>
		/// Joins the parts in this order: preamble, head, columns, " ) VALUES ( ", values, ")",
		/// tail; the opening parenthesis must therefore come from InsertCmdBegin. MasterAndChilds
		/// keeps the insert on one line and never adds GO. Other modes break lines, and
		/// InsertIfNone appends END before GO. For example, columns "a, b" and values "1, 'x'" in
		/// MasterAndChilds give "a, b ) VALUES ( 1, 'x')" after the head.
		/// </summary>
		private string endInsertCommand()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(InsertCmdInit.ToString());
			sb.Append(InsertCmdBegin.ToString());

			if(Mode == SQLScriptMode.MasterAndChilds)
			{
				sb.Append(InsertCmdColList.ToString());
				sb.Append(" ) VALUES ( ");
				sb.Append(InsertCmdValueList.ToString());
				sb.Append(")");
			}
			else
			{

				sb.AppendLine(InsertCmdColList.ToString());
				sb.AppendLine(" ) VALUES ( ");

				sb.AppendLine(InsertCmdValueList.ToString());
				sb.AppendLine(")");
			}

			sb.Append(InsertCmdEnd.ToString());

			if(Mode == SQLScriptMode.InsertIfNone)
			{
				sb.AppendLine("END");
			}

			if(Mode != SQLScriptMode.MasterAndChilds)
			{
				if(!skipGo)
					sb.AppendLine("GO");
			}

			sb.AppendLine();
			
			return sb.ToString();
		}

		/// <summary>
		/// Vytvori Text pre insert do temporarnej tabulky.
		/// Pre stringy sa val pouzije v apostrofoch.
		/// </summary>
		public void AddInsertColumnAndIntValue(string col, string val)
		{
			// The value is appended unquoted, so callers pass numbers, "null" or variable names
			// such as "@col".
			checkDuplicity(col);
			if(InsertCmdColList.Length > 0)
			{
				InsertCmdColList.Append(", ");
				InsertCmdValueList.Append(", ");
			}

			InsertCmdColList.Append(col);
			InsertCmdValueList.Append(val);
			updateStat(col, val);
		}


		/// <summary>
		/// Vytvori Text pre insert do temporarnej tabulky.
		/// Pre stringy sa val pouzije v apostrofoch.
		/// </summary>
		public void AddInsertColumnAndStringValue(string col, string val)
		{
			ImportColumnInfo colInfo = null;
			StatColumn statCol = null;
			// Statistics and the length limit are looked up by lowercased name; a column not in
			// stats gets neither.
			if(stats.ContainsKey(col.ToLower()))
			{
				statCol = stats[col.ToLower()];
				colInfo = statCol.ImportColumnInfo;
			}
			
			checkDuplicity(col);
			if(InsertCmdColList.Length > 0)
			{
				InsertCmdColList.Append(", ");
				InsertCmdValueList.Append(", ");
			}
		
			InsertCmdColList.Append(col);
			if(colInfo != null)
			{
				// A MaxLen of -1 means no limit. With MaxLen 5, "abcdefg" becomes "abcde" before
				// quoting, so the limit counts characters before apostrophes are doubled.
				if(colInfo.MaxLen > -1)
				{
					if(val.Length > colInfo.MaxLen)
					{
						val = val.Substring(0, colInfo.MaxLen);
					}
				}
			}
			// Doubling apostrophes keeps the value inside one SQL string literal; it's becomes
			// 'it''s'.
			InsertCmdValueList.Append("'"+escapeSql(val)+"'");
			updateStat(col, val);
		}

		private static string escapeSql(string val)
		{
			if(val == null)
				return null;
			return val.Replace("'", "''");
		}

		/// <summary>
		/// Used for comment lines, so a multi-line value cannot break out of the "--" comment.
		/// </summary>
		private static string singleLine(string val)
		{
			if(val == null)
				return null;
			return val.Replace("\r", " ").Replace("\n", " ");
		}

		/// <summary>
		/// Looks up the column by its lowercased name, as initStat keys it, and skips columns that
		/// have no statistics.
		/// </summary>
		private void updateStat(string col, string val)
		{
			if(stats.ContainsKey(col.ToLower()) == false)
				return;

            StatColumn sc = stats[col.ToLower()];
            if (sc != null)
                sc.UpdateStat(val);
		}

		/// <summary>
		/// Compares each non-null cell's ToString with value, case-sensitively, and returns the
		/// matching column names in table order, or an empty array if none match.
		/// </summary>
		public string[] FindColumnByValue(DataRow dr, string value)
		{
			List<string> result = new List<string>();
			foreach(DataColumn c in dr.Table.Columns)
			{
                string val;
                if (dr[c.Ordinal] == null)
                    continue;
                if (Convert.IsDBNull(dr[c.Ordinal]))
                    continue;
				val = dr[c.Ordinal].ToString();
				if(val == value)
					result.Add(c.ColumnName);
			}

			return result.ToArray();
		}
	
		public void AddInsertColumnAndValue(string nrsCol, string constValue)
		{
			AddInsertColumnAndStringValue(nrsCol, constValue);
		}

		public void AddInsertColumnAndValue(string nrsCol, int constValue)
		{
			AddInsertColumnAndIntValue(nrsCol, constValue.ToString());
		}

		public void AddInsertColumnAndValue(DataRow dr, string nrsCol, string sourceCol)
		{
			// Dispatches on the source column's type name.
			DataColumn dataCol = dr.Table.Columns[sourceCol];
			switch(dataCol.DataType.ToString())
			{
				case "System.DateTime":
				{
					object o = dr[sourceCol];
                    bool isOK;
                    if (o == null)
                        isOK = false;
                    else
                        isOK = !Convert.IsDBNull(o);
					if(isOK==false)
					{
						// A missing date becomes an unquoted SQL null.
						AddInsertColumnAndIntValue(nrsCol, "null");
					}
					else
					{
						DateTime dt = (DateTime)o;
						// Written as year-month-day without zero padding, so month 3 and day 7
						// give "-3-7" after the year.
						AddInsertColumnAndStringValue(nrsCol, string.Format("{0}-{1}-{2}", dt.Year, dt.Month, dt.Day));
					}
					break;
				}
				case "System.String":
				{
					// The text is trimmed, then recoded for the target column, then quoted; DBNull
					// gives an empty string through ToString.
					string newVal = dr[sourceCol].ToString().Trim();
					newVal = RecodeValue(nrsCol, newVal);
                    AddInsertColumnAndStringValue(nrsCol, newVal);
					break;
				}
				case "System.Boolean":
				{
					object o = dr[sourceCol];
					string val;
					if(Convert.IsDBNull(o))
					{
						// A missing flag becomes an unquoted SQL null, as a missing date does.
						AddInsertColumnAndIntValue(nrsCol, "null");
						break;
					}
					// True is written as 'A' and false as 'N'.
					if((bool)o)
					{
						val = "A";
					}
					else
					{
						val = "N";
					}
                    AddInsertColumnAndStringValue(nrsCol, val);
					break;
				}
				case "System.Decimal":
				{
					object o = dr[sourceCol];
                    bool isOK;
                    if (o == null)
                        isOK = false;
                    else
                        isOK = !Convert.IsDBNull(o);

					if(isOK==false)
					{
						// A missing decimal is written as 0, not as null.
						AddInsertColumnAndIntValue(nrsCol, "0");
					}
					else
					{
                        // A point, never the culture's decimal comma, which would split the value.
                        AddInsertColumnAndIntValue(nrsCol, ((decimal)o).ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
					break;
				}
				default:
				{
					// Any other column type stops script generation with an exception.
					throw new Exception("Treba rozsirit o datovy typ "+dataCol.DataType.ToString());
				}
			}
		}

		/// <summary>
		/// The first use records the name; every later use adds it to Duplicity.
		/// </summary>
		private void checkDuplicity(string nrsCol)
		{
			if(nrsColList.ContainsKey(nrsCol))
			{
				duplicity.Add(nrsCol);
			}
			else
				nrsColList.Add(nrsCol, nrsCol);
		}

		/// <summary>
		/// After AddRecode("stav", "x", "y"), RecodeValue("stav", "x") returns "y"; values with no
		/// entry are returned unchanged.
		/// </summary>
		private string RecodeValue(string nrsCol, string oldVal)
		{
			string ret = oldVal;
			string key = nrsCol+"|"+oldVal;
			if(recode.ContainsKey(key))
			{
				ret = recode[key];
			}

			return ret;
		}

		public void AddInsertCommandRelationRefer(int zlozka, string val, string nrsCol)
		{
			val = addRelation(zlozka, val, nrsCol, "reference_subjektu");
		}

		public void AddInsertCommandRelationName(int zlozka, string val, string nrsCol)
		{
			val = addRelation(zlozka, val, nrsCol, "nazev_subjektu");
		}

		private string addRelation(int zlozka, string val, string nrsCol, string subjCol)
		{
			InsertCmdInit.AppendLine();
			InsertCmdInit.AppendLine(string.Format("-- vyhladanie {0}: {1} ",nrsCol, singleLine(val)));
			// nrsCol becomes a SQL variable name, so it must be a valid identifier.
			InsertCmdInit.AppendLine(string.Format("DECLARE @{0} int",nrsCol));
			if(val.Length > 0)
			{
				val = RecodeValue(nrsCol, val);
				InsertCmdInit.AppendLine(string.Format("SELECT @{0} = cislo_subjektu FROM lcs.subjekty WHERE cislo_poradace = {1} AND {3} = '{2}'",nrsCol, zlozka, escapeSql(val), subjCol));
				InsertCmdInit.AppendLine(string.Format("IF @{0} IS NULL",nrsCol));
				InsertCmdInit.AppendLine(string.Format("SELECT '{0}', '{1}', 'nenájdený v zložke {2}'",nrsCol, escapeSql(val), zlozka));
			}
			else
				InsertCmdInit.AppendLine(string.Format("SELECT @{0} = null",nrsCol));
			
			InsertCmdInit.AppendLine("--");
			
			AddInsertColumnAndIntValue(nrsCol, "@"+nrsCol );

			return val;
		}

		/// <summary>
		/// Register recodings before building the script; Dictionary.Add throws on a repeated
		/// column and value pair.
		/// </summary>
		public void AddRecode(string nrsCol, string oldVal, string nrsVal)
		{
			recode.Add(nrsCol+"|"+oldVal, nrsVal);
		}
	
		/// <summary>
		/// Funkcia hlada hodnotu v konkretnom stlpci v uvodnej tabulke
		/// </summary>
		public int GetCount(DataTable dataTable, string colName, string colValue)
		{
			// Counts rows whose cell text equals colValue exactly; a colName missing from the
			// table makes the Ordinal lookup throw.
			int ret = 0;
			int colidx = dataTable.Columns[colName].Ordinal;
			foreach(DataRow dr in dataTable.Rows)
			{
				if(dr[colidx].ToString() == colValue) 
					ret++;
			}

			return ret;
		}
	}
}
