// The start and the main window: each tool a non-admin user can reach, launched from the tree as a
// user does, and the tree coming back when it closes; the export of config and logs; the licence
// form's answer; the startup specials that move an older version's files.
// MainForm clears %TEMP%\Priledor\dordaTo\ at its start: this class runs in a process of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

public class MainFormTests
{
    static readonly string app_root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Priledor\dordaTo\";
    static readonly string old_root = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"\Priledor\dordaTo\";

    [Fact]
    public void LaunchTool_EachReachableTool_OpensIt_ClosingRestoresTheTree()
    {
        var tools = new Dictionary<int, Type>
        {
            { 1101, typeof(MemTransferForm) }, { 1102, typeof(MemTransferForm) }, { 1202, typeof(MemTransferForm) },
            { 1402, typeof(MemTransferForm) }, { 10102, typeof(MemTransferForm) }, { 2302, typeof(MemTransferForm) },
            { 2402, typeof(MemTransferForm) }, { 9100, typeof(DieselGuardForm) },
        };
        var dialogs = new List<string>();
        Ui_Thread_Run(() =>
        {
            using (var answer = Dialog_Answerer(dialogs))
            using (var main = new MainForm())
            {
                main.Show();
                // The start logs the version the status strip shows
                string log = app_root + @"DebugLogs\" + DateTime.Now.ToString("yyyy_MM_dd") + " - dordaTo-Main - Status Log.log";
                using (var reader = new StreamReader(new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    Assert.Contains("Software Version : " + Ctrl<StatusStrip>(main, "status_strip").Items[0].Text, reader.ReadToEnd());
                var tree = Ctrl<TreeView>(main, "treeView");
                var launch = Ctrl<Button>(main, "launch_button");
                var scaling = Ctrl<ComboBox>(main, "display_scaling_comboBox");

                // A branch has no tool: a message, and nothing opens
                Select(tree, 1000);
                int forms = Application.OpenForms.Count;
                launch.PerformClick();
                Assert.Equal(new[] { "Launch" }, dialogs);
                Assert.Equal(forms, Application.OpenForms.Count);
                Assert.True(tree.Enabled && launch.Enabled);

                foreach (var tool in tools)
                {
                    TreeNode node = Select(tree, tool.Key);
                    var before = Application.OpenForms.Cast<Form>().ToList();
                    launch.PerformClick();
                    // The SLP write warning of 1102 is a dialog: the main window is enabled again after it
                    Assert.True(main.Enabled);
                    Form form = Application.OpenForms.Cast<Form>().Except(before).Single(f => f.GetType() == tool.Value);
                    Assert.Equal(node.FullPath.Replace(@"\", " - "), form.Text);
                    Assert.False(tree.Enabled || launch.Enabled || scaling.Enabled);

                    // A busy tool refuses to close until it is idle: close again, as a user would
                    for (int i = 0; i < 50 && !form.IsDisposed; i++) { form.Close(); Pump(200); }
                    Assert.True(tree.Enabled && launch.Enabled && scaling.Enabled);
                }

                // Help opens (under Mono its browser shows nothing)
                Ctrl<Button>(main, "imac_help_button").PerformClick();
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is HelpForm && f.Visible);
                // Docs keeps the program up where no browser can be started
                Ctrl<Button>(main, "docs_button").PerformClick();
            }
            // The last tool chosen is selected again at the next start
            using (var cfg_file = new ConfigFile("dordaTo-Main"))
            {
                Assert.Equal(@"Environmental Monitoring\Diesel Guard", cfg_file.ReadKeyStr("TreeNodeSelected", ""));
            }
        });
    }

    [Fact]
    public void Export_ZipsTheConfigAndTheLast30DaysOfLogs()
    {
        string desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + @"\";
        // The export makes the Desktop folder where there is none
        bool desktop_made = !Directory.Exists(desktop);
        string cfg = app_root + @"Config\MainFormTests-export.cfg";
        string log_29 = app_root + @"DebugLogs\" + DateTime.Today.AddDays(-29).ToString("yyyy_MM_dd") + " - MainFormTests export.log";
        string log_30 = app_root + @"DebugLogs\" + DateTime.Today.AddDays(-30).ToString("yyyy_MM_dd") + " - MainFormTests export.log";
        Directory.CreateDirectory(app_root + "DebugLogs");
        foreach (string file in new[] { cfg, log_29, log_30 }) { File.WriteAllText(file, "x"); }
        var before = desktop_made ? new string[0] : Directory.GetFiles(desktop, "dordaTo_CfgAndLogs__*.zip");
        var dialogs = new List<string>();
        string zip_file = null;
        try
        {
            Ui_Thread_Run(() =>
            {
                using (var answer = Dialog_Answerer(dialogs))
                using (var main = new MainForm())
                {
                    main.Show();
                    var tree = Ctrl<TreeView>(main, "treeView");
                    Select(tree, 6200);
                    Ctrl<Button>(main, "launch_button").PerformClick();
                    Assert.True(tree.Enabled);
                }
            });
            Assert.Equal(new[] { "Export", "Export Complete" }, dialogs);
            zip_file = Assert.Single(Directory.GetFiles(desktop, "dordaTo_CfgAndLogs__*.zip").Except(before));
            using (var zip = Ionic.Zip.ZipFile.Read(zip_file))
            {
                var names = zip.EntryFileNames.Select(n => n.Replace('\\', '/').Split('/').Last()).ToList();
                Assert.Contains(Path.GetFileName(cfg), names);
                Assert.Contains(Path.GetFileName(log_29), names);
                Assert.DoesNotContain(Path.GetFileName(log_30), names);
            }
        }
        finally
        {
            foreach (string file in new[] { cfg, log_29, log_30, zip_file }) { if (file != null) File.Delete(file); }
            if (desktop_made && Directory.GetFileSystemEntries(desktop).Length == 0) { Directory.Delete(desktop); }
        }
    }

    [Fact]
    public void LicenseManager_ShowsTheStoredDetails_AndIsNotLicensedWithLicensedTrue()
    {
        string cfg = app_root + @"Config\app_resu_noitamrofni.cfg";
        string saved = File.Exists(cfg) ? File.ReadAllText(cfg) : null;
        try
        {
            File.WriteAllText(cfg, "email=someone@example.com\r\nlicense_key=ABCD-1234\r\nlicensed=True\r\n");
            Ui_Thread_Run(() =>
            {
                using (var form = new LicenseManagerForm())
                {
                    Assert.False(form.IsLicensed());
                    Assert.Equal("someone@example.com", Ctrl<Label>(form, "email_label").Text);
                    Assert.Equal("ABCD-1234", Ctrl<Label>(form, "license_key_label").Text);
                    Assert.Contains("not licensed", Ctrl<Label>(form, "status_label").Text);
                }
            });
        }
        finally
        {
            if (saved != null) { File.WriteAllText(cfg, saved); } else { File.Delete(cfg); }
        }
    }

    [Fact]
    public void StartupSpecials_MoveAnOlderVersionsFilesOnce()
    {
        string log_name = DateTime.Today.ToString("yyyy_MM_dd") + " - MainFormTests old";
        Directory.CreateDirectory(old_root + "Config");
        Directory.CreateDirectory(old_root + "DebugLogs");
        File.WriteAllText(old_root + @"Config\MainFormTests-old.ini", "key=old");
        File.WriteAllText(old_root + @"DebugLogs\" + log_name + ".txt", "old log");
        string new_cfg = app_root + @"Config\MainFormTests-old.cfg";
        string new_log = app_root + @"DebugLogs\" + log_name + ".log";
        try
        {
            Ui_Thread_Run(() =>
            {
                // The first start moves them, with their new names, and removes the old folder
                using (var main = new MainForm())
                {
                    Assert.Equal("key=old", File.ReadAllText(new_cfg));
                    Assert.Equal("old log", File.ReadAllText(new_log));
                    Assert.False(Directory.Exists(old_root));

                    // Again, with an old file whose place is taken: both stay as they are
                    Directory.CreateDirectory(old_root + "Config");
                    File.WriteAllText(old_root + @"Config\MainFormTests-old.cfg", "key=older");
                    typeof(MainForm).GetMethod("Startup_Specials", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
                    Assert.Equal("key=old", File.ReadAllText(new_cfg));
                    Assert.Equal("key=older", File.ReadAllText(old_root + @"Config\MainFormTests-old.cfg"));
                }
            });
        }
        finally
        {
            File.Delete(new_cfg);
            File.Delete(new_log);
            if (Directory.Exists(old_root)) { Directory.Delete(old_root, true); }
            string priledor = Path.GetDirectoryName(Path.GetDirectoryName(old_root));
            if (Directory.Exists(priledor) && Directory.GetFileSystemEntries(priledor).Length == 0) { Directory.Delete(priledor); }
        }
    }

    // Clicks "OK" or "I Agree" on whatever dialog is up, keeping its title
    static IDisposable Dialog_Answerer(List<string> dialogs)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList())
            {
                Button button = All(form).OfType<Button>().FirstOrDefault(b => b.Visible && b.Enabled && (b.Text == "OK" || b.Text == "I Agree"));
                if (button != null)
                {
                    dialogs.Add(form.Text);
                    button.PerformClick();
                    return;
                }
            }
        };
        timer.Start();
        return timer;
    }

    static TreeNode Select(TreeView tree, int tag)
    {
        var nodes = new List<TreeNode>(tree.Nodes.Cast<TreeNode>());
        for (int i = 0; i < nodes.Count; i++) { nodes.AddRange(nodes[i].Nodes.Cast<TreeNode>()); }
        tree.SelectedNode = nodes.Single(n => Convert.ToInt32(n.Tag) == tag);
        return tree.SelectedNode;
    }

    static IEnumerable<Control> All(Control parent)
    {
        foreach (Control c in parent.Controls)
        {
            yield return c;
            foreach (Control child in All(c)) { yield return child; }
        }
    }

    static T Ctrl<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    static void Pump(int ms)
    {
        var until = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
    }

    // Runs on the test run's one UI thread, ModuleTxtSetup's pump (under Mono every
    // WindowsFormsSynchronizationContext posts to it): under Mono a second UI thread can take the X
    // server's answer that a tree scroll waits for, and the wait never ends
    static void Ui_Thread_Run(Action action)
    {
        Exception error = null;
        var done = new ManualResetEvent(false);
        new WindowsFormsSynchronizationContext().Post(state =>
        {
            try { action(); }
            catch (Exception ex) { error = ex; }
            done.Set();
        }, null);
        Assert.True(done.WaitOne(300000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }
}
