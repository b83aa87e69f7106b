/*
 * Main window of a launcher for a set of tool forms. It builds a tree of tools, each node tagged
 * with an integer id, and opens one tool form at a time from the selected node. The tree, the
 * launch button and the scaling box stay locked until that form raises FormClosed. At startup it
 * moves and renames old config and log files, then restores the window, tree and scaling state
 * from a ConfigFile. It also starts a background worker that ticks every 500 ms. Clicking the
 * version label changes the admin level and rebuilds the tree, and public Debug_ methods let
 * scripts launch tools without dialogs.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Ionic.Zip;

namespace dordaTo
{
    // ################################################# //
    // ################### DEFINITION ################## //
    // ################################################# //
    public partial class MainForm : Form
    {
        private System.Windows.Forms.StatusStrip status_strip;
        private System.Windows.Forms.ToolStripStatusLabel version_label;
        private System.Windows.Forms.TreeView treeView;
        private System.Windows.Forms.Button launch_button;
        private System.Windows.Forms.ToolStripStatusLabel debug_label;
        private System.Windows.Forms.ToolStripStatusLabel admin_label;
        /// <summary>
        /// Background worker that only ticks: DoWork reports progress every 500 ms, and
        /// ProgressChanged does the actual work on the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker Thread1;
        private System.Windows.Forms.Button version_info_button;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.Label licensee_label;
        private System.Windows.Forms.PictureBox license_pictureBox;
        private System.Windows.Forms.Button docs_button;
        private System.Windows.Forms.Button imac_help_button;
        private System.Windows.Forms.ComboBox display_scaling_comboBox;
        private System.Windows.Forms.Label display_scaling_label;
        private System.Windows.Forms.Button testform_button;
        private System.Windows.Forms.ToolStripStatusLabel updates_label;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// True while a tool form opened by LaunchTool is open. It blocks admin changes through the
        /// version label and makes Form_WindowState_Changed mirror this window onto
        /// currently_active_form; LaunchForm_Closed clears it.
        /// </summary>
        private       bool               launch_exists;
        /// <summary>
        /// Shared object handed to every tool form's constructor. The constructor stores the
        /// program version in it, and LaunchTool fills in the tool type, full name and admin flag
        /// just before each launch.
        /// </summary>
        private       GlobalStruct       global_struct;
        
        /// <summary>
        /// Set only through the license dialog in CheckFor_AdminEasterEgg. It adds the admin-only
        /// nodes in TreeView_Nodes_Create and is copied into global_struct at each launch.
        /// </summary>
        private       bool               admin_mode;
        /// <summary>
        /// After CheckFor_SuperAdminMode sets it, nothing in this class clears it again; it selects
        /// the largest set of root nodes.
        /// </summary>
        private       bool               super_admin_mode;
        private       TextForm           version_info_form;
        private       StatusLog          status_log;
        private       Utils              utils;
        private       int                log_test;
        private       MemTransferForm    mem_transfer_form;
        private       SlpBuildToolsInstallForm slp_build_tools_install_form;
        private       ImacDiagsL1CommsForm imac_diags_l1comms_form;
        private       ImacModbusMasterForm imac_modbus_master_form;
        private       Imac2TripLogForm     imac2_trip_log_form;
        private       Imac2MimicKeyForm    imac2_mimic_key_form;
        private       ModbusSpotlightForm  modbus_spotlight_form;
        private       OlcsGraphForm        olcs_graph_form;
        private       SimpleCommsForm      simple_comms_form;
        private       DieselGuardForm      diesel_guard_form;
        private       ImacGM4Form          imac_gm4_form;
        private       SuperAdminUtilsForm  super_admin_utils_form;
        private       ConfigFile           cfg_file;
        /// <summary>
        /// Disposed in Destructor together with the version form; Create_HelpForm replaces it once
        /// it has been closed.
        /// </summary>
        private       HelpForm             help_form;
        private       WebBrowserForm       faq_form;

        private string                     version;
        /// <summary>
        /// The last tool form shown by a Create_ method. Debug_Spawn_All and Debug_Launch_Tool set
        /// it to null before a launch, so they can tell whether a form was created.
        /// </summary>
        private Form                       currently_active_form;

        private        TreeNode treeNode_imac;
        
        private         TreeNode treeNode_imac_slp;
        private         TreeNode treeNode_imac_slp_rd;
        private         TreeNode treeNode_imac_slp_wr;
        private         TreeNode treeNode_imac_slp_install;
        private         TreeNode treeNode_imac_os;
        private         TreeNode treeNode_imac_os_wr;
        private         TreeNode treeNode_imac_mod_fw;
        private         TreeNode treeNode_imac_mod_fw_pim;
        private         TreeNode treeNode_imac_diag_cfg;
        private         TreeNode treeNode_imac_diag_cfg_l1;
        private         TreeNode treeNode_imac_diag_cfg_modbus;
        private         TreeNode treeNode_imac_diag_cfg_gm4;

        private        TreeNode treeNode_imac2;
        private         TreeNode treeNode_imac2_trip_log_analyser;
        private         TreeNode treeNode_imac2_mimic_key_shuttle;
        private         TreeNode treeNode_imac2_logger_code;
        private         TreeNode treeNode_imac2_logger_code_wr;
        private         TreeNode treeNode_imac2_website_code;
        private         TreeNode treeNode_imac2_website_code_wr;

        private        TreeNode treeNode_vcom;

        private         TreeNode treeNode_vcom_msg;
        private         TreeNode treeNode_vcom_msg_rd;
        private         TreeNode treeNode_vcom_msg_wr;

        private        TreeNode treeNode_dcs;

        private         TreeNode treeNode_dcs_allcfg;
        private         TreeNode treeNode_dcs_allcfg_wr;

        private        TreeNode treeNode_isups;

        private         TreeNode treeNode_isups_v1;

        private        TreeNode treeNode_utils;

        private         TreeNode treeNode_utils_ftdi_driver;
        private         TreeNode treeNode_utils_export_user_data;

        private        TreeNode treeNode_general;
        
        private         TreeNode treeNode_general_modbus_spotlight;

        private        TreeNode treeNode_engineering;
        private         TreeNode treeNode_engineering_olcs_graphs;
        private         TreeNode treeNode_engineering_simple_comms;
        private         TreeNode treeNode_engineering_gm4;
        private         TreeNode treeNode_super_admin_utils;

        private        TreeNode treeNode_enviro_monitoring;
        private         TreeNode treeNode_diesel_guard;

        private TreeNode treeNode_imac_rts;
        private TreeNode treeNode_imac_rts_cfg_write;
        


        /// <summary>
        /// Created on demand by Create_LicenseForm and reused for as long as it is not disposed.
        /// </summary>
        private LicenseManagerForm license_manager_form;

        /// <summary>
        /// Set by a click on the scaling box. Only a change the user made, not the index restored
        /// in Config_Load, leads to the restart in display_scaling_comboBox_SelectedIndexChanged.
        /// </summary>
        private bool user_changed_display_scaling;
        private System.Drawing.Font default_form_font;

        // ################################################# //
        // ################  FORM CONSTRUCTORS ############# //
        // ################################################# //
        public MainForm()
        {
            // InitializeComponent must run first, because Constructor reads the status strip, tree
            // view and combo box that it creates.
            InitializeComponent();
            Constructor();            
        }

        /// <summary>
        /// With disposing true, Destructor saves the config and frees the helpers before the
        /// designer components. The finally makes sure base.Dispose(true) still runs if any of that
        /// throws, and the return keeps base.Dispose(false) from running after it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    Destructor();
                    components?.Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }

        /// <summary>
        /// Startup order matters here. Old files are renamed and moved before ConfigFile and
        /// StatusLog are created, status_log exists before Config_Load can fire the scaling
        /// handler, and the tree is built only after the admin flags are settled.
        /// </summary>
        private void Constructor()
        {
            utils = new Utils();
            Startup_Specials();

            //remove existing temp directory for this program if it exists
            Utils util = utils;
            // GetTempPath ends with a separator, so this path names a program folder directly
            // under the user's temp folder, and the whole folder is removed recursively.
            String temp = System.IO.Path.GetTempPath() + @"Priledor\dordaTo\";
            util.Directory_RemoveRecursive(temp);

            //init global struct which is used in various forms
            global_struct = new GlobalStruct();

            //get the version info from the status strip text
            String title = status_strip.Items[0].Text;
            // Item 0 of the status strip is version_label, whose designer text is the version
            // string. It becomes both the version passed to tools and the first status log line.
            global_struct.dordato_version = title;
            version = title;

            default_form_font = this.Font;

            //Setup the status log file object
            status_log = new StatusLog("dordaTo-Main", 200);

            //indicate that there are no launch forms opened yet
            launch_exists = false;

            // Same name as the status log. Config_Load reads from it immediately, and Config_Save
            // writes it back from Destructor.
            cfg_file = new ConfigFile("dordaTo-Main");
            Config_Load();

            String msg;
            msg = "Software Version : " + version;
            status_log.Add(msg);

            // A user who is not an employee is forced out of both admin levels before the tree is
            // built.
            if (!utils.User_IsPriledorEmployee() ){ admin_mode = false; super_admin_mode = false;}

            // Status strip items by index: 1 is admin_label (cleared here, later given the admin
            // text), 2 is debug_label (hidden), 3 is updates_label (cleared).
            status_strip.Items[2].Visible = false;
            status_strip.Items[1].Text = "";
            status_strip.Items[3].Text = "";

            //Set the treeview giving a list of available console tools
            TreeView_Nodes_Create();

            // Starts Thread1_DoWork, which raises ProgressChanged every 500 ms until Destructor
            // cancels it.
            Thread1.RunWorkerAsync();
            VersionInfo_Init();

            // Double buffering is turned on for the form and the tree, and the form is scaled,
            // only once all controls exist.
            utils.Control_DoubleBuffering_Enable(this);
            utils.Control_DoubleBuffering_Enable(treeView);

            utils.AutoScale_Form(this);
            //show in forground
            BringToFront();

            Updates_CheckFor();
        }

        private void Destructor()
        {
            // CancelAsync only sets CancellationPending. The DoWork loop sees it after its current
            // 500 ms sleep and then returns.
            Thread1.CancelAsync();
            System.Threading.Thread.Sleep(50);
            System.Threading.Thread.Yield();
            Thread1?.Dispose();

            // Config_Save must run before cfg_file is disposed, since it writes the form, tree and
            // scaling keys and then saves the file.
            Config_Save();
            cfg_file?.Dispose();

            help_form?.Dispose();

            version_info_form?.Dispose();
            
            global_struct?.Dispose();
            
            utils?.Dispose();
            status_log?.Dispose();
        }

        private void Config_Load()
        {
            // Reads the keys ConfigFile keeps for this form; WriteKeysForm in Config_Save writes
            // the same set back.
            cfg_file.ReadKeysForm(this);

            // A saved selection and expansion can only apply to nodes that exist;
            // TreeView_Nodes_Create runs TreeViewLoad again after building them.
            TreeViewLoad();

            //order here is important since the Callback function is dependent on other code execution
            int idx = cfg_file.ReadKeyInt("cfg_display_scaling_comboBox", 0);
            // A saved index of 6 or more falls back to 0. Setting SelectedIndex raises
            // SelectedIndexChanged, which applies the scaling factor but does not restart, since
            // user_changed_display_scaling is still false at this point.
            idx = idx < display_scaling_comboBox.Items.Count? idx : 0;
            display_scaling_comboBox.SelectedIndex = idx;            
        }

        private void Config_Save()
        {
            cfg_file.WriteKeysForm(this);
            TreeViewSave();

            // The index is stored rather than the text, so Config_Load restores the same position
            // in the list.
            int itmp = display_scaling_comboBox.SelectedIndex;
            cfg_file.WriteKeyInt("cfg_display_scaling_comboBox", itmp); //special

            cfg_file.SaveToFile();
        }

        private void Create_MemTransferForm(GlobalStruct _global_struct)
        {
            // Every Create_ tool method follows this pattern: build the form from the shared
            // global_struct, hook LaunchForm_Closed so the tree unlocks when the form closes, show
            // it modelessly, and remember it as currently_active_form.
            mem_transfer_form = new MemTransferForm(_global_struct);            
            mem_transfer_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            mem_transfer_form.Show();
            currently_active_form = mem_transfer_form;
        }

        private void Create_SlpBuildToolsInstallForm(GlobalStruct _global_struct)
        {
            slp_build_tools_install_form = new SlpBuildToolsInstallForm(_global_struct);
            // The form can already be disposed when its constructor returns. It is then never
            // shown and launch_exists is cleared, so LaunchTool does not lock the tree for a form
            // that will never raise FormClosed.
            if (!slp_build_tools_install_form.IsDisposed)
            {
                
                slp_build_tools_install_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
                slp_build_tools_install_form.Show();
                currently_active_form = slp_build_tools_install_form;
            }
            else
            {
                launch_exists = false;
            }
        }

        private void Create_ImacDiagsL1CommsForm(GlobalStruct _global_struct)
        {
            imac_diags_l1comms_form = new ImacDiagsL1CommsForm(_global_struct);
            imac_diags_l1comms_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            imac_diags_l1comms_form.Show();
            currently_active_form = imac_diags_l1comms_form;
        }

        private void Create_ImacModbusMasterForm(GlobalStruct _global_struct)
        {
            imac_modbus_master_form = new ImacModbusMasterForm(_global_struct);
            imac_modbus_master_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            imac_modbus_master_form.Show();
            currently_active_form = imac_modbus_master_form;
        }

        private void Create_Imac2TripLogForm(GlobalStruct _global_struct)
        {
            imac2_trip_log_form = new Imac2TripLogForm(_global_struct);
            imac2_trip_log_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            imac2_trip_log_form.Show();
            currently_active_form = imac2_trip_log_form;
        }

        private void Create_Imac2MimicKeyForm(GlobalStruct _global_struct)
        {
            imac2_mimic_key_form = new Imac2MimicKeyForm(_global_struct);
            imac2_mimic_key_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            imac2_mimic_key_form.Show();
            currently_active_form = imac2_mimic_key_form;
        }

        private void Create_ImacGm4Form(GlobalStruct _global_struct)
        {
            imac_gm4_form = new ImacGM4Form(_global_struct);
            imac_gm4_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            imac_gm4_form.Show();
            currently_active_form = imac_gm4_form;
        }

        private void Create_ModbusSpotlightForm(GlobalStruct _global_struct)
        {
            modbus_spotlight_form = new ModbusSpotlightForm(_global_struct);
            modbus_spotlight_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            modbus_spotlight_form.Show();
            currently_active_form = modbus_spotlight_form;
        }

        private void Create_OlcsGraphForm(GlobalStruct _global_struct)
        {
            olcs_graph_form = new OlcsGraphForm(_global_struct);
            olcs_graph_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            olcs_graph_form.Show();
            currently_active_form = olcs_graph_form;
        }

        private void Create_SimpleCommsForm(GlobalStruct _global_struct)
        {
            simple_comms_form = new SimpleCommsForm(_global_struct);
            simple_comms_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            simple_comms_form.Show();
            currently_active_form = simple_comms_form;
        }

        private void Create_DieselGuardForm(GlobalStruct _global_struct)
        {
            diesel_guard_form = new DieselGuardForm(_global_struct);
            diesel_guard_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            diesel_guard_form.Show();
            currently_active_form = diesel_guard_form;
        }

        private void Create_SuperAdminUtilsForm(GlobalStruct _global_struct)
        {
            super_admin_utils_form = new SuperAdminUtilsForm(_global_struct);
            super_admin_utils_form.FormClosed += new FormClosedEventHandler(LaunchForm_Closed);
            super_admin_utils_form.Show();
            currently_active_form = super_admin_utils_form;
        }

        private void Create_HelpForm()
        {
            // One help window is kept and reused. A window that was closed is disposed, so a new
            // one is created from the help file name.
            if (help_form == null || help_form.IsDisposed) 
            {
                help_form = new HelpForm("dordaTo-Help.mht");
            }
            // A minimised window is restored first, so that Show and BringToFront actually make it
            // visible.
            if (help_form.WindowState == FormWindowState.Minimized)
            {
                help_form.WindowState = FormWindowState.Normal;
            }
            help_form.Show();
            help_form.BringToFront();
        }

        private void Create_LicenseForm()
        {
            // Same reuse rule as the help form. This method does not show the form;
            // CheckFor_AdminEasterEgg shows it with ShowDialog.
            if (license_manager_form != null)
            {
                if(license_manager_form.IsDisposed == true)
                {
                    license_manager_form = new LicenseManagerForm();
                }
            }
            else
            {
                license_manager_form = new LicenseManagerForm();
            }

            if (license_manager_form.WindowState == FormWindowState.Minimized)
            {
                license_manager_form.WindowState = FormWindowState.Normal;
            }
        }
        
        /// <summary>
        /// Maps the selected node's tag to an action. Utility tags run at once, tool tags open a
        /// form, and any other tag (a branch, a node without a tag, or no selection, all of which
        /// give 0) only shows a hint when interactive is true. The button and the double click pass
        /// true; the scripting methods pass false.
        /// </summary>
        private void LaunchTool(bool interactive)
        {
            bool tmp = true;
            TreeNode node = treeView.SelectedNode;
            int tag = 0;
            if (node != null && node.Tag != null)
            {
                // Convert.ToInt32 turns the boxed int tag back into the tool id set in
                // TreeView_Nodes_Create.
                tag = Convert.ToInt32(node.Tag);
                // TreeViewLoad selects this node again at the next start.
                cfg_file.WriteKeyStr("TreeNodeSelected", node.FullPath);
            }

            //the utilities run straight away and open no tool form, so the tree stays enabled
            if (tag == 6100)
            {
                // The USB-RS232 driver installer ships beside the program under the node's name.
                // It installs a Windows driver, so it is started elevated.
                String installer = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\" + node.Text + ".exe";
                // Process_Run reports failure through its return value. The message box only
                // appears for interactive launches, and the method returns either way without
                // locking the tree.
                if (!Utils.Process_Run(installer, ProcessWaitForExit.NO, ProcessCreateWindow.YES, ProcessUseShell.YES, ProcessElevateToAdmin.YES) && (interactive == tmp))
                {
                    MessageBox.Show("Unable to start the driver installer\r\n" + installer, node.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            if (tag == 6200)
            {
                // The export runs synchronously on the UI thread and shows its own message boxes,
                // even for scripted launches.
                Export_User_Data();
                return;
            }

            // The tool reads its type, name and rights from global_struct in its constructor. The
            // name is the node's path with " - " between the levels, so it also serves as the
            // tool's config and log file name.
            global_struct.tool_type = tag;
            // Example: a leaf "C" under "B" under root "A" has FullPath "A\B\C" with the default
            // separator, which gives "A - B - C".
            global_struct.tool_name_full = (node != null) ? node.FullPath.Replace(treeView.PathSeparator, " - ") : "";
            global_struct.admin_mode = admin_mode;

            // launch_exists is set before the form is created, because
            // Create_SlpBuildToolsInstallForm clears it again when its form is already disposed.
            launch_exists = true;
            // Eight tags, 1101 through 10102 in the first group, all open MemTransferForm, which
            // receives the tag through global_struct.tool_type.
            switch (tag)
            {
                case 1101:
                case 1102:
                case 1202:
                case 1402:
                case 2302:
                case 2402:
                case 5101:
                case 10102: Create_MemTransferForm(global_struct); break;
                case 1109:  Create_SlpBuildToolsInstallForm(global_struct); break;
                case 1805:  Create_ImacDiagsL1CommsForm(global_struct); break;
                case 1806:  Create_ImacModbusMasterForm(global_struct); break;
                case 2100:  Create_Imac2TripLogForm(global_struct); break;
                case 2200:  Create_Imac2MimicKeyForm(global_struct); break;
                case 7100:  Create_ModbusSpotlightForm(global_struct); break;
                case 8100:  Create_OlcsGraphForm(global_struct); break;
                case 8200:  Create_SimpleCommsForm(global_struct); break;
                case 8300:  Create_ImacGm4Form(global_struct); break;
                case 8400:  Create_SuperAdminUtilsForm(global_struct); break;
                case 9100:  Create_DieselGuardForm(global_struct); break;
                default:
                    //a branch of the tree, or nothing selected
                    launch_exists = false;
                    if (interactive == tmp)
                    {
                        MessageBox.Show("Please select a tool from the list", "Launch", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    break;
            }

            // One tool at a time: LaunchForm_Closed undoes this when the tool closes.
            if (launch_exists == tmp)
            {
                // While a tool runs, the tree, the launch button and the scaling box are disabled.
                // MainForm_FormClosing takes the disabled launch button as its sign that a tool is
                // active.
                treeView.Enabled = false;
                launch_button.Enabled = false;
                launch_button.Text = "Tool active";
                display_scaling_comboBox.Enabled = false;
            }
        }

        private void TreeViewAfterExpand(string root_path_of_expansion)
        {
            // FullPath uses the tree's default backslash separator, so cutting at the first
            // backslash leaves the root's text; for example "A\B" becomes "A". Every other root is
            // then collapsed, so only one top-level branch is open at a time.
            int char_idx = root_path_of_expansion.IndexOf('\\');
            if (char_idx != -1)
            {
                root_path_of_expansion = root_path_of_expansion.Remove(char_idx);
            }
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                if (root_path_of_expansion.CompareTo(treeView.Nodes[i].FullPath) != 0)
                {
                    treeView.Nodes[i].Collapse();
                }
            }
        }
        private void TreeViewSave()
        {
            bool tmp = true;

            // Old entries are removed first, so a root that was open last time but is closed now
            // leaves no key behind.
            cfg_file.RemoveAllKeysContaining("TreeNode - ");
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                // Only root nodes are saved, each with the value "IsExpanded"; TreeViewLoad treats
                // any non-empty value as expanded.
                if (treeView.Nodes[i].IsExpanded == tmp)
                {
                    cfg_file.WriteKeyStr("TreeNode - " + treeView.Nodes[i].FullPath, "IsExpanded");
                }
            }
        }
        private void TreeViewLoad()
        {
            for (int i = 0; i < treeView.Nodes.Count; i++)
            {
                String id;
                // A root is selected again when its path equals the path LaunchTool last stored.
                id = cfg_file.ReadKeyStr("TreeNodeSelected", "");
                if (treeView.Nodes[i].FullPath == id)
                {
                    treeView.SelectedNode = treeView.Nodes[i]; //special
                }

                String cnvt = "";
                // Only an expanded root is searched further. A saved selection below a root that
                // was closed at exit is therefore not restored.
                if (cfg_file.ReadKeyStr("TreeNode - " + treeView.Nodes[i].FullPath, cnvt) != "")
                {
                    treeView.Nodes[i].Expand();
                    TreeNodeCollection nodes = treeView.Nodes; //special
                    TreeViewLoadExpandedStatus(nodes[i]);
                }
            }
        }
        /// <summary>
        /// Walks every descendant of a restored root depth first. It expands each node that has a
        /// saved key and selects the node whose path matches the stored selection.
        /// </summary>
        private void TreeViewLoadExpandedStatus(TreeNode node)
        {
            foreach (TreeNode child_node in node.Nodes)
            {
                String id;
                String cnvt = "";
                if (cfg_file.ReadKeyStr("TreeNode - " + child_node.FullPath, cnvt) != "")
                {
                    child_node.Expand();
                }
                id = cfg_file.ReadKeyStr("TreeNodeSelected", "");
                if (child_node.FullPath == id)
                {
                    treeView.SelectedNode = child_node;
                }
                TreeViewLoadExpandedStatus(child_node);
            }
        }
        
        /// <summary>
        /// Builds the whole tree from scratch, so it runs again whenever the admin level changes.
        /// TreeViewLoad then restores the saved selection and expanded roots by path, which works
        /// because nodes keep the same text at every level.
        /// </summary>
        private void TreeView_Nodes_Create()
        {
            bool tmp = true;
            //set icons for the console treeview and clear the treeview
            treeView.Nodes.Clear();
            
            
            treeNode_imac_slp_rd = new TreeNode("Read " + " (iMAC -" + "\u203A" + " to hex file)");
            treeNode_imac_slp_wr = new TreeNode("Write" + " (Hex file -" + "\u203A" + " to iMAC)");
            treeNode_imac_slp_install = new TreeNode("Install SLP Build tools");

            // The installer node (tag 1109) is created either way but only offered in admin mode.
            if (admin_mode == tmp) {
                TreeNode[] tmpArrayNode = new TreeNode[] { treeNode_imac_slp_rd, treeNode_imac_slp_wr, treeNode_imac_slp_install };
                treeNode_imac_slp = new TreeNode("SLP Code", tmpArrayNode);
            } else
            {
                TreeNode[] tmpArrayNode = new TreeNode[] { treeNode_imac_slp_rd, treeNode_imac_slp_wr };
                treeNode_imac_slp = new TreeNode("SLP Code", tmpArrayNode);
            }

            //Operating System Code - Write
            treeNode_imac_os_wr = new TreeNode("Write" + " (Hex file -" + "\u203A" + " to iMAC"+")");
            TreeNode[] tmpArrayNode2 = new TreeNode[] { treeNode_imac_os_wr };
            treeNode_imac_os = new TreeNode("Operating System Code", tmpArrayNode2);

            //Read is handled by the Module Manager
            treeNode_imac_mod_fw_pim = new TreeNode("Write" + " (Binary file -" + "\u203A" + " to PIM" + ")");
            TreeNode[] tmp_ArrayNode5 = new TreeNode[] { treeNode_imac_mod_fw_pim };
            treeNode_imac_mod_fw = new TreeNode("Module Firmware", tmp_ArrayNode5);

            treeNode_imac_diag_cfg_l1 = new TreeNode("L1 Communications");
            treeNode_imac_diag_cfg_modbus = new TreeNode("Modbus Master");

            TreeNode[] tmpArrayNode4 = new TreeNode[] { treeNode_imac_diag_cfg_l1, treeNode_imac_diag_cfg_modbus };
            treeNode_imac_diag_cfg = new TreeNode("Diagnose and Configure", tmpArrayNode4);



            
            

            //track iMAC2 treenodes
            treeNode_imac2 = new TreeNode("iMAC2");
            treeNode_imac2_trip_log_analyser = new TreeNode("Trip Log Analyser");
            treeNode_imac2_mimic_key_shuttle = new TreeNode("Mimic Key Shuttle");
            treeNode_imac2_logger_code = new TreeNode("Logger Code");
            treeNode_imac2_logger_code_wr = new TreeNode("Write" + " (Zip file -" + "\u203A" + " to iMAC2" + ")");
            treeNode_imac2_website_code = new TreeNode("Website Code");
            treeNode_imac2_website_code_wr = new TreeNode("Write" + " (Zip file -" + "\u203A" + " to iMAC2" + ")");

            //add writable options to the main treenodes
            treeNode_imac2_website_code.Nodes.Add(treeNode_imac2_website_code_wr);
            treeNode_imac2_logger_code.Nodes.Add(treeNode_imac2_logger_code_wr);

            //nodes that are only for admin users
            if (admin_mode == tmp)
            {
                // Tags 2100 and 2200 are only listed in admin mode. The two code branches below
                // them are always listed.
                treeNode_imac2.Nodes.Add(treeNode_imac2_trip_log_analyser);
                treeNode_imac2.Nodes.Add(treeNode_imac2_mimic_key_shuttle);
            }
            treeNode_imac2.Nodes.Add(treeNode_imac2_website_code);
            treeNode_imac2.Nodes.Add(treeNode_imac2_logger_code);
            

            //Remote Tripping Station - Write
            treeNode_imac_rts_cfg_write = new TreeNode("Write" + " (Config file -" + "\u203A" + " to iMAC" + ")");
            TreeNode[] tmp_ArrayNode7 = new TreeNode[] { treeNode_imac_rts_cfg_write };
            treeNode_imac_rts = new TreeNode("Remote Tripping Station", tmp_ArrayNode7);
            



            //one level up in the treeview
            TreeNode imac_node = new TreeNode("iMAC");
            treeNode_imac = imac_node;
            TreeNode tmpreeNode = imac_node;
            tmpreeNode.Nodes.Add(treeNode_imac_slp);
            tmpreeNode.Nodes.Add(treeNode_imac_os);
            tmpreeNode.Nodes.Add(treeNode_imac_mod_fw);

            tmpreeNode.Nodes.Add(treeNode_imac_rts);

            //hide for non admin users
            if (admin_mode == tmp)
            {
                // The diagnose and configure branch (tags 1800 to 1806) only appears in admin
                // mode.
                tmpreeNode.Nodes.Add(treeNode_imac_diag_cfg);
            }

            // The 2000 branch is nested under the 1000 root rather than added as a root of its
            // own.
            tmpreeNode.Nodes.Add(treeNode_imac2);

            //VCOM
            treeNode_vcom_msg_rd = new TreeNode("Read (save to vmb file)");
            treeNode_vcom_msg_wr = new TreeNode("Write (from vmb file)");
            TreeNode[] tmpArrayNode5A = new TreeNode[] { treeNode_vcom_msg_rd, treeNode_vcom_msg_wr };
            treeNode_vcom_msg = new TreeNode("Message bank", tmpArrayNode5A);

            //V-COM - Voicecom IVR
            TreeNode[] tmpArrayNode6A = new TreeNode[] { treeNode_vcom_msg };
            treeNode_vcom = new TreeNode("Voicecom", tmpArrayNode6A);

            //DCS
            treeNode_dcs_allcfg_wr = new TreeNode("Write (from csv file)");
            TreeNode[] tmpArrayNode7B = new TreeNode[] { treeNode_dcs_allcfg_wr };
            treeNode_dcs_allcfg = new TreeNode("All Configuration", tmpArrayNode7B);

            TreeNode[] tmpArrayNode8B = new TreeNode[] { treeNode_dcs_allcfg };
            treeNode_dcs = new TreeNode("DCS", tmpArrayNode8B);
            
            

            //ISUPS
            treeNode_isups_v1 = new TreeNode("V1 - Read All Data");
            TreeNode[] tmpArrayNode9B = new TreeNode[] { treeNode_isups_v1 };
            treeNode_isups = new TreeNode("ISUPS", tmpArrayNode9B);

            //Utils TreeNodes
            treeNode_utils_ftdi_driver = new TreeNode("180109 Priledor USB-RS232 Driver");
            treeNode_utils_export_user_data = new TreeNode("Export dordaTo Config and Diagnostic Logs");
            TreeNode[] utilsAr = new TreeNode[] { treeNode_utils_ftdi_driver, treeNode_utils_export_user_data };
            treeNode_utils = new TreeNode("Utilities", utilsAr);

            //General TreeNodes
            treeNode_general_modbus_spotlight = new TreeNode("Modbus Spotlight");
            TreeNode[] generalAr = new TreeNode[] { treeNode_general_modbus_spotlight };
            treeNode_general = new TreeNode("General", generalAr);

            //Engineering TreeNodes
            treeNode_engineering_olcs_graphs = new TreeNode("OLCS Graph");
            treeNode_engineering_simple_comms = new TreeNode("Simple Comms");
            treeNode_engineering_gm4 = new TreeNode("GM4 Manager");
            treeNode_super_admin_utils = new TreeNode("Super Admin Utils");
            TreeNode[] engineeringAr = new TreeNode[] { treeNode_engineering_olcs_graphs, treeNode_engineering_simple_comms, treeNode_engineering_gm4, treeNode_super_admin_utils };
            treeNode_engineering = new TreeNode("Engineering", engineeringAr);

            treeNode_diesel_guard = new TreeNode("Diesel Guard");
            TreeNode[] enviroAr = new TreeNode[] { treeNode_diesel_guard };
            treeNode_enviro_monitoring = new TreeNode("Environmental Monitoring", enviroAr);

            //set the tags used to identify each tool

            treeNode_imac.Tag = 1000;
            treeNode_imac_slp.Tag = 1100;
            treeNode_imac_slp_rd.Tag = 1101;
            treeNode_imac_slp_wr.Tag = 1102;
            treeNode_imac_slp_install.Tag = 1109;
            treeNode_imac_os.Tag = 1200;
            treeNode_imac_os_wr.Tag = 1202;
            treeNode_imac_mod_fw.Tag = 1400;
            treeNode_imac_mod_fw_pim.Tag = 1402;

            treeNode_imac_rts.Tag = 10000;
            treeNode_imac_rts_cfg_write.Tag = 10102;

            treeNode_imac_diag_cfg.Tag = 1800;
            treeNode_imac_diag_cfg_l1.Tag = 1805;
            treeNode_imac_diag_cfg_modbus.Tag = 1806;

            treeNode_imac2.Tag = 2000;
            treeNode_imac2_trip_log_analyser.Tag = 2100;
            treeNode_imac2_mimic_key_shuttle.Tag = 2200;
            treeNode_imac2_logger_code.Tag = 2400;
            treeNode_imac2_logger_code_wr.Tag = 2402;
            treeNode_imac2_website_code.Tag = 2300;
            treeNode_imac2_website_code_wr.Tag = 2302;

            treeNode_vcom.Tag = 3000;
            treeNode_vcom_msg.Tag = 3100;
            treeNode_vcom_msg_rd.Tag = 3101;
            treeNode_vcom_msg_wr.Tag = 3102;

            //DCS
            treeNode_dcs.Tag = 4000;
            treeNode_dcs_allcfg.Tag = 4100;
            treeNode_dcs_allcfg_wr.Tag = 4102;

            //ISUPS
            treeNode_isups.Tag = 5000;
            treeNode_isups_v1.Tag = 5101;

            //Utils
            treeNode_utils.Tag = 6000;
            treeNode_utils_ftdi_driver.Tag = 6100;
            treeNode_utils_export_user_data.Tag = 6200;

            //general
            treeNode_general.Tag = 7000;
            treeNode_general_modbus_spotlight.Tag = 7100;

            //Engineering
            treeNode_engineering.Tag = 8000;
            treeNode_engineering_olcs_graphs.Tag = 8100;
            treeNode_engineering_simple_comms.Tag = 8200;
            treeNode_engineering_gm4.Tag = 8300;
            treeNode_super_admin_utils.Tag = 8400;

            //Environmental Monitoring
            treeNode_enviro_monitoring.Tag = 9000;
            treeNode_diesel_guard.Tag = 9100;

            
            // Root sets by level: the basic set is 1000, 9000 and 6000; admin adds 5000; super
            // admin also adds 7000 and 8000.
            if (super_admin_mode == tmp) {
                treeView.Nodes.AddRange(new TreeNode[] { treeNode_imac, treeNode_enviro_monitoring, treeNode_isups, treeNode_utils, treeNode_general, treeNode_engineering });
            }
            else if (admin_mode == tmp){
                treeView.Nodes.AddRange(new TreeNode[] { treeNode_imac, treeNode_enviro_monitoring, treeNode_isups, treeNode_utils });
            }
            else {
                treeView.Nodes.AddRange(new TreeNode[] { treeNode_imac, treeNode_enviro_monitoring, treeNode_utils });
            }
            
            TreeViewLoad();
        }

        /// <summary>
        /// Pre-order depth-first walk: each node is added before its children, so the list follows
        /// the order shown in the tree.
        /// </summary>
        private void Traverse_TreeNode(TreeNodeCollection nodes, System.Collections.Generic.List<System.Windows.Forms.TreeNode> result)
        {
            foreach (System.Windows.Forms.TreeNode aNode in nodes)
            {
                result.Add(aNode);
                Traverse_TreeNode(aNode.Nodes, result);
            }
        }

        private System.Collections.Generic.List<System.Windows.Forms.TreeNode> TreeView_AllNodes_GetList()
        {
            System.Collections.Generic.List<System.Windows.Forms.TreeNode> result = new System.Collections.Generic.List<System.Windows.Forms.TreeNode>();
            Traverse_TreeNode(treeView.Nodes,result);
            return result;
        }

        /// <summary>
        /// Reached through the Resize event. Only Minimized and Normal are passed on to the open
        /// tool form; other states leave it as it is.
        /// </summary>
        private void Form_WindowState_Changed()
        {
            if (launch_exists)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    currently_active_form.WindowState = FormWindowState.Minimized;

                }
                if (this.WindowState == FormWindowState.Normal)
                {
                    currently_active_form.WindowState = FormWindowState.Normal;
                }
            }
        }

        /// <summary>
        /// Acts only while no tool is open. A user who is not an employee gets a warning. For an
        /// employee, holding Shift opens the license dialog and admin_mode follows IsLicensed. The
        /// tree is rebuilt either way, so a click without Shift leaves the level unchanged.
        /// </summary>
        private void CheckFor_AdminEasterEgg()
        {
            bool tmp = true;
            if (launch_exists != tmp)
            {
                if (!utils.User_IsPriledorEmployee())
                {
                    MessageBox.Show("Admin tools are only available for Priledor Employees", "Security Limit", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        Create_LicenseForm();
                        // ShowDialog blocks until the dialog closes, so IsLicensed is read after
                        // the user's choice.
                        license_manager_form.ShowDialog();
                        if (license_manager_form.IsLicensed())
                        {
                            admin_mode = true;
                            status_strip.Items[1].Text = "(Admin)";
                        }
                        else
                        {
                            admin_mode = false;
                            status_strip.Items[1].Text = "";
                        }
                    }
                    TreeView_Nodes_Create();
                }
            }
        }

        /// <summary>
        /// Called right after CheckFor_AdminEasterEgg in the same click, so one click with Shift
        /// and S held can license admin mode and then enter super admin. The S key is tested at the
        /// moment of the click.
        /// </summary>
        private void CheckFor_SuperAdminMode()
        {
            bool tmp = true;
            if (launch_exists != tmp)
            {
                if ( admin_mode == tmp )
                {
                    if ( utils.Keyboard_IsKeyDown(System.Windows.Input.Key.S ))
                    {
                        super_admin_mode = true;
                        TreeView_Nodes_Create();
                        status_strip.Items[1].Text = "(Super Admin)";
                    }
                }
            }
        }

        private void Startup_Specials()
        {
            // Renaming runs before moving, so files reach the new folder with their new
            // extensions.
            StartupSpecial_ConfigAndStatusLogFilenamesFix();
            StartupSpecial_MoveAwayFromMyDocuments();
        }

        /// <summary>
        /// Older versions kept config files as "name.ini" and log files as "name.txt". ConfigFile
        /// now opens "name.cfg" and the export collects "*.log", so those files get the new
        /// extension, both in My Documents (where the older versions kept them) and in the folders
        /// used now. A file whose new name is already taken is left as it is.
        /// </summary>
        private void StartupSpecial_ConfigAndStatusLogFilenamesFix()
        {
            // Both roots are processed, so files already moved to LocalApplicationData by an
            // earlier run are renamed too.
            String[] app_roots = {
                $@"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\Priledor\dordaTo\",
                $@"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\Priledor\dordaTo\" };
            //folder, old file names, new extension
            String[,] renames = { { @"Config\", "*.ini", "cfg" }, { @"DebugLogs\", "*.txt", "log" } };

            foreach (String app_root in app_roots)
            {
                // Each row is folder, search pattern and new extension; for example "x.ini" in
                // Config\ becomes "x.cfg", and ChangeExtension adds the missing dot.
                for (int i = 0; i < renames.GetLength(0); i++)
                {
                    String path = app_root + renames[i, 0];
                    foreach (String old_filename in Utils_File.Filename_GetList(path, renames[i, 1], FileKeepPath.NO, FileKeepExt.YES))
                    {
                        String new_filename = System.IO.Path.ChangeExtension(old_filename, renames[i, 2]);
                        // A taken name blocks the rename, so an existing new-style file is never
                        // overwritten and the old file stays beside it.
                        if (!Utils_File.Filename_Exists(path + new_filename))
                        {
                            Utils_File.File_Rename(path, old_filename, new_filename);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Older versions kept the Config and DebugLogs folders in My Documents\Priledor\dordaTo\.
        /// Their files move to the same folders under %LOCALAPPDATA%\Priledor\dordaTo\, where
        /// ConfigFile and DebugLogFile look now. A file already there is kept and the old one left
        /// where it is. Emptied old folders are removed.
        /// </summary>
        private void StartupSpecial_MoveAwayFromMyDocuments()
        {
            String old_root = $@"{Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)}\Priledor\dordaTo\";
            String new_root = $@"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\Priledor\dordaTo\";
            String[] folders = { @"Config\", @"DebugLogs\" };

            foreach (String folder in folders)
            {
                // FileKeepPath.NO yields bare names, so the same name can be joined to both the
                // old and the new folder.
                foreach (String filename in Utils_File.Filename_GetList(old_root + folder, "*", FileKeepPath.NO, FileKeepExt.YES))
                {
                    if (!Utils_File.Filename_Exists(new_root + folder + filename))
                    {
                        // The target folder is only created when a file actually moves.
                        Utils_File.Directory_Create(new_root + folder);
                        System.IO.File.Move(old_root + folder + filename, new_root + folder + filename);
                    }
                }
                // Directory.Delete without recursion only removes an empty folder. The check for
                // no entries keeps a folder that still holds files left in place because of a
                // clash.
                if (Directory.Exists(old_root + folder) && Directory.GetFileSystemEntries(old_root + folder).Length == 0)
                {
                    Directory.Delete(old_root + folder);
                }
            }
            // The old root is removed only once both folders are gone and nothing else is left in
            // it.
            if (Directory.Exists(old_root) && Directory.GetFileSystemEntries(old_root).Length == 0)
            {
                Directory.Delete(old_root);
            }
        }

        private void VersionInfo_Init()
        {
            // One line per entry: a version header, section headings, change lines starting with
            // "-", and an empty string between versions, newest first.
            string[] changes = {
"v6.40",
"DIESELGUARD","-Major revamp and added all used features","",
"v6.30","Improved support for Windows 11","",
"v6.10","IMAC MODULE FIRMWARE","-Added PIM Firmware Update tool","UTILITIES","-Added dordaTo Config and Logs export","",
"v6.00","IMAC MODBUS MASTER","-Added GG2 subtypes 13 thru 19","-Added PIM subtypes 2 thru 7","",
"v5.50","IMAC2","-Added iMAC2 Website and Logger Code Updater","",
"v5.21","IMAC2","-Added Mimic Key Shuttle for the iMAC2 Webserver Controller Mimic","",
"v5.13","IMAC MODBUS MASTER","-Added Simple status column (coloured dots for online/clash etc)","-Optimised parameter writes (only address changes wait for bus cycle)","",
"v5.12","IMAC MODBUS MASTER","-Added support for the PIM modules","-Added support for the DO4-4 module" };

            // Built once here. version_info_button_Click and Debug_Spawn_All show it with
            // Gui_Show, and Destructor disposes it.
            version_info_form = new TextForm("dordaTo Version Information", changes, null, 500);
        }
        
        /// <summary>
        /// Reached from LaunchTool for tag 6200. Gathers recent logs and all config files from
        /// LocalApplicationData into one zip on the desktop. A topmost, disabled wait window stays
        /// up until the zip is saved.
        /// </summary>
        private void Export_User_Data()
        {
            String MsgboxCaption = "Export";
            String msg = "Your dordaTo Config and Diagnostic Logs (last 30 days) will be exported to a zip file on your desktop";
            msg = msg + "\r\n\r\nThis may take a minute";

            MessageBox.Show(msg, MsgboxCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);

            //gui setup
            TableForm tableForm = new TableForm("Zipping Data....");
            tableForm.Gui_CentreOnScreen();
            tableForm.Textbox_Header_Set("....Please Wait....\r\nThis may take a few minutes");
            tableForm.Form_TopMost(true);
            tableForm.Gui_Enabled(false);
            tableForm.Gui_Show();

            //create a zip filename
            String zipname = $"dordaTo_CfgAndLogs__{Utils.DateTime_GetCurrent("yyyy_MM_dd__HH_mm_ss")}.zip";

            //init zip file
            Ionic.Zip.ZipFile zip = Utils_File.Zip_Create();

            //add files and directories to the zip file
            System.Collections.Generic.List<String> file_list = new System.Collections.Generic.List<String>();
            //DebugLogs
            foreach (String date_str in Utils.DateTime_GetPast_X_Dates_AsStringList(DateTime.Today.AddDays(-29), DateTime.Today, "yyyy_MM_dd"))
            {
                // Log files are matched by the date at the start of their name. For each date from
                // 29 days ago to today, the pattern is that date in yyyy_MM_dd form followed by
                // "*.log". Each file can match only one date prefix.
                String[] log_list = Utils_File.Filename_GetList($@"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\Priledor\dordaTo\" + @"DebugLogs\", date_str + "*.log", FileKeepPath.YES, 0);
                for (int i = 0; i < log_list.Length;i++)
                {
                    file_list.Add(log_list[i]);
                }                
            }
            //Config
            String[] config_list = Utils_File.Filename_GetList($@"{Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)}\Priledor\dordaTo\" + @"Config\", "*.cfg", FileKeepPath.YES, 0);
            // All *.cfg files are taken regardless of age. FileKeepPath.YES gives full paths,
            // which AddFiles needs.
            for (int i = 0; i < config_list.Length; i++)
            {
                file_list.Add(config_list[i]);
            }

            //zip the files
            zip.AddFiles(file_list);
            // The Desktop folder may not exist (a Linux home often has none)
            Utils_File.Directory_Create(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // The zip name carries the time to the second, so repeated exports do not overwrite
            // each other.
            Utils_File.Zip_Save(zip, $@"{Environment.GetFolderPath(Environment.SpecialFolder.Desktop)}\" + zipname);
            // The wait window closes only after the zip has been written.
            tableForm.Dispose();

            msg = "Your dordaTo Config and Logs have been exported";
            // The count is the number of files handed to the zip.
            msg += "\r\n(" + file_list.Count + " files were zipped)";
            msg += $"\r\n\r\nLocation: Your Desktop";
            msg += $"\r\n\r\nFilename: " + zipname;


            MessageBox.Show(msg, "Export Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);

            return;
        }

        private void DisplayScalingUpdate()
        {
            //switch to font scaling to prevent the forms being stretched weirdly
            //windows has a ClientSize bug with whole number scaling
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

            //used the selected form index to force a whole number scaling
            float factor = (display_scaling_comboBox.SelectedIndex) / 10f;
            // Example: index 3 (130%) gives 0.3 - 0.05 = 0.25, then 1.25. Index 0 gives -0.05,
            // clamped to 0, so 1.0. Index 5 gives 1.45.
            factor -= 0.05f;
            factor = factor < 0f ? 0f : factor;
            factor += 1f;

            //set the new scaling factor
            UserInfo userInfo = new UserInfo();
            // Passed to UserInfo. When the user picked the value, the combo box handler then
            // restarts the application.
            userInfo.Set_AutoScale_Factor(factor);
        }

        // SuperAdminUtilsForm's "Unit Tests" button runs this, and shows the combined result.
        public static bool Debug_Unit_Tests()
        {
            bool tmp = true;

            //store the results of the unit tests
            bool results = tmp;
            // Each test is called before "&& results", so every test still runs after an earlier
            // failure; results can only go from true to false.
            results = Utils.Debug_Unit_Tests() && results;
            results = ImacUtils.Debug_Unit_Tests() && results;
            results = XModemMaster.Debug_Unit_Tests() && results;
            // The window classes are tested on new instances built with the constructor arguments
            // shown.
            results = new Ave_Window(30).Debug_Unit_Tests() && results;
            results = new MinMax_Window(30).Debug_Unit_Tests() && results;
            results = new Rate_Of_Change(30, 30, 1000).Debug_Unit_Tests() && results;
            results = DieselGuardForm.Debug_Unit_Tests() && results;

            if (results == false)
            {
                MessageBox.Show("!!! ONE OR MORE UNIT TESTS FAILED !!!");
            }
            return results;
        }

        private void Updates_CheckFor()
        {
        }

        // ################################################# //
        // ################## DESIGNER LAYOUT ############## //
        // ################################################# //
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.status_strip = new System.Windows.Forms.StatusStrip();
            this.version_label = new System.Windows.Forms.ToolStripStatusLabel();
            this.admin_label = new System.Windows.Forms.ToolStripStatusLabel();
            this.debug_label = new System.Windows.Forms.ToolStripStatusLabel();
            this.updates_label = new System.Windows.Forms.ToolStripStatusLabel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.launch_button = new System.Windows.Forms.Button();
            this.version_info_button = new System.Windows.Forms.Button();
            this.Thread1 = new System.ComponentModel.BackgroundWorker();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.docs_button = new System.Windows.Forms.Button();
            this.imac_help_button = new System.Windows.Forms.Button();
            this.licensee_label = new System.Windows.Forms.Label();
            this.license_pictureBox = new System.Windows.Forms.PictureBox();
            this.display_scaling_comboBox = new System.Windows.Forms.ComboBox();
            this.display_scaling_label = new System.Windows.Forms.Label();
            this.testform_button = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.status_strip.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.license_pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // status_strip
            // 
            this.status_strip.AllowMerge = false;
            this.status_strip.AutoSize = false;
            this.status_strip.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.status_strip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.status_strip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.version_label,
            this.admin_label,
            this.debug_label,
            this.updates_label});
            this.status_strip.Location = new System.Drawing.Point(0, 357);
            this.status_strip.Name = "status_strip";
            this.status_strip.Size = new System.Drawing.Size(284, 24);
            this.status_strip.SizingGrip = false;
            this.status_strip.TabIndex = 4;
            this.status_strip.Text = "statusStrip";
            // 
            // version_label
            // 
            this.version_label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.version_label.Name = "version_label";
            this.version_label.Size = new System.Drawing.Size(34, 19);
            this.version_label.Text = "v6.40";
            this.version_label.Click += new System.EventHandler(this.version_label_Click);
            // 
            // admin_label
            // 
            this.admin_label.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.admin_label.Name = "admin_label";
            this.admin_label.Size = new System.Drawing.Size(47, 19);
            this.admin_label.Text = "Admin";
            // 
            // debug_label
            // 
            this.debug_label.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.debug_label.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.debug_label.Name = "debug_label";
            this.debug_label.Size = new System.Drawing.Size(72, 19);
            this.debug_label.Text = "Debug Msg";
            // 
            // updates_label
            // 
            this.updates_label.Name = "updates_label";
            this.updates_label.Size = new System.Drawing.Size(50, 19);
            this.updates_label.Text = "Updates";
            // 
            // treeView
            // 
            this.tableLayoutPanel.SetColumnSpan(this.treeView, 4);
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.HideSelection = false;
            this.treeView.Location = new System.Drawing.Point(3, 3);
            this.treeView.Name = "treeView";
            this.treeView.Size = new System.Drawing.Size(278, 291);
            this.treeView.TabIndex = 3;
            this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
            this.treeView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDoubleClick);
            // 
            // launch_button
            // 
            this.tableLayoutPanel.SetColumnSpan(this.launch_button, 2);
            this.launch_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.launch_button.Location = new System.Drawing.Point(3, 300);
            this.launch_button.Name = "launch_button";
            this.launch_button.Size = new System.Drawing.Size(141, 24);
            this.launch_button.TabIndex = 2;
            this.launch_button.Text = "Launch selected tool";
            this.launch_button.UseVisualStyleBackColor = true;
            this.launch_button.Click += new System.EventHandler(this.launch_button_Click);
            this.launch_button.MouseDown += new System.Windows.Forms.MouseEventHandler(this.launch_button_MouseDown);
            // 
            // version_info_button
            // 
            this.version_info_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.version_info_button.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.version_info_button.Location = new System.Drawing.Point(3, 330);
            this.version_info_button.Name = "version_info_button";
            this.version_info_button.Size = new System.Drawing.Size(78, 24);
            this.version_info_button.TabIndex = 2;
            this.version_info_button.Text = "Version Info";
            this.version_info_button.UseVisualStyleBackColor = true;
            this.version_info_button.Click += new System.EventHandler(this.version_info_button_Click);
            // 
            // Thread1
            // 
            this.Thread1.WorkerReportsProgress = true;
            this.Thread1.WorkerSupportsCancellation = true;
            this.Thread1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Thread1_DoWork);
            this.Thread1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.Thread1_ProgressChanged);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel.ColumnCount = 4;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 74F));
            this.tableLayoutPanel.Controls.Add(this.docs_button, 3, 2);
            this.tableLayoutPanel.Controls.Add(this.imac_help_button, 2, 2);
            this.tableLayoutPanel.Controls.Add(this.version_info_button, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.treeView, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.launch_button, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.licensee_label, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.license_pictureBox, 3, 1);
            this.tableLayoutPanel.Controls.Add(this.display_scaling_comboBox, 3, 3);
            this.tableLayoutPanel.Controls.Add(this.display_scaling_label, 2, 3);
            this.tableLayoutPanel.Controls.Add(this.testform_button, 1, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(284, 357);
            this.tableLayoutPanel.TabIndex = 9;
            // 
            // docs_button
            // 
            this.docs_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.docs_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.docs_button.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.docs_button.Location = new System.Drawing.Point(213, 300);
            this.docs_button.Name = "docs_button";
            this.docs_button.Size = new System.Drawing.Size(68, 24);
            this.docs_button.TabIndex = 10;
            this.docs_button.Text = "Docs";
            this.toolTip.SetToolTip(this.docs_button, "This will open the Product Portal in your web browser");
            this.docs_button.UseVisualStyleBackColor = true;
            this.docs_button.Click += new System.EventHandler(this.docs_button_Click);
            // 
            // imac_help_button
            // 
            this.imac_help_button.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.imac_help_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imac_help_button.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.imac_help_button.Location = new System.Drawing.Point(150, 300);
            this.imac_help_button.Name = "imac_help_button";
            this.imac_help_button.Size = new System.Drawing.Size(57, 24);
            this.imac_help_button.TabIndex = 7;
            this.imac_help_button.Text = "Help";
            this.imac_help_button.UseVisualStyleBackColor = true;
            this.imac_help_button.Click += new System.EventHandler(this.imac_help_button_Click);
            // 
            // licensee_label
            // 
            this.tableLayoutPanel.SetColumnSpan(this.licensee_label, 3);
            this.licensee_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.licensee_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.licensee_label.ForeColor = System.Drawing.SystemColors.ControlText;
            this.licensee_label.Location = new System.Drawing.Point(3, 297);
            this.licensee_label.Name = "licensee_label";
            this.licensee_label.Size = new System.Drawing.Size(204, 1);
            this.licensee_label.TabIndex = 4;
            this.licensee_label.Text = "licensee_label";
            this.licensee_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // license_pictureBox
            // 
            this.license_pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.license_pictureBox.Location = new System.Drawing.Point(211, 298);
            this.license_pictureBox.Margin = new System.Windows.Forms.Padding(1, 1, 5, 1);
            this.license_pictureBox.Name = "license_pictureBox";
            this.license_pictureBox.Size = new System.Drawing.Size(68, 1);
            this.license_pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.license_pictureBox.TabIndex = 5;
            this.license_pictureBox.TabStop = false;
            this.toolTip.SetToolTip(this.license_pictureBox, "Click here to manage your license");
            // 
            // display_scaling_comboBox
            // 
            this.display_scaling_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.display_scaling_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.display_scaling_comboBox.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.display_scaling_comboBox.FormattingEnabled = true;
            this.display_scaling_comboBox.ItemHeight = 13;
            this.display_scaling_comboBox.Items.AddRange(new object[] {
            "100%",
            "110%",
            "120%",
            "130%",
            "140%",
            "150%"});
            this.display_scaling_comboBox.Location = new System.Drawing.Point(213, 331);
            this.display_scaling_comboBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.display_scaling_comboBox.Name = "display_scaling_comboBox";
            this.display_scaling_comboBox.Size = new System.Drawing.Size(68, 21);
            this.display_scaling_comboBox.TabIndex = 9;
            this.toolTip.SetToolTip(this.display_scaling_comboBox, "Beta feature, not fully tested");
            this.display_scaling_comboBox.SelectedIndexChanged += new System.EventHandler(this.display_scaling_comboBox_SelectedIndexChanged);
            this.display_scaling_comboBox.Click += new System.EventHandler(this.display_scaling_comboBox_Click);
            // 
            // display_scaling_label
            // 
            this.display_scaling_label.AutoSize = true;
            this.display_scaling_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.display_scaling_label.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.display_scaling_label.Location = new System.Drawing.Point(151, 331);
            this.display_scaling_label.Margin = new System.Windows.Forms.Padding(4, 4, 0, 4);
            this.display_scaling_label.Name = "display_scaling_label";
            this.display_scaling_label.Size = new System.Drawing.Size(59, 22);
            this.display_scaling_label.TabIndex = 11;
            this.display_scaling_label.Text = "Scaling";
            this.display_scaling_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // testform_button
            // 
            this.testform_button.Dock = System.Windows.Forms.DockStyle.Fill;
            this.testform_button.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.testform_button.Location = new System.Drawing.Point(87, 330);
            this.testform_button.Name = "testform_button";
            this.testform_button.Size = new System.Drawing.Size(57, 24);
            this.testform_button.TabIndex = 12;
            this.testform_button.Text = "-------";
            this.testform_button.UseVisualStyleBackColor = true;
            this.testform_button.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 381);
            this.Controls.Add(this.tableLayoutPanel);
            this.Controls.Add(this.status_strip);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximumSize = new System.Drawing.Size(300, 420);
            this.MinimumSize = new System.Drawing.Size(300, 420);
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "dordaTo";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.status_strip.ResumeLayout(false);
            this.status_strip.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.license_pictureBox)).EndInit();
            this.ResumeLayout(false);
        }

        // ################################################# //
        // ################## CONTROLS Event Handlers ###### //
        // ################################################# //

        //help button for iMAC
        private void imac_help_button_Click(object sender, EventArgs e)
        {
            // Opens the single help window, or raises it if it is already open.
            Create_HelpForm();
        }

        //double click on console tool tree branch
        private void treeView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Same path as the launch button. On a branch, LaunchTool only shows its hint.
            LaunchTool(true);
        }

        //-------------START LAUNCH TOOL---------------//        

        //click on launch tool
        private void launch_button_Click(object sender, EventArgs e)
        {
            LaunchTool(true);
        }

        //treeview action after expanding branch
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // TreeViewAfterExpand keeps only the root of this node open.
            TreeViewAfterExpand(e.Node.FullPath);
        }

        //prevent form closing if working
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A disabled launch button means a tool is open, so the user must confirm and "No"
            // cancels the close. With no tool open, the window closes without asking.
            if ((launch_button.Enabled == false) &&
                (MessageBox.Show("Are you sure you would want to force active tools to be closed ?\r\n(This may result in data loss)", "A tool is still active", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No))
            {
                e.Cancel = true;
            }
        }

        //minimise and maximise
        private void MainForm_Resize(object sender, EventArgs e)
        {
            // Resize is also raised on minimise and restore, which is how the state change reaches
            // Form_WindowState_Changed.
            Form_WindowState_Changed();
        }
        //-------------END LAUNCH TOOL---------------//        

        //version label click checks for the admin modes

        private void version_label_Click(object sender, EventArgs e)
        {
            // The admin check runs first, so the super admin check sees the admin_mode it may just
            // have set.
            CheckFor_AdminEasterEgg();
            CheckFor_SuperAdminMode();
        }

        //thread to provide background actions
        private void Thread1_DoWork(object sender, DoWorkEventArgs e)
        {
            bool tmp = true;
            // Runs on the worker thread. ReportProgress(0) carries no data; it only raises
            // ProgressChanged on the UI thread, every 500 ms until CancelAsync.
            if (Thread1.CancellationPending != tmp)
            {
                do
                {
                    Thread1.ReportProgress(0);
                    System.Threading.Thread.Sleep(500);
                }
                while (Thread1.CancellationPending != tmp);
            }
        }

        //bring this form to the front when requested
        private void Thread1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            bool tmp = true;
            // While the Module1 flag is set, each tick activates this window and counts up. Once
            // the counter passes 4, the flag is cleared and later ticks do nothing; the counter is
            // not reset here.
            if (Module1.ff_ciraa_mouse_double_click_handler == tmp)
            {
                Activate();
                Module1.fg_counter_for_ciraa_msg = Module1.fg_counter_for_ciraa_msg + 1;
                if (Module1.fg_counter_for_ciraa_msg > 4)
                {
                    Module1.ff_ciraa_mouse_double_click_handler = false;
                }
            }
        }

        private void launch_button_MouseDown(object sender, MouseEventArgs e)
        {
        }
        
        private void docs_button_Click(object sender, EventArgs e)
        {
            // Opened through the shell without elevation, so the system's default handler opens
            // the address.
            Utils.Process_Run("https://products.example/sites/ProductPortal", ProcessWaitForExit.NO, ProcessCreateWindow.YES, ProcessUseShell.YES, ProcessElevateToAdmin.NO);
        }

        private void display_scaling_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each change recomputes the factor. Only a change preceded by a click on the box
            // closes the log and restarts; the flag is cleared first, so the restart path runs
            // once per click.
            bool tmp = true;
            DisplayScalingUpdate();
            if (user_changed_display_scaling == tmp)
            {
                user_changed_display_scaling = false;
                MessageBox.Show("dordaTo will now restart to apply the new scaling", "dordaTo Restart Needed", MessageBoxButtons.OK);
                // The log file is closed before Application.Restart, which ends this instance and
                // starts a new one.
                status_log.CloseLogFile();
                System.Windows.Forms.Application.Restart();
            }
        }

        private void version_info_button_Click(object sender, EventArgs e)
        {
            // Reuses the form built in VersionInfo_Init rather than creating a new one.
            version_info_form.Gui_Show();
        }

        private void display_scaling_comboBox_Click(object sender, EventArgs e)
        {
            // The click comes before the list drops down, so the SelectedIndexChanged that follows
            // is treated as the user's own choice.
            user_changed_display_scaling = true;
        }

        #region ScriptTesting
        /// <summary>
        /// GUI Access
        /// </summary>
        public void LaunchForm_Closed(object sender, FormClosedEventArgs e)
        {            
            // This is shared by every launched tool. It re-enables the tree, the launch button and
            // the scaling box and clears launch_exists so another launch and admin changes are
            // allowed again.
            treeView.Enabled = true;
            launch_button.Enabled = true;
            launch_button.Text = "Launch selected tool";
            launch_exists = false;
            //put in front after console tool closes
            if (WindowState == FormWindowState.Minimized)
            {
                // A minimised main window is restored, so the user comes back to the tree once the
                // tool closes.
                WindowState = FormWindowState.Normal;
            }
            BringToFront();
            display_scaling_comboBox.Enabled = true;
        }
        #endregion ScriptTesting

        #region Scripting Debug
        
        /// <summary>
        /// Debug spawn all tools, used for testing the automated scripting
        /// </summary>
        public void Debug_Spawn_All()
        {
            // Launches every tagged node in tree order with interactive false and collects each
            // form created. LaunchTool does not check for an open tool, so many tools end up open
            // together. The utility tags still run: 6100 starts the driver installer, and 6200
            // runs the export with its message boxes.
            System.Collections.Generic.List<TreeNode> all_nodes = new System.Collections.Generic.List<TreeNode>(TreeView_AllNodes_GetList());
            
            int delay_ms = 1500;
            System.Collections.Generic.List<Form> all_tools = new System.Collections.Generic.List<Form>();
            foreach (TreeNode cur_node in all_nodes)
            {
                if (cur_node.Tag != null)
                {
                    //select this node
                    treeView.SelectedNode = cur_node;
                    //make note of newly created form
                    currently_active_form = null;
                    LaunchTool(false);
                    // Branch nodes create no form, so currently_active_form stays null and nothing
                    // is added.
                    if (currently_active_form != null)
                    {
                        all_tools.Add(currently_active_form);
                    }
                }
            }

            foreach (Form tool in all_tools)
            {
                // Each tool that has its own public instance Debug_Spawn_All gets it called with
                // no arguments; tools without one are skipped.
                MethodInfo method = tool.GetType().GetMethod("Debug_Spawn_All", BindingFlags.Instance | BindingFlags.Public);
                if (method != null)
                {
                    method.Invoke(tool, null);
                }
            }
            // Finally the help, version and license forms are created; of these, only the help and
            // version forms are shown here.
            Create_HelpForm();
            version_info_form.Gui_Show();
            Create_LicenseForm();

        }
        #endregion Scripting Debug

        #region Scripting Mainform
        /// <summary>
        /// Debug launch the menu option, for use with scripting
        /// </summary>
        /// <param name="tool_type_tag">Element in the main menu to launch</param>
        /// <returns>true if menu tree element was found, else false</returns>
        public bool Debug_Launch_Tool(int tool_type_tag)
        {
            System.Collections.Generic.List<TreeNode> all_nodes = new System.Collections.Generic.List<TreeNode>(TreeView_AllNodes_GetList());
            foreach (TreeNode cur_node in all_nodes)
            {
                // Nodes are searched in tree order and the first match wins; a node without a tag
                // converts to 0.
                if (Convert.ToInt32(cur_node.Tag) == tool_type_tag)
                {
                    //select this node
                    treeView.SelectedNode = cur_node;
                    //make note of newly created form
                    currently_active_form = null;
                    LaunchTool(false);
                    // The main window is hidden once the launch has been attempted. True is
                    // returned even when the tag opens no form, such as a branch tag.
                    this.Visible = false;
                    return true;
                }
            }
            // Only reached when no node in the current tree has the tag, for example an admin-only
            // tool while admin mode is off.
            return false;
        }
        #endregion Scripting Mainform
    }
}
