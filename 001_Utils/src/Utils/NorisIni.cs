/*
 * Parses an ASCII settings file whose bracketed sections each name a server, server type and
 * database, keeping one entry per complete section. Parsing runs once, in the constructor. The two
 * Load methods then switch an open DbAccess into each listed database and read its version, patch
 * and payroll data. Entries flagged has_error are skipped by both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;


namespace Utils
{
	public class NorisIni {
		private List<NorisIniDatabaseInfo> databases;
		public List< NorisIniDatabaseInfo > Databases {
			get { return databases; }
		}

		private StreamReader sr;

		/// <summary>
		/// If the file does not exist, Databases stays empty and no reader is opened; an opened
		/// reader is closed once the file is parsed.
		/// </summary>
		public NorisIni(string norisIniPath) {
			databases = new List<NorisIniDatabaseInfo>();
			if (File.Exists(norisIniPath)) {
				sr = new StreamReader(norisIniPath, Encoding.ASCII);
				scanFile();
				sr.Close();
			}
		}
		
		/// <summary>
		/// Does a linear, case-sensitive search on the database name and returns the first match or
		/// null.
		/// </summary>
		public NorisIniDatabaseInfo GetDbInfo( string dbname ) {
			NorisIniDatabaseInfo ndi = null;
			
			foreach (NorisIniDatabaseInfo ni in databases)
				if (ni.database == dbname) {
					ndi = ni;
					break;
				}
			
			return ndi;
		}
		
		
		private void scanFile() {

			databases.Clear();

			string line = "";
			string[] v;
			
			bool servername_found;
			bool servertype_found;
			bool database_found;
			// Set when the inner loop has already read the next section header, so the outer loop
			// reuses that line instead of reading past it.
			bool next_line = false;
			string servername = "";
			string servertype = "";
			string database = "";


			while ( sr.Peek() != -1) {
				if (next_line)
					next_line = false;
				else
					line = sr.ReadLine().Trim();
				
				
				// Lines before the first header, and any non-header line the outer loop reads, are
				// ignored.
				if (line.Length > 0 && line[0] == '[') {
					servername_found = false;
					servertype_found = false;
					database_found = false;

					NorisIniDatabaseInfo o;

					while( sr.Peek() != -1) {
						line = sr.ReadLine().Trim();

						if (line.Length>0 && line[0] == '[') {
							next_line = true;
							break;
						}

						// Key names are matched case-insensitively and values are trimmed. A key
						// repeated within a section overwrites the earlier value.
						if (line.IndexOf('=')>-1) {
							v = line.Split(new char[] { '=' });
							v[0] = v[0].Trim().ToLower();
							if (v[0] == "servername") {
								servername_found = true;
								servername = v[1].Trim();
							}
							if (v[0] == "servertype") {
								servertype_found = true;
								servertype = v[1].Trim();
							}
							if (v[0] == "database") {
								database_found = true;
								database = v[1].Trim();
							}
						}
					}

					// The flags are reset per section, so a section counts only if it sets all
					// three keys itself. For example, a section with only servername and database
					// is dropped.
					if (servername_found && (servertype_found!=false) && database_found) {
						o = new NorisIniDatabaseInfo();
						o.database		= database;
						o.servername	= servername;
						o.servertype	= servertype;
						databases.Add(o);
					}

				}
			}
		}
		
		public void LoadDatabasesInfo(DbAccess dba) {
			System.Data.SqlClient.SqlDataReader reader;
			string s;

			foreach (NorisIniDatabaseInfo dbi in Databases) {
				if (dbi.has_error)
					continue;

				// A database that cannot be entered is flagged so that both loaders skip it from
				// then on.
				if (!dba._ChangeDatabase(dbi.database)) {
					dbi.has_error = true;
					continue;
				}
				

				reader = dba._RunCommandWithOutput("select nazev, verze, patch from lcs.autori_trid where nazev = 'LCS'");
				while (reader != null && reader.Read()) {
					try {
						// The patch is left-padded to three digits and appended to the version.
						// For example, verze "21" and patch "5" give "21005", which is stored as
						// 21005. If several rows match, the last one wins.
						s = reader.GetString(2);
						if (s.Length < 3)
							s = s.PadLeft(3, '0');
						s = reader.GetString(1) + s;
						dbi.patch = int.Parse(s);
					} catch (Exception e) {
						LogClass.Log.AddLog(e.Message, true);
						break;
					}
				}
				if (reader != null) reader.Close();		
			
			
				// The list is cleared before it is reloaded, so only this database's rows remain.
				dbi.ev_verClear();
				
				reader = dba._RunCommandWithOutput("select verzia from lcs.ev_ver21");
				while (reader != null && reader.Read()) {
					try {
						object o = reader.GetValue(0);

						dbi.ev_verAdd(o.ToString());
					} catch (Exception e) {
						LogClass.Log.AddLog(e.Message, true);
						break;
					}
				}
				if (reader != null) reader.Close();		
			}
		}

		
		public void LoadMzdyInfo(DbAccess dba) {
			System.Data.SqlClient.SqlDataReader reader;
			
			object o;
			string query;


			foreach (NorisIniDatabaseInfo dbi in Databases) {
				if (dbi.has_error)
					continue;

				// Here a failed switch skips the entry without flagging it.
				if (!dba._ChangeDatabase(dbi.database))
					continue;
					
				o = dba._RunScalarCommand("select verzia from lcs.mzdy21_config", out query);

				// The version column's type decides the query. A decimal version is turned into
				// integer text followed by the sub build and ".0000". Otherwise "00" is appended
				// to the text.
				if (o is decimal) {
					reader = dba._RunCommandWithOutput("select cast( cast( verzia as int ) as char( 4 ) ) + '.' + sub_build + '.0000', zid, cast( akt_mesiac as char(2) ) + '/' + cast( akt_rok as char( 4 ) ) from lcs.mzdy21_config");
				} else {
					reader = dba._RunCommandWithOutput("select verzia + '00', isnull( zid, 0 ), cast( akt_mesiac as char(2) ) + '/' + cast( akt_rok as char( 4 ) ) from lcs.mzdy21_config");
				}

				while (reader != null && reader.Read()) {
					try {
						dbi.mzdy_ver = reader.GetString(0);
						// The decimal branch's query leaves a missing zid null; it counts as 0.
						dbi.mzdy_zid = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
						dbi.mzdy_obdobie = reader.GetString(2);
					} catch (Exception e) {
						LogClass.Log.AddLog(e.Message, true);
						break;
					}
				}
				if (reader != null) reader.Close();		
			}
		}
		
	}

	/// <summary>
	/// Holds one section's settings plus the version, patch and payroll values filled in by the
	/// loaders.
	/// </summary>
	public class NorisIniDatabaseInfo {
		public string servername;
		public string servertype;
		public string database;
		public string mzdy_ver;
		public int mzdy_zid;
		public int patch;
		public string mzdy_obdobie;
		
		internal void ev_verClear() {
			htEvVer.Clear();
		}
		
		/// <summary>
		/// Values are lowercased before being stored, so lookups ignore case, and duplicates are
		/// dropped.
		/// </summary>
		internal void ev_verAdd( string s ) {
			s = s.ToLower();
			if (!htEvVer.ContainsKey(s))
				htEvVer.Add(s, s);
		}

		public bool ev_verContainsKey( string key ) {
			key = key.ToLower();
			return htEvVer.ContainsKey(key);
		}

		public override string ToString()
		{
			return database;
		}

		private System.Collections.Hashtable htEvVer = new Hashtable();

		/// <summary>
		/// Set when the database could not be entered.
		/// </summary>
		public bool has_error = false;
		


	}

}
