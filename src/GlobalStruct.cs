using System;
using System.Linq;

using System.Net.Http;




/// <summary>
/// Holds application-wide settings and the shared HttpClient and ImageCaptureManager. Disposing it
/// releases both.
/// </summary>
public class GlobalStruct : IDisposable
{

  public string dordato_version;
  public bool admin_mode;
  public bool debug_mode;
  public int tool_type;
  public string tool_name_full;


  // Globals
  public HttpClient http_client;

  public ImageCaptureManager image_capture_mgr;


  static int HTTP_CLIENT_DEFAULT_TIMEOUT_SECONDS = 60;

  //----------------------------------------------------------------------------
  // Constructor
  public GlobalStruct()
  {
    // Create the http client  - can set the timeout here
    http_client = new HttpClient();
    // HttpClient rejects property changes after its first request, so this must be set before any
    // use. Example: with 60 s as the ceiling, a WebPage_Scrape timeout_ms above 58000 can never
    // wait out its full extra 2 s.
    http_client.Timeout = TimeSpan.FromSeconds(HTTP_CLIENT_DEFAULT_TIMEOUT_SECONDS);


    // The manager builds its capture Form in its constructor, so creating this object also creates
    // a window.
    image_capture_mgr = new ImageCaptureManager();
  }



  //----------------------------------------------------------------------------
  // Dispose handler
  // Class is complete, free everything in here
  protected virtual void Dispose(bool disposing)
  {
    if (!disposing)
    {
      return;
    }

    // Free Managed Objects Here
    if (http_client != null)
      http_client.Dispose();

    if (image_capture_mgr != null)
      image_capture_mgr.Dispose();

    GC.KeepAlive(this);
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
