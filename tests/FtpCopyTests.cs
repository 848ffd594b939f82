/*
 * Drives FtpCopy's main form end to end against the shared local FTP server. Each test runs on its
 * own STA thread through Ui.Run, calls the form's handlers by name and reads its private controls
 * and fields by reflection. xUnit builds a fresh instance for every test, and the constructor
 * empties the server root and deletes the .profile, .data and .trial files beside the program, so
 * no test sees another's profiles, publish state or trial date. Tests that check what is loaded
 * from disk create a profile in one Form1, dispose it, then open a second Form1. Message boxes are
 * pressed through Ui.Answer, and the texts it returns are what many assertions check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FtpCopy;
using Utils;
using Xunit;

/// <summary>FtpCopy's jobs, run through Form1 as Program starts it, against a local FTP server.</summary>
[Collection("ftp")]
public class FtpCopyTests : IDisposable
{
    /// <summary>
    /// The collection fixture for "ftp": xUnit hands the same server to every test class in that
    /// collection, so the server process starts only once.
    /// </summary>
    readonly FtpServer ftp;
    /// <summary>
    /// Profiles, their .data state and the trial date are all written here, so both Clean and the
    /// file checks in the tests look in this folder.
    /// </summary>
    static readonly string Startup = Application.StartupPath;

    /// <summary>
    /// Clearing here, before each test, and again in Dispose means a failed test still leaves
    /// nothing for the next one.
    /// </summary>
    public FtpCopyTests(FtpServer ftp)
    {
        this.ftp = ftp;
        ftp.Clear();
        Clean();
    }

    public void Dispose()
    {
        Clean();
    }

    /// <summary>
    /// Only files ending in .profile, .data or .trial are removed. Deleting .trial restarts the
    /// trial, so a test that needs an old first-start date must write it in its own body, after
    /// this has run.
    /// </summary>
    static void Clean()
    {
        foreach (string f in Directory.GetFiles(Startup).Where(p => p.EndsWith(".profile") || p.EndsWith(".data") || p.EndsWith(".trial")))
            File.Delete(f);
    }

    /// <summary>
    /// Show followed by one DoEvents lets the form handle its pending messages, such as listing
    /// saved profiles, before the test touches any control. The caller owns the form and disposes
    /// it.
    /// </summary>
    static Form1 Open()
    {
        Form1 f = new Form1();
        f.Show();
        Application.DoEvents();
        return f;
    }

    static TextBox Edit(Form1 f, string name)
    {
        return Ui.Get<TextBox>(f, name);
    }

    static List<string> Log(Form1 f)
    {
        return Ui.Get<ListBox>(f, "log").Items.Cast<string>().ToList();
    }

    /// <summary>
    /// Each command row is read as "&lt;third column&gt; &lt;first-indexed column&gt;", giving
    /// strings like "Copy /www/a.txt" that the publish tests compare against.
    /// </summary>
    static List<string> Lines(Form1 f)
    {
        return Ui.Get<ListView>(f, "cmds").Items.Cast<ListViewItem>()
            .Select(i => i.SubItems[2].Text + " " + i.SubItems[1].Text).ToList();
    }

    /// <summary>
    /// The profile picker is the drop-down of ribbon button bProfile, and each entry reads "name
    /// (file.profile)".
    /// </summary>
    static RibbonCollection<RibbonItem> Profiles(Form1 f)
    {
        return Ui.Get<RibbonButton>(f, "bProfile").DropDownItems;
    }

    /// <summary>
    /// Points the profile at the test server with the login it accepts. Passing another pwd makes
    /// the login fail, as the connection test does.
    /// </summary>
    static void Fill(Form1 f, string name, string local, string remote, string pwd = "pass")
    {
        Edit(f, "eProfileName").Text = name;
        Edit(f, "eLocalSourcePath").Text = local;
        Edit(f, "eFTPHost").Text = "127.0.0.1";
        Edit(f, "eFTPLogin").Text = "user";
        Edit(f, "eFTPPassword").Text = pwd;
        Edit(f, "eFTPRemoteFolder").Text = remote;
    }

    /// <summary>New/Copy > Create New Profile, fill the Settings tab, Save; gives the message boxes seen.</summary>
    static List<string> Create(Form1 f, string name, string local, string remote = "/")
    {
        // A new profile is started first so that Fill edits an unsaved profile and not whichever
        // one is selected.
        Ui.Click(f, "bNewProfile_Click");
        Fill(f, name, local, remote);
        // Every box raised by Save is pressed with OK. An empty result means the save showed no
        // message at all.
        return Ui.Answer("OK", () => Ui.Click(f, "bSaveSettings_Click"));
    }

    /// <summary>Presses a button of the exclude navigator.</summary>
    static void Press(Form1 f, string text)
    {
        // Matches the navigator button by caption. Judging by the exclude test, "+" adds a row and
        // "x" removes one. First throws if no button has that caption.
        Ui.Get<ToolStrip>(f, "excludeNav").Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();
    }

    static void Select(Form1 f, int i)
    {
        // The drop-down item is passed as sender, as the ribbon would pass it, so the handler can
        // tell which profile was picked.
        Ui.Click(f, "profileSelected_Click", Profiles(f)[i]);
    }

    static List<string> Publish(Form1 f)
    {
        // Answers Yes to every box shown while publishing, the confirmation included. Any refusal
        // text is therefore among the returned texts.
        return Ui.Answer("Yes", () => Ui.Click(f, "bPublish_Click"));
    }

    [Fact]
    public void Start_ShowsRibbonTabsAndSavedProfiles()
    {
        Ui.Run(() =>
        {
            // This form only saves a profile. The second form must then find it on disk and list
            // it.
            using (Form1 f = Open()) Create(f, "first", Temp.Site());
            using (Form1 f = Open())
            {
                Ribbon ribbon = Ui.Get<Ribbon>(f, "ribbon1");
                Assert.Equal("Functions", ribbon.Tabs[0].Text);
                Assert.Equal(new[] { "FTP Copying", "Profile Settings", "Advanced" }, ribbon.Tabs[0].Panels.Select(p => p.Text));
                Assert.Equal(new[] { "Files", "Log", "Settings", "Exclude Files && Dirs" },
                    Ui.Get<TabControl>(f, "tc").TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("first (first.profile)", Assert.Single(Profiles(f)).Text);
                Assert.Contains("Version 1.0.0.0", f.Text);
            }
        });
    }

    [Fact]
    public void CreateProfile_WritesItEncryptedAndListsIt()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                string site = Temp.Site();
                // No message box means the save passed every check.
                Assert.Empty(Create(f, "My site", site));
                // The file name drops the space: "My site" is saved as Mysite.profile.
                string file = Path.Combine(Startup, "Mysite.profile");
                Assert.True(File.Exists(file));
                // The file is read as UTF-16 text and must not contain the host, showing that the
                // settings are not stored readably.
                Assert.DoesNotContain("127.0.0.1", File.ReadAllText(file, System.Text.Encoding.Unicode));
                Assert.Equal("My site (Mysite.profile)", Assert.Single(Profiles(f)).Text);
                Assert.EndsWith("Profile: My site", f.Text);
                // Once a profile is saved, its name field is locked.
                Assert.False(Edit(f, "eProfileName").Enabled);
            }
        });
    }

    [Fact]
    public void SaveProfile_RefusesEmptyNameBadSettingsAndUsedName()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                string site = Temp.Site();
                Ui.Click(f, "bNewProfile_Click");
                // A name made of one space is refused as empty.
                Fill(f, " ", site, "/");
                Assert.Equal(new[] { "Profile name is empty" }, Ui.Answer("OK", () => Ui.Click(f, "bSaveSettings_Click")));
                Fill(f, "p", site + "/missing", "/");
                Edit(f, "eFTPHost").Text = "";
                // Several failed checks arrive together in a single box, not one box each.
                string msg = Assert.Single(Ui.Answer("OK", () => Ui.Click(f, "bSaveSettings_Click")));
                Assert.Contains("FTP Host setting is empty", msg);
                Assert.Contains("Local source path setting doesn't exist", msg);
                Assert.Empty(Create(f, "p", site));
                // A second new profile with an existing name is refused, so only one entry stays
                // listed.
                Assert.Contains("same name already exists", Assert.Single(Create(f, "p", site)));
                Assert.Single(Profiles(f));
            }
        });
    }

    [Fact]
    public void IsValid_ReportsEachMissingSetting()
    {
        // Runs without any form or thread. A fresh profile lacks host, login and local path, and
        // each missing setting gets its own line in msg, in that order.
        SettingProfile p = new SettingProfile();
        string msg;
        Assert.False(p.IsValid(out msg));
        Assert.Equal(new[] { "FTP Host setting is empty", "FTP Login setting is empty", "Local path setting is empty" },
            msg.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
        // An unset remote folder defaults to the root.
        Assert.Equal("/", p.FTPRemoteFolder);
        p.FTPHost = "h";
        p.FTPLogin = "l";
        // With host and login set, a local path that does not exist is the only remaining
        // complaint.
        p.LocalSourcePath = "/no/such/folder";
        Assert.False(p.IsValid(out msg));
        Assert.Equal("Local source path setting doesn't exist", msg.Trim());
        p.LocalSourcePath = Temp.Dir("valid");
        Assert.True(p.IsValid(out msg));
    }

    [Fact]
    public void Profile_SaveAndLoadKeepsSettingsAndExcludes()
    {
        Cryption crp = new Cryption("FtpCopy", 1);
        string site = Temp.Site();
        SettingProfile p = new SettingProfile { Name = "Round trip", FTPHost = "h", FTPLogin = "l", FTPPassword = "pw", FTPRemoteFolder = "/www", LocalSourcePath = site };
        p.Excludes.Add(new ExcludeItem { Exclude = "tmp" });
        // Save writes the file named by GetProfileName, which the finally block deletes.
        p.Save(crp);
        try
        {
            SettingProfile q = SettingProfile.Load(p.GetProfileName(), crp);
            // Loading normalises both folders: "/www" comes back as "/www/", and the local path
            // gains a trailing backslash.
            Assert.Equal(new object[] { "Round trip", "h", "l", "pw", "/www/", site + "\\" },
                new object[] { q.Name, q.FTPHost, q.FTPLogin, q.FTPPassword, q.FTPRemoteFolder, q.LocalSourcePath });
            Assert.Equal("tmp", Assert.Single(q.Excludes).Exclude);
            // TrimLeft equals the length of the loaded local path, trailing backslash included.
            Assert.Equal(q.LocalSourcePath.Length, q.TrimLeft);
        }
        finally { File.Delete(p.GetProfileName()); }
    }

    [Fact]
    public void SelectProfile_FillsSettingsAndEnablesButtons()
    {
        Ui.Run(() =>
        {
            string site = Temp.Site();
            // The profile is saved and its form closed, so the next form starts with nothing
            // selected.
            using (Form1 f = Open()) Create(f, "sel", site, "/www");
            using (Form1 f = Open())
            {
                // Publishing stays disabled until a profile is chosen.
                Assert.False(Ui.Get<RibbonButton>(f, "bPublish").Enabled);
                Select(f, 0);
                Assert.Equal("127.0.0.1", Edit(f, "eFTPHost").Text);
                Assert.Equal("/www/", Edit(f, "eFTPRemoteFolder").Text);
                Assert.Equal(site + "\\", Edit(f, "eLocalSourcePath").Text);
                foreach (string b in new[] { "bPublish", "bGetChanges", "bAcceptActual", "bUsedSpace", "bSaveSettings", "bCopyCurrentProfile" })
                    Assert.True(Ui.Get<RibbonButton>(f, b).Enabled, b);
                Assert.True(Ui.Get<Button>(f, "bDelProfile").Enabled);
                Assert.True(Ui.Get<Button>(f, "bTestConnection").Enabled);
                Assert.EndsWith("Profile: sel", f.Text);
            }
        });
    }

    [Fact]
    public void SelectProfile_LeavesTheProfileChosenBeforeAlone()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "one", Temp.Site(), "/a/");
                Create(f, "two", Temp.Site(), "/");
                Select(f, 0);
                // Holds the first profile's object so it can be checked after switching to the
                // second.
                SettingProfile one = Ui.Get<SettingProfile>(f, "profile");
                // The remote field is focused and edited, then the other profile is picked and
                // focus moves away. Any leave or validation handler on that field therefore fires
                // after the switch, and the typed text must not land in profile one.
                Edit(f, "eFTPRemoteFolder").Focus();
                Edit(f, "eFTPRemoteFolder").Text = "/typed/";
                Select(f, 1);
                Edit(f, "eFTPHost").Focus();
                Application.DoEvents();
                // The field now shows profile two's folder, and profile one keeps "/a/".
                Assert.Equal("/", Edit(f, "eFTPRemoteFolder").Text);
                Assert.Equal(new[] { "one", "/a/" }, new[] { one.Name, one.FTPRemoteFolder });
            }
        });
    }

    [Fact]
    public void CopyProfile_MakesUnsavedCopyWithSameSettings()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "orig", Temp.Site(), "/www");
                SettingProfile orig = Ui.Get<SettingProfile>(f, "profile");
                // Tab 3 is the exclude page. It is shown before the navigator buttons are pressed.
                Ui.Get<TabControl>(f, "tc").SelectedIndex = 3;
                Application.DoEvents();
                Press(f, "+");
                // The exclude is edited on the profile object directly, not through the grid.
                orig.Excludes[0].Exclude = "obj";
                Ui.Click(f, "bProfileNewCopy_Click");
                SettingProfile copy = Ui.Get<SettingProfile>(f, "profile");
                // The copy is a separate object, marked new and named NewProfile, carrying the
                // original's folders and excludes.
                Assert.NotSame(orig, copy);
                Assert.True(copy.IsNew);
                Assert.Equal("NewProfile", Edit(f, "eProfileName").Text);
                Assert.Equal(orig.LocalSourcePath, Edit(f, "eLocalSourcePath").Text);
                Assert.Equal("/www/", Edit(f, "eFTPRemoteFolder").Text);
                Assert.Equal("obj", Assert.Single(copy.Excludes).Exclude);
                Edit(f, "eProfileName").Text = "copy";
                // Saving the copy under its own name adds a second profile and file.
                Assert.Empty(Ui.Answer("OK", () => Ui.Click(f, "bSaveSettings_Click")));
                Assert.Equal(2, Profiles(f).Count);
                Assert.True(File.Exists(Path.Combine(Startup, "copy.profile")));
            }
        });
    }

    [Fact]
    public void DeleteProfile_RemovesFilesAndEntry()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "gone", Temp.Site());
                // Accept Actual writes gone.data, so deleting the profile can be shown to remove
                // both of its files.
                Ui.Click(f, "bAcceptActual_Click");
                Assert.True(File.Exists(Path.Combine(Startup, "gone.data")));
                // The only box is the delete confirmation, answered Yes.
                Assert.Equal(new[] { "Delete selected profile?" }, Ui.Answer("Yes", () => Ui.Click(f, "bDelProfile_Click")));
                Assert.False(File.Exists(Path.Combine(Startup, "gone.profile")));
                Assert.False(File.Exists(Path.Combine(Startup, "gone.data")));
                Assert.Empty(Profiles(f));
                // With no profile left, the profile-bound buttons are disabled again.
                Assert.False(Ui.Get<RibbonButton>(f, "bPublish").Enabled);
                Assert.False(Ui.Get<RibbonButton>(f, "bCopyCurrentProfile").Enabled);
            }
        });
    }

    [Fact]
    public void Excludes_AreEditedSavedAndSkipFolders()
    {
        Ui.Run(() =>
        {
            string site = Temp.Site();
            using (Form1 f = Open())
            {
                Create(f, "ex", site);
                Ui.Get<TabControl>(f, "tc").SelectedIndex = 3;
                Application.DoEvents();
                DataGridView grid = Ui.Get<DataGridView>(f, "excludeGrid");
                Assert.Equal("Exclude pattern", grid.Columns[0].HeaderText);
                // Two presses give two list entries and two grid rows, and the grid shows no extra
                // blank new-row.
                Press(f, "+");
                Press(f, "+");
                SettingProfile p = Ui.Get<SettingProfile>(f, "profile");
                Assert.Equal(2, p.Excludes.Count);
                Assert.Equal(2, grid.Rows.Count);
                Assert.DoesNotContain(grid.Rows.Cast<DataGridViewRow>(), r => r.IsNewRow);
                // "x" drops one row. The remaining row is then edited through the grid's editing
                // control, and EndEdit plus DoEvents commit "Sub" into the profile's list.
                Press(f, "x");
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.BeginEdit(true);
                grid.EditingControl.Text = "Sub";
                grid.EndEdit();
                Application.DoEvents();
                Assert.Equal("Sub", Assert.Single(p.Excludes).Exclude);
                // A third, blank entry is added just before saving.
                Press(f, "+");
                Assert.Empty(Ui.Answer("OK", () => Ui.Click(f, "bSaveSettings_Click")));
            }
            using (Form1 f = Open())
            {
                Select(f, 0);
                // A freshly opened form loads "Sub" as the first exclude row.
                Assert.Equal("Sub", Ui.Get<DataGridView>(f, "excludeGrid").Rows[0].Cells[0].Value);
                Ui.Click(f, "bFindChanges_Click");
                List<string> lines = Lines(f);
                // a.txt is still copied, while the pattern "Sub" keeps the lowercase folder sub
                // and its file out of the command list.
                Assert.Contains("Copy /a.txt", lines);
                Assert.DoesNotContain(lines, l => l.Contains("sub"));
            }
        });
    }

    [Fact]
    public void PickLocalFolder_PutsChoiceInField()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                string site = Temp.Site();
                Ui.Click(f, "bNewProfile_Click");
                // SelectedPath is set before the dialog opens, and pressing OK puts that folder,
                // with a trailing backslash, into both the field and the profile.
                Ui.Get<FolderBrowserDialog>(f, "fld").SelectedPath = site;
                Ui.Answer("OK", () => Ui.Click(f, "dirLocal_Click"));
                Assert.Equal(site + "\\", Edit(f, "eLocalSourcePath").Text);
                Assert.Equal(site + "\\", Ui.Get<SettingProfile>(f, "profile").LocalSourcePath);
            }
        });
    }

    [Fact]
    public void BrowseFtpFolders_EntersFolderGoesUpAndSelectsIt()
    {
        // Two nested folders let the browser go down into www and back up.
        Directory.CreateDirectory(Path.Combine(ftp.Root, "www", "inner"));
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Ui.Click(f, "bNewProfile_Click");
                Fill(f, "b", Temp.Site(), "/");
                List<string> seen = new List<string>();
                Ui.Answer((form, text) =>
                {
                    ListBox list = Ui.Get<ListBox>(form, "listBox1");
                    string names = string.Join(" ", list.Items.OfType<FTPFile>().Select(x => x.Name));
                    if (names == "" || seen.LastOrDefault() == names) return null;
                    seen.Add(names);
                    list.SelectedItem = list.Items.OfType<FTPFile>().First(x => x.Name == (seen.Count == 2 ? ".." : "www"));
                    if (seen.Count == 3) return "Select folder";
                    Ui.Call(form, "listBox1_DoubleClick", list, EventArgs.Empty);
                    return null;
                }, () => Ui.Click(f, "dirFTP_Click"));
                Assert.Equal(new[] { "www", ".. inner", "www" }, seen);
                Assert.Equal("/www/", Edit(f, "eFTPRemoteFolder").Text);

                // A folder gone since it was listed is not entered.
                Ui.Answer((form, text) =>
                {
                    ListBox list = Ui.Get<ListBox>(form, "listBox1");
                    FTPFile www = list.Items.OfType<FTPFile>().FirstOrDefault(x => x.Name == "www");
                    if (www == null) return null;
                    // The folder is removed between listing and double-click, and the remote field
                    // afterwards stays "/".
                    Directory.Delete(Path.Combine(ftp.Root, "www"), true);
                    list.SelectedItem = www;
                    Ui.Call(form, "listBox1_DoubleClick", list, EventArgs.Empty);
                    return "Select folder";
                }, () => Ui.Click(f, "dirFTP_Click"));
                Assert.Equal("/", Edit(f, "eFTPRemoteFolder").Text);

                // A host that refuses the connection is reported and nothing can be selected.
                Edit(f, "eFTPHost").Text = "127.0.0.2";
                DateTime opened = DateTime.Now;
                List<string> shown = null;
                bool selectable = true;
                Ui.Answer((form, text) =>
                {
                    ListBox list = Ui.Get<ListBox>(form, "listBox1");
                    // Waits up to 15 seconds after opening for the list to fill. It then records
                    // the items and whether Select is enabled, and cancels.
                    if (list.Items.Count == 0 && DateTime.Now < opened.AddSeconds(15)) return null;
                    shown = list.Items.Cast<object>().Select(x => x.ToString()).ToList();
                    selectable = Ui.Get<Button>(form, "bSelect").Enabled;
                    return "Cancel";
                }, () => Ui.Click(f, "dirFTP_Click"));
                Assert.Equal("Connection problem:", shown.First());
                Assert.False(selectable);
            }
        });
    }

    [Fact]
    public void TestConnection_PassesOrMarksBadFields()
    {
        Directory.CreateDirectory(Path.Combine(ftp.Root, "www"));
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Ui.Click(f, "bNewProfile_Click");
                // A wrong password gives one box, a failure line in the log and an error mark on
                // the password field.
                Fill(f, "t", Temp.Site(), "/www/", "wrong");
                ErrorProvider errors = Ui.Get<ErrorProvider>(f, "errors");
                Assert.Single(Ui.Answer("OK", () => Ui.Click(f, "bTestConnection_Click")));
                Assert.Contains("Connection testing failed...", Log(f));
                Assert.NotEqual("", errors.GetError(Edit(f, "eFTPPassword")));

                Edit(f, "eFTPPassword").Text = "pass";
                Edit(f, "eFTPRemoteFolder").Text = "/nowhere/";
                // Field and profile object are both set to the missing folder so the two agree.
                Ui.Get<SettingProfile>(f, "profile").FTPRemoteFolder = "/nowhere/";
                Ui.Click(f, "bTestConnection_Click");
                Assert.Contains("Directory changing failed...", Log(f));
                Assert.NotEqual("", errors.GetError(Edit(f, "eFTPRemoteFolder")));

                Ui.Get<SettingProfile>(f, "profile").FTPRemoteFolder = "/www/";
                // A passing test asks whether to save. Answering No leaves the profile unsaved,
                // and the password's error mark is cleared.
                List<string> asked = Ui.Answer("No", () => Ui.Click(f, "bTestConnection_Click"));
                Assert.Contains("Save configuration?", Assert.Single(asked));
                Assert.Contains("Connection testing passed...", Log(f));
                Assert.Equal("", errors.GetError(Edit(f, "eFTPPassword")));
            }
        });
    }

    [Fact]
    public void FindChangesAndPublish_KeepServerEqualToLocalFolder()
    {
        Directory.CreateDirectory(Path.Combine(ftp.Root, "www"));
        string site = Temp.Site();
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "pub", site, "/www");
                Ui.Click(f, "bFindChanges_Click");
                // Against an empty /www, the scan lists the folder creations first, then the file
                // copies, parent folders before their contents.
                Assert.Equal(new[] { "Make dir /www/", "Make dir /www/sub/", "Copy /www/a.txt", "Copy /www/sub/b.txt" }, Lines(f));
                // Exactly one box is answered while publishing, and afterwards the server tree
                // mirrors the local site.
                Assert.Single(Publish(f));
                Assert.Equal(new[] { "/www", "/www/a.txt", "/www/sub", "/www/sub/b.txt" }, ftp.Tree());
                Assert.Equal("beta!", File.ReadAllText(ftp.Root + "/www/sub/b.txt"));
                Ui.Click(f, "bFindChanges_Click");
                Assert.Empty(Lines(f));

                File.WriteAllText(Path.Combine(site, "a.txt"), "changed text");
                File.Delete(Path.Combine(site, "sub", "b.txt"));
                Ui.Click(f, "bFindChanges_Click");
                // A deleted file and a changed file give a delete line followed by a copy line.
                Assert.Equal(new[] { "Del file /www/sub/b.txt", "Copy /www/a.txt" }, Lines(f));
                Publish(f);
                Assert.Equal("changed text", File.ReadAllText(ftp.Root + "/www/a.txt"));
                Assert.Equal(new[] { "/www", "/www/a.txt", "/www/sub" }, ftp.Tree());

                // Removing the now-empty local folder produces a single Del Dir, and publishing it
                // leaves the server equal to the site.
                Directory.Delete(Path.Combine(site, "sub"));
                Ui.Click(f, "bFindChanges_Click");
                Assert.Equal(new[] { "Del Dir /www/sub/" }, Lines(f));
                Publish(f);
                Assert.Equal(new[] { "/www", "/www/a.txt" }, ftp.Tree());
                Ui.Click(f, "bFindChanges_Click");
                Assert.Empty(Lines(f));
            }
        });
    }

    [Fact]
    public void Publish_IsRefusedOnceTrialHasExpired()
    {
        // The first-start date is set ExpDays+1 days back, so the elapsed days exceed ExpDays by
        // one and IsExpired is true.
        File.WriteAllText(Path.Combine(Startup, Form1.ProdID + ".trial"), DateTime.Today.AddDays(-Form1.ExpDays - 1).ToString("yyyy-MM-dd"));
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "old", Temp.Site());
                Ui.Click(f, "bFindChanges_Click");
                Assert.Contains("Application use is expired", Assert.Single(Publish(f)));
                // The refusal happens before anything reaches the server.
                Assert.Empty(ftp.Tree());
            }
        });
    }

    [Fact]
    public void AcceptActual_StoresPresentStateAsPublished()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "acc", Temp.Site());
                Ui.Click(f, "bFindChanges_Click");
                Assert.NotEmpty(Lines(f));
                // Accept Actual records the present local state as published without uploading
                // anything. The list clears, a rescan finds nothing and the server stays empty.
                Ui.Click(f, "bAcceptActual_Click");
                Assert.Empty(Lines(f));
                Assert.Contains("Saved", Log(f));
                Ui.Click(f, "bFindChanges_Click");
                Assert.Empty(Lines(f));
                Assert.Empty(ftp.Tree());
            }
        });
    }

    [Fact]
    public void UsedSpace_LogsEachFolderAndTotal()
    {
        // Sizes in bytes: top.txt 3, a/f.txt 10, a/b/g.txt 5, a/b/c/h.txt 2.
        Directory.CreateDirectory(Path.Combine(ftp.Root, "a", "b", "c"));
        File.WriteAllText(Path.Combine(ftp.Root, "top.txt"), "123");
        File.WriteAllText(Path.Combine(ftp.Root, "a", "f.txt"), "1234567890");
        File.WriteAllText(Path.Combine(ftp.Root, "a", "b", "g.txt"), "12345");
        File.WriteAllText(Path.Combine(ftp.Root, "a", "b", "c", "h.txt"), "12");
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                Create(f, "space", Temp.Site(), "/");
                Ui.Click(f, "rbUsedSpace_Click");
                List<string> log = Log(f);
                List<string> results = log.SkipWhile(l => l != "--Results--").ToList();
                // From "/": /a/ holds 10+5+2=17, /a/b/ holds 5+2=7, and the total is 3+17=20. Only
                // folders up to two levels below the start get a line.
                Assert.Equal(new[] { "--Results--", "/a/ : 17", "/a/b/ : 7", "Total: 20", "Done" }, results);
                // The results are also put on the clipboard.
                Assert.Contains("/a/ : 17", Clipboard.GetText());

                Edit(f, "eFTPRemoteFolder").Text = "/a/";
                Ui.Click(f, "bSaveSettings_Click");
                // From "/a/" the same rule gives /a/b/ 7 and /a/b/c/ 2, with a total of 10+5+2=17.
                Ui.Click(f, "rbUsedSpace_Click");
                results = Log(f).SkipWhile(l => l != "--Results--").ToList();
                Assert.Equal(new[] { "--Results--", "/a/b/ : 7", "/a/b/c/ : 2", "Total: 17", "Done" }, results);
            }
        });
    }

    [Fact]
    public void About_ShowsVersionAndTrialState()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                string text = Assert.Single(Ui.Answer("OK", () => Ui.Click(f, "bAbout_Click")));
                Assert.Contains("Version 1.0.0.0", text);
                // The About box reports a trial, since ThemeSI's IsTrial always returns true.
                Assert.Contains("Trial version", text);
            }
        });
    }

    [Fact]
    public void StatusHints_ShowButtonToolTip()
    {
        Ui.Run(() =>
        {
            using (Form1 f = Open())
            {
                // The ribbon button's ToolStripItem is taken from its Item field, and its mouse
                // handlers are called directly, so no real pointer is needed. The status label
                // shows the tooltip on enter and is emptied on leave.
                ToolStripItem item = Ui.Get<ToolStripItem>(Ui.Get<RibbonButton>(f, "bPublish"), "Item");
                ToolStripStatusLabel status = Ui.Get<ToolStripStatusLabel>(f, "status");
                Ui.Call(item, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal("Publish changed, deleted and new files to FTP", status.Text);
                Ui.Call(item, "OnMouseLeave", EventArgs.Empty);
                Assert.Equal("", status.Text);
            }
        });
    }
}
