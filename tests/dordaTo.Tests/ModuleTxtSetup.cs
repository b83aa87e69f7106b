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
        string dir = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "SLP Tool Chain");
        Directory.CreateDirectory(dir);
        File.Copy(Path.Combine(Repo_Dir(), "src", "SLP Tool Chain", "module.txt"), Path.Combine(dir, "module.txt"), true);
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
