/*
 * Drives the Super Admin forms on a dedicated STA thread, reaching private controls and handlers
 * by reflection so each test can act as a user would without file dialogs. The docs test seeds the
 * data folders with the shipped rules CSV. One ProductDocsForm then imports a dropped PDF, and a
 * second one files, lists and filters the documents. The updates test starts a Python update
 * server, points the UpdatesManager config at it and follows the check and the download through
 * the form's label and button. Ui_Wait pumps messages while polling, because the forms' workers
 * report back through the WinForms context on that same thread.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

// Super Admin Utils (tool 8400) and the tools it opens: Product Docs (the rules file
// src/Updates/Master/dordato_updates_meta.csv), the Updates Manager (against the update server stand-in
// stubs/UpdateServer on 127.0.0.1:18081) and the unit tests.
public class SuperAdminTests
{
    /// <summary>
    /// CallerFilePath is filled in at compile time, so repo resolves to two folders above this
    /// source file, whatever folder the tests run from.
    /// </summary>
    static string This_File([CallerFilePath] string path = "") => path;
    static readonly string repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(This_File()), "..", ".."));
    /// <summary>
    /// The program's per-user data folder; Folder_Fresh places every seeded folder under it.
    /// </summary>
    static readonly string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Priledor", "dordaTo");

    /// <summary>
    /// Reads a field of the object's runtime type, public or not; an unknown name makes GetField
    /// return null, so the call then throws.
    /// </summary>
    static T Field<T>(object obj, string name) => (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(obj);

    /// <summary>
    /// Invokes a non-public instance method, such as an event handler, with the arguments in
    /// parameter order; anything it throws arrives wrapped in TargetInvocationException.
    /// </summary>
    static void Call(object obj, string name, params object[] args) =>
        obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);

    /// <summary>
    /// Polls done and pumps messages every 10 ms, and fails by assertion once timeout_ms has
    /// passed; without DoEvents the worker callbacks posted to this thread would never run, so done
    /// would stay false.
    /// </summary>
    static void Ui_Wait(Func<bool> done, int timeout_ms)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(watch.ElapsedMilliseconds < timeout_ms, "timed out");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Runs on an STA thread with a WinForms context, as the program's UI thread
    static void Ui_Run(Action test)
    {
        Exception error = null;
        var thread = new Thread(() =>
        {
            try
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                test();
            }
            catch (Exception ex) { error = ex; }
        });
        // As a background thread, a body still hanging after the join timeout cannot keep the test
        // process alive.
        thread.IsBackground = true;
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // Exceptions from the body, assertions included, are caught on that thread and rethrown
        // here, wrapped, so xunit reports them on the calling thread.
        Assert.True(thread.Join(60000), "UI thread timed out");
        if (error != null) throw new Exception("UI thread failed", error);
    }

    /// <summary>
    /// Deletes any existing folder with its contents and recreates it empty; for example,
    /// Folder_Fresh("ProductDocs", "Master") gives data/ProductDocs/Master.
    /// </summary>
    static string Folder_Fresh(params string[] parts)
    {
        string path = Path.Combine(new[] { data }.Concat(parts).ToArray());
        if (Directory.Exists(path)) Directory.Delete(path, true);
        Directory.CreateDirectory(path);
        return path;
    }

    [Fact]
    public void Job_DroppedDocIsNamedThenFiledByTheRulesListedAndFiltered()
    {
        // The rules file as shipped, where the program reads it
        File.Copy(Path.Combine(repo, "src", "Updates", "Master", "dordato_updates_meta.csv"),
                  Path.Combine(Folder_Fresh("Updates", "Master"), "dordato_updates_meta.csv"), true);
        // All three document folders are emptied first, so the file lists asserted later hold only
        // files this test writes.
        string master = Folder_Fresh("ProductDocs", "Master");
        string installed = Folder_Fresh("ProductDocs", "Installed");
        Folder_Fresh("ProductDocs", "Downloaded");
        string drop_dir = Path.Combine(Path.GetTempPath(), "SuperAdminTests_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(drop_dir);
        // The lower-case name carries a number, a revision and a description that the import has
        // to normalise.
        File.WriteAllText(Path.Combine(drop_dir, "pk12a r3 manual.pdf"), "%PDF-1.4 keypad");

        Ui_Run(() =>
        {
            // Dropped on the import grid: number, version and description read from the name, saved renamed
            using (var form = new ProductDocsForm())
            {
                var drop = new DataObject(DataFormats.FileDrop, new[] { Path.Combine(drop_dir, "pk12a r3 manual.pdf") });
                // Calls the grid's drop handler directly, with a FileDrop data object in place of
                // a real drag and a null sender.
                Call(form, "Import_Dgv_DragDrop", null, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
                var row = Field<DataGridView>(form, "import_dgv").Rows[0];
                // Columns 2, 3, 4 and 6 of the first row are checked: "pk12a" becomes "PK12A",
                // "r3" becomes "3" and "manual" becomes "User Manual".
                Assert.Equal(new object[] { "PK12A", "3", "User Manual", "No" }, new[] { 2, 3, 4, 6 }.Select(c => row.Cells[c].Value));
                // Save goes through the shared button handler and writes the renamed file into the
                // drop folder, which is checked once the form is disposed.
                Call(form, "Any_Button_Click", Field<Button>(form, "import_save_items_button"), EventArgs.Empty);
            }
            Assert.True(File.Exists(Path.Combine(drop_dir, "PK12A V3 User Manual.pdf")));

            // Installed: the rule of that number and version takes it into the master documents under its own
            // name; a version no rule has is dropped
            File.Move(Path.Combine(drop_dir, "PK12A V3 User Manual.pdf"), Path.Combine(installed, "PK12A V3 User Manual.pdf"));
            // A version that no rule covers; because Installed must be empty after the next form
            // opens, this file is removed rather than filed.
            File.WriteAllText(Path.Combine(installed, "GG2-DS V1 Datasheet.pdf"), "%PDF-1.4 old");
            File.WriteAllText(Path.Combine(master, "PK12AB V1 Other.pdf"), "%PDF-1.4 other");  // another number starting alike
            using (var form = new ProductDocsForm())
            {
                // Constructing the second form is all that runs before these checks. The filed
                // name, with its ".PDF" extension, comes from the rule and not from the installed
                // file, and ordinal sorting puts PK12A before PK12AB.
                Assert.Equal(new[] { "PK12A V3 Keypad User Manual.PDF", "PK12AB V1 Other.pdf" }, Directory.GetFiles(master).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                Assert.Empty(Directory.GetFiles(installed));

                // Listed, one row a rule; a group shows its rules only
                var docs = Field<DataGridView>(form, "docs_dgv");
                // The count comes from the shipped rules file, so editing that CSV changes it and
                // the visibility arrays below.
                Assert.Equal(4, docs.RowCount);
                var groups = Field<GroupBox>(form, "pri_group_groupBox").Controls.OfType<RadioButton>().ToList();
                Assert.Equal(new[] { "All", "iMAC", "Gas Detection", "Power" }, groups.Select(rb => rb.Text));
                // Checking the iMAC button updates row visibility at once; rows are compared by
                // position, in the order the grid holds them.
                groups[1].Checked = true;
                Assert.Equal(new[] { true, true, false, false }, docs.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
                // Text set on the filter applies on top of the group choice and leaves one of the
                // two iMAC rows.
                Field<ComboBox>(form, "filter_comboBox").Text = "keypad";
                Assert.Equal(new[] { false, true, false, false }, docs.Rows.Cast<DataGridViewRow>().Select(r => r.Visible));
            }
        });
        // Reached only when every assertion passed; a failure leaves this temp folder behind.
        Directory.Delete(drop_dir, true);
    }

    [Fact]
    public void Job_UpdatesCheckFindsNewerDordatoAndDownloadsIt()
    {
        // The script prints "ready" once it is listening, and that line is read before the form
        // can query it.
        var server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(repo, "stubs", "UpdateServer", "update_server.py") + "\" --port 18081")
                                   { UseShellExecute = false, RedirectStandardOutput = true });
        try
        {
            Assert.Equal("ready", server.StandardOutput.ReadLine());
            // The form takes its server address from this saved key, so the check reaches the
            // local script on port 18081.
            using (var cfg = new ConfigFile("UpdatesManager")) { cfg.WriteKeyStr("updates_server_url", "http://127.0.0.1:18081/"); cfg.SaveToFile(); }
            // Emptied first, so the zip read at the end can only come from this run's download.
            string zip = Path.Combine(Folder_Fresh("Updates", "Downloaded"), "dordato_v6.50.zip");

            Ui_Run(() =>
            {
                Custom_BackgroundWorker worker;
                // An installed v6.40 against the server's 6.50 is what makes the form report an
                // update.
                using (var global_struct = new GlobalStruct { dordato_version = "v6.40" })
                using (var form = new UpdatesManagerForm(global_struct))
                {
                    // Kept past the using block so the test can wait for the worker to stop after
                    // the form is disposed.
                    worker = form.main_thread;
                    form.Show();
                    var status = Field<Label>(form, "status_label");
                    var action = Field<Button>(form, "action_button");
                    // Waits for both the text and an enabled button, so the click below lands on a
                    // button that can act.
                    Ui_Wait(() => status.Text.Contains("available") && action.Enabled, 20000);
                    Assert.Equal("dordaTo v6.50 is available (this is v6.40)", status.Text);
                    // The server's meta file is now the master copy
                    Assert.Contains("meta_ver,2", File.ReadAllText(Path.Combine(data, "Updates", "Master", "dordato_updates_meta.csv")));
                    // and its docs pack is offered too
                    Assert.Equal("product_docs_pack_v2.zip", form.updates_mgr.prod_docs.Download_Filename_Get());
                    Assert.Equal(UM_DOWNLOAD_STATE.AVAILABLE, form.updates_mgr.prod_docs.download_state);

                    action.PerformClick();
                    Ui_Wait(() => status.Text.Contains("downloaded") && action.Enabled, 20000);
                }
                Ui_Wait(() => !worker.IsBusy, 10000);                   // closed: its worker ends
            });
            // The archive is read after the UI thread has ended, and its version.txt entry must
            // hold "6.50".
            using (var archive = Ionic.Zip.ZipFile.Read(zip))
            using (var version = new MemoryStream())
            {
                archive["version.txt"].Extract(version);
                Assert.Equal("6.50", System.Text.Encoding.ASCII.GetString(version.ToArray()));
            }
        }
        finally
        {
            // Killed in finally so a failed assertion does not leave the server holding port 18081
            // for the next run.
            server.Kill();
            server.WaitForExit(2000);
        }
    }

    [Fact]
    public void Job_ButtonsOpenEachToolAndTheUnitTestsPass()
    {
        Ui_Run(() =>
        {
            Custom_BackgroundWorker test_worker;
            using (var global_struct = new GlobalStruct { tool_name_full = "SuperAdminTests" })
            using (var form = new SuperAdminUtilsForm(global_struct))
            {
                form.Show();
                // Each pair is a button and the private field holding the form it opens; reading
                // that field after the click fails with a null Form if nothing was opened.
                foreach (var (button, tool) in new[] { ("eng_graph_button", "eng_graph_form"), ("prod_docs_button", "prod_docs_form"),
                                                       ("updates_mgr_button", "updates_mgr_form"), ("test_form_button", "test_form") })
                {
                    Field<Button>(form, button).PerformClick();
                    Assert.True(Field<Form>(form, tool).Visible, tool);
                }
                // Opening the test form starts its worker, and it is still running when the unit
                // tests are asked for.
                Assert.True(Field<Custom_BackgroundWorker>(Field<Form>(form, "test_form"), "main_thread").IsBusy);
                Field<Button>(form, "unit_tests_button").PerformClick();
                var status = Field<Label>(form, "status_label");
                // Either final text ends the wait, so a failing run shows up in the next assert
                // with its text rather than as a timeout.
                Ui_Wait(() => status.Text == "Unit Tests Passed" || status.Text == "Unit Tests Failed", 10000);
                Assert.Equal("Unit Tests Passed", status.Text);
                // Taken before the form is disposed, so the wait below can keep the thread alive
                // until this worker ends.
                test_worker = Field<Custom_BackgroundWorker>(Field<Form>(form, "test_form"), "main_thread");
            }
            Ui_Wait(() => !test_worker.IsBusy, 10000);                  // closed: the test form's worker ends
        });
    }
}
