/*
 * A ToolTip that appears 100 ms after hovering, stays up 5 seconds, and shows even when its form
 * is inactive.
 */
using System.Windows.Forms;


public class Custom_Tooltip : ToolTip
{

  //----------------------------------------------------------------------------
  // Constructor
  public Custom_Tooltip()
  {
    try
    {
      this.AutoPopDelay = 5000;
      this.InitialDelay = 100;
      this.ReshowDelay = 50;
      this.ShowAlways = true;
    }
    catch
    {
      base.Dispose(true);
      throw;
    }
  }


}
