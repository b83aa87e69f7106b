using System;
using System.Linq;
using System.Windows.Forms;

using System.Threading;
using System.Threading.Tasks;

using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;


public class HU_DIR
{
  public string Name;
  public string Type;
  public string Url;
};




public partial class HttpUtils : IDisposable
{
  string name;

  /// <summary>
  /// Supplied by the caller and not disposed here, so the caller keeps ownership of the client.
  /// </summary>
  HttpClient http_client;

  Utils utils;
  Utils_Progress utils_progress;

  STATUS status;
  StatusLog status_log;



  //----------------------------------------------------------------------------
  // Ensures that URL never gets cached by adding a time stamp value to it.
  void Uri_AddCacheBusting(
    ref Uri uri)
  {
    Uri temp;

    // The stamp goes down to ten-thousandths of a second, so calls in quick succession still
    // produce different URLs.
    string dt = Utils.DateTime_GetCurrent("dd_MM_yyyy_HH_mm_ss_ffff");

    temp = uri;
    // Resolving a query-only relative reference keeps the path; any existing query is carried over.
    // Example: .../page?x=1 becomes .../page?x=1&_=<stamp>.
    uri = new Uri(temp, string.IsNullOrEmpty(temp.Query) ? $"?_={dt}" : $"{temp.Query}&_={dt}");

    GC.KeepAlive(this);
  }



  //---------------------------------------------------------------------------
  // Wrapper for utils_progress pointer, makes null check, etc
  void ProgressIncrement()
  {
    Utils_Progress temp;

    temp = utils_progress;
    if (temp != null)
    {
      temp.Increment();
    }

    GC.KeepAlive(this);
  }



  //----------------------------------------------------------------------------
  // Constructor -
  //
  public HttpUtils(
    string _parent_name,
    HttpClient http_client,
    StatusLog _status_log,
    Utils_Progress _utils_progress)
  {
    // Copy in pointers
    name = _parent_name + " - HttpUtils";
    utils = new Utils();
    utils_progress = _utils_progress;


    // Get a logger setup
    if (_status_log != null)
    {
      // Dispose releases whichever log is held here, whether it was passed in or created below.
      status_log = _status_log;
    }
    else
    {
      // Create and configure a private log instance
      status_log = new StatusLog(name, 200);
    }

    this.http_client = http_client;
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

    if (status_log != null)
      status_log.Dispose();

    if (utils != null)
      utils.Dispose();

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




  //----------------------------------------------------------------------------
  // Get Web data from http
  public bool WebPage_Scrape(
     Uri uri,
     int timeout_ms,
     HU_ADD_CACHE_BUSTING acb,
     ref string result)
  {
    StatusLog temp_log;
    Task<string> task;

    // uri must be non-null and absolute, because AbsoluteUri throws on a relative Uri.
    string _uri = uri.AbsoluteUri.ToString();
    string temp = "WebPage_Scrape() " + _uri;
    temp_log = status_log;
    temp_log.Add(temp);


    // A failed PingTest returns false before any request is made, and result is left unchanged.
    bool result_ok = PingTest(uri, 1000);
    if (!result_ok)
      return false;

    if (acb == HU_ADD_CACHE_BUSTING.YES)
    {
      Uri_AddCacheBusting(ref uri);
    }

    // https://stackoverflow.com/questions/29076070/how-to-get-proper-exception-message-from-taskj-faulted-task/53635390
    // Non Blocking version
    task = http_client.GetStringAsync(uri);

    // Blocking version
    try
    {
      // Example: a timeout of 5000 waits up to 7000 ms. Wait returns without throwing when time
      // runs out, and the request keeps running. A faulted task throws AggregateException here,
      // which is swallowed so the status check below decides. The HttpClient's own Timeout still
      // applies independently.
      task.Wait(timeout_ms + 2000);                   // Wait for task to complete, up to the timeout plus 2 seconds
    }
    catch (AggregateException)
    {
      // Faulted task - handled below
    }


    // Only a completed task yields data. Faulted, canceled and still-running tasks all return
    // false, log "Timeout", and leave result unchanged.
    if (task.Status == TaskStatus.RanToCompletion)
    {
      // Good
      result = task.Result;

      GC.KeepAlive(this);
      return true;
    }

    // problem in web do stuff
    status_log.Add("ERROR - Timeout");

    GC.KeepAlive(this);
    return false;
  }



  //----------------------------------------------------------------------------
  // Ping (ICMP echo) the host of the uri - true when it answers within timeout_ms
  public bool PingTest(
    Uri uri,
    int timeout_ms)
  {
    PingReply reply;

    try
    {
      using (Ping ping = new Ping())
      {
        reply = ping.Send(uri.Host, timeout_ms);
      }
    }
    catch (Exception ex)
    {
      // eg. a host name that does not resolve, or no right to send a ping
      status_log.Add("ERROR - Ping " + uri.Host + " - " + ex.Message);

      GC.KeepAlive(this);
      return false;
    }

    if (reply.Status != IPStatus.Success)
    {
      status_log.Add("ERROR - Ping " + uri.Host + " - " + reply.Status.ToString());

      GC.KeepAlive(this);
      return false;
    }

    GC.KeepAlive(this);
    return true;
  }



  //----------------------------------------------------------------------------
  // Waits for the task up to timeout_ms in 100 ms steps, stepping the progress each time. A
  // faulted or canceled task is left for the caller to find in its Status.
  void Task_Wait_WithProgress(Task task, int timeout_ms)
  {
    int waited_ms = 0;
    try
    {
      while ((task.Wait(100) == false) && (waited_ms < timeout_ms))
      {
        waited_ms += 100;
        ProgressIncrement();
      }
    }
    catch (AggregateException)
    {
      // Faulted or canceled task - handled by the caller
    }
  }



  //----------------------------------------------------------------------------
  // Upload a file to the uri with an http POST
  // The file goes as multipart/form-data in the field "file" (with its file name), and
  // user_and_password ("user:password") as basic authentication. Success is a 2xx answer.
  // Waits up to timeout_ms for the answer, stepping the progress every 100 ms. Running out of
  // time fails the upload, unless ignore_failure is REQUEST_TIMEOUT (eg. a device that reboots
  // before it answers).
  public bool Http_File_UploadAsync(
    Uri uri,
    string path_and_filename,
    string user_and_password,
    int timeout_ms,
    HU_IGNORE_FAILURE ignore_failure)
  {
    Task<HttpResponseMessage> task;
    byte[] file_data;

    status_log.Add("Http_File_UploadAsync() " + uri.AbsoluteUri + " <- " + path_and_filename);

    // A failed PingTest returns false before any request is made
    bool result_ok = PingTest(uri, 1000);
    if (!result_ok)
      return false;

    try
    {
      file_data = System.IO.File.ReadAllBytes(path_and_filename);
    }
    catch (Exception ex)
    {
      status_log.Add("ERROR - " + ex.Message);

      GC.KeepAlive(this);
      return false;
    }

    using (CancellationTokenSource cancel = new CancellationTokenSource())
    using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, uri))
    {
      MultipartFormDataContent content = new MultipartFormDataContent();
      content.Add(new ByteArrayContent(file_data), "file", System.IO.Path.GetFileName(path_and_filename));
      request.Content = content;
      request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                                        Convert.ToBase64String(Encoding.ASCII.GetBytes(user_and_password)));

      // Non Blocking version
      task = http_client.SendAsync(request, cancel.Token);

      // Blocking version - the progress moves while the file goes up
      Task_Wait_WithProgress(task, timeout_ms);

      if (task.Status == TaskStatus.RanToCompletion)
      {
        using (HttpResponseMessage response = task.Result)
        {
          status_log.Add("Answer " + (int)response.StatusCode + " " + response.ReasonPhrase);
          GC.KeepAlive(this);
          // eg. 401 when the device refuses the user and password
          return response.IsSuccessStatusCode;
        }
      }

      if (task.Status == TaskStatus.Faulted)
      {
        // eg. connection refused or dropped
        status_log.Add("ERROR - " + task.Exception.GetBaseException().Message);

        GC.KeepAlive(this);
        return false;
      }

      // Still running, or canceled by the HttpClient's own Timeout: the request timed out
      cancel.Cancel();
      status_log.Add("ERROR - Timeout");
    }

    if (ignore_failure == HU_IGNORE_FAILURE.REQUEST_TIMEOUT)
    {
      status_log.Add("Timeout ignored");

      GC.KeepAlive(this);
      return true;
    }

    GC.KeepAlive(this);
    return false;
  }



  //----------------------------------------------------------------------------
  // Download a file from the uri with an http GET into path_and_filename (its folder must exist)
  // The file is written once the whole answer is in, so a failed download leaves no part file.
  // Success is a 2xx answer. Waits up to timeout_ms, stepping the progress every 100 ms.
  public bool Http_File_Download(
    Uri uri,
    string path_and_filename,
    int timeout_ms)
  {
    Task<HttpResponseMessage> task;

    status_log.Add("Http_File_Download() " + uri.AbsoluteUri + " -> " + path_and_filename);

    // A failed PingTest returns false before any request is made
    bool result_ok = PingTest(uri, 1000);
    if (!result_ok)
      return false;

    using (CancellationTokenSource cancel = new CancellationTokenSource())
    {
      // Non Blocking version
      task = http_client.GetAsync(uri, cancel.Token);

      // Blocking version - the progress moves while the file comes down
      Task_Wait_WithProgress(task, timeout_ms);

      if (task.Status == TaskStatus.RanToCompletion)
      {
        using (HttpResponseMessage response = task.Result)
        {
          status_log.Add("Answer " + (int)response.StatusCode + " " + response.ReasonPhrase);
          // eg. 404 when the server does not have the file
          if (response.IsSuccessStatusCode == false)
          {
            GC.KeepAlive(this);
            return false;
          }

          try
          {
            System.IO.File.WriteAllBytes(path_and_filename, response.Content.ReadAsByteArrayAsync().Result);
          }
          catch (Exception ex)
          {
            status_log.Add("ERROR - " + ex.Message);

            GC.KeepAlive(this);
            return false;
          }

          GC.KeepAlive(this);
          return true;
        }
      }

      if (task.Status == TaskStatus.Faulted)
      {
        // eg. connection refused or dropped
        status_log.Add("ERROR - " + task.Exception.GetBaseException().Message);

        GC.KeepAlive(this);
        return false;
      }

      // Still running, or canceled by the HttpClient's own Timeout: the request timed out
      cancel.Cancel();
      status_log.Add("ERROR - Timeout");
    }

    GC.KeepAlive(this);
    return false;
  }



  //----------------------------------------------------------------------------
  public void Gui_Show_Log()
  {
    status_log.Gui_Show();

    GC.KeepAlive(this);
  }



}
