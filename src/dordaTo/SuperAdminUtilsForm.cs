/*
 * Gives the super-admin four tool windows, a unit-test run and a status log from one small fixed
 * window. The designer code builds the controls first, then Constructor takes the shared
 * GlobalStruct, sets the title, and creates the helpers: Utils, a StatusLog that writes into
 * status_label, and a ConfigFile keyed by the tool name. A single click handler works out which
 * button was pressed and either opens or reuses a tool, runs the tests, or shows the log.
 * Disposing the form runs Destructor, which saves the config before it releases the opened tools
 * and the helpers.
 */
using System;
using System.Windows.Forms;

namespace dordaTo
{
    /// <summary>
    /// Super Admin Utils (tool 8400): one button for each of the super-admin tools that nothing else
    /// opens (Eng Graph, Product Docs, Updates Manager, Test Form), and one that runs the unit tests.
    /// MainForm only lists it in super-admin mode.
    /// </summary>
    public class SuperAdminUtilsForm : Form
    {
        // Objects
        private string tool_name_full;
        private GlobalStruct global_struct;
        private ConfigFile cfg_file;
        private StatusLog status_log;
        private Utils utils;

        // The tools opened from here
        private EngGraphForm eng_graph_form;
        private ProductDocsForm prod_docs_form;
        private UpdatesManagerForm updates_mgr_form;
        private TestForm test_form;

        // Controls
        private Button eng_graph_button;
        private Button prod_docs_button;
        private Button updates_mgr_button;
        private Button test_form_button;
        private Button unit_tests_button;
        private Button status_log_button;
        private Label status_label;


        // ---------------------------------------------------------------------------------------------
        // Constructor / destructor
        // ---------------------------------------------------------------------------------------------

        public SuperAdminUtilsForm(GlobalStruct _global_struct)
        {
            try
            {
                // Has to come before Constructor, because the StatusLog created there writes into
                // status_label, which would still be null.
                InitializeComponent();

                Constructor(_global_struct);
            }
            catch
            {
                // Skips this class's Dispose override, so Destructor does not save config or
                // release fields of a half-built form.
                base.Dispose(true);
                throw;
            }
        }

        private void Constructor(GlobalStruct _global_struct)
        {
            global_struct = _global_struct;
            tool_name_full = global_struct.tool_name_full;
            Text = tool_name_full;

            utils = new Utils();

            // The log's entries appear in status_label.
            status_log = new StatusLog(tool_name_full, 1000, null, null, status_label);
            status_log.Add("Idle", STATUSLOG_LABEL_TYPE.GENERAL);

            cfg_file = new ConfigFile(tool_name_full);
            // Needs cfg_file to be set one line above; it reads the saved keys back into this
            // form.
            Config_Load();

            utils.AutoScale_Form(this);
        }

        private void Destructor()
        {
            // Saved first, while cfg_file is still there
            Config_Save();

            // The tools close with the form that opened them. Product Docs only ever hides itself.
            if (eng_graph_form != null) eng_graph_form.Dispose();
            if (prod_docs_form != null) prod_docs_form.Dispose();
            if (updates_mgr_form != null) updates_mgr_form.Dispose();
            if (test_form != null) test_form.Dispose();

            if (cfg_file != null) cfg_file.Dispose();
            if (status_log != null) status_log.Dispose();
            if (utils != null) utils.Dispose();
        }

        private void Config_Load()
        {
            cfg_file.ReadKeysForm(this);
        }

        private void Config_Save()
        {
            // WriteKeysForm copies the form's current state into cfg_file, and SaveToFile then
            // writes it out, so the order matters.
            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();
        }


        // ---------------------------------------------------------------------------------------------
        // Buttons
        // ---------------------------------------------------------------------------------------------

        private void Any_Button_Click(object sender, EventArgs e)
        {
            // All six buttons share this handler, and each sender matches exactly one button, so
            // only one branch runs.
            if (sender == eng_graph_button)
            {
                // A form opened with Show is disposed once the user closes it. A closed tool is
                // therefore built again on the next click, while one that is still open is reused.
                if (eng_graph_form == null || eng_graph_form.IsDisposed)
                {
                    // The tool's name, its config and its log file name, below this one's
                    global_struct.tool_name_full = tool_name_full + " - Eng Graph";
                    // EngGraphForm reads the name set just above from global_struct, for example
                    // "Super Admin Utils - Eng Graph".
                    eng_graph_form = new EngGraphForm(global_struct);
                }
                Tool_Show(eng_graph_form);
            }
            if (sender == prod_docs_button)
            {
                if (prod_docs_form == null) { prod_docs_form = new ProductDocsForm(); }
                Tool_Show(prod_docs_form);
            }
            if (sender == updates_mgr_button)
            {
                if (updates_mgr_form == null || updates_mgr_form.IsDisposed) { updates_mgr_form = new UpdatesManagerForm(global_struct); }
                Tool_Show(updates_mgr_form);
            }
            if (sender == test_form_button)
            {
                if (test_form == null || test_form.IsDisposed) { test_form = new TestForm(); }
                Tool_Show(test_form);
            }
            if (sender == unit_tests_button)
            {
                // MainForm keeps the list: each class runs its own unit tests
                status_log.Add("Unit Tests Running", STATUSLOG_LABEL_TYPE.GENERAL);
                // A true result logs a PASS entry; anything else logs a FAIL entry.
                if (MainForm.Debug_Unit_Tests() == true)
                {
                    status_log.Add("Unit Tests Passed", STATUSLOG_LABEL_TYPE.PASS);
                }
                else
                {
                    status_log.Add("Unit Tests Failed", STATUSLOG_LABEL_TYPE.FAIL);
                }
            }
            if (sender == status_log_button)
            {
                // Opens the log's own window; status_label only shows the entries.
                status_log.Gui_Show();
            }
        }

        // Shows a tool, raised and restored when it was already open
        private void Tool_Show(Form tool_form)
        {
            status_log.Add("Open " + tool_form.Text);
            // Show alone leaves a minimized window minimized and may leave it behind others.
            // Setting Normal and calling BringToFront brings a tool that is already open back into
            // view.
            tool_form.Show();
            tool_form.WindowState = FormWindowState.Normal;
            tool_form.BringToFront();
        }


        // ---------------------------------------------------------------------------------------------
        // Form designer
        // ---------------------------------------------------------------------------------------------

        private void InitializeComponent()
        {
            this.eng_graph_button = new System.Windows.Forms.Button();
            this.prod_docs_button = new System.Windows.Forms.Button();
            this.updates_mgr_button = new System.Windows.Forms.Button();
            this.test_form_button = new System.Windows.Forms.Button();
            this.unit_tests_button = new System.Windows.Forms.Button();
            this.status_log_button = new System.Windows.Forms.Button();
            this.status_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // eng_graph_button
            //
            this.eng_graph_button.Location = new System.Drawing.Point(12, 12);
            this.eng_graph_button.Name = "eng_graph_button";
            this.eng_graph_button.Size = new System.Drawing.Size(200, 26);
            this.eng_graph_button.TabIndex = 0;
            this.eng_graph_button.Text = "Eng Graph";
            this.eng_graph_button.UseVisualStyleBackColor = true;
            this.eng_graph_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // prod_docs_button
            //
            this.prod_docs_button.Location = new System.Drawing.Point(12, 44);
            this.prod_docs_button.Name = "prod_docs_button";
            this.prod_docs_button.Size = new System.Drawing.Size(200, 26);
            this.prod_docs_button.TabIndex = 1;
            this.prod_docs_button.Text = "Product Docs";
            this.prod_docs_button.UseVisualStyleBackColor = true;
            this.prod_docs_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // updates_mgr_button
            //
            this.updates_mgr_button.Location = new System.Drawing.Point(12, 76);
            this.updates_mgr_button.Name = "updates_mgr_button";
            this.updates_mgr_button.Size = new System.Drawing.Size(200, 26);
            this.updates_mgr_button.TabIndex = 2;
            this.updates_mgr_button.Text = "Updates Manager";
            this.updates_mgr_button.UseVisualStyleBackColor = true;
            this.updates_mgr_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // test_form_button
            //
            this.test_form_button.Location = new System.Drawing.Point(12, 108);
            this.test_form_button.Name = "test_form_button";
            this.test_form_button.Size = new System.Drawing.Size(200, 26);
            this.test_form_button.TabIndex = 3;
            this.test_form_button.Text = "Test Form";
            this.test_form_button.UseVisualStyleBackColor = true;
            this.test_form_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // unit_tests_button
            //
            this.unit_tests_button.Location = new System.Drawing.Point(12, 140);
            this.unit_tests_button.Name = "unit_tests_button";
            this.unit_tests_button.Size = new System.Drawing.Size(200, 26);
            this.unit_tests_button.TabIndex = 4;
            this.unit_tests_button.Text = "Unit Tests";
            this.unit_tests_button.UseVisualStyleBackColor = true;
            this.unit_tests_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // status_label
            //
            this.status_label.BackColor = System.Drawing.Color.White;
            this.status_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.status_label.Location = new System.Drawing.Point(12, 180);
            this.status_label.Name = "status_label";
            this.status_label.Size = new System.Drawing.Size(200, 22);
            this.status_label.TabIndex = 5;
            this.status_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // status_log_button
            //
            this.status_log_button.Location = new System.Drawing.Point(12, 208);
            this.status_log_button.Name = "status_log_button";
            this.status_log_button.Size = new System.Drawing.Size(200, 26);
            this.status_log_button.TabIndex = 6;
            this.status_log_button.Text = "Status Log";
            this.status_log_button.UseVisualStyleBackColor = true;
            this.status_log_button.Click += new System.EventHandler(this.Any_Button_Click);
            //
            // SuperAdminUtilsForm
            //
            this.ClientSize = new System.Drawing.Size(224, 246);
            this.Controls.Add(this.eng_graph_button);
            this.Controls.Add(this.prod_docs_button);
            this.Controls.Add(this.updates_mgr_button);
            this.Controls.Add(this.test_form_button);
            this.Controls.Add(this.unit_tests_button);
            this.Controls.Add(this.status_label);
            this.Controls.Add(this.status_log_button);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SuperAdminUtilsForm";
            this.ShowIcon = false;
            this.Text = "Super Admin Utils";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // Dispose(true) comes from Close or from an explicit Dispose call. Only then is it
            // valid to save the config and dispose the other managed objects.
            if (disposing)
            {
                try
                {
                    Destructor();
                }
                finally
                {
                    // Sits in finally, so the form and its controls are still released when
                    // Destructor throws.
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path the managed fields may already be gone, so Destructor is
                // skipped.
                base.Dispose(false);
            }
        }
    }
}
