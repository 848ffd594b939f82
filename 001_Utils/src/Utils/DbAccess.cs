/*
 * Runs administrative SQL Server work over one SqlConnection and one SqlCommand: connecting to
 * master, switching databases, running statements, backup and restore, listing sessions through
 * sp_who2, killing them and remapping users to logins. Each constructor builds both objects in
 * InitializeComponent and then connects. The dbconn flag records whether Open succeeded. Every
 * command method reuses sqlCommand1, so each call overwrites the previous CommandText and timeout.
 * SqlExceptions from commands are logged or returned as text rather than thrown. After Dispose
 * both objects are null, so any further command call throws NullReferenceException.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Collections.Generic;
using Utils.Import;
using LogClass;
using static Utils.Various;

namespace Utils
{
	/// <summary>
	/// Summary description for DbAccess.
	/// </summary>
	public class DbAccess : IDisposable
	{
		private SqlConnection sqlConnection1;
		private SqlCommand sqlCommand1;
		/// <summary>
		/// True only after Open succeeded; it guards the Close and ChangeDatabase calls.
		/// </summary>
		private bool dbconn;
		private ProgressChange prgch;
		
		/// <summary>
		/// Connection failure is not thrown; callers must check Connected().
		/// </summary>
		public DbAccess(string server)
		{
			InitializeComponent();

			_ConnectDb(server);
		}

		public DbAccess(string server,string login,string pwd)
		{
			InitializeComponent();

			_ConnectDb(server,login,pwd);
		}

		bool _ConnectDb(string server,string login, string pwd)
		{
			bool success = false;
			
			// A SqlConnection rejects a new ConnectionString while open, so an existing connection
			// is closed first.
			if (dbconn) 
			{
				dbconn = false;
				sqlConnection1.Close();
			}

			sqlConnection1.ConnectionString = LoginConnectionString(server, login, pwd); //Neviem preco, ale ConnectionString v 'new' sa nezacita
			
			// Any exception from Open is caught and logged; the method then returns false and
			// dbconn stays false.
			try 
			{
				sqlConnection1.Open();
				dbconn=true;
				success = true;
			} 
			catch
			{
				Log.AddLog("SQL Server problém - nepodarilo sa pripojiť na server "+server,true);
			}
			
			return success;
		}

		// The builder quotes each value, so a ';' or '=' in the password stays part of it.
		internal static string LoginConnectionString(string server, string login, string pwd)
		{
			// Starting in master lets _ChangeDatabase select the working database later.
			SqlConnectionStringBuilder conn = new SqlConnectionStringBuilder();
			conn.DataSource = server;
			conn.InitialCatalog = "master";
			conn.IntegratedSecurity = false;
			conn.UserID = login;
			conn.Password = pwd;
			return conn.ConnectionString;
		}

		public void Dispose()
		{
			_DisconnectDb();
		}

		/// <summary>
		/// Returns null on SqlException. The connection strings built here do not enable MARS, so
		/// the caller must close the reader before running another command.
		/// </summary>
		public SqlDataReader  _RunCommandWithOutput(string cmd) 
		{
			string retMsg = "";
			SqlDataReader res=null;

			sqlCommand1.CommandText = cmd;
	    
			try 
			{
				res = sqlCommand1.ExecuteReader();
			} 
			catch (SqlException sqlException) 
			{
				retMsg = sqlException.Message;
				Log.AddLog(retMsg, true);
			}
			return res;
		}

		public bool Connected() 
		{
			return dbconn;
		}

		/// <summary>
		/// Returns false without trying when no connection is open; a failed switch is logged.
		/// </summary>
		public bool _ChangeDatabase(string dbname) 
		{
			bool ret;

			if (dbconn)
			{
				try 
				{
					sqlConnection1.ChangeDatabase(dbname);
					ret = true;
				} 
				catch (Exception er) 
				{
					Log.AddLog(dbname+": "+er.Message, true);
					ret = false;
				}
			} 
			else 
				ret = false;

			return ret;
		}


		private void _DisconnectDb() 
		{
			if (dbconn) 
			{
				sqlConnection1.ChangeDatabase("master");
				sqlConnection1.Close();
			}
			// Both objects are dropped, so the instance cannot reconnect after this.
			sqlCommand1 = null;
			sqlConnection1 = null;
			dbconn = false;
		}

		// vrati vysvetlenie ak chybne, inak prazdny string---------------
		public string _RunCommand(string cmd) 
		{
			string retMsg = "";
			sqlCommand1.CommandText = cmd;
            // A timeout of 0 waits indefinitely. It stays set on the shared command for every
            // later call, including _RunCommandWithOutput.
            sqlCommand1.CommandTimeout=0;
	    
			try 
			{
				sqlCommand1.ExecuteNonQuery();
			} 
			catch (SqlException sqlException) 
			{
				retMsg = sqlException.Message;
			} 
			return retMsg;
		}

		// ExecuteScalar-------------------------		
		public object  _RunScalarCommand(string cmd, out string msg)
		{
			object res = null;
			
			msg="";
			
			sqlCommand1.CommandText = cmd;
			sqlCommand1.CommandTimeout=0;
	    
			try 
			{
				// Returns null with msg set on error. A query with no rows also gives null, so
				// callers need msg to tell the two cases apart.
				res = sqlCommand1.ExecuteScalar();
			} 
			catch (SqlException sqlException) 
			{
				msg = sqlException.Message;
			}
			return res;
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlConnection1.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(this.sqlConnection1_InfoMessage);
			this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "workstation id=workstation.example;packet size=4096;user id=appuser;data source=dbserver.example;persist s" +
				"ecurity info=False;initial catalog=payroll_demo;Connect Timeout=999";
			// 
			// sqlCommand1
			// 
			this.sqlCommand1.Connection = this.sqlConnection1;

		}

		/// <summary>
		/// Calls Log.DoEvents for each server info message, such as the progress lines that STATS =
		/// 10 produces during backup and restore.
		/// </summary>
		private void sqlConnection1_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{
			Log.DoEvents();
		}

		bool _ConnectDb(string server)
		{
			bool success = false;
			
			if (dbconn) 
			{
				dbconn = false;
				sqlConnection1.Close();
			}

			string conn;
			// Uses Windows authentication against master.
			conn = string.Format("Data Source={0};Initial Catalog={1};Integrated Security=True",
				server, "master");
				
			sqlConnection1.ConnectionString = conn; //Neviem preco, ale ConnectionString v 'new' sa nezacita
			
			try 
			{
				sqlConnection1.Open();
				dbconn=true;
				success = true;
			} 
			catch
			{
				Log.AddLog("SQL Server problém - nepodarilo sa pripojiť na server "+server,true);
			}
			
			return success;
		}




		public bool BackupDatabase(string server, string dbName, string sqlServerBackupPath, string bkpFileName, ProgressChange prgch)
		{
			bool success = false;
			this.prgch = prgch;

			string cmd;
			
			// No separator is added after the path beyond the single backslash. For example, path
			// D:\Bkp with file Pay1 gives DISK = N'D:\Bkp\Pay1.bak'. INIT overwrites any backup
			// sets already in that file.
			cmd = string.Format("BACKUP DATABASE [{0}] TO  DISK = N'{1}\\{2}.bak' WITH NOFORMAT, INIT,  NAME = N'{3}- Zaloha Databazy', SKIP, NOREWIND, NOUNLOAD,  STATS = 10",
				QuoteName(dbName), QuoteString(sqlServerBackupPath), QuoteString(bkpFileName), QuoteString(dbName));
				
			_ChangeDatabase("master");
			string rr = _RunCommand(cmd);
			// Success means _RunCommand returned an empty message.
			success = rr.Length == 0;
			if (!success)
				Log.AddLog(rr, true);
			return success;
		}

		public List<SP_Who2Item> GetSpWho2()
		{
			string cmd = "exec sp_who2";			
			SqlDataReader dr = _RunCommandWithOutput(cmd);
			if (dr == null)
				return new List<SP_Who2Item>();
			DataSet ds = new DataSet();
			ds.DataSetName = "SP_Who2";
			// The DataSet and table names become the XML root and row elements. The temp file is
			// then deserialized into SP_Who2, so its element names must match those names and the
			// sp_who2 column names.
			ds.Load(dr,LoadOption.OverwriteChanges,"Item");
			string xmlFn = System.IO.Path.GetTempFileName();
			ds.WriteXml(xmlFn);
			SP_Who2 sw2 = (SP_Who2)Utils.Serialization.DeserializeXMLData(xmlFn, typeof(SP_Who2));
			System.IO.File.Delete(xmlFn);
			List<SP_Who2Item> lst = new List<SP_Who2Item>();
			lst.AddRange(sw2.Items);

			return lst;

		}

		public void RestoreDatabase(string db, string sqlbkp, string sqlServerDatafilePath)
		{
			string cmd;
			// Lists the logical files in the backup; Type D marks data and L marks log.
			cmd = string.Format("RESTORE FILELISTONLY FROM DISK = N'{0}'",
				QuoteString(sqlbkp));
			
			string retMsg;
			string type;
			string dataLogicalFile="", logLogicalFile=""; 
				
			_ChangeDatabase("master");
			SqlDataReader sdr = _RunCommandWithOutput(cmd);
			// The failure has already been logged by _RunCommandWithOutput.
			if (sdr == null)
				return;
			DataTable tab = new DataTable();
			tab.Load(sdr);
			// The first data file and the first log file, wherever they stand in the list
			foreach (DataRow row in tab.Rows)
			{
				type = row["Type"].ToString();
				if (type == "D" && dataLogicalFile.Length == 0)
				{
					dataLogicalFile = row["LogicalName"].ToString();
				}
				else if (type == "L" && logLogicalFile.Length == 0)
				{
					logLogicalFile = row["LogicalName"].ToString();
				}
			}
			// The data path is used as a prefix with nothing inserted. For example, db Pay with
			// path D:\Data\ moves the files to D:\Data\Pay.mdf and D:\Data\Pay_log.ldf. REPLACE
			// overwrites an existing database of that name.
			cmd = string.Format("RESTORE DATABASE [{0}] FROM  DISK = N'{1}' WITH  FILE = 1,  MOVE N'{3}' TO N'{2}{5}.mdf',  MOVE N'{4}' TO N'{2}{5}_log.ldf',  NOUNLOAD,  REPLACE,  STATS = 10",
				QuoteName(db), QuoteString(sqlbkp), QuoteString(sqlServerDatafilePath), QuoteString(dataLogicalFile), QuoteString(logLogicalFile), QuoteString(db));

			retMsg = _RunCommand(cmd);
			
			if (retMsg.Length > 0)
				Log.AddLog(retMsg, true);
		}

		public enum SP_Who2Filter{DbName};

		/// <summary>
		/// vrati zoznam spojeni (spids) na DB "filter"-----------------------------------
		/// </summary>
		/// <param name="filter"></param>
		/// <param name="fltType"></param>
		/// <param name="lst"></param>
		/// <returns></returns>
		public List<SP_Who2Item> GetDBConnectedList(string filter, SP_Who2Filter fltType, List<SP_Who2Item> lst)
		{
			// Both sides are trimmed and lowercased, so " Pay " matches "pay". Rows with a null
			// DBName are skipped.
			filter = filter.ToLower().Trim();

			List<SP_Who2Item> ret = new List<SP_Who2Item>();
			foreach(SP_Who2Item it in lst)
			{
				switch(fltType)
				{
					case SP_Who2Filter.DbName:
						if (it.DBName != null)
							if (filter == it.DBName.Trim().ToLower())
								ret.Add(it);
						break;
					default:
						break;
				}
			}

			return ret;
		}

		public void KillConnections(List<SP_Who2Item> lst2)
		{
			string cmd;
			foreach(SP_Who2Item it in lst2)
			{
				// Each SPID is killed separately; a failure is logged and the loop continues.
				cmd = "kill "+it.SPID;
				string rr = _RunCommand(cmd);
				if (rr.Length > 0)
					Log.AddLog(rr, true);
			}
		}

		public void ChangeUsersLogin(string db, string login)
		{
			if (!_ChangeDatabase(db))
				return;
			// The login is passed twice, mapping the database user of that name to the server
			// login of the same name.
			string cmd = string.Format("exec sp_change_users_login 'update_one', '{0}', '{0}'", QuoteString(login));
			string rr = _RunCommand(cmd);
			if (rr.Length > 0)
				Log.AddLog(rr, true);
		}

		// escapes a value for use inside [ ] in T-SQL
		private static string QuoteName(string s)
		{
			// For example, a]b becomes a]]b.
			return s == null ? null : s.Replace("]", "]]");
		}

		// escapes a value for use inside N' ' in T-SQL
		private static string QuoteString(string s)
		{
			// For example, O'Neil becomes O''Neil.
			return s == null ? null : s.Replace("'", "''");
		}
	}
}
