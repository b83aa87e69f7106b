using System;
using System.Windows.Forms;


/// <summary>
/// Tracks a count between progress_min and progress_max and maps it onto a 0..1000 bar. With no bar
/// it only counts.
/// </summary>
public class Utils_Progress : IDisposable
{
  int progress;
  int progress_min;
  int progress_max;

  ProgressBar progress_bar;


  //----------------------------------------------------------------------------
  // Constructor
  public Utils_Progress(
      ProgressBar _progress_bar)
  {
    // Reset these to zero
    progress_bar = null;

    // Copy in the external values
    progress_bar = _progress_bar;

    // Config the progress bar
    _progress_bar.Minimum = 0;
    // The 0..1000 range matches Progress_Get's per-mille result, so it can be assigned straight to
    // Value.
    progress_bar.Maximum = 1000;
    progress_bar.MarqueeAnimationSpeed = 1000;
    progress_bar.Step = 1;
    progress_bar.Style = ProgressBarStyle.Blocks;

    progress = 0;
    progress_min = 0;
    // progress_max starts at 0, so both Increment overloads leave progress at 0 until Reset(max)
    // sets a range.
    progress_max = 0;
  }



  //----------------------------------------------------------------------------
  // Constructor - No Form, non GUI
  public Utils_Progress()
  {
    // Reset these to zero
    progress_bar = null;
    progress = 0;
    progress_min = 0;
    progress_max = 0;
  }


  //----------------------------------------------------------------------------
  // Get - progress scaled to the bar resolution (0..1000)
  public int Progress_Get()
  {
    int result, range;

    // Example: min 0, max 50, progress 10 gives 10 * 1000 / 50 = 200. A zero range gives 0 rather
    // than dividing by zero.
    range = progress_max - progress_min;
    if (range != 0)
      result = (progress - progress_min) * 1000 / range;
    else
      result = 0;

    // Show a small sliver when just started
    if (progress <= 1 && result <= 0)
      return 2;

    // Clamps in case progress ever ends up past progress_max.
    if (result > 1000)
      return 1000;

    return result;
  }


  //----------------------------------------------------------------------------
  // ForceComplete
  // used when perform fails - set the bar to completed
  public void ForceComplete()
  {
    progress = progress_max;
  }


  //----------------------------------------------------------------------------
  // Increment
  public void Increment(
    int optional_inc_size)
  {
    int temp, pm_max;

    pm_max = progress_max;

    // Read out value
    temp = progress;

    // Comparing against max minus the step lands exactly on max instead of overshooting. Example:
    // max 10, progress 8, step 5 gives 10, not 13.
    if (temp < (pm_max - optional_inc_size))
    {
      progress = temp + optional_inc_size;
    }
    else
    {
      progress = pm_max;
    }
  }


  //----------------------------------------------------------------------------
  // Increment
  public void Increment()
  {
    int temp;

    // Read out value
    temp = progress;
    if (temp < progress_max)
    {
      progress = temp + 1;
    }
  }


  //----------------------------------------------------------------------------
  // Reset to zero
  public void Reset()
  {
    // progress_max is kept, so the previous range is reused.
    progress = 0;
    progress_min = 0;
  }


  //----------------------------------------------------------------------------
  // Reset to zero with new max
  public void Reset(
    int _progress_max)
  {
    progress = 0;
    progress_min = 0;

    progress_max = _progress_max;
  }


  //----------------------------------------------------------------------------
  // UpdateProgressBar_Invoke
  public void UpdateProgressBar_Invoke()
  {
    ProgressBar temp;

    // Atomic read
    temp = progress_bar;
    // The non-GUI constructor leaves this null, and updates are then skipped.
    if (temp != null)
    {
      // Perform update
      temp.Value = Progress_Get();
    }
    GC.KeepAlive(this);
  }


  //----------------------------------------------------------------------------
  // UpdateProgressBar
  public void UpdateProgressBar()
  {
    ProgressBar temp;
    MethodInvoker delegate_action;

    // Atomic read
    temp = progress_bar;
    if (temp != null)
    {
      // A ProgressBar may only be changed on the thread that owns its handle. Invoke blocks until
      // the UI thread has run the update.
      if (temp.InvokeRequired)
      {
        // Create interface/delegate for this particular set of GUI elements
        delegate_action =
                  new MethodInvoker(this.UpdateProgressBar_Invoke);

        // Call this function again on the window's thread
        progress_bar.Invoke(delegate_action);
      }
      else
      {
        UpdateProgressBar_Invoke();
      }
    }
  }


  //----------------------------------------------------------------------------
  // Dispose handler
  // Nothing to free in here
  protected virtual void Dispose(bool disposing)
  {
  }


  //----------------------------------------------------------------------------
  // Dispose  (INTERFACE IMPLEMENTATION)
  public void Dispose()
  {
    Dispose(true);
    // This object will be cleaned up by the Dispose method.
    // Therefore, you should call GC.SupressFinalize to
    // take this object off the finalization queue
    // and prevent finalization code for this object
    // from executing a second time.
    GC.SuppressFinalize(this);
    GC.KeepAlive(this);
  }




}
