/*
 * Builds combo boxes in drop-down-list style (no free text entry), either in a TableLayoutPanel
 * cell, on a Panel at a set width and position, or unattached, and disposes the box if
 * construction throws. Its Name keys the saved selection as "cfg_" plus the name, so saving and
 * loading must see the same Name. The selection helpers fall back to the first item when a
 * requested string or stored index doesn't fit.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Web.Configuration;

public class Custom_ComboBox : ComboBox
{
    public Custom_ComboBox(string name, TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span)
    {
        Boolean success = false;

        try
        {
            if (parent_tlp != null)
            {
                // The box is wrapped in a panel with 1 pixel of top padding, and that panel, not
                // the box, takes the TLP cell and spans.
                Panel tlp_container_panel = new Panel();
                tlp_container_panel.Padding = new Padding(0, 1, 0, 0);
                tlp_container_panel.Dock = DockStyle.Fill;
                tlp_container_panel.Controls.Add(this);
                parent_tlp.Controls.Add(tlp_container_panel, tlp_col, tlp_row);
                parent_tlp.SetRowSpan(tlp_container_panel, tlp_row_span);
                parent_tlp.SetColumnSpan(tlp_container_panel, tlp_col_span);
            }

            this.Standard_Init(name, DockStyle.Fill);

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }




    public Custom_ComboBox(string name, Panel parent_panel, int width, int location_x, int location_y)
    {
        Boolean success = false;

        try
        {
            if (parent_panel != null)
            {
                parent_panel.Controls.Add(this);
            }

            this.Standard_Init(name, DockStyle.None);
            this.Width = width;
            this.Location = new Point(location_x, location_y);

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }



    public Custom_ComboBox(string name)
    {
        Boolean success = false;

        try
        {
            this.Standard_Init(name, DockStyle.None);

            success = true;
        }
        finally
        {
            if (success == false) this.Dispose(true);
        }
    }



    public Boolean Custom_SelectItem_ByExactString(string text)
    {
        // FindStringExact gives -1 when nothing matches. A false result therefore means the
        // selection was reset to the first item, or was left unchanged if the list is empty.
        int result = this.FindStringExact(text);

        if (result != -1)
        {
            this.SelectedIndex = result;
            return true;
        }
        else
        {
            if (this.Items.Count > 0) this.SelectedIndex = 0;  // if user tries to find an exact match for a value which doesn't exist then select the first item in the list
            return false;
        }
    }






    public void Custom_SelectedItem_LoadFromConfig(ConfigFile cfg_file)
    {
        int result;

        result = cfg_file.ReadKeyInt("cfg_" + this.Name, -1);

        // A stored index is used only when it is in range. With 3 items, a saved 2 selects the
        // third item, while a missing key (default -1) or a saved 5 falls back to index 0.
        if (result != -1 && this.Items.Count > result)
        {
            this.SelectedIndex = result;
        }
        else if (this.Items.Count > 0)
        {
            this.SelectedIndex = 0;
        }
    }


    public void Custom_SelectedItem_SaveToConfig(ConfigFile cfg_file)
    {
        // SelectedIndex is -1 when nothing is selected. That value is written as-is and, on load,
        // is treated like a missing key.
        int temp = this.SelectedIndex;
        string key_name = "cfg_" + this.Name;;

        cfg_file.WriteKeyInt(key_name, temp);
    }





    private void Standard_Init(string name, DockStyle dock_style)
    {
        this.Name = name;
        this.Dock = dock_style;
        this.DropDownStyle = ComboBoxStyle.DropDownList;
    }




}
