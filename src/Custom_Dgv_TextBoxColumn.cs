using System;
using System.Windows.Forms;

/// <summary>
/// Read-only text column that adds itself to the grid passed in: at once if the grid's window
/// handle already exists, otherwise when the grid raises HandleCreated. The caller never calls
/// Columns.Add itself.
/// </summary>
public class Custom_Dgv_TextBoxColumn : DataGridViewTextBoxColumn
{
    private DataGridView parent_dgv;
    public Custom_Dgv_TextBoxColumn(DataGridView _parent_dgv, string hdr_text, string name)
    {
        // init_ok turns true only after Standard_Init returns; if it throws, for example on a null
        // grid, the finally block disposes the half-built column before the exception leaves the
        // constructor.
        bool init_ok = false;
        try
        {
            parent_dgv = _parent_dgv;
            // In Fill mode the grid sizes the column from its spare space, so the 0 width passed
            // here does not fix the column's size.
            Standard_Init(hdr_text, name, DataGridViewAutoSizeColumnMode.Fill, 0);
            init_ok = true;
        }
        finally
        {
            if (!init_ok)
            {
                base.Dispose(true);
            }
        }
    }
    /// <summary>
    /// Fixed-width variant. NotSet makes the column follow the grid's AutoSizeColumnsMode, so the
    /// given width holds only while that mode leaves columns unsized.
    /// </summary>
    public Custom_Dgv_TextBoxColumn(DataGridView _parent_dgv, string hdr_text, string name, int width)
    {
        bool init_ok = false;
        try
        {
            parent_dgv = _parent_dgv;
            Standard_Init(hdr_text, name, DataGridViewAutoSizeColumnMode.NotSet, width);
            init_ok = true;
        }
        finally
        {
            if (!init_ok)
            {
                base.Dispose(true);
            }
        }
    }
    /// <summary>
    /// Every property is set first and only then is the column added or the add deferred, so the
    /// grid never holds a partly set column. Invoke needs an existing handle, which is why the
    /// handle is checked; it runs the add on the grid's thread and waits for it. Without a handle
    /// the add waits for HandleCreated, and that handler stays subscribed.
    /// </summary>
    private void Standard_Init(string hdr_text, string name, DataGridViewAutoSizeColumnMode autosize_mode, int width)
    {
        // *************************************************
        // Start of constructor example 1 on HEADERTEXT
        // *************************************************
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.headertext.aspx
        // 
        // The following code example changes the value of the HeaderText property. 
        // The example is part of a larger example provided for the DataGridViewColumn class overview.
        // https://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.aspx
        // 
        HeaderText = hdr_text;
        // 
        // Note HeaderText needs to be set BEFORE Name;
        // It won't take a Name value with special characters like "."
        // (i.e. "C_BELVELIN_A.4000001" will fail, but "C_BELVELIN_A_4000001" is ok)
        // 
        // *************************************************
        // Start of constructor example 2 on NAME
        // *************************************************
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.name.aspx
        // 
        // The following code example adds columns to a DataGridView control that will be used to display a Microsoft Windows Services snap-in on a Windows Server 2003. 
        // The DataGridView control is defined as a form-level variable declared as MyForm. The example uses a similar construction of other controls as 
        // opposed to using the Visual Studio Designer. For more information, see Windows Forms Controls at Design Time. 
        // 
        Name = name;
        // 
        // *************************************************
        // Start of constructor example 3 on AUTOSIZEMODE
        // *************************************************
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.autosizemode.aspx
        // 
        // The following code example resizes a column according to its content whenever 
        // the default cell style font changes. 
        // It assumes that myDataGridView contains DataGridViewColumn objects.
        // 
        AutoSizeMode = autosize_mode;
        // 
        // *************************************************
        // Start of constructor example 4 on READONLY
        // *************************************************
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.readonly.aspx
        // 
        // The following code example uses the ReadOnly property to make the Column0 column 
        // read-only, which means that the contents of the column cannot be modified by user actions.
        // 
        ReadOnly = true;
        // 
        // *************************************************
        // Start of constructor example 5 on WIDTH
        // *************************************************
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridviewcolumn.width.aspx
        // 
        // The following code example uses the Width property to determine the width 
        // of Column0 and then automatically resize Column1 to fill the space within the 
        // DataGridView. 
        // The code example assumes that the DataGridView contains at least one column and that 
        // there is enough space within the DataGridView to display the columns.
        // 
        Width = width;
        // 
        // Note width should ONLY be set if "AutoSizeMode" is set to a variable that CAN support width (not yet/no)
        // 
        // *************************************************
        // Add news columns BEFORE or AFTER the DataGridView has been rendered
        // *************************************************
        // The (undocumented) rules of this message appear to be:
        // 
        // If DataGridView has not been rendered yet, signal back once it is:
        // http://stackoverflow.com/questions/542929/c-sharp-datagridview-adding-columns-add-failed
        //      http://www.java2s.com/Code/CSharp/GUI-Windows-Form/SomeExtendedGridColNeedstobecreatedAFTERyouaddtheminitiallyHeresahelperclasstodothat.htm
        //      http://www.go4guru.com/2012/08/c-sharp-datagridview-add-rows-and-columns-runtime.html
        // 
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.control.handlecreated.aspx
        // HandleCreated occurs when the internal window of this control has been created, 
        // which normally occurs when this control becomes visible. 
        // The HandleCreated event is the first event a control raises during its creation.
        // 
        // Else, if DataGridView has been rendered already, add column directly
        //      http://www.beansoftware.com/ASP.NET-Tutorials/DataGridView-Display-Data.aspx
        // 
        if (parent_dgv.IsHandleCreated == true)
        {
            // handle already defined...so, just add the column as normal
            parent_dgv.Invoke(new Action(Deferred_AddToDataGridView)); // method parameters and return values are not required                
        }
        else
        {
            // handle is not defined yet...so, defer the method call and add the column when the handle IS defined
            parent_dgv.HandleCreated += new EventHandler(OnParentDgvHandleCreated);
        }
        // 
        // Trick from below workaround link to prevent following warning:
        // 
        // Warning CS0169: The private field 'Custom_Dgv_TextBoxColumn.parent_dgv' is never used	Vision_PC_Bridge_User_App
        // http://stackoverflow.com/questions/8749913/private-fieldx-is-assigned-but-its-value-is-never-used
        // 
        // Now resolved via trick below (don't want to block out restricted 169 warnings in compiler)
        // 
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Runs on every HandleCreated, including each time the grid's handle is recreated, because the
    /// handler is never removed; the Contains check in Deferred_AddToDataGridView keeps repeats
    /// from adding the column twice. The grid's event list also keeps this column alive.
    /// </summary>
    void OnParentDgvHandleCreated(object sender, EventArgs e)
    {
        // handle NOW defined...so, defer the method call and add the column when the handle IS defined
        parent_dgv.Invoke(new Action(Deferred_AddToDataGridView)); // method parameters and return values are not required
        //
        // Trick from below workaround link to prevent following warning:
        // 
        // Warning CS0169: The private field 'Custom_Dgv_TextBoxColumn.parent_dgv' is never used	Vision_PC_Bridge_User_App
        // http://stackoverflow.com/questions/8749913/private-fieldx-is-assigned-but-its-value-is-never-used
        // 
        // Now resolved via trick below (don't want to block out restricted 169 warnings in compiler)
        // 
        GC.KeepAlive(this);
    }
    /// <summary>
    /// Must run on the grid's thread, which both callers ensure through Invoke. Adding a column
    /// that is already in a grid's Columns throws InvalidOperationException, so the Contains check
    /// makes repeat calls do nothing.
    /// </summary>
    void Deferred_AddToDataGridView()
    {
        // *************************************************
        // Add column to DataGridView
        // *************************************************
        // http://www.c-sharpcorner.com/blogs/adding-data-at-run-time-in-datagridview1
        // 
        // In C# datagridview can contain any numbers of columns but the numbers of columns must be exist as the 
        // maximum numbers of fields to be inserted. If the columns are not specified first the program will 
        // throw an exception. 
        // We can specify the numbers of columns from the datagridview smart tag.  
        // 
        // http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridview.virtualmode.aspx
        // In virtual mode, data is supplied on demand by the host application. When rows and cells are 
        // added to a virtual-mode DataGridView control, the control fires its cell value-
        // needed events (CellValueNeeded), where it expects the host application to supply the values. 
        // 
        // In virtual mode, you should avoid accessing the DataGridView control's 
        // rows and cells collections directly. With a virtual mode DataGridView 
        // control that is bound to a data source, rows and cells are dynamically 
        // created when they are needed, depending on the settings 
        // of the VirtualMode and DataSource properties.
        // 
        if (!parent_dgv.Columns.Contains(this))
        {
            parent_dgv.Columns.Add(this);
        }
    }
}
