using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ImacUtils reads "SLP Tool Chain\module.txt" beside the running program, which under the test runner is
// xunit.console.exe: before any test runs, the shipped file (src/SLP Tool Chain/module.txt) is put there.
static class ModuleTxtSetup
{
    [ModuleInitializer]
    internal static void Install()
    {
        Ui_Pump_Start();
        string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SLP Tool Chain");
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(Repo_Dir(), "src", "SLP Tool Chain", "module.txt"), Path.Combine(dir, "module.txt"), true);
    }

    // Mono's WindowsFormsSynchronizationContext posts every worker's progress and completion to one control,
    // made on the first thread that uses it: a thread that pumps messages for the whole run makes it, so a
    // test's UI thread that has ended does not swallow the next test's completions.
    static void Ui_Pump_Start()
    {
        var ready = new System.Threading.ManualResetEvent(false);
        var pump = new System.Threading.Thread(() =>
        {
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            ready.Set();
            Application.Run();
        }) { IsBackground = true };
        pump.SetApartmentState(System.Threading.ApartmentState.STA);
        pump.Start();
        ready.WaitOne();
    }

    // The runner starts tests in the test library's folder: the repository is found from this source file.
    static string Repo_Dir([CallerFilePath] string this_file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this_file), "..", ".."));
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
