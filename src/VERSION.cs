using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using vc.cppcli.attributes.k;

using dordaTo;


[assembly: CppInlineNamespace("[-NamespaceRelease-]")]


[assembly: NeutralResourcesLanguageAttribute("en-US", UltimateResourceFallbackLocation.MainAssembly)]

[assembly: Guid("B69C0A3F-AA32-4ED9-9409-CF7F2289348A")]
[assembly: AssemblyInformationalVersionAttribute("1.0.0.0")]
[assembly: AssemblyFileVersionAttribute("1.0.0.0")]
[assembly: AssemblyVersionAttribute("6.3.9543.25138")]
