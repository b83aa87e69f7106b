using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// One row of the job grid. Heading rows have no button or lock, so only rows built with the full
/// constructor may take end messages.
/// </summary>
public class DG_Event
{
    public DG_JOB_REF @ref = 0;
    public Button button = null;
    public CheckBox @lock = null; // UI-PC_Comms button select lock
    public string label;
    public string start_msg;

    public int row = 0;          // row on the panel where event data is displayed
    public bool is_heading = false;

    // private
    private DataGridView parent_dgv = null;

    // data grid view column indexes
    const int LABEL_COL = 0;
    const int MSG_COL   = 1;

    static readonly Color HEADING_BACKCOLOUR     = SystemColors.Control;
    static readonly DataGridViewContentAlignment LABEL_ALIGN = DataGridViewContentAlignment.MiddleRight;

    public DG_Event(DataGridView _parent_dgv, DG_JOB_REF _ref, int _row, string _label, string _start_msg, Button _button, CheckBox _lock)
    {
        // single complete event
        parent_dgv = _parent_dgv;
        this.@ref = _ref;
        this.row = _row;
        this.label = _label;
        start_msg = _start_msg;
        this.button = _button;
        this.@lock = _lock;
        // Subscribed only when a lock is given, so the handler never sees a null lock.
        if (_lock!=null) _lock.CheckedChanged += new EventHandler(lock_ckb_CheckedChanged);
    } // constructor with event_msg
    public DG_Event(DataGridView _parent_dgv, DG_JOB_REF _ref, int _row, string _heading)
    {
        is_heading = true;
        parent_dgv = _parent_dgv;
        this.@ref = _ref;
        this.row = _row;
        this.label = _heading;
    } // constructor for heading

    public void UI_HeadingLabel_Update()
    {
        // Sets the grid size to end at this row, so calls must run in ascending row order. A later
        // call with a lower row would drop the rows below it.
        parent_dgv.RowCount = row + 1;
        parent_dgv.Rows[row].Cells[LABEL_COL].Value = this.label;
        if (is_heading == true)
            parent_dgv.Rows[row].DefaultCellStyle.BackColor = HEADING_BACKCOLOUR;
        else parent_dgv.Rows[row].Cells[LABEL_COL].Style.Alignment = LABEL_ALIGN;
    } // UI_HeadingLabel_Update
    public void Event_Start_Msg()
    {
        parent_dgv.Rows[row].Cells[MSG_COL].Style.ForeColor = Color.Black;
        parent_dgv.Rows[row].Cells[MSG_COL].Value = this.start_msg;
    } // Event_Start_Msg

    public void Event_End_Msg(string msg, Color forecolour, FontStyle font_style)
    {
        parent_dgv.Rows[row].Cells[MSG_COL].Style.ForeColor = forecolour;
        parent_dgv.Rows[row].Cells[MSG_COL].Value = msg;
        // Uses the button without a null check, so call this only on events built with a button.
        button.ForeColor = forecolour;
        Button b = button;
        // Builds a new Font from the current one, keeping family and size and changing only the
        // style.
        b.Font = new Font(b.Font, font_style);
    } // Event_End_Msg
    public void Event_Lock()
    {
        if (@lock != null)
        {
            @lock.Visible = true;
            // Setting Checked raises CheckedChanged, which disables this event's button. If the
            // box is already checked, no event is raised.
            @lock.Checked = true; // lock event as complete
        }
    } // Event_Lock
    /// <summary>
    /// Checking disables the button. Unchecking re-enables it, hides the lock and resets the
    /// colour, but the font style is left for Event_Select to reset.
    /// </summary>
    private void lock_ckb_CheckedChanged(object sender, EventArgs e)
    {
        if (@lock.Checked == true)
        {
            button.Enabled = false; // disable next button on this one and any currently locked events
            return;
        }
        // user has unlocked backwards to here...
        button.Enabled = true; // reenable next btn
        // reset the button first to prepare for restart
        @lock.Visible = false;
        button.ForeColor = Color.Black;
    } // lock_ckb_CheckedChanged
} // DG_Event

public class DG_Event_Manager
{
    public DG_JOB_REF @ref = 0;                    // chosen in select loop
    public DG_Event @event = null;                 // chosen in select loop
    public bool success = false;                   // test outcome

    public Dictionary<DG_JOB_REF, DG_Event> events = null;
    public DataGridView dgv = null;              // data grid view in which the events are displayed
    public int row = 0;

    public DG_JOB_REF heading_ref = DG_JOB_REF.HEADINGS;

    public const DG_JOB_REF IDLE = DG_JOB_REF.NONE;  // no job current: Event_PostExecution puts @ref back to NONE when a job ends

    public int debug_event_attempts = 0;          // count for debug feedback
    public int debug_event_failures = 0;             // count for debug feedback

    public DG_Event_Manager(DataGridView _dgv)
    {
        dgv = _dgv;
        _dgv.ColumnCount = 2;
        dgv.SelectionChanged += dgv_SelectionChanged;
        events = new Dictionary<DG_JOB_REF, DG_Event>();
        row = 0;
        heading_ref = DG_JOB_REF.HEADINGS;
        debug_event_attempts = 0;
        debug_event_failures = 0;
    } // DG_Event_Manager - constructor

    public void Add_Heading(string heading)
    { // 1st arg is the do/mmap event being set 
        DG_Event dgs = new DG_Event(dgv, heading_ref, row++, heading);
        // The post-increment gives each heading its own key above HEADINGS. Event refs must not
        // reuse these keys, or Add throws.
        events.Add(heading_ref++, dgs);
    } // Add_Heading

    // -----eol   Events of a do/mmap job 
    public void Add_Event(DG_JOB_REF _ref, string label, string start_msg, Button _button, CheckBox _lock)
    { // 1st arg is the do/mmap event being set 
        // Rows are taken in call order, so the order of the Add_ calls is the display order.
        DG_Event dgs = new DG_Event(dgv, _ref, row++, label,start_msg, _button, _lock);
        events.Add(_ref,dgs);
    } // Add_Event

    // -----eol   PUBLIC SCOPE
    public void UI_HeadingsLabels_Update()
    {
        foreach (var dg_event in events.Values)
            dg_event.UI_HeadingLabel_Update();
    } // UI_HeadingsLabels_Update
    public DG_JOB_REF Get_State()
    {
        // The job being run, or IDLE once it has finished
        return @ref;
    } // Get_State
    public bool Event_Select(Button _button)
    {
        @ref = DG_JOB_REF.NONE;                  // none as default, pick below
        foreach (var dg_event in events.Values)
        {
            // Cleared on each pass, so a new run starts as failed. With no events it is not
            // cleared.
            success = false;                    // flag pass or fail
            // reset all event buttons to black
            if (dg_event.button != null)
            {
                dg_event.button.ForeColor = Color.Black;
                Button b = dg_event.button;
                b.Font = new Font(b.Font, FontStyle.Regular);
                if (dg_event.button == _button)
                {
                    @ref = dg_event.@ref;
                    @event = dg_event; // save in this class
                }
            }
        } // foreach
        return @ref != DG_JOB_REF.NONE;
    } // Event_Select

    public void Event_Start_Msg()
    {
        // @event is null until Event_Select has matched or Debug_Event_End_Msg has set it.
        @event.Event_Start_Msg();
    } // Event_Start_Msg
    public void Event_End_Msg()
    {
        if (success == true)
        {
            string msg = "Completed at " + Utils.DateTime_GetCurrent("HH:mm:ss");
            @event.Event_End_Msg(msg, DG_CONST.PASS_TXT_COLOUR, FontStyle.Regular);
            // Only a pass locks the event. A failure leaves the button enabled for a retry.
            @event.Event_Lock();
        }
        else @event.Event_End_Msg("Failed", DG_CONST.FAIL_TXT_COLOUR, FontStyle.Bold);
    } // Event_End_Msg
    public void Debug_Event_End_Msg(DG_JOB_REF _ref, bool _success)
    {
        // Throws KeyNotFoundException if the ref was never added.
        @event = events[_ref]; // look up the event by its ref
        success = _success; // user chose _success: 'true' pass, 'false' fail
        Event_End_Msg();       // display completed message
    } // Debug_Event_End_Msg

    // Disable row selection
    public void dgv_SelectionChanged(object sender, EventArgs e)
    {
        // Clearing the selection raises SelectionChanged again with nothing selected, which ends
        // the repeat.
        dgv.ClearSelection();
    } // dgv_SelectionChanged

} // DG_Event_Manager
