/*
 * Support for the UI tests. Ui runs a body on an STA thread, reads and calls private members by
 * reflection, and presses buttons in modal windows from a WinForms timer. FtpServer starts one
 * pyftpdlib process for the "ftp" collection and lists or empties its root. Temp makes uniquely
 * named temporary folders and a small two-file site. Test parallelization is switched off because
 * all tests share one server port and one startup folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs UI code on its own STA thread, reaches the forms' private members and answers their dialogs.</summary>
static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static void Run(Action body)
    {
        Exception error = null;
        // A failure is caught on the thread and rethrown after Join, with the same message and the
        // original as inner exception, so xUnit reports it.
        Thread t = new Thread(() => { try { body(); } catch (Exception e) { error = e; } });
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        t.Join();
        if (error != null) throw new Exception(error.Message, error);
    }

    public static T Get<T>(object o, string field)
    {
        return (T)o.GetType().GetField(field, Any).GetValue(o);
    }

    public static void Set(object o, string field, object value)
    {
        o.GetType().GetField(field, Any).SetValue(o, value);
    }

    public static object Call(object o, string method, params object[] args)
    {
        // Takes the first method with that name and argument count. TargetInvocationException is
        // unwrapped so the handler's own exception surfaces.
        MethodInfo m = o.GetType().GetMethods(Any).First(x => x.Name == method && x.GetParameters().Length == args.Length);
        try { return m.Invoke(o, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    /// <summary>Calls a click handler of the form, as the control's Click does.</summary>
    public static void Click(object form, string handler, object sender = null)
    {
        Call(form, handler, sender, EventArgs.Empty);
    }

    /// <summary>
    /// Runs body and answers every modal window that opens meanwhile: answer gets the window and
    /// its text and returns the caption of the button to press, or null to wait. Gives the texts seen.
    /// </summary>
    public static List<string> Answer(Func<Form, string, string> answer, Action body)
    {
        List<string> seen = new List<string>();
        // This timer ticks on the message loop that a modal window runs, so it still fires while
        // body is blocked in ShowDialog. The window's text comes from a msgbox_text field if it
        // has one, otherwise from its controls' texts joined. An unknown caption closes the window
        // instead.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible) continue;
                FieldInfo msg = f.GetType().GetField("msgbox_text", Any);
                string text = msg != null ? (string)msg.GetValue(f) : string.Join("\n", f.Controls.Cast<Control>().Select(c => c.Text));
                string button = answer(f, text);
                if (button == null) continue;
                seen.Add(text);
                Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
                if (b != null) b.PerformClick(); else f.Close();
            }
        };
        timer.Start();
        try { body(); }
        finally { timer.Stop(); timer.Dispose(); }
        return seen;
    }

    public static List<string> Answer(string button, Action body)
    {
        return Answer((f, text) => button, body);
    }
}

/// <summary>A pyftpdlib server on 127.0.0.1:21 with login user/pass, serving a fresh folder.</summary>
public class FtpServer : IDisposable
{
    public readonly string Root = Temp.Dir("ftproot");
    readonly Process process;

    public FtpServer()
    {
        // -w grants write access. Both output streams are read so the process never blocks on a
        // full pipe. Startup is polled up to 100 times at 100 ms.
        process = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 21 -u user -P pass -w -d " + Root)
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        process.ErrorDataReceived += (s, e) => { };
        process.BeginErrorReadLine();
        process.BeginOutputReadLine();
        for (int i = 0; i < 100; i++)
        {
            try { using (new TcpClient("127.0.0.1", 21)) return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new Exception("FTP server did not start");
    }

    public string[] Tree()
    {
        // Paths are relative to Root and sorted, for example "/www/a.txt".
        return Directory.GetFileSystemEntries(Root, "*", SearchOption.AllDirectories)
            .Select(p => p.Substring(Root.Length)).OrderBy(p => p).ToArray();
    }

    public void Clear()
    {
        foreach (string d in Directory.GetDirectories(Root)) Directory.Delete(d, true);
        foreach (string f in Directory.GetFiles(Root)) File.Delete(f);
    }

    public void Dispose()
    {
        process.Kill();
        process.WaitForExit();
    }
}

[CollectionDefinition("ftp")]
public class FtpCollection : ICollectionFixture<FtpServer>
{
}

static class Temp
{
    public static string Dir(string name)
    {
        // Eight hex characters of a new Guid keep each folder distinct.
        string d = Path.Combine(Path.GetTempPath(), "ftpcopy-tests", name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(d);
        return d;
    }

    /// <summary>A local site: a.txt, sub/b.txt.</summary>
    public static string Site()
    {
        string d = Dir("site");
        File.WriteAllText(Path.Combine(d, "a.txt"), "alpha");
        Directory.CreateDirectory(Path.Combine(d, "sub"));
        File.WriteAllText(Path.Combine(d, "sub", "b.txt"), "beta!");
        return d;
    }
}
