using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace dordaTo
{
    // This is the class for the ProductDocs winforms form
    // ***********************************************************************************************
    // This form allows users to view product documentation in a DGV view and double-click individual
    // documents to view them in their default PDF viewer program
    // There is an import view that allows new document versions to be dropped onto a DGV control.
    // The system auto-fills numbers, version and basic description based on what the operator drops
    // into the import DGV control - then the operator can edit before saving, which renames the files.
    // ***********************************************************************************************
    public partial class ProductDocsForm : Form
    {
        // CLASS VARIABLES
        private string name;  //name of this form
        private ConfigFile cfg_file;
        private Utils utils;
        private StatusLog status_log;  //status log GUI and file management
        private Status status;  //status dispay for this entire application
        private ProductDocsData pd_data;

        // FORM HANDLING
        // *********************************************************************************************
        // Constructor
        public ProductDocsForm()
        {
            this.InitializeComponent(); // required winforms method
            Constructor(); // doing this in a separate method allows for better dispose operations
        }

        private void Dispose()
        {
            Destructor();
            if (components != null) { components.Dispose(); };
            GC.KeepAlive(this);
        }

        private void Constructor()
        {
            //set the form name
            name = "ProductDocs";
            //create the form varibles and set initial values
            pd_data = new ProductDocsData();  //this class holds all the variables for the product doc rules and view operation

            // set the initial data objects
            List<ProdDoc_Rule> pd_rules = new List<ProdDoc_Rule>(0);
            pd_data.pd_rules = pd_rules;

            //set the initial form state
            this.main_tabs.TabPages.RemoveAt(1); // hide the import tab

            //create the form class objects
            status_log = new StatusLog(name, 500, null, null, this.status_label);
            status_log.Add("", STATUSLOG_LABEL_TYPE.GENERAL);
            utils = new Utils();
            cfg_file = new ConfigFile(name);

            //load the config settings
            Config_Load();

            //Turn some of the winforms controls' display buffering on - to reduce gui flicker
            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(this.docs_dgv);

            // load the pd_rules data from file
            Docs_Rules_Load();

            // set the default values on the group buttons and filtered text
            Docs_Selection_Init();

            // update the master document list to reflect any updated/installed documents
            Docs_CheckInstalled();
            Docs_CheckDownloaded();
        }

        // Any acctions here will happend when the form is disposed of
        private void Destructor()
        {
            // this will store a number of the form states and control settings to the config file
            Config_Save();
            // Dispose of Class Objects properly
            if (cfg_file != null) { cfg_file.Dispose(); }
            if (utils != null) { utils.Dispose(); }
            if (status_log != null) { status_log.Dispose(); }
            GC.KeepAlive(this);
        }

        //Config File Management
        private void Config_Load()
        {
            cfg_file.ReadKeysForm(this);
        }
        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);
            cfg_file.SaveToFile();
            GC.KeepAlive(this); ;
        }

        private void Form_WindowState_Set(FormWindowState new_state) // dealing with flash glich on form load
        {
            WindowState = FormWindowState.Minimized;
            WindowState = new_state;
            this.BringToFront();
        }
        // *********************************************************************************************

        // OTHER FUNCTIONS
        // *********************************************************************************************
        // pd_rules csv handling
        //load into CSV obj and into pd_data as list of classes with a dic index to reference items
        // *********************************************************************************************
        private void Docs_CheckInstalled()
        {
            status_log.Add("-Docs_CheckInstalled()-");
            string installed_path = @"ProductDocs\Installed\";
            string data_path = @"\Priledor\dordaTo\";
            string installed_and_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + data_path + installed_path;

            // get all the file names from the installed directory
            string[] master_files = Utils_File.Filename_GetList(installed_and_path, FileKeepPath.NO, FileKeepExt.YES);
            // go through that list and try to update each one in pd_rule objs if there is a new file in the installed directory
            for (int i = 0; i < master_files.Length; i++)
            {
                string src_filename = master_files[i];
                Docs_UpdateMaster(installed_and_path, src_filename);
            }
            GC.KeepAlive(this);
        }
        private void Docs_CheckDownloaded()
        {
            status_log.Add("-Docs_CheckDownloaded()-");
            string downld_path = @"ProductDocs\Downloaded\";
            string data_path = @"\Priledor\dordaTo\";
            string downld_and_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + data_path + downld_path;

            // get all the file names from the downloaded directory
            string[] master_files = Utils_File.Filename_GetList(downld_and_path, false ? FileKeepPath.YES : FileKeepPath.NO, FileKeepExt.YES);
            // go through that list and try to update each one in pd_rule objs if there is a new file in the downloaded directory
            for (int i = 0; i < master_files.Length; i++)
            {
                string src_filename = master_files[i];
                // The check is case-sensitive, so "TMP_" files are still processed.
                if (!src_filename.StartsWith("tmp_")) // skip files with the tmp_ prefix
                {
                    Docs_UpdateMaster(downld_and_path, src_filename);
                }
            }
            GC.KeepAlive(this);
        }
        private void Docs_UpdateMaster(string src_path, string src_filename)
        {
            // check if a doc prod rule contains source file's doc number
            // if so check the version
            // if the src pdf has doc number and version and the source rule doc has a new version then 
            // copy that file from the source path into master as a new master doc version
            const bool YES = true;
            foreach (ProdDoc_Rule pd_rule in pd_data.pd_rules)
            {
                if (DocNum_IsInFilename(pd_rule.doc_num, src_filename) == YES) // we have a match
                {
                    status_log.Add("Rule matches for: " + src_filename);
                    if (Import_ProcessFilename(src_filename).doc_ver == pd_rule.doc_ver)
                    {
                        status_log.Add("Version matches: " + pd_rule.doc_ver);
                        status_log.Add("...added as master item");
                        MasterFile_Replace(src_path, src_filename, pd_rule);
                    }
                    // The source file is deleted once any rule claims it, whether or not its
                    // version matched, so a claimed file is never looked at again on a later
                    // start. Files that no rule claims stay in the folder.
                    Utils_File.File_Delete(src_path, src_filename);
                    GC.KeepAlive(this);
                    // Only the first rule whose number appears in the file name is used, so rule
                    // order in the CSV decides which rule gets a file whose name holds several
                    // document numbers.
                    break;
                }
            }
        }


        private void Docs_Selection_Init()
        {
            status_log.Add("-Docs_Selection_Init()-");
            // One radio button per primary group ("ALL" first), two to a row. Its Tag is the group
            // key that Docs_Dgv_FilterByGroup compares with each rule's primary group.
            // A column is as wide as its longest group name, beside its radio button's circle
            int col_width = 24;
            foreach (string pri_group_name in pd_data.pri_groups_dic.Values)
                col_width = Math.Max(col_width, TextRenderer.MeasureText(pri_group_name, pri_group_groupBox.Font).Width + 24);
            const int ROW_HEIGHT = 16;
            RadioButton all_rb = null;
            int i = 0;
            foreach (KeyValuePair<string, string> pri_group in pd_data.pri_groups_dic)
            {
                RadioButton rb = new RadioButton();
                rb.AutoSize = true;
                rb.Text = pri_group.Value;
                rb.Tag = pri_group.Key;
                rb.Location = new System.Drawing.Point(6 + (i % 2) * col_width, 16 + (i / 2) * ROW_HEIGHT);
                rb.CheckedChanged += new EventHandler(PrimaryGroup_RadioButton_CheckedChanged);
                pri_group_groupBox.Controls.Add(rb);
                if (i == 0) { all_rb = rb; }
                i++;
            }
            pri_group_groupBox.Height = Math.Max(pri_group_groupBox.Height, 20 + ((i + 1) / 2) * ROW_HEIGHT);
            pri_group_groupBox.Width = Math.Max(pri_group_groupBox.Width, 12 + 2 * col_width);

            // One grid row per rule: the filters hide rows, they never remove them
            docs_dgv.RowCount = pd_data.pd_rules.Count;

            // Defaults: no filter text, and every group. Checking "ALL" applies both filters.
            filter_comboBox.Text = "";
            all_rb.Checked = true;
            GC.KeepAlive(this);
        }
        private void PrimaryGroup_RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            const bool YES = true;
            RadioButton rb = sender as RadioButton;
            if (rb != null)
            {
                // CheckedChanged also fires on the button being unchecked. Only the newly checked
                // one applies its Tag as the group key.
                if (rb.Checked == YES)
                {
                    string tag = (string)rb.Tag;
                    pd_data.pri_group_selected = tag;
                    Docs_Dgv_FilterByGroup();
                    // A row shows only when it passes both the group filter and the text filter,
                    // so the combined result is recomputed after either one changes.
                    Docs_Dgv_Filters_Aggregate();
                }
            }
        }
        private void Any_Button_Click(object sender, EventArgs e)
        {
            if (sender == status_log_button) { status_log.Gui_Show(); }
            if (sender == product_portal_button) { Utils.Process_Run("https://productportal.example/sites/ProductPortal", ProcessWaitForExit.NO, ProcessCreateWindow.YES, ProcessUseShell.YES, ProcessElevateToAdmin.NO); }
            if (sender == import_clear_items_button) { import_dgv.Rows.Clear(); import_dgv.Refresh();  }
            if (sender == import_save_items_button) { Import_Items_Save(); }
        }
        private void Docs_Dgv_FilterByGroup()
        {
            const bool YES = true;
            foreach (ProdDoc_Rule pd_rule in pd_data.pd_rules)
            {
                // "ALL" lets every rule pass the group filter.
                if ((pd_rule.pri_group.Equals(pd_data.pri_group_selected) == YES) || (pd_data.pri_group_selected.Equals("ALL") == YES))
                {
                    pd_rule.dgv_isfiltered_by_pri_grp = true;
                }
                else
                {
                    pd_rule.dgv_isfiltered_by_pri_grp = false;
                }
            }
            GC.KeepAlive(this);
        }
        private void Docs_Dgv_FilterByNameOrNumber()
        {
            const bool YES = true;
            string search_txt = this.filter_comboBox.Text;
            // An empty filter matches every rule, because Contains("") is always true.
            if (search_txt == null) { search_txt = ""; }
            foreach (ProdDoc_Rule pd_rule in pd_data.pd_rules)
            {
                // The description is compared without regard to case. The stored number is
                // compared as stored against the uppercased search text.
                if (pd_rule.doc_num.Contains(search_txt.ToUpper()) == YES || pd_rule.doc_desc.ToUpper().Contains(search_txt.ToUpper()) == YES)
                {
                    pd_rule.dgv_isfiltered_by_text = true;
                }
                else
                {
                    pd_rule.dgv_isfiltered_by_text = false;
                }
            }
            GC.KeepAlive(this);
        }
        private void Docs_Dgv_Filters_Aggregate()
        {
            const bool YES = true;
            int row_tally = 0;
            int view_tally = 1;
            foreach (ProdDoc_Rule pd_rule in pd_data.pd_rules)
            {
                if ((pd_rule.dgv_isfiltered_by_pri_grp == YES) && (pd_rule.dgv_isfiltered_by_text == YES))
                {
                    // Row n of docs_dgv stands for pd_rules[n]. Rows are hidden, never removed, so
                    // the grid must have at least as many rows as there are rules.
                    docs_dgv.Rows[row_tally].Visible = true;
                    int temp0 = view_tally++;
                    // Only visible rows are numbered, starting at 1. Rules A shown, B hidden, C
                    // shown give A=1 and C=2, and B keeps its old number.
                    pd_rule.dgv_idx = temp0;
                }
                else
                {
                    docs_dgv.Rows[row_tally].Visible = false;
                }
                row_tally++;
            }
            GC.KeepAlive(this);
        }
        // *********************************************************************************************
        private bool DocNum_IsInFilename(string _doc_num, string filename)
        {
            const bool YES = true;
            // An empty number never matches. Otherwise the test is a substring match that ignores
            // case.
            if (_doc_num != "")
            {
                if (filename.ToUpper().Contains(_doc_num.ToUpper()) == YES)
                {
                    GC.KeepAlive(this);
                    return true;
                }
            }
            return false;
        }
        private void Filename_Build(ProdDoc_Rule pd_rule)
        {
            string filename; ;
            const string PDF_EXT = ".PDF";
            const string SPC = " ";
            string doc_desc = pd_rule.doc_desc;
            string doc_ver = pd_rule.doc_ver;
            filename = pd_rule.doc_num + " V" + doc_ver + SPC + doc_desc + PDF_EXT;
            pd_rule.doc_filename = filename;
            filename.Replace("  ", " ");
            GC.KeepAlive(this);
        }
        private void MasterFile_Replace(string path, string filename, ProdDoc_Rule pd_rule)
        {
            // With an empty number the delete pattern would be "*.pdf" and would remove every
            // master document.
            if (pd_rule.doc_num != "")  // do not do a paranoid delete of any file with no doc num! Only happens if a rule yields no number at all
            {
                string upd_path = @"ProductDocs\Master\";
                string data_path = @"\Priledor\dordaTo\";
                // Every master PDF whose name starts with this number and a version is removed
                // before the copy, so only one version per number is kept in the master folder.
                string upd_filespec = pd_rule.doc_num + " V*.pdf";
                Utils_File.File_Delete(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + data_path + upd_path, upd_filespec);
            }
            // The copy is saved under the rule's built name, not the source name, so it matches
            // the name Docs_Rules_Load checks and the name a double click opens.
            string newfile = pd_rule.doc_filename;
            string dest_path = @"ProductDocs\Master\";
            string mstr_path = @"\Priledor\dordaTo\";
            string dest_and_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + mstr_path + dest_path;
            Utils_File.File_Copy(path, filename, dest_and_path, newfile);
            pd_rule.doc_exists = true;
            GC.KeepAlive(this);
        }
        // Product docs Import Stuff
        // ***********************************************************************
        private void Import_FileDrop_Process(string[] path_and_filenames)
        {
            status_log.Add("-Import_FileDrop_Process()-");
            foreach (string path_and_filename in path_and_filenames)
            {
                // The file stays where it was dropped from: Import_Items_Save renames it there
                string src_path = Path.GetDirectoryName(path_and_filename);
                string src_name = Path.GetFileName(path_and_filename);
                status_log.Add("Dropped: " + src_name);
                ProdDoc_Rule prod_doc_rule = Import_ProcessFilename(src_name);
                // Cells: 0 #, 1 source name, 2 number, 3 version, 4 description, 5 path, 6 internal,
                // the order Import_Items_Save reads them back in
                import_dgv.Rows.Add(import_dgv.Rows.Count + 1, src_name, prod_doc_rule.doc_num, prod_doc_rule.doc_ver, prod_doc_rule.doc_desc, src_path, prod_doc_rule.doc_ac_eyes_only ? "Yes" : "No");
            }
            GC.KeepAlive(this);
        }
        private ProdDoc_Rule Import_ProcessFilename(string filename)
        {
            const bool YES = true;
            status_log.Add("Import_ProcessFilename()");

            ProdDoc_Rule prod_doc_rule = new ProdDoc_Rule();  // This holds the prod doc info inc. the new filename to save on import (if needed)

            // All of the parsing below works on uppercase text. Casing is restored per word at the
            // end.
            string input = filename.Trim().ToUpper();

            // ".PDF" is removed wherever it appears, not only at the end.
            input = input.Replace(".PDF", "");

            // Check if filename has the [INTERNAL] tag
            string internal_pattern = @".*?\[INTERNAL\].?";
            if (Regex.Match(input, internal_pattern).Success)
            {
                prod_doc_rule.doc_ac_eyes_only = true;
                // The tag is taken out of the description here. Import_Items_Save adds it back
                // when the row is marked internal.
                input = Regex.Replace(input, @"\[INTERNAL\]", "").Trim();
                status_log.Add("Doc Internal: Yes");
            } else
            {
                status_log.Add("Doc Internal: No");
            }

            // This keeps the doc number together that do not conform to the norm
            string[] specialprefixes = { "GG2", "IECEX_ITA", "IMAC", "ISUPS", "MAG", "ORDER", "PK", "TSW" };

            for (int i = 0; i < specialprefixes.Length; i++)
            {
                string anyltref = specialprefixes[i];
                if (input.StartsWith(anyltref) == YES)
                {
                    // The number is the prefix plus everything up to the first R, V or whitespace,
                    // and at least one character must follow the prefix. "PK12A V3 MANUAL" gives
                    // "PK12A", while "PK V3" gives no number.
                    string search_text = anyltref + @"[^RV\s]+";
                    var mtch = Regex.Match(input, search_text);
                    if (mtch.Success)
                    {
                        string special_num = mtch.Value;
                        prod_doc_rule.doc_num = special_num;
                        // Replace removes every occurrence of the number in the name, not just the
                        // leading one.
                        input = input.Replace(special_num, "").Trim();
                        break;
                    }
                }
            }

            if (prod_doc_rule.doc_num.Equals("") == YES)
            {
                // Names without a special prefix always get "X" and must be edited by hand in the
                // grid.
                prod_doc_rule.doc_num = "X"; // Mark this as having to be manuall edited before Saving 
            }
            status_log.Add("Doc Number: " + prod_doc_rule.doc_num);

            // 2. Extract Document Version
            const string collect_version = @"^.?[RV](\d{1,2})";

            Match match = Regex.Match(input, collect_version);
            GroupCollection groups = match.Groups;
            if (match.Success && groups.Count == 2)
            {

                prod_doc_rule.doc_ver = groups[1].Value;
                // Remove doc ver from work string
                string doc_ver = match.Value;
                string blank = "";
                // This removes every occurrence of the matched text from the name.
                input = input.Replace(doc_ver, blank).Trim();
            }
            else
            {
                prod_doc_rule.doc_ver = "X"; // Mark this as having to be manuall edited before Saving 
            }

            status_log.Add("Doc Version: " + prod_doc_rule.doc_ver);
            // 4. Standardizee "Technical Data Sheet" using regular expressions (take any sooting from tech to sheet and call it data sheet)
            input = Regex.Replace(input, "TECH.+SHEET", "DATASHEET");

            // 5. Ensure "User Manual" appears once at most (what is in manual side can be anything)
            input = Regex.Replace(input, @"(?:USER\s+)?MANUAL\b", "USER MANUAL");

            // Remove IECEx in any document that also contains MANUAL or DATASHEET
            input = Regex.Replace(input, @"\bIECEX\b(?=.*\bDATASHEET\b)", "");

            input = Regex.Replace(input, @"\bIECEX\b(?=.*\bMANUAL\b)", "");

            // Clean up leading/trailing dashes (note these are -leftovers ) from janky file-server names using regular expressions
            input = Regex.Replace(input, @"^\s*-\s*|\s*-\s*$", "");

            // Make sure GASGUARD 2 becomes the new doc number GG2 instead
            input = Regex.Replace(input, "GASGUARD 2", "GG2");
            // Replace & with AND
            input = Regex.Replace(input, "&", "AND");

            // Words that match an entry, ignoring case, take exactly this casing. That is how
            // "and" and "of" stay lowercase and "IMAC" becomes "iMAC".
            List<string> capitaldocs = new List<string>() { "AIM", "and", "ARM", "CH4", "CO2", "CO", "CRM", "CIP", "DI4", "DI8", "DO4", "EMM", "EOL", "EtherNet-IP", "GAI3", "GG2", "GRM", "H2S", "IECEx", "IIM", "iMAC", "iMAC1", "iMAC2", "IRK", "ISUPS", "LED4", "LIM", "LPU", "LS", "MLB", "MEOL", "Micro-Switch", "O2", "of", "PF1", "PIM", "PIM-SP", "PIM-DP", "RO4", "RTD", "RTD1", "RTD3", "RTGMS", "SIM-G", "SIM-G2", "SIM-P", "SIM-T", "SLB", "SQM", "SSW", "TCP-IP", "IMAC+RIS+PSW", "IMAC+SLE+PSW" };

            input = input.Replace("  ", " ");

            string[] token = input.Split(' ');

            // Go through each word in token and adjust for capitals/cases
            for (int i = 0; i < token.Length; i++)
            {
                // 0. check for prefixes and ignore as needed
                string prefix_comparison = Regex.Replace(token[i], @"^(\W+)|(\W+)$", "");

                // 1. Preserve (vocab) docs that have any caps as is
                bool vocab_found = false;
                foreach (string doc_name_vocab in capitaldocs)
                {
                    if (string.Compare(prefix_comparison, doc_name_vocab, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // The token is still uppercase, so the uppercase entry is found and
                        // swapped in place, keeping any punctuation around it.
                        int doc_name_index = token[i].IndexOf(doc_name_vocab.ToUpper());
                        if (doc_name_index != -1)
                        {
                            token[i] = token[i].Remove(doc_name_index, doc_name_vocab.Length);
                            token[i] = token[i].Insert(doc_name_index, doc_name_vocab);
                            vocab_found = true;
                            break;
                        }
                    }
                }
                if (vocab_found == YES) { continue; }
                // 2. Otherwise, convert other terms to lowercase
                token[i] = token[i].ToLower();
                // and then change the first letter to be caps
                int find_upper = Utils.String_FindFirstLetter(token[i]);
                if (find_upper != -1)
                {
                    StringBuilder word = new StringBuilder(token[i]);
                    word[find_upper] = char.ToUpper(word[find_upper]);
                    token[i] = word.ToString();
                }
            }
            // Join back together with single spaces
            prod_doc_rule.doc_desc = string.Join(" ", token);
            // Build the rest of the ProdDoc_Rule class elements with this now known description string (build Filename and stuff)
            Filename_Build(prod_doc_rule);
            status_log.Add("Doc Name: " + prod_doc_rule.doc_filename);

            // pass back the prod_doc_rule info for gui and file operations to take place
            GC.KeepAlive(this);
            return prod_doc_rule;
        }
        private void Import_Items_Save()
        {
            const bool YES = true;
            // this routine goes through the import_dgv and extracts the cell-based info to reformat the filename based
            // on product docs and file version if the file has been edited
            // also renames the file in its default path so that the dgv_import reflects relative to the real filename
            // So the import process (after Import_Dgv_DragDrop) is:
            // 1. User drops file(s) onto import_dgv 
            // 2. Then files are manually or automatically edited for doc number (try auto first) then check and edit filename if need be
            //      filename contributes to the entire description as well
            // 3. Entries in the import_dgv flagged as internal only also have to be checked for that flag (on right)
            // 4. When satisfied, pressing import_save_items will rename the files as named
            //
            foreach (DataGridViewRow row in this.import_dgv.Rows)
            {
                // Get the cell values
                string src_path = row.Cells[5].Value.ToString();
                string src_name = row.Cells[1].Value.ToString();
                string doc_num = row.Cells[2].Value.ToString();
                string doc_ver = row.Cells[3].Value.ToString();
                string doc_desc = row.Cells[4].Value.ToString();
                // check the internal item
                bool doc_internal = false;  //default
                if (row.Cells[6].Value != null)
                {
                    string yes_or_no = row.Cells[6].Value.ToString();
                    // Only "Yes" in any case marks a file internal. An empty cell or any other
                    // text does not.
                    if (yes_or_no.Equals("Yes", StringComparison.OrdinalIgnoreCase) == YES) { doc_internal = true; }
                }

                // We should always have a version number so we can build a custom name
                const string LEAD_IN = " V";
                // Gives names such as "PK12A V3 User Manual [INTERNAL].pdf", which
                // Import_ProcessFilename can read back.
                string newname = doc_num + LEAD_IN + doc_ver + " " + doc_desc;
                if (doc_internal == YES)
                {
                    newname = newname + " [INTERNAL]";
                }
                newname = newname + ".pdf";

                // rename the imported file
                Utils_File.File_Rename(src_path, src_name, newname);
            }
            GC.KeepAlive(this);
        }
        public void Docs_Rules_Load()
        {
            const bool YES = true;
            status_log.Add("-Docs_Rules_Load()-");
            status_log.Add("Load CSV");
            string logfile_path = @"\Priledor\dordaTo\";
            string updates_file_path = @"Updates\Master\";
            string updates_and_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + logfile_path + updates_file_path;
            string src_file = "dordato_updates_meta.csv";
            using (CSV csv_file = new CSV()) //csv_file is the master CSV file loaded from file
            {
                csv_file.Data_LoadFromFile(updates_and_path + src_file);
                status_log.Add("Get Group Names");
                pd_data.pri_groups_dic = new Dictionary<string, string>(); //key is n # and value is name
                // Dictionary.Add throws on a duplicate key, so a group key of "ALL" in the CSV, or
                // a repeated key, stops the load.
                pd_data.pri_groups_dic.Add("ALL", "All"); // add this default always
                pd_data.sec_groups_dic = new Dictionary<string, string>(); //key is n # and value is name
                pd_data.sec_groups_dic.Add("ALL", "All"); // add this default always

                foreach (var item in csv_file.Rows_Get_All("PRODDOC-GROUPS", EXCLUDE_FIRST_ROW.NO))
                {
                    // A label containing both "Pri" and "Sec" adds the group to both dictionaries.
                    if (item[0].Contains("Pri") == YES)
                    {
                        pd_data.pri_groups_dic.Add(item[1], item[2]); //key is n # and value is name
                    }
                    if (item[0].Contains("Sec") == YES)
                    {
                        pd_data.sec_groups_dic.Add(item[1], item[2]); //key is n # and value is name
                    }
                }

                status_log.Add("Get Document Rules");
                List<string[]> pd_raw_rules = csv_file.Rows_Get_All("PRODDOC-RULES", EXCLUDE_FIRST_ROW.NO);
                List<ProdDoc_Rule> prod_doc_rules = pd_data.pd_rules;
                // The same list object is cleared and refilled, so anything holding
                // pd_data.pd_rules sees the new rules.
                prod_doc_rules.Clear(); //zero any accumulated rules
                int i = 0;

                foreach (var pd_raw_rule in pd_raw_rules)
                {
                    prod_doc_rules.Add(new ProdDoc_Rule()); // make a class instance
                    ProdDoc_Rule pd_rule = prod_doc_rules[i++];// populate with data in order from the proddoc_rules table 
                    // Rule columns are 0 primary group, 1 secondary group, 3 number, 4 version, 5
                    // description, 6 internal, 7 web link. Column 2 is not read.
                    pd_rule.pri_group = pd_raw_rule[0];
                    pd_rule.sec_group = pd_raw_rule[1];
                    pd_rule.doc_num = pd_raw_rule[3];
                    pd_rule.doc_ver = pd_raw_rule[4];
                    pd_rule.doc_desc = pd_raw_rule[5];
                    // This must run before the existence check below, which uses doc_filename.
                    Filename_Build(pd_rule);
                    // Anything other than "No" in any case, including an empty cell, marks the
                    // rule internal.
                    pd_rule.doc_ac_eyes_only = (!pd_raw_rule[6].Equals("No", StringComparison.OrdinalIgnoreCase));
                    pd_rule.doc_web_link = pd_raw_rule[7]; // weblink column
                    string filename = pd_rule.doc_filename; // prepare to calculate the file path for the master doc to see if it exists or not
                    string mstr_path = @"ProductDocs\Master\";
                    string mstr_path0 = @"\Priledor\dordaTo\";
                    string dest_and_path0 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + mstr_path0 + mstr_path;
                    if (Utils_File.Filename_Exists(dest_and_path0 + filename) == true)
                    { pd_rule.doc_exists = true; }
                    else
                    {
                        // A missing master file is only logged. The rule is still listed and
                        // doc_exists is not set.
                        string log_line = "ERROR - Could not find "+pd_rule.doc_filename;
                        status_log.Add(log_line); 
                    }
                }
            }

            GC.KeepAlive(this);
        }
        // *********************************************************************************************

        // GUI / WINFORMS EVENTS
        /// ********************************************************************************************
        /// Main product docs sections and magic happen here  
        /// ********************************************************************************************      
        private void docs_dgv_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the column header.
            if (e.RowIndex != -1)
            {
                List<ProdDoc_Rule> prod_doc_rules = pd_data.pd_rules;
                // The row index is used directly as the rule index, which is valid because
                // filtering only hides rows.
                string path_and_filename = prod_doc_rules[e.RowIndex].doc_filename;
                status_log.Add("View File : " + path_and_filename);
                string mstr_path = @"ProductDocs\Master\";
                string mstr_path0 = @"\Priledor\dordaTo\";
                string file_path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + mstr_path0 + mstr_path;
                // Opens through the shell, so whatever program is registered for PDF files is
                // used.
                Utils.Process_Run(file_path+path_and_filename, ProcessWaitForExit.NO, ProcessCreateWindow.NO, ProcessUseShell.YES, ProcessElevateToAdmin.NO);
            }
            GC.KeepAlive(this);
        }
        private void docs_dgv_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
            {
                int index = docs_dgv.RowCount;
                // In virtual mode the values come from pd_rules by row index. Cells outside the
                // rule list are left empty.
                if (e.RowIndex < index)
                {
                    int index2 = docs_dgv.ColumnCount;
                    if (e.ColumnIndex < index2)
                    {
                        if (pd_data.pd_rules.Count > e.RowIndex)
                        {
                            List<ProdDoc_Rule> prod_doc_rules = pd_data.pd_rules;
                            ProdDoc_Rule prod_doc_rule = prod_doc_rules[e.RowIndex];
                            switch (e.ColumnIndex)
                            {
                                case 0:
                                    e.Value = prod_doc_rule.dgv_idx;
                                    break;
                                case 1:
                                    e.Value = prod_doc_rule.doc_num;
                                    break;
                                case 2:
                                    e.Value = prod_doc_rule.doc_desc;
                                    break;
                                case 3:
                                    e.Value = prod_doc_rule.doc_ver;
                                    break;
                            }
                            GC.KeepAlive(this);
                            return;
                        }
                    }
                }
                GC.KeepAlive(this);
            }
            else
            {
                GC.KeepAlive(this);
            }
        }
        private void ProductDocsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            //so the user cannot destroy this form, only hide it
            this.Visible = false;
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            GC.KeepAlive(this);
        }
        private void filter_comboBox_TextChanged(object sender, EventArgs e)
        {
            Docs_Dgv_FilterByNameOrNumber();
            Docs_Dgv_Filters_Aggregate();
            return;
        }

        private void Import_Dgv_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted, and they are shown as a copy.
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = DragDropEffects.Copy;
            }
            GC.KeepAlive(this);
        }
        private void Import_Dgv_DragDrop(object sender, DragEventArgs e)
        {
            Object data = e.Data.GetData(DataFormats.FileDrop);
            // FileDrop data is a string array of full paths.
            Import_FileDrop_Process((string[])data);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // This runs Destructor, which saves the config before the helper objects are
                    // disposed. The finally block makes sure the base dispose still runs if saving
                    // throws.
                    this.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
