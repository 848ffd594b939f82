/*
 * Wraps a SQL Server Management Objects connection for backing up, restoring, scripting and
 * inspecting databases. Connect has to run first, because every other member reads the server
 * field it sets. BackupDb writes a backup on the server, then copies the file to a local path and
 * deletes the network copy. RestoreDb drops connections, moves the backup's first data and log
 * file to paths named after the target database, and can remap a user afterwards. RunScripts
 * splits script files on GO lines through the shared parts collection and runs each batch. The
 * remaining methods build column metadata and per-column min, max and count statistics.
 */
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using System;

namespace Utils
{
    public class DbSMO
    {
        /// <summary>
        /// Stays null until Connect assigns it, so calling any other member before Connect throws
        /// NullReferenceException.
        /// </summary>
        private Microsoft.SqlServer.Management.Smo.Server server;
        /// <summary>
        /// Shared by createSqlParts, which appends batches, and RunScripts, which clears the
        /// collection and then runs its contents.
        /// </summary>
        private StringCollection parts = new StringCollection();

        /// <summary>
        /// Prihlasenie k SMO databaze
        /// </summary>
        public void Connect(string srvr, string login, string psw)
        {

            SqlConnection connection = new SqlConnection(DbAccess.LoginConnectionString(srvr, login, psw));

            ServerConnection serverConnection = new ServerConnection(connection);
            server = new Microsoft.SqlServer.Management.Smo.Server(serverConnection);
            // Measured in seconds, so 7200 lets one backup, restore or script statement run for up
            // to two hours before it times out.
            server.ConnectionContext.StatementTimeout = 7200;
        }

        /// <summary>
        /// Backup specifikovanej db do specifikovaneho suboru a skopiruje ho na lokalny adresar
        /// </summary>
        public void BackupDb(string dbName, string sqlBackupPath, string networkBackupPath, string localPath)
        {
            Backup localbackup = new Backup();
            localbackup.Action = BackupActionType.Database;
            localbackup.Database = dbName;
            Console.WriteLine("Backup db: " + sqlBackupPath);

            // sqlBackupPath is the path as the SQL Server service sees it. networkBackupPath must
            // reach the same file from this process, because that file is copied after the backup.
            localbackup.Devices.Add(new BackupDeviceItem(sqlBackupPath, DeviceType.File));
            // Initialize overwrites any backup sets already in the file instead of appending.
            // ContinueAfterError lets the backup go on when a checksum check fails.
            localbackup.Initialize = true;
            localbackup.Checksum = true;
            localbackup.ContinueAfterError = true;
            localbackup.Incremental = false;
            localbackup.LogTruncation = BackupTruncateLogType.Truncate;
            localbackup.PercentComplete += new PercentCompleteEventHandler(backup_PercentComplete);
            localbackup.Complete += new ServerMessageEventHandler(backup_Complete);
            // Runs synchronously, and the two handlers above report progress while it runs.
            localbackup.SqlBackup(server);

            Console.WriteLine("Kopírovanie " + networkBackupPath + " -> " + localPath);
            // Copy overwrites localPath. If it throws, the Delete below is never reached, so the
            // network file is removed only after a successful copy.
            System.IO.File.Copy(networkBackupPath, localPath, true);
            System.IO.File.Delete(networkBackupPath);
            Console.WriteLine("Copy: " + localPath);
        }

        private static void backup_Complete(object sender, ServerMessageEventArgs e)
        {
            WriteToLogAndConsole(e.ToString() + "% Complete");
        }

        private static void backup_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            WriteToLogAndConsole(e.Percent.ToString() + "% Complete");
        }

        private static void WriteToLogAndConsole(string p)
        {
            Console.WriteLine(p);
        }

        /// <summary>
        /// Restore db pomocou priloh. db s menom specifikovanym v parametri dbName.
        /// </summary>
        /// <param name="bkpFilePath">subor z ktoreho ma restorovat db</param>
        /// <param name="dbName">meno restorovanej db. pozor, nemusi korespondovat s menom db v subore</param>
        /// <param name="dbFolder">specifikuje folder v ktorom je hlavny db subor restorovanej db</param>
        /// <param name="spChngUser">ak je specifikovany, spusti sa sp sp_change_users_login s menom usera specifikovanym v parametri</param>
        public void RestoreDb(string bkpFilePath, string dbName, string dbFolder, string spChngUser)
        {
            // An empty string means the logical name is not found yet, so the loop below keeps
            // only the first match of each type.
            string mdfname = "", ldfname = "";
            Restore localrestore = new Restore();
            localrestore.Database = dbName;

            //zabitie connection na db
            Microsoft.SqlServer.Management.Smo.Database db = server.Databases[dbName];

            // Existing connections would block the replacing restore. A database that does not
            // exist yet has no connections, so the kill is skipped.
            if (db != null)
                server.KillAllProcesses(dbName);

            localrestore.Devices.AddDevice(bkpFilePath, DeviceType.File);

            //nazacatku musim ziskat meno log. suborov s ich lokacii zo systemu odkial db bolo backupovane
            //the first data file and the first log file, wherever they stand in the list
            DataTable dt = localrestore.ReadFileList(server);
            // Keeps the first data row ("D") and the first log row ("L"). For example, rows D
            // data1, D data2, L log1 give mdfname data1 and ldfname log1, and data2 is not
            // relocated.
            foreach (DataRow row in dt.Rows)
            {
                string val = row["Type"].ToString();
                if (val == "D" && mdfname.Length == 0)
                {
                    mdfname = row["LogicalName"].ToString();
                }
                else if (val == "L" && ldfname.Length == 0)
                {
                    ldfname = row["LogicalName"].ToString();
                }
            }
            //mdf a ldf subory restorovanej db
            //dbname = filename!!!!
            string orgmdfname = dbFolder + "\\" + dbName + ".mdf";
            // Physical names come from the target name, not from the backup. For example, dbFolder
            // D:\Data and dbName Test give D:\Data\Test.mdf and D:\Data\Test_log.ldf.
            string orgldfname = dbFolder + "\\" + dbName + "_log.ldf";

            localrestore.RelocateFiles.Add(new RelocateFile(mdfname, orgmdfname));
            localrestore.RelocateFiles.Add(new RelocateFile(ldfname, orgldfname));

            // Lets the restore overwrite an existing database of this name even when the backup
            // was taken from a database with another name.
            localrestore.ReplaceDatabase = true;

            // Raises the PercentComplete event at every 10 percent step.
            localrestore.PercentCompleteNotification = 10;
            localrestore.PercentComplete += new PercentCompleteEventHandler(myRestore_PercentComplete);
            localrestore.Complete += new ServerMessageEventHandler(myRestore_Complete);
            WriteToLogAndConsole("Restore Db: " + dbName);
            localrestore.SqlRestore(server);
            // The collection is read again because the earlier reference is null when the database
            // did not exist before the restore.
            db = server.Databases[dbName];
            db.SetOnline();

            // An empty string skips the remapping. The same name is passed as both user and login,
            // and quotes are doubled for the T-SQL literal, so O'Neil becomes 'O''Neil'.
            if (spChngUser.Length > 0)
            {
                //sp_change_users_login sluzi na zmenu login mena na aktualne prihlasene db
                //resp. to robi vrati jednoznacnosti logy
                db.ExecuteNonQuery(string.Format("exec sp_change_users_login 'update_one', '{0}', '{0}'", spChngUser.Replace("'", "''")));
            }
        }

        private static void myRestore_Complete(object sender, ServerMessageEventArgs e)
        {
            WriteToLogAndConsole(e.ToString() + " Complete");
        }

        private static void myRestore_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            WriteToLogAndConsole(e.Percent.ToString() + "% Complete");
        }

        /// <summary>
        /// nacitane vsetky tabulky z db a vrati create skript vsetkych tabuliek prihlaseneho servra
        /// </summary>
        public String AllTableCreateScript(string dtb)
        {
            ScriptingOptions script = new ScriptingOptions();
            // Adds keys, foreign keys, checks and defaults to each table's CREATE script.
            script.Add(ScriptOption.DriAllConstraints);

            Console.WriteLine("Skript tabuliek z db: " + dtb);

            Database localdb = server.Databases[dtb];
            StringBuilder sb = new StringBuilder();

            // Goes through the Tables collection from last to first. Each table's script ends with
            // a GO line, so createSqlParts can split the output again.
            for (int i = localdb.Tables.Count - 1; i >= 0; i--)
            {
                Table table = localdb.Tables[i];
                StringCollection t = table.Script(script);
                foreach (string s in t)
                {
                    sb.AppendLine(s);
                }
                sb.AppendLine("GO");
            }
            return sb.ToString();
        }

        /// <summary>
        /// nacitane vybrane tabulky v parametri tblList a tabulky z db a vrati create skript tabuliek prihlaseneho servra
        /// z parametra tblList
        /// </summary>
        public String SelectedTableCreateScript(string dtb, ArrayList tblList)
        {
            ScriptingOptions script = new ScriptingOptions();
            script.Add(ScriptOption.DriAllConstraints);

            Console.WriteLine("Skript tabuliek z db: " + dtb);

            Database localdb = server.Databases[dtb];
            StringBuilder sb = new StringBuilder();

            for (int i = localdb.Tables.Count - 1; i >= 0; i--)
            {
                Table table = localdb.Tables[i];
                // The List.IndexOf lookup uses ordinal string equality and the table name is
                // lowercased, so only lowercase entries match. For example, table Orders matches
                // "orders" but not "Orders".
                if (tblList.IndexOf(table.Name.ToLower()) == -1) continue;

                StringCollection t = table.Script(script);
                foreach (string s in t)
                {
                    sb.AppendLine(s);
                }
                sb.AppendLine("GO");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns after a console message when the database is missing. Otherwise it collects the
        /// batches of every file in list order and runs them one at a time with ExecuteWithResults,
        /// passing each result set to writeOut.
        /// </summary>
        internal void RunScripts(string dtb, ArrayList tables)
        {

            Console.WriteLine("Spustenie skriptov");

            Database localdb = server.Databases[dtb];


            if (localdb == null)
            {
                Console.WriteLine("Db " + dtb + " neexistuje");
                return;
            }

            // Clears batches left from an earlier call or from a direct createSqlParts call, so
            // they are not run again.
            parts.Clear();

            /*
			** getting the sql code from SCRIPT 
			*/
            foreach (string tp in tables)
            {
                createSqlParts(tp);
            }


            DataSet dataSet = new DataSet();

            StringBuilder outputString = new StringBuilder();

            /*
			** parts are the individual SQL commands (terminated by GO)
			*/
            foreach (string s in parts)
            {
                dataSet = localdb.ExecuteWithResults(s);
                writeOut(dataSet, outputString);
            }
            Console.WriteLine(parts.Count + " parts");
        }

        private void writeOut(DataSet ds, StringBuilder ou)
        {
        }

        /// <summary>
        /// Splits a file into batches at lines that are exactly GO after trimming and uppercasing,
        /// so " go " splits but "GO 5" stays in the batch. Zero-length lines are dropped and every
        /// kept line ends with CRLF. Two GO lines in a row add no empty batch, and a last batch
        /// without a closing GO is still added.
        /// </summary>
        public void createSqlParts(string sqlFileName)
        {
            string upperLine;

            StringBuilder buf = new StringBuilder();

            string[] lines = System.IO.File.ReadAllLines(sqlFileName, Encoding.Default);

            buf.Length = 0;

            foreach (string s in lines)
            {
                upperLine = s.ToUpper().Trim();
                if (upperLine == "GO")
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
            if (buf.Length > 0)
            {
                parts.Add(buf.ToString());
                buf.Length = 0;
            }
        }

        internal void KillDbConnection(string dtb)
        {
            Console.WriteLine("Ukončenie connections pre db " + dtb);

            // Ends every session on the named database, including sessions of other users.
            server.KillAllProcesses(dtb);
        }

        /// <summary>
        /// Vracia DatabseCollection s databazami vytvorenymi na DBSMO serveri
        /// </summary>
        public DatabaseCollection Databases { get { return server.Databases; } }

        /// <summary>
        /// Reads every row of syscolumns, ordered by object name and then column name. It fills
        /// dbColList keyed by GetObjColKey and tableColumns keyed by TableName. On a duplicate key
        /// the first entry is kept and the clash is logged, but the column is still added to its
        /// table's list.
        /// </summary>
        public void GetAllColumns(Microsoft.SqlServer.Management.Smo.Database db, out DBSMODbColumnsInfo dbColList, out Dictionary<string, DBSMOTableColumnsInfo> tableColumns)
        {
            dbColList = new DBSMODbColumnsInfo(db.Name);
            tableColumns = new Dictionary<string, DBSMOTableColumnsInfo>();
            
            string sql =
                    "select TYPE_NAME( xtype ) AS type, name, length, prec, scale, OBJECT_NAME(id) AS object_name, '' as caption from syscolumns " +
                    "order by OBJECT_NAME(id), name"
                ;

            DBSMOColumnInfo di;
            DBSMOTableColumnsInfo tblCols;
            DataSet ds = db.ExecuteWithResults(sql);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                di = new DBSMOColumnInfo(dr);
                string colKey = di.GetObjColKey();
                if (dbColList.Columns.ContainsKey(colKey))
                {
                    LogClass.Log.AddLog("Key already exists - " + colKey);
                }
                else
                {
                    dbColList.Columns.Add(colKey, di);
                }
                if (!tableColumns.ContainsKey(di.TableName))
                {
                    tblCols = new DBSMOTableColumnsInfo(di.TableName);
                    tableColumns.Add(di.TableName, tblCols);
                }
                else
                {
                    tblCols = tableColumns[di.TableName];
                }
                // Each table's list follows the query order, so its columns stay sorted by name.
                tblCols.Columns.Add(di);
            }
        }

        /// <summary>
        /// Does the same as GetAllColumns in three passes. First it loads the column names in
        /// lcs.noris_relations, then it reads syscolumns and marks matching columns as relations.
        /// Last it copies captions and class numbers from the attribute query onto columns whose
        /// key matches.
        /// </summary>
        public void GetAllColumnsNoris(Microsoft.SqlServer.Management.Smo.Database db, out DBSMODbColumnsInfo dbColList, out Dictionary<string, DBSMOTableColumnsInfo> tableColumns)
        {
            dbColList = new DBSMODbColumnsInfo(db.Name);
            tableColumns = new Dictionary<string, DBSMOTableColumnsInfo>();

            string sql;
            DBSMOColumnInfo di;
            DBSMOTableColumnsInfo tblCols;
            DataSet ds;

            string repoColKey;
            // Searched linearly once for each syscolumns row.
            List<string> repoCol = new List<string>();
            sql = 
@"SELECT DISTINCT column_name FROM lcs.noris_relations nr WHERE NOT column_name IS NULL AND NOT column_name = '' ORDER BY column_name";
            ds = db.ExecuteWithResults(sql);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                repoCol.Add(dr[0].ToString());
            }

            sql =
                    "select TYPE_NAME( xtype ) AS type, name, length, prec, scale, OBJECT_NAME(id) AS object_name, '' as caption from syscolumns " +
                    "order by OBJECT_NAME(id), name"
                ;


            ds.Tables.Clear();
            ds = db.ExecuteWithResults(sql);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                di = new DBSMOColumnInfo(dr);

                //find in  repository columns
                if (repoCol.IndexOf("lcs." + di.TableName + "." + di.Name) > -1)
                {
                    di.IsRelation = true;
                }

                repoColKey = di.GetObjColKey();
                if (dbColList.Columns.ContainsKey(repoColKey))
                {
                    LogClass.Log.AddLog("Key already exists - " + repoColKey);
                }
                else
                {
                    dbColList.Columns.Add(repoColKey, di);
                }

                if (!tableColumns.ContainsKey(di.TableName))
                {
                    tblCols = new DBSMOTableColumnsInfo(di.TableName);
                    tableColumns.Add(di.TableName, tblCols);
                }
                else
                {
                    tblCols = tableColumns[di.TableName];
                }
                tblCols.Columns.Add(di);

            }

            // The join is LEFT OUTER, so an attribute with no SK translation gives a DBNull nazev,
            // and ToString turns that into an empty caption.
            sql =
@"
SELECT DISTINCT na.dbname, rt.nazev, na.cislo_tridy FROM lcs.noris_attributes na 
        LEFT OUTER JOIN lcs.repository_translate rt ON rt.cislo = na.cislo_atributu
                                                       AND rt.langid = 'SK'
                                                       AND rt.cislo_tridy = 56 
";

            ds.Tables.Clear();
            ds = db.ExecuteWithResults(sql);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                repoColKey = dr["dbname"].ToString().Trim();
                // Removes a leading "lcs." so that, for example, "lcs.orders.amount" is looked up
                // as "orders.amount". Names with no matching key in dbColList are skipped.
                if (repoColKey.StartsWith("lcs.", StringComparison.Ordinal))
                {
                    repoColKey = repoColKey.Substring(4);

                }
                string cap = dr["nazev"].ToString().Trim();
                // A NULL cislo_tridy turns into an empty string, and int.Parse then throws
                // FormatException.
                int cisloTridy = int.Parse(dr["cislo_tridy"].ToString());

                if (dbColList.Columns.ContainsKey(repoColKey))
                {
                    dbColList.Columns[repoColKey].Caption = cap;
                    dbColList.Columns[repoColKey].CisloTridy = cisloTridy;
                }
            }

        }

        /// <summary>
        /// Vrati min, max a pocet hodnot pre kazdy stlpec tabulky
        /// </summary>
        public Dictionary<string, MinMaxCountInfo> GetMinMaxCountValues(string dbName, string tableName)
        {
            // A missing database or table makes the indexer return null, so the next line or the
            // loop throws.
            Microsoft.SqlServer.Management.Smo.Database db = this.Databases[dbName];
            Microsoft.SqlServer.Management.Smo.Table table = db.Tables[tableName];
            // {0} is the column expression and {1} the bracketed table name. The WHERE clause
            // limits all three aggregates to non-null values.
            string sql = "select min( {0} ) as mn, max( {0} ) as mx, count( {0} ) as cnt from {1} where not {0} is null";
            string sqlCols;
            DataSet ds = new DataSet();
            MinMaxCountInfo mmc;

            Dictionary<string, MinMaxCountInfo> retVal = new Dictionary<string, MinMaxCountInfo>();

            foreach (Microsoft.SqlServer.Management.Smo.Column col in table.Columns)
            {
                // Brackets the name and doubles any closing bracket, so a]b becomes [a]]b].
                string colExpr = "[" + col.Name.Replace("]", "]]") + "]";
                //min and max take no bit, text, ntext, image or xml, so a converted value is compared
                switch (col.DataType.SqlDataType)
                {
                    // MIN and MAX do not accept bit, text, ntext, xml or image columns, so these
                    // are cast to int, nvarchar(max) or varbinary(max) first.
                    case SqlDataType.Bit: colExpr = "cast( " + colExpr + " as int )"; break;
                    case SqlDataType.Text:
                    case SqlDataType.NText:
                    case SqlDataType.Xml: colExpr = "cast( " + colExpr + " as nvarchar(max) )"; break;
                    case SqlDataType.Image: colExpr = "cast( " + colExpr + " as varbinary(max) )"; break;
                }
                // The whole tableName is quoted as one identifier, so "dbo.x" would be looked up
                // as a single name [dbo.x].
                sqlCols = string.Format(sql, colExpr, "[" + tableName.Replace("]", "]]") + "]");
                ds.Tables.Clear();
                ds = db.ExecuteWithResults(sqlCols);
                // An aggregate without GROUP BY always returns one row, so Rows[0] exists even for
                // an empty table. There min and max are NULL (stored as empty strings) and count
                // is 0.
                mmc = new MinMaxCountInfo(col.Name, ds.Tables[0].Rows[0]);
                retVal.Add(col.Name, mmc);
            }
            return retVal;
        }
    }

    /// <summary>
    /// Stores the aggregates as strings read from the result row, with DBNull becoming an empty
    /// string.
    /// </summary>
    public class MinMaxCountInfo
    {
        private string col;
        private string min;
        private string max;
        private string cnt;

        public string Column { get { return col; } }
        public string Min { get { return min; } }
        public string Max { get { return max; } }
        public string Count { get { return cnt; } }

        public MinMaxCountInfo(string col, DataRow dr)
        {
            this.col = col;
            this.min = dr["mn"].ToString();
            this.max = dr["mx"].ToString();
            this.cnt = dr["cnt"].ToString();
        }

        /// <summary>
        /// Returns true only when at least one non-null value exists and max parses as a decimal
        /// above 300. For example, max "1250.50" gives true, "250" gives false and a non-numeric
        /// max gives false.
        /// </summary>
        public bool IsProbablyCurrency()
        {
            bool retVal = false;
            if (int.Parse(cnt) > 0)
            {
                decimal d;
                if (decimal.TryParse(max, out d))
                {
                    if (d > 300m)
                    {
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        public override string ToString()
        {
            // Produces text such as "Min: 1, Max: 9, Počet: 4".
            return string.Format("Min: {0}, Max: {1}, Počet: {2}", min, max, cnt, col);
        }
    }

    /// <summary>
    /// Holds all columns of one database, keyed by the string that DBSMOColumnInfo.GetObjColKey
    /// returns.
    /// </summary>
    public class DBSMODbColumnsInfo
    {
        private string dbName;
        private Dictionary<string, DBSMOColumnInfo> colList;

        public string DbName { get { return dbName; } }
        public Dictionary<string, DBSMOColumnInfo> Columns { get { return colList; } }

        public DBSMODbColumnsInfo(string dbName)
        {
            this.dbName = dbName;
            colList = new Dictionary<string, DBSMOColumnInfo>();
        }

        public DBSMOColumnInfo FindColumn(string table, string col)
        {
            DBSMOColumnInfo c = null;
            // The key is built as table + "." + col. The Dictionary indexer throws
            // KeyNotFoundException for an unknown key instead of returning null.
            c = colList[table + "." + col];

            return c;
        }
    }

    /// <summary>
    /// Holds the columns of one table in the order they were added.
    /// </summary>
    public class DBSMOTableColumnsInfo
    {
        private string tableName;
        private List<DBSMOColumnInfo> cols;

        public string TableName { get { return tableName; } }
        public List<DBSMOColumnInfo> Columns { get { return cols; } }

        public DBSMOTableColumnsInfo(string tblName)
        {
            tableName = tblName;
            cols = new List<DBSMOColumnInfo>();
        }
    }
}
