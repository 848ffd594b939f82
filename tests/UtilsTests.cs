/*
 * Exercises the Utils library through xUnit tests covering encryption and hashing, file checksums,
 * zip and rar archives, SMTP mail, SQL insert-script generation, ini parsing, connection
 * filtering, GO-splitting of SQL scripts, a browser status strip, logging and FTP transfer.
 * Receiver is installed as the global LogClass.Log receiver so a test can read every log, progress
 * and DoEvents call as a string, with errors prefixed "E:". UtilsTests.Dispose sets the receiver
 * back to null after each test, so a later test sees console logging unless it listens again.
 * FtpAccessTests share an FtpServer fixture through the "ftp" collection and clear it before each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Utils;
using Utils.Import;
using Xunit;

/// <summary>Records what the library's log hands on.</summary>
class Receiver : ILogReceiver
{
    /// <summary>
    /// Calls are appended in arrival order, so tests can compare the whole sequence or count errors
    /// by prefix.
    /// </summary>
    public List<string> Lines = new List<string>();
    /// <summary>
    /// The "E:" prefix marks errors, so assertions can use StartsWith("E:") without knowing the
    /// message text.
    /// </summary>
    public void AddLog(string msg, bool isError) { Lines.Add((isError ? "E:" : "") + msg); }
    public void PrgInit(long size) { Lines.Add("init " + size); }
    public void PrgChange(long p) { Lines.Add("change " + p); }
    public void PrgDone() { Lines.Add("done"); }
    /// <summary>
    /// Spinner start and stop is not recorded, so no test can observe it.
    /// </summary>
    public void PrgCircle(bool start) { }
    public void DoEvents() { Lines.Add("events"); }

    /// <summary>
    /// Replaces whatever receiver was installed before. It stays installed until Dispose or an
    /// explicit reset to null.
    /// </summary>
    public static Receiver Listen()
    {
        Receiver r = new Receiver();
        LogClass.Log.Receiver = r;
        return r;
    }
}

public class UtilsTests : IDisposable
{
    /// <summary>
    /// xUnit creates and disposes one instance per test, so a receiver installed by one test never
    /// reaches the next.
    /// </summary>
    public void Dispose()
    {
        LogClass.Log.Receiver = null;
    }

    /// <summary>
    /// Non-ASCII letters and the euro sign check that text survives encoding beyond plain ASCII.
    /// </summary>
    const string Text = "Žltý kôň, 42 €";

    [Fact]
    public void Cryption_RoundTripsWithEachAlgorithmAndConstructor()
    {
        // Both non-enum constructors come first, then two instances per provider, so every
        // provider is tested through the enum and through its lowercased name.
        List<Cryption> all = new List<Cryption> { new Cryption(), new Cryption("FtpCopy", 1) };
        foreach (Cryption.ServiceProviderEnum p in Enum.GetValues(typeof(Cryption.ServiceProviderEnum)))
        {
            all.Add(new Cryption(p) { Key = "secret-key-16ch" });
            all.Add(new Cryption(p.ToString().ToLower()) { Key = "secret-key-16ch", Salt = "salt" });
        }
        foreach (Cryption c in all)
        {
            string enc = c.Encrypt(Text);
            bool bad;
            // Inequality proves Encrypt changed the text before the round trip is checked.
            Assert.NotEqual(Text, enc);
            Assert.Equal(Text, c.Decrypt(enc, out bad));
            Assert.False(bad);
        }
    }

    [Fact]
    public void Cryption_ReportsWrongKeyAndBadInput()
    {
        Receiver log = Receiver.Listen();
        string enc = new Cryption("FtpCopy", 1).Encrypt(Text);
        bool bad;
        // Decrypting with a different first constructor argument yields an empty string and sets
        // the flag instead of throwing.
        Assert.Equal("", new Cryption("Other", 1).Decrypt(enc, out bad));
        Assert.True(bad);
        Assert.Equal("", new Cryption().Decrypt("not base64 at all!", out bad));
        Assert.True(bad);
        // Exactly two errors are logged, one per failed Decrypt above.
        Assert.Equal(2, log.Lines.Count(l => l.StartsWith("E:")));
    }

    [Fact]
    public void Hash_HashesTextWithSaltForEachProvider()
    {
        foreach (Hash.ServiceProviderEnum p in Enum.GetValues(typeof(Hash.ServiceProviderEnum)))
        {
            // Expected value: salt appended after the text, UTF-8 bytes hashed by the algorithm
            // named like the enum member, then Base64. For example, "text" with salt "pepper"
            // hashes the bytes of "textpepper".
            byte[] expected = HashAlgorithm.Create(p.ToString()).ComputeHash(Encoding.UTF8.GetBytes("text" + "pepper"));
            Assert.Equal(Convert.ToBase64String(expected), new Hash(p) { Salt = "pepper" }.Encrypt("text"));
            Assert.Equal(Convert.ToBase64String(expected), new Hash(p.ToString().ToLower()) { Salt = "pepper" }.Encrypt("text"));
        }
        // The default constructor also uses the salt, so changing only the salt changes the
        // output.
        Assert.NotEqual(new Hash { Salt = "a" }.Encrypt("text"), new Hash { Salt = "b" }.Encrypt("text"));
    }

    [Fact]
    public void MD5_GivesChecksumOrEmptyForMissingFile()
    {
        string file = Path.Combine(Temp.Dir("md5"), "abc.txt");
        File.WriteAllText(file, "abc");
        // The checksum is formatted as 16 uppercase hex pairs separated by hyphens.
        Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", Utils.MD5.GetMD5(file));
        // Listening starts after the successful call, so Single proves the missing file logs
        // exactly one error and returns an empty string.
        Receiver log = Receiver.Listen();
        Assert.Equal("", Utils.MD5.GetMD5(file + ".missing"));
        Assert.StartsWith("E:", Assert.Single(log.Lines));
    }

    [Fact]
    public void Zip_PacksOnlyTheNamedFileAndUnzipsItWithProgress()
    {
        string dir = Temp.Dir("zip");
        // Decoys share parts of the source name, including its parentheses, so packing by pattern
        // or substring instead of by exact name would add them.
        foreach (string other in new[] { "other.txt", "a(1).txt.bak", "da(1).txt" })
            File.WriteAllText(Path.Combine(dir, other), "not packed");
        string src = Path.Combine(dir, "a(1).txt");
        File.WriteAllText(src, string.Join(",", Enumerable.Range(0, 5000)));
        string zip = Path.Combine(Temp.Dir("zipout"), "data.zip");
        List<int> progress = new List<int>();
        new Zip().ZipFile(src, zip, p => progress.Add(p));
        // ZipFile deletes the source after packing it.
        Assert.False(File.Exists(src));
        Assert.True(File.Exists(zip));
        string target = Temp.Dir("unzip");
        new Zip().Unzip(zip, target, p => progress.Add(p));
        // Only the one packed file appears, under its original name.
        Assert.Equal(new[] { "a(1).txt" }, Directory.GetFiles(target).Select(Path.GetFileName));
        Assert.Equal(string.Join(",", Enumerable.Range(0, 5000)), File.ReadAllText(Path.Combine(target, "a(1).txt")));
        // Both calls add to the same list, so this only proves that at least one of them reported
        // 100.
        Assert.Contains(100, progress);
    }

    [Fact]
    public void Rar_EmptiesTargetAndExtractsArchive()
    {
        string target = Temp.Dir("unrar");
        // A stale file proves UnRAR empties the target before extracting.
        File.WriteAllText(Path.Combine(target, "stale.txt"), "old");
        Receiver log = Receiver.Listen();
        new Rar().UnRAR(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "test.rar"), target);
        Assert.False(File.Exists(Path.Combine(target, "stale.txt")));
        Assert.Equal("Hello RAR\n", File.ReadAllText(Path.Combine(target, "hello.txt")));
        Assert.Equal("inner", File.ReadAllText(Path.Combine(target, "sub", "inner.txt")));
        // UnRAR calls DoEvents on the log while extracting.
        Assert.Contains("events", log.Lines);

        string cut = Path.Combine(Temp.Dir("cutrar"), "cut.rar");
        byte[] whole = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "test.rar"));
        // Dropping the last 30 bytes truncates the archive, which must make UnRAR throw.
        File.WriteAllBytes(cut, whole.Take(whole.Length - 30).ToArray());
        Assert.ThrowsAny<Exception>(() => new Rar().UnRAR(cut, target));
        // Opening with FileShare.None succeeds only if UnRAR left no handle open, after failure as
        // well as success.
        foreach (string archive in new[] { cut, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "test.rar") })
            File.Open(archive, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
    }

    [Fact]
    public void SendMail_SendsWithAndWithoutAttachmentAndReportsFailure()
    {
        string attach = Path.Combine(Temp.Dir("mail"), "report.txt");
        File.WriteAllText(attach, "report body");
        SendMail mail = new SendMail("127.0.0.1");
        // Python's smtpd DebuggingServer prints each received message to stdout, and -u keeps that
        // output unbuffered so lines arrive while the test waits.
        Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:25")
        { UseShellExecute = false, RedirectStandardOutput = true });
        StringBuilder received = new StringBuilder();
        // The handler runs on another thread while the test reads the builder, so both sides lock
        // it.
        server.OutputDataReceived += (s, e) => { lock (received) received.AppendLine(e.Data); };
        server.BeginOutputReadLine();
        try
        {
            // Polls up to 100 times at 100 ms, about ten seconds, until port 25 accepts
            // connections.
            for (int i = 0; i < 100 && !Listening(25); i++) System.Threading.Thread.Sleep(100);
            Assert.True(mail.PostMail("from@example.com", "to@example.com", "Plain", Text));
            Assert.True(mail.PostMail("from@example.com", "to@example.com", "With file", "see file", attach));
            // Sending must not leave the attachment locked.
            File.Open(attach, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
            // Waits up to five seconds for the attachment message to appear in the server output.
            for (int i = 0; i < 50 && !received.ToString().Contains("report.txt"); i++) System.Threading.Thread.Sleep(100);
        }
        finally { server.Kill(); server.WaitForExit(); }
        string all = received.ToString();
        Assert.Contains("Subject: Plain", all);
        // The body is sent as Base64 of its UTF-8 bytes.
        Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(Text)), all);
        Assert.Contains("filename=report.txt", all);
        Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("report body")), all);
        // With the server gone, PostMail returns false instead of throwing, and a missing
        // attachment file also gives false.
        Assert.False(mail.PostMail("from@example.com", "to@example.com", "No server", "lost"));
        Assert.False(mail.PostMail("from@example.com", "to@example.com", "No file", "lost", attach + ".missing"));
    }

    /// <summary>
    /// A completed TCP connect means something listens; the connection is closed right away.
    /// </summary>
    static bool Listening(int port)
    {
        try { using (new System.Net.Sockets.TcpClient("127.0.0.1", port)) return true; }
        catch (System.Net.Sockets.SocketException) { return false; }
    }

    /// <summary>
    /// Minimal SQLScript subclass: master rows insert into person, and child rows insert into a
    /// temp table with a looked-up subject id.
    /// </summary>
    class PersonScript : SQLScript
    {
        public PersonScript(SQLScriptMode mode, DataTable dt) : base(mode, dt) { }
        public PersonScript(SQLScriptMode mode, ImportFileBase imp) : base(mode, imp) { }

        public override void CreateRowScript(DataRow dr)
        {
            InsertCmdBegin.Append("INSERT INTO person ( ");
            // Target column "name" takes its value from source column "nick"; the other three map
            // to columns of the same name.
            AddInsertColumnAndValue(dr, "name", "nick");
            foreach (string c in new[] { "born", "active", "salary" }) AddInsertColumnAndValue(dr, c, c);
        }

        public override void CreateChildRowScript(DataRow dr)
        {
            InsertCmdBegin.Append("INSERT INTO #child ( ");
            // The id value comes from RowNumber, and the relation call produces the DECLARE @subj
            // and SELECT lookup asserted in the master test.
            AddInsertColumnAndValue("id", RowNumber);
            AddInsertCommandRelationName(5, dr["nick"].ToString(), "subj");
        }

        public override string BeginMasterPart() { return "-- begin"; }
    }

    static DataTable People()
    {
        DataTable dt = new DataTable("person");
        // MaxLength 5 on "name" limits the generated value for target column "name", as the
        // expected 'O''Bri' shows.
        dt.Columns.Add("name", typeof(string)).MaxLength = 5;
        dt.Columns.Add("nick", typeof(string));
        dt.Columns.Add("born", typeof(DateTime));
        dt.Columns.Add("active", typeof(bool));
        dt.Columns.Add("salary", typeof(decimal));
        // The first nick has surrounding spaces and an apostrophe; the second row has null born
        // and salary.
        dt.Rows.Add("x", " O'Brien Jr ", new DateTime(1990, 3, 7), true, 1200.5m);
        dt.Rows.Add("y", "Ann", DBNull.Value, false, DBNull.Value);
        return dt;
    }

    /// <summary>
    /// Normalizes line endings so expected strings written with \n hold on any platform.
    /// </summary>
    static string Unix(string s)
    {
        return s.Replace(Environment.NewLine, "\n");
    }

    [Fact]
    public void SQLScript_BuildsInsertScriptsInEachMode()
    {
        // Row 1 traced: " O'Brien Jr " is trimmed, cut to five characters as "O'Bri" and its quote
        // doubled; the date is written without zero padding; true becomes 'A'. Row 2: null date
        // gives null, false gives 'N', null decimal gives 0.
        string row1 = "INSERT INTO person ( name, born, active, salary\n ) VALUES ( \n'O''Bri', '1990-3-7', 'A', 1200.5\n)\n";
        string row2 = "INSERT INTO person ( name, born, active, salary\n ) VALUES ( \n'Ann', null, 'N', 0\n)\n";
        // InsertOnly ends every row with GO and a blank line.
        Assert.Equal(row1 + "GO\n\n" + row2 + "GO\n\n", Unix(new PersonScript(SQLScriptMode.InsertOnly, People()).CreateTableScript()));
        // With SkipGO in InsertIfNone mode, rows end with END instead of GO, and the table name
        // comes from the wrapped DataTable.
        PersonScript ifNone = new PersonScript(SQLScriptMode.InsertIfNone, new ImportFileBase(People())) { SkipGO = true };
        Assert.Equal(row1 + "END\n\n" + row2 + "END\n\n", Unix(ifNone.CreateTableScript()));
        Assert.Equal("person", ifNone.TableName);

        PersonScript master = new PersonScript(SQLScriptMode.MasterAndChilds, People());
        // The recode replaces "Ann" with "Anna" only in the subj lookup value.
        master.AddRecode("subj", "Ann", "Anna");
        string script = Unix(master.CreateMasterAndChildsTableScript());
        Assert.StartsWith("-- begin\n\n-- vyhladanie subj:  O'Brien Jr  \nDECLARE @subj int\n", script);
        // Relation values keep their spaces and length, with only the quote doubled, unlike the
        // trimmed and cut "name" column.
        Assert.Contains("SELECT @subj = cislo_subjektu FROM lcs.subjekty WHERE cislo_poradace = 5 AND nazev_subjektu = ' O''Brien Jr '\n", script);
        Assert.Contains("SELECT @subj = cislo_subjektu FROM lcs.subjekty WHERE cislo_poradace = 5 AND nazev_subjektu = 'Anna'\n", script);
        Assert.Contains("--\nINSERT INTO #child ( id, subj ) VALUES ( 2, @subj)\n", script);
        Assert.DoesNotContain("GO", script);
        Assert.Empty(master.Duplicity);
        // The last child row already added "id", so adding it again afterwards records it in
        // Duplicity.
        master.AddInsertColumnAndValue("id", 3);
        Assert.Equal(new[] { "id" }, master.Duplicity);

        DataTable people = People();
        // A null bool gives null instead of 'N'.
        people.Rows[1]["active"] = DBNull.Value;
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Under German culture the decimal separator is a comma, yet the expected output is
        // unchanged, so values must be formatted independently of culture. The culture is restored
        // in finally.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try { script = Unix(new PersonScript(SQLScriptMode.InsertOnly, people).CreateTableScript()); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        Assert.Equal(row1 + "GO\n\n" + row2.Replace("'N'", "null") + "GO\n\n", script);
    }

    [Fact]
    public void SQLScript_GathersStatsAndFindsValues()
    {
        DataTable dt = People();
        PersonScript s = new PersonScript(SQLScriptMode.InsertOnly, dt);
        s.AddRecode("name", "Ann", "Annabel");
        s.CreateTableScript();
        // Count grows by one per row written to the column.
        Assert.Equal(2, s.Stats["name"].Count);
        Assert.Equal(5, s.Stats["name"].MaxLength);
        // Column lookup ignores case: "Name" adds to the stats of "name".
        s.AddInsertColumnAndValue("Name", "Zoe");
        Assert.Equal(3, s.Stats["name"].Count);
        // A DateTime column without MaxLength reports -1, the DataColumn default.
        Assert.Equal(-1, s.Stats["born"].ImportColumnInfo.MaxLen);
        // Returns the names of the columns whose value equals the given text; "Ann" occurs only in
        // nick.
        Assert.Equal(new[] { "nick" }, s.FindColumnByValue(dt.Rows[1], "Ann"));
        Assert.Empty(s.FindColumnByValue(dt.Rows[1], "nobody"));
        // Counts rows whose column value as text is "False": one of two.
        Assert.Equal(1, s.GetCount(dt, "active", "False"));

        dt.Columns.Add("age", typeof(int));
        // An int column is not supported and throws a plain Exception naming System.Int32.
        Exception e = Assert.Throws<Exception>(() => s.AddInsertColumnAndValue(dt.Rows[0], "age", "age"));
        Assert.Contains("System.Int32", e.Message);
    }

    [Fact]
    public void NorisIni_ReadsCompleteSectionsAndFindsDatabase()
    {
        string file = Path.Combine(Temp.Dir("ini"), "noris.ini");
        // Content before any section is ignored, [half] lacks servertype and is dropped, keys and
        // values are trimmed and key case ignored, and in [two] the later database line wins,
        // giving hr2.
        File.WriteAllText(file, "junk=1\n[one]\nservername=SRV1\n ServerType = MSSQL \ndatabase=payroll\n[half]\nservername=SRV2\ndatabase=other\n[two]\nservername = SRV3\nservertype=MSSQL\ndatabase = hr\ndatabase = hr2\n");
        NorisIni ini = new NorisIni(file);
        Assert.Equal(new[] { "payroll", "hr2" }, ini.Databases.Select(d => d.ToString()));
        NorisIniDatabaseInfo db = ini.GetDbInfo("payroll");
        Assert.Equal(new[] { "SRV1", "MSSQL" }, new[] { db.servername, db.servertype });
        // Lookup by database name is case-sensitive.
        Assert.Null(ini.GetDbInfo("PAYROLL"));
        // A missing file yields an empty list instead of an exception.
        Assert.Empty(new NorisIni(file + ".missing").Databases);
    }

    [Fact]
    public void DbAccess_FiltersConnectionsByDatabase()
    {
        // The DataSet and table names give XML in the shape SP_Who2 deserializes, with padded
        // SPIDs, a padded DBName and one null DBName.
        DataSet ds = new DataSet("SP_Who2");
        DataTable t = ds.Tables.Add("Item");
        t.Columns.Add("SPID");
        t.Columns.Add("DBName");
        t.Rows.Add("51   ", "Payroll ");
        t.Rows.Add("52   ", DBNull.Value);
        t.Rows.Add("53   ", "master");
        string xml = Path.Combine(Temp.Dir("who"), "who.xml");
        ds.WriteXml(xml);
        List<SP_Who2Item> all = ((SP_Who2)Serialization.DeserializeXMLData(xml, typeof(SP_Who2))).Items.ToList();

        Receiver log = Receiver.Listen();
        // Nothing listens on port 1, so Connected returns false and logs an SQL Server error.
        using (DbAccess db = new DbAccess("127.0.0.1,1"))
        {
            Assert.False(db.Connected());
            Assert.Contains(log.Lines, l => l.StartsWith("E:SQL Server"));
            // " PAYROLL" matches "Payroll " after trimming and case folding; the null DBName row
            // is skipped without error.
            List<SP_Who2Item> found = db.GetDBConnectedList(" PAYROLL", DbAccess.SP_Who2Filter.DbName, all);
            Assert.Equal("51", Assert.Single(found).SPID.Trim());
        }
    }

    [Fact]
    public void RunSqlAndDbSMO_SplitScriptAtGoLines()
    {
        string file = Path.Combine(Temp.Dir("sql"), "script.sql");
        // Input covers a blank line, a lowercase " go " with spaces, two GOs in a row and a
        // statement containing "going".
        File.WriteAllText(file, "create table a (x int)\n\n go \ninsert a values (1)\nGO\nGO\nselect 'going'\n");
        // Expected: blank lines dropped, lines rejoined with \r\n, no empty part between
        // consecutive GOs, and "going" not taken as a separator.
        string[] expected = { "create table a (x int)\r\n", "insert a values (1)\r\n", "select 'going'\r\n" };
        using (RunSql run = new RunSql("127.0.0.1,1"))
        {
            run.createSqlParts(file);
            // RunSql keeps its parts in an ArrayList and DbSMO in a StringCollection, but both
            // must split identically.
            Assert.Equal(expected, Ui.Get<System.Collections.ArrayList>(run, "parts").Cast<string>());
        }
        DbSMO smo = new DbSMO();
        smo.createSqlParts(file);
        Assert.Equal(expected, Ui.Get<System.Collections.Specialized.StringCollection>(smo, "parts").Cast<string>());
    }

    [Fact]
    public void MinMaxCountInfo_GuessesCurrencyFromMaximum()
    {
        DataTable t = new DataTable();
        t.Columns.Add("mn");
        t.Columns.Add("mx");
        t.Columns.Add("cnt");
        // Builds a one-row table with min "1" and the given max and count, then asks whether the
        // column looks like currency.
        Func<string, string, bool> guess = (mx, cnt) => new MinMaxCountInfo("c", t.Rows.Add("1", mx, cnt)).IsProbablyCurrency();
        // A max with two decimals and a nonzero count gives true; a whole-number max, zero count
        // or non-numeric max gives false.
        Assert.True(guess("300.01", "4"));
        Assert.False(guess("300", "4"));
        Assert.False(guess("5000", "0"));
        Assert.False(guess("abc", "4"));
    }

    [Fact]
    public void WebSpace_ShowsBrowserStatusInStrip()
    {
        Ui.Run(() =>
        {
            using (WebSpace space = new WebSpace())
            {
                MyWebControl web = space.Controls.OfType<MyWebControl>().Single();
                StatusStrip strip = space.Controls.OfType<StatusStrip>().Single();
                // StatusStrip derives from ToolStrip, so it is filtered out to count the one other
                // tool strip.
                Assert.Single(space.Controls.OfType<ToolStrip>().Where(c => !(c is StatusStrip)));
                Assert.Equal(3, strip.Items.Count);
                Ui.Call(web, "OnStatusTextChanged", EventArgs.Empty);
                // After the status change event, the first strip item mirrors the control's
                // StatusText, not the placeholder text.
                Assert.Equal(web.StatusText ?? "", strip.Items[0].Text ?? "");
                Assert.NotEqual("statusText", strip.Items[0].Text);
            }
        });
    }

    [Fact]
    public void Log_PassesToReceiverOrWritesConsole()
    {
        Receiver r = Receiver.Listen();
        LogClass.Log.AddLog("plain");
        LogClass.Log.AddLog("bad", true);
        LogClass.Log.PrgInit(10);
        LogClass.Log.PrgChange(4);
        LogClass.Log.PrgDone();
        LogClass.Log.DoEvents();
        Assert.Equal(new[] { "plain", "E:bad", "init 10", "change 4", "done", "events" }, r.Lines);

        // Without a receiver only AddLog reaches the console, with errors prefixed "ERROR: ";
        // progress and DoEvents write nothing.
        LogClass.Log.Receiver = null;
        TextWriter old = Console.Out;
        StringWriter console = new StringWriter();
        Console.SetOut(console);
        try
        {
            LogClass.Log.AddLog("plain");
            LogClass.Log.AddLog("bad", true);
            LogClass.Log.PrgInit(10);
            LogClass.Log.DoEvents();
        }
        finally { Console.SetOut(old); }
        // Splitting on both \r and \n and dropping empties accepts any newline style.
        Assert.Equal(new[] { "plain", "ERROR: bad" }, console.ToString().Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries));
    }
}

/// <summary>FTPAccess against the local FTP server.</summary>
[Collection("ftp")]
public class FtpAccessTests
{
    readonly FtpServer ftp;

    /// <summary>
    /// Clearing the shared server here gives each test an empty tree.
    /// </summary>
    public FtpAccessTests(FtpServer ftp)
    {
        this.ftp = ftp;
        ftp.Clear();
    }

    [Fact]
    public void FTPAccess_ConnectsListsTransfersAndRemoves()
    {
        string dir = Temp.Dir("ftpaccess");
        string local = Path.Combine(dir, "up.txt");
        File.WriteAllText(local, "payload");
        FTPAccess a = new FTPAccess { ServerAddress = "127.0.0.1", UserName = "user", PWD = "pass" };
        Assert.True(a.Connect());
        Assert.True(a.IsConnected);
        // GetFiles returns null for a folder with no files.
        Assert.Null(a.GetFiles("/"));
        a.CreateDirectory("/d");
        Assert.True(a.UploadFile(local, "/d/f.txt"));
        Assert.Equal(new[] { "f.txt" }, a.GetFiles("/d/"));
        // Listings include "." and ".." entries, so in /d/ the uploaded file is at index 2, and
        // its size of 7 is the length of "payload".
        Assert.Equal(new[] { ".", "..", "d" }, a.GetFileInfos("/").Select(x => x.Name));
        Assert.All(a.GetFileInfos("/"), x => Assert.True(x.Dir));
        Assert.Equal(7, a.GetFileInfos("/d/")[2].Size);

        Receiver log = Receiver.Listen();
        try
        {
            Assert.True(a.DownloadFile(Path.Combine(dir, "down.txt"), "/d/f.txt"));
            Assert.Equal("payload", File.ReadAllText(Path.Combine(dir, "down.txt")));
            // Download reports the file size to PrgInit and then calls PrgDone.
            Assert.Contains("init 7", log.Lines);
            Assert.Contains("done", log.Lines);
            // A missing local file makes upload return false and log an error; downloading a
            // missing remote file returns false and leaves no local file.
            Assert.False(a.UploadFile(Path.Combine(dir, "none.txt"), "/d/none.txt"));
            Assert.Contains(log.Lines, l => l.StartsWith("E:"));
            Assert.False(a.DownloadFile(Path.Combine(dir, "none.txt"), "/d/none.txt"));
            Assert.False(File.Exists(Path.Combine(dir, "none.txt")));
        }
        finally { LogClass.Log.Receiver = null; }

        Assert.True(a.ChangeWorkingDirectory("/d"));
        Assert.False(a.ChangeWorkingDirectory("/nowhere"));
        // A non-empty directory cannot be deleted and the FTP exception is passed on.
        Assert.Throws<EnterpriseDT.Net.Ftp.FTPException>(() => a.DeleteDirectory("/d"));
        a.DeleteFile("/d/f.txt");
        a.DeleteDirectory("/d");
        Assert.Empty(ftp.Tree());
        a.Disconnect();
        Assert.False(a.IsConnected);

        a.PWD = "wrong";
        // A wrong password throws, while an unreachable port makes the connect overload return
        // false.
        Assert.Throws<EnterpriseDT.Net.Ftp.FTPException>(() => a.Connect());
        a.ServerAddress = "127.0.0.1";
        Assert.False(a.Connect("127.0.0.1", 1, "user", "pass"));

        // Port 0 picks a free port; the listener accepts TCP but never sends an FTP greeting.
        System.Net.Sockets.TcpListener silent = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            // Running Connect in a task lets the test bound the wait to 30 seconds and require a
            // false result instead of a hang.
            var connecting = System.Threading.Tasks.Task.Run(() => new FTPAccess().Connect("127.0.0.1", ((System.Net.IPEndPoint)silent.LocalEndpoint).Port, "user", "pass"));
            Assert.True(connecting.Wait(30000), "Connect to a host that never greets must give up");
            Assert.False(connecting.Result);
        }
        finally { silent.Stop(); }
    }
}
