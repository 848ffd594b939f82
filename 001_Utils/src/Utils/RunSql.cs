/*
 * Runs a SQL script file against a chosen database through DbAccess. The file is split into
 * GO-separated batches in parts, the connection switches to the target database, and each batch
 * runs in turn. Error text and a summary are collected into a returned report, and the connection
 * then switches back to master.
 */
using System;
using System.Data.SqlClient;
using System.Text;

namespace Utils
{
	public class RunSql : IDisposable
	{
		/// <summary>
		/// Refilled by createSqlParts on each run, because that method clears it first.
		/// </summary>
		private System.Collections.ArrayList parts;
        private DbAccess dbAccess;
        
        private string server;

        public RunSql(string server)
        {
            parts = new System.Collections.ArrayList();
            
            this.server = server;
            dbAccess = new DbAccess(server);
        }

        public void Dispose()
        {
            dbAccess.Dispose();
            parts = null;
        }

        /// <summary>
        /// Returns one error entry per failed batch plus a summary line. A SqlException replaces
        /// the whole report with its message.
        /// </summary>
        public string _RunSqlScript(string dbname, string sqlFileName, string key)
		{
            StringBuilder sb = new StringBuilder();
            int errCnt = 0;
            string err;

            createSqlParts(sqlFileName);

			//  Change to the target database.
			dbAccess._ChangeDatabase( dbname );
            
            try
            {
                foreach (string s in parts)
                {
                    err = dbAccess._RunCommand(s);
                    // A non-empty string from _RunCommand counts as one failed batch. The
                    // remaining batches still run.
                    if (err.Length > 0)
                    {
                        sb.Append(sqlFileName + "\n");
                        sb.Append("Chyba: " + err + "\n");
                        errCnt++;
                    }
                }

                // For example, "init: spustených 12 častí, 1 chýb, Databáza: Test".
                sb.Append(key + ": spustených " + parts.Count + " častí, " + errCnt + " chýb, Databáza: " + dbname);

            }
            catch (System.Data.SqlClient.SqlException e)
            {
                string t = "Fatal error: Unable to connect database: " + dbname + ", Script: " + sqlFileName + "\r\n\r\n" + e.Message +
                    e.InnerException;
                sb.Length = 0;
                // When an inner exception exists, only its message is kept and the built text t is
                // dropped.
                sb.Append(e.InnerException == null ? t : e.InnerException.Message);
                LogClass.Log.AddLog( sb.ToString(), true );
            }

			//  Change the database back to the master database.
			dbAccess._ChangeDatabase( "master" );

            return sb.ToString();
		}

		/// <summary>
		/// Creates the SQL parts from the file
		/// </summary>
		/// <param name="sqlFileName">file name</param>
		public void createSqlParts( string sqlFileName )
		{
			string upperLine;

			StringBuilder buf = new StringBuilder();
			// Clearing first means each script runs only its own batches.
			parts.Clear();

            string[] lines = System.IO.File.ReadAllLines(sqlFileName, Encoding.Default);

			buf.Length = 0;

			foreach (string s in lines)
			{
				upperLine = s.ToUpper().Trim();
				if (upperLine == "GO") // objekty nemusia mat GO na poslednom riadku
				                     // GO treba alokovat na samostatnom riadku
				{
					if (buf.Length > 0)
					{
						parts.Add(buf.ToString());
						buf.Length = 0;
					}
				}
				else
				{
					if (s.Length > 0)
					{
						buf.Append(s);
						buf.Append("\r\n");
					}
				}
			}

			// Adds a last batch that has no closing GO line.
			if(buf.Length > 0)
			{
				parts.Add(buf.ToString());
				buf.Length = 0;
			}
		}
	}
}
