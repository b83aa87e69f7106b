using System;
using System.Windows.Forms;

// 1st winform version that functions with the new, combined Dieselguard / Powerguard commands

// Added context sensing help buttons to each panel

namespace dordaTo
{
    // Help window details in a seperate class
    
    // Windows form defintion/class.
    // Inherits the Form class in the .NET library

	public partial class DieselGuardForm : Form
	{
        // Whenever these textboxes lose focus, do sanity checking and update the 
        // value in the DG class Edit_Box structures. Use the display switch event for a one stop shop.

		private void lock_unlock_textBox_Leave(object sender, EventArgs e)
		{
            // Only the upper bound of 65535 is checked. An entry such as 70000 is replaced with
            // "0000".
            if (Convert.ToInt32(lock_unlock_textBox.Text) > 65535)
            {
                MessageBox.Show("The ID / PIN must be in the range 0 to 65535", "Invalid ID / PIN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lock_unlock_textBox.Text = "0000";
            }
		}
        void admin_config_groupBox_Enter(object sender, EventArgs e)
        {

        }

        void help_pictureBox_Click(object sender, EventArgs e)
        {
            // Show() alone does not restore a minimized window, so restore it first. BringToFront
            // then raises the help window even when it is already open.
            if (help_form.WindowState == FormWindowState.Minimized)
            {
                help_form.WindowState = FormWindowState.Normal;
            }
                
            help_form.Show();
            help_form.BringToFront();
        }

	    // The same function is the target for all buttons on this form
        // so we determine the button that was clicked and take appropriate action

        private void Any_button_Click(object sender, EventArgs e)
        {
            bool select_done;

            // The cast assumes only Buttons are wired to this handler. Event_Select decides
            // whether the click started a comms event.
            select_done = event_mgr.Event_Select((Button)sender);

            //  Comms Event Buttons
            //  Comms IS NOT already active and there new event IS lock, unlock, read or write

            if (select_done == true)
            {
                // Do the selected action
                if (Event_Checks_BeforeExecute() == true)
                {
                    Event_Execute();       // Do the action
                }
                else
                {
                    // Reached when the pre-execution checks fail, so the selected event is ended
                    // without running.
                    event_mgr.Event_End_Msg();   // Tell the user all is over ...
                    event_mgr.@ref = DG_JOB_REF.NONE;   // nothing is running, so closing is allowed
                }
            }
            else
            {
                // Non - Comms Event Buttons
                // Comms OK to change now OR this is a non - Comms event button

                if (sender == cfg_def_test_btn)
                    Config_Defaults_Testing();          // Offer the user the choice to copy this config to Shipping defaults

                if (sender == cfg_def_ship_btn)
                    Config_Defaults_Shipping();         // Offer the user the choice to copy this config to Testing defaults

                if (sender == comport_cfg_btn)
                    dg_port.Gui_Show_SerialPort();

                if (sender == protocol_log_btn)
                    dg_port.Gui_Show_Log();

                if (sender == status_detail_btn)
                    status_log.Gui_Show();
            }


        }      // End - All buttons click

        private void factory_pw_mkb_TextChanged(object sender, EventArgs e)
        {
            // The factory password is the program's setting (factory_pw in dordaTo.exe.config), so it can
            // be changed without a new build; with no setting nothing unlocks.
            string factory_pw = System.Configuration.ConfigurationManager.OpenExeConfiguration(typeof(DieselGuardForm).Assembly.Location).AppSettings.Settings["factory_pw"]?.Value;

            // Exact, case-sensitive match on every keystroke. The factory sections are only ever
            // made visible here and nothing in this handler hides them again. The compare runs once
            // the change has landed: under Mono, Text still reads as the mask characters here.
            BeginInvoke(new Action(() =>
            {
            if (factory_pw_mkb.Text == factory_pw)
            {
                fac_general_gpb.Visible = true;
                fac_defaults_gpb.Visible = true;
                fac_cal_gpb.Visible = true;
                
            }
            }));

        }      // End - Password entering function

        // The condition checkboxes
        // When the user enters the factory password, one of these checkboxes is clicked
        // When selected, all non read only product controls are available. This seemed cosnsist with
        // the requirement that there is no dedicated factory menu and factory-only user can access all

        private void user_settings_unlock_cb_CheckedChanged(object sender, EventArgs e)
        {
            if (user_settings_unlock_cb.Checked == true)
            {
                // Disabling the checkbox makes the unlock one-way for the life of this form, so
                // the warning below can only appear once.
                user_settings_unlock_cb.Enabled = false;

                // Turn on the multiple controls if not factory - factory done in factory_pw_mkb event handler
                gas_gpb.Enabled = true;
                rst_pwr_gpb.Enabled = true;
                inputs_gpb.Enabled = true;
                time_gpb.Enabled = true;

                // Can be changing this unit in production, with batches of units, so ...
                // Warn the user they are editing a sensitive unit - one connected to 24v power and a possible alarm condition!
                // Granted modbus has NO control of the alarm state, but it would be good practice to know what you're creating...

                string msg;   

                msg = "WARNING - You now have access to make user changes to the Dieselguard.\r\n\r\n";
                msg = msg + "You will NOT get any further warnings when you are about to make changes to the unit";

                MessageBox.Show(msg, "User Settings Access", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }

        }              // End - Checkbox selection


        // WinForm Events

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            //  There is an active comms event so cancel the event and inform the user this close will be delayed ...

            if (event_mgr.Get_State() != DG_Event_Manager.IDLE)
            {
                MessageBox.Show("Please wait for currently active comms activities to complete", "Unable to close while comms is busy", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling leaves the form open until the event manager returns to IDLE, so the
                // user has to close it again once comms has finished.
                e.Cancel = true;
            }

        }   // End - Form_Closing



	}        // End - form class
}            // End - dordaTo namespace
