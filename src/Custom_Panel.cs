/*
 * Panel that fills a TableLayoutPanel cell span with no padding or margin and with double
 * buffering on. Its layout is suspended from construction, so callers add its children and then
 * call Custom_ResumeLayout for a single layout pass.
 */
using System.Windows.Forms;

public class Custom_Panel : Panel
{
    public Custom_Panel(TableLayoutPanel parent_tlp, int tlp_row, int tlp_col, int tlp_row_span, int tlp_col_span) : base()
    {
        bool init_ok = false;
        try
        {
            if (parent_tlp != null)
            {
                parent_tlp.Controls.Add(this, tlp_col, tlp_row);
                parent_tlp.SetRowSpan(this, tlp_row_span);
                parent_tlp.SetColumnSpan(this, tlp_col_span);
            }
            Standard_Init();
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

    private void Standard_Init()
    {
        this.SuspendLayout();
        DoubleBuffered = true;
        Dock = DockStyle.Fill;
        Padding = (Margin = new Padding(0));
    }

    public void Custom_ResumeLayout()
    {
        // Passing false skips the deferred layout here; PerformLayout then runs it once,
        // explicitly.
        ResumeLayout(false);
        PerformLayout();
    }
}
