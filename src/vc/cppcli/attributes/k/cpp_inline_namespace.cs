/*
 * Two identical assembly-only attributes in separate namespaces; each constructor ignores its
 * string, so the value lives only in assembly metadata, repeatable per assembly.
 */
namespace vc.cppcli.attributes.k
{
  [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
  internal class CppInlineNamespaceAttribute : System.Attribute
  {
    public CppInlineNamespaceAttribute(string inline_namespace)
    {
    }
  }
}


namespace vc.cppcli.attributes.av
{
  [System.AttributeUsage(System.AttributeTargets.Assembly, AllowMultiple = true)]
  internal class CppInlineNamespaceAttribute : System.Attribute
  {
    public CppInlineNamespaceAttribute(string inline_namespace)
    {
    }
  }
}
