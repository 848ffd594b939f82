/*
 * A short example of the Utils library: each command runs one of its jobs on the files and text
 * given on the command line.
 */
using System;
using Utils;

/// <summary>The library's log for a console: lines to the console, no window to keep alive.</summary>
class ConsoleLog : ILogReceiver
{
    public void AddLog(string msg, bool isError) { Console.WriteLine((isError ? "ERROR: " : "") + msg); }
    /// <summary>
    /// The library's progress calls are dropped here. Zip and unzip show progress through the
    /// percent delegate passed in their own calls instead.
    /// </summary>
    public void PrgInit(long size) { }
    public void PrgChange(long p) { }
    public void PrgDone() { }
    public void PrgCircle(bool start) { }
    /// <summary>
    /// Empty, so while this receiver is set, LogClass.Log.DoEvents no longer runs the Windows Forms
    /// message loop.
    /// </summary>
    public void DoEvents() { }
}

static class Program
{
    static int Main(string[] a)
    {
        // Set first, so that the log and DoEvents calls of any command already reach ConsoleLog.
        LogClass.Log.Receiver = new ConsoleLog();
        bool bad;
        switch (a.Length > 0 ? a[0] : "")
        {
            case "md5": Console.WriteLine(MD5.GetMD5(a[1])); break;
            case "zip": new Zip().ZipFile(a[1], a[2], p => Console.WriteLine(p + "%")); break;
            case "unzip": new Zip().Unzip(a[1], a[2], p => Console.WriteLine(p + "%")); break;
            case "unrar": new Rar().UnRAR(a[1], a[2]); break;
            case "encrypt": Console.WriteLine(new Cryption(a[2], 1).Encrypt(a[1])); break;
            // Decrypt sets bad when it rejects the input. The note is then added after whatever
            // text it returned.
            case "decrypt": Console.WriteLine(new Cryption(a[2], 1).Decrypt(a[1], out bad) + (bad ? "(invalid input)" : "")); break;
            case "hash": Console.WriteLine(new Hash(a[3]) { Salt = a[2] }.Encrypt(a[1])); break;
            // The optional FILE argument becomes an empty text when fewer than seven arguments are
            // given.
            case "mail": Console.WriteLine(new SendMail(a[1]).PostMail(a[2], a[3], a[4], a[5], a.Length > 6 ? a[6] : "") ? "sent" : "failed"); break;
            case "databases":
                foreach (NorisIniDatabaseInfo db in new NorisIni(a[1]).Databases)
                    Console.WriteLine(db.database + " on " + db.servername + " (" + db.servertype + ")");
                break;
            default:
                Console.WriteLine("usage: UtilsExample md5 FILE | zip FILE ZIP | unzip ZIP DIR | unrar RAR DIR | encrypt TEXT KEY | decrypt TEXT KEY"
                    + " | hash TEXT SALT SHA1|SHA256|SHA384|SHA512|MD5 | mail SMTPHOST FROM TO SUBJECT BODY [FILE] | databases SETTINGSFILE");
                // Exit code 1 marks a missing or unknown command; a command that finishes its case
                // returns 0 below.
                return 1;
        }
        return 0;
    }
}
