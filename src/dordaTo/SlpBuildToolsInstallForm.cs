/*
 * Checks whether the SLP build tools are set up on this machine and copies any missing pieces into
 * place. The constructor builds a six-row grid, one row per requirement. UpdateCurrentStatus fills
 * each row's tick box and comment by probing the text editor's per-version config folder,
 * C:\imanager and the "SLP Tool Chain" folder beside the executable. UpdateLabels then turns the
 * ticks into the pass/fail label and the fix button, and FixItems copies files for each unticked
 * row before running UpdateCurrentStatus again. The chosen editor version and its config path stay
 * in fields so later refreshes reuse them, and disposal writes the form's config keys before the
 * helpers are released.
 */
namespace dordaTo {
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Windows.Forms;
    using System.IO;

    public partial class SlpBuildToolsInstallForm : Form {
        private DataGridView table;
        private Label status_label;
        private TableLayoutPanel tableLayoutPanel1;
        private Button status_detail_button;
        private Button go_button;
        private DataGridViewTextBoxColumn Item;
        private DataGridViewCheckBoxColumn installed;
        private DataGridViewTextBoxColumn comment;
        private Label label1;
        private ConfigFile cfg_file;
        private Utils utils;
        private StatusLog status_log;
        private string tool_name_full;
        /// <summary>
        /// Every editor version folder accepted by TextPad_GetUserConfigVersions, in sorted order;
        /// more than one entry makes UpdateCurrentStatus ask the user to pick.
        /// </summary>
        private ArrayList textpad_versions;
        /// <summary>
        /// Stays null until a version is chosen. Null also means the editor is missing, which makes
        /// the next refresh search again and makes row 0's comment act as a download link.
        /// </summary>
        private string textpad_version;
        /// <summary>
        /// Starts as "" and is set to null when the editor is missing. Otherwise it is the chosen
        /// version's folder with a trailing backslash, so file names are appended to it directly.
        /// </summary>
        private string textpad_config_path;
        /// <summary>
        /// UpdateLabels returns at once while this is false, so grid events raised during setup do
        /// not read tick cells that are not yet filled.
        /// </summary>
        private bool init_complete;
        private int slp_version;
        private Container components;

        /// <summary>
        /// If InitializeComponent or Constructor throws, init_ok stays false and the form is disposed
        /// before the exception leaves the constructor.
        /// </summary>
        public SlpBuildToolsInstallForm(GlobalStruct global_struct) {
            bool init_ok = false;
            try {
                this.init_complete = false;
                this.InitializeComponent();
                this.Constructor(global_struct);
                this.init_complete = true;
                init_ok = true;
            } finally {
                if (!init_ok) {
                    // This calls Form's own disposal rather than this class's override, so lp and
                    // its config save never run on a half-built form.
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// The form is activated only when it is restored to Normal; minimized and maximized states
        /// are applied without it.
        /// </summary>
        public void Form_WindowState_Set(FormWindowState new_state) {
            if(new_state == FormWindowState.Normal) {
                this.Activate();
            }
            this.WindowState = new_state;
        }

        /// <summary>
        /// Destructor runs first, while the controls still exist because base disposal comes later
        /// in Dispose, and only then are the designer components released.
        /// </summary>
        private void lp() {
            this.Destructor();
            Container components = this.components;
            if(components != null) {
                ((IDisposable)components).Dispose();
            }
            GC.KeepAlive(this);
        }

        private void Constructor(GlobalStruct global_struct) {
            this.tool_name_full = global_struct.tool_name_full;
            this.Text = this.tool_name_full;
            this.cfg_file = new ConfigFile(this.tool_name_full);
            this.Config_Load();
            this.status_log = new StatusLog(this.tool_name_full, 100);
            this.utils = new Utils();
            // The rows must exist before UpdateCurrentStatus runs, because it indexes rows 0 to 5
            // directly.
            this.table.RowCount = 6;
            this.table.Rows[0].Cells[0].Value = "Textpad v7/8/9+ Found ?";
            this.table.Rows[1].Cells[0].Value = "Tool chain installed at C:\\imanager ?";
            this.table.Rows[2].Cells[0].Value = "Latest version Module.txt in C:\\imanager ?";
            this.table.Rows[3].Cells[0].Value = "Syntax Highlighting File installed in Textpad ?";
            this.table.Rows[4].Cells[0].Value = "Textpad Configured for Syntax Highlighting ?";
            this.table.Rows[5].Cells[0].Value = "Textpad Configured for Toolchain ?";
            this.textpad_versions = new ArrayList(0);
            this.textpad_config_path = "";
            // Setting the flag here, before the public constructor sets it again, lets the first
            // UpdateCurrentStatus reach the UpdateLabels call at its end.
            this.init_complete = true;
            this.UpdateCurrentStatus();
            this.utils.Control_DoubleBuffering_Enable(this);
            this.utils.Control_DoubleBuffering_Enable(this.table);
            this.utils.AutoScale_Form(this);
        }

        private void Destructor() {
            // The save goes through cfg_file, so it has to come before cfg_file is disposed.
            this.Config_Save();
            this.cfg_file?.Dispose();
            this.status_log?.Dispose();
            this.utils?.Dispose();
            GC.KeepAlive(this);
        }

        private void Config_Load() {
            this.cfg_file.ReadKeysForm(this);
        }

        private void Config_Save() {
            this.cfg_file.WriteKeysForm(this);
            this.cfg_file.SaveToFile();
            GC.KeepAlive(this);
        }

        private void UpdateCurrentStatus() {
            int index1 = 0;
            // Every tick cell is given a bool first, because UpdateLabels and FixItems cast these
            // values straight to bool.
            if(0 < this.table.RowCount) {
                do {
                    this.table.Rows[index1].Cells[1].Value = false;
                    this.table.Rows[index1].Cells[2].Value = "Pending...";
                    ++index1;
                }
                while(index1 < this.table.RowCount);
            }
            this.status_log.Add("Updating Current Status...");
            // Discovery and the chooser dialog run only while no version is chosen. Once one is
            // picked, refreshes after FixItems keep it and just restate the pass.
            if((string)null == this.textpad_version) {
                this.status_log.Add("Checking for Textpad v7+");
                this.textpad_versions = (ArrayList)this.TextPad_GetUserConfigVersions();
                if (this.textpad_versions.Count != 0) {
                    this.table.Rows[0].Cells[1].Value = true;
                    int index2;
                    if (this.textpad_versions.Count > 1) {
                        TableForm tableForm = new TableForm("Choose a Textpad Version To Target");
                        ArrayList textpadVersions = this.textpad_versions;
                        Array str1 = textpadVersions.ToArray(typeof(string));
                        tableForm.Buttons_Set((string[])str1);
                        // The dialog's result minus one is used as the list index, so with
                        // versions "7", "8" and "9" a result of 2 targets "8".
                        index2 = (int)tableForm.Dialog(this) - 1;
                    }
                    else {
                        index2 = 0;
                    }
                    string str2;
                    this.textpad_version = str2 = this.textpad_versions[index2].ToString();
                    string str3 = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Helios\\TextPad\\";
                    string str4 = str2;
                    string str5 = str3;
                    string str6 = str4;
                    this.textpad_config_path = str5 + str6 + "\\";
                    this.table.Rows[0].Cells[2].Value = "Pass - Found Textpad v" + this.textpad_version;
                    this.table.Rows[0].Cells[1].Value = true;
                } else {
                    this.table.Rows[0].Cells[2].Value = "FAIL - Textpad v7+ is missing - CLICK HERE TO DOWNLOAD \r\n(Run Textpad at least once after installation)";
                    this.textpad_version = null;
                    this.textpad_config_path = null;
                }
            } else {
                this.table.Rows[0].Cells[2].Value = "Pass - Found Textpad v" + this.textpad_version;
                this.table.Rows[0].Cells[1].Value = true;
            }
            int index3 = 1;
            // Rows 1 to 5 start as failed. Each check below overwrites a row only when it passes,
            // except row 1, which also gets a mismatch message.
            if(1 < this.table.RowCount) {
                do {
                    this.table.Rows[index3].Cells[1].Value = false;
                    this.table.Rows[index3].Cells[2].Value = "FAIL - Missing";
                    ++index3;
                }
                while(index3 < this.table.RowCount);
            }
            this.status_log.Add("Checking for C:\\imanager");
            // If C:\imanager holds no Slp_beta.exe, row 1 keeps the "FAIL - Missing" text set
            // above.
            if(File.Exists("C:\\imanager\\Slp_beta.exe")) {
                byte[] buffer1 = File.ReadAllBytes("C:\\imanager\\" + "Slp_beta.exe");
                string path2 = "\\Slp_beta.exe";
                string str1 = "SLP Tool Chain\\";
                string str2 = "\\";
                string str3 = Path.GetDirectoryName(Application.ExecutablePath) + str2 + str1 + path2;
                byte[] buffer2;
                byte[] numArray = buffer2 = File.ReadAllBytes(str3);
                bool match = false;
                int length = buffer1.Length;
                // The installed and bundled executables match only if they have the same length
                // and equal bytes throughout. With two 3-byte files the loop stops with index4 at
                // 3, so match is true; if the bytes first differ at offset 1, index4 stops at 1
                // and match is false. Two empty files also match, since the loop is skipped and 0
                // equals 0.
                if(length == numArray.Length) {
                    int index4 = 0;
                    int num = length;
                    if(0 < num) {
                        while(0 == ((int)buffer1[index4] - (int)numArray[index4])) {
                            ++index4;
                            if(index4 >= num) {
                                break;
                            }
                        }
                    }
                    match = index4 == length;
                }
                if(match) {
                    this.table.Rows[1].Cells[1].Value = true;
                    this.table.Rows[1].Cells[2].Value = "Pass - Found SLP tool chain at the correct location - C:\\imanager";
                } else {
                    this.table.Rows[1].Cells[2].Value = "FAIL - Found the incorrect version of the SLP tool chain";
                }
            }
            this.status_log.Add("Checking for latest module.txt in c:\\imanager");
            // The failure text is set first and is replaced only when the version check passes.
            this.table.Rows[2].Cells[2].Value = "FAIL - Old / Missing module.txt";
            ImacUtils imacUtils = new ImacUtils();
            float version1 = imacUtils.ModuleTxt_Get_Version("C:\\imanager\\");
            string str7 = Path.GetDirectoryName(Application.ExecutablePath) + "\\";
            string str8 = "SLP Tool Chain\\";
            string str9 = str7;
            string str10 = str8;
            float version2 = imacUtils.ModuleTxt_Get_Version(str9 + str10);
            // The installed module.txt passes if its version is not older than the bundled one, so
            // 2.1 against 2.0 passes and 1.9 against 2.0 fails.
            if((double)version1 >= (double)version2) {
                this.table.Rows[2].Cells[1].Value = true;
                this.table.Rows[2].Cells[2].Value = "Pass - Found the latest version of module.txt at C:\\imanager";
            }
            this.status_log.Add("Checking for Syntax highlighting File in Textpad system directory - textpad_imac_slp_syntax.syn...");
            // When the editor is missing the config path is null, so this row stays failed without
            // a file lookup.
            if(null != this.textpad_config_path && File.Exists(this.textpad_config_path + "textpad_imac_slp_syntax.syn")) {
                this.table.Rows[3].Cells[1].Value = true;
                this.table.Rows[3].Cells[2].Value = "Pass - Found File for Syntax highlighting installed in Textpad";
                StatusLog statusLog = this.status_log;
                string str1 = "Found in " + this.textpad_config_path;
                statusLog.Add(str1);
            }
            this.status_log.Add("Checking for User Config in Textpad");
            // Each line of the editor's ConfigState.xml is searched for two literal fragments.
            // Rows 4 and 5 are ticked independently, each by any line that contains its fragment.
            ArrayList arrayList = Utils_File.File_Text_ReadAll(this.textpad_config_path + "ConfigState.xml");
            if(arrayList != null) {
                foreach(string str1 in arrayList) {
                    if(str1.Contains("<element>*.slp</element>")) {
                        this.table.Rows[4].Cells[1].Value = true;
                        this.table.Rows[4].Cells[2].Value = "Pass - Found Config for Syntax Highlighting in Textpad v" + this.textpad_version;
                    }
                    if(str1.Contains("<value name=\"Command\" type=\"string\">C:\\imanager\\SLP_BETA.EXE</value>")) {
                        this.table.Rows[5].Cells[1].Value = true;
                        this.table.Rows[5].Cells[2].Value = "Pass - Found Config for Build Tool in Textpad v" + this.textpad_version;
                    }
                }
            }
            // FixItems disables the button while it copies; it is enabled again here, and
            // UpdateLabels then decides whether it is shown.
            this.go_button.Enabled = true;
            this.UpdateLabels();
        }

        private void UpdateLabels() {
            int index = 0;
            bool any_missing = false;
            if(!this.init_complete)
                return;
            // EndEdit commits a pending cell edit, so a tick the user has just clicked is already
            // in Value when the loop below reads it. The call is repeated until the commit
            // succeeds.
            while(!this.table.EndEdit()) {
            }
            if(0 < this.table.RowCount) {
                do {
                    // any_missing becomes true if any row is unchecked and never resets. A single missing
                    // item shows the fix button.
                    any_missing = (bool)this.table.Rows[index].Cells[1].Value ? any_missing : true;
                    ++index;
                } while(index < this.table.RowCount);
            }
            // A single unticked row shows the fix button and a red failure label; all rows ticked
            // hide the button and show a green PASS.
            if(any_missing) {
                this.go_button.Visible = true;
                this.go_button.Text = "Fix missing / incorrect items";
                this.status_label.ForeColor = Color.Red;
                this.status_label.Text = "Fail - Some items are missing or incorrect";
            } else {
                this.go_button.Visible = false;
                this.status_label.ForeColor = Color.Green;
                this.status_label.Text = "PASS";
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The Textpad versions, 7 and later, that have a user config folder under
        /// ApplicationData\Helios\TextPad\, e.g. "8" for ...\TextPad\8\. Textpad makes that folder
        /// the first time it runs.
        /// </summary>
        private ArrayList TextPad_GetUserConfigVersions() {
            ArrayList versions = new ArrayList(0);
            string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Helios\\TextPad\\";
            if(Directory.Exists(path)) {
                foreach(string dir in Directory.GetDirectories(path)) {
                    string version = Path.GetFileName(dir);
                    float number = 0.0f;
                    // Only folder names that Utils.StringTo_Float accepts with a value of at least
                    // 7 are kept, so "8" is kept while "6" and a non-numeric name are dropped.
                    if(Utils.StringTo_Float(version, ref number) && number >= 7.0f) {
                        versions.Add(version);
                    }
                }
            }
            versions.Sort();
            this.status_log.Add("Textpad user config versions found : " + versions.Count);
            GC.KeepAlive(this);
            return versions;
        }

        /// <summary>
        /// Copies what ships in the "SLP Tool Chain" folder beside this executable into place for
        /// every unticked row, then checks everything again. The tool chain and module.txt go to
        /// C:\imanager, the Textpad files (its "Textpad" sub folder) to the chosen Textpad version's
        /// user config folder; the Textpad config replaced is kept as ConfigState.xml.bak. Textpad
        /// itself (row 0) cannot be copied, and without it rows 3 to 5 are left as they are.
        /// </summary>
        private void FixItems() {
            string src_path = Path.GetDirectoryName(Application.ExecutablePath) + "\\" + "SLP Tool Chain\\";
            string textpad_src_path = src_path + "Textpad\\";
            string imanager_path = "C:\\imanager\\";
            bool success = true;
            // The button stays disabled during the copies and is enabled again by the
            // UpdateCurrentStatus call at the end.
            this.go_button.Enabled = false;
            // Each step reads the tick box, not the files, so a row the user has unticked by hand
            // is installed again even if it had passed.
            if(!(bool)this.table.Rows[1].Cells[1].Value) {
                this.status_log.Add("Copying the SLP tool chain to " + imanager_path);
                foreach(string filename in Utils_File.Filename_GetList(src_path, "*", FileKeepPath.NO, FileKeepExt.YES)) {
                    // The copy is written before "&& success", so every file is still copied after
                    // an earlier failure, and any single failure leaves success false.
                    success = Utils_File.File_Copy(src_path, filename, imanager_path) && success;
                }
            }
            if(!(bool)this.table.Rows[2].Cells[1].Value) {
                this.status_log.Add("Copying module.txt to " + imanager_path);
                success = Utils_File.File_Copy(src_path, "module.txt", imanager_path) && success;
            }
            // A null config path means no editor version was found, so rows 3 to 5 are skipped and
            // the run counts as failed.
            if((string)null == this.textpad_config_path) {
                this.status_log.Add("Textpad v7+ is missing, the Textpad items can not be fixed");
                success = false;
            } else {
                if(!(bool)this.table.Rows[3].Cells[1].Value) {
                    this.status_log.Add("Copying the syntax highlighting file to " + this.textpad_config_path);
                    success = Utils_File.File_Copy(textpad_src_path, "textpad_imac_slp_syntax.syn", this.textpad_config_path) && success;
                }
                // Rows 4 and 5 are both fixed by copying one file, so the bundled ConfigState.xml
                // is copied if either of them is unticked.
                if(!(bool)this.table.Rows[4].Cells[1].Value || !(bool)this.table.Rows[5].Cells[1].Value) {
                    this.status_log.Add("Copying the Textpad config to " + this.textpad_config_path);
                    // An existing config is first copied to ConfigState.xml.bak in the same
                    // folder, so the user's settings survive the overwrite.
                    if(Utils_File.Filename_Exists(this.textpad_config_path + "ConfigState.xml")) {
                        success = Utils_File.File_Copy(this.textpad_config_path, "ConfigState.xml", this.textpad_config_path, "ConfigState.xml.bak") && success;
                    }
                    success = Utils_File.File_Copy(textpad_src_path, "ConfigState.xml", this.textpad_config_path) && success;
                }
            }
            // All checks are run again so the grid shows what the copies achieved before any
            // warning appears.
            this.UpdateCurrentStatus();
            if(!success) {
                MessageBox.Show("One or more items could not be fixed, see the Status log", this.tool_name_full, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The layout panel has 39 fixed 20-pixel columns and 12 rows, and controls are placed by
        /// column and row span. The comment column wraps its text so the two-line failure text for
        /// row 0 fits.
        /// </summary>
        private void InitializeComponent() {
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            this.table = new DataGridView();
            this.status_label = new Label();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.label1 = new Label();
            this.status_detail_button = new Button();
            this.go_button = new Button();
            this.Item = new DataGridViewTextBoxColumn();
            this.installed = new DataGridViewCheckBoxColumn();
            this.comment = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)this.table).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.table.AllowUserToAddRows = false;
            this.table.AllowUserToDeleteRows = false;
            this.table.AllowUserToResizeColumns = false;
            this.table.AllowUserToResizeRows = false;
            this.table.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            this.table.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.table.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.table.Columns.AddRange(this.Item, (DataGridViewColumn)this.installed, (DataGridViewColumn)this.comment);
            this.tableLayoutPanel1.SetColumnSpan((Control)this.table, 39);
            this.table.Dock = DockStyle.Fill;
            this.table.Location = new Point(3, 3);
            this.table.Name = "table";
            this.table.RowHeadersVisible = false;
            this.table.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.tableLayoutPanel1.SetRowSpan((Control)this.table, 9);
            this.table.RowTemplate.Resizable = DataGridViewTriState.False;
            this.table.ShowCellErrors = false;
            this.table.ShowCellToolTips = false;
            this.table.ShowEditingIcon = false;
            this.table.ShowRowErrors = false;
            this.table.Size = new Size(802, 174);
            this.table.TabIndex = 0;
            this.table.CellContentClick += new DataGridViewCellEventHandler(this.table_CellContentClick);
            this.table.CurrentCellDirtyStateChanged += new EventHandler(this.table_CurrentCellDirtyStateChanged);
            this.tableLayoutPanel1.SetColumnSpan((Control)this.status_label, 19);
            this.status_label.Dock = DockStyle.Fill;
            this.status_label.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Pixel, (byte)0);
            this.status_label.Location = new Point(1, 201);
            this.status_label.Margin = new Padding(1);
            this.status_label.Name = "status_label";
            this.status_label.Size = new Size(378, 26);
            this.status_label.TabIndex = 1;
            this.status_label.Text = "label1";
            this.status_label.TextAlign = ContentAlignment.MiddleCenter;
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 39;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.Controls.Add((Control)this.label1, 0, 9);
            this.tableLayoutPanel1.Controls.Add((Control)this.table, 0, 0);
            this.tableLayoutPanel1.Controls.Add((Control)this.status_label, 0, 10);
            this.tableLayoutPanel1.Controls.Add((Control)this.status_detail_button, 32, 10);
            this.tableLayoutPanel1.Controls.Add((Control)this.go_button, 20, 10);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(3, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 12;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 28f));
            this.tableLayoutPanel1.Size = new Size(808, 231);
            this.tableLayoutPanel1.TabIndex = 2;
            this.tableLayoutPanel1.SetColumnSpan((Control)this.label1, 37);
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 180);
            this.label1.Name = "label1";
            this.label1.Size = new Size(734, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "(user can manually manipulate the tickboxes if custom / forced / refreshed install needed)";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            this.status_detail_button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan((Control)this.status_detail_button, 4);
            this.status_detail_button.Dock = DockStyle.Fill;
            this.status_detail_button.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
            this.status_detail_button.Location = new Point(641, 201);
            this.status_detail_button.Margin = new Padding(1);
            this.status_detail_button.Name = "status_detail_button";
            this.status_detail_button.Size = new Size(78, 26);
            this.status_detail_button.TabIndex = 2;
            this.status_detail_button.Text = "Status log";
            this.status_detail_button.UseVisualStyleBackColor = true;
            this.status_detail_button.Click += new EventHandler(this.status_detail_button_Click);
            this.go_button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.SetColumnSpan((Control)this.go_button, 11);
            this.go_button.Dock = DockStyle.Fill;
            this.go_button.Location = new Point(401, 201);
            this.go_button.Margin = new Padding(1);
            this.go_button.Name = "go_button";
            this.go_button.Size = new Size(218, 26);
            this.go_button.TabIndex = 0;
            this.go_button.Text = "button1";
            this.go_button.UseVisualStyleBackColor = true;
            this.go_button.Click += new EventHandler(this.button1_Click);
            this.Item.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.Item.FillWeight = 35f;
            this.Item.HeaderText = "Item   ";
            this.Item.MinimumWidth = 280;
            this.Item.Name = "Item";
            this.Item.ReadOnly = true;
            this.Item.Resizable = DataGridViewTriState.False;
            this.Item.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.Item.Width = 280;
            this.installed.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.installed.HeaderText = "Installed";
            this.installed.MinimumWidth = 10;
            this.installed.Name = "installed";
            this.installed.Resizable = DataGridViewTriState.False;
            this.installed.Width = 58;
            this.comment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.True;
            this.comment.DefaultCellStyle = dataGridViewCellStyle;
            this.comment.HeaderText = "Comment";
            this.comment.MinimumWidth = 390;
            this.comment.Name = "comment";
            this.comment.ReadOnly = true;
            this.comment.Resizable = DataGridViewTriState.False;
            this.comment.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.AutoScaleDimensions = new SizeF(7f, 14f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(814, 231);
            this.Controls.Add((Control)this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.Font = new Font("Tahoma", 12f, FontStyle.Regular, GraphicsUnit.Pixel, (byte)0);
            this.MaximumSize = new Size(1150, 270);
            this.MinimumSize = new Size(830, 270);
            this.Name = "SlpBuildToolsInstallForm";
            this.Padding = new Padding(3, 0, 3, 0);
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Show;
            this.Text = "iMAC - SLP Build Tools Install";
            ((ISupportInitialize)this.table).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void button1_Click(object sender, EventArgs e) {
            this.FixItems();
        }

        private void status_detail_button_Click(object sender, EventArgs e) {
            this.status_log.Gui_Show();
            GC.KeepAlive(this);
        }

        /// <summary>
        /// This fires as soon as a tick box is changed. UpdateLabels commits the edit, so the
        /// status label and fix button follow a manual tick at once.
        /// </summary>
        private void table_CurrentCellDirtyStateChanged(object sender, EventArgs e) {
            this.UpdateLabels();
        }

        /// <summary>
        /// While Textpad is missing, a click on row 0's comment opens the Textpad download page.
        /// </summary>
        private void table_CellContentClick(object sender, DataGridViewCellEventArgs e) {
            // The row 0 comment acts as a link only while textpad_version is null, which is the
            // missing state set by UpdateCurrentStatus.
            if(e.RowIndex == 0 && e.ColumnIndex == 2 && (string)null == this.textpad_version) {
                Utils.Process_Run("https://www.textpad.com/download", ProcessWaitForExit.NO, ProcessCreateWindow.YES, ProcessUseShell.YES, ProcessElevateToAdmin.NO);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing) {
            // The finally block makes sure base disposal still runs when lp throws, for example if
            // saving the config fails.
            if(disposing) {
                try {
                    this.lp();
                }
                finally {
                    base.Dispose(true);
                }
            } else
                base.Dispose(false);
        }
    }
}
